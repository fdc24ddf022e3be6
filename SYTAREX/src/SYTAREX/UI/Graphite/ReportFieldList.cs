/*
 * Fills a flow panel with draggable field tags, grouped under one bold header per source object's
 * type name. LoadObjectFields rebuilds the panel: it disposes the existing children, then for each
 * object adds a header, an optional Preview tag and one tag per public property and field. Names
 * within each group are sorted, and the list ends with a Global: header. Dragging a tag with the
 * left button starts a copy drag of its name wrapped in braces.
 */
using System.Collections.Generic;
using System;
namespace SYTAREX.UI.Graphite
{
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using System.ComponentModel;

	public class FieldList : FlowLayoutPanel
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private IContainer components;

		List<string> _lstKeywords = new List<string>();

		public Cursor Feedback = null;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public FieldList() : base()
		{
			InitializeComponent();
		}

		public void Clear()
		{
			SuspendLayout();
			DisposeControls();
			Controls.Clear();
			ResumeLayout();
		}

		private void DisposeControls()
		{
			// Goes backward so indices stay valid if disposing a child removes it from the
			// collection.
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				Control c = Controls[i];
				// The font is taken before disposing, and only for exact Label or FieldListItem
				// types, whose fonts are created per control.
				Font f = (c.GetType() == typeof(Label) || c.GetType() == typeof(FieldListItem)) ? c.Font : null;
				c.Dispose();
				if (f != null)
					f.Dispose();
			}
		}

		public void AddSpecialFields(params string[] Fields)
		{
			foreach (string s in Fields)
				AddField(s);
		}

		public void LoadObjectFields(bool ShowPreview, params object[] SourceObjects)
		{
			this.SuspendLayout();
			DisposeControls();
			this.Controls.Clear();
			FieldListItem item = null;
			foreach (object sourceObj in SourceObjects)
			{
				// A new list per object keeps the sorting inside each group.
				List<string> Sorter = new List<string>();
				Type t = sourceObj.GetType();
				
				Label lblHdr = new Label();
				lblHdr.Text = t.Name + ":";
				lblHdr.Font = new Font("Tahoma", 10, FontStyle.Bold);
				lblHdr.AutoSize = true;
				// The flow break puts this object's tags on the lines below its header.
				this.SetFlowBreak(lblHdr, true);
				this.Controls.Add(lblHdr);
				
				foreach (PropertyInfo prop in t.GetProperties())
					Sorter.Add(prop.Name);

				foreach (FieldInfo fld in t.GetFields())
					Sorter.Add(fld.Name);


				Sorter.Sort();

				item = null;
				if (ShowPreview)
					item = AddField("Preview");

				foreach (string s in Sorter)
				{
					item = AddField(s);
				}

				// item stays null when this object has no members and no preview, and
				// otherwise is the last tag added in this group.
				if (item != null)
					SetFlowBreak(item, true);

			}


			Label lbl = new Label();
			lbl.Text = "Global:";
			lbl.Font = new Font("Tahoma", 10, FontStyle.Bold);
			lbl.AutoSize = true;
			this.SetFlowBreak(lbl, true);
			this.Controls.Add(lbl);

			this.ResumeLayout();

		}

		public FieldListItem AddField(string Name)
		{
			// An empty or whitespace-only name adds nothing and returns null. A null name throws.
			if (Name.Trim().Length > 0)
			{

				FieldListItem b1 = new FieldListItem();
				b1.Text = Name;
				// The handler runs on MouseMove, so a drag begins when the mouse moves with the
				// left button held.
				b1.MouseMove += new MouseEventHandler(FieldMouseDown);
				this.Controls.Add(b1);
				return b1;
			}
			else
				return null;
		}




		public List<string> Keywords
		{
			get
			{
				return _lstKeywords;
			}
		}

		private void FieldMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				FieldListItem b = (FieldListItem)sender;
				string data = b.Text;
				// Doubled braces are literal, so "Price" is dragged as "{Price}".
				b.DoDragDrop(string.Format("{{{0}}}", data), DragDropEffects.Copy);
				// DoDragDrop returns only when the drag ends, so Feedback is assigned after the
				// drop.
				this.Feedback = b.GetCursor();
			}
		}

	}

	class ReportFieldList
	{
	}
}
