using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using static DataAccess.SqlHelper;

namespace DataAccess.BaseInfo
{
    /// <summary>
    /// Excel import of the monthly defect items (S_ItemsEvaluationReportDaoru).
    /// The workbook is a 2003 .xls file; each sheet holds one month and is named by it, year then
    /// month ("2024.5", "2024-05", "202405", "2024年5月"). Row 1 is a header; from row 2 each row is
    /// one defect item: A supplier number (S_SupplierInfo.SupplierID), B company name, C evaluation
    /// item (one of Items), D defect description, E cause, F action, G comments.
    /// </summary>
    public class SwitchImport
    {
        /// <summary>
        /// The five defect items of a supplier's month, as the evaluation page lists them.
        /// </summary>
        public static readonly string[] Items = { "Lot complaint", "0-Hour defect", "Blocked appliance", "Audit Failure", "Production stop" };

        private static readonly string[] Columns = { "SupplierID", "CompanyName", "EvaluationItem", "Defect_Description", "Cause", "Action", "Comments" };

        /// <summary>
        /// Reads the .xls workbook at path: one table per sheet that has rows, keyed by the sheet
        /// name, with the columns RowNo (the Excel row number) and Columns. Null when a sheet with
        /// rows is not named for the chosen year and month, or no sheet has rows.
        /// </summary>
        public Dictionary<string, DataTable> ExcelToData2(string path, string year, string month)
        {
            Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>();
            HSSFWorkbook workbook;
            using (FileStream fs = File.OpenRead(path))
            {
                workbook = new HSSFWorkbook(fs);
            }
            DataFormatter formatter = new DataFormatter();
            for (int s = 0; s < workbook.NumberOfSheets; s++)
            {
                ISheet sheet = workbook.GetSheetAt(s);
                if (sheet.LastRowNum < 1)
                {
                    continue;
                }
                int sheetYear, sheetMonth;
                if (!ParseSheetName(sheet.SheetName, out sheetYear, out sheetMonth)
                    || sheetYear.ToString() != year.Trim() || sheetMonth.ToString() != month.Trim())
                {
                    return null;
                }
                DataTable table = new DataTable(sheet.SheetName);
                table.Columns.Add("RowNo", typeof(int));
                foreach (string column in Columns)
                {
                    table.Columns.Add(column);
                }
                for (int r = 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    DataRow dataRow = table.NewRow();
                    dataRow["RowNo"] = r + 1;
                    bool empty = true;
                    for (int c = 0; c < Columns.Length; c++)
                    {
                        string text = formatter.FormatCellValue(row.GetCell(c)).Trim();
                        dataRow[c + 1] = text;
                        empty = empty && text == "";
                    }
                    if (!empty)
                    {
                        table.Rows.Add(dataRow);
                    }
                }
                tables[sheet.SheetName] = table;
            }
            return tables.Count == 0 ? null : tables;
        }

        /// <summary>
        /// Stores the rows of the tables read by ExcelToData2: every supplier named gets the five
        /// defect items of the sheet's month (missing ones are added empty), and each row updates
        /// its item. Rows naming an unknown supplier or item are skipped and listed in the report
        /// written to reportPath. Returns { report html, error text } (error text "" when every row
        /// was stored) and puts the error text in hfError. relSourcePath and httpPath tell where the
        /// report lies (relative to the page, and as a site path); the report links nothing else.
        /// </summary>
        public string[] CreateReporter2(Dictionary<string, DataTable> dtParentDic, string relSourcePath, string httpPath, string reportPath, HiddenField hfError)
        {
            DataTable suppliers = FillTable("SELECT SnID, SupplierID, CompanyName FROM S_SupplierInfo");
            StringBuilder errorRows = new StringBuilder();
            List<string> errors = new List<string>();
            int stored = 0;
            foreach (KeyValuePair<string, DataTable> sheet in dtParentDic)
            {
                int year, month;
                ParseSheetName(sheet.Key, out year, out month);
                foreach (DataRow row in sheet.Value.Rows)
                {
                    string error = null;
                    DataRow supplier = FindSupplier(suppliers, row["SupplierID"].ToString(), row["CompanyName"].ToString());
                    string item = Array.Find(Items, i => string.Equals(i, row["EvaluationItem"].ToString(), StringComparison.OrdinalIgnoreCase));
                    if (supplier == null)
                    {
                        error = "Unknown supplier";
                    }
                    else if (item == null)
                    {
                        error = "Unknown evaluation item (" + string.Join(", ", Items) + ")";
                    }
                    else
                    {
                        SaveItem(ToGuid(supplier["SnID"]), year, month, item, row);
                        stored++;
                        continue;
                    }
                    errors.Add("Sheet " + sheet.Key + " row " + row["RowNo"] + ": " + error);
                    errorRows.Append("<tr><td>").Append(HttpUtility.HtmlEncode(sheet.Key)).Append("</td><td>").Append(row["RowNo"]);
                    for (int c = 0; c < 3; c++)
                    {
                        errorRows.Append("</td><td>").Append(HttpUtility.HtmlEncode(row[Columns[c]].ToString()));
                    }
                    errorRows.Append("</td><td>").Append(HttpUtility.HtmlEncode(error)).Append("</td></tr>\r\n");
                }
            }

            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>Import report</title></head><body>\r\n");
            html.Append("<h3>Import report</h3>\r\n<p>Rows stored: ").Append(stored).Append(". Rows not stored: ").Append(errors.Count).Append(".</p>\r\n");
            if (errors.Count > 0)
            {
                html.Append("<table border=\"1\"><tr><th>Sheet</th><th>Row</th><th>Supplier ID</th><th>Company Name</th><th>Evaluation Item</th><th>Error</th></tr>\r\n");
                html.Append(errorRows).Append("</table>\r\n");
            }
            html.Append("</body></html>");
            File.WriteAllText(reportPath, html.ToString(), Encoding.UTF8);

            string errorText = string.Join("; ", errors.ToArray());
            if (hfError != null)
            {
                hfError.Value = errorText;
            }
            return new string[] { html.ToString(), errorText };
        }

        /// <summary>
        /// Year and month of a sheet name: four digits, then one or two, with anything but digits
        /// around them ("2024.5", "2024-05", "2024年5月") or nothing between them ("202405").
        /// </summary>
        private static bool ParseSheetName(string name, out int year, out int month)
        {
            Match m = Regex.Match(name.Trim(), @"^(\d{4})(?:\D+(\d{1,2})\D*|(\d{2}))$");
            year = 0;
            month = 0;
            if (!m.Success)
            {
                return false;
            }
            year = int.Parse(m.Groups[1].Value);
            month = int.Parse(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
            return month >= 1 && month <= 12;
        }

        /// <summary>
        /// The supplier with the supplier number, or when the number is empty the company name.
        /// </summary>
        private static DataRow FindSupplier(DataTable suppliers, string supplierID, string companyName)
        {
            foreach (DataRow supplier in suppliers.Rows)
            {
                if (supplierID != ""
                    ? string.Equals(supplier["SupplierID"].ToString().Trim(), supplierID, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(supplier["CompanyName"].ToString().Trim(), companyName, StringComparison.OrdinalIgnoreCase) && companyName != "")
                {
                    return supplier;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the supplier's missing defect items of the month, then updates the row's item.
        /// </summary>
        private static void SaveItem(Guid snID, int year, int month, string item, DataRow row)
        {
            foreach (string each in Items)
            {
                ExecuteNonQuery(
                    "INSERT INTO S_ItemsEvaluationReportDaoru (no, EvaluationItem, Defect_Description, Cause, Action, Comments, Year, Month, SnID)"
                    + " SELECT @no, @EvaluationItem, '', '', '', '', @Year, @Month, @SnID WHERE NOT EXISTS (SELECT 1 FROM S_ItemsEvaluationReportDaoru"
                    + " WHERE SnID = @SnID AND Year = @Year AND Month = @Month AND EvaluationItem = @EvaluationItem)",
                    P("@no", Guid.NewGuid()), P("@EvaluationItem", each), P("@Year", year), P("@Month", month), P("@SnID", snID));
            }
            ExecuteNonQuery(
                "UPDATE S_ItemsEvaluationReportDaoru SET Defect_Description = @Defect_Description, Cause = @Cause, Action = @Action, Comments = @Comments"
                + " WHERE SnID = @SnID AND Year = @Year AND Month = @Month AND EvaluationItem = @EvaluationItem",
                P("@Defect_Description", row["Defect_Description"].ToString()), P("@Cause", row["Cause"].ToString()),
                P("@Action", row["Action"].ToString()), P("@Comments", row["Comments"].ToString()),
                P("@SnID", snID), P("@Year", year), P("@Month", month), P("@EvaluationItem", item));
        }
    }
}
