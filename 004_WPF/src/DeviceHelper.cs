using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace WPF
{
  #region Helper class DeviceHelper

  internal class DeviceHelper
  {
    /// <summary>
    /// Returns the number of pixels per inch (either in the x or the y direction).
    /// For example, for a monitor with a 96 DPI resolution (the standard windows development resolution)
    /// { 1 inch = 96 pixels }.
    /// </summary>
    /// <param name="orientation">Value of System.Windows.Controls.Orientation</param>
    /// <returns>Pixels per inch value</returns>
    public static int PixelsPerInch(Orientation orientation)
    {
      Int32 param = (orientation == Orientation.Horizontal) ? 88 : 90; // LOGPIXELSX : LOGPIXELSY

      // The DISPLAY device context gives the system DPI, one value for all monitors. The using
      // block deletes the DC through DCSafeHandle.
      using(DCSafeHandle hDC = UnsafeNativeMethods.CreateDC("DISPLAY"))
      {
        //  Fall back to the standard resolution of 96 DPI when no device context could be created.
        return ((hDC.IsInvalid) ? 96 : UnsafeNativeMethods.GetDeviceCaps(hDC, param));
      }
    }
  }
  #endregion

  #region Helper classes used by PixelsPerInch
  /// <summary>
  /// Zero or -1 marks an invalid handle, which is what CreateDC returns on failure and what
  /// IsInvalid tests.
  /// </summary>
  internal sealed class DCSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// The interop marshaller creates this type through the private parameterless constructor; true
    /// makes the handle owned, so ReleaseHandle runs.
    /// </summary>
    private DCSafeHandle() : base(true)
    {

    }

    /// <summary>
    /// Runs at most once, on Dispose or finalization; DeleteDC carries a reliability contract
    /// because release runs in a constrained execution region.
    /// </summary>
    protected override bool ReleaseHandle()
    {
      return UnsafeNativeMethods.DeleteDC(handle);
    }
  }


  /// <summary>
  /// Skips the code-access security stack walk on each call into gdi32. DeleteDC and GetDeviceCaps
  /// use ExactSpelling as they have no A/W variants; CreateDC resolves to CreateDCW or CreateDCA
  /// through CharSet.Auto.
  /// </summary>
  [ SuppressUnmanagedCodeSecurity]
  internal static class UnsafeNativeMethods
  {
    /// <summary>
    /// The DeleteDC function deletes the specified device context (DC).
    /// 
    /// TRUE indicates success; FALSE indicates failure.
    /// </summary>
    [DllImport("gdi32.dll", EntryPoint = "DeleteDC", ExactSpelling = true, CharSet = CharSet.Auto)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern bool DeleteDC(IntPtr hDC);

    /// <summary>
    /// Wrapper for GetDeviceCaps.
    /// </summary>
    /// <param name="hDC">Handle to DC</param>
    /// <param name="nIndex">Index used to identify the parameter</param>
    /// <returns>Value of desired parameter</returns>
    [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = CharSet.Auto)]
    public static extern int GetDeviceCaps(DCSafeHandle hDC, int nIndex);

    /// <summary>
    /// Wrapper for CreateDC.
    /// </summary>
    /// <param name="lpszDriver">Driver name</param>
    /// <param name="lpszDeviceName">Device name</param>
    /// <param name="lpszOutput">Output</param>
    /// <param name="devMode">Device mode data</param>
    /// <returns>Handle to the created DC</returns>
    [DllImport("gdi32.dll", EntryPoint = "CreateDC", CharSet = CharSet.Auto)]
    public static extern DCSafeHandle IntCreateDC(
      string lpszDriver,
      string lpszDeviceName,
      string lpszOutput,
      IntPtr devMode);

    /// <summary>
    /// A convenience wrapper for IntCreateDC as implemeted as follows: { HSafeDC hDC = IntCreateDC(<DriverName>, null, null, IntPtr.Zero); }
    /// </summary>
    /// <param name="lpszDriver"></param>
    /// <returns></returns>
    public static DCSafeHandle CreateDC(string lpszDriver)
    {
      // A null device name with the DISPLAY driver yields a DC for the entire screen.
      return IntCreateDC(lpszDriver, null, null, IntPtr.Zero);
    }
  }
  #endregion
}
