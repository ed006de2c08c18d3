using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;

namespace Utilities
{
	public static class Getter
	{
		/// <summary>
		/// Reads a property by name; a dotted path such as "Owner.Name" is followed step by step.
		/// Null when a step is null or has no such property.
		/// </summary>
		public static object GetPropertyOfObject(object obj, string member)
		{
			foreach (string name in member.Split('.'))
			{
				if (obj == null)
					return null;
				PropertyInfo property = obj.GetType().GetProperty(name);
				obj = property != null ? property.GetValue(obj, null) : null;
			}
			return obj;
		}
	}

	public static class NumberUtilities
	{
		/// <summary>
		/// Gives the value back when it fits the numeric type, else the type's maximum (isMax) or
		/// minimum. A null value gives the same limit. A type code that is not numeric gives the
		/// value back.
		/// </summary>
		public static object SetDefaultIfOutOfBounds(TypeCode type, bool isMax, object value)
		{
			object min, max;
			switch (type)
			{
				case TypeCode.SByte: min = sbyte.MinValue; max = sbyte.MaxValue; break;
				case TypeCode.Byte: min = byte.MinValue; max = byte.MaxValue; break;
				case TypeCode.Int16: min = short.MinValue; max = short.MaxValue; break;
				case TypeCode.UInt16: min = ushort.MinValue; max = ushort.MaxValue; break;
				case TypeCode.Int32: min = int.MinValue; max = int.MaxValue; break;
				case TypeCode.UInt32: min = uint.MinValue; max = uint.MaxValue; break;
				case TypeCode.Int64: min = long.MinValue; max = long.MaxValue; break;
				case TypeCode.UInt64: min = ulong.MinValue; max = ulong.MaxValue; break;
				case TypeCode.Single: min = float.MinValue; max = float.MaxValue; break;
				case TypeCode.Double: min = double.MinValue; max = double.MaxValue; break;
				case TypeCode.Decimal: min = decimal.MinValue; max = decimal.MaxValue; break;
				default: return value;
			}

			if (value == null)
				return isMax ? max : min;

			double number;
			try
			{
				number = Convert.ToDouble(value);
			}
			catch (FormatException)
			{
				return isMax ? max : min;
			}

			if (number > Convert.ToDouble(max))
				return max;
			if (number < Convert.ToDouble(min))
				return min;
			return value;
		}

		/// <summary>
		/// The size a control may take inside a dialog: the dialog's size less the margin, but no
		/// more than the control's own maximum when one is set. When the dialog gives no room, the
		/// current size is kept.
		/// </summary>
		public static double GetCorrectHeightOrWidth(double current, double currentMax, double dialogSize, double margin, bool isVertical)
		{
			double available = dialogSize - margin;
			if (double.IsNaN(available) || available <= 0)
				return current;
			if (!double.IsNaN(currentMax) && !double.IsInfinity(currentMax) && currentMax > 0)
				return Math.Min(available, currentMax);
			return available;
		}
	}

	public static class FileUtils
	{
		/// <summary>
		/// Appends the exception to error.log in the application's folder under the user's local
		/// application data. A log that can't be written is skipped.
		/// </summary>
		public static void LogError(Exception exception, string appName)
		{
			try
			{
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appName);
				Directory.CreateDirectory(folder);
				File.AppendAllText(Path.Combine(folder, "error.log"),
					string.Format("{0:s} {1}{2}", DateTime.Now, exception, Environment.NewLine));
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}
	}

	public static class Extensions
	{
		/// <summary>
		/// True when the window was opened with ShowDialog, the only case where DialogResult may
		/// be set.
		/// </summary>
		[Obsolete("Reads a private field of System.Windows.Window")]
		public static bool IsModal(this Window window)
		{
			FieldInfo field = typeof(Window).GetField("_showingAsDialog", BindingFlags.Instance | BindingFlags.NonPublic);
			return field != null && (bool)field.GetValue(window);
		}
	}

	public static class NetHelper
	{
		/// <summary>
		/// True when a network connection is up.
		/// </summary>
		public static bool IsConnectedToInternet()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>
		/// True when a network connection is up on an interface other than loopback that has a
		/// gateway to other networks.
		/// </summary>
		public static bool IsReallyConnectedToInternet
		{
			get
			{
				return IsConnectedToInternet() && NetworkInterface.GetAllNetworkInterfaces().Any(n =>
					n.OperationalStatus == OperationalStatus.Up &&
					n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
					n.GetIPProperties().GatewayAddresses.Count > 0);
			}
		}
	}

	public static class Crypto
	{
		/// <summary>
		/// The decoder of the stored passwords is not part of this code base: every call fails, and
		/// the callers' own handling leaves the password unset.
		/// </summary>
		public static string Decrypt(string cipher, string password)
		{
			throw new NotSupportedException("No decoder for encrypted settings is available.");
		}
	}
}
