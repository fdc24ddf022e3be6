/*
 * Extender component that gives each Control and ToolStripItem a ToolTip text and image, kept in a
 * hashtable that maps each registered component to a ToolTipInfo. The first set for a component
 * registers it and hooks its mouse events. Entering the component records it as the current target
 * and starts the initial-delay timer; that timer's tick fills one shared SuperTipContent inside a
 * Popup and shows it. Leaving the component, clicking it, or the show-delay tick hides the tip.
 * Components that implement IDynamicTipProvider supply their text on demand, and the ShowTip
 * overloads display the same popup for a given target or with arbitrary content at a point.
 */
namespace SYTAREX.UI.Popups;

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>SuperTooltip Component.</summary>
/// <remarks>Inspired by Outlook 2007 SuperTip.</remarks>
[ProvideProperty("ToolTip", typeof(System.ComponentModel.Component))]
[ProvideProperty("ToolTipImage", typeof(System.ComponentModel.Component))]
[ToolboxBitmap(@"P:\SYTAREX\Library\UI\Popups\SuperTip\Toolbox.png")]
public class SuperTooltip : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider, SYTAREX.UI.Services.ILocalize
{
    // fields
    private Hashtable _components;
    /// <summary>
    /// Wait after the pointer enters a target before the tip appears; the mouse-enter handler
    /// enables it, and it is disabled when it fires or when the tip is hidden.
    /// </summary>
    private System.Windows.Forms.Timer timerInitialDelay;
    /// <summary>
    /// Started when a tip is shown; its tick hides the tip, which limits how long the tip stays up.
    /// </summary>
    private System.Windows.Forms.Timer timerShowDelay;
    /// <summary>
    /// Target under the pointer. It is set on mouse enter or by ShowTip(Component), cleared by
    /// HideTooltip, and read by ShowTooltip when the initial delay elapses.
    /// </summary>
    private Component _ctlCurrent;
    /// <summary>
    /// One content control reused for every tip; each show overwrites its title, image and
    /// description.
    /// </summary>
    private SuperTipContent _tipContent;
    private Popup _tipPopup;
    private System.ComponentModel.IContainer components;
    #region " Constructor/Destructor "

    /// <summary>See <see cref="SuperTooltip">SuperTooltip</see> constructor.</summary>
    public SuperTooltip()
        : base()
    {
        //This call is required by the Component Designer.
        this.InitializeComponent();

        // default setup
        this.Initialize();
    }

    /// <summary>See <see cref="SuperTooltip">SuperTooltip</see> constructor.</summary>
    public SuperTooltip(System.ComponentModel.IContainer container) : base()
    {
        //Required for Windows.Forms Class Composition Designer support
        if (container != null)
        {
            // Initialize runs once below, after the component has joined the container.
            container.Add(this);
        }

        //This call is required by the Component Designer.
        this.InitializeComponent();

        // default setup
        this.Initialize();
    }

    /// <summary>Initializes a new instance of the <see cref="SuperTooltip">SuperTooltip</see> class.</summary>
    private void Initialize()
    {
        this._components = new Hashtable(); ;
        this._tipContent = new SuperTipContent();
        // The popup hosts the shared content control, with focus-on-open and auto-close switched
        // off; closing goes through HideTooltip.
        this._tipPopup = new Popup(_tipContent);
        this._tipPopup.FocusOnOpen = false;
        this._tipPopup.AutoClose = false;
    }

    /// <summary>See <see cref="Component">Component</see> Dispose.</summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        // The popup is hidden and released even when not disposing, so a finalized component
        // leaves no tip on screen; its windows are disposed only when disposing.
        if ((_tipPopup != null))
        {
            this._tipPopup.Hide();
            if (disposing)
            {
                this._tipPopup.Dispose();
                this._tipContent.Dispose();
            }
            this._tipPopup = null;
        }

        try
        {
            base.Dispose(disposing);
        }
        catch { }
    }

    #endregion

    #region " Tooltip methods "

    /// <summary>Gets the tool tip for a control.</summary>
    [EditorAttribute("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DefaultValue("")]
    public virtual string GetToolTip(Component control)
    {
        string toolTip = "";
        // A dynamic provider wins over any stored text, even when its text is empty.
        if (control != null && control is IDynamicTipProvider)
        {
            return (control as IDynamicTipProvider).DynamicTip();
        }

        // Stored text uses \r\n because ToolTipInfo normalizes it, so it is turned back into \n
        // here; unregistered components get an empty string. Example: stored "Save\r\nWrites the
        // file" is returned as "Save\nWrites the file".
        if (_components.Contains(control))
        {
            // Necessary for backward compatibility with VS 2003 .NET Windows Forms
            toolTip = ((ToolTipInfo)_components[control]).TipText.Replace("\r\n", "\n");
        }
        return toolTip;
    }

    /// <summary>Sets the tool tip for a control.</summary>
    [EditorAttribute(@"System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual void SetToolTip(Component control, string text)
    {
        // Use \n for string colletions like .ToolTip1.Tips.Add and use \r\n for multiline text boxes
        GetToolTipInfo(control).TipText = text.Replace("\r\n", "\n");
    }

    /// <summary>Remove's a control from the collection by the key.</summary>
    public virtual void RemoveTip(Component control)
    {
        // Only registered components are unhooked. The handlers removed match the ones
        // GetToolTipInfo added, including MouseDown, which is wired to the leave handler.
        if (_components.Contains(control))
        {
            if (control is System.Windows.Forms.Control)
            {
                (control as System.Windows.Forms.Control).MouseEnter -= new EventHandler(ControlMouseEnter);
                (control as System.Windows.Forms.Control).MouseLeave -= new EventHandler(ControlMouseLeave);
                (control as System.Windows.Forms.Control).MouseDown -= new System.Windows.Forms.MouseEventHandler(ControlMouseLeave);
            }
            else if (control is System.Windows.Forms.ToolStripItem)
            {
                (control as System.Windows.Forms.ToolStripItem).MouseEnter -= new EventHandler(ControlMouseEnter);
                (control as System.Windows.Forms.ToolStripItem).MouseLeave -= new EventHandler(ControlMouseLeave);
                (control as System.Windows.Forms.ToolStripItem).MouseDown -= new System.Windows.Forms.MouseEventHandler(ControlMouseLeave);
            }

            _components.Remove(control);
        }
    }

    /// <summary>Gets the raw tool tip image for a control.</summary>
    public virtual Bitmap GetToolTipImage(Component control)
    {
        Bitmap tipImage = null;

        // Unregistered components yield null.
        if (_components.Contains(control))
        {
            tipImage = ((ToolTipInfo)_components[control]).Image;
        }
        return tipImage;
    }

    /// <summary>Sets a tool tip Image for a control.</summary>
    public virtual void SetToolTipImage(Component control, Bitmap Image)
    {
        // A null image is ignored: it neither clears an existing image nor registers the
        // component.
        if (Image == null)
        {
            return;
        }

        GetToolTipInfo(control).Image = Image;
    }

    /// <summary>Gets the ToolTip information for a particular component.</summary>
    private ToolTipInfo GetToolTipInfo(Component control)
    {
        // Checked first because a Hashtable rejects null keys.
        if (control == null)
        {
            throw new ArgumentNullException("control");
        }

        ToolTipInfo tipInfo;
        // First use registers the component with an empty tip and hooks its mouse events; later
        // calls for a registered component return the existing entry without hooking again.
        if (!_components.ContainsKey(control))
        {
            tipInfo = new ToolTipInfo("");
            _components.Add(control, tipInfo);
            // MouseDown is routed to the leave handler, so pressing a button on the target hides
            // the tip. Components that are neither a Control nor a ToolStripItem get an entry but
            // no events.
            if (control is System.Windows.Forms.Control)
            {
                (control as System.Windows.Forms.Control).MouseEnter += new EventHandler(ControlMouseEnter);
                (control as System.Windows.Forms.Control).MouseLeave += new EventHandler(ControlMouseLeave);
                (control as System.Windows.Forms.Control).MouseDown += new System.Windows.Forms.MouseEventHandler(ControlMouseLeave);
            }
            else if (control is System.Windows.Forms.ToolStripItem)
            {
                (control as System.Windows.Forms.ToolStripItem).MouseEnter += new EventHandler(ControlMouseEnter);
                (control as System.Windows.Forms.ToolStripItem).MouseLeave += new EventHandler(ControlMouseLeave);
                (control as System.Windows.Forms.ToolStripItem).MouseDown += new System.Windows.Forms.MouseEventHandler(ControlMouseLeave);
            }
        }
        else
        {
            tipInfo = (ToolTipInfo)_components[control];
        }

        return tipInfo;
    }

    private void ControlMouseLeave(object sender, EventArgs e)
    {
        HideTooltip();
    }

    private void ControlMouseEnter(object sender, EventArgs e)
    {
        // Entering another target replaces the current one; the tip shows only once the initial
        // delay elapses.
        _ctlCurrent = (Component)sender;
        timerInitialDelay.Enabled = true;
    }

    /// <summary>
    /// Builds and displays the tip for _ctlCurrent; it is called from the initial-delay tick and
    /// from ShowTip(Component).
    /// </summary>
    private void ShowTooltip()
    {
        // Start timer
        timerShowDelay.Enabled = true;

        // The show timer is already running even if no tip is found below, so it still calls
        // HideTooltip later.
        ToolTipInfo tipInfo;
        // A non-empty dynamic tip is wrapped in a fresh ToolTipInfo, which splits it into title
        // and description. An empty one falls back to the stored entry, and the Hashtable indexer
        // returns null for an unregistered target.
        if (_ctlCurrent is IDynamicTipProvider && (_ctlCurrent as IDynamicTipProvider).DynamicTip().Length > 0)
        {
            tipInfo = new ToolTipInfo((_ctlCurrent as IDynamicTipProvider).DynamicTip());
        }
        else
        {
            tipInfo = (ToolTipInfo)_components[(System.ComponentModel.Component)_ctlCurrent];
        }

        // Exit Function if there is no tip or TipText is ""
        if (tipInfo == null || tipInfo.TipText.Length == 0)
        {
            return;
        }

        // Set the content
        _tipContent.Title = tipInfo.Title;
        _tipContent.Image = tipInfo.Image;
        _tipContent.Description = tipInfo.Description;
        // Each content setter above already auto-sized with no minimum width; this second pass
        // widens the tip to at least the target's width.
        if (_ctlCurrent is Control)
        {
            _tipContent.AutoSize((_ctlCurrent as Control).Width);
        }

        if (_ctlCurrent is ToolStripItem)
        {
            _tipContent.AutoSize((_ctlCurrent as ToolStripItem).Bounds.Width);
        }

        _tipPopup.ResizeContents();

        // Added because StatusBarPanel didn't accept ShowPopup
        if (_ctlCurrent is System.Windows.Forms.Control)
        {
            _tipPopup.Show((Control)_ctlCurrent);
        }

        if (_ctlCurrent is System.Windows.Forms.ToolStripItem)
        {
            var item = (_ctlCurrent as System.Windows.Forms.ToolStripItem);
            // Item bounds are relative to the owning strip, so the item's bottom-left corner is
            // converted to screen coordinates through the owner. Example: bounds with left 40 and
            // bottom 25, on an owner whose client origin is at screen (100, 200), give (140, 225).
            var p = item.Owner.PointToScreen(new Point(item.Bounds.Left, item.Bounds.Bottom));
            _tipPopup.Show(p.X, p.Y);
        }
    }

    /// <summary>
    /// Stops both timers and forgets the target before closing, so a pending initial-delay tick
    /// cannot show a tip after the pointer has left.
    /// </summary>
    public void HideTooltip()
    {
        this.timerInitialDelay.Enabled = false;
        this.timerShowDelay.Enabled = false;
        this._ctlCurrent = null;
        if (this._tipPopup != null)
        {
            // The popup is hidden only when visible, so repeated calls do nothing extra.
            if (this._tipPopup.Visible)
            {
                this._tipPopup.Hide();
                this._tipPopup.Close();
            }
        }
    }
    #endregion

    #region " IExtenderProvider Members "

    /// <summary>
    /// Tells the designer which objects get the ToolTip and ToolTipImage properties: controls and
    /// tool strip items only.
    /// </summary>
    public bool CanExtend(object extendee)
    {
        if (extendee is Control)
        {
            return true;
        }
        if (extendee is ToolStripItem)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region " Properties "

    /// <summary>Gets or sets the amount of time, in milliseconds, that transpires before SuperTip appears.</summary>
    /// <returns>The period of time, in milliseconds, that the pointer must remain stationary on a control before SuperTip appears. The default is 1000 milliseconds.</returns>
    public int InitialDelay
    {
        get
        {
            return this.timerInitialDelay.Interval;
        }
        set
        {
            this.timerInitialDelay.Interval = value;
        }
    }

    /// <summary>Gets or sets the length of time, in milliseconds, that SuperTip remains visible.</summary>
    /// <returns>The period of time that SuperTip remains visible. The default is 10000 milliseconds.</returns>
    public int ShowDelay
    {
        get
        {
            return this.timerShowDelay.Interval;
        }
        set
        {
            timerShowDelay.Interval = value;
        }
    }

    #endregion

    #region " Timer Events "
    private void timerInitialDelay_Tick(object sender, EventArgs e)
    {
        // Disabled first so the tick acts only once per hover.
        timerInitialDelay.Enabled = false;
        ShowTooltip();
    }

    private void timerShowDelay_Tick(object sender, EventArgs e)
    {
        timerShowDelay.Enabled = false;
        HideTooltip();
    }
    #endregion

    #region " Show and Hide Custom Tips "

    public void ShowTip(System.Drawing.Point Location, string Title, string Body, System.Drawing.Bitmap Image)
    {
        // -1 skips the width pass, leaving the size from the setters' own auto-sizing.
        this.ShowTip(Location, Title, Body, Image, -1);
    }

    public void ShowTip(System.Drawing.Point Location, string Title, string Body, System.Drawing.Bitmap Image, int Width)
    {
        // Custom tips neither set the current target nor start a timer; they stay up until
        // HideTooltip runs, for example when a registered control is left.
        _tipContent.Title = Title;
        _tipContent.Image = Image;
        _tipContent.Description = Body;
        // Only a positive width is applied as a minimum width.
        if (Width > 0)
        {
            _tipContent.AutoSize(Width);
        }

        _tipPopup.ResizeContents();

        _tipPopup.Show(Location);
    }
    #endregion

    #region " Localize "

    void SYTAREX.UI.Services.ILocalize.Localize(SYTAREX.UI.Services.sytarexLocalization Service)
    {
        // Every value is a ToolTipInfo added by GetToolTipInfo, and assigning the localized text
        // re-splits the title and description. Dynamic tips are not stored here, so this pass
        // leaves them unchanged.
        foreach (Object key in _components.Values)
        {
            ToolTipInfo tip = key as ToolTipInfo;
            tip.TipText = Service.GetLocalizedString(tip.TipText);
        }
    }
    #endregion

    #region " Utility Methods "
    public void RemoveControls(Control.ControlCollection controlsToRemove)
    {
        // Only the direct children in the collection are checked. Their mouse handlers stay
        // attached, so a later hover finds no entry and shows nothing unless the control provides
        // a dynamic tip.
        foreach (Control control in controlsToRemove)
        {
            if (this._components.ContainsKey(control))
            {
                this._components.Remove(control);
            }
        }
    }

    public void Clear()
    {
        // Drops every entry without unhooking events, with the same effect on later hovers as
        // RemoveControls.
        this._components.Clear();
    }

    public void ShowTip(Component item)
    {
        // Shows the tip at once, skipping the initial delay; the show-delay timer still hides it
        // later.
        this._ctlCurrent = item;
        this.ShowTooltip();
    }
    #endregion

    #region " Component Designer generated code "

    /// <summary>
    /// Creates both timers inside the designer container, so disposing the container disposes them.
    /// It also sets the delays to 1000 ms and 10000 ms and wires the Tick handlers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.timerInitialDelay = new System.Windows.Forms.Timer(this.components);
        this.timerShowDelay = new System.Windows.Forms.Timer(this.components);
        //
        //timerInitialDelay
        //
        this.timerInitialDelay.Interval = 1000;
        this.timerInitialDelay.Tick += new System.EventHandler(this.timerInitialDelay_Tick);
        //
        //timerShowDelay
        //
        this.timerShowDelay.Interval = 10000;
        this.timerShowDelay.Tick += new System.EventHandler(this.timerShowDelay_Tick);
    }
    #endregion

}
