/*
 * Runs a periodic job that mails the previous month's supplier quality-evaluation results in three
 * ways: a notice to an internal list, a report with Excel chart attachments to another list, and
 * warning letters to each alerted supplier. Each timer tick reads the day window from the
 * parameter settings and loads that month's state flags. It then calls sendNoticeEmail,
 * sendReportEmail or sendAlertEmail only while the matching flag is still clear. The notice and
 * report flags are set only when the send raised no error, and the alert flag only once no alerted
 * supplier remains, so unfinished work is retried on a later tick. Chart attachments are exported
 * by Crystal Reports into a ReportCenter folder and deleted after the report mail is sent, and the
 * timer stays off until SetSendInterval is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.IO;
using BusinessLogic.EmailTo;
using DataAccess.SEDBEntity;
using System.Timers;
using System.Reflection;
using DataAccess.EmailTo;
using BusinessLogic.ParaSetting;
using CrystalDecisions.CrystalReports.Engine;

using CrystalDecisions.Web;
using BusinessLogic.ReportCenter;
using BusinessLogic.EmailContent;
using CrystalDecisions.Shared;

/// <summary>
///1、 Auto send to the Inner and Suppliers emai;
///2、Auto send Report Center email.
/// </summary>
/// 

namespace SE
{
    public class AutoSendEmail
    {
        #region AutoSendEmail类 :

        #region 构造函数 :
        /// <summary>
        /// Drives Time_Elapsed. It is created disabled in the constructor and only started by
        /// SetSendInterval.
        /// </summary>
        System.Timers.Timer Time;
        private NoticeEmailDAL.S_SupplierInfoDataTable supplierTable;
        private NoticeEmailDAL.UserInfoDataTable userTable;
        private NoticeEmailDAL.S_EmailListDataTable emailListTable;
        private NoticeEmailDAL.S_EmailListDataTable emailListTable1;
        private NoticeEmailDAL.S_EmailListDataTable emailListTable2;
        private NoticeEmailDAL.S_ParaSettingDataTable settingTable;
        private NoticeEmailDAL.S_QualityEvaluateDataTable qualityTable;
        private NoticeEmailDAL.S_QuarterlyEvaluateDataTable quarterTable;
        private BusinessLogic.EmailTo.NoticeEmailBLL noticeEmail;
        private BusinessLogic.EmailContent.EmailContentBLL emailcontent;
        private BusinessLogic.SupplierManager.SupplierManagerBLL supplierBLL;
        private BusinessLogic.QualityEvaluation.EvaluationBLL evaluationBLL;
        /// <summary>
        /// Filled from the parameter table by sendAlertEmail on each call, then written into the
        /// supplier letter in place of the text AlertScore.
        /// </summary>
        private int alertscore;
        private MailService mailSender = new MailService();
        /// <summary>
        /// Sender display name, taken from a resource string and used on every mail this class
        /// sends.
        /// </summary>
        private string fromname = Resources.SEResource.CSEI0001;
        /// <summary>
        /// Sender address, read from the EmailFrom app setting when the object is built.
        /// </summary>
        private string from = System.Configuration.ConfigurationManager.AppSettings["EmailFrom"];
        /// <summary>
        /// Per-send scratch values that each send method overwrites before use. CC is only set in
        /// sendAlertEmail, because the notice and report mails go out without a copy.
        /// </summary>
        private string To = "";
        private string CC = "";
        private string mailSubject = "";
        private string body = "";
        /// <summary>
        /// Builds every table and business object up front and hooks the Elapsed handler with the
        /// timer disabled, so no tick runs until SetSendInterval sets an interval and enables it.
        /// </summary>
        public AutoSendEmail()
        {
            supplierTable = new NoticeEmailDAL.S_SupplierInfoDataTable();
            userTable = new NoticeEmailDAL.UserInfoDataTable();
            emailListTable = new NoticeEmailDAL.S_EmailListDataTable();
            emailListTable1 = new NoticeEmailDAL.S_EmailListDataTable();
            emailListTable2 = new NoticeEmailDAL.S_EmailListDataTable();
            noticeEmail = new BusinessLogic.EmailTo.NoticeEmailBLL();
            emailcontent = new BusinessLogic.EmailContent.EmailContentBLL();
            evaluationBLL = new BusinessLogic.QualityEvaluation.EvaluationBLL();
            supplierBLL = new BusinessLogic.SupplierManager.SupplierManagerBLL();
            settingTable = new NoticeEmailDAL.S_ParaSettingDataTable();
            qualityTable = new NoticeEmailDAL.S_QualityEvaluateDataTable();
            quarterTable = new NoticeEmailDAL.S_QuarterlyEvaluateDataTable();
            Time = new System.Timers.Timer();
            Time.Elapsed += new System.Timers.ElapsedEventHandler(Time_Elapsed);
            Time.Enabled = false;
        }
        #endregion

        #region 事件(Time_Elapsed)处理 :
        /// <summary>
        /// System.Timers raises Elapsed on a pool thread without waiting for the previous tick to
        /// finish, and To, CC, mailSubject and body are instance fields, so a tick that comes while
        /// the previous one still runs waits for it to end (and then finds its flags set).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void Time_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The work always targets the month before today, so _theMonth starts as the current
            // month minus one.
            int _theYear, _theMonth, _theDay, _hour;
            DateTime datetoday = DateTime.Now;
            _theYear = datetoday.Year;
            _theMonth = datetoday.Month - 1;
            _theDay = datetoday.Day;
            _hour = datetoday.Hour;
            // Only the first settings row is read. EBeginDate and AlertDate are days of the month
            // that split it into a notice window and a report window.
            settingTable = noticeEmail.GetSetting();
            int startDay = settingTable[0].EBeginDate;
            int alertday = settingTable[0].AlertDate;
            // Runs on every tick before the state lookup, and before the January rollback below.
            evaluationBLL.InsertMonthState();
            // In January the month minus one is 0, so it becomes December of the previous year.
            // Example: today in January of year Y gives year Y-1, month 12.
            if (_theMonth == 0)
            {
                _theMonth = 12;
                _theYear = _theYear - 1;
            }
            // Only the first entry is used. Its notice, report, evaluated and alert flags decide
            // which of the three mails still need sending.
            List<BusinessLogic.QualityEvaluation.EveryMonthStute> states = evaluationBLL.GetStateInfoByYM(_theYear, _theMonth);//查询该月各项通知状态

            // The notice goes out from startDay up to the day before alertday. Example: startDay 1
            // and alertday 10 allow days 1 through 9, at any hour.
            if (_theDay >= startDay && _theDay < alertday)
            {
                if (!states[0].notice)
                {
                    try//异常的话 不修改已发送标志，让程序再次发送
                    {
                        sendNoticeEmail(_theYear, _theMonth);
                    }
                    catch
                    {
                    }
                }
            }
            // The report goes out from alertday onward, and only at 9 o'clock or later, so the
            // first tick after 9 on that day is the earliest send.
            if (_theDay >= alertday && _hour >= 9)
            {
                if (!states[0].report)
                {
                    try//异常的话 不修改已发送标志，让程序再次发送
                    {
                        sendReportEmail(_theYear, _theMonth);
                    }
                    catch
                    {
                    }
                }
            }
            // Alerts ignore the day and the hour. They run on any tick once the month is marked
            // evaluated, until the alert flag is set.
            if (states[0].evaluated == true && states[0].alert == false)
            {
                sendAlertEmail(_theYear, _theMonth);
            }
        }
        #endregion

        #region SetSendInterval(double Interval) :
        /// <summary>
        /// To Set send interval
        /// </summary>
        /// <param name="Interval">Interval</param>
        public void SetSendInterval(double Interval)
        {
            // The argument is scaled by 1000 × 60 × 6 milliseconds, so 1 means 6 minutes and 10
            // means 360 000 × 10 = 3 600 000 ms, one hour.
            Interval = Interval * 1000 * 60 * 6;
            Time.Interval = Interval;
            // Enabling the timer starts the ticks, and AutoReset keeps them repeating at this
            // interval.
            Time.Enabled = true;
            Time.AutoReset = true;
        }
        #endregion

        #region void EmailAttachement(int year, int month) :

        #region 图片类型 枚举:
        /// <summary>
        /// 图片类型
        /// </summary>
        public enum PictureType
        {
            /// <summary>
            /// In EmailAttachement this picks crEmailHistogram.rpt with monthly data for the year.
            /// In EmailAttachement2 it picks crYearSupplierJAN_Report.rpt with a yearly count of
            /// failing suppliers.
            /// </summary>
            Histogram,
            /// <summary>
            /// In EmailAttachement this picks crMulSupplierSummation.rpt with data for the year and
            /// month. In EmailAttachement2 it picks the fold-line report with a yearly
            /// failing-supplier ratio.
            /// </summary>
            FoldLine,
        };
        #endregion
        /// <summary>
        ///产生1-12月累计和分年累计图表,保存在服务器中
        /// </summary>
        public void EmailAttachement(int year, int month, PictureType pType, ref string saveFileName)
        {
            // A fresh report data object is made on each call, and nothing is kept between calls.
            QualityEvaluationReportBLL evaluationReportBLL = new QualityEvaluationReportBLL();
            System.Data.DataTable dt = new System.Data.DataTable();
            Assembly exeAssembly = Assembly.GetExecutingAssembly();
            // The assembly path minus its file name and one more folder gives the root that holds
            // ReportCenter. Example: X/bin/SE.dll gives X, and the file becomes
            // X\ReportCenter\name (the backslashes are mapped by MONO_IOMAP=all).
            string fullname = new Uri(exeAssembly.CodeBase).LocalPath;
            string info = fullname.Substring(0, fullname.LastIndexOf(Path.DirectorySeparatorChar));
            info = info.Substring(0, info.LastIndexOf(Path.DirectorySeparatorChar));
            // saveFileName comes in as a bare file name and leaves as a full path, or as "" when
            // there is no data or the export fails. Callers attach it only when it is non-empty.
            saveFileName = info + "\\ReportCenter\\" + saveFileName;

            // The .rpt templates live in the same ReportCenter folder that receives the exported
            // file.
            string rptFileName = info + "\\ReportCenter\\";
            if (pType == PictureType.Histogram)
            {
                rptFileName += "crEmailHistogram.rpt";
                dt = evaluationReportBLL.GetMonthHistogramDataByYear(year);
            }
            else
            {
                rptFileName += "crMulSupplierSummation.rpt";
                dt = evaluationReportBLL.TGetDirectionDataByYear(year, month);
            }
            // With no rows nothing is exported, and the empty name tells sendReportEmail to leave
            // this attachment out.
            if (dt == null || dt.Rows.Count < 1)
            {
                saveFileName = "";
            }
            else
            {
                // The template is loaded by file path and bound to the fetched table before the
                // export.
                ReportDocument rpt = new ReportDocument();
                rpt.FileName = rptFileName;
                rpt.SetDataSource(dt);
                // The date parameter is set only when the template declares parameters. Its value
                // is the year followed by 年.
                if (rpt.ParameterFields.Count > 0)
                {
                    rpt.SetParameterValue("date", year.ToString() + "年");
                }
                try
                {
                    // The report is written as an Excel file at the full path. If the export
                    // throws, the name is emptied so the caller does not attach a missing file.
                    rpt.ExportToDisk(ExportFormatType.Excel, saveFileName);//保存到本地
                }
                catch
                {
                    saveFileName = "";
                }
                // The document is disposed only on the export path, because the empty-data path
                // never creates one.
                rpt.Dispose();
            }
        }
        /// <summary>
        /// Exports a monthly chart for the year to ReportCenter. Unlike EmailAttachement, the name
        /// is turned into a full path only when there is data, and with no data it comes back as
        /// "".
        /// </summary>
        public void MonthDirection(int year, int month, ref string saveFileName)
        {
            QualityEvaluationReportBLL evaluationReportBLL = new QualityEvaluationReportBLL();
            System.Data.DataTable dt1 = evaluationReportBLL.GetMonthDirectionDataByYear(year);
            if (dt1 == null || dt1.Rows.Count < 1)
            {
                saveFileName = "";
            }
            else
            {
                Assembly exeAssembly = Assembly.GetExecutingAssembly();
                string fullname = new Uri(exeAssembly.CodeBase).LocalPath;
                string info = fullname.Substring(0, fullname.LastIndexOf(Path.DirectorySeparatorChar));
                info = info.Substring(0, info.LastIndexOf(Path.DirectorySeparatorChar));
                saveFileName = info + "\\ReportCenter\\" + saveFileName;
                // Uses the compiled PercentHistogram report class instead of loading an .rpt file
                // by path.
                SE.ReportCenter.PercentHistogram rpt = new SE.ReportCenter.PercentHistogram();
                rpt.SetDataSource(dt1);
                // The date parameter reads the year, 年, the month and 月, with a space before each
                // character.
                rpt.SetParameterValue("date", year.ToString() + " 年" + month.ToString() + " 月");
                // The export is not wrapped in try, so a failure propagates to the caller with
                // saveFileName already holding the full path.
                rpt.ExportToDisk(ExportFormatType.Excel, saveFileName);
            }


        }

        /// <summary>
        ///产生“从业务往来开始到目前的供应商表现图表“图表,保存在服务器中
        /// </summary>
        public void EmailAttachement2(PictureType pType, ref string saveFileName)
        {
            QualityEvaluationReportBLL evaluationReportBLL = new QualityEvaluationReportBLL();
            Assembly exeAssembly = Assembly.GetExecutingAssembly();
            string fullname = new Uri(exeAssembly.CodeBase).LocalPath;
            string info = fullname.Substring(0, fullname.LastIndexOf(Path.DirectorySeparatorChar));
            info = info.Substring(0, info.LastIndexOf(Path.DirectorySeparatorChar));
            saveFileName = info + "\\ReportCenter\\" + saveFileName;

            string rptFileName = info + "\\ReportCenter\\";
            DataTable dt = new DataTable();
            // One row per evaluated year, with the year in the first column.
            dt = evaluationReportBLL.GetEvaluateYears();

            DateTime datetoday = DateTime.Now;
            // The histogram table holds the year as a string and the failing count as an int.
            // dtResult2 holds the year as an int and the ratio as a decimal.
            DataTable dtResult = new DataTable("dtTemp");

            dtResult.Columns.Add(new DataColumn("Year ", typeof(string)));
            dtResult.Columns.Add(new DataColumn("FailSupplierCount ", typeof(int)));

            DataTable dtResult2 = new DataTable("dtTemp2");
            dtResult2.Columns.Add(new DataColumn("Year ", typeof(int)));
            dtResult2.Columns.Add(new DataColumn("FailSupplierPercent", typeof(decimal)));


            if (pType == PictureType.Histogram)
            {
                rptFileName += "crYearSupplierJAN_Report.rpt";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The year text is converted through a 16-bit integer, which is enough for a
                    // four-digit year.
                    int year = Convert.ToInt16(dt.Rows[i][0].ToString());
                    // The number of suppliers in this list becomes the year's count.
                    List<QualityEvaluateData> failSuppliers = evaluationReportBLL.TGetFailSummationDate(null, year, 1, year, 12, 12, Guid.Empty);//历年年评不合格供方

                    // The current year is compared as text and left out of the chart.
                    if (year.ToString() != datetoday.Year.ToString())
                    {
                        DataRow dr = dtResult.NewRow();
                        dr[0] = year;
                        dr[1] = failSuppliers.Count;
                        dtResult.Rows.Add(dr);
                    }
                }
                // Empty only when every evaluated year is the current year, or there are none. In
                // that case no file is made and the name is cleared.
                if (dtResult == null || dtResult.Rows.Count < 1)
                {
                    saveFileName = "";
                }
                else
                {
                    ReportDocument rpt = new ReportDocument();
                    rpt.FileName = rptFileName;
                    rpt.SetDataSource(dtResult);
                    if (rpt.ParameterFields.Count > 0)
                    {
                    }
                    try
                    {
                        // Unlike EmailAttachement, a failed export here leaves saveFileName
                        // holding the full path instead of "".
                        rpt.ExportToDisk(ExportFormatType.Excel, saveFileName);//保存到本地
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                rptFileName += "crYearSupplierJan_Report_Foldline.rpt";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int year = Convert.ToInt16(dt.Rows[i][0].ToString());
                    List<QualityEvaluateData> failSuppliers = evaluationReportBLL.TGetFailSummationDate(null, year, 1, year, 12, 12, Guid.Empty);//历年年评不合格供方

                    if (year.ToString() != datetoday.Year.ToString())
                    {
                        DataRow dr = dtResult2.NewRow();
                        // The size of the full evaluated list for the year is the denominator of
                        // the ratio.
                        int numberY = evaluationReportBLL.TGetSummationData(null, year, 1, year, 12, 12, Guid.Empty).Count;
                        dr[0] = year;
                        // The ratio is rounded to two places with decimal midpoint-to-even
                        // rounding. Example: 5 failing of 40 gives 0.125, stored as 0.12, while 3
                        // of 40 gives 0.075, stored as 0.08.
                        dr[1] = (Math.Round(((decimal)failSuppliers.Count / (decimal)numberY), 2));
                        dtResult2.Rows.Add(dr);
                    }
                }
                if (dtResult2 == null || dtResult2.Rows.Count < 1)
                {
                    saveFileName = "";
                }
                else
                {
                    ReportDocument rpt = new ReportDocument();
                    rpt.FileName = rptFileName;
                    rpt.SetDataSource(dtResult2);
                    if (rpt.ParameterFields.Count > 0)
                    {
                    }
                    try
                    {
                        rpt.ExportToDisk(ExportFormatType.Excel, saveFileName);//保存到本地
                    }
                    catch
                    {
                    }
                }
            }

        }
        #endregion

        #region 删除附件 :
        /// <summary>
        /// 删除附件
        /// </summary>
        private void DeleteAttachment(string fileName)
        {
            // Takes a list of paths separated by ';', as built in sendReportEmail. Leading and
            // trailing separators are trimmed before the split.
            string attFileNames = fileName;
            string[] attFiles;
            string attachmentFilePath;
            attachmentFilePath = attFileNames.Trim(';');
            // Example: ";a.xls;b.xls" becomes a.xls and b.xls. An empty input splits into one
            // empty entry, which the check below skips.
            attFiles = attachmentFilePath.Split(';');
            // Any error ends the loop silently, so files after a failing one stay on disk.
            try
            {
                foreach (string strFilePath in attFiles)
                {
                    if (!string.IsNullOrEmpty(strFilePath))
                    {
                        if (File.Exists(strFilePath))// 判断文件是否存在, 若存在则删除.
                        {
                            File.Delete(strFilePath);
                        }
                    }
                }
            }
            catch { }
        }
        #endregion

        #region void sendNoticeEmail(int year, int month) :
        /// <summary>
        ///query user infomation and send mail to invoker
        /// </summary>
        /// <param name="year">year</param>
        /// <param name="month">month</param>
        public void sendNoticeEmail(int year, int month)
        {
            // An empty description after the try means the send succeeded. Any exception message
            // marks it as failed.
            string description = "";
            try
            {
                // Only the first row of the named list is used. Its EmailList holds user IDs
                // separated by ';'.
                emailListTable = noticeEmail.GetEmailListInfo("Quality Evaluation Notice");
                string emailList = emailListTable[0].EmailList;
                string[] emailListString = emailList.Split(';');
                To = "";
                foreach (string info in emailListString)
                {
                    // Each ID is looked up and the first user's address is added, so To ends with
                    // a ';'. Example: "u1;u2" gives "a;b;" built from those users' addresses.
                    userTable = noticeEmail.GerUserByID(info);
                    To += userTable[0].Email + ";";
                }
                S_EmailContent content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.质量评审通知);
                mailSubject = content.Subject;
                // The body is ContentUp, a fixed greeting, ContentMiddle and ContentBottom, each
                // followed by two HTML line breaks.
                body = content.ContentUp + "<Br/><Br/>";
                body += "Dear Sir or Madam:" + "<Br/><Br/>";
                body += content.ContentMiddle + "<Br/><Br/>";
                body += content.ContentBottom + "<Br/><Br/>";
                // Sent through the SendMail overload with no CC and no attachment.
                mailSender.SendMail(from, fromname, To, mailSubject, body);
            }
            catch (Exception e)
            {
                description = e.Message;
            }
            finally
            {
                // Only a send without error sets the month's Notice flag, which stops Time_Elapsed
                // from calling this again.
                if (description == "")
                {
                    description = "发送成功!";
                    evaluationBLL.EditOneStates(year, month, BusinessLogic.QualityEvaluation.MonthStates.Notice);
                }
                // The log text starts with day, 日, hour, 时, minute and 分, with no zero padding.
                // Example: the 5th at 14:07 gives "5日14时7分" before the result.
                description = DateTime.Now.Day.ToString() + "日" + DateTime.Now.Hour + "时" + DateTime.Now.Minute + "分" + description;


                // A log entry is written whether or not the send succeeded.
                noticeEmail.AddEmailMessage(year, month, SendEmailType.通知邮件, description);
            }
        }
        #endregion

        #region void sendReportEmail() :
        /// <summary>
        /// sned mail to invoker
        /// </summary>
        /// <param name="result"></param>
        public void sendReportEmail(int year, int month)
        {
            string day = DateTime.Now.ToString("yyyy-MM-dd");
            // Bare file names that EmailAttachement turns into full ReportCenter paths. They are
            // passed by ref and may come back empty.
            string monthFileName = "C-Supplier Quantity.xls";
            string yearFileName = "C-Supplier historic performance.xls";

            string nian1 = day + "YearSupplierJAN_Report.xls";
            string nian2 = day + "YearSupplierJan_Report_Foldline.xls";
            string month3 = day + "MonthDirection.xls";
            string atttachments = "";
            try
            {
                // When the month has no evaluations, only a "faile" report state is recorded. The
                // Report flag stays clear, so a later tick tries again.
                List<S_QualityEvaluate> quailityEvaluaes = noticeEmail.GetQualityEvaluationInfo(year, month);
                if (quailityEvaluaes.Count == 0)
                {
                    noticeEmail.UpdateNoticeState("faile", "Report state");
                }
                else
                {
                    string description = "";
                    try
                    {
                        emailListTable = noticeEmail.GetEmailListInfo("Quality Evaluation Report");
                        string emailList = emailListTable[0].EmailList;
                        string[] emailListString = emailList.Split(';');
                        To = "";
                        foreach (string info in emailListString)
                        {
                            userTable = noticeEmail.GerUserByID(info);
                            To += userTable[0].Email + ";";
                        }
                        S_EmailContent content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.质量评审报告);
                        

                        // The table is fetched on every send, but it only appears in the body when
                        // the month has an alert.
                        DataTable dtReportEmailShow = emailcontent.ReportEmailShowDataTable(year, month);
                        int rowCount = dtReportEmailShow.Rows.Count;
                        int columnCount = dtReportEmailShow.Columns.Count;

                        mailSubject = content.Subject;
                        body = content.ContentUp + "<Br/><Br/>";
                        body += "Dear Sir or Madam:" + "<Br/><Br/>";
                        // When the month has an alert, the body gets an HTML table with a header
                        // row of column names and then one row per record. Values in the
                        // TotalScore column are wrapped in red.
                        if (evaluationBLL.CheckMonthAlert(year, month))
                        {
                            body += content.ContentMiddle + "<Br/><Br/>";

                            body += "<table border=1>";

                            body += "<tr>";
                            for (int j = 0; j < columnCount; j++)
                            {
                                body += " <td> " + dtReportEmailShow.Columns[j].ColumnName + " </td> ";
                            }
                            body += "</tr>";

                            for (int i = 0; i < rowCount; i++)
                            {
                                body += "<tr>";

                                for (int j = 0; j < columnCount; j++)
                                {
                                    body += "<td>";
                                    if (dtReportEmailShow.Columns[j].ColumnName == "TotalScore")
                                    {
                                        body += "<font color='red'>";
                                    }
                                    body += dtReportEmailShow.Rows[i][j].ToString();
                                    if (dtReportEmailShow.Columns[j].ColumnName == "TotalScore")
                                    {
                                        body += "</font>";
                                    }
                                    body += "</td>";
                                }
                                body += "</tr>";
                            }
                            body += "</table>";
                        }
                        else
                        { body += "No supplier was alerted last month!" + "<Br/><Br/>"; }

                        // The monthly histogram is always tried, and its failure only drops that
                        // attachment.
                        try
                        {
                            //上个月评分
                            EmailAttachement(year, month, PictureType.Histogram, ref monthFileName);
                            if (!string.IsNullOrEmpty(monthFileName))
                            {
                                atttachments += monthFileName;
                            }
                        }
                        catch
                        { }
                        //当年的预警曲线
                        try
                        {
                            // The yearly fold-line chart is attached only when the year has an
                            // alert. The list is ';'-separated and starts with ';' when the
                            // histogram produced no file.
                            if (evaluationBLL.CheckYearAlert(year))
                            {
                                EmailAttachement(year, month, PictureType.FoldLine, ref yearFileName);
                                if (!string.IsNullOrEmpty(yearFileName))
                                {
                                    atttachments += ";" + yearFileName;
                                }
                            }
                        }
                        catch
                        { }
                        body += content.ContentBottom + "<Br/><Br/>";
                        // The SendMail1 overload takes the attachment path list. The files must
                        // exist until this call returns, because they are deleted in the finally
                        // block below.
                        mailSender.SendMail1(from, fromname, To, mailSubject, body, atttachments);
                    }
                    catch (Exception e)
                    {
                        description = e.Message.ToString();
                    }
                    finally
                    {
                        // Only a send without error sets the month's Report flag.
                        if (description == "")
                        {
                            description = "发送成功!";
                            evaluationBLL.EditOneStates(year, month, BusinessLogic.QualityEvaluation.MonthStates.Report);
                        }
                        description = DateTime.Now.Day.ToString() + "日" + DateTime.Now.Hour + "时" + DateTime.Now.Minute + "分" + description;
                        noticeEmail.AddEmailMessage(year, month, SendEmailType.发邮件给采购员, description);
                        // The exported files are deleted after every attempt, whether it succeeded
                        // or failed. A later retry exports them again.
                        DeleteAttachment(atttachments);
                    }
                }
            }
            catch//有异常的话 不修改已发送标志，让程序再次发送
            { }
        }
        #endregion

        #region void sendAlertEmail() :
        /// <summary>
        /// sned mail to supplier
        /// </summary>
        /// <param name="result"></param>
        public void sendAlertEmail(int year, int month)
        {

            try
            {
                //供应商预警分界线
                BusinessLogic.ParaSetting.ParameterSettingBLL parameterSettingBLL = new ParameterSettingBLL();
                 System.Data.DataTable dt = parameterSettingBLL.getall();
                // The threshold is read from the first parameter row's alertscore column. Example:
                // 60 turns the text AlertScore in ContentMiddle into "60".
                alertscore = Convert.ToInt32(dt.Rows[0]["alertscore"]);
                List<S_QualityEvaluate> suppliers = noticeEmail.GetAlertInfo(year, month);
                int supplierCount = suppliers.Count;
                // With no alerted suppliers, the month is marked as alerted straight away.
                if (supplierCount == 0)
                {
                    evaluationBLL.EditOneStates(year, month, BusinessLogic.QualityEvaluation.MonthStates.Alert);
                }
                else
                {

                    // Starts as an empty Guid and is overwritten with each supplier's SnID before
                    // any use in the finally block below.
                    Guid snID = new Guid();
                    string alertscore2 = alertscore.ToString();
                    for (int i = 0; i < supplierCount; i++)
                    {
                        string description = "";
                        string supplierName = "";
                        try
                        {
                            snID = suppliers[i].SnID;
                            BusinessLogic.SupplierManager.ClassSupplier supplier = supplierBLL.GetSupplierByID(snID);
                            // The supplier gets the mail, and its inner contact's first user
                            // address is copied.
                            To = supplier.Email;
                            S_EmailContent content = new S_EmailContent();
                            userTable = noticeEmail.GerUserByID(supplier.InnerContact);
                            CC = userTable[0].Email;


                            // Last month, and below the month before it, roll back to December
                            // of the previous year from January.
                            int _theMonth = month == 1 ? 12 : month - 1;
                            int _theYear = month == 1 ? year - 1 : year;

                            //邮件频率
                            if (noticeEmail.IsForceSend(year, month, supplier.SupplierNO))
                            {
                                content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.供应商预警,
                                    BusinessLogic.EmailContent.Frequency.强制发送);
                            }
                            else
                            {
                                // The template depends on this year's alert count and on the
                                // previous two months. Example: count 3 with last month alerted
                                // goes to the first or second warning, while count 4 with last
                                // month alerted gets the third.
                                if (noticeEmail.CountAlert(snID, year) >= 5)
                                {
                                    content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.供应商预警,
                                        BusinessLogic.EmailContent.Frequency.第五次警告);
                                }
                                else if (noticeEmail.CheckAlert(snID, _theYear, _theMonth) == true
                                    && noticeEmail.CountAlert(snID, year) <= 3)
                                {
                                    // The month before last, also rolled back across the year.
                                    // Example: month 2 of year Y gives last month 1 of Y and the
                                    // month before it 12 of Y-1.
                                    int _theMonth2 = _theMonth == 1 ? 12 : _theMonth - 1;
                                    int _theYear2 = _theMonth == 1 ? _theYear - 1 : _theYear;
                                    // Alerted in both of the last two months gives the second
                                    // warning. Only last month gives the first.
                                    if (noticeEmail.CheckAlert(snID, _theYear2, _theMonth2) == true)
                                    {
                                        content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.供应商预警,
                                            BusinessLogic.EmailContent.Frequency.第二次警告);
                                    }
                                    else
                                    {
                                        content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.供应商预警,
                                            BusinessLogic.EmailContent.Frequency.第一次警告);
                                    }
                                }
                                else if (noticeEmail.CountAlert(snID, year) >= 3
                                    && noticeEmail.CountAlert(snID, year) < 5)
                                {
                                    content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.供应商预警,
                                        BusinessLogic.EmailContent.Frequency.第三次警告);
                                }
                                else
                                {
                                    content = emailcontent.GetContent(BusinessLogic.EmailContent.EmailType.供应商预警,
                                        BusinessLogic.EmailContent.Frequency.第四次警告);
                                }
                            }
                            // Set only after the template is chosen, so an earlier failure logs
                            // with an empty supplier name.
                            supplierName = supplier.SupplierName;

                            mailSubject = content.Subject;
                            body = content.ContentUp + "<Br/><Br/>";
                            body += supplier.SupplierName + "<Br/>";
                            body += "Dear Sir or Madam:" + "<Br/><Br/>";
                            string ContentMiddle = content.ContentMiddle.Replace("AlertScore", alertscore2);
                            body += ContentMiddle + "<Br/><Br/>";
                            body += content.ContentBottom + "<Br/><Br/>";
                            // This overload takes a CC, unlike the notice mail.
                            mailSender.SendMail(from, fromname, To, CC, mailSubject, body);
                        }
                        catch (Exception e)
                        {
                            description = e.Message;
                        }
                        finally
                        {
                            // A send without error records this supplier and month as sent. A
                            // failed supplier is only logged, and the loop moves on.
                            if (description == "")
                            {
                                evaluationBLL.AlertEmailSended(snID, year, month);
                                description = "发送成功！";
                            }
                            description = supplierName + "-" + DateTime.Now.Day.ToString() + "日" +
                                DateTime.Now.Hour + "时" + DateTime.Now.Minute + "分" + description;
                            noticeEmail.AddEmailMessage(year, month, SendEmailType.供应商预警, description);
                        }
                    }
                }
            }
            catch//有异常的话 不修改已发送标志，让程序再次发送
            { }
            finally
            {
                // The alerted list is queried again after the loop. The month's Alert flag is set
                // only when it comes back empty; otherwise the flag stays clear and a later tick
                // calls this method again.
                List<S_QualityEvaluate> suppliers = noticeEmail.GetAlertInfo(year, month);
                int supplierCount = suppliers.Count;
                if (supplierCount == 0)
                {
                    evaluationBLL.EditOneStates(year, month, BusinessLogic.QualityEvaluation.MonthStates.Alert);
                }
            }
        }
        #endregion

        #endregion
    }
}
