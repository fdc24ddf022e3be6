using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text;
using SYTAREX.Services;

namespace SYTAREX.UI.HTML
{

    [ToolboxBitmap("P:\\SYTAREX\\Library\\UI\\HTML\\HTMLBrowser.toolbox.png")]
    public partial class HTMLBrowser : UserControl
    {
        /// <summary>
        /// Non-breaking space entity, used as filler so that empty cells and null values still
        /// render as a cell.
        /// </summary>
        public const string NBSP = "&nbsp;";

        /// <summary>
        /// Handler type for the three link events; Param receives the link text with its scheme
        /// prefix removed, or the full URL for http links.
        /// </summary>
        public delegate void LinkClickedDelegate(string Param);

        public event LinkClickedDelegate FindLinkClicked;
        public event LinkClickedDelegate CMDLinkClicked;
        public event LinkClickedDelegate HTTPLinkClicked;



        public string DateFormat
        {
            get { return _strDateFormat; }
            set { _strDateFormat = value; }
        }
        private string _strDateFormat = "yyyy.MM.dd";
        /// <summary>
        /// Number of spaces written per nesting level; WriteLine multiplies it by mintIndent, so at
        /// depth 3 with the default of 2 a line gets 6 leading spaces.
        /// </summary>
        public int IndentSpaces = 2;

        /// <summary>
        /// The document under construction; Clear and every HTMLStart overload replace it, and
        /// ToString, GetHTML, Save and Render read it.
        /// </summary>
        private StringBuilder strHTML = new StringBuilder("");

        /// <summary>
        /// Besides the title tag, this value becomes the file name in Render, the sheet name in the
        /// Excel export and the value passed with the mail in SendMail.
        /// </summary>
        public string Title = "HTML";

        public void Clear()
        {
            // Only the buffer is replaced; mintIndent keeps its value, so later lines may still be
            // indented as if earlier tags were open.
            strHTML = new StringBuilder("");
        }

        public void HardSpace(int Qnty = 1)
        {
            // Entities are appended inline with no newline or indentation; a Qnty of zero or less
            // appends nothing.
            for (int a = 0; a < Qnty; a++)
            {
                strHTML.Append(HTMLBrowser.NBSP);
            }
        }

        public void HTMLStart(string Title, bool IncludeDefaultStyleSheet = true)
        {
            // Resetting the depth and buffer first means a new document never inherits indentation
            // or text from the previous one.
            mintIndent = 0;
            strHTML = new StringBuilder("");
            this.Title = Title;
            // Opens HTML, writes a complete HEAD section, then opens BODY. The closing Body_ and
            // HTML_ are left to the caller, after the content has been added.
            this.HTML();
            if (IncludeDefaultStyleSheet)
            {
                // The stylesheet comes from the resources. That branch also goes through
                // Head(Title, Styles), so the two script tags are written as well; the other
                // branch writes only a title.
                this.Head(Title, Properties.Resources.Stylesheet);
            }
            else
            {
                this.Head(Title);
            }
            this.Body();
        }

        public void HTMLStart(string Title, string Styles)
        {
            mintIndent = 0;
            strHTML = new StringBuilder("");
            this.Title = Title;
            this.HTML();
            this.Head(Title, Styles);
            this.Body();
        }

        public void HTMLStart()
        {
            // Unlike the other overloads, this one keeps mintIndent and Title and writes no
            // opening tags.
            strHTML = new StringBuilder("");
        }

        public void HTMLEnd()
        {
        }

        public void HTML()
        {
            // +1 indents the lines that follow this opening tag.
            WriteLine("<HTML>", +1);
        }

        public void HTML_()
        {
            // -1 is applied before writing, so the closing tag lines up with its opening tag.
            WriteLine("</HTML>", -1);
        }

        public void Head(string Title)
        {
            Head();
            // Title is inserted as given, without encoding.
            WriteLine("<title>" + Title + "</title>");
            Head_();
        }

        private string ExecutableFolder()
        {
            // Folder containing the running executable; Head builds the script paths from it.
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        public void Head(string Title, string Styles)
        {
            Head();
            WriteLine("<title>" + Title + "</title>");
            // Styles is written raw between the style tags, so it must be valid CSS text.
            WriteLine("<style type=\"text/css\">" + Styles + "</style>");
            // The script source is an absolute file path under a js folder next to the executable,
            // so the script only loads if that folder exists on the machine showing the page.
            WriteLine("<script src=\""+Path.Combine(ExecutableFolder(), "js", "jquery-1.8.3.min.js")+"\"></script>");
            // This zoom script acts on images carrying a data-zoom-image attribute, which Image2
            // writes.
            WriteLine("<script src=\""+Path.Combine(ExecutableFolder(), "js", "jquery.elevatezoom.js")+"\"></script>");
            Head_();
        }

        public void A(string URL)
        {
            // Writes only the opening anchor, inline, with no newline or indentation; A_ closes
            // it. The URL is not encoded.
            Append(string.Format("<a href=\"{0}\">", URL));
        }


        public void A(string URL, string Format, params object[] args)
        {
            // Writes a complete anchor inline. The caption is formatted from Format and args but,
            // unlike TextTag, is not passed through HTMLEncodeSpecialChars.
            Append(string.Format("<a href=\"{0}\">{1}</a>", URL, string.Format(Format, args)));
        }

        public void A_()
        {
            Append(string.Format("</a>"));
        }

        public void Head()
        {
            WriteLine("<HEAD>", +1);
        }

        public void Head_()
        {
            WriteLine("</HEAD>", -1);
        }

        public void Body()
        {
            WriteLine("<BODY>", +1);
        }

        public void Body_()
        {
            WriteLine("</BODY>", -1);
        }

        public void Div(string Attributes)
        {
            // CleanAttributes lets callers write backticks in place of double quotes; for example,
            // class=`x` becomes class="x".
            WriteLine(string.Format("<DIV {0}>", CleanAttributes(Attributes)), +1);
        }

        public void Div_()
        {
            WriteLine("</DIV>", -1);
        }

        public void Span(string Attributes)
        {
            WriteLine(string.Format("<SPAN {0}>", CleanAttributes(Attributes)), +1);
        }

        public void Span_()
        {
            WriteLine("</SPAN>", -1);
        }

        public string MailTo
        {
            get { return _strMailTo; }
            set { _strMailTo = value; }
        }
        private string _strMailTo = string.Empty;

        public string MailToCc
        {
            get { return _strMailToCc; }
            set { _strMailToCc = value; }
        }
        private string _strMailToCc = string.Empty;

        public string MailBody
        {
            get { return _strMailBody; }
            set { _strMailBody = value; }
        }
        private string _strMailBody = string.Empty;

        public void P(string Text)
        {
            WriteLine(TextTag("P", Text));
        }

        public void P(string Attributes, string Format, params object[] args)
        {
            // CleanAttributes is applied to Format too, so any backtick in the paragraph text is
            // output as a double quote.
            WriteLine(TextTag("P", Attributes,
              HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        public void P(string Format, params object[] args)
        {
            // The formatted text may contain markup: HTMLEncodeSpecialChars inside TextTag changes
            // only characters above 127.
            WriteLine(TextTag("P", string.Format(Format, args)));
        }

        public void P()
        {
            WriteLine("<P>", +1);
        }

        public void P_()
        {
            WriteLine("</P>", -1);
        }

        public void H1(string Text)
        {
            WriteLine(TextTag("H1", Text));
        }

        public void H1(string Format, params object[] args)
        {
            WriteLine(TextTag("H1", string.Format(Format, args)));
        }

        public void H1()
        {
            WriteLine("<H1>", +1);
        }

        public void H1_()
        {
            WriteLine("</H1>", -1);
        }

        public void H2(string Text)
        {
            WriteLine(TextTag("H2", Text));
        }

        public void H2(string Format, params object[] args)
        {
            WriteLine(TextTag("H2", string.Format(Format, args)));
        }

        public void H2()
        {
            WriteLine("<H2>", +1);
        }

        public void H2_()
        {
            WriteLine("</H2>", -1);
        }

        public void H3(string Text)
        {
            WriteLine(TextTag("H3", Text));
        }

        public void H3(string Format, params object[] args)
        {
            WriteLine(TextTag("H3", string.Format(Format, args)));
        }

        public void H3()
        {
            WriteLine("<H3>", +1);
        }

        public void H3_()
        {
            WriteLine("</H3>", -1);
        }

        public void HD1(string Text)
        {
            // The tag string holds the attribute as well. TextTag reuses that whole string in the
            // closing tag, producing </span class='HD1'>.
            WriteLine(TextTag("span class='HD1'", Text));
        }

        public void HD1(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD1'", string.Format(Format, args)));
        }

        public void HD1()
        {
            // These heading-style blocks are spans with class HD1, HD2 or HD3; the classes are
            // expected to be defined in the document's styles.
            WriteLine("<span class='HD1'>", +1);
        }

        public void HD1_()
        {
            WriteLine("</span>", -1);
        }

        public void HD2(string Text)
        {
            WriteLine(TextTag("span class='HD2'", Text));
        }

        public void HD2(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD2'", string.Format(Format, args)));
        }

        public void HD2()
        {
            WriteLine("<span class='HD2'>", +1);
        }

        public void HD2_()
        {
            WriteLine("</span>", -1);
        }

        public void HD3(string Text)
        {
            WriteLine(TextTag("span class='HD3'", Text));
        }

        public void HD3(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD3'", string.Format(Format, args)));
        }

        public void HD3()
        {
            WriteLine("<span class='HD3'>", +1);
        }

        public void HD3_()
        {
            WriteLine("</span>", -1);
        }

        public void ListItem(string Text)
        {
            // Only characters above 127 are turned into entities; any markup inside Text passes
            // through unchanged.
            WriteLine("<LI>" + HTMLEncodeSpecialChars(Text) + "</LI>");
        }

        public void ListItem(string Format, params object[] args)
        {
            WriteLine("<LI>" +
                HTMLEncodeSpecialChars(string.Format(Format, args)) +
                "</LI>");
        }

        public void ListItem()
        {
            // Neither ListItem nor ListItem_ changes the indent, so content inside an open LI
            // stays at the same depth as the tag.
            WriteLine("<LI>");
        }

        public void ListItem_()
        {
            WriteLine("</LI>");
        }

        public void ListOrdered()
        {
            WriteLine("<OL>", +1);
        }

        public void ListOrdered_()
        {
            WriteLine("</OL>", -1);
        }

        public void ListUnOrdered()
        {
            WriteLine("<UL>", +1);
        }

        public void ListUnOrdered_()
        {
            WriteLine("</UL>", -1);
        }

        private void Append(string HTML)
        {
            // Raw append: no newline and no indentation. This is how inline pieces such as anchors
            // are joined onto the current line.
            strHTML.Append(HTML);
        }




        public void WriteLine(string Line)
        {
            WriteLine(Line, 0);
        }

        /// <summary>
        /// Format and args go through string.Format, so literal braces in Format must be doubled.
        /// </summary>
        public void WriteLine(string Format, params object[] args)
        {
            WriteLine(string.Format(Format, args), 0);
        }

        /// <summary>
        /// Indent is the change in nesting depth: positive for an opening tag, negative for a
        /// closing one, and 0 for a line with no nesting change.
        /// </summary>
        public void WriteLine(string Line, int Indent)
        {
            // A negative change is applied before writing so that a closing tag sits at its
            // parent's depth. For example, at depth 2, "</TR>" with -1 is written at depth 1.
            if (Indent < 0)
            {
                mintIndent += Indent;
            }

            // Clamps the depth so that an unmatched closing call cannot produce a negative space
            // count, which String's constructor would reject.
            if (mintIndent < 0)
            {
                mintIndent = 0;
            }

            strHTML.AppendLine(new String(' ', mintIndent * IndentSpaces) + Line);

            // A positive change is applied after writing, so the opening tag itself stays at the
            // current depth and only the lines that follow are indented.
            if (Indent > 0)
            {
                mintIndent += Indent;
            }
        }

        /// <summary>
        /// Appends a line break tag after the text on the same output line.
        /// </summary>
        public void WriteLineBreak(string Line)
        {
            WriteLine(Line + " <br>", 0);
        }

        public void WriteLineBreak(string Line, int Indent)
        {
            // Unlike WriteLine, this overload applies Indent after the line for either sign and
            // does not clamp the depth at zero.
            strHTML.AppendLine(new String(' ', mintIndent * IndentSpaces) +
              Line + " <br>");
            mintIndent += Indent;
        }

        private string FixFileName(string FileName)
        {
            // Only spaces are escaped, so a local path with spaces still works as an img src; for
            // example, "my pic.png" becomes "my%20pic.png".
            return FileName.Replace(" ", "%20");
        }

        private string TextTag(string Tag, string Text)
        {
            // The tag name is reused in the closing tag, so Tag should be a bare element name.
            return string.Format("<{0}>{1}</{0}>", Tag, HTMLEncodeSpecialChars(Text));
        }

        private string TextTag(string Tag, string Attributes,
            string Text)
        {
            // Callers often pass text that has already been encoded. Encoding twice changes
            // nothing, because the first pass leaves only characters up to 127, which the second
            // pass keeps as they are.
            return string.Format("<{0} {1}>{2}</{0}>", Tag,
              CleanAttributes(Attributes),
              HTMLEncodeSpecialChars(Text));
        }

        private string CleanAttributes(string Attributes)
        {
            // Replaces every backtick with a double quote, not just those in attribute values.
            return Attributes.Replace('`', '"');
        }

        public void Table()
        {
            WriteLine("<TABLE>", +1);
            // Starting at false means the first TableRow flips the flag to true, so the first row
            // of each table is the one that gets alternate colouring.
            _blnAlternateRow = false;
        }

        public void TableClass(string Class)
        {
            WriteLine(string.Format(
              "<TABLE {0}>",
              CleanAttributes(string.Format("class='{0}'", Class))), +1);
            _blnAlternateRow = false;
        }

        public void Table(string Attributes)
        {
            WriteLine(string.Format(
              "<TABLE {0}>",
              CleanAttributes(Attributes)), +1);
            _blnAlternateRow = false;
        }

        public void Table_()
        {
            WriteLine("</TABLE>", -1);
        }

        public void TableRow()
        {
            // Flipped on every row, so TableCell colours every other row, starting with the first.
            _blnAlternateRow = !_blnAlternateRow;
            WriteLine("<TR>", +1);
        }

        public void TableRow(string Attributes)
        {
            _blnAlternateRow = !_blnAlternateRow;
            WriteLine(string.Format("<TR {0}>",
              CleanAttributes(Attributes)), +1);
        }

        public void TableRowClass(string Class)
        {
            _blnAlternateRow = !_blnAlternateRow;
            WriteLine(string.Format("<TR {0}>",
              CleanAttributes(string.Format("class='{0}'", Class))), +1);
        }

        public void TableRow_()
        {
            WriteLine("</TR>", -1);
        }

        public void TableCell(string Attributes)
        {
            // Only the single-cell overloads that take Attributes add this colour; TableCell() and
            // the TableCellText overloads never do. With the default colour, ToHtml yields
            // "#F7F3F7".
            if (DoAlternateRowColoring && _blnAlternateRow)
            {
                Attributes = string.Format("{0} bgcolor=\"{1}\"",
                  Attributes, ColorTranslator.ToHtml(AlternateRowColor));
            }
            WriteLine(string.Format("<TD {0}>",
              CleanAttributes(Attributes)), +1);
        }

        public void TableCell(string Attributes, string Text)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
            {
                Attributes = string.Format("{0} bgcolor=\"{1}\"",
                  Attributes, ColorTranslator.ToHtml(AlternateRowColor));
            }
            // Text is encoded here and again inside TextTag; the second pass has no further
            // effect.
            WriteLine(TextTag("TD", Attributes,
              HTMLEncodeSpecialChars(Text)));
        }

        public void TableCell(string Attributes, string Format,
          params object[] args)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
            {
                Attributes = string.Format("{0} bgcolor=\"{1}\"",
                  Attributes, ColorTranslator.ToHtml(AlternateRowColor));
            }
            // Backticks in Format are turned into quotes before formatting, so cell text cannot
            // contain a literal backtick.
            WriteLine(TextTag("TD", Attributes,
              HTMLEncodeSpecialChars(string.Format(
              CleanAttributes(Format), args))));
        }

        public void TableCellText(string Format, params object[] args)
        {
            WriteLine(TextTag("TD", "",
              HTMLEncodeSpecialChars(string.Format(
              CleanAttributes(Format), args))));
        }

        public void TableCellText(string Text)
        {
            // An empty string is swapped for a non-breaking space so the cell still renders.
            if (Text.Length == 0) Text = HTMLBrowser.NBSP;
            WriteLine(TextTag("TD", Text));
        }

        public void TableCell()
        {
            WriteLine("<TD>", +1);
        }

        public void TableCell_()
        {
            WriteLine("</TD>", -1);
        }

        public void BR(string attributes = "")
        {
            // With the default empty attributes, this writes "<br  />", with two spaces.
            WriteLine(string.Format("<br {0} />", CleanAttributes(attributes)), 0);
        }

        public void HR()
        {
            WriteLine("<hr />", 0);
        }

        public void Blockquote()
        {
            WriteLine("<blockquote>", +1);
        }

        public void Blockquote_()
        {
            WriteLine("</blockquote>", -1);
        }

        /// <summary>
        /// Replaces each UTF-16 code unit above 127 with a decimal numeric entity; for example, 'é'
        /// (233) becomes "&amp;#233;". The characters &lt;, &gt;, &amp; and quotes are left as they
        /// are, so embedded markup survives.
        /// </summary>
        public string HTMLEncodeSpecialChars(string text)
        {
            var sb = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch > 127)
                    sb.Append("&#" + ((int)ch) + ";");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        public void Replace(string Find, string Replace)
        {
            // Applies to the whole buffer, including tags already written, not just to text
            // content.
            strHTML.Replace(Find, Replace);
        }

        /// <summary>
        /// Opening the file, or creating it if it is absent, tests whether it can be accessed. Any
        /// exception, not only a sharing violation, is reported as in use.
        /// </summary>
        static bool IsFileInUse(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.OpenOrCreate)) { }
                return false;
            }
            catch
            {
                return true;
            }
        }


        public override string ToString()
        {
            return strHTML.ToString();
        }

        public void Save(string FileName)
        {
            // Encoding.UTF8 writes a byte-order mark at the start of the file. Render instead uses
            // StreamWriter's default encoding.
            using (StreamWriter Writer = new StreamWriter(FileName, false, Encoding.UTF8))
            {
                Writer.Write(strHTML.ToString());
                Writer.Flush();
                Writer.Close();
            }
        }

        public string GetHTML()
        {
            return strHTML.ToString();
        }

        public void Image(string FileName)
        {
            Image(FileName, "", "", "");
        }

        /// <summary>
        /// Width and Height are written as quoted attributes only when non-empty, and Attributes is
        /// appended as raw text.
        /// </summary>
        public void Image(string FileName, string Width = "", string Height = "", string Attributes = "")
        {
            string s = "<img src=\"" + FixFileName(FileName) + "\"";
            if (!string.IsNullOrEmpty(Width))
            {
                s = s + " width=\"" + Width + "\"";
            }
            if (!string.IsNullOrEmpty(Height))
            {
                s = s + " height=\"" + Height + "\"";
            }
            if (!string.IsNullOrEmpty(Attributes))
            {
                s = s + " " + Attributes;
            }
            WriteLine(s + " >");
        }

        /// <summary>
        /// Counter shared by all instances and never reset, so each Image2 call in the process gets
        /// a new id number.
        /// </summary>
        static int iii = 0;

        /// <summary>
        /// Writes an img tag with an id of the form XX followed by the counter, and with the zoom
        /// image path in data-zoom-image; the zoom script loaded by Head(Title, Styles) uses that
        /// attribute.
        /// </summary>
        public void Image2(string FileName, string FileName2, string Width = "", string Height = "", string Attributes = "")
        {
            string s = "<img src=\"" + FixFileName(FileName) + "\"";
            if (!string.IsNullOrEmpty(Width))
            {
                s = s + " width=\"" + Width + "\"";
            }
            if (!string.IsNullOrEmpty(Height))
            {
                s = s + " height=\"" + Height + "\"";
            }
            if (!string.IsNullOrEmpty(Attributes))
            {
                s = s + " " + Attributes;
            }
            
            iii++;
            s = s + "id=\"XX" + iii.ToString() + "\"";
            // FileName2 is used as given; unlike FileName, its spaces are not escaped.
            s = s + "data-zoom-image=\"" + FileName2 + "\"";
            WriteLine(s + " >");
        }


        public void ImageBase64(string Base64)
        {
            // Embeds the image in the page as a data URI, so no file on disk is needed to display
            // it.
            WriteLine(string.Format("<img src=\"data:image/png;base64,{0}\" />", Base64));
        }

        public void Image(System.Drawing.Image Bitmap)
        {
            // A null image writes nothing.
            if (Bitmap == null) return;

            var x = new System.IO.MemoryStream();

            // The image is re-encoded as PNG in memory, whatever its original format, to match the
            // image/png data URI that ImageBase64 writes.
            Bitmap.Save(x, System.Drawing.Imaging.ImageFormat.Png);

            ImageBase64(Convert.ToBase64String(x.ToArray()));
        }

        public void BusyImage()
        {
            try
            {
                // The animated image is saved to a temporary file and referenced by path. Any
                // failure simply leaves the indicator out of the page.
                string FN = SYTAREX.Services.Utility.FormatTempFileName("Busy.gif");
                Properties.Resources.Busy.Save(FN);
                this.Image(FN);
            }
            catch
            { }
        }

        public void Style()
        {
            WriteLine("<STYLE>", +1);
        }

        public void Style_()
        {
            WriteLine("</STYLE>", -1);
        }

        public void StyleClass(string ClassName, string Style)
        {
            // The doubled braces are output as literal braces; for example, ("red", "color:red")
            // gives ".red {color:red}".
            WriteLine(".{0} {{{1}}}", ClassName, Style);
        }

        public void StyleDef(string ClassName, string Style)
        {
            // Same as StyleClass but without the leading dot, so ClassName can be any selector,
            // such as an element name.
            WriteLine("{0} {{{1}}}", ClassName, Style);
        }


        public void AddTable(DataTable source, string LinkFields = "", string UniqueFields = "", bool ShowHeader = true, bool HideUUIDFields = true)
        {
            AddTable(new DataView(source), LinkFields, UniqueFields, ShowHeader, HideUUIDFields);

        }

        /// <summary>
        /// Writes the view as a striped table. LinkFields and UniqueFields are comma-separated
        /// column names; a row is skipped when any of its UniqueFields values has already appeared.
        /// Columns whose names contain UUID or __ForeColor are hidden unless HideUUIDFields is
        /// false.
        /// </summary>
        public void AddTable(DataView source, string LinkFields = "", string UniqueFields = "", bool ShowHeader = true, bool HideUUIDFields = true)
        {
            try
            {
                Dictionary<string, List<string>> UniqueValuesPerField = new Dictionary<string, List<string>>();

                // Names are used exactly as split, so "A, B" registers " B", with a leading space,
                // which matches no column.
                if (UniqueFields.Trim().Length > 0)
                {
                    foreach (string s in UniqueFields.Split(','))
                    {
                        UniqueValuesPerField.Add(s, new List<string>());
                    }
                }

                Int32 iRow;

                string linecolor = string.Empty;
                string trclass;

                string fontcolor;

                string td_style;
                bool DoFirst;

                iRow = 0;
                DoFirst = true;

                List<String> LinkFieldsList = new List<string>(LinkFields.Split(','));

                Table(@"border=""0"" cellSpacing=""0"" cellPadding=""5"" width=""1%""");

                if (ShowHeader)
                {
                    TableRow();
                    foreach (DataColumn DC in source.Table.Columns)
                    {
                        // Header cells use the TableCell overload with format text, so the font
                        // markup passes through while the column name is HTML-encoded.
                        if ((!DC.ColumnName.Contains("UUID", true) && !DC.ColumnName.Contains("__ForeColor", true)) || HideUUIDFields == false)
                        {
                            TableCell(
                              "nowrap bgcolor=\"#000080\"",
                              string.Format(
                              "<font color=\"#FFFFFF\"><b>{0}</b></font>", System.Net.WebUtility.HtmlEncode(DC.ColumnName)));
                        }
                    }
                    TableRow_();
                }

                // A first pass collects the rows to show, so the striping counter below counts
                // only rows that are actually written.
                var ZZZ = new List<DataRowView>();

                foreach (DataRowView DR in source)
                {
                    bool DoWrite = true;

                    foreach (DataColumn DC in source.Table.Columns)
                    {
                        // Each new value is recorded as soon as it is seen, even when another
                        // unique column rejects the same row. Later rows can then be rejected
                        // because of values from a row that was never shown.
                        if (UniqueValuesPerField.ContainsKey(DC.ColumnName))
                        {
                            string fieldvalue = SafeToString(DR[DC.ColumnName]);
                            if (UniqueValuesPerField[DC.ColumnName].Contains(fieldvalue))
                            {
                                DoWrite = false;
                            }
                            else
                            {
                                UniqueValuesPerField[DC.ColumnName].Add(fieldvalue);
                            }
                        }
                    }

                    if (DoWrite)
                    {
                        ZZZ.Add(DR);
                    }
                }

                foreach (DataRowView DR in ZZZ)
                {

                    // Marks the first visible column of each row. That column gets no left border
                    // and may carry the UUID link.
                    DoFirst = true;

                    // Stripes are computed here from iRow rather than from the alternate-row flag:
                    // even rows are white and odd rows are #F7F3F7.
                    if (iRow % 2 == 0)
                        linecolor = "bgcolor=\"#FFFFFF\"";
                    else
                        linecolor = "bgcolor=\"#F7F3F7\"";

                    if (source.Table.Columns.Contains("__ForeColor"))
                    {
                        // A __ForeColor column can set each row's text colour as hex digits
                        // without the '#', which the style string below adds.
                        fontcolor = DR.GetString("__ForeColor", "");
                    }
                    else
                    {
                        fontcolor = "000000";
                    }

                    trclass = string.Format(@"style=""color: #{0}""", System.Net.WebUtility.HtmlEncode(fontcolor));



                    TableRow(trclass);

                    foreach (DataColumn DC in source.Table.Columns)
                    {
                        if ((!DC.ColumnName.Contains("UUID", true) && !DC.ColumnName.Contains("__ForeColor", true)) || HideUUIDFields == false)
                        {
                            var abc = HTMLBrowser.SafeToString(DR[DC.ColumnName]);

                            // The align attribute is added to linecolor, which is only reset at
                            // the start of each row. Once a numeric cell is found, every later
                            // cell in that row is also right-aligned.
                            if (IsNumeric(abc))
                            {
                                linecolor = linecolor + " align=\"right\"";
                            }

                            td_style = " style=\"";

                            // Every row after the first gets a top border and every column after
                            // the first gets a left border, which draws grid lines inside the
                            // table but not around it.
                            if (iRow > 0)
                            {
                                td_style += "border-top-style: solid; " +
                                        "border-top-width: 1px; ";
                            }


                            if (DoFirst == false)
                            {
                                td_style += "border-left-style: solid; " +
                                        "border-left-width: 1px;";
                            }

                            td_style += "\"" + " nowrap";

                            if (DC.DataType == typeof(DateTime))
                            {
                                TableCell(linecolor + td_style, SYTAREX.Services.SafeDataCaster.ToDateTime(DR[DC.ColumnName]).ToString(_strDateFormat));
                            }
                            else if (DC.ColumnName.ToLower().Contains("date") && (DC.DataType == typeof(int) || DC.DataType == typeof(short) || DC.DataType == typeof(int) || DC.DataType == typeof(long)))
                            {
                                TableCell(linecolor + td_style, SYTAREX.Services.SafeDataCaster.ToDateTime(DR[DC.ColumnName]).ToString(_strDateFormat));
                            }
                            else
                            {

                                if (DC.IsNumeric() && IsNumeric(abc))
                                {
                                    // The pattern adds group separators and at most two decimals;
                                    // in a culture using commas for grouping, 1234567.891 shows as
                                    // "1,234,567.89".
                                    TableCell(linecolor + td_style, string.Format("{0:###,###,###,##0.##}", Double.Parse(abc)));
                                }
                                else
                                {
                                    abc = EncodedCellText(DR[DC.ColumnName]);

                                    if (LinkFieldsList.Contains(DC.ColumnName))
                                    {
                                        abc = string.Format(@"<a href=""find://{0}"">{0}</a>", abc);
                                    }
                                    else if (DoFirst == true)
                                    {
                                        // When LinkFields contains UUID, the first visible cell
                                        // links to the row's UUID value and keeps its own text as
                                        // the caption.
                                        if (LinkFieldsList.Contains("UUID"))
                                        {
                                            abc = string.Format(@"<a href=""find://{0}"">{1}</a>", EncodedCellText(DR["UUID"]), abc);
                                        }
                                    }

                                    TableCell(linecolor + td_style, abc);

                                }

                            }

                            if (DoFirst)
                                DoFirst = false;
                        }
                    }

                    TableRow_();
                    iRow++;
                }

                // The whole method sits in a try block that catches every exception; on failure,
                // the tags already written stay in the buffer and nothing is reported.
                Table_();
            }
            catch (Exception)
            {
            }
        }

        public string LinkQuickFind(string QuickFind)
        {
            return string.Format(@"<a href=""find://{0}"">{0}</a>", QuickFind);
        }

        public string LinkUUIDFind(string UUID, string Caption)
        {
            return string.Format(@"<a href=""find://{0}"">{1}</a>", UUID, Caption);
        }

        public bool IsNumeric(string val)
        {
            Double x;
            // NumberStyles.Any with the current culture also accepts currency symbols, thousands
            // separators and exponents; for example, "1,234" counts as numeric in an English
            // culture.
            return Double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out x);
        }

        private static string EncodedCellText(object Value)
        {
            string text = SafeToString(Value);
            // The null placeholder is returned unencoded so the &nbsp; entity still works; other
            // values are HTML-encoded.
            if (Value is System.DBNull || Value == null)
            {
                return text;
            }
            return System.Net.WebUtility.HtmlEncode(text);
        }

        internal static string SafeToString(object Value)
        {
            // Null and DBNull become a non-breaking space, and so does a value whose ToString
            // throws, so callers always get a non-empty string.
            if (Value is System.DBNull || Value == null)
            {
                return NBSP;
            }
            else
            {
                try
                {
                    return Value.ToString();
                }
                catch
                {

                }
                return NBSP;
            }
        }

        public void AppendLine(string HTML)
        {
            WriteLine(HTML);
        }

        public void AppendLine(string Format, string args)
        {
            WriteLine(Format, args);
        }

        public bool AlternateRow
        {
            get { return _blnAlternateRow; }
            set { _blnAlternateRow = value; }
        }
        /// <summary>
        /// Turns on the bgcolor that TableCell adds to cells in alternate rows. AddTable does its
        /// own striping and does not depend on this flag.
        /// </summary>
        public bool DoAlternateRowColoring = false;

        public Color AlternateRowColor = Color.FromArgb(247, 243, 247);

        private bool _blnAlternateRow = false;


        public string TABLE_BACKCOLOR = "#000080";
        public string TABLE_FORECOLOR = "#FFFFFF";
        public bool TABLE_NOWRAP = true;
        private string _strHTMLPath = "";



        #region new
        public HTMLBrowser()
        {
            // Builds the toolbar and browser, and connects each button and the Navigating event to
            // the handlers below.
            InitializeComponent();
        }

        public bool ShowToolbar
        {
            get
            {
                return toolbar.Visible;
            }
            set
            {
                toolbar.Visible = value;
            }
        }

        /// <summary>
        /// Rendered path. When temp path is null or empy, will use the machine TEMP foler 
        /// </summary>
        public string HTMLPath
        {
            get
            {
                return _strHTMLPath;
            }
            set
            {
                _strHTMLPath = value;
            }
        }

        /// <summary>
        /// Falls back to the system temp folder when HTMLPath is null or empty.
        /// </summary>
        private string TempPath
        {
            get
            {
                if (string.IsNullOrEmpty(_strHTMLPath))
                {
                    return Path.GetTempPath();
                }
                else
                {
                    return _strHTMLPath;
                }
            }
        }

        /// <summary>
        /// Set only by Render. DoPrint and SendMail use it, so before the first Render it is null.
        /// </summary>
        private string _strFileName;

        private int mintIndent;

        public void Render()
        {
            // The file name comes from Title, so two documents with the same title overwrite each
            // other's file.
            _strFileName = Path.Combine(TempPath, Title + ".html");
            var Writer = new StreamWriter(_strFileName);
            Writer.Write(strHTML.ToString());
            Writer.Close();
            if (browser != null && !browser.IsDisposed)
            {
                browser.Navigate(_strFileName);
            }
        }

        public void ShowPageSetupDialog()
        {
            browser.ShowPageSetupDialog();
        }

        public void ShowPrintPreviewDialog()
        {
            browser.ShowPrintPreviewDialog();
        }

        public void ShowSaveAsDialog()
        {
            browser.ShowSaveAsDialog();
        }

        public void ShowPrintDialog()
        {
            browser.ShowPrintDialog();
        }

        public void AddToolStripItem(ToolStripItem item)
        {
            toolbar.Items.Add(item);
        }

        public void DoPrint()
        {
            // Runs the system's HTML print entry point on the rendered file in a separate process.
            // Disposing the Process object releases the handle but does not end that process.
            using (Process proc = new Process())
            {
                string p = Environment.GetFolderPath(Environment.SpecialFolder.System);
                proc.StartInfo.FileName = p + "\\rundll32.exe";
                proc.StartInfo.Arguments = p + "\\mshtml.dll,PrintHTML \"" + _strFileName + "\"";
                proc.Start();
            }
        }

        public void CopyReportToClipboard()
        {
            StringBuilder sb = new StringBuilder();
            // Reads the document as loaded in the browser, so Render must have run first.
            string html = browser.DocumentText;

            string newhtml;
            string pattern = "<a.*>(.*)</a>";

            newhtml = System.Text.RegularExpressions.Regex.Replace(html, pattern, "$1"); ;

            // Header required by the clipboard's HTML format. Each placeholder is 8 characters
            // long, the same length as the numbers that replace it, so the offsets measured below
            // stay correct after the replacement.
            string headerBlockUnformatted = @"Version:1.0
                            StartHTML:<<<<<<<1
                            EndHTML:<<<<<<<2
                            StartFragment:<<<<<<<3
                            EndFragment:<<<<<<<4";

            sb.Append(headerBlockUnformatted);

            // The HTML and the fragment both cover everything after the header, so the start and
            // end values are used for both pairs of fields.
            int startHTML = sb.Length;

            sb.Append(newhtml);

            int endHTML = sb.Length;

            // Now we know our length, need to fill in the placeholders
            sb.Replace("<<<<<<<1", To8CharsString(startHTML));
            sb.Replace("<<<<<<<2", To8CharsString(endHTML));
            sb.Replace("<<<<<<<3", To8CharsString(startHTML));
            sb.Replace("<<<<<<<4", To8CharsString(endHTML));


            Clipboard.Clear();
            // Passing TextDataFormat.Html puts the text on the clipboard in HTML format, which
            // lets applications paste it as a formatted table.
            Clipboard.SetText(sb.ToString(), TextDataFormat.Html);
        }

        private void cmdPrintSetup_Click(object sender, EventArgs e)
        {
            this.ShowPageSetupDialog();
        }

        private void cmdPrintPreview_Click(object sender, EventArgs e)
        {
            this.ShowPrintPreviewDialog();
        }

        private void cmdPrint_Click(object sender, EventArgs e)
        {
            this.ShowPrintDialog();
        }

        private void cmdFileSave_Click(object sender, EventArgs e)
        {
            this.ShowSaveAsDialog();
        }


        private void cmdCopy_Click(object sender, EventArgs e)
        {
            this.CopyReportToClipboard();
        }

        private void cmdFileSendMail_Click(object sender, EventArgs e)
        {
            SendMail();
        }

        public void SendMail()
        {
            try
            {
                // Title and the rendered file are passed along with the mail fields. Any exception
                // from the helper is shown to the user in a message box rather than thrown.
                SYTAREX.Services.OutlookHelper.NewEMailWithAttachment(MailTo, MailToCc, this.Title, MailBody, _strFileName);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        private static string To8CharsString(int x)
        {
            // Pads to 8 digits with leading zeros; for example, 97 becomes "00000097", matching
            // the placeholder width.
            return x.ToString("0#######");
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            OnRefresh();
        }

        /// <summary>
        /// Derived controls can override this to rebuild the document; by default it reloads the
        /// browser's current page.
        /// </summary>
        protected virtual void OnRefresh()
        {
            browser.Refresh();
        }

        private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string t = e.Url.ToString();

            if (t.ToLower().Contains("find://"))
            {
                t = t.Substring(t.IndexOf("find://"));
            }
            if (t.ToLower().Contains("cmd://"))
            {
                t = t.Substring(t.IndexOf("cmd://"));
            }

            if (t.ToLower().StartsWith("find://"))
            {
                e.Cancel = true;
                if (this.FindLinkClicked != null)
                {
                    this.FindLinkClicked(t.Substring("find://".Length).Replace("/",""));
                }
                return;
            }

            if (t.ToLower().StartsWith("cmd://"))
            {
                e.Cancel = true;
                if (this.CMDLinkClicked != null)
                {
                    this.CMDLinkClicked(t.Substring("cmd://".Length).Replace("/", ""));
                }
                return;
            }

            // Also matches https. Web links are never opened inside the control; the full URL is
            // passed to HTTPLinkClicked instead.
            if (t.ToLower().StartsWith("http"))
            {
                e.Cancel = true;
                if (this.HTTPLinkClicked != null)
                {
                    this.HTTPLinkClicked(t);
                }
                return;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Puts the page on the clipboard in HTML format first, so the paste below inserts it
            // as a table.
            CopyReportToClipboard();

            var excel = new Microsoft.Office.Interop.Excel.Application();
            excel.Visible = true;

            var book = excel.Workbooks.Add(1);
            // Sheets is 1-based, so index 1 is the new workbook's first sheet, which is renamed to
            // the document title.
            var ws = (Microsoft.Office.Interop.Excel.Worksheet)book.Sheets[1];
            ws.Name = this.Title;
            ws.PasteSpecial();
            // Autofits every column from A to ZZ so the pasted cells show their full width.
            ws.Range["A1", "ZZ100"].EntireColumn.AutoFit();
        }





        #endregion
    }
}
