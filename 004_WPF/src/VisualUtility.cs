using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPF
{
  #region Helper class - VisualUtility

  /// <summary>
  /// Helper methods for rendering visuals to bitmaps and for locating tree view items.
  /// </summary>
  public class VisualUtility
  {
    #region ConvertBitmapSourceToBitmap

    /// <summary>
    /// Converts image.BitmapSource to System.Drawing.Bitmap.
    /// </summary>
    /// <param name="src">BitmapSource src - <see cref="BitmapSource"/> System.Windows.Media.Imaging.BitmapSource</param>
    /// <returns>The bitmap object.</returns>
    public static System.Drawing.Bitmap ConvertBitmapSourceToBitmap(BitmapSource src)
    {
      // BMP is the intermediate format between the WPF and GDI+ bitmap types; the Bitmap is
      // decoded from the encoded stream.
      System.Drawing.Bitmap bitmap;
      using(MemoryStream outStream = new MemoryStream())
      {
        BitmapEncoder enc = new BmpBitmapEncoder();
        enc.Frames.Add(BitmapFrame.Create(src));
        enc.Save(outStream);
        using(System.Drawing.Bitmap decoded = new System.Drawing.Bitmap(outStream))
          bitmap = new System.Drawing.Bitmap(decoded);
      }
      return bitmap;
    }
    #endregion
    #region CreateBitmapSourceFromVisual

    /// <summary>
    /// Creastes a <see cref="BitmapSource"/> image from a visual to be used as image source.
    /// </summary>
    /// <param name="width">Width of the visual.</param>
    /// <param name="height">Height of the visual.</param>
    /// <param name="visualToRender">The visual used to create the image.</param>
    /// <param name="undoTransformation">True to undo any transformations rendering to the bitmap, false otherwise.</param>
    /// <returns>The <see cref="BitmapSource"/>.</returns>
    public static BitmapSource CreateBitmapSourceFromVisual(double width, double height, Visual visualToRender, bool undoTransformation)
    {
      if(visualToRender == null)
      {
        return (null);
      }

      // Fractional sizes round up so nothing is clipped: at 96 DPI a width of 100.2 gives a
      // 101-pixel bitmap. The bitmap uses the screen DPI rather than a fixed 96, and its pixel
      // size is scaled to that DPI.
      double dpiX = DeviceHelper.PixelsPerInch(Orientation.Horizontal);
      double dpiY = DeviceHelper.PixelsPerInch(Orientation.Vertical);
      RenderTargetBitmap renderTarget = new RenderTargetBitmap((int)Math.Ceiling(width * dpiX / 96.0),
                                                               (int)Math.Ceiling(height * dpiY / 96.0),
                                                               dpiX,
                                                               dpiY,
                                                               PixelFormats.Pbgra32);

      // Painting through a VisualBrush into a rectangle at the origin draws the content without
      // the transform and offset the visual has in its parent; rendering it directly keeps them.
      if(undoTransformation)
      {
        DrawingVisual dv = new DrawingVisual();

        using(DrawingContext dc = dv.RenderOpen())
        {
          VisualBrush brush = new VisualBrush(visualToRender);
          dc.DrawRectangle(brush, null, new Rect(new Point(), new Size(width, height)));
        }

        renderTarget.Render(dv);
      }
      else
      {
        renderTarget.Render(visualToRender);
      }

      return (renderTarget);
    }
    #endregion
    #region CreateBitmapFromVisual

    /// <summary>
    /// Creates a <see cref="BitmapSource"/> from a visual using its content bounds.
    /// </summary>
    /// <param name="visualToRender">Visual to create the image for.</param>
    /// <param name="undoTransformation">True to undo any transformations rendering to the bitmap, false otherwise.</param>
    /// <returns>The bitmap source for the visual.</returns>
    public static BitmapSource CreateBitmapFromVisual(Visual visualToRender, bool undoTransformation)
    {
      if(visualToRender == null)
      {
        return (null);
      }

      // The size comes from the visual's drawn content (or its children's, if it draws nothing
      // itself), not from its layout size.
      Rect bounds = VisualTreeHelper.GetContentBounds(visualToRender);
      if(bounds.IsEmpty)
        bounds = VisualTreeHelper.GetDescendantBounds(visualToRender);
      return (CreateBitmapSourceFromVisual(bounds.Width, bounds.Height, visualToRender, undoTransformation));
    }

    /// <summary>
    /// Creates a <see cref="BitmapSource"/> from a visual without undoing applied transformations.
    /// </summary>
    /// <param name="visualToRender">Visual to create the image for.</param>
    /// <returns>The bitmap source for the visual.</returns>
    public static BitmapSource CreateBitmapFromVisual(Visual visualToRender)
    {
      return (CreateBitmapFromVisual(visualToRender, false));
    }
    #endregion
    #region GetItemFromObject

    /// <summary>
    /// Retrive the TreeViewItem of the object
    /// </summary>
    /// <param name="treeView">TreeView</param>
    /// <param name="obj">object</param>
    /// <returns>TreeViewItem</returns>
    public static TreeViewItem GetItemFromObject(TreeView treeView, object obj)
    {
      // Any exception during the search or the walk up ends in a null result.
      try
      {
        DependencyObject container = GetContainerFormObject(treeView, obj);
        TreeViewItem item = container as TreeViewItem;
        // The found container may be an element inside an item's template, so the visual tree is
        // climbed to the enclosing TreeViewItem.
        while(item == null)
        {
          container = VisualTreeHelper.GetParent(container);
          item = container as TreeViewItem;
        }

        return item;
      }
      catch
      {
      }
      return null;
    }

    private static DependencyObject GetContainerFormObject(ItemsControl item, object obj)
    {
      DependencyObject container = null;

      // ContainerFromItem only finds generated containers, so items under collapsed or virtualized
      // nodes are not found. Nested levels are searched depth-first through each item's container.
      container = item.ItemContainerGenerator.ContainerFromItem(obj);
      if(container == null)
      {
        if(item.Items.Count > 0)
        {
          foreach(var i in item.Items)
          {
            container = item.ItemContainerGenerator.ContainerFromItem(i) as ItemsControl;
            container = container == null ? null : GetContainerFormObject(container as ItemsControl, obj);
            if(container != null)
              break;
          }
        }
      }

      return container;
    }
    #endregion
  }
  #endregion
}
