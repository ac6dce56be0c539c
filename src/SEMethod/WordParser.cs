/*
 * Reads the table cells of a Word document into a list of keys and a list of default values. Set
 * FilePath first, then call ReaderWordFile. That call opens the file through Word automation and
 * saves it as an .htm in the process's current directory. It then reads the .htm line by line and
 * parses each td block into one entry of _values. It splits the entries so even positions become
 * keys and odd positions stay as values. Finally it deletes the .htm and, when the constructor
 * asked for it, the Word file. _status records the stage reached and is what ReaderWordFile
 * returns.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.IO;



namespace SE.SEMethod
{
    public class WordParser
    {
        #region 参数
        //word文件扩展名
        private readonly string Doc = "doc";

        //转换成的临时html文件扩展名
        private readonly string HTML = "htm";

        //待解析的word文件路径
        private string _filepath;

        //转换的htm的完整路径
        private string _htmlfilepath;

        //已有的关键字集合
        private ArrayList _keys;

        //已有的关键字默认值集合
        private ArrayList _values;

        //各个环节的状态
        private ParserStatus _status;

        /// <summary>
        /// Markers are matched as plain, case-sensitive substrings of each html line.
        /// </summary>
        private readonly string TDSTART = "<td";
        private readonly string TDEND = "</td>";
        private readonly string SPANSTART = "<span";
        private readonly string SPANEND = "</span>";

        #endregion

        #region 间接变量

        /// <summary>
        /// 转换之后的保存关键字值的集合
        /// </summary>
        public ArrayList Keys
        {
            // Returns the live list, not a copy; it is filled by FormatValues during
            // ReaderWordFile.
            get { return _keys; }
        }

        /// <summary>
        /// 转换之后的保存关键字默认值的集合
        /// </summary>
        public ArrayList Values
        {
            get { return _values; }
        }
        public ParserStatus Status
        {
            get { return _status; }
        }

        public string FilePath
        {
            get { return _filepath; }
            set
            {
                if (null == value || String.Empty == value || value.Length <= 0)
                {
                    //文件路径异常
                }
                // The value is stored as given.
                _filepath = value;
            }
        }

        #endregion

        //解析完成时是否删除word文件

        private bool _isdeletewordfile = false;

        public WordParser()
        {
            _status = ParserStatus.Init;
            _values = new ArrayList();
            _keys = new ArrayList();
        }

        /// <summary>
        /// With true, ReaderWordFile also deletes the Word file once it finishes, even when
        /// conversion failed.
        /// </summary>
        public WordParser(bool deletewordfile)
        {
            _status = ParserStatus.Init;
            _values = new ArrayList();
            _keys = new ArrayList();

            _isdeletewordfile = deletewordfile;
        }

        #region 方法

        /// <summary>
        /// 将指定的路径的Word文件用MS.Word类库转换成Html文件
        /// </summary>
        private bool ConvertWordToHtml()
        {
            _status = ParserStatus.Start;
            // The htm name is the file name with "doc" replaced everywhere by "htm"; this also
            // changes "doc" inside the name and turns ".docx" into ".htmx". A name without a
            // lower-case "doc" (e.g. "A.DOC") gets ".htm" added, so the source is not overwritten.
            string _tempname = _filepath.Substring(_filepath.LastIndexOf("\\") + 1);
            string _htmfile = _tempname.Replace(Doc, HTML);
            if (_htmfile == _tempname)
            {
                _htmfile = _tempname + "." + HTML;
            }
            // The .htm goes to the process's current directory, not next to the Word file.
            _htmfile = System.Environment.CurrentDirectory + "\\" + _htmfile;

            _htmlfilepath = _htmfile; //保存htm文件的完整路径

            Microsoft.Office.Interop.Word.ApplicationClass word = new Microsoft.Office.Interop.Word.ApplicationClass();
            Type wordType = word.GetType();

            Microsoft.Office.Interop.Word.Documents docs = word.Documents;
            try
            {
                Type docsType = docs.GetType();
                // Documents.Open is called late-bound with FileName, ConfirmConversions and
                // ReadOnly, so the source opens read-only.
                Microsoft.Office.Interop.Word.Document doc = (Microsoft.Office.Interop.Word.Document) docsType.InvokeMember(
                    "open",
                    System.Reflection.BindingFlags.InvokeMethod, null, docs,
                    new object[] {_filepath, true, true});


                Type t = doc.GetType();
                // Saving with wdFormatHTML writes the html version that ReaderHtmlFile parses.
                t.InvokeMember("SaveAs",
                    System.Reflection.BindingFlags.InvokeMethod, null, doc,
                    new object[] {_htmfile, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatHTML});


                wordType.InvokeMember("Quit", System.Reflection.BindingFlags.InvokeMethod, null, word, null);

                System.Threading.Thread.Sleep(100);
                _status = ParserStatus.Reader;
                return true;
            }
            catch (Exception e)
            {
                //文件不存在  上一步失败
                DeleteFile(_htmlfilepath);
                // A failed conversion ends at End after removing any partial .htm, and
                // ReaderWordFile skips all parsing.
                _status = ParserStatus.End;

                return false;
            }
        }

        /// <summary>
        /// 读取转换后的Html文件
        /// </summary>
        private void ReaderHtmlFile()
        {
            _status = ParserStatus.Reader;

            FileStream fs = new FileStream(_htmlfilepath, FileMode.Open, FileAccess.Read);
            // Encoding.Default is the system's ANSI code page, so the .htm is decoded with it.
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
            try
            {
                StringBuilder sb = new StringBuilder();
                LineStatus linetype = LineStatus.Normal;
                string str = sr.ReadLine();
                while (null != str)
                {
                    // A line containing "<td" starts collecting and one containing "</td>" closes
                    // the block; a line with both is parsed at once. A cell spread over several
                    // lines is joined without line breaks before ParseLine sees it.
                    if (str.IndexOf(TDSTART) > -1)
                    {
                        linetype = LineStatus.TdStart;
                    }
                    if (str.IndexOf(TDEND) > -1)
                    {
                        linetype = LineStatus.TdEnd;
                    }

                    if (LineStatus.TdStart == linetype || LineStatus.TdEnd == linetype)
                    {
                        sb.Append(str);
                        if (LineStatus.TdEnd == linetype)
                        {
                            // Each closed cell adds exactly one entry to _values, even when it
                            // holds no span text, so entry positions match the cell order.
                            ParseLine(sb.ToString());
                            sb.Remove(0, sb.Length);
                            linetype = LineStatus.Normal;
                        }
                    }
                    str = sr.ReadLine();
                }
            }
            catch (Exception e)
            {
                // A read error only removes the .htm; the exception is not rethrown, and
                // ReaderWordFile carries on with whatever cells were parsed.
                DeleteFile(_htmlfilepath);
            }
            finally
            {
                sr.Close();
                fs.Close();
            }
        }


        private void ParseLine(string tdlstr)
        {
            if (null == tdlstr || String.Empty == tdlstr)
            {
                return;
            }

            tdlstr.Trim();
            int spanstart = -1; //span开始标志的位置
            int spanend = -1; //span结束标志的位置
            StringBuilder sb = new StringBuilder();
            do
            {
                spanstart = tdlstr.IndexOf(SPANSTART); //span开始标志的位置
                spanend = tdlstr.IndexOf(SPANEND); //span结束标志的位置

                // A closing tag before the next opening one (left by nested spans) is skipped. Once
                // no complete span pair remains, the loop condition ends the loop.
                if (spanstart > -1 && spanend > -1 && spanend > spanstart)
                {
                    // For "<span style=x>Name</span>", temp is "<span style=x>Name" and the text
                    // after its last ">" is "Name". The rest of the string after "</span>" is kept
                    // for the next pass.
                    string temp = tdlstr.Substring(spanstart, spanend - spanstart);
                    sb.Append(temp.Substring(temp.LastIndexOf(">") + 1) ?? "");
                    tdlstr = tdlstr.Substring(spanend + SPANEND.Length);
                }
                else if (spanend > -1)
                {
                    tdlstr = tdlstr.Substring(spanend + SPANEND.Length);
                }
            } while (spanstart > -1 && spanend > -1 && tdlstr.Length > 0);
            // Span texts of one cell are concatenated, e.g. spans "Na" and "me" give "Name".
            _values.Add(sb.ToString().Trim());
        }

        /// <summary>
        /// 格式化值,将先前解析得到的相对中的值赋值
        /// 处理方式:以隔定的方式赋值
        /// 默认第一行的值都为关键字的值
        /// 第二行就是关键字的所谓的默认值,依次隔开
        /// </summary>
        private void FormatValues()
        {
            if (null == _values || null == _keys)
            {
                return;
            }

            // Keys take entries 0, 2, 4 …, on the rule that the cells alternate key, default
            // value.
            for (int i = 0; i < _values.Count; i = i + 2)
            {
                _keys.Add(_values[i]);
            }

            // Removing at i while the list shrinks drops the original even positions: [a,b,c,d,e]
            // becomes [b,c,d,e], then [b,d,e], then [b,d], leaving only the default values.
            for (int i = 0; i < _values.Count; i++)
            {
                _values.RemoveAt(i);
            }
        }

        /// <summary>
        /// 删除指定目录的文件
        /// </summary>
        /// <param name="path">文件所在磁盘上路径</param>
        private void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    // Errors from the delete are swallowed, so a locked file is simply left in
                    // place.
                    File.Delete(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <returns></returns>
        private bool FileIsExist()
        {
            return (File.Exists(_filepath));
        }

        #endregion

        #region 外部接口

        /// <summary>
        /// 解析word文档,返回解析的状态
        /// </summary>
        /// <returns></returns>
        public ParserStatus ReaderWordFile()
        {
            if (ConvertWordToHtml())
            {
                // On success the status moves Start, Reader, End; on failure the catch in
                // ConvertWordToHtml has already set End.
                _status = ParserStatus.Reader;
                ReaderHtmlFile();
                FormatValues();
                DeleteFile(_htmlfilepath);
                _status = ParserStatus.End;
            }

            //是否需要删除word文件
            if (_isdeletewordfile)
            {
                // Runs whether or not conversion succeeded.
                DeleteFile(_filepath);
            }
            return _status;
        }

        #endregion
        #region 枚举变量
        /// <summary>
        /// 解析的各个环节的状态
        /// </summary>
        public enum ParserStatus
        {
            Init,
            Start,
            Reader,
            End,
        }

        /// <summary>
        /// 解析Word文档每行的状态
        /// </summary>
        [Flags]
        private enum LineStatus
        {
            /// <summary>
            /// Normal between cells, TdStart while a cell is open, TdEnd on the line that closes
            /// it.
            /// </summary>
            Normal = 0,
            TdStart = 1,
            TdEnd = 2,
        }
        #endregion
    }
}
