/*
 * Shows the current state of an XML-defined state machine as a bold label on a toolstrip and
 * offers one button per transition leaving that state. Loading through XML or Load finds the
 * StateMachine root and its DefaultState; ValidateState falls back to that default when the
 * current name has no State element, and BuildToolbar rebuilds the items from nodeState. Clicking
 * a transition raises BeforeStateBarChange, which can cancel; otherwise CurrentState moves to the
 * target and AfterStateBarChange is raised. nodeRoot and nodeState are shared by these methods,
 * and GetStateItem also overwrites nodeState.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI.Design;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Properties;



namespace SYTAREX.UI.StateMachine
{
    [ToolboxBitmap("P:\\_Net\\SYTAREX\\sytarexLibrary\\sytarexDBUI\\StateMachine\\Resources\\Toolbox.png")]
    public class StateToolbar : PlasticToolStrip
    {
        public event StateBarChangeEventHandler BeforeStateBarChange;
        public event StateBarChangeEventHandler AfterStateBarChange;

        /// <summary>
        /// Starts as "Initiated"; once XML is loaded, ValidateState replaces it with DefaultState
        /// unless a State with this name exists.
        /// </summary>
        protected string _strCurrentState="Initiated";
        protected string _strDefaultState="";
        protected bool _blnShowStateLabel;
        protected XmlDocument _xmlDoc;

        private System.ComponentModel.IContainer components = null;
        protected ToolStripLabel lblCurrent;
        protected ContextMenuStrip mnuAdminState;
        


        protected XmlElement nodeRoot;
        protected XmlElement nodeState;
        

        public StateToolbar()
            : base()
        {
            InitializeComponent();
        }

        public StateToolbar(System.ComponentModel.IContainer container)
            : base()
        {
            container.Add(this);
            InitializeComponent();
        }



        protected void InitializeComponent()
        {
      
           
            this.components = new System.ComponentModel.Container();

            this.mnuAdminState = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // mnuAdminState
            // 
            this.mnuAdminState.Name = "mnuAdminState";
            this.mnuAdminState.Size = new System.Drawing.Size(61, 4);
            // 
            // StateBar
            // 
            base.BackColor = Color.WhiteSmoke;
            this.ContextMenuStrip = this.mnuAdminState;
            this.Name = "StateBar";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StateBar_MouseUp);
            this.ResumeLayout(false);

        }

        #region Events


        protected void DoAfterStateChange(StateBarChangeEventArgs args)
        {
            if (AfterStateBarChange != null)
                AfterStateBarChange.Invoke(this, args);
        }
        #endregion

        #region methods
        private void InitXML()
        {
            if (_xmlDoc == null)
                return;
            nodeRoot = (XmlElement)_xmlDoc.SelectSingleNode("StateMachine");
            if (nodeRoot != null)
            {
                _strDefaultState = nodeRoot.GetAttribute("DefaultState");
            }
            else
            {
                _strDefaultState = "";
            }
            BuildToolbar();

        }

        /// <summary>
        /// Requires nodeRoot to be set; a null Name matches an empty Name attribute.
        /// </summary>
        private XmlElement FindStateNode(string Name)
        {
            foreach (XmlElement node in nodeRoot.SelectNodes("State"))
            {
                if (node.HasAttribute("Name") && node.GetAttribute("Name") == (Name ?? ""))
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Example: a current state "Closed" with no such State and DefaultState "Open" becomes
        /// "Open"; if the default is also absent, nodeState ends null and no transition buttons
        /// appear. Without a root, it returns and leaves nodeState as it was.
        /// </summary>
        private void ValidateState()
        {
            bool b = true;
            if (_strCurrentState.Length == 0) { b = false; }
            if (nodeRoot == null)
            {
                return;
            }
            if (FindStateNode(_strCurrentState) == null) { b = false; }
            if (b == false) { _strCurrentState = _strDefaultState; }
            nodeState = FindStateNode(_strCurrentState);

         
            
        }

        /// <summary>
        /// Removes every item but disposes only the ones it created: the label, the separator
        /// tagged with this toolbar, and the buttons tagged with a Transition element. Other items
        /// are removed without disposal, and the old bold font is disposed unless it is the
        /// toolbar's own font.
        /// </summary>
        private void BuildToolbar()
        {
            ToolStripItem[] oldItems = new ToolStripItem[this.Items.Count];
            this.Items.CopyTo(oldItems, 0);
            Font oldFont = (lblCurrent != null) ? lblCurrent.Font : null;
            this.Items.Clear();
            foreach (ToolStripItem oldItem in oldItems)
                if (oldItem == lblCurrent || oldItem.Tag == this || oldItem.Tag is XmlElement)
                    oldItem.Dispose();
            if (oldFont != null && oldFont != this.Font)
                oldFont.Dispose();

            // Add State Label
            lblCurrent = new ToolStripLabel(_strCurrentState,Resources.StateGroup);
            lblCurrent.Font = new Font(this.Font, FontStyle.Bold);
            this.Items.Add(lblCurrent);
            
            // Did we load the xml yet?
          
            if (_xmlDoc == null)return;
         
            //Add Seperator
             ToolStripLabel s = new ToolStripLabel(Resources.StateSeperator);
            // The tag marks the separator as created here, so the next BuildToolbar disposes it.
            s.Tag = this;
            this.Items.Add(s);

            //Add transitions
            AddTransactionsToStateBar("-1");
            // With the call above, this orders the buttons by their Type attribute: -1 first with
            // the demote image, then 0 with the neutral one, then 1 with the promote image.
            AddTransactionsToStateBar("0");
            AddTransactionsToStateBar("1");

          
           
        }

        private void AddTransactionsToStateBar(string TransitionType)
        {
            if (nodeState == null) return;
            try
            {
                // Selects only the current state's Transition elements of the given Type; any
                // exception is swallowed, keeping the buttons already added.
                foreach (XmlElement node in nodeState.SelectNodes("Transition[@Type='" + TransitionType + "']"))
                {
                    ToolStripButton b = new ToolStripButton(node.GetAttribute("Verb"), Resources.TransNeutral, new EventHandler(this.Transition_Click));
                    if (TransitionType=="-1")
                    {
                       b.Image= Resources.TransDemote;
                    }
                    else if (TransitionType == "1")
                    {
                        b.Image = Resources.TransPromote;
                    }
                    // Transition_Click reads the Transition element back from this tag.
                    b.Tag = node;
                    this.Items.Add(b);
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Side effect: nodeState is set to the looked-up node, or to null. BuildToolbar draws
        /// buttons from whatever nodeState holds, so ValidateState must run before the next build.
        /// </summary>
        public StateItem GetStateItem(string Name)
        {
            if (nodeRoot == null) { return null; }
            nodeState = FindStateNode(Name);
            if (nodeState == null) { return null; }
            StateItem item = new StateItem();
            item.XMLLoad(nodeState);
            return item;
        }
        #endregion

        #region Events

        private void Transition_Click(object sender, EventArgs e)
        {
            
            ToolStripButton b = (ToolStripButton)sender;

            StateTransition t = new StateTransition((XmlElement)b.Tag);

            StateBarChangeEventArgs args = new StateBarChangeEventArgs();
            args.CurrentState = this.CurrentState;
            // This call moves nodeState to the target state; the CurrentState setter below
            // recomputes it.
            args.NewState = GetStateItem(t.ToState);
            args.Verb = t.Verb;
            args.TransitionType = t.TransitionType.ToString();

            if (BeforeStateBarChange != null)
                BeforeStateBarChange.Invoke(this, args);

            // A Before handler that sets Cancel keeps the current state and the existing buttons.
            if (args.Cancel) { return; }

            this.CurrentState = t.ToState;

            if (AfterStateBarChange != null)
                AfterStateBarChange.Invoke(this, args);
   
        }
  

        private void StateBar_MouseUp(object sender, MouseEventArgs e)
        {
            // The admin menu appears only when it has items.
            if (e.Button == MouseButtons.Right && mnuAdminState.Items.Count > 0)
            {
                mnuAdminState.Show(this.PointToScreen(e.Location));
            }
        }

    

        #endregion

        #region Properties

        public string XML
        {
            get
            {
                if (_xmlDoc == null) return "";
                return _xmlDoc.OuterXml;
            }
            set
            {
                _xmlDoc = new XmlDocument();
                // Null or empty input leaves an empty document and returns before any rebuild;
                // malformed XML is ignored and processing continues.
                if (String.IsNullOrEmpty(value)) {  return; }
                try
                {
                    _xmlDoc.LoadXml(value);
                }
                catch
                {
                }
                
                // InitXML already builds once with the previous nodeState; the build after
                // ValidateState is the one that shows the new state's transitions.
                InitXML();
                ValidateState();
                BuildToolbar();
                this.Invalidate();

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
                // Empty names are ignored; ValidateState may replace the assigned name with
                // DefaultState, so reading the property back can return a different value.
                if (value.Length == 0) { return; }
                _strCurrentState = value;
                base.Text = _strCurrentState;
                ValidateState();
                BuildToolbar();
                this.Invalidate();
            }

        }

        public bool ShowStateLabel
        {
            get { return _blnShowStateLabel; }
            set { _blnShowStateLabel = value; }
        }

        public void Load(string FileName)
        {
            // Like the XML setter, this runs ValidateState before building the toolbar.
            _xmlDoc = new XmlDocument();
            // A missing or malformed file throws here, after _xmlDoc has already been replaced
            // with an empty document.
            _xmlDoc.Load(FileName);
            InitXML();
            ValidateState();
            BuildToolbar();
            this.Invalidate();
        }


        #endregion
    }



}
