using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// Keeps the last files opened, most recent first, in the registry under RecentFiles
    /// (File_1 to File_10) and lists them in the drop-down of each menu given; choosing one
    /// raises OpenRecentFile with its path.
    /// </summary>
    public class sytarexRecentFileList
    {
        private const string SUBKEY = "RecentFiles";
        private const int MAX_FILES = 10;
        private readonly ToolStripDropDownItem[] _menus;

        public event OpenRecentFileHandler OpenRecentFile;

        public sytarexRecentFileList(ToolStripMenuItem Menu, ToolStripDropDownItem SecondMenu)
        {
            _menus = new ToolStripDropDownItem[] { Menu, SecondMenu }.Where(m => m != null).ToArray();
            FillMenus(LoadFiles());
        }

        public void AddRecentFile(string FileName)
        {
            List<string> files = LoadFiles();
            files.Remove(FileName);
            files.Insert(0, FileName);
            SaveFiles(files);
        }

        public void RemoveRecentFile(string FileName)
        {
            List<string> files = LoadFiles();
            files.Remove(FileName);
            SaveFiles(files);
        }

        private List<string> LoadFiles()
        {
            return Enumerable.Range(1, MAX_FILES).Select(i => sytarexRegistry.LoadSetting("File_" + i, "", SUBKEY)).Where(f => f.Length > 0).ToList();
        }

        private void SaveFiles(List<string> files)
        {
            for (int i = 0; i < MAX_FILES; i++)
                sytarexRegistry.SaveSetting("File_" + (i + 1), i < files.Count ? files[i] : "", SUBKEY);
            FillMenus(files.Take(MAX_FILES).ToList());
        }

        private void FillMenus(List<string> files)
        {
            foreach (ToolStripDropDownItem menu in _menus)
            {
                menu.DropDownItems.Clear();
                foreach (string file in files)
                    menu.DropDownItems.Add(file, null, (s, e) => OpenRecentFile?.Invoke(file));
                menu.Enabled = files.Count > 0;
            }
        }
    }
}
