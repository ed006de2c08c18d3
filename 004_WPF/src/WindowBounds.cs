using System;
using System.Windows.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Xml.Serialization;

namespace WPF
{
  #region Helper class WindowBoundsPersister: Inherited from SettingsPersister

  public class WindowBoundsPersister : SettingsPersister // Binds the user GUI to the settings stored in a file
  {
    public WindowState WindowState;
    public Rect RestoreBounds = Rect.Empty;

    /// <summary>
    /// Setup a win and keep track of its settings in a file-
    /// </summary>
    /// <param name="win">The windows whos settings to persist</param>
    /// <param name="windowID">Used to store settings and retrive settings for many instances.</param>
    public static void PersistMe(Window win, string windowID)
    {
      if(win == null)
        throw new ArgumentNullException("Must have a Window to persist");

      // Falls back to the window's Name as the settings key.
      if(string.IsNullOrEmpty(windowID))
        windowID = win.Name;

      WindowBoundsPersister persister = SettingsPersister.Load<WindowBoundsPersister>(windowID);
      persister.SetValues(win);
      // Bounds are written only when the window closes.
      win.Closing += persister.Window_Closing;
    }

    void SetValues(Window win)    //Adjusts the dimensions of a Window when a win is created
    {
      // A saved maximized or minimized state is restored without the stored bounds; Rect.Empty
      // means no bounds were saved.
      if(WindowState != WindowState.Normal) // Preferences saved by user.
      {
        win.WindowState = WindowState;
      }
      else if(RestoreBounds != Rect.Empty)
      {
        win.WindowState = WindowState.Normal;
        win.Left = RestoreBounds.Left;
        win.Top = RestoreBounds.Top;
        win.Width = RestoreBounds.Width;
        win.Height = RestoreBounds.Height;

        // Move the window back onto the virtual screen if the stored bounds lie outside of it,
        // for instance when the screen setup has changed since the bounds were saved.
        Rect workingSet = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
        // Example: a virtual screen 1920 wide and saved Left 1800 with Width 400 end at 2200, so
        // Left becomes 0. Moves come first; the size shrinks to the screen only if it still does
        // not fit.
        if(!workingSet.Contains(RestoreBounds))
        {
          if(win.Top + win.Height > workingSet.Bottom)
            win.Top = workingSet.Top;

          if(win.Top < workingSet.Top)
            win.Top = workingSet.Top;

          if(win.Left + win.Width > workingSet.Right)
            win.Left = workingSet.Left;

          if(win.Left < workingSet.Left)
            win.Left = workingSet.Left;

          if(win.Top + win.Height > workingSet.Bottom)
            win.Height = workingSet.Height;

          if(win.Left + win.Width > workingSet.Right)
            win.Width = workingSet.Width;
        }
      }
    }
    void Window_Closing(object sender, CancelEventArgs e) //Saves the window bounds when the window closes
    {
      if(sender is Window win)
      {
        // RestoreBounds holds the normal-state bounds even when the window closes maximized, so
        // the restored size is kept.
        RestoreBounds = win.RestoreBounds;
        WindowState = win.WindowState;
        Save();
      }
    }
  }
  #endregion
}
