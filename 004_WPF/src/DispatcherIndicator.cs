/*
 * Shows a busy cursor when On is called and clears it the next time the configured dispatcher goes
 * idle, so callers need not call Off themselves. On and Off run their work directly on the
 * dispatcher's thread, or marshal it there with Invoke when called from another thread. Nothing
 * happens until Dispatcher is assigned.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace WPF
{
    public class DispatcherIndicator
    {
        /// <summary>
        /// Must be assigned before On or Off do anything.
        /// </summary>
        static public Dispatcher Dispatcher {get; set;}

        static public void On()
        {
            if (Dispatcher == null) return;

            Action a = () =>
            {
                try
                {
                // An override already in place, such as one set by a BusyCursor, is left alone.
                if (Mouse.OverrideCursor == null)
                {
                    // If BusyCursor has not loaded its custom cursor this assigns null, leaving
                    // the normal cursor.
                    Mouse.OverrideCursor = BusyCursor.CustomCursor;
                }
                }
                catch { }
                
                // The next DispatcherInactive calls Off, which clears the cursor and removes this
                // handler again.
                Dispatcher.Hooks.DispatcherInactive += Hooks_DispatcherInactive;
            };

            if (Dispatcher.CheckAccess())
            {
                a();
            }
            else
            {
                Dispatcher.Invoke(a);
            }
        }

        static void Hooks_DispatcherInactive(object sender, EventArgs e)
        {
            if (Dispatcher == null) return;
            Off();
        }

        static public void Off()
        {
            if (Dispatcher == null) return;
            Action a = () =>
            {
                try
                {
                    Mouse.OverrideCursor = null;
                }
                catch { }
                Dispatcher.Hooks.DispatcherInactive -= Hooks_DispatcherInactive;
            };

            if (Dispatcher.CheckAccess())
            {
                a();
            }
            else
            {
                Dispatcher.Invoke(a);
            }
        }
    }
}
