/*
 * Global-namespace handler signatures: a parameterless one, a cancellable value check, a
 * form-close result, and one that takes only the sender.
 */
using System.ComponentModel;
using System.Windows.Forms;

public delegate void BasicEventHandler();

public delegate void CancelValueEventHandler(object Sender, CancelEventArgs e, object Value);

public delegate void CloseFormHandler(DialogResult Result);

public delegate void SimpleEventHandler(object Sender);
