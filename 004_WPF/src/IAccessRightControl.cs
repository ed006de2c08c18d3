using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace WPF
{
	/// <summary>
	/// A control whose children get their access rights from Access (see
	/// Extensions.ApplyAccessOnChildren).
	/// </summary>
	public interface IAccessRightControl
	{
		Utilities.ICRUD Access { get; set; }
	}

	public static class AttachedProperties
	{
		/// <summary>
		/// An element marked true keeps its own state: it and its subtree are skipped when access
		/// rights are applied.
		/// </summary>
		public static readonly DependencyProperty OverrideAccessControlProperty = DependencyProperty.RegisterAttached(
			"OverrideAccessControl", typeof(bool), typeof(AttachedProperties), new PropertyMetadata(false));

		public static bool GetOverrideAccessControl(DependencyObject element)
		{
			return (bool)element.GetValue(OverrideAccessControlProperty);
		}

		public static void SetOverrideAccessControl(DependencyObject element, bool value)
		{
			element.SetValue(OverrideAccessControlProperty, value);
		}
	}

	internal static class NativeMethods
	{
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool DeleteObject(IntPtr hObject);
	}
}
