/*
 * Hosts a rich text editor with a formatting toolbar that shows while the editor has focus.
 * Changes to the selection or the text call UpdateButtons, which sets the bold, italic, underline
 * and bullet toggles and the size and family combos from the current selection. The combos' change
 * handlers call ApplyFont, which writes the toolbar state back to the selection, or to the
 * document defaults when the document is empty. The _changeFromCode flag keeps these two paths
 * from feeding each other. Other buttons insert an image, save RtfText to a file and load a file
 * into RtfText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Utilities;

namespace WPF
{
    /// <summary>
    /// Interaction logic for RtfTextBoxWithToolbar.xaml
    /// </summary>
    public partial class RtfTextBoxWithToolbar : UserControl
    {
        /// <summary>
        /// The editor's content as RTF, bound to the editor both ways; the save button writes it
        /// and the load button sets it.
        /// </summary>
        public static readonly DependencyProperty RtfTextProperty = DependencyProperty.Register("RtfText", typeof(string), typeof(RtfTextBoxWithToolbar), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// True only while UpdateButtons sets the toolbar from the selection. Setting the combos'
        /// SelectedIndex or SelectedItem fires their SelectionChanged handlers, and ApplyFont
        /// returns at once while this flag is set. Without it, moving the caret would rewrite the
        /// selection's formatting with the toolbar's values.
        /// </summary>
        private bool _changeFromCode;
        /// <summary>
        /// Starts as null, and the constructor fills it. UpdateButtons uses an index into this list
        /// as an index into _fontSize, so the two must keep the same order.
        /// </summary>
        public static readonly DependencyProperty FontSizesProperty = DependencyProperty.Register("FontSizes", typeof(List<double>), typeof(RtfTextBoxWithToolbar), new UIPropertyMetadata(null));

        // Using a DependencyProperty as the backing store for ShowToolbar. 
        public static readonly DependencyProperty ShowToolbarProperty = DependencyProperty.Register("ShowToolbar", typeof(bool), typeof(RtfTextBoxWithToolbar), new UIPropertyMetadata(true));

        /// <summary>
        /// Read by the GotFocus handler: when true, focusing the editor does not show the toolbar.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(RtfTextBoxWithToolbar), new UIPropertyMetadata(false));

        /// <summary>
        /// Plain-text view of the whole document, through a TextRange from its start to its end.
        /// Reading drops all formatting, and setting replaces the whole content with unformatted
        /// text. Assigning null is ignored and leaves the content as it was.
        /// </summary>
        public string Text
        {
            get
            {
                TextRange textRange = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);
                return textRange.Text;
            }
            set
            {
                if (value != null)
                {
                    TextRange textRange = new TextRange(_richTextBox.Document.ContentStart,
                                                        _richTextBox.Document.ContentEnd);
                    textRange.Text = value;
                }
            }
        }

        public string RtfText
        {
            get
            {
                return (string)GetValue(RtfTextProperty);
            }
            set
            {
                SetValue(RtfTextProperty, value);
            }
        }
        /// <summary>
        /// List of font sizes the user can use
        /// </summary>
        public List<double> FontSizes
        {
            get
            {
                return (List<double>)GetValue(FontSizesProperty);
            }
            set
            {
                SetValue(FontSizesProperty, value);
            }
        }

        /// <summary>
        /// True if buttons should be shown for user input
        /// </summary>
        public bool ShowToolbar
        {
            get
            {
                return (bool)GetValue(ShowToolbarProperty);
            }
            set
            {
                SetValue(ShowToolbarProperty, value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }


        public RtfTextBoxWithToolbar()
        {
            InitializeComponent();

            // Must run before UpdateButtons, which calls FontSizes.Contains and would fail on the
            // null default.
            InitFontSizes();
            UpdateButtons();
        }

        /// <summary>
        /// Prepares user with some font sizes to use
        /// </summary>
        private void InitFontSizes()
        {
            // Replaces any existing list with 14 sizes: steps of 1 from 6 to 12, then larger steps
            // up to 48.
            FontSizes = new List<double>();

            FontSizes.Add(6);
            FontSizes.Add(7);
            FontSizes.Add(8);
            FontSizes.Add(9);
            FontSizes.Add(10);
            FontSizes.Add(11);
            FontSizes.Add(12);
            FontSizes.Add(14);
            FontSizes.Add(16);
            FontSizes.Add(18);
            FontSizes.Add(20);
            FontSizes.Add(24);
            FontSizes.Add(32);
            FontSizes.Add(48);
        }

        /// <summary>
        /// isEnabled holds the editor's IsReadOnly, and only _bold's enabled state is compared with
        /// it. When they are equal, all four buttons are set to the opposite value. For example, a
        /// read-only editor with _bold enabled disables bold, bullets, italic and underline.
        /// </summary>
        private void RichTextBoxWithToolbar_MouseEnter(object sender, MouseEventArgs e)
        {
            bool isEnabled = _richTextBox.IsReadOnly;

            if (isEnabled == _bold.IsEnabled)
            {
                _bold.IsEnabled = !isEnabled;
                _bullets.IsEnabled = !isEnabled;
                _italic.IsEnabled = !isEnabled;
                _underline.IsEnabled = !isEnabled;
            }
        }

        /// <summary>
        /// Set correct formating when selecting text
        /// </summary>
        private void OnFontWeightPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateBoldButton();
        }

        private void OnFontStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateItalicButton();
        }

        /// <summary>
        /// The toolbar border appears on focus only when ShowToolbar is true, the control is not
        /// read-only and the control is enabled.
        /// </summary>
        private void _richTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (ShowToolbar && !IsReadOnly && IsEnabled)
            {
                _buttonBorder.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hides the toolbar on leaving the editor. When ShowToolbar is false, the visibility is
        /// left as it is.
        /// </summary>
        private void _richTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ShowToolbar)
            {
                _buttonBorder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Selection changed update buttons
        /// </summary>
        private void _richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UpdateButtons();
        }

        private void _richTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Modifiers must equal Control exactly, so Ctrl+Shift+U does not match. Ctrl+U toggles
        /// underline, refreshes its button and is marked Handled so the key goes no further.
        /// Ctrl+F1 opens the font dialog and leaves the key unhandled.
        /// </summary>
        private void _richTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.U && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                EditingCommands.ToggleUnderline.Execute(null, _richTextBox);
                UpdateUnderlineButton();
                e.Handled = true;
            }
            else if (e.Key == Key.F1 && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                ShowFontDialog();
            }
        }

        private void ShowFontDialog()
        {
            System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog();

            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
        }

        /// <summary>
        /// Brings every toolbar control in line with the current selection. _changeFromCode stays
        /// set for the whole run, so the combo assignments do not trigger ApplyFont.
        /// </summary>
        private void UpdateButtons()
        {
            _changeFromCode = true;
            UpdateBoldButton();
            UpdateItalicButton();
            UpdateUnderlineButton();
            UpdateBulletButton();

            // Set font
            TextSelection selection = _richTextBox.Selection;

            double fontSize;
            // When the selection mixes sizes, this returns DependencyProperty.UnsetValue, whose
            // string does not parse. fontSize then stays 0 and the combo keeps its earlier choice.
            // A uniform 14 selects index 7. A size not in the list, such as 13, also leaves the
            // combo unchanged.
            object obj = selection.GetPropertyValue(Control.FontSizeProperty);
            double.TryParse(obj.ToString(), out fontSize);
            if (FontSizes.Contains(fontSize))
            {
                _fontSize.SelectedIndex = FontSizes.IndexOf(fontSize);
            }

            // Mixed families return UnsetValue rather than a FontFamily, so the family combo moves
            // only when the selection has a single family.
            object objectFont = selection.GetPropertyValue(Control.FontFamilyProperty);
            if (objectFont is FontFamily)
            {
                FontFamily fontFamily = objectFont as FontFamily;
                _fontComboFast.SelectedItem = fontFamily;
            }

            _changeFromCode = false;
        }

        /// <summary>
        /// Mixed weights return UnsetValue and leave the button as it was. Otherwise the button is
        /// checked only for exactly Bold, so SemiBold shows as unchecked.
        /// </summary>
        private void UpdateBoldButton()
        {
            if (!_richTextBox.Selection.GetPropertyValue(BindableRichTextBox.FontWeightProperty).Equals(DependencyProperty.UnsetValue))
            {
                _bold.IsChecked = ((FontWeight)_richTextBox.Selection.GetPropertyValue(BindableRichTextBox.FontWeightProperty) == FontWeights.Bold);
            }
        }

        /// <summary>
        /// Same rule as bold: mixed styles leave the button alone, and only Italic checks it, so
        /// Oblique does not.
        /// </summary>
        private void UpdateItalicButton()
        {
            if (!_richTextBox.Selection.GetPropertyValue(BindableRichTextBox.FontStyleProperty).Equals(DependencyProperty.UnsetValue))
            {
                _italic.IsChecked = ((FontStyle)_richTextBox.Selection.GetPropertyValue(BindableRichTextBox.FontStyleProperty) == FontStyles.Italic);
            }
        }

        /// <summary>
        /// Only the first decoration is examined, so a collection that starts with a strikethrough
        /// shows unchecked even if it also holds an underline. A result that is not a collection,
        /// such as UnsetValue for mixed decorations, unchecks the button.
        /// </summary>
        private void UpdateUnderlineButton()
        {
            object obj = _richTextBox.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
            if (obj != null && obj is TextDecorationCollection)
            {
                TextDecorationCollection textDecorationCollection = (TextDecorationCollection)obj;
                _underline.IsChecked = (textDecorationCollection.Count > 0 && (textDecorationCollection[0].Location == TextDecorationLocation.Underline));
            }
            else
            {
                _underline.IsChecked = false;
            }
        }

        /// <summary>
        /// Climbs the parents from the element that holds the selection start, and any ListItem
        /// ancestor checks the bullet button. The climb stops once a parent is not a TextElement,
        /// such as the FlowDocument, and the button is then unchecked.
        /// </summary>
        private void UpdateBulletButton()
        {
            TextElement textPointer = _richTextBox.Selection.Start.Parent as TextElement;

            while (textPointer != null)
            {
                if (textPointer is ListItem)
                {
                    _bullets.IsChecked = true;
                    return;
                }
                else
                {
                    textPointer = textPointer.Parent as TextElement;
                }
            }
            _bullets.IsChecked = false;
        }

        /// <summary>
        /// Puts keyboard focus back in the editor after a toolbar button is clicked.
        /// </summary>
        private void Button_Clicked(object sender, RoutedEventArgs e)
        {
            _richTextBox.Focus();
        }

		private void _fontComboFast_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ApplyFont();
		}

		/// <summary>
		/// Returns at once while UpdateButtons is syncing. If the document is empty or holds only
		/// whitespace, it sets family, size, weight and style on the document itself so new text
		/// takes them; underline is not set there. Otherwise it applies all five settings to the
		/// selection together. Changing only the size therefore also rewrites family, weight, style
		/// and decorations, and a selection with mixed sizes becomes uniform.
		/// </summary>
		private void ApplyFont()
		{
			if (_changeFromCode)
				return;

			TextSelection textSelection = _richTextBox.Selection;

			TextRange range = new TextRange(_richTextBox.Document.ContentStart, _richTextBox.Document.ContentEnd);

			if (range.Text.Trim().Length == 0)
			{
				// There is currently nothing in the box. Set proper fonts.
				_richTextBox.Document.FontFamily = (FontFamily)_fontComboFast.SelectedItem;
				_richTextBox.Document.FontSize = System.Convert.ToDouble(_fontSize.SelectedItem);
				_richTextBox.Document.FontWeight = _bold.IsChecked == true ? FontWeights.Bold : FontWeights.Normal;
				_richTextBox.Document.FontStyle = _italic.IsChecked == true ? FontStyles.Italic : FontStyles.Normal;
			}
			else
			{
				// Apply on selected text
                textSelection.ApplyPropertyValue(Control.FontSizeProperty, System.Convert.ToDouble(_fontSize.SelectedItem));
                textSelection.ApplyPropertyValue(Control.FontFamilyProperty, (FontFamily)_fontComboFast.SelectedItem);

                if (_bold.IsChecked == true)
                {
                    textSelection.ApplyPropertyValue(Control.FontWeightProperty, FontWeights.Bold);
                }
                else
                {
                    textSelection.ApplyPropertyValue(Control.FontWeightProperty, FontWeights.Normal);
                }

                if (_italic.IsChecked == true)
                {
                    textSelection.ApplyPropertyValue(Control.FontStyleProperty, FontStyles.Italic);
                }
                else
                {
                    textSelection.ApplyPropertyValue(Control.FontStyleProperty, FontStyles.Normal);
                }

                if (_underline.IsChecked == true)
                {
                    textSelection.ApplyPropertyValue(Inline.TextDecorationsProperty, TextDecorations.Underline);
                }
                else
                {
                    // Null clears all the selection's decorations, not just the underline.
                    textSelection.ApplyPropertyValue(Inline.TextDecorationsProperty, null);
                }
			}

			// Re-syncs the toolbar from the result. UpdateButtons sets _changeFromCode, so its
			// combo updates do not call back into this method.
			UpdateButtons();

			// Focus text box.
			_richTextBox.Focus();
		}

		private void _fontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ApplyFont();
		}

        /// <summary>
        /// Inserts one file picked from the user's Pictures folder. The filter offers common image
        /// types but also allows all files. Any exception from AddImage becomes a warning that
        /// names the file, instead of propagating.
        /// </summary>
        private void _addImageButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.CheckFileExists = true;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dlg.Title = "Velg bilde...";
            dlg.Multiselect = false;
            dlg.Filter = "Bildefiler|*.jpg;*.png;*.gif;*.tif;*.bmp|Alle filer|*.*";

            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                try
                {
                    _richTextBox.AddImage(dlg.FileName);
                }
                catch
                {
                    Dialog.ShowWarningDialog(
                        "Kan ikke legge inn bilde", 
                        string.Format("Filen '{0}' kan ikke legges inn som bilde. Sjekk at filen finnes og at det faktisk er et bilde i standard format (Png, jpg, gif, tif, bmp)", dlg.FileName));
                }
            }
        }

        /// <summary>
        /// Writes RtfText unchanged to the chosen path, replacing an existing file once the user
        /// confirms the overwrite prompt. The dialog is owned by the window that
        /// UIHelper.TryFindParent returns for this control. A failed write shows the error dialog
        /// and returns before the confirmation message.
        /// </summary>
        private void _saveAsFileButton_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();

            dialog.OverwritePrompt = true;
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.Title = "Lagre tekst som rtf fil";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dialog.Filter = "Rik tekstfiler (RTF)|*.rtf|Alle filer|*.*";
            dialog.DefaultExt = "rtf";

            bool? result = dialog.ShowDialog(UIHelper.TryFindParent<Window>(this));

            if (result == true)
            {
                // Get rtf text 
                string text = RtfText;

                try
                {
                    File.WriteAllText(dialog.FileName, text);
                }
                catch (Exception ex)
                {
                    ErrorDialog.ShowDialog(ex);
                    return;
                }

                Dialog.ShowInformationDialog(
                    "Tekst ble lagret", 
                    string.Format("Filen ble laget som '{0}'", dialog.FileName));
            }
        }

        /// <summary>
        /// Reads the whole chosen file into RtfText, and a cancelled dialog does nothing. The try
        /// covers both the read and the assignment, so an exception from either shows the error
        /// dialog.
        /// </summary>
        private void _loadFromFileButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.CheckFileExists = true;
            dlg.DefaultExt = "rtf";
            dlg.Filter = "Rik tekstfiler (RTF)|*.rtf|Alle filer|*.*";
            dlg.Title = "Åpne rtf fil";

            bool? result = dlg.ShowDialog(UIHelper.TryFindParent<Window>(this));

            try
            {
                if (result == true)
                {
                    using (new BusyCursor())
                    {
                        string text = File.ReadAllText(dlg.FileName);

                        RtfText = text;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorDialog.ShowDialog(ex);
            }
        }
	}
}
