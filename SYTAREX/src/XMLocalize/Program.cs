using System;
using System.Windows.Forms;
using SYTAREX.Services;

namespace XMLocalize
{
	static class Program
	{
		/// <summary>
		/// The options dialog is kept for the whole run; the editor reads its check boxes.
		/// </summary>
		public static frmOptions srvOptions;
		public static frmMain MainForm;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			srvOptions = new frmOptions();
			// The saved check boxes are read now, not only when the dialog is first shown.
			sytarexRegistry.FormSetting.LoadConstituentValues(srvOptions);
			MainForm = new frmMain();
			MainForm.Show();
			if (srvOptions.AutoOpen)
				MainForm.LoadXMLoc(sytarexRegistry.AppSetting.Load("LastOpenFile", ""));
			Application.Run(MainForm);
		}

		/// <summary>
		/// Shows the status bar's progress, empty, for Count steps; Status() hides it again.
		/// </summary>
		public static void ProgressInit(int Count)
		{
			MainForm.StatusProgress.Maximum = Count;
			MainForm.StatusProgress.Value = 0;
			MainForm.StatusProgress.Visible = MainForm.StatusProgress.Enabled = true;
		}

		public static void ProgressInc(string Message)
		{
			if (MainForm.StatusProgress.Value < MainForm.StatusProgress.Maximum)
				MainForm.StatusProgress.Value++;
			MainForm.Status(Message);
		}

		public static void Status()
		{
			MainForm.Status();
		}
	}
}
