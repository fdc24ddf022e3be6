/*
 * Builds an HTML document as text in one StringBuilder buffer. Paired methods open and close tags:
 * the plain name opens and the name with a trailing underscore closes. Each passes an indent
 * change to WriteLine, so nested tags come out indented. Shared state is the buffer, the current
 * indent level, and a row-parity flag that table rows toggle and table cells read for optional
 * shading. A typical run calls HTMLStart (HTML, HEAD and BODY openings), then content methods,
 * then Body_ and HTML_; ToString, GetHTML or Save then hands out the text. AddTable renders a
 * DataView as a styled table, first dropping rows that repeat values in chosen columns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using SYTAREX.Services;
using SYTAREX.UI.Properties;
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace SYTAREX.UI.HTML
{
    /// <summary>
    /// HTML Builder object
    /// This writer makes use of the indent property to automatically nest HTML code
    /// for easier formatting and more readable code.
    /// </summary>
    /// <remarks>
    /// ToString() or GetHTML() returns the generated HTML code.
    /// </remarks>
    public class HTMLBuilder
    {
        /// <summary>
        /// Returned by SafeToString for null or DBNull values and used by TableCellText for empty
        /// text; HtmlText leaves it unencoded so it still renders as a blank.
        /// </summary>
        public const string NBSP = "&nbsp;";

        /// <summary>
        /// Format string passed to DateTime.ToString for date columns in AddTable; the default
        /// writes year, month and day separated by dots.
        /// </summary>
        public string DateFormat
        {
            get => _strDateFormat;
            set => _strDateFormat = value;
        }

        // *** Current indent level
        private int mintIndent = 0;

        private string _strDateFormat = "yyyy.MM.dd";

        // Number of spaces to indent
        public int IndentSpaces = 2;

        // *** Buffer for generated HTML text
        private StringBuilder strHTML = new StringBuilder("");

        // *** Internally used to indicate page Title (if any)
        public string Title = "HTML";
        // *** Default Table Attributes -- so we don't have to retype these in every table call
        public string TABLE_BACKCOLOR = "#000080";

        public string TABLE_FORECOLOR = "#FFFFFF";
        public bool TABLE_NOWRAP = true;

        /// <summary>
        /// When true, the TableCell overloads that take Attributes append a bgcolor of
        /// AlternateRowColor on rows where _blnAlternateRow is set.
        /// </summary>
        public bool DoAlternateRowColoring;
        /// <summary>
        /// ColorTranslator.ToHtml turns this unnamed color into "#F7F3F7", the same shade AddTable
        /// uses for its odd rows.
        /// </summary>
        public System.Drawing.Color AlternateRowColor = System.Drawing.Color.FromArgb(247, 243, 247);
        /// <summary>
        /// Reset to false by every Table overload and flipped by every TableRow overload, so the
        /// first, third and fifth rows of a table see true.
        /// </summary>
        private bool _blnAlternateRow;

        // *** CONSTRUCTORS
        public HTMLBuilder()
        {
        }

        /// <summary>
        /// Only the buffer is replaced; the indent level is kept, so the next WriteLine continues
        /// at the old depth.
        /// </summary>
        public void Clear()
        {
            strHTML = new StringBuilder("");
        }

        #region Primary Generic HTML Creation Methods

        // *** START/END Base Objects

        // *** <HTML>
        public void HTMLStart(string Title, bool IncludeDefaultStyleSheet = true)
        {
            // Resets internal Indent
            mintIndent = 0;
            // Discards any earlier output so the page starts from an empty buffer at indent zero.
            strHTML = new StringBuilder("");

            // The parameter shadows the field, so "this." is required; without it the field would
            // keep its old value.
            this.Title = Title;
            // *** <HTML>
            HTML();
            // *** <HEAD>
            if (IncludeDefaultStyleSheet)
                Head(Title, Resources.Stylesheet);
            else
                Head(Title);

            // BODY
            Body();
        }

        // *** <HTML>
        public void HTMLStart(string Title, string Styles)
        {
            // Resets internal Indent and buffer
            mintIndent = 0;
            strHTML = new StringBuilder("");

            this.Title = Title;
            // *** <HTML>
            HTML();
            // *** <HEAD>
            Head(Title, Styles);
            // BODY
            Body();
        }

        /// <summary>
        /// This overload only empties the buffer and writes no tags, leaving the indent level as it
        /// was; the caller writes the skeleton.
        /// </summary>
        public void HTMLStart()
        {
            strHTML = new StringBuilder("");
        }

        /// <summary>
        /// Writes nothing; the closing BODY and HTML tags come only from Body_ and HTML_.
        /// </summary>
        public void HTMLEnd()
        {
        }

        // *** <HTML>
        public void HTML()
        {
            // The +1 makes every following line nest one level deeper until HTML_ is called.
            WriteLine("<HTML>", 1);
        }

        public void HTML_()
        {
            // The -1 is applied before writing, so the closing tag lines up with its opening tag.
            WriteLine("</HTML>", -1);
        }

        // *** <HEAD> element
        public void Head(string Title)
        {
            // Wraps the parameterless Head/Head_ pair around the title line, so the title sits one
            // level inside HEAD.
            Head();
            WriteLine("<title>" + Title + "</title>");
            Head_();
        }

        // *** <HEAD> element + <STYLE> tag
        public void Head(string Title, string Styles)
        {
            Head();
            WriteLine("<title>" + Title + "</title>");
            // The whole stylesheet goes on one WriteLine call, so only its first line gets the
            // indent and any line breaks inside Styles are kept as given.
            WriteLine("<style type=\"text/css\">" + Styles + "</style>");
            Head_();
        }

        // *** <A> Anchor Tag
        public void A(string URL)
        {
            // Append adds no newline or indent, so the anchor runs inline with what follows; A_
            // must close it.
            Append(string.Format("<a href=\"{0}\">", URL));
        }

        public void A(string URL, string Format, params object[] args)
        {
            // The text is formatted first, and the closing tag is written in the same call, so no
            // A_ call follows.
            Append(string.Format("<a href=\"{0}\">{1}</a>", URL, string.Format(Format, args)));
        }

        public void A_()
        {
            Append("</a>");
        }

        // *** <HEAD>
        public void Head()
        {
            WriteLine("<HEAD>", 1);
        }

        public void Head_()
        {
            WriteLine("</HEAD>", -1);
        }

        // *** <BODY>
        public void Body()
        {
            WriteLine("<BODY>", 1);
        }

        public void Body_()
        {
            WriteLine("</BODY>", -1);
        }

        // *** <DIV> Markup Elements
        public void Div(string Attributes)
        {
            // CleanAttributes lets callers write backticks for double quotes: Div("class=`box`")
            // writes <DIV class="box">.
            WriteLine(string.Format("<DIV {0}>", CleanAttributes(Attributes)), 1);
        }

        public void Div_()
        {
            WriteLine("</DIV>", -1);
        }

        // *** <SPAN> Markup Elements
        public void Span(string Attributes)
        {
            WriteLine(string.Format("<SPAN {0}>", CleanAttributes(Attributes)), 1);
        }

        public void Span_()
        {
            WriteLine("</SPAN>", -1);
        }

        // *** <P> header text text
        public void P(string Text)
        {
            // TextTag encodes every character above 127, so "é" comes out as &#233; inside the P
            // tag.
            WriteLine(TextTag("P", Text));
        }

        public void P(string Attributes, string Format, params object[] args)
        {
            // Backticks become quotes in both Attributes and Format. The text is encoded here and
            // again inside TextTag; the second pass changes nothing because the first one leaves
            // only ASCII.
            WriteLine(TextTag("P", Attributes, HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        public void P(string Format, params object[] args)
        {
            // A call with a single string binds to P(string Text), so braces in plain text are
            // written literally and never parsed as format items.
            WriteLine(TextTag("P", string.Format(Format, args)));
        }

        public void P()
        {
            // Opens an unclosed P with +1 indent so inner lines nest; P_ must follow.
            WriteLine("<P>", 1);
        }

        public void P_()
        {
            WriteLine("</P>", -1);
        }

        // *** H1 tags
        public void H1(string Text)
        {
            WriteLine(TextTag("H1", Text));
        }

        public void H1(string Format, params object[] args)
        {
            // string.Format throws FormatException on unmatched braces before anything is written.
            WriteLine(TextTag("H1", string.Format(Format, args)));
        }

        public void H1()
        {
            WriteLine("<H1>", 1);
        }

        public void H1_()
        {
            WriteLine("</H1>", -1);
        }

        // *** H2 tags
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
            WriteLine("<H2>", 1);
        }

        public void H2_()
        {
            WriteLine("</H2>", -1);
        }

        // *** H3 tags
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
            WriteLine("<H3>", 1);
        }

        public void H3_()
        {
            WriteLine("</H3>", -1);
        }

        // *** <Span class='HD1'> text </span> header text
        public void HD1(string Text)
        {
            WriteLine(TextTag("span class='HD1'", Text));
        }

        public void HD1(string Format, params object[] args)
        {
            WriteLine(TextTag("span class='HD1'", string.Format(Format, args)));
        }

        public void HD1()
        {
            // HD1_ closes this with a plain </span> and -1 indent.
            WriteLine("<span class='HD1'>", 1);
        }

        public void HD1_()
        {
            WriteLine("</span>", -1);
        }

        // *** <Span class='HD2'> text </span> header text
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
            WriteLine("<span class='HD2'>", 1);
        }

        public void HD2_()
        {
            WriteLine("</span>", -1);
        }

        // *** <Span class='HD3'> text </span> header text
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
            WriteLine("<span class='HD3'>", 1);
        }

        public void HD3_()
        {
            WriteLine("</span>", -1);
        }

        // *** <LI> list item tags
        public void ListItem(string Text)
        {
            // Non-ASCII text is encoded, while <, > and & pass through, so inline markup in Text
            // stays markup.
            WriteLine("<LI>" + HTMLEncodeSpecialChars(Text) + "</LI>");
        }

        public void ListItem(string Format, params object[] args)
        {
            WriteLine("<LI>" + HTMLEncodeSpecialChars(string.Format(Format, args)) + "</LI>");
        }

        public void ListItem()
        {
            // Unlike the other openers, LI and /LI leave the indent level unchanged, so nested
            // content stays at the list item's depth.
            WriteLine("<LI>");
        }

        public void ListItem_()
        {
            WriteLine("</LI>");
        }

        // *** <OL> Ordered List support
        public void ListOrdered()
        {
            // Indents list items one level under OL until ListOrdered_ unindents.
            WriteLine("<OL>", 1);
        }

        public void ListOrdered_()
        {
            WriteLine("</OL>", -1);
        }

        // *** <UL> Unordered List support

        public void ListUnOrdered()
        {
            WriteLine("<UL>", 1);
        }

        public void ListUnOrdered_()
        {
            WriteLine("</UL>", -1);
        }

        #endregion Primary Generic HTML Creation Methods

        #region Internal Methods

        /// <summary>
        /// Appends HTML to the output buffer
        /// </summary>
        /// <param name="HTML"></param>
        private void Append(string HTML)
        {
            // Bypasses indentation and line breaks; the A overloads use it to keep anchors inline
            // within a line.
            strHTML.Append(HTML);
        }

        /// <summary>
        /// Appends a line of HTML text to the output buffer and indents as requested.
        ///
        /// This method automatically adjusts the indent level based on the indent parm
        ///
        /// NOTE: Negative indent values are applied before writing the line,
        /// positive indent values are applied to the following
        /// Line output.
        ///
        /// Line - Line to write.
        /// Indent - This value is *added* to the indent settings
        /// so 1 to indent, -1 to unindent
        /// and 0 to leave it alone
        /// </summary>
        /// <param name="Line"></param>
        public void WriteLine(string Line)
        {
            // A single string binds here rather than to the params overload, so text containing
            // braces is written as is.
            this.WriteLine(Line, 0);
        }

        public void WriteLine(string Format, params object[] args)
        {
            // Formats first, then writes at the current indent with no change to it.
            this.WriteLine(string.Format(Format, args), 0);
        }

        public void WriteLine(string Line, int Indent)
        {
            // Worked case with IndentSpaces 2 at level 2: WriteLine("</DIV>", -1) drops to level 1
            // and writes two spaces before the tag; WriteLine("<DIV>", 1) writes at the current
            // level and raises it afterwards.
            if (Indent < 0)
                mintIndent += Indent;
            // Clamping keeps extra closing calls from driving the level negative, which would make
            // the string constructor throw ArgumentOutOfRangeException.
            if (mintIndent < 0)
                mintIndent = 0;

            // The prefix is level times IndentSpaces spaces, e.g. level 3 with 2 spaces gives 6
            // leading spaces.
            strHTML.AppendLine(new string(' ', mintIndent * IndentSpaces) + Line);
            if (Indent > 0)
                mintIndent += Indent;
        }

        // *** Writes out a line with a <br> at the end -- useful for vCards etc
        public void WriteLineBreak(string Line)
        {
            // Routing through WriteLine keeps the usual indent rules and the clamp at zero.
            this.WriteLine(Line + " <br>", 0);
        }

        public void WriteLineBreak(string Line, int Indent)
        {
            // This overload writes at the current level and then adds Indent whatever its sign, so
            // a negative value only affects the next line.
            strHTML.AppendLine(new string(' ', mintIndent * IndentSpaces) + Line + " <br>");

            mintIndent += Indent;
        }

        #endregion Internal Methods

        #region Helper Methods

        private string FixFileName(string FileName)
        {
            // Only spaces are percent-encoded: "my pic.png" becomes "my%20pic.png"; other
            // characters are left as they are.
            FileName = FileName.Replace(" ", "%20");
            return FileName;
        }

        // *** Create a simple tag: <TAG>Text</TAG>
        private string TextTag(string Tag, string Text)
        {
            // The Tag string is reused for the closing tag, and Text goes through
            // HTMLEncodeSpecialChars.
            return string.Format("<{0}>{1}</{0}>", Tag, HTMLEncodeSpecialChars(Text));
        }

        private string TextTag(string Tag, string Attributes, string Text)
        {
            return string.Format("<{0} {1}>{2}</{0}>", Tag, CleanAttributes(Attributes), HTMLEncodeSpecialChars(Text));
        }

        private string CleanAttributes(string Attributes)
        {
            // Every backtick becomes a double quote, so C# callers can avoid escaping quotes; a
            // null argument throws NullReferenceException.
            return Attributes.Replace('`', '\"');
        }

        #endregion Helper Methods

        #region Table Support

        public void Table()
        {
            // Resetting the parity flag makes row shading restart with each new table.
            WriteLine("<TABLE>", 1);
            _blnAlternateRow = false;
        }

        public void TableClass(string Class)
        {
            // The class name is wrapped in single quotes, e.g. TableClass("grid") writes <TABLE
            // class='grid'>.
            WriteLine(string.Format("<TABLE {0}>", CleanAttributes($"class='{Class}'")), 1);
            _blnAlternateRow = false;
        }

        public void Table(string Attributes)
        {
            WriteLine(string.Format("<TABLE {0}>", CleanAttributes(Attributes)), 1);
            _blnAlternateRow = false;
        }

        public void Table_()
        {
            WriteLine("</TABLE>", -1);
        }

        public void TableRow()
        {
            // Toggles parity before writing, so the first row after Table() sees true.
            _blnAlternateRow = _blnAlternateRow ? false : true;

            WriteLine("<TR>", 1);
        }

        public void TableRow(string Attributes)
        {
            _blnAlternateRow = _blnAlternateRow ? false : true;

            WriteLine(string.Format("<TR {0}>", CleanAttributes(Attributes)), 1);
        }

        public void TableRowClass(string Class)
        {
            _blnAlternateRow = _blnAlternateRow ? false : true;

            WriteLine(string.Format("<TR {0}>", CleanAttributes($"class='{Class}'")), 1);
        }

        public void TableRow_()
        {
            WriteLine("</TR>", -1);
        }

        public void TableCell(string Attributes)
        {
            // The color goes after the caller's attributes: "nowrap" becomes nowrap
            // bgcolor="#F7F3F7" with the default color.
            if (DoAlternateRowColoring && _blnAlternateRow)
                Attributes = string.Format("{0} bgcolor=\"{1}\"", Attributes, System.Drawing.ColorTranslator.ToHtml(AlternateRowColor));

            WriteLine(string.Format("<TD {0}>", CleanAttributes(Attributes)), 1);
        }

        public void TableCell(string Attributes, string Text)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
                Attributes = string.Format("{0} bgcolor=\"{1}\"", Attributes, System.Drawing.ColorTranslator.ToHtml(AlternateRowColor));

            // Text is encoded here and again in TextTag; the second pass finds only ASCII and
            // changes nothing.
            WriteLine(TextTag("TD", Attributes, HTMLEncodeSpecialChars(Text)));
        }

        public void TableCell(string Attributes, string Format, params object[] args)
        {
            if (DoAlternateRowColoring && _blnAlternateRow)
                Attributes = string.Format("{0} bgcolor=\"{1}\"", Attributes, System.Drawing.ColorTranslator.ToHtml(AlternateRowColor));

            WriteLine(TextTag("TD", Attributes, HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        public void TableCellText(string Format, params object[] args)
        {
            // This overload adds no alternate-row color, whatever the DoAlternateRowColoring
            // setting.
            WriteLine(TextTag("TD", "", HTMLEncodeSpecialChars(string.Format(CleanAttributes(Format), args))));
        }

        public void TableCellText(string Text)
        {
            // An empty cell gets NBSP so it keeps its height; its characters are all ASCII, so
            // TextTag leaves it as an entity.
            if (Text.Length == 0)
                Text = NBSP;

            WriteLine(TextTag("TD", Text));
        }

        public void TableCell()
        {
            // Opens a cell for nested content with +1 indent; TableCell_ closes it.
            WriteLine("<TD>", 1);
        }

        public void TableCell_()
        {
            WriteLine("</TD>", -1);
        }

        #endregion Table Support

        /// <summary>
        /// Appends inline without newline or indent; a Qnty of zero or less writes nothing.
        /// </summary>
        public void HardSpace(int Qnty = 1)
        {
            for (int i = 0; i < Qnty; i++)
            {
                strHTML.Append(NBSP);
            }
        }

        public void BR(string attributes = "")
        {
            // With the default empty attributes the output is "<br  />" with two spaces, which
            // browsers accept.
            WriteLine($"<br {CleanAttributes(attributes)} />");
        }

        public void HR()
        {
            WriteLine("<hr />");
        }

        public void Blockquote()
        {
            // Content between Blockquote and Blockquote_ is indented one level.
            WriteLine("<blockquote>", 1);
        }

        public void Blockquote_()
        {
            WriteLine("</blockquote>", -1);
        }

        ///	<summary>
        /// Encodes every character above 127 as an HTML numeric character
        /// reference (&amp;#nnn;). All other characters are left unchanged.
        ///	</summary>
        ///	<param name="text"></param>
        ///	<returns></returns>
        public string HTMLEncodeSpecialChars(string text)
        {
            // The loop works per UTF-16 char, so a character outside the Basic Multilingual Plane
            // becomes two references: U+1F600 gives &#55357;&#56832;.
            StringBuilder sb = new StringBuilder();

            foreach (char ch in text)
            {
                // Only values above 127 are encoded: 'é' (233) becomes "&#233;", while <, > and &
                // pass through, which lets callers embed tags in cell text.
                if (ch > 127)
                    sb.Append(string.Format("&#{0};", (int)ch));
                else
                    sb.Append(ch);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Replaces text in the HTML output. Typically used for replacing
        /// out HTML code that was post processed like links.
        /// </summary>
        /// <param name="Find"></param>
        /// <param name="Replace"></param>
        public void Replace(string Find, string Replace)
        {
            // Works on everything written so far, markup included; text written later is not
            // affected.
            strHTML.Replace(Find, Replace);
        }

        private static bool IsFileInUse(string path)
        {
            // OpenOrCreate creates an empty file when the path does not exist; any exception
            // during the open counts as in use.
            try
            {
                // ReSharper disable once UnusedVariable
                using (FileStream fs = (new FileStream(path, FileMode.OpenOrCreate)))
                {
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the same text as GetHTML without changing the buffer, so it can be called
        /// repeatedly.
        /// </summary>
        public override string ToString()
        {
            return strHTML.ToString();
        }

        public void Save(string FileName)
        {
            // The false argument overwrites an existing file, and Encoding.UTF8 writes a
            // byte-order mark before the text.
            using (StreamWriter gbr = new StreamWriter(FileName, false, Encoding.UTF8))
            {
                gbr.Write(strHTML.ToString());
                gbr.Flush();
                gbr.Close();
            }
        }

        /// <summary>
        /// Returns the raw generated HTML.
        /// </summary>
        /// <returns></returns>
        public string GetHTML()
        {
            return strHTML.ToString();
        }

        #region Image Handling

        public void Image(string FileName)
        {
            Image(FileName, "", "", "");
        }

        public void Image(string FileName, string Width = "", string Height = "", string Attributes = "")
        {
            // Spaces in the path are turned into %20 before it goes into src.
            string tmpStr = "<img src=\"" + FixFileName(FileName) + "\"";

            // Width and Height are left out when null or empty: Image("a.png", "40") writes <img
            // src="a.png" width="40" >.
            if (!string.IsNullOrEmpty(Width))
                tmpStr = tmpStr + " width=\"" + Width + "\"";

            if (!string.IsNullOrEmpty(Height))
                tmpStr = tmpStr + " height=\"" + Height + "\"";

            // Attributes are appended as given, without CleanAttributes, so backticks here stay
            // backticks.
            if (!string.IsNullOrEmpty(Attributes))
                tmpStr = tmpStr + " " + Attributes;

            WriteLine(tmpStr + " >");
        }

        public void ImageBase64(string Base64)
        {
            // The data URI always declares PNG, so callers must pass PNG bytes in Base64.
            WriteLine($"<img src=\"data:image/png;base64,{Base64}\" />");
        }

        public void Image(System.Drawing.Image Bitmap)
        {
            // A null image writes nothing and returns quietly.
            if (Bitmap == null)
                return;
            // Saving as PNG keeps the bytes consistent with the png type that ImageBase64
            // declares.
            MemoryStream ms = new MemoryStream();
            Bitmap.Save(ms, ImageFormat.Png);
            ImageBase64(Convert.ToBase64String(ms.ToArray()));
        }

        /// <summary>
        /// Saves the busy image to a temporary file and adds it to the HTML page.
        /// </summary>
        public void BusyImage()
        {
            // Any failure while saving the file or writing the tag is swallowed, so the page
            // simply lacks the image.
            try
            {
                string tmpFilename = Utility.FormatTempFileName("Busy.gif", "", "");
                Resources.Busy.Save(tmpFilename);
                this.Image(tmpFilename);
            }
            catch
            {
            }
        }

        #endregion Image Handling

        #region Style Sheet

        public void Style()
        {
            // Opens a STYLE block; StyleClass and StyleDef lines inside it are indented one level.
            WriteLine("<STYLE>", 1);
        }

        public void Style_()
        {
            WriteLine("</STYLE>", -1);
        }

        /// <summary>
        /// Write out a simple class style:
        ///  .HD1 { color: Blue; font-size: 1.4em; text-decoration:none;}
        /// </summary>
        /// <param name="ClassName"></param>
        /// <param name="Style"></param>
        public void StyleClass(string ClassName, string Style)
        {
            // Doubled braces are literal in string.Format: StyleClass("HD1", "color: Blue;")
            // writes .HD1 {color: Blue;}.
            WriteLine(".{0} {{{1}}}", ClassName, Style);
        }

        /// <summary>
        /// Write out a full style including the selector:
        /// StyleDef(BODY,"font-family: Tahoma; color: #008000;");
        /// </summary>
        /// <param name="ClassName"></param>
        /// <param name="Style"></param>
        public void StyleDef(string ClassName, string Style)
        {
            // Same as StyleClass but with no leading dot, so ClassName can be any selector such as
            // BODY.
            WriteLine("{0} {{{1}}}", ClassName, Style);
        }

        #endregion Style Sheet

        /// <summary>
        /// Adds a DataTable as a table to the HTML document.
        /// </summary>
        /// <param name="source">the source DataTable or DataView</param>
        /// <param name="LinkFields">columns to be turned into hyperlinks (default is the UUID of the expression)</param>
        /// <param name="UniqueFields">columns that should have all unique values based off these columns</param>
        public void AddTable(DataTable source, string LinkFields = "", string UniqueFields = "", bool ShowHeader = true, bool HideUUIDFields = true)
        {
            // Wraps the table in a new DataView of all its rows and delegates to the DataView
            // overload.
            this.AddTable(new DataView(source), LinkFields, UniqueFields, ShowHeader, HideUUIDFields);
        }

        /// <summary>
        /// Adds a DataTable as a table to the HTML document.
        /// </summary>
        /// <param name="source">the source DataTable or DataView</param>
        /// <param name="LinkFields">columns to be turned into hyperlinks (default is the UUID of the expression)</param>
        /// <param name="UniqueFields">columns that should have all unique values based off these columns</param>
        public void AddTable(DataView source, string LinkFields = "", string UniqueFields = "", bool ShowHeader = true, bool HideUUIDFields = true)
        {
            // Any exception is caught and ignored, leaving whatever part of the table was already
            // written in the buffer.
            try
            {
                // Maps each unique column name to the values already seen in it.
                Dictionary<string, List<string>> dicUniqueValuesChecker = new Dictionary<string, List<string>>();
                string bgColor, forecolor;

                // Names are split on commas without trimming, so they must be given without
                // spaces. A name repeated in UniqueFields makes Dictionary.Add throw, and the
                // catch then ends the method before any table is written.
                if (UniqueFields.Trim().Length > 0)
                {
                    foreach (string uniqueColumn in UniqueFields.Split(','))
                    {
                        dicUniqueValuesChecker.Add(uniqueColumn, new List<string>());
                    }
                }

                int count = 0;
                string tableCellStyle;
                bool isFirstCell = true;
                // An empty LinkFields yields a list holding one empty string, which matches no
                // column.
                List<string> columnstoLink = new List<string>(LinkFields.Split(','));
                // Goes through Table(string), which also resets the row-parity flag.
                Table("border=\"0\" cellSpacing=\"0\" cellPadding=\"5\" width=\"1%\"");
                if (ShowHeader)
                {
                    TableRow();
                    foreach (DataColumn column in source.Table.Columns)
                    {
                        // && binds tighter than ||, so with HideUUIDFields false every column
                        // shows; otherwise columns whose names match "UUID" or "__ForeColor" in
                        // this check are hidden. The two-string call picks TableCell(Attributes,
                        // Text), so the markup is written as text.
                        if (!column.ColumnName.Contains("UUID", true) && !column.ColumnName.Contains("__ForeColor", true) || !HideUUIDFields)
                            TableCell("nowrap bgcolor=\"#000080\"", string.Format("<font color=\"#FFFFFF\"><b>{0}</b></font>", WebUtility.HtmlEncode(column.ColumnName)));
                    }
                    TableRow_();
                }

                // Rows are filtered in a separate pass so shading and borders count only the rows
                // that are kept.
                List<DataRowView> dtToProcess = new List<DataRowView>();
                foreach (DataRowView currentRow in source)
                {
                    bool hadUniqueErrors = false;
                    foreach (DataColumn column in source.Table.Columns)
                    {
                        if (dicUniqueValuesChecker.ContainsKey(column.ColumnName))
                        {
                            var val = SafeToString(currentRow[column.ColumnName]);
                            // Values from dropped rows are still recorded. With UniqueFields "A,B"
                            // and rows (1,x), (1,y), (2,y), the first row is kept, the second is
                            // dropped for A=1 but records y, and the third is dropped for B=y.
                            if (dicUniqueValuesChecker[column.ColumnName].Contains(val))
                            {
                                hadUniqueErrors = true;
                            }
                            else
                            {
                                dicUniqueValuesChecker[column.ColumnName].Add(val);
                            }
                        }
                    }

                    if (!hadUniqueErrors)
                        dtToProcess.Add(currentRow);
                }

                foreach (DataRowView dr in dtToProcess)
                {
                    isFirstCell = true;
                    // count numbers the written rows, so even rows get white and odd rows #F7F3F7,
                    // whatever their position in the source.
                    if (count % 2 == 0)
                        bgColor = "bgcolor=\"#FFFFFF\"";
                    else
                        bgColor = "bgcolor=\"#F7F3F7\"";

                    // The value read from __ForeColor is put after "#" in the row style, so it is
                    // expected as hex digits only; without the column, rows use 000000.
                    if (source.Table.Columns.Contains("__ForeColor"))
                        forecolor = dr.GetString("__ForeColor", "");
                    else
                        forecolor = "000000";

                    TableRow($"style=\"color: #{WebUtility.HtmlEncode(forecolor)}\"");
                    foreach (DataColumn column in source.Table.Columns)
                    {
                        if (!column.ColumnName.Contains("UUID", true) && !column.ColumnName.Contains("__ForeColor", true) || !HideUUIDFields)
                        {
                            string value = SafeToString(dr[column.ColumnName]);
                            string cellAttributes = bgColor;

                            // Numeric values are right-aligned in their cells.
                            if (IsNumeric(value))
                                cellAttributes += " align=\"right\"";

                            // Borders are drawn only between cells. The first row has no top
                            // border and each row's first visible cell has no left border. A later
                            // cell in the second row gets style="border-top-style: solid;
                            // border-top-width: 1px; border-left-style: solid; border-left-width:
                            // 1px;" nowrap.
                            tableCellStyle = " style=\"";
                            if (count > 0)
                                tableCellStyle += "border-top-style: solid; border-top-width: 1px; ";

                            if (!isFirstCell)
                                tableCellStyle += "border-left-style: solid; border-left-width: 1px;";

                            tableCellStyle += "\" nowrap";

                            // DateTime columns use DateFormat; integer columns whose lowercase
                            // name contains "date" go through the same conversion and format.
                            if (column.DataType == typeof(DateTime))
                                TableCell(cellAttributes + tableCellStyle, dr[column.ColumnName].ToDateTime().ToString(_strDateFormat));
                            else if (column.ColumnName.ToLower().Contains("date") &&
                                     (column.DataType == typeof(int) || column.DataType == typeof(short) || column.DataType == typeof(int) || column.DataType == typeof(long)))
                                TableCell(cellAttributes + tableCellStyle, dr[column.ColumnName].ToDateTime().ToString(_strDateFormat));
                            else if (IsNumeric(value))
                                TableCell(cellAttributes + tableCellStyle, $"{double.Parse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture):###,###,###,##0.##}");
                            else
                            {
                                // HtmlText fully encodes <, > and & but leaves NBSP intact, so
                                // empty cells stay blank.
                                value = HtmlText(dr[column.ColumnName]);
                                if (columnstoLink.Contains(column.ColumnName))
                                    value = $"<a href=\"find://{value}\">{value}</a>";
                                else if (isFirstCell && columnstoLink.Contains("UUID"))
                                    value = $"<a href=\"find://{HtmlText(dr["UUID"])}\">{value}</a>";

                                TableCell(cellAttributes + tableCellStyle, value);
                            }

                            // Marks that later cells in this row get a left border.
                            if (isFirstCell)
                                isFirstCell = false;
                        }
                    }
                    TableRow_();
                    // Counts only written rows, so the next row's color and top border follow from
                    // it.
                    count++;
                }

                Table_();
            }
            catch (Exception)
            {
            }
        }

        private static string HtmlText(object Value)
        {
            string text = SafeToString(Value);
            // Only an exact NBSP match skips encoding; any other text, including text containing
            // "&nbsp;", is encoded.
            return text == NBSP ? text : WebUtility.HtmlEncode(text);
        }

        public bool IsNumeric(string val)
        {
            // NumberStyles.Any with the current culture accepts currency symbols, group
            // separators, exponents and parentheses, so in an English culture "(5)" counts as
            // numeric.
            return double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out var _);
        }

        /// <summary>
        /// Global method to convert any object into a string. Null values are
        /// emitted as non-breaking spaces instead.
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        internal static string SafeToString(object Value)
        {
            // DBNull is checked alongside null so database nulls render as a blank cell instead of
            // an empty string.
            if (Value is DBNull || Value == null)
                return NBSP;

            try
            {
                // An exception thrown by ToString is swallowed, and NBSP is returned instead.
                return Value.ToString();
            }
            catch
            {
            }

            return NBSP;
        }

        #region Depricated Methods

        /// <summary>
        /// @@depricated -- use .WriteLine() instead
        /// DEPRICATED - use .WriteLine() instead.
        /// </summary>
        /// <param name="HTML"></param>
        public void AppendLine(string HTML)
        {
            // Goes through WriteLine(string), so braces in HTML are written literally.
            this.WriteLine(HTML);
        }

        /// <summary>
        /// @@depricated - use Write
        /// Depricated - use .WriteLine() instead
        /// </summary>
        /// <param name="Format"></param>
        /// <param name="args"></param>
        public void AppendLine(string Format, string args)
        {
            // The single string args binds to the params overload as the only format item, so
            // Format's {0} receives it.
            this.WriteLine(Format, args);
        }

        #endregion Depricated Methods
    }

    /// <summary>
    /// Holds an operation name and the exception raised during it; both are set once in the
    /// constructor and exposed read-only.
    /// </summary>
    public class HtmlExceptionEventArgs : EventArgs
    {
        private string _operation;
        private Exception _exception;

        public HtmlExceptionEventArgs(string operation, Exception exception)
        {
            this._operation = operation;
            this._exception = exception;
        }

        public string Operation
        {
            get { return _operation; }
        }

        public Exception ExceptionObject
        {
            get { return _exception; }
        }
    }
}
