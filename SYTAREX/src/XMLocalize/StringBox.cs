/*
 * Wraps a multiline text box and a toolbar holding a locale label and translate button, raising
 * Changed on every text edit and DoTranslate on button clicks for the host.
 */
using System;
using System.Windows.Forms;

namespace XMLocalize
{
public partial class StringBox : UserControl
{
    public event EventHandler Changed;
    public event SimpleEventHandler DoTranslate;

    public StringBox()
    {
        InitializeComponent();
    }

    public bool ShowTranslateButton
    {
        get => cmdTranslate.Visible;
        set => cmdTranslate.Visible = value;
    }

    public string Locale
    {
        get => lblLocale.Text;
        set => lblLocale.Text = value;
    }

    public string LString
    {
        get { return txtString.Text; }
        set { txtString.Text = value; }
    }

    private void txtString_TextChanged(object sender, EventArgs e)
    {
        // Event args are null, and setting LString from code also raises Changed when the text
        // differs.
        Changed?.Invoke(this, null);
    }

    private void cmdTranslate_Click(object sender, EventArgs e)
    {
        DoTranslate?.Invoke(this);
    }
}
}
