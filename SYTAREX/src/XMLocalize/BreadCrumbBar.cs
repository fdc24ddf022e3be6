using System.Collections.Generic;
using System.Windows.Forms;

namespace Test.Prototype.BreadCrumb
{
	/// <summary>
	/// One button per node on the path from the root down to TreeNode; with a TreeView set it
	/// follows that tree's selection, and a click on a crumb selects its node.
	/// </summary>
	public class BreadCrumbBar : ToolStrip
	{
		public enum BreadCrumbBarStyles { Grey }

		TreeView _tree;
		TreeNode _node;

		public BreadCrumbBar()
		{
			GripStyle = ToolStripGripStyle.Hidden;
		}

		public ToolStripItemAlignment Alignment { get; set; }
		public bool ShowGlyph { get; set; }
		/// <summary>
		/// Whether the root node is shown as the first crumb.
		/// </summary>
		public bool ShowHome { get; set; }

		public BreadCrumbBarStyles RenderStyle
		{
			get => BreadCrumbBarStyles.Grey;
			set => RenderMode = ToolStripRenderMode.System;
		}

		public TreeView TreeView
		{
			get => _tree;
			set
			{
				if (_tree != null) _tree.AfterSelect -= Tree_AfterSelect;
				_tree = value;
				if (_tree != null) _tree.AfterSelect += Tree_AfterSelect;
			}
		}

		void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode = e.Node;
		}

		public TreeNode TreeNode
		{
			get => _node;
			set
			{
				_node = value;
				Items.Clear();
				var path = new List<TreeNode>();
				for (TreeNode n = value; n != null && (ShowHome || n.Parent != null); n = n.Parent)
					path.Insert(0, n);
				// Right-aligned items are laid out from the right edge, so they go in backwards.
				if (Alignment == ToolStripItemAlignment.Right)
					path.Reverse();
				foreach (TreeNode n in path)
				{
					TreeNode target = n;
					ToolStripItem item = Items.Add(n.Text, null, (s, e) => target.TreeView.SelectedNode = target);
					item.Alignment = Alignment;
					ImageList list = n.TreeView?.ImageList;
					if (ShowGlyph && list != null)
					{
						int i = string.IsNullOrEmpty(n.ImageKey) ? n.ImageIndex : list.Images.IndexOfKey(n.ImageKey);
						if (i >= 0 && i < list.Images.Count) item.Image = list.Images[i];
					}
				}
			}
		}
	}
}
