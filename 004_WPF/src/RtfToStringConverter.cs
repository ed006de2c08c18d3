using System;
using System.Globalization;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows;

namespace WPF
{
	/// <summary>
	/// One-way converter that shows rich text as plain text. Input that does not start with "{\rtf"
	/// is passed through as its string form.
	/// </summary>
	public class RtfToStringConverter : OneWayValueConverter
	{
		/// <summary>
		/// Dispatcher of the UI element that this
		/// value converter is associated with.
		/// </summary>
		public Dispatcher Dispatcher { get; set; }

		/// <summary>
		/// Overriden method from base class. This is called
		/// when converting from the data model to the UI object
		/// </summary>
		public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value != null)
			{
				// Strip the rtf before putting into the UI
				string textString = "";

				// Text that looks like rich text but fails to parse is shown raw instead of
				// breaking the binding.
				try
				{
					textString = StripRTF(value.ToString());
				}
				catch (Exception)
				{
					textString = value.ToString();
				}
				return textString;
			}
			// A null source stays null rather than becoming an empty string.
			return null;
		}

		/// <summary>
		/// StripRTF
		/// </summary>
		/// <param name="rtfString">string</param>
		/// <returns>string</returns>
		public static string StripRTF(string rtfString)
		{
			// by default returnMe is the same as the input string
			string returnMe = rtfString;   

			string trimmedString = null;
			try
			{
				// check to see whether the string is richtext
				if (IsRichText(rtfString, out trimmedString))
				{
					// create a richtextbox to put the string in, and then read it back out as plaintext
					using (RichTextBox textBox = new RichTextBox())
					{
						textBox.Rtf = trimmedString;
						returnMe = textBox.Text;
					}
				}
			}
			catch
			{
				throw;
			}
			return returnMe;
		}  
    

		/// <summary>
		/// IsRichText
		/// </summary>
		/// <param name="testString">string</param>
		/// <param name="trimmedString">string</param>
		/// <returns>bool</returns>
		public static bool IsRichText(string testString, out string trimmedString)
		{
			if (testString != null)
			{
				trimmedString = testString.Trim();
				// Leading whitespace is ignored, so " {\rtf1..." counts as rich text. The trimmed
				// copy is what gets parsed.
				return trimmedString.StartsWith(@"{\rtf");   
			}
			else
			{
				trimmedString = null;
				return false;
			}
		}

	}
}
