/*
 * Starts the Windows Forms application and manages its lifetime. Global exception handlers are
 * installed only when no debugger is attached, the temp directory is ensured, and the main form is
 * shown before the license check. A failed check exits at once; otherwise the first argument, the
 * last open file when AutoLoad is set, or a new document is opened. After registering the file
 * association it runs the message loop, then clears the temp directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SYTAREX.UI.Dialogs;
using SYTAREX.Services;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ZALLELIO.Tests")]

namespace ZALLELIO
{
    static class Program
    {
        public const bool SHOW_NEXTGEN_TOOLS = false;


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, which is why it precedes constructing the
            // main form.
            Application.SetCompatibleTextRenderingDefault(false);

            // With a debugger attached, exceptions go to the debugger instead of the error dialog.
            if (!Debugger.IsAttached)
            {
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                Application.ThreadException += Application_ThreadException;
            }

            //Verify the temp directory exists
            if (!Directory.Exists(Controller.TempPath()))
            {
                Directory.CreateDirectory(Controller.TempPath());
            }

            //Create the main form of the application 
            Controller.MainForm = new frmMain();
            Controller.MainForm.Show();

            //Verify the form is within the visible screen bounds
            sytarexScreen.VerifyScreenBounds(Controller.MainForm);
            Controller.ShowNoProcessor();

            if (!Controller.PerformLicenseCheck())
            {
                // Returning here skips Application.Run and the temp file cleanup below.
                Application.Exit();
                return;
            }

            if (args.Length > 0)
            {
                // Only the first argument is used; any further arguments are ignored.
                Controller.Open(args[0]);
            }
            else if (sytarexRegistry.AppSetting.LoadBool("AutoLoad"))
            {
                Controller.Open(sytarexRegistry.AppSetting.Load("LastOpenFile"));
            }
            else
            {
                Controller.New();
            }


            sytarexRegistry.CreateAssociation(Application.ExecutablePath, 
                                          sytarexFileSpec.ExtractPath(Application.ExecutablePath) + "Document.ico", 
                                          Application.ProductName, 
                                          Application.ProductName + " Workspace", "status");
            Application.Run(Controller.MainForm);

            // Only top-level files are deleted; a file that cannot be deleted is skipped so the
            // rest are still removed.
            foreach (string s in Directory.GetFiles(Controller.TempPath()))
            {
                try
                {
                    File.Delete(s);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Catches exceptions on non-UI threads, while ThreadException covers those raised on the
        /// UI thread.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ErrorMessage.ShowException((Exception)e.ExceptionObject, "", "support@vendor.example");
        }
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ErrorMessage.ShowException(e.Exception, "", "support@vendor.example");
        }
    }
}
