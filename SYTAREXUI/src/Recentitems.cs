/*
 * Keeps a short most-recent-first list of key/value entries in the registry under
 * RecentItems\<RecentItemType>, in values Item_1 to Item_5, each holding "key=value". A menu
 * assigned through DropDown holds placeholder items of ToolStripMenuRecentItem or
 * ToolStripMenuFavoriteItem, chosen by RecentMode, and they are refilled from the registry every
 * time it opens. Clicking one raises ItemSelected with its key and value and then moves it to the
 * front of the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;


namespace SYTAREX.UI
{
    public class RecentItemsService : Component
    {
        public enum RecentItemTypes
        {
            RecentItem,
            Favorite
        }
        private string _recentItemType = "";
        public delegate void RecentItemSelectedDelegate(string Key, string Value);
        public event RecentItemSelectedDelegate ItemSelected;

        /// <summary>
        /// Caps both reading and writing, so at most five entries are kept per RecentItemType.
        /// </summary>
        private int _maxItems = 5;
    
        ToolStripDropDownItem _Menu;
        RecentItemTypes _mode;
        private RecentItemsService()
        {
        }
        /// <summary>
        /// Designer constructor: the component joins the container so it is disposed with it, and
        /// the type, mode and menu are set later through properties.
        /// </summary>
        public RecentItemsService(System.ComponentModel.IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
        public RecentItemsService(string RecentItemType, ToolStripDropDownItem Menu, RecentItemTypes Mode = RecentItemTypes.RecentItem, RecentItemSelectedDelegate ItemSelectedHandler = null)
        {
            _recentItemType = RecentItemType;
            // Mode is assigned before DropDown because the DropDown setter uses RecentMode to
            // choose which items to hook.
            _mode = Mode;
            DropDown = Menu;
            if (ItemSelectedHandler != null) ItemSelected += ItemSelectedHandler;
        }
        public string RecentItemType
        {
            get { return _recentItemType; }
            set { _recentItemType = value; }
        }
        public RecentItemTypes RecentMode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        public ToolStripDropDownItem DropDown
        {
            get { return _Menu; }
            set
            {

                //"Remove the events created for the Menu
                if ((_Menu != null))
                {
                    // Handlers come off the old menu first so it no longer refills or reports
                    // clicks to this service. RecentMode picks the items here as well, so a mode
                    // changed between assignments unhooks by the new mode.
                    DropDown.DropDownOpening -= OnMenuOpening;
                    foreach (ToolStripItem MnuItem in DropDown.DropDownItems)
                    {
                        if ((RecentMode == RecentItemTypes.RecentItem && (MnuItem is ToolStripMenuRecentItem)) || (RecentMode == RecentItemTypes.Favorite && (MnuItem is ToolStripMenuFavoriteItem)))
                        {
                            MnuItem.Click -= OnMenuItemClicked;
                        }
                    }
                }
                //"Set the Menu object to the new value
                _Menu = value;

                //"If we are in design mode then skip the next step, otherwise the UI
                //"designer can't design the other menu options (because this one
                //"will be overwriting all of the items every time we make a change).
                if (DesignMode) return;

                //"Add the events to the new Menu object
                if ((_Menu != null))
                {
                    DropDown.DropDownOpening += OnMenuOpening;
                    // Only items already in the menu at this point get click handlers;
                    // placeholders added later are filled on opening but raise nothing.
                    foreach (ToolStripItem MnuItem in DropDown.DropDownItems)
                    {

                        if ((RecentMode == RecentItemTypes.RecentItem && (MnuItem is ToolStripMenuRecentItem)) || (RecentMode == RecentItemTypes.Favorite && (MnuItem is ToolStripMenuFavoriteItem)))
                        {
                            MnuItem.Click += OnMenuItemClicked;
                        }
                    }
                }
            }
        }

        public void AddRecentItem(string Key, string Value)
        {
            Dictionary<string, string> _recentList = LoadRecentFileList();
            Dictionary<string, string> _currentItem = new Dictionary<string, string> { { Key, Value } };
            // The new entry goes first and the stored ones follow in order, skipping its key. With
            // A,B,C,D,E stored, adding C gives C,A,B,D,E and adding F gives F,A,B,C,D. The count
            // never drops, so every slot written before is overwritten.
            foreach (string RecKey in _recentList.Keys)
            {
                if (!_currentItem.ContainsKey(RecKey)) _currentItem.Add(RecKey, _recentList[RecKey]);
                if ((_currentItem.Count >= _maxItems)) break;
            }
            SaveRecentFileList(_currentItem);
        }
        private void OnMenuItemClicked(object sender, System.EventArgs e)
        {
            ToolStripMenuItem Menu = sender as ToolStripMenuItem;
            if ((ItemSelected != null) && (Menu != null))
            {
                ItemSelected(Menu.Text, Menu.Tag as string);
            }
            // Clicking an entry also makes it the most recent.
            AddRecentItem(Menu.Text, Menu.Tag as string);         
        }
        private void OnMenuOpening(object sender, System.EventArgs eventArgs)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            Dictionary<string, string> _recentItems = LoadRecentFileList();
            int i = 0;
            // i counts only matching placeholders, so the n-th placeholder shows the n-th stored
            // entry; with three entries and five placeholders the last two are hidden.
            foreach (ToolStripItem MnuItem in DropDown.DropDownItems)
            {
                if ((RecentMode == RecentItemTypes.RecentItem && (MnuItem is ToolStripMenuRecentItem)) || (RecentMode == RecentItemTypes.Favorite && (MnuItem is ToolStripMenuFavoriteItem)))
                {
                    MnuItem.Visible = false;
                    if (i < _recentItems.Count)
                    {
                        MnuItem.Text = _recentItems.Keys.ElementAt(i);
                        MnuItem.Tag = _recentItems.Values.ElementAt(i);
                        MnuItem.Visible = true;
                    }
                    i = i + 1;
                }
            }
        }

        private Dictionary<string, string> LoadRecentFileList()
        {
            Dictionary<string, string> _recentList = new Dictionary<string, string>();
            string _recentLine;
            string _recentKey = "";
            string _recentValue = "";

            int i = 1;
            // Reads Item_1, Item_2 and onward until a slot is empty or five have been read, so a
            // gap ends the list even if later slots hold values.
            while (!string.IsNullOrEmpty((_recentLine = global::SYTAREX.Services.sytarexRegistry.LoadSetting("Item_" + i, "", string.Format("RecentItems\\{0}", _recentItemType)))))
            {
                _recentLine.ParseKey(ref _recentKey, ref _recentValue, "=");
                _recentList.Add(_recentKey, _recentValue);
                i += 1;
                if (i > _maxItems) break;
            }
            return _recentList;
        }

        private void SaveRecentFileList(Dictionary<string, string> RecentList)
        {
            int i = 1;
            foreach (string RecentKey in RecentList.Keys)
            {
                // Each entry is written as key=value into a slot numbered from 1, in the
                // dictionary's enumeration order.
                global::SYTAREX.Services.sytarexRegistry.SaveSetting("Item_" + i, String.Format("{0}={1}", RecentKey, RecentList[RecentKey]), string.Format("RecentItems\\{0}", _recentItemType));
                i += 1;
                if (i > _maxItems) break;
            }
        }
    }

    /// <summary>
    /// Makes the item available in the designer only for context menus.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ContextMenuStrip)]
    public class ToolStripMenuRecentItem : ToolStripMenuItem
    {
        public ToolStripMenuRecentItem()
        {
            this.Image = SYTAREX.UI.Properties.Resources.Recent;
        }
    }

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ContextMenuStrip)]
    public class ToolStripMenuFavoriteItem : ToolStripMenuItem
    {
        public ToolStripMenuFavoriteItem()
        {
            this.Image = SYTAREX.UI.Properties.Resources.Favorite;
        }
    }
 

}
