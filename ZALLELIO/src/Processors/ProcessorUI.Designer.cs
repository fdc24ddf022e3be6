namespace ZALLELIO.Processors
{
	partial class ProcessorUI
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "ProcessorUI";
			this.Size = new System.Drawing.Size(282, 538);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A processor that isn't real-time waits for the Refresh button.
		/// </summary>
		public virtual bool IsRealTimeProcessor()
		{
			return false;
		}

		/// <summary>
		/// Keeps the data list for GenerateReport; panels that own a processor hand it on instead.
		/// </summary>
		public virtual void InitProcessorParameters(ProcessorDataList Data)
		{
			_ProcessorData = Data;
		}

		/// <summary>
		/// False stops the calculation and report; the panel writes its reasons into the report.
		/// </summary>
		public virtual bool PreValidateData(ReportBuilder reportBuilder)
		{
			return true;
		}

		public virtual void ExportToCSV(string FileName)
		{
		}
	}
}
