/*
 * A WinForms control that shows the current state of a state machine read from XML, and puts one
 * button for each transition out of that state on a host ToolStrip. Setting XML or calling Load
 * finds the StateMachine root and its DefaultState. ValidateState then falls back to that default
 * when the current state is not defined, and BuildToolbar rebuilds the buttons. Once a document
 * exists, Toolbar must be set before CurrentState is assigned, or BuildToolbar throws. A click
 * raises BeforeStateBarChange, which can cancel, then changes state, raises AfterStateBarChange,
 * calls a virtual notification hook and may raise DoSaveRecord.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;
using SYTAREX.Services;

namespace SYTAREX.UI.StateMachine
{
  [ToolboxBitmap(@"P:\_Net\SYTAREX\sytarexLibrary\sytarexDBUI\StateMachine\Resources\Toolbox.png")]
  public class StateBar : System.Windows.Forms.UserControl
  {
    public event StateBarChangeEventHandler BeforeStateBarChange;
    public event StateBarChangeEventHandler AfterStateBarChange;
    public event AddTransitionVerbHandler AddTransitionVerb;
    public event SimpleEventHandler DoSaveRecord;
    /// <summary>
    /// Starting value only; loading a machine that lacks this state replaces it with the
    /// DefaultState attribute.
    /// </summary>
    protected string _strCurrentState = "Initiated";
    protected string _strDefaultState = "";
    protected bool _blnShowStateLabel;
    protected ToolStrip _toolbar;
    /// <summary>
    /// Stays null until XML or Load runs, and BuildToolbar does nothing while it is null.
    /// </summary>
    protected XmlDocument _xmlDoc = null;
    protected System.ComponentModel.IContainer components = null;
    protected System.Windows.Forms.ContextMenuStrip mnuAdminState;
    protected XmlElement nodeRoot;
    /// <summary>
    /// ValidateState, CurrentStateItem and GetStateItem all overwrite this node, and
    /// AddTransactionsToStateBar reads it, so ValidateState must run right before BuildToolbar.
    /// </summary>
    protected XmlElement nodeState;
    protected bool _blnRecordLocked;

    public StateBar()
    {
      InitializeComponent();
    }
    public StateBar(IContainer container)
    {
      container.Add(this);
      InitializeComponent();
    }
    protected void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.mnuAdminState = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.SuspendLayout();

      this.mnuAdminState.Name = "mnuAdminState";
      this.mnuAdminState.Size = new System.Drawing.Size(61, 4);

      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.MaximumSize = new System.Drawing.Size(2000, 21);
      this.MinimumSize = new System.Drawing.Size(21, 21);
      this.Name = "StateBar";
      this.Size = new System.Drawing.Size(150, 21);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StateBar_MouseUp);
      this.ResumeLayout(false);
    }
    public string XML
    {
      get
      {
        if(_xmlDoc == null)
          return "";
        return _xmlDoc.OuterXml;
      }
      // Document and cached nodes are reset first, so an empty value leaves an empty document with
      // no root; parse errors are swallowed, nodeRoot stays null, and IsValidState then accepts
      // any non-empty name.
      set
      {
        _xmlDoc = new XmlDocument();
        nodeRoot = null;
        nodeState = null;
        if(string.IsNullOrEmpty(value))
          return;
        try
        {
          _xmlDoc.LoadXml(value);
          InitXML();
        }
        catch
        {
        }
      }
    }
    public string CurrentState
    {
      get
      {
        return _strCurrentState;
      }
      set
      {
        // An empty string is ignored, while null throws on Length.
        if(value.Length == 0)
          return;
        _strCurrentState = value;
        // ValidateState may swap the assigned name for the default, so the getter can return a
        // different name than was set.
        ValidateState();

        this.Text = _strCurrentState;
        BuildToolbar();
        this.Invalidate();
      }
    }
    /// <summary>
    /// Holds the RecordLock attribute of the last validated state, and keeps its old value when
    /// that state's node is missing.
    /// </summary>
    public bool RecordLocked
    {
      get
      {
        return _blnRecordLocked;
      }
    }
    public bool ShowStateLabel
    {
      get
      {
        return _blnShowStateLabel;
      }
      set
      {
        _blnShowStateLabel = value;
      }
    }
    public ToolStrip Toolbar
    {
      get
      {
        return _toolbar;
      }
      set
      {
        _toolbar = value;
      }
    }
    /// <summary>
    /// Unlike the XML setter, load and root-lookup errors reach the caller.
    /// </summary>
    public void Load(string FileName)
    {
      _xmlDoc = new XmlDocument();
      _xmlDoc.Load(FileName);
      InitXML();
    }


    protected void DoBeforeStateChange(StateBarChangeEventArgs args)
    {
      if(BeforeStateBarChange != null)
        BeforeStateBarChange(this, args);
    }
    protected void DoAfterStateChange(StateBarChangeEventArgs args)
    {
      if(AfterStateBarChange != null)
        AfterStateBarChange(this, args);
    }
    /// <summary>
    /// Draws the bar from three slices of ComboBackground: a 3-pixel left cap from source x 0–2, a
    /// 3-pixel right cap from x 15–17 at Width−3, and a 2-pixel strip from x 3–4 stretched over
    /// Width−6. The text box is inset 2 by 4 and then made 10 narrower, so a 150×21 bar gives
    /// 136×13 at (2,4).
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.DrawImage(Properties.Resources.ComboBackground, 0, 0, new Rectangle(0, 0, 3, 21), GraphicsUnit.Pixel);
      e.Graphics.DrawImage(Properties.Resources.ComboBackground, Width - 3, 0, new Rectangle(15, 0, 3, 21), GraphicsUnit.Pixel);
      e.Graphics.DrawImage(Properties.Resources.ComboBackground, new Rectangle(3, 0, this.Width - 6, 21), new Rectangle(3, 0, 2, 21), GraphicsUnit.Pixel);
      Rectangle rectText = this.ClientRectangle; ;
      rectText.Inflate(-2, -4);
      rectText.Width -= 10;
      e.Graphics.DrawString(this.Text, this.Font, Brushes.Black, rectText);
    }

    private void InitXML()
    {
      if(_xmlDoc == null)
        return;

      nodeRoot = _xmlDoc.SelectSingleNode("StateMachine") as XmlElement;
      // With no StateMachine root, nodeRoot is null and this line throws.
      _strDefaultState = nodeRoot.GetAttribute("DefaultState");

      ValidateState();
      BuildToolbar();
    }
    /// <summary>
    /// Without a loaded root any non-empty name passes; otherwise an unknown name throws
    /// StateDoesNotExist.
    /// </summary>
    protected void SetState(string NewState)
    {
      if(IsValidState(NewState))
        CurrentState = NewState;
      else
        throw new StateDoesNotExist(string.Format("The specified state ({0}) does not exist in the state machine.", NewState));
    }
    protected bool IsValidState(string State)
    {
      if(string.IsNullOrEmpty(State))
        return false;
      if(nodeRoot != null && nodeRoot.SelectSingleNode("State[@Name='" + State + "']") == null)
        return false;
      return true;
    }
    /// <summary>
    /// Builds a new StateItem on each read, and returns null when no machine is loaded or the state
    /// node is missing.
    /// </summary>
    public StateItem CurrentStateItem
    {
      get
      {
        StateItem item;
        if(nodeRoot == null)
          return null;
        if(_strCurrentState.Length == 0)
          return null;

        nodeState = nodeRoot.SelectSingleNode("State[@Name='" + _strCurrentState + "']") as XmlElement;
        if(nodeState == null)
          return null;

        item = new StateItem();
        item.XMLLoad(nodeState);
        return item;
      }
    }
    public StateItem GetStateItem(string Name)
    {
      StateItem item;
      if(nodeRoot == null)
        return null;

      nodeState = nodeRoot.SelectSingleNode("State[@Name='" + Name + "']") as XmlElement;
      if(nodeState == null)
        return null;

      item = new StateItem();
      item.XMLLoad(nodeState);
      return item;

    }
    /// <summary>
    /// Example: when "Initiated" is not in the machine, the current state becomes DefaultState. If
    /// that state is missing too, nodeState is null and RecordLocked keeps its previous value.
    /// </summary>
    protected void ValidateState()
    {
      bool blnValid = true;

      if(nodeRoot == null)
        return;
      if(_strCurrentState.Length == 0)
        blnValid = false;
      else if(nodeRoot.SelectSingleNode("State[@Name='" + _strCurrentState + "']") == null)
        blnValid = false;

      if(!blnValid)
        _strCurrentState = _strDefaultState;

      this.nodeState = nodeRoot.SelectSingleNode("State[@Name='" + _strCurrentState + "']") as XmlElement;

      if(nodeState != null)
        _blnRecordLocked = nodeState.GetAttributeBool("RecordLock", false);
    }
    private void BuildToolbar()
    {
      if(_xmlDoc == null)
        return;

      if(_toolbar == null)
        throw new Exception("StateBar: Toolbar not set.");
      // Walks backwards so RemoveAt does not shift items not yet visited. It removes only items
      // tagged with this control or with an XmlElement, which leaves the host's own items, and it
      // never checks index 0.
      for(int n = _toolbar.Items.Count - 1; n > 0; n--)
      {
        if(_toolbar.Items[n].Tag == this || _toolbar.Items[n].Tag is XmlElement)
        {
          ToolStripItem oldItem = _toolbar.Items[n];
          DetachTip(oldItem);
          _toolbar.Items.RemoveAt(n);
          // Each label and button gets its own Font when built, so that font is disposed with the
          // item; separators get none.
          if(!(oldItem is ToolStripSeparator))
            oldItem.Font.Dispose();
          oldItem.Dispose();
        }
      }

      ToolStripSeparator tsSep = new ToolStripSeparator();
      tsSep.Tag = this;
      _toolbar.Items.Add(tsSep);

      if(_blnShowStateLabel)
      {
        ToolStripLabel tsLabel = new ToolStripLabel(_strCurrentState);
        tsLabel.ForeColor = System.Drawing.Color.DarkBlue;
        tsLabel.Font = new System.Drawing.Font(_toolbar.Font.FontFamily, _toolbar.Font.Size, System.Drawing.FontStyle.Bold);
        tsLabel.Tag = this;
        _toolbar.Items.Add(tsLabel);
      }

      // Groups buttons as demote (-1), neutral (0), then promote (1), each in document order.
      AddTransactionsToStateBar("-1");
      AddTransactionsToStateBar("0");
      AddTransactionsToStateBar("1");
    }
    /// <summary>
    /// Empty hooks for subclasses; DetachTip runs before each removed item is disposed.
    /// </summary>
    protected virtual void AttachToolTip(ToolStripItem item, string Tip)
    {
    }
    protected virtual void DetachTip(ToolStripItem item)
    {
    }
    private void AddTransactionsToStateBar(string TransitionType)
    {
      if(this.nodeState == null)
        return;

      XmlNodeList lstTransitions = nodeState.SelectNodes("Transition[@Type='" + TransitionType + "']");

      foreach(XmlElement nodeTransition in lstTransitions)
      {
        ToolStripButton tsButton = new ToolStripButton(nodeTransition.GetAttribute("Verb"), Properties.Resources.TransNeutral, new EventHandler(Transition_Click));
        // Always true unless a subclass overrides IsTransisionAllowed.
        tsButton.Enabled = IsTransisionAllowed(nodeTransition);
        if(TransitionType == "-1")
          tsButton.Image = Properties.Resources.TransDemote;
        else if(TransitionType == "1")
          tsButton.Image = Properties.Resources.TransPromote;
        tsButton.Font = new System.Drawing.Font(_toolbar.Font.FontFamily, _toolbar.Font.Size, System.Drawing.FontStyle.Regular);
        tsButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        //Important to note that we send a reference to the underlying XMLElement that represents the transition
        //The click handler will then get the target state required to change state
        tsButton.Tag = nodeTransition;
        tsButton.Overflow = ToolStripItemOverflow.AsNeeded;
        // A subscriber can hide the button by clearing args.Enabled; the button is still added,
        // only invisible.
        if(this.AddTransitionVerb != null)
        {
          StateBarTransitionAddEventArgs args = new StateBarTransitionAddEventArgs(this._strCurrentState, tsButton.Text);
          this.AddTransitionVerb(this, args);
          tsButton.Visible = args.Enabled;
        }
        // A tooltip is attached only when the trimmed Description is non-blank, and its text is
        // the verb, a line break, then the untrimmed description.
        string ToolTip = nodeTransition.GetAttributeString("Description", "").Trim();
        if(ToolTip.Length > 0)
          this.AttachToolTip(tsButton, string.Format("{0}\r\n{1}", tsButton.Text, nodeTransition.GetAttributeString("Description", "")));

        _toolbar.Items.Add(tsButton);
      }
    }
    /// <summary>
    /// The target state comes from the transition element stored in the button's Tag. Cancel from
    /// the before handler leaves the state unchanged. Cancel from the after handler is read once
    /// the state has already changed, so it only skips the notification and the save.
    /// </summary>
    private void Transition_Click(object sender, System.EventArgs e)
    {
      ToolStripButton button = (ToolStripButton)sender;
      XmlElement nodeTarget = button.Tag as XmlElement;
      StateTransition transition = new StateTransition(button.Tag as XmlElement);

      StateBarChangeEventArgs args = new StateBarChangeEventArgs();
      args.CurrentState = CurrentState;
      args.NewState = GetStateItem(transition.ToState);
      args.Verb = transition.Verb;
      args.TransitionType = transition.TransitionType.ToString();

      DoBeforeStateChange(args);
      if(args.Cancel)
        return;

      // Captured before the assignment, since the setter may substitute the default state.
      string _strSourceState = this.CurrentState;
      CurrentState = transition.ToState;

      DoAfterStateChange(args);
      if(args.Cancel)
        return;

      this.DoAfterStateChangeNotification(_strSourceState, transition);

      if(transition.RaiseSaveEvent && this.DoSaveRecord != null)
        DoSaveRecord(this);
    }
    protected virtual void DoAfterStateChangeNotification(string OldState, StateTransition Transition)
    {
    }
    protected virtual bool IsTransisionAllowed(XmlElement nodeTransition)
    {
      return true;
    }
    /// <summary>
    /// Sets the state to the clicked menu item's text without raising the before event or honouring
    /// Cancel. NewState is read after validation, so an unknown text yields the default state's
    /// item.
    /// </summary>
    private void cmdAdminChangeState(object sender, System.EventArgs e)
    {
      StateBarChangeEventArgs args = new StateBarChangeEventArgs();
      args.CurrentState = CurrentState;
      CurrentState = (sender as ToolStripItem).Text;
      args.NewState = GetStateItem(this.CurrentState);
      DoAfterStateChange(args);
    }
    /// <summary>
    /// The menu opens only when it has items; InitializeComponent adds none.
    /// </summary>
    private void StateBar_MouseUp(object sender, MouseEventArgs e)
    {
      if(e.Button == MouseButtons.Right && mnuAdminState.Items.Count > 0)
        this.mnuAdminState.Show(this.PointToScreen(e.Location));
    }
  }
}
