/*
 * Shows a fixed popup of chart buttons, nested as group buttons that contain chart buttons, and
 * greys out the choices that do not fit the inspection method. The constructor records each
 * button's design-time text colour and its directly nested buttons. UpdateEnabledState first sets
 * every button from the method's exclusion list. It then repeatedly disables groups whose nested
 * buttons are all disabled. Each click handler closes the popup before asking Controller to start
 * its chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using System.Windows.Forms.DataVisualization.Charting;
using SYTAREX.UI.Popups;


namespace ZALLELIO
{	
    public class StartChartMenu : PopupContentUserControl {		
		#region Controls

		private IContainer components;
		private SuperTooltip tips;
		private RoundedButton roundedButton1;
		private RoundedButton roundedButton3;
		private RoundedButton cmdAhatvsANT;
		private RoundedButton cmdCLogLogNT;
		private RoundedButton cmdProbitNT;
		private RoundedButton cmdLogLogNT;
		private RoundedButton cmdLogitNT;
		private RoundedButton roundedButton8;
		private RoundedButton roundedButton9;
		private RoundedButton cmdCLogLog;
		private RoundedButton cmdProbit;
		private RoundedButton cmdLogLog;
		private RoundedButton cmdLogit;
		private RoundedButton cmdAhatvsA;
		private RoundedButton cmdSizingAccuracy;
		private RoundedButton roundedButton16;
		private RoundedButton cmdSizingOptimization;
		private RoundedButton cmdNoiseStudy;

		#endregion

		#region Data
		
		/// <summary>
		/// Built once in the constructor; chart buttons get empty lists, so only groups are ever
		/// disabled by propagation.
		/// </summary>
		private Dictionary<RoundedButton, List<RoundedButton>> _buttonChildren = new Dictionary<RoundedButton, List<RoundedButton>>();
		/// <summary>
		/// Keeps the design-time ForeColor so a re-enabled button gets its own colour back instead
		/// of LightGray.
		/// </summary>
		private Dictionary<RoundedButton, Color> _allButtons = new Dictionary<RoundedButton, Color>();

		#endregion

		public StartChartMenu() {			
			InitializeComponent();
			AddBtn(cmdAhatvsA);
			AddBtn(cmdAhatvsANT);
			AddBtn(cmdCLogLog);
			AddBtn(cmdCLogLogNT);
			AddBtn(cmdLogLog);
			AddBtn(cmdLogLogNT);
			AddBtn(cmdLogit);
			AddBtn(cmdLogitNT);
			AddBtn(cmdNoiseStudy);
			AddBtn(cmdProbit);
			AddBtn(cmdProbitNT);
			AddBtn(cmdSizingAccuracy);
			AddBtn(cmdSizingOptimization);
			AddBtn(roundedButton1);
			AddBtn(roundedButton16);
			AddBtn(roundedButton3);
			AddBtn(roundedButton8);
			AddBtn(roundedButton9);
			// Runs after every AddBtn call so ContainsKey sees all registered buttons; only direct
			// Controls are scanned, so roundedButton1 lists roundedButton3 and cmdAhatvsANT, not
			// the four buttons inside roundedButton3.
			foreach (RoundedButton b in _allButtons.Keys) {
				_buttonChildren[b] = b.Controls.OfType<RoundedButton>().Where(x => _allButtons.ContainsKey(x)).ToList();
			}
		}

		private void AddBtn(RoundedButton control) {
			_allButtons[control] = control.ForeColor;
		}

		public void UpdateEnabledState(Methods method) {
			List<RoundedButton> unwantedButtons = new List<RoundedButton>();
			// An unknown method throws here, before any button has been changed.
			switch (method) {
				case Methods.HitMiss:
					unwantedButtons.Add(cmdAhatvsA);
					unwantedButtons.Add(cmdAhatvsANT);
					unwantedButtons.Add(cmdCLogLogNT);
					unwantedButtons.Add(cmdLogLogNT);
					unwantedButtons.Add(cmdLogitNT);
					unwantedButtons.Add(cmdProbitNT);
                    break;
				case Methods.UT:
				case Methods.ET:
					break;
					default:
					throw new ArgumentException("invalid method type:" + method.ToString()); // shouldn't happen
			}
			bool changed;
			// Every registered button is reset on each call, so a button greyed out for a previous
			// method is restored.
			foreach (RoundedButton b in _allButtons.Keys) {
				if (unwantedButtons.Contains(b)) {
					b.Enabled = false;
					b.ForeColor = Color.LightGray;
				} else {
					b.Enabled = true;
                    b.ForeColor = _allButtons[b];
				}
			}
			changed = true;
			// Repeats because dictionary order can visit an outer group before its inner one. With
			// HitMiss, roundedButton3's four children are disabled, so it is disabled.
			// roundedButton1's children, roundedButton3 and cmdAhatvsANT, are then all disabled,
			// so a later pass disables it too. The loop ends because it only ever disables
			// buttons.
			while (changed) {
				changed = false;
				// The Where filter is applied lazily during enumeration; changing Enabled does not
				// modify the dictionary, so the enumeration stays valid.
				foreach (RoundedButton b in _allButtons.Keys.Where(b => b.Enabled)) {
					if (_buttonChildren[b].Any()) {
						if (_buttonChildren[b].TrueForAll(x => !x.Enabled)) {
							changed = true;
							b.Enabled = false;
							b.ForeColor = Color.LightGray;
						}
					}
				}
			}
		}

		#region Action Handlers

		private void toolButton8_Click(object sender, EventArgs e) {
		}


		/// <summary>
		/// The popup is closed before the chart starts; every handler below keeps this order.
		/// </summary>
		private void cmdNoiseStudy_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartNoiseStudy();
		}

		private void cmdAhatvsANT_Click(object sender, EventArgs e) {
			ClosePopup();
			// The nested Nordtest buttons pass NT: true; their counterparts under POD pass NT:
			// false. The remaining arguments are always false.
			Controller.StartChartAhatvsA(ShowNordTest: true, false, false, false, false);
		}
		private void cmdAhatvsA_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartAhatvsA(ShowNordTest: false, false, false, false, false);
		}
		private void cmdSizingAccuracy_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartSizingAccuracy();
		}
		
		private void cmdSizingOptimization_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartSizingOptimization();
		}

		private void cmdLogitNT_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartLogit(ShowNordTest: true, false, false);
        }

		private void cmdLogit_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartLogit(ShowNordTest: false, false, false);
		}

		private void cmdProbitNT_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartProbit(ShowNordTest: true, false, false);
        }

		private void cmdProbit_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartProbit(ShowNordTest: false, false, false);
		}

		private void cmdLogLogNT_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartLogLog(ShowNordTest: true, false, false);
        }

		private void cmdLogLog_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartLogLog(ShowNordTest: false, false, false);
		}

		private void cmdCLogLogNT_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartCLogLog(ShowNordTest: true, false, false);
        }

		private void cmdCLogLog_Click(object sender, EventArgs e) {
			ClosePopup();
			Controller.StartChartCLogLog(ShowNordTest: false, false, false);
		}
        #endregion

		#region Component Designer generated code

		/// <summary>
		/// components owns the SuperTooltip created in InitializeComponent, so disposing it also
		/// releases tips.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new Container();
			tips = new SuperTooltip(components);
			roundedButton1 = new RoundedButton();
			roundedButton3 = new RoundedButton();
			cmdCLogLogNT = new RoundedButton();
			cmdProbitNT = new RoundedButton();
			cmdLogLogNT = new RoundedButton();
			cmdLogitNT = new RoundedButton();
			cmdAhatvsANT = new RoundedButton();
			roundedButton8 = new RoundedButton();
			roundedButton9 = new RoundedButton();
			cmdCLogLog = new RoundedButton();
			cmdProbit = new RoundedButton();
			cmdLogLog = new RoundedButton();
			cmdLogit = new RoundedButton();
			cmdAhatvsA = new RoundedButton();
			cmdSizingAccuracy = new RoundedButton();
			roundedButton16 = new RoundedButton();
			cmdSizingOptimization = new RoundedButton();
			cmdNoiseStudy = new RoundedButton();
			roundedButton1.SuspendLayout();
			roundedButton3.SuspendLayout();
			roundedButton8.SuspendLayout();
			roundedButton9.SuspendLayout();
			roundedButton16.SuspendLayout();
			SuspendLayout();
			// 
			// tips
			// 
			tips.InitialDelay = 1000;
			tips.ShowDelay = 10000;
			// 
			// roundedButton1
			// 
			roundedButton1.BorderColor = Color.Black;
			roundedButton1.Controls.Add(roundedButton3);
			roundedButton1.Controls.Add(cmdAhatvsANT);
			roundedButton1.CornerRadius = 7F;
			roundedButton1.FillColor = Color.MintCream;
			roundedButton1.HilightColor = Color.Orange;
			roundedButton1.IsClickable = false;
			roundedButton1.Location = new Point(13, 236);
			roundedButton1.Margin = new Padding(5, 4, 5, 4);
			roundedButton1.Name = "roundedButton1";
			roundedButton1.PressColor = Color.DarkOrange;
			roundedButton1.Size = new Size(304, 211);
			roundedButton1.TabIndex = 2;
			roundedButton1.Text = "Nordtest";
			roundedButton1.TextAlign = ContentAlignment.TopLeft;
			tips.SetToolTipImage(roundedButton1, null);
			// 
			// roundedButton3
			// 
			roundedButton3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedButton3.BackColor = Color.MintCream;
			roundedButton3.BorderColor = Color.Black;
			roundedButton3.Controls.Add(cmdCLogLogNT);
			roundedButton3.Controls.Add(cmdProbitNT);
			roundedButton3.Controls.Add(cmdLogLogNT);
			roundedButton3.Controls.Add(cmdLogitNT);
			roundedButton3.CornerRadius = 7F;
			roundedButton3.FillColor = Color.LightCyan;
			roundedButton3.HilightColor = Color.Orange;
			roundedButton3.IsClickable = false;
			roundedButton3.Location = new Point(9, 72);
			roundedButton3.Margin = new Padding(22, 13, 22, 13);
			roundedButton3.Name = "roundedButton3";
			roundedButton3.PressColor = Color.DarkOrange;
			roundedButton3.Size = new Size(282, 126);
			roundedButton3.TabIndex = 0;
			roundedButton3.Text = "Hit / Miss";
			roundedButton3.TextAlign = ContentAlignment.TopLeft;
			tips.SetToolTipImage(roundedButton3, null);
			// 
			// cmdCLogLogNT
			// 
			cmdCLogLogNT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdCLogLogNT.BackColor = Color.LightCyan;
			cmdCLogLogNT.BorderColor = Color.Black;
			cmdCLogLogNT.CornerRadius = 7F;
			cmdCLogLogNT.FillColor = Color.MintCream;
			cmdCLogLogNT.HilightColor = Color.Orange;
			cmdCLogLogNT.IsClickable = true;
			cmdCLogLogNT.Location = new Point(151, 78);
			cmdCLogLogNT.Margin = new Padding(13, 9, 13, 9);
			cmdCLogLogNT.Name = "cmdCLogLogNT";
			cmdCLogLogNT.PressColor = Color.DarkOrange;
			cmdCLogLogNT.Size = new Size(118, 35);
			cmdCLogLogNT.TabIndex = 0;
			cmdCLogLogNT.Text = "cLogLog";
			cmdCLogLogNT.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdCLogLogNT, null);
			cmdCLogLogNT.Click += new EventHandler(cmdCLogLogNT_Click);
			// 
			// cmdProbitNT
			// 
			cmdProbitNT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdProbitNT.BackColor = Color.LightCyan;
			cmdProbitNT.BorderColor = Color.Black;
			cmdProbitNT.CornerRadius = 7F;
			cmdProbitNT.FillColor = Color.MintCream;
			cmdProbitNT.HilightColor = Color.Orange;
			cmdProbitNT.IsClickable = true;
			cmdProbitNT.Location = new Point(151, 34);
			cmdProbitNT.Margin = new Padding(13, 9, 13, 9);
			cmdProbitNT.Name = "cmdProbitNT";
			cmdProbitNT.PressColor = Color.DarkOrange;
			cmdProbitNT.Size = new Size(118, 35);
			cmdProbitNT.TabIndex = 0;
			cmdProbitNT.Text = "Probit";
			cmdProbitNT.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdProbitNT, null);
			cmdProbitNT.Click += new EventHandler(cmdProbitNT_Click);
			// 
			// cmdLogLogNT
			// 
			cmdLogLogNT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdLogLogNT.BackColor = Color.LightCyan;
			cmdLogLogNT.BorderColor = Color.Black;
			cmdLogLogNT.CornerRadius = 7F;
			cmdLogLogNT.FillColor = Color.MintCream;
			cmdLogLogNT.HilightColor = Color.Orange;
			cmdLogLogNT.IsClickable = true;
			cmdLogLogNT.Location = new Point(14, 78);
			cmdLogLogNT.Margin = new Padding(13, 9, 13, 9);
			cmdLogLogNT.Name = "cmdLogLogNT";
			cmdLogLogNT.PressColor = Color.DarkOrange;
			cmdLogLogNT.Size = new Size(118, 35);
			cmdLogLogNT.TabIndex = 0;
			cmdLogLogNT.Text = "LogLog";
			cmdLogLogNT.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdLogLogNT, null);
			cmdLogLogNT.Click += new EventHandler(cmdLogLogNT_Click);
			// 
			// cmdLogitNT
			// 
			cmdLogitNT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdLogitNT.BackColor = Color.LightCyan;
			cmdLogitNT.BorderColor = Color.Black;
			cmdLogitNT.CornerRadius = 7F;
			cmdLogitNT.FillColor = Color.MintCream;
			cmdLogitNT.HilightColor = Color.Orange;
			cmdLogitNT.IsClickable = true;
			cmdLogitNT.Location = new Point(14, 34);
			cmdLogitNT.Margin = new Padding(13, 9, 13, 9);
			cmdLogitNT.Name = "cmdLogitNT";
			cmdLogitNT.PressColor = Color.DarkOrange;
			cmdLogitNT.Size = new Size(118, 35);
			cmdLogitNT.TabIndex = 0;
			cmdLogitNT.Text = "Logit";
			cmdLogitNT.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdLogitNT, null);
			cmdLogitNT.Click += new EventHandler(cmdLogitNT_Click);
			// 
			// cmdAhatvsANT
			// 
			cmdAhatvsANT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdAhatvsANT.BackColor = Color.MintCream;
			cmdAhatvsANT.BorderColor = Color.Black;
			cmdAhatvsANT.CornerRadius = 7F;
			cmdAhatvsANT.FillColor = Color.LightCyan;
			cmdAhatvsANT.HilightColor = Color.Orange;
			cmdAhatvsANT.IsClickable = true;
			cmdAhatvsANT.Location = new Point(10, 30);
			cmdAhatvsANT.Margin = new Padding(13, 9, 13, 9);
			cmdAhatvsANT.Name = "cmdAhatvsANT";
			cmdAhatvsANT.PressColor = Color.DarkOrange;
			cmdAhatvsANT.Size = new Size(281, 35);
			cmdAhatvsANT.TabIndex = 0;
			cmdAhatvsANT.Text = "â vs a";
			cmdAhatvsANT.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdAhatvsANT, null);
			cmdAhatvsANT.Click += new EventHandler(cmdAhatvsANT_Click);
			// 
			// roundedButton8
			// 
			roundedButton8.BorderColor = Color.Black;
			roundedButton8.Controls.Add(roundedButton9);
			roundedButton8.Controls.Add(cmdAhatvsA);
			roundedButton8.CornerRadius = 7F;
			roundedButton8.FillColor = Color.Lavender;
			roundedButton8.HilightColor = Color.Orange;
			roundedButton8.IsClickable = false;
			roundedButton8.Location = new Point(13, 15);
			roundedButton8.Margin = new Padding(5, 4, 5, 4);
			roundedButton8.Name = "roundedButton8";
			roundedButton8.PressColor = Color.DarkOrange;
			roundedButton8.Size = new Size(304, 211);
			roundedButton8.TabIndex = 2;
			roundedButton8.Text = "POD";
			roundedButton8.TextAlign = ContentAlignment.TopLeft;
			tips.SetToolTipImage(roundedButton8, null);
			// 
			// roundedButton9
			// 
			roundedButton9.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			roundedButton9.BackColor = Color.Lavender;
			roundedButton9.BorderColor = Color.Black;
			roundedButton9.Controls.Add(cmdCLogLog);
			roundedButton9.Controls.Add(cmdProbit);
			roundedButton9.Controls.Add(cmdLogLog);
			roundedButton9.Controls.Add(cmdLogit);
			roundedButton9.CornerRadius = 7F;
			roundedButton9.FillColor = Color.LightCyan;
			roundedButton9.HilightColor = Color.Orange;
			roundedButton9.IsClickable = false;
			roundedButton9.Location = new Point(9, 72);
			roundedButton9.Margin = new Padding(22, 13, 22, 13);
			roundedButton9.Name = "roundedButton9";
			roundedButton9.PressColor = Color.DarkOrange;
			roundedButton9.Size = new Size(282, 126);
			roundedButton9.TabIndex = 0;
			roundedButton9.Text = "Hit / Miss";
			roundedButton9.TextAlign = ContentAlignment.TopLeft;
			tips.SetToolTipImage(roundedButton9, null);
			// 
			// cmdCLogLog
			// 
			cmdCLogLog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdCLogLog.BackColor = Color.LightCyan;
			cmdCLogLog.BorderColor = Color.Black;
			cmdCLogLog.CornerRadius = 7F;
			cmdCLogLog.FillColor = Color.Lavender;
			cmdCLogLog.HilightColor = Color.Orange;
			cmdCLogLog.IsClickable = true;
			cmdCLogLog.Location = new Point(151, 78);
			cmdCLogLog.Margin = new Padding(13, 9, 13, 9);
			cmdCLogLog.Name = "cmdCLogLog";
			cmdCLogLog.PressColor = Color.DarkOrange;
			cmdCLogLog.Size = new Size(118, 35);
			cmdCLogLog.TabIndex = 0;
			cmdCLogLog.Text = "cLogLog";
			cmdCLogLog.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdCLogLog, null);
			cmdCLogLog.Click += new EventHandler(cmdCLogLog_Click);
			// 
			// cmdProbit
			// 
			cmdProbit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdProbit.BackColor = Color.LightCyan;
			cmdProbit.BorderColor = Color.Black;
			cmdProbit.CornerRadius = 7F;
			cmdProbit.FillColor = Color.Lavender;
			cmdProbit.HilightColor = Color.Orange;
			cmdProbit.IsClickable = true;
			cmdProbit.Location = new Point(151, 34);
			cmdProbit.Margin = new Padding(13, 9, 13, 9);
			cmdProbit.Name = "cmdProbit";
			cmdProbit.PressColor = Color.DarkOrange;
			cmdProbit.Size = new Size(118, 35);
			cmdProbit.TabIndex = 0;
			cmdProbit.Text = "Probit";
			cmdProbit.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdProbit, null);
			cmdProbit.Click += new EventHandler(cmdProbit_Click);
			// 
			// cmdLogLog
			// 
			cmdLogLog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdLogLog.BackColor = Color.LightCyan;
			cmdLogLog.BorderColor = Color.Black;
			cmdLogLog.CornerRadius = 7F;
			cmdLogLog.FillColor = Color.Lavender;
			cmdLogLog.HilightColor = Color.Orange;
			cmdLogLog.IsClickable = true;
			cmdLogLog.Location = new Point(14, 78);
			cmdLogLog.Margin = new Padding(13, 9, 13, 9);
			cmdLogLog.Name = "cmdLogLog";
			cmdLogLog.PressColor = Color.DarkOrange;
			cmdLogLog.Size = new Size(118, 35);
			cmdLogLog.TabIndex = 0;
			cmdLogLog.Text = "LogLog";
			cmdLogLog.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdLogLog, null);
			cmdLogLog.Click += new EventHandler(cmdLogLog_Click);
			// 
			// cmdLogit
			// 
			cmdLogit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdLogit.BackColor = Color.LightCyan;
			cmdLogit.BorderColor = Color.Black;
			cmdLogit.CornerRadius = 7F;
			cmdLogit.FillColor = Color.Lavender;
			cmdLogit.HilightColor = Color.Orange;
			cmdLogit.IsClickable = true;
			cmdLogit.Location = new Point(14, 34);
			cmdLogit.Margin = new Padding(13, 9, 13, 9);
			cmdLogit.Name = "cmdLogit";
			cmdLogit.PressColor = Color.DarkOrange;
			cmdLogit.Size = new Size(118, 35);
			cmdLogit.TabIndex = 0;
			cmdLogit.Text = "Logit";
			cmdLogit.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdLogit, null);
			cmdLogit.Click += new EventHandler(cmdLogit_Click);
			// 
			// cmdAhatvsA
			// 
			cmdAhatvsA.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmdAhatvsA.BackColor = Color.Lavender;
			cmdAhatvsA.BorderColor = Color.Black;
			cmdAhatvsA.CornerRadius = 7F;
			cmdAhatvsA.FillColor = Color.LightCyan;
			cmdAhatvsA.HilightColor = Color.Orange;
			cmdAhatvsA.IsClickable = true;
			cmdAhatvsA.Location = new Point(10, 30);
			cmdAhatvsA.Margin = new Padding(13, 9, 13, 9);
			cmdAhatvsA.Name = "cmdAhatvsA";
			cmdAhatvsA.PressColor = Color.DarkOrange;
			cmdAhatvsA.Size = new Size(281, 35);
			cmdAhatvsA.TabIndex = 0;
			cmdAhatvsA.Text = "â vs a";
			cmdAhatvsA.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdAhatvsA, null);
			cmdAhatvsA.Click += new EventHandler(cmdAhatvsA_Click);
			// 
			// cmdSizingAccuracy
			// 
			cmdSizingAccuracy.BackColor = Color.MistyRose;
			cmdSizingAccuracy.BorderColor = Color.Black;
			cmdSizingAccuracy.CornerRadius = 7F;
			cmdSizingAccuracy.FillColor = Color.LightPink;
			cmdSizingAccuracy.HilightColor = Color.Orange;
			cmdSizingAccuracy.IsClickable = true;
			cmdSizingAccuracy.Location = new Point(9, 30);
			cmdSizingAccuracy.Margin = new Padding(13, 9, 13, 9);
			cmdSizingAccuracy.Name = "cmdSizingAccuracy";
			cmdSizingAccuracy.PressColor = Color.DarkOrange;
			cmdSizingAccuracy.Size = new Size(282, 35);
			cmdSizingAccuracy.TabIndex = 0;
			cmdSizingAccuracy.Text = "Sizing Accuracy";
			cmdSizingAccuracy.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdSizingAccuracy, null);
			cmdSizingAccuracy.Click += new EventHandler(cmdSizingAccuracy_Click);
			// 
			// roundedButton16
			// 
			roundedButton16.BackColor = Color.MintCream;
			roundedButton16.BorderColor = Color.Black;
			roundedButton16.Controls.Add(cmdSizingOptimization);
			roundedButton16.Controls.Add(cmdSizingAccuracy);
			roundedButton16.CornerRadius = 7F;
			roundedButton16.FillColor = Color.MistyRose;
			roundedButton16.HilightColor = Color.Orange;
			roundedButton16.IsClickable = false;
			roundedButton16.Location = new Point(13, 458);
			roundedButton16.Margin = new Padding(13, 9, 13, 9);
			roundedButton16.Name = "roundedButton16";
			roundedButton16.PressColor = Color.DarkOrange;
			roundedButton16.Size = new Size(303, 122);
			roundedButton16.TabIndex = 0;
			roundedButton16.Text = "Sizing";
			roundedButton16.TextAlign = ContentAlignment.TopLeft;
			tips.SetToolTipImage(roundedButton16, null);
			// 
			// cmdSizingOptimization
			// 
			cmdSizingOptimization.BackColor = Color.MistyRose;
			cmdSizingOptimization.BorderColor = Color.Black;
			cmdSizingOptimization.CornerRadius = 7F;
			cmdSizingOptimization.FillColor = Color.LightPink;
			cmdSizingOptimization.HilightColor = Color.Orange;
			cmdSizingOptimization.IsClickable = true;
			cmdSizingOptimization.Location = new Point(10, 74);
			cmdSizingOptimization.Margin = new Padding(13, 9, 13, 9);
			cmdSizingOptimization.Name = "cmdSizingOptimization";
			cmdSizingOptimization.PressColor = Color.DarkOrange;
			cmdSizingOptimization.Size = new Size(281, 35);
			cmdSizingOptimization.TabIndex = 0;
			cmdSizingOptimization.Text = "Sizing Optimization";
			cmdSizingOptimization.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdSizingOptimization, null);
			cmdSizingOptimization.Click += new EventHandler(cmdSizingOptimization_Click);
			// 
			// cmdNoiseStudy
			// 
			cmdNoiseStudy.BackColor = Color.MintCream;
			cmdNoiseStudy.BorderColor = Color.Black;
			cmdNoiseStudy.CornerRadius = 7F;
			cmdNoiseStudy.FillColor = Color.LightGoldenrodYellow;
			cmdNoiseStudy.HilightColor = Color.Orange;
			cmdNoiseStudy.IsClickable = true;
			cmdNoiseStudy.Location = new Point(13, 592);
			cmdNoiseStudy.Margin = new Padding(13, 9, 13, 9);
			cmdNoiseStudy.Name = "cmdNoiseStudy";
			cmdNoiseStudy.PressColor = Color.DarkOrange;
			cmdNoiseStudy.Size = new Size(304, 35);
			cmdNoiseStudy.TabIndex = 0;
			cmdNoiseStudy.Text = "Noise Study";
			cmdNoiseStudy.TextAlign = ContentAlignment.MiddleCenter;
			tips.SetToolTipImage(cmdNoiseStudy, null);
			cmdNoiseStudy.Click += new EventHandler(cmdNoiseStudy_Click);
			// 
			// StartChartMenu
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(cmdNoiseStudy);
			Controls.Add(roundedButton16);
			Controls.Add(roundedButton1);
			Controls.Add(roundedButton8);
			Font = new Font("Tahoma", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
			Margin = new Padding(4);
			Name = "StartChartMenu";
			Size = new Size(329, 637);
			tips.SetToolTipImage(this, null);
			roundedButton1.ResumeLayout(false);
			roundedButton3.ResumeLayout(false);
			roundedButton8.ResumeLayout(false);
			roundedButton9.ResumeLayout(false);
			roundedButton16.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
    }
}
