/*
 * Turns a WPF BitmapImage into a GDI bitmap handle by encoding it as BMP in memory, loading that
 * as a GDI+ Bitmap and calling GetHbitmap, which makes a new handle the caller owns.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace Zenvoria.Report
{
    public class Format
    {
        public static IntPtr ConvertBitmapImageToIntPtr(BitmapImage imageToConvert)
        {
            MemoryStream ms = new MemoryStream();

            BitmapEncoder enc = new BmpBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(imageToConvert));
            enc.Save(ms);

            Bitmap bmp = new Bitmap(ms);
            return bmp.GetHbitmap();
        }

    }
}
