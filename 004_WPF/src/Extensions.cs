/*
 * Bridges GDI+ images into WPF and applies an access-rights object across a logical tree of
 * controls. The Image overload of ToBitmapSource copies into a temporary Bitmap and hands it to
 * the Bitmap overload, which converts through a native HBITMAP that it always deletes. The
 * ApplyAccessOnChildren overloads narrow to one private recursive walk. That walk skips any
 * subtree whose root sets OverrideAccessControlProperty and ties text boxes, combo boxes, check
 * boxes, radio buttons and date pickers to CanUpdate. It also hands the ICRUD to nested
 * IAccessRightControl children and descends into everything that is not one of the first four
 * editors.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Security.Cryptography;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace WPF
{
    public static class Extensions
    {
        #region "ToBitmpaSource"
        /// <summary>
        /// Extension method to transform a bitmap into a source
        /// </summary>
        /// <param name="source">Bitmap</param> 
        /// <returns>Bitmap source</returns>
        public static BitmapSource ToBitmapSource(this System.Drawing.Image source)
        {
            // Copying into a Bitmap lets the Bitmap overload call GetHbitmap; the copy is disposed
            // right after, while the caller's Image is left untouched and stays the caller's to
            // dispose.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(source);
            BitmapSource bitmapSource = bitmap.ToBitmapSource();
            bitmap.Dispose();
            bitmap = null;
            return bitmapSource;
        }

        /// <summary>
        /// Extension method to transform a bitmap into a source
        /// </summary>
        /// <param name="source">Bitmap</param> 
        /// <returns>Bitmap source</returns>
        public static BitmapSource ToBitmapSource(this System.Drawing.Bitmap source)
        {
            BitmapSource bitmapSource = null;

            // GetHbitmap allocates a GDI object that the managed Bitmap does not own, so the
            // finally block must delete it whether or not the conversion succeeds.
            var ptr = source.GetHbitmap(); //obtain the Hbitmap

            try
            {
                // No palette and an empty rectangle take the whole bitmap, with default sizing
                // options.
                bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                 ptr,
                 IntPtr.Zero,
                 Int32Rect.Empty,
                 System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Win32Exception)
            {
                // A Win32Exception yields null instead of throwing; any other exception still
                // propagates after the handle is freed.
                bitmapSource = null;
            }
            finally
            {
                NativeMethods.DeleteObject(ptr); //release the HBitmap
            }


            return bitmapSource;
        }
        #endregion

        /// <summary>
        /// Restores the window's stored position and size, and stores them when it closes.
        /// </summary>
        public static void PersistMe(this Window win, string windowID)
        {
            WindowBoundsPersister.PersistMe(win, windowID);
        }

        public static void ApplyAccessOnChildren(this IAccessRightControl source)
        {
            if (source is DependencyObject && source.Access != null)
                (source as DependencyObject).ApplyAccessOnChildren(source.Access);
        }

        public static void ApplyAccessOnChildren(this DependencyObject source, DependencyObject target, Utilities.ICRUD access)
        {
            if (access == null || target == null)
                return;

            ApplyAccessOnChildren(target, access);
        }

        public static void ApplyAccessOnChildren(this DependencyObject source, Utilities.ICRUD access)
        {
            if (access != null)
            {
                ApplyAccessOnChildren(source, access, 0);
            }
        }

        private static void ApplyAccessOnChildren(this DependencyObject visual, Utilities.ICRUD access, int indent)
        {
            // LogicalTreeHelper yields logical children only, so parts created by control
            // templates are not reached.
            var children = LogicalTreeHelper.GetChildren(visual);

            if (children == null)
                return;

            // An overriding node shields its whole subtree; for children this repeats the check
            // made before recursing, but it is what stops the walk when the starting node itself
            // overrides.
            if ((bool)visual.GetValue(AttachedProperties.OverrideAccessControlProperty))
                return;

            foreach (var child in children)
            {



                if (child is DependencyObject)
                {
                    var target = (DependencyObject)child;

                    //Evaluate only if children is not overriding access control
                    if ((bool)target.GetValue(AttachedProperties.OverrideAccessControlProperty) == false)
                    {
                        // A DatePicker is disabled here and, since it is not one of the editor
                        // types below, is still descended into by the else branch.
                        if (target is DatePicker)
                        {
                            (target as DatePicker).IsEnabled = access.CanUpdate;
                        }

                        //Child working base on object base
                        if (target is IAccessRightControl)
                        {

                            var accessControl = target as IAccessRightControl;

                            // The nested access-aware control receives the same ICRUD; unless it
                            // is one of the editor types below, the else branch also walks its
                            // children.
                            accessControl.Access = access;
                        }

                        //Child working on control base
                        if (target is TextBoxBase)
                        {
                            var control = (TextBoxBase)target;
                            control.IsReadOnly = !access.CanUpdate;

                        }
                        else if (target is ComboBox)
                        {
                            var control = (ComboBox)target;
                            control.IsEnabled = access.CanUpdate;


                        }
                        else if (target is CheckBox)
                        {
                            var control = (CheckBox)target;
                            control.IsEnabled = access.CanUpdate;


                        }
                        else if (target is RadioButton)
                        {
                            var control = (RadioButton)target;
                            control.IsEnabled = access.CanUpdate;

                        }
                        else
                        {
                            // Only text boxes, combo boxes, check boxes and radio buttons stop the
                            // descent; panels, content controls and any other DependencyObject are
                            // walked in turn.
                            ApplyAccessOnChildren((DependencyObject)child, access, indent + 2);
                        }
                    }
                }

            }
        }
    }
}
