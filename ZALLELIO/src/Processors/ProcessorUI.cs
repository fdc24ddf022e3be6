/*
 * Holds protected state that derived processor controls read, such as the list of
 * ProcessorDataItem values and several option flags, and exposes properties that store those
 * flags, most of them write-only. GenerateReport and ExecuteCalculation are virtual hooks that
 * subclasses override.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace ZALLELIO.Processors
{
	public partial class ProcessorUI : UserControl
	{
		protected Dictionary<string, DataRowView> _POD;
		protected double _ZeroReference = 0;
		protected int _PowerBaseline = 0;
		protected bool _FilterPOD = false, _compensatePropTrans = false, _ExportToHTMLDone = false;
		protected List<double> _IgnoredIndications = null;
		protected List<ProcessorDataItem> _ProcessorData;
		protected bool _ShowMeasuredIndication, _ShowActualIndication, _AbsError;
		public ProcessorUI()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The base report writes only a Processor heading. UISizingAccuracy overrides this method
		/// without calling it.
		/// </summary>
		public virtual void GenerateReport(ReportBuilder reportBuilder)
		{
			reportBuilder.H1("Processor");
		}

		public virtual void ExecuteCalculation()
		{

		}

		public bool Filter_POD
		{
			set { _FilterPOD = value; }
		}

		public bool CompensatePropTrans
		{
			set { _compensatePropTrans = value; }
		}

		public bool ExportToHTMLDone
		{
			set { _ExportToHTMLDone = value; }
		}

		public bool Show_Measured_Indication
		{
			get { return _ShowMeasuredIndication; }
			set { _ShowMeasuredIndication = value; }
		}

		public bool ShowActualIndication
		{
			set { _ShowActualIndication = value;}
		}

		public bool AbsError
		{
			set { _AbsError = value; }
		}
	}
}
