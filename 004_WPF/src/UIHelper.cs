/*
 * Static helpers for WPF tree searches, tree-wide actions such as refreshing bindings, window
 * icons, image decoding, and file-type icons read from the Windows registry and Shell32. The tree
 * helpers share one pattern: recursive depth-first walks over VisualTreeHelper or
 * LogicalTreeHelper. They differ in whether they include the starting node, stop at the first
 * match or collect all matches. RefreshBindingsReccursive pairs
 * ApplyActionOnDependncyObjectsReccursive with RefreshBindings, and GetFileTypeIconAsBitmapFrame
 * chains FileNameToIcon into IconToBitmapFrames. DataGridEventHandlers gains a cell click handler
 * built on FindVisualParent.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Data;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WPF
{
  public class UIHelper
  {
    /// <summary>
    /// Wraps a raw window handle in the WinForms IWin32Window interface, so a WPF window's handle
    /// can be passed where WinForms APIs expect an owner window.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
      public WindowWrapper(IntPtr handle)
      {
        this.Handle = handle;
      }

      public IntPtr Handle { get; private set; }
     }

    [DllImport("Kernel32.dll")]
    private static extern int GetModuleHandle(string lpModuleName);

    [DllImport("Shell32.dll")]
    private static extern IntPtr ExtractIcon(int hInst, string FileName, int nIconIndex);

    [DllImport("User32.dll")]
    public extern static int DestroyIcon(IntPtr hIcon);

    /// <summary>
    /// Returns the nearest visual ancestor of type T, never the child itself, by recursing up one
    /// parent at a time. It returns null at the root, and also when GetParent throws, for example
    /// on an object that is not a Visual.
    /// </summary>
    public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
    {
      try
      {
        //get parent item
        DependencyObject parentObject = VisualTreeHelper.GetParent(child);
     
        //we've reached the end of the tree
        if (parentObject == null) return null;
     
        //check if the parent matches the type we're looking for
        T parent = parentObject as T;
        if (parent != null)
          return parent;
        else
          return TryFindParent<T>(parentObject);
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Same upward search over the logical tree instead of the visual one; there is no try/catch
    /// here, so exceptions from LogicalTreeHelper reach the caller.
    /// </summary>
    public static T TryFindLogicalParent<T>(DependencyObject child) where T : DependencyObject
    {
      //get parent item
      DependencyObject parentObject = LogicalTreeHelper.GetParent(child);

      if (parentObject == null) return null;

      //check if the parent matches the type we're looking for
      T parent = parentObject as T;
      if (parent != null)
        return parent;
      else
        return TryFindLogicalParent<T>(parentObject);
    }
    /// <summary>
    /// Search a controlss visual parent for a control of a specified type
    /// </summary>
    /// <typeparam name="T">Type to look for</typeparam>
    /// <param name="element">Control to check for its visual parent</param>
    /// <returns>Visual objet of type T if found else null</returns>
    public static T FindVisualParent<T>(UIElement element) where T : UIElement
    {
      // Unlike TryFindParent, the check starts with the element itself, so an element that is
      // already a T is returned. The walk also ends when a parent is not a UIElement, because the
      // cast yields null.
      UIElement parent = element;
      while (parent != null)
      {
        T correctlyTyped = parent as T;
        if (correctlyTyped != null)
        {
          return correctlyTyped;
        }

        parent = VisualTreeHelper.GetParent(parent) as UIElement;
      }

      return null;
    }

    /// <summary>
    /// Collects every node in the visual subtree that is a T and passes the predicate, including
    /// the starting object. The HashSet holds each match once.
    /// </summary>
    public static HashSet<T> TryFindChildren<T>(DependencyObject dependencyObject, Func<T, bool> predicate) where T : DependencyObject
    {
      var result = new HashSet<T>();
      TryFindChildren<T>(dependencyObject, predicate, result);
      return result;
    }

    private static void TryFindChildren<T>(DependencyObject dependencyObject, Func<T, bool> predicate, HashSet<T> result) where T : DependencyObject
    {
      if (result == null)
        result = new HashSet<T>();
      if (dependencyObject == null)
        return;
      if (dependencyObject is T && predicate((T)dependencyObject))
        result.Add((T)dependencyObject);
      // The child count is read again on every pass; each child is searched in full before the
      // next sibling.
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
      {
        TryFindChildren<T>(VisualTreeHelper.GetChild(dependencyObject, i), predicate, result);
      }
    }

    /// <summary>
    /// Depth-first search for the first descendant of type T, excluding the parent itself. A
    /// child's whole subtree is searched before its next sibling, and the result is default(T) when
    /// nothing matches.
    /// </summary>
    public static T GetVisualChild<T>(Visual parent) where T : Visual
    {
      T child = default(T);

      int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
      for (int i = 0; i < numVisuals; i++)
      {
        Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
        child = v as T;
        if (child == null)
        {
          child = GetVisualChild<T>(v);
        }
        if (child != null)
        {
          break;
        }
      }
      return child;
    }

    /// <summary>
    /// Returns the first node, in depth-first order starting with the object itself, that is a T
    /// and passes the predicate, or null if none does.
    /// </summary>
    public static T TryFindChild<T>(DependencyObject dependencyObject, Func<T, bool> predicate) where T : DependencyObject
    {
      if (dependencyObject == null)
        return null;
      if (dependencyObject is T && predicate((T)dependencyObject))
        return (T)dependencyObject;

      T child = null;
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
      {
        child = TryFindChild<T>(VisualTreeHelper.GetChild(dependencyObject, i), predicate);
        if (child != null && predicate(child))
        {
          return child;
        }
        
      }
      return null;
    }

    /// <summary>
    /// Visits the object and all of its visual descendants. The action runs on a node unless
    /// skipActionCondition says to skip it. stopCondition is tested only for nodes where the action
    /// did not run, and a true result prunes that node's whole subtree. Example: with both
    /// conditions set to "is a DataGrid", every DataGrid and everything inside it is left
    /// untouched.
    /// </summary>
    public static void ApplyActionOnDependncyObjectsReccursive(DependencyObject dependencyObject, Action<DependencyObject> action, Predicate<DependencyObject> skipActionCondition, Predicate<DependencyObject> stopCondition)
    {
      if (dependencyObject == null)
        return;

      if (action != null && (skipActionCondition == null || (skipActionCondition != null && !skipActionCondition(dependencyObject))))
      {
        action(dependencyObject);
      }
      else
      {
        if (stopCondition != null && stopCondition(dependencyObject))
        {
          return;
        }
      }

      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
      {
        ApplyActionOnDependncyObjectsReccursive(VisualTreeHelper.GetChild(dependencyObject, i), action, skipActionCondition, stopCondition);
      }
    }

    /// <summary>
    /// Uses reflection to find DependencyProperty fields on the object's type and its base types,
    /// such as TextProperty, and calls UpdateTarget on each one that is data-bound, so the target
    /// re-reads its source value. Properties not declared as public fields on that type hierarchy
    /// are not refreshed.
    /// </summary>
    public static void RefreshBindings(DependencyObject dependencyObject)
    {
      var fields = dependencyObject.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
      foreach (var field in fields)
      {
        if (field.FieldType == typeof(DependencyProperty))
        {
          var dp = (DependencyProperty)field.GetValue(null);
          if (BindingOperations.IsDataBound(dependencyObject, dp))
          {
            var expression = BindingOperations.GetBindingExpression(dependencyObject, dp);
            if (expression != null)
            {
              expression.UpdateTarget();
            }
          }
        }
      }
    }

    public static void RefreshBindingsReccursive(DependencyObject dependencyObject)
    {
      // Refreshes bindings on the object itself and on every visual descendant, since no skip or
      // stop condition is given.
      ApplyActionOnDependncyObjectsReccursive(dependencyObject, RefreshBindings, null, null); 
    }

    /// <summary>
    /// Returns the sender's DataContext when it is a T, otherwise default(T). FrameworkElement and
    /// FrameworkContentElement each declare DataContext separately, which is why there are two
    /// branches.
    /// </summary>
    public static T GetDataContextFromSenderOfType<T>(object sender)
    {
      T element = default(T);
      if(sender is FrameworkContentElement) {
        if((sender as FrameworkContentElement).DataContext is T) {
          element = (T)(sender as FrameworkContentElement).DataContext;
        } 
      } else if(sender is FrameworkElement) {
        if((sender as FrameworkElement).DataContext is T) {
          element = (T)(sender as FrameworkElement).DataContext;
        } 
      }
      return element;
    }

    /// <summary>
    /// Set Addcontrol + base list to display in combbo.
    /// </summary>
    public static CompositeCollection GetCompositeCollection<T, TItemType>(IEnumerable<T> collection, string emptyElementName) where TItemType : ListBoxItem, new()
    {
      // Builds an items source whose first entry is a placeholder item of type TItemType showing
      // emptyElementName. The CollectionContainer follows it and shows the collection's items
      // after the placeholder.
      CompositeCollection composite = new CompositeCollection();
      CollectionContainer collectionContainer = new CollectionContainer();
      collectionContainer.Collection = collection;
      composite.Add(new TItemType() { Content = emptyElementName }); //Add with no ref to soruce (fake member to dispaly "Legg Til <>"
      composite.Add(collectionContainer); //add connection member to display list
      return composite;
    }

    public static void SetStandardIcon(Window w)
    {
      // Decodes the application's embedded .ico resource and keeps only the 48-pixel, 32-bit
      // frame; if the file has no such frame, Icon is set to null.
      IconBitmapDecoder ibd = new IconBitmapDecoder(new Uri("pack://application:,,,/CYRIVEL;component/Images/ZenvoriaLogo.ico"), BitmapCreateOptions.None, BitmapCacheOption.Default);
      w.Icon = ibd.Frames.Where(f => (f.PixelWidth == 48 && f.Format.BitsPerPixel == 32)).FirstOrDefault();
    }

    public static void SetIcon(Window w, Uri iconUri, bool isIconFormat)
    {
      // With isIconFormat false, the URI is decoded as an icon and the 48-pixel, 32-bit frame is
      // chosen, or null if there is none; with true, BitmapFrame.Create loads it as a general
      // image.
      if(!isIconFormat) {
        //Denne muterer w.Icon ved skaleringen som skjer med 32p icon
        IconBitmapDecoder ibd = new IconBitmapDecoder(iconUri, BitmapCreateOptions.None, BitmapCacheOption.Default);
        w.Icon = ibd.Frames.Where(f => (f.PixelWidth == 48 && f.Format.BitsPerPixel == 32)).FirstOrDefault();
      } else {
        w.Icon = BitmapFrame.Create(iconUri, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None);
      }
    }
    ///Extracts a BitmapImage from a byte[] contaning the blob image data for the wpf binding API.
    public static BitmapImage ConvertBytesToImage(byte[] bytes)
    {
      return ConvertBytesToImage(bytes, null, null);
    }

    ///Extracts a BitmapImage from a byte[] contaning the blob image data for the wpf binding API.
    public static BitmapImage ConvertBytesToImage(byte[] bytes, int? pixelHeight, int? pixelWidth)
    {
      // Null or empty input returns null, and so does any decode failure, through the catch. If
      // only one decode size is given, WPF keeps the aspect ratio; for example, a 4000x3000 image
      // with pixelHeight 300 is decoded at 400x300.
      BitmapImage result = null;
      if (bytes != null && bytes.Length > 0)
      {
        result = new BitmapImage();
        try
          {
          using(MemoryStream buffer = new MemoryStream(bytes)) {
            result.BeginInit();
            if (pixelHeight != null)
              result.DecodePixelHeight = pixelHeight.Value;
            if (pixelWidth != null)
              result.DecodePixelWidth = pixelWidth.Value;
            // OnLoad reads the whole image during EndInit, so the MemoryStream can be disposed
            // when the using block ends. Freeze then lets the image be used from other threads.
            result.CacheOption = BitmapCacheOption.OnLoad;
            result.StreamSource = buffer;
            result.EndInit();
            result.Freeze(); //Mere eller mindre trygg.
          }
        } catch {
          return null;
        }
      }
      return result;
    }

    public static BitmapFrame GetFileTypeIconAsBitmapFrame(string fileName)
    {
      // Null when the name has no extension, because IconToBitmapFrames then returns an empty
      // array.
      return IconToBitmapFrames(FileNameToIcon(fileName)).FirstOrDefault();
    }
    /// <summary>
    /// Extraxt Icon from IconBitmapDecoder object and return as list
    /// </summary>
    public static IEnumerable<BitmapFrame> IconToBitmapFrames(System.Drawing.Icon icon)
    {
      // Saves the GDI+ icon in .ico format into memory and decodes that stream again with WPF,
      // giving one BitmapFrame per image size stored in the icon.
      if (icon != null) {
        var memoryStream = new MemoryStream();
        icon.Save(memoryStream);
        memoryStream.Position = 0;
        IconBitmapDecoder ibd = new IconBitmapDecoder(memoryStream, BitmapCreateOptions.None, BitmapCacheOption.Default);
        return ibd.Frames;
      }
      return new BitmapFrame[0];
    }

    /// <summary>
    /// Retrieve icons from System Directory.
    /// </summary>
    /// <param name="icNo">icon index.</param>
    /// <returns>Icon</returns>
    private static Icon GetSysIcon(int icNo)
    {
      // The meaning of icNo is set by Shell32.dll. The returned Icon is an owned copy; the
      // extracted native handle is released with DestroyIcon.
      IntPtr iconHandle = ExtractIcon(GetModuleHandle(String.Empty), "Shell32.dll", icNo);
      Icon icon = (Icon)Icon.FromHandle(iconHandle).Clone();
      DestroyIcon(iconHandle);
      return icon;
    }

    ///<summary>
    ///Gets the icon that is associated with the passed filename or directoryname
    ///</summary>
    ///<param name="fileName">The full filename or only extension (with dot) to extract the icon from.</param>
    public static Icon FileNameToIcon(string fileName)
    {
      Icon result = null;
      #region Get the file extention
      string extension;
      // A null name is treated as empty, so it returns null here instead of throwing.
      if (!Path.HasExtension(fileName ?? ""))
        return null;
      extension = Path.GetExtension(fileName);
      #endregion

      #region If the file is an executable use the default executable icon
      // The comparison is case-sensitive, so ".EXE" skips this branch and goes through the
      // registry lookup.
      if (extension == ".exe") {
        result = GetSysIcon(2);
        return result;
      }
      #endregion

      //Use the default icon (of the registry) if the file has no embedded icon
      //Use the default icon (shell32.dll) if the file has no default icon in the registry

      #region Open the registry, find the application (based on the fileext) icon
      Microsoft.Win32.RegistryKey regTemp = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);
      // Lookup chain: the extension key's default value names a class key, whose DefaultIcon
      // default value has the form "file,index". If any key or value along the way is missing, the
      // code falls through to the Shell32 default icon.
      if (regTemp != null) {
        //sample.to.display.icon:00BA0A21
        string appName = regTemp.GetValue("") as string;

        regTemp = appName == null ? null : Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(appName);
        if (regTemp != null) {
          regTemp = regTemp.OpenSubKey("DefaultIcon");
          if (regTemp != null) {
            string appIconString = regTemp.GetValue("") as string ?? "";

            //sample.to.display.icon,1
            string[] appIconData = appIconString.Split(',');

            int iconIndex = 0;
            // Example: "app.dll,3" splits into the file "app.dll" and index 3; with no comma,
            // index 0 is used. A non-numeric index makes Convert.ToInt32 throw a FormatException,
            // which reaches the caller.
            if (appIconData != null && appIconData.Length > 1) {
              iconIndex = Convert.ToInt32(appIconData[1]);
            }

            IntPtr ic = ExtractIcon(GetModuleHandle(String.Empty), appIconData[0], iconIndex);
            // ExtractIcon returns a zero handle when no icon is found. Only a non-zero handle is
            // cloned into a managed Icon and then released with DestroyIcon.
            if (ic != (new IntPtr()))
            {
              result = (Icon)Icon.FromHandle(ic).Clone();
              DestroyIcon(ic);
              return result;
            }
          }
        }
      }
      #endregion

      result = GetSysIcon(0);

      return result;
    }

    public static System.Windows.Forms.IWin32Window GetIWin32WindowFromVisual(System.Windows.Media.Visual visual)
    {
      // Null when the visual is not yet shown in an HWND-backed window, for example before its
      // window has been displayed.
      var source = PresentationSource.FromVisual(visual) as HwndSource;
      if (source == null)
      {
        return null;
      }

      return new WindowWrapper(source.Handle);
    }

  }


  public partial class DataGridEventHandlers : ResourceDictionary
  {
    /// <summary>
    /// Mouse handler for DataGrid cells that focuses the clicked cell and selects it, or its whole
    /// row when the grid's SelectionUnit is FullRow. Cells being edited are ignored, so clicks
    /// inside an editor do not change focus or selection.
    /// </summary>
    public void SelectDataGridCellAndRow(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      var cell = sender as DataGridCell;
      if (cell != null && !cell.IsEditing)
      {
        if (!cell.IsFocused) {
          cell.Focus();
        }

        DataGrid dataGrid = UIHelper.FindVisualParent<DataGrid>(cell);
        if (dataGrid != null) {
          // Both Cell and CellOrRowHeader units take this branch and select only the single cell.
          if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow) {
            if (!cell.IsSelected) {
              cell.IsSelected = true;
            }
          } else {
            DataGridRow row = UIHelper.FindVisualParent<DataGridRow>(cell);
            if (row != null && !row.IsSelected) {
              row.IsSelected = true;
            }
          }
        }
      }
    }
  }
}
