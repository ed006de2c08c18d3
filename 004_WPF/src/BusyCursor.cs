/*
 * Shows a wait cursor for the lifetime of an instance, typically a using block: the constructor
 * saves the current override cursor and replaces it, and Dispose puts the saved one back.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace WPF
{
    public class BusyCursor : IDisposable
    {
        public Cursor OldCursor { get; set; }

        /// <summary>
        /// Shared by all instances and loaded at most once; DispatcherIndicator also reads it.
        /// </summary>
        static public Cursor CustomCursor { get; set; }
        

        public BusyCursor()
        {
            if (CustomCursor == null)
            {
                try
                {
                    // An IOException while loading is swallowed, leaving CustomCursor null so the
                    // standard Wait cursor is used.
                    System.Windows.Resources.StreamResourceInfo cursorResource =  Application.GetResourceStream(new Uri("pack://application:,,,/CYRIVEL;component/Images/WaitCursor.ani"));
                    if (cursorResource != null)
                    {
                        CustomCursor = new Cursor(cursorResource.Stream);
                    }
                }
                catch (System.IO.IOException)
                {
                }
            }

            // Saving the previous override lets nested instances restore correctly when disposed
            // in reverse order.
            OldCursor = Mouse.OverrideCursor;
            if (CustomCursor != null)
            {
                Mouse.OverrideCursor = CustomCursor;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Wait;
            }
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = OldCursor;
            OldCursor = null;
        }
    }
}
