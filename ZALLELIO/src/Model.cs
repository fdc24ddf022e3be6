/*
 * Holds the one in-memory study the program works on: processing settings in static fields, plus
 * three DataTables for inspection rows, noise rows and model-assisted rows. New builds the empty
 * table schemas and wires up change tracking. Open, ImportCSV and the two STATUS Excel readers
 * call New first, so each load replaces the previous study instead of adding to it. Save and Open
 * round-trip the settings and the inspection and noise tables through an XML file, while the CSV
 * and Excel exports write chosen inspection columns only. IsDirty is raised by table edits and
 * deletions and cleared by New, Save and Open; Excel work goes through Office interop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using SYTAREX.Services;

using ZALLELIO.Processors;

namespace ZALLELIO {
    /// <summary>
    /// Every member is static, so there is a single study per process. DataInspection and the other
    /// tables stay null until New, Open or an import has run.
    /// </summary>
    static class Model {
        #region Fields
        // Processing Fields
        private static Methods _method = Methods.UT;
        /// <summary>
        /// With this starting value of Height, DataTypeColumn resolves to the DTHeight column.
        /// </summary>
        private static DataTypes _dataType = DataTypes.Height;
        /// <summary>
        /// Threshold, Saturation and Gama are written by Save as root attributes. When a file lacks
        /// one of them, Open falls back to 40, 90 and 95 respectively.
        /// </summary>
        private static float _threshold = 40f;
        private static float _saturation = 100f;
        private static float _gama = 95f;
        /// <summary>
        /// Save does not write DoMLE or MLEBins, so they keep their current values across Open and
        /// New.
        /// </summary>
        private static bool _DoMLE = true;
        private static int _MLEBins = 10;
        /// <summary>
        /// New replaces these tables rather than clearing them. Code still holding an old table
        /// keeps that instance, which no longer marks the study dirty.
        /// </summary>
        private static DataTable _dataInspection = null;
        private static DataTable _dataNoise = null;
        private static DataTable _dataMAPOD = null;
        /// <summary>
        /// Set by cell edits and by inspection or noise row deletions. Cleared by New, Save and
        /// Open.
        /// </summary>
        private static bool _IsDirty = false;
        private static bool _ShowChartDescriptions = true;
        /// <summary>
        /// ShowChartDescriptions and OutputData are saved and restored with the file. A file
        /// missing them opens with true and false.
        /// </summary>
        private static bool _OutputData = false;

        /// <summary>
        /// None of the model-assisted settings are written by Save or read by Open. They keep their
        /// values when a file is opened.
        /// </summary>
        private static bool _modelAssisted = false;
        private static bool _modelAssistedOnlyCountConverged = false;
        private static int _modelAssistedNumIterations = 200;
        private static int _modelAssistedMaxIterations = 20000;
        private static int _modelAssistedNumPointsToGenerate = 40;
        private static int _modelAssistedNumValuesPerPoint = 3;
        private static ModelAssistedPOD.DistributionOptions.Distribution _modelAssistedDistribution = 
            ModelAssistedPOD.DistributionOptions.Distribution.Uniform;
        #endregion

        #region "Properties"
        /// <summary>
        /// Setting any of these settings properties never changes IsDirty. Only table events and
        /// New, Save and Open touch that flag.
        /// </summary>
        public static float Threshold {
            get {
                return Model._threshold;
            }
            set {
                Model._threshold = value;
            }
        }

        public static float Saturation {
            get {
                return Model._saturation;
            }
            set {
                Model._saturation = value;
            }
        }

        public static float Gama {
            get {
                return Model._gama;
            }
            set {
                Model._gama = value;
            }
        }

        public static DataTable DataInspection {
            get {
                return Model._dataInspection;
            }
            set {
                Model._dataInspection = value;
            }
        }

        public static DataTable DataNoise {
            get {
                return Model._dataNoise;
            }
            set {
                Model._dataNoise = value;
            }
        }

        public static DataTable DataMAPOD {
            get {
                return Model._dataMAPOD;
            }
            set {
                Model._dataMAPOD = value;
            }
        }

        public static bool IsDirty {
            get {
                return Model._IsDirty;
            }
            set {
                Model._IsDirty = value;
            }
        }

        public static bool DoMLE {
            get {
                return Model._DoMLE;
            }
            set {
                Model._DoMLE = value;
            }
        }

        public static int MLEBins {
            get {
                return Model._MLEBins;
            }
            set {
                Model._MLEBins = value;
            }
        }

        public static Methods Method {
            get {
                return Model._method;
            }
            set {
                Model._method = value;
            }
        }

        public static DataTypes DataType {
            get {
                return Model._dataType;
            }
            set {
                Model._dataType = value;
            }
        }

        public static bool ModelAssisted
        {
            get
            {
                return _modelAssisted;
            }
            set
            {
                _modelAssisted = value;
            }
        }

        public static bool ModelAssistedOnlyCountConverged
        {
            get
            {
                return _modelAssistedOnlyCountConverged;
            }
            set
            {
                _modelAssistedOnlyCountConverged = value;
            }
        }

        public static int ModelAssistedNumIterations {
            get
            {
                return _modelAssistedNumIterations;
            }
            set
            {
                _modelAssistedNumIterations = value;
            }
        }

        public static int ModelAssistedMaxIterations
        {
            get
            {
                return _modelAssistedMaxIterations;
            }
            set
            {
                _modelAssistedMaxIterations = value;
            }
        }

        public static int ModelAssistedNumPointsToGenerate
        {
            get
            {
                return _modelAssistedNumPointsToGenerate;
            }
            set
            {
                _modelAssistedNumPointsToGenerate = value;
            }
        }

        public static int ModelAssistedNumValuesPerPoint
        {
            get
            {
                return _modelAssistedNumValuesPerPoint;
            }
            set
            {
                _modelAssistedNumValuesPerPoint = value;
            }
        }

        public static ModelAssistedPOD.DistributionOptions.Distribution ModelAssistedDistribution
        {
            get
            {
                return _modelAssistedDistribution;
            }
            set
            {
                _modelAssistedDistribution = value;
            }
        }

        /// <summary>
        /// As an auto-property this starts at the enum's zero value. Save does not write it.
        /// </summary>
        public static ConfidenceMethods ConfidenceMethod { get; set; }

        /// <summary>
        /// Requires DataInspection to be non-null, so New, Open or an import must have run first.
        /// Open casts any stored integer to DataTypes without checking it, so an unknown value from
        /// a file only fails here, through the default branch.
        /// </summary>
        public static DataColumn DataTypeColumn {
            get {
                switch (_dataType) {
                    // ActualDepth reads AUTDepth here, and Depth reads DTDepth; FieldCaption shows
                    // AUT columns as "Inspected" and DT columns as "Actual".
                    case DataTypes.ActualDepth:
                        return DataInspection.Columns["AUTDepth"];
                    case DataTypes.ActualHeight:
                        return DataInspection.Columns["AUTHeight"];
                    case DataTypes.ActualLength:
                        return DataInspection.Columns["AUTLength"];
                    case DataTypes.Depth:
                        return DataInspection.Columns["DTDepth"];
                    case DataTypes.Height:
                        return DataInspection.Columns["DTHeight"];
                    case DataTypes.Length:
                        return DataInspection.Columns["DTLength"];
                    default:
                        throw new ArgumentException("invalid _dataType:" + _dataType);
                }
            }
        }

        public static bool ShowChartDescriptions {
            get {
                return _ShowChartDescriptions;
            }
            set {
                _ShowChartDescriptions = value;
            }
        }

        public static bool OutputData {
            get {
                return _OutputData;
            }
            set {
                _OutputData = value;
            }
        }

        #endregion

        // Create a new empty table
        public static void New() {
            
            // The change handler is detached before the old table is dropped, so edits to that
            // table no longer raise IsDirty.
            if (_dataInspection != null) {
                _dataInspection.ColumnChanged -= new DataColumnChangeEventHandler(DataColumnChanged);
                _dataInspection = null;
            }
            //
            _dataInspection = new DataTable("STATUSData");
            _dataInspection.Columns.Add(new DataColumn("GUID", typeof(string)));
            _dataInspection.PrimaryKey = new DataColumn[] { _dataInspection.Columns["GUID"] };
            _dataInspection.Columns.Add("IndicationID", typeof(string));
            _dataInspection.Columns.Add("Operator", typeof(string));
            _dataInspection.Columns.Add("Hit", typeof(bool));
            _dataInspection.Columns.Add("Amplitude", typeof(float));
            _dataInspection.Columns.Add("Noise", typeof(float));
            _dataInspection.Columns.Add("AUTPosition", typeof(float));
            _dataInspection.Columns.Add("AUTLength", typeof(float));
            _dataInspection.Columns.Add("AUTDepth", typeof(float));
            _dataInspection.Columns.Add("AUTHeight", typeof(float));
            _dataInspection.Columns.Add("DTPosition", typeof(float));
            _dataInspection.Columns.Add("DTLength", typeof(float));
            _dataInspection.Columns.Add("DTDepth", typeof(float));
            _dataInspection.Columns.Add("DTHeight", typeof(float));
            _dataInspection.Columns.Add("Side", typeof(string));
            _dataInspection.Columns.Add("Zone", typeof(string));
            _dataInspection.Columns.Add("Type", typeof(string));
            // Filtered is not part of the saved file. Save skips it, and Open and the imports set
            // it to false on every row.
            _dataInspection.Columns.Add("Filtered", typeof(bool));
            //
            if (_dataNoise != null) {
                _dataNoise.ColumnChanged -= new DataColumnChangeEventHandler(DataColumnChanged);
                _dataNoise = null;
            }
            // The noise table holds one value per IndicationID, independent of the Noise column in
            // the inspection table; both are saved separately.
            _dataNoise = new DataTable("STATUSDataNoise");
            _dataNoise.Columns.Add(new DataColumn("GUID", typeof(string)));
            _dataNoise.PrimaryKey = new DataColumn[] { _dataNoise.Columns["GUID"] };            
            _dataNoise.Columns.Add("IndicationID", typeof(string));
            _dataNoise.Columns.Add("Noise", typeof(float));
            //
            if (_dataMAPOD != null) {
                _dataMAPOD.ColumnChanged -= new DataColumnChangeEventHandler(DataColumnChanged);
                _dataMAPOD = null;
            }
            // This table is neither written by Save nor read by Open, so after Open it is always
            // empty. Unlike the other two tables, deleting its rows does not mark the study dirty.
            _dataMAPOD = new DataTable("STATUSMAPODData");
            _dataMAPOD.Columns.Add(new DataColumn("GUID", typeof(string)));
            _dataMAPOD.PrimaryKey = new DataColumn[] { _dataMAPOD.Columns["GUID"] };
            _dataMAPOD.Columns.Add("X", typeof(float));
            _dataMAPOD.Columns.Add("NumPoints", typeof(float));
            _dataMAPOD.Columns.Add("PointValues", typeof(string));
            _dataMAPOD.Columns.Add("UniformR2", typeof(float));
            _dataMAPOD.Columns.Add("NormalR2", typeof(float));
            _dataMAPOD.Columns.Add("LogNormalR2", typeof(float));
            _dataMAPOD.Columns.Add("WeibullR2", typeof(float));
            //
            _dataInspection.ColumnChanged += new DataColumnChangeEventHandler(DataColumnChanged);
            _dataNoise.ColumnChanged += new DataColumnChangeEventHandler(DataColumnChanged);
            _dataMAPOD.ColumnChanged += new DataColumnChangeEventHandler(DataColumnChanged);
            // Deleting an inspection or noise row changes the study as well, so closing asks to save it.
            _dataInspection.RowDeleted += (s, e) => _IsDirty = true;
            _dataNoise.RowDeleted += (s, e) => _IsDirty = true;
            //
            _IsDirty = false;
        }
        /// <summary>
        /// Any cell edit in any of the three tables marks the study as having unsaved changes, except
        /// the Filtered flag, which the file does not hold and every rebinding (Open and New among
        /// them) sets on each row.
        /// </summary>
        private static void DataColumnChanged(object sender, DataColumnChangeEventArgs e) {
            _IsDirty |= e.Column.ColumnName != "Filtered";
        }
        /// <summary>
        /// Maps inspection column names to display captions. Any name not listed comes back
        /// unchanged, e.g. "Amplitude" returns "Amplitude".
        /// </summary>
        public static string FieldCaption(string FieldName) {

            switch (FieldName) {
                case "IndicationID": return "ID";
                case "AUTPosition": return "Inspected Position";
                case "AUTDepth": return "Inspected Depth";
                case "AUTLength": return "Inspected Length";
                case "AUTHeight": return "Inspected Height";
                case "DTPosition": return "Actual Position";
                case "DTLength": return "Actual Length";
                case "DTDepth": return "Actual Depth";
                case "DTHeight": return "Actual Height";
                default: return FieldName;
            }
        }
        // Save the data to an external file
        public static void Save(string FileName) {
            // Writes one STATUSDocument root carrying the settings as attributes, a Data element
            // with one DataItem per inspection row, and a DataNoise element with one NoiseDataItem
            // per noise row.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlDocRoot = xmlDoc.CreateElement("STATUSDocument");
            xmlDoc.AppendChild(xmlDocRoot);
            xmlDocRoot.AddAttribute("Threshold", Threshold);
            xmlDocRoot.AddAttribute("Saturation", Saturation);
            xmlDocRoot.AddAttribute("Gama", Gama);
            // Enums are stored as their integer values. Open casts them back, so reordering either
            // enum changes what old files mean.
            xmlDocRoot.AddAttribute("DataType", (int)_dataType);
            xmlDocRoot.AddAttribute("Method", (int)_method);
            xmlDocRoot.AddAttribute("ShowChartDescriptions", _ShowChartDescriptions);
            xmlDocRoot.AddAttribute("OutputData", _OutputData);
            XmlElement dataElement = xmlDoc.CreateElement("Data");
            xmlDocRoot.AppendChild(dataElement);
            // GUID and Filtered are not written. The second argument of each row helper is the
            // fallback value passed for that column.
            foreach (DataRow dr in _dataInspection.Rows) {
                XmlElement de = xmlDoc.CreateElement("DataItem");
                de.AddAttribute("IndicationID", dr.GetString("IndicationID", ""));
                de.AddAttribute("Operator", dr.GetString("Operator", ""));
                de.AddAttribute("Hit", dr.GetBool("Hit", false));
                de.AddAttribute("Amplitude", dr.GetFloat("Amplitude", 0f));
                de.AddAttribute("Noise", dr.GetFloat("Noise", 0f));
                de.AddAttribute("AUTPosition", dr.GetFloat("AUTPosition", 0f));
                de.AddAttribute("AUTLength", dr.GetFloat("AUTLength", 0f));
                de.AddAttribute("AUTDepth", dr.GetFloat("AUTDepth", 0f));
                de.AddAttribute("AUTHeight", dr.GetFloat("AUTHeight", 0f));
                de.AddAttribute("DTPosition", dr.GetFloat("DTPosition", 0f));
                de.AddAttribute("DTLength", dr.GetFloat("DTLength", 0f));
                de.AddAttribute("DTDepth", dr.GetFloat("DTDepth", 0f));
                de.AddAttribute("DTHeight", dr.GetFloat("DTHeight", 0f));
                de.AddAttribute("Side", dr.GetString("Side", ""));
                de.AddAttribute("Zone", dr.GetString("Zone", ""));
                de.AddAttribute("Type", dr.GetString("Type", ""));
                dataElement.AppendChild(de);
            }
            //
            dataElement = xmlDoc.CreateElement("DataNoise");
            // The noise section is always written, even when empty, while Open also accepts files
            // without it.
            xmlDocRoot.AppendChild(dataElement);
            foreach (DataRow dr in _dataNoise.Rows) {
                XmlElement de = xmlDoc.CreateElement("NoiseDataItem");
                de.AddAttribute("IndicationID", dr.GetString("IndicationID", ""));
                de.AddAttribute("Noise", dr.GetFloat("Noise", 0f));
                dataElement.AppendChild(de);
            }
            //
            xmlDoc.Save(FileName);
            // Only cleared after xmlDoc.Save returns. If writing throws, the study stays marked as
            // unsaved.
            _IsDirty = false;
        }
        // Open a previously saved file
        public static void Open(string FileName) {
            // New runs before the existence check, so opening a missing file leaves an empty study
            // while the settings keep their current values.
            New();

            if (!File.Exists(FileName))
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument(); 
            xmlDoc.Load(FileName);
            XmlElement xmlDocRoot = (XmlElement)xmlDoc.SelectSingleNode("STATUSDocument");
            // Assigned through the properties. The fallbacks apply only when an attribute is
            // absent.
            Threshold = xmlDocRoot.GetAttributeFloat("Threshold", 40f);
            Saturation = xmlDocRoot.GetAttributeFloat("Saturation", 90f);
            Gama = xmlDocRoot.GetAttributeFloat("Gama", 95f);
            _ShowChartDescriptions = xmlDocRoot.GetAttributeBool("ShowChartDescriptions", true);
            _OutputData = xmlDocRoot.GetAttributeBool("OutputData", false);
            // Absent Method and DataType attributes give 0 and 4. No range check is made before
            // the cast.
            _method = (Methods)xmlDocRoot.GetAttributeInt("Method", 0);
            _dataType = (DataTypes)xmlDocRoot.GetAttributeInt("DataType", 4);
            // The "//Data" XPath matches the first element named Data anywhere in the document,
            // not only directly under the root.
            XmlElement dataElement = (XmlElement)xmlDocRoot.SelectSingleNode("//Data");
            foreach (XmlElement de in dataElement.SelectNodes("DataItem")) {
                DataRow dr = _dataInspection.NewRow();
                // GUIDs are not stored in the file, so each row gets a new one on every Open and
                // they differ from one session to the next.
                dr["GUID"] = Guid.NewGuid();
                dr["IndicationID"] = de.GetAttributeString("IndicationID", "");
                dr["Amplitude"] = de.GetAttributeFloat("Amplitude", 0f);
                dr["Noise"] = de.GetAttributeFloat("Noise", 0f);
                dr["AUTPosition"] = de.GetAttributeFloat("AUTPosition", 0f);
                dr["AUTLength"] = de.GetAttributeFloat("AUTLength", 0f);
                dr["AUTDepth"] = de.GetAttributeFloat("AUTDepth", 0f);
                dr["AUTHeight"] = de.GetAttributeFloat("AUTHeight", 0f);
                dr["DTPosition"] = de.GetAttributeFloat("DTPosition", 0f);
                dr["DTLength"] = de.GetAttributeFloat("DTLength", 0f);
                dr["DTDepth"] = de.GetAttributeFloat("DTDepth", 0f);
                dr["DTHeight"] = de.GetAttributeFloat("DTHeight", 0f);
                dr["Side"] = de.GetAttributeString("Side", "");
                dr["Zone"] = de.GetAttributeString("Zone", "");
                dr["Type"] = de.GetAttributeString("Type", "");
                dr["Operator"] = de.GetAttributeString("Operator", "");
                dr["Hit"] = de.GetAttributeBool("Hit", false);
                dr["Filtered"] = false;
                _dataInspection.Rows.Add(dr);
            }
            //
            dataElement = (XmlElement)xmlDocRoot.SelectSingleNode("//DataNoise");
            // DataNoise is optional; a file without it opens with an empty noise table.
            if (dataElement != null) {
                foreach (XmlElement de in dataElement.SelectNodes("NoiseDataItem")) {
                    DataRow dr = _dataNoise.NewRow();
                    dr["GUID"] = Guid.NewGuid();
                    dr["IndicationID"] = de.GetAttributeString("IndicationID", "");
                    dr["Noise"] = de.GetAttributeFloat("Noise", 0f);
                    _dataNoise.Rows.Add(dr);
                }
            }
            //
            _IsDirty = false;
        }
        // Import a CSV file
        public static void ImportCSV(string fileName) {
            
            // Reads every line as data with no header skipped. Fields 0, 1 and 2 become
            // IndicationID, AUTHeight and Amplitude; for example "A12,3.5,80" gives ID A12,
            // AUTHeight 3.5, Amplitude 80. The DataRow converts the text to float, so a
            // non-numeric value or a line with fewer than three fields throws, and rows added
            // before that line stay in the table. IsDirty is not reset afterwards.
            New();

            StreamReader sr = new StreamReader(fileName);
            try {
            string recordLine;
            while ((recordLine = sr.ReadLine()) != null) {
                // A plain comma split with no handling of quotes. Fields past the third are
                // ignored.
                string[] record = recordLine.Split(',');
                DataRow dr = _dataInspection.NewRow();
                dr["GUID"] = Guid.NewGuid();
                dr["IndicationID"] = record[0];
                dr["AUTHeight"] = record[1];
                dr["Amplitude"] = record[2];
                dr["Filtered"] = false;
                _dataInspection.Rows.Add(dr);
            }
            } finally {
                // The reader is closed whether or not the import succeeds.
                sr.Close();
            }
        }
        // Import a STATUS Excel Document
        private static bool IsSTATUSWorkbook(Microsoft.Office.Interop.Excel.Workbook exWorkbook)
        {
            // Recognises the layout ImportSTATUSExcel reads: both a CoverPage and a SourceData
            // sheet must exist, matched by code name.
            var foundCoverPage = false;
            var foundSourceData = false;

            foreach(Microsoft.Office.Interop.Excel.Worksheet ws in exWorkbook.Worksheets)
            {
                // The comparison ignores case, and it uses the sheet's code name rather than its
                // visible tab name.
                if (string.Compare(ws.CodeName, "CoverPage", true) == 0)
                {
                    foundCoverPage = true;
                }
                else if (string.Compare(ws.CodeName, "SourceData", true) == 0)
                {
                    foundSourceData = true;
                }
            }

            return foundSourceData && foundCoverPage;
        }

        private static bool IsSTATUS5Workbook(Microsoft.Office.Interop.Excel.Workbook exWorkbook)
        {
            // Sheets are numbered from 1 in interop. This matches only when the first sheet's tab
            // name is exactly "STATUS", case included, which is the name ExportXLS gives its
            // sheet.
            if (exWorkbook.Sheets.Count > 0)
            {
                Microsoft.Office.Interop.Excel.Worksheet fs1 = exWorkbook.Sheets[1];

                if (fs1.Name == "STATUS")
                {
                    return true;
                }
            }

            return false;
        }

        public static void ImportSTATUSExcel(Microsoft.Office.Interop.Excel.Workbook exWorkbook) {

            // Runs New itself, so calling it from ImportExcel after New clears the tables a second
            // time.
            New();

            Controller.Status("Importing STATUS Excel Document...", true);

            // Get the SourceData worksheet
            Microsoft.Office.Interop.Excel.Worksheet exWorksheet = null;
            // Keeps the last sheet whose code name matches. Without one, the method returns with
            // the table empty and the status message still showing.
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in exWorkbook.Worksheets) {
                if (string.Compare(ws.CodeName, "SourceData", true) == 0) {
                    exWorksheet = ws;
                }
            }
            if (exWorksheet == null) {
                return;
            }
            // Read the file
            int rowIndex = 12;
            string sData;
            try {
                while (true) {
                    sData = SafeDataCaster.ToString(exWorksheet.Cells[rowIndex, 10].Value);
                    if (String.IsNullOrEmpty(sData)) {
                        break;
                    }
                    DataRow dr = _dataInspection.NewRow();
                    dr["GUID"] = Guid.NewGuid();
                    dr["IndicationID"] = SafeDataCaster.ToString(exWorksheet.Cells[rowIndex, 2].Value); //2    ID
                    // The amplitude text is converted to float by the DataRow, so non-numeric text
                    // throws and is reported by the catch below.
                    dr["Amplitude"] = sData;                                                 //10    Normalized Amp (V)
                    dr["AUTPosition"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 3].Value); //3    Position
                    dr["AUTLength"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 5].Value); //5    L-Lenght (Inspected Length)
                    dr["AUTDepth"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 13].Value); //13    Depth
                    dr["AUTHeight"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 14].Value); //14	Height(in)
                    dr["DTPosition"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 15].Value); //15   Position		    DT
                    dr["DTLength"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 17].Value); //17	Real L-Lenght	    DT
                    dr["DTDepth"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 16].Value); //16	Real Depth	        DT
                    dr["DTHeight"] = SafeDataCaster.ToDouble(exWorksheet.Cells[rowIndex, 18].Value); //18    Real Height         DT

                    dr["Side"] = SafeDataCaster.ToString(exWorksheet.Cells[rowIndex, 6].Value); //6	Side
                    dr["Zone"] = SafeDataCaster.ToString(exWorksheet.Cells[rowIndex, 7].Value); //7	Zone
                    dr["Type"] = SafeDataCaster.ToString(exWorksheet.Cells[rowIndex, 19].Value); //19    Type
                    dr["Filtered"] = false;
                    _dataInspection.Rows.Add(dr);
                    rowIndex++;
                }
            }
            catch (Exception ex) {
                // The error is shown instead of rethrown. Rows read before the failing one remain
                // in the table.
                MessageBox.Show(ex.Message, "Import STATUS Worksheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Controller.Status("", true);
        }

        public static void ImportExcel(string fileName) {

            // Opens the file in a new Excel instance and sends the workbook to one of three
            // readers by its layout; the finally block releases Excel whichever path runs.
            Microsoft.Office.Interop.Excel.Application exApp =
                new Microsoft.Office.Interop.Excel.Application();
            Microsoft.Office.Interop.Excel.Workbook exWorkbook = null;
            try {
            exWorkbook =
                exApp.Workbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);

            // Check for the workbook type
            if (IsSTATUSWorkbook(exWorkbook))
            {
                // The STATUS check comes first, so a workbook that has CoverPage and SourceData
                // code names takes this path even if its first sheet is also named "STATUS".
                New();
                ImportSTATUSExcel(exWorkbook);
            }
            else if (IsSTATUS5Workbook(exWorkbook))
            {
                New();
                ImportSTATUS5Excel(exWorkbook);
            }
            else
            {
                // Any other workbook is passed, still open, to frmImportExcel.ImportExcel; it is
                // closed only after that call returns.
                frmImportExcel.ImportExcel(exWorkbook);
            }

            } finally {
            // The workbook is closed without saving and Excel is quit so no hidden instance is
            // left, even when an exception is thrown above.
            if (exWorkbook != null) {
                exWorkbook.Close(false, Type.Missing, Type.Missing);
            }
            // Closes any workbooks still open in this instance before quitting.
            exApp.Workbooks.Close();
            exApp.Quit();
            }
        }

        private static void ImportSTATUS5Excel(Microsoft.Office.Interop.Excel.Workbook exWorkbook)
        {
            New();
            // The sheet ExportXLS writes: row 1 holds the column names, each row below one inspection row.
            object[,] data = (object[,])exWorkbook.Sheets[1].UsedRange.Value[Microsoft.Office.Interop.Excel.XlRangeValueDataType.xlRangeValueDefault];
            // UsedRange values come back as a 1-based two-dimensional array. Row 1 is skipped as
            // the header, so a sheet with only the header row adds nothing.
            for (int rowIndex = 2; rowIndex <= data.GetUpperBound(0); rowIndex++)
            {
                DataRow dr = _dataInspection.NewRow();
                dr["GUID"] = Guid.NewGuid();
                dr["Filtered"] = false;
                for (int colIndex = 1; colIndex <= data.GetUpperBound(1); colIndex++)
                {
                    // Each header cell must name an existing inspection column, and every header
                    // cell is used, including GUID when exported. Empty cells become DBNull, and
                    // text values such as those ExportXLS writes are converted by the DataRow to
                    // the column's type.
                    dr[data[1, colIndex].ToString()] = data[rowIndex, colIndex] ?? DBNull.Value;
                }
                _dataInspection.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Writes a header line and then one line per inspection row, using the given columns in
        /// order and skipping GUID. For example, Columns of GUID, IndicationID and Amplitude give
        /// the header "IndicationID,Amplitude". Values are joined with commas as they are, without
        /// quoting.
        /// </summary>
        public static void ExportCSV(string FileName, List<string> Columns) {
            List<string> items = new List<string>();
            using (StreamWriter sw = new StreamWriter(FileName)) {
                foreach (string Column in Columns) {
                    if (Column != "GUID") {
                        items.Add(Column);
                    }
                }
                sw.WriteLine(string.Join(",", items));
                foreach (DataRow dr in _dataInspection.Rows) {
                    items.Clear(); 
                    foreach (string Column in Columns) {
                        if (Column != "GUID") {
                            items.Add(dr.GetString(Column, ""));
                        }
                    }
                    sw.WriteLine(string.Join(",", items));
                }
                sw.Close();
            }
        }
        /// <summary>
        /// Builds a one-sheet workbook named "STATUS" in the layout ImportSTATUS5Excel reads back:
        /// column names in row 1 and one inspection row per sheet row below it.
        /// </summary>
        public static void ExportXLS(string FileName, List<string> Columns) {
            
            Microsoft.Office.Interop.Excel.Application xlexApp = new Microsoft.Office.Interop.Excel.Application();
            try {
            Microsoft.Office.Interop.Excel.Workbook xlexWorkbook = xlexApp.Workbooks.Add(Type.Missing);
            // New workbooks may start with several sheets. Deleting from index 2 until one remains
            // leaves just the first sheet.
            while (xlexWorkbook.Sheets.Count > 1) {
                xlexWorkbook.Sheets[2].Delete();
            }

            Microsoft.Office.Interop.Excel.Worksheet exWorksheet = xlexWorkbook.Sheets[1];

            exWorksheet.Name = "STATUS";

            int colIndex = 1;
            int rowIndex = 1;
            foreach (string Column in Columns) {
                if (Column != "GUID") {
                    // GUID is skipped, so colIndex advances only for exported columns and leaves
                    // no gaps.
                    exWorksheet.Cells[rowIndex, colIndex] = Column;
                    colIndex++;
                }
            }
            foreach (DataRow dr in _dataInspection.Rows) {
                rowIndex++;
                colIndex = 1;
                foreach (string Column in Columns) {
                    if (Column != "GUID") {
                        // Every value is written as text. On import the DataRow converts it back
                        // to the column's type.
                        exWorksheet.Cells[rowIndex, colIndex] = dr.GetString(Column, "");
                        colIndex++;
                    }
                }
            }
            // Removes any existing file first so SaveAs writes to a fresh path; File.Delete does
            // nothing when the file is absent.
            File.Delete(FileName);
            xlexWorkbook.SaveAs(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            xlexWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
            } finally {
                // Quits Excel even when building or saving the workbook throws.
                xlexApp.Quit();
            }
        }
    }
}
