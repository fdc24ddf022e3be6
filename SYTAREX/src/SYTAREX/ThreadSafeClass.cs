/*
 * Gives derived classes helpers that raise an event to each subscriber in turn. When a
 * subscriber's target is an ISynchronizeInvoke reporting InvokeRequired, the call is marshalled
 * through its blocking Invoke; otherwise the subscriber is called on the current thread.
 */
#region Using Directives

using System;
using System.ComponentModel;

#endregion

namespace SYTAREX
{
    /// <summary>
    /// Useful for raising events when they may or may not be asynch.
    /// </summary>
    public class ThreadSafeClass
    {
        /// <summary>
        /// A subscriber that throws is skipped silently, so later subscribers still run and the
        /// caller never sees the exception.
        /// </summary>
        protected void SafeRaiseEvent(EventHandler Event, EventArgs Args)
        {
            if (Event != null)
            {
                foreach (EventHandler d in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SyncInvoke = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (SyncInvoke != null && SyncInvoke.InvokeRequired)
                            SyncInvoke.Invoke(d, new object[] { this, Args });
                        else
                            d(this, Args);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Uses the same dispatch for SimpleEventHandler, passing this as the only argument.
        /// </summary>
        protected void SafeRaiseEvent(SimpleEventHandler Event)
        {
            if (Event != null)
            {
                foreach (SimpleEventHandler d in Event.GetInvocationList())
                {
                    ISynchronizeInvoke SyncInvoke = d.Target as ISynchronizeInvoke;
                    try
                    {
                        if (SyncInvoke != null && SyncInvoke.InvokeRequired)
                            SyncInvoke.Invoke(d, new object[] { this });
                        else
                            d(this);
                    }
                    catch
                    { }
                }
            }
        }
    }
}
