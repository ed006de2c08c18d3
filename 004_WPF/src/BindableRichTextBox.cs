/*
 * Keeps a RichTextBox document and a string of RTF in step both ways. Setting RtfText replaces the
 * whole document with the parsed RTF. Each edit saves the whole document back to RtfText, which a
 * two-way binding carries to its source.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace WPF
{
    /// <summary>
    /// RichTextBox whose content can be bound as RTF text through RtfText. Edits are written back
    /// to RtfText.
    /// </summary>
    public class BindableRichTextBox : RichTextBox
    {
        public static readonly DependencyProperty RtfTextProperty = DependencyProperty.Register("RtfText", typeof(string), typeof(BindableRichTextBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnRtfTextChanged));

        /// <summary>
        /// Set while OnTextChanged writes RtfText, so the change callback does not load back into
        /// the document the RTF just saved from it.
        /// </summary>
        private bool _writingRtf;

        public string RtfText
        {
            get { return (string)GetValue(RtfTextProperty); }
            set { SetValue(RtfTextProperty, value); }
        }

        private static void OnRtfTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (BindableRichTextBox)d;
            if (box._writingRtf)
                return;

            var range = new TextRange(box.Document.ContentStart, box.Document.ContentEnd);
            string rtf = e.NewValue as string;
            // A null or empty value clears the document instead of being parsed as RTF.
            if (string.IsNullOrEmpty(rtf))
            {
                range.Text = string.Empty;
                return;
            }
            // The string reaches TextRange.Load as UTF-8 bytes, matching how OnTextChanged decodes
            // the saved stream.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(rtf)))
                range.Load(stream, DataFormats.Rtf);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            var range = new TextRange(Document.ContentStart, Document.ContentEnd);
            using (var stream = new MemoryStream())
            {
                range.Save(stream, DataFormats.Rtf);
                _writingRtf = true;
                RtfText = Encoding.UTF8.GetString(stream.ToArray());
                _writingRtf = false;
            }
        }

        /// <summary>
        /// Inserts the picture in the file at the caret. Throws when the file is not an image.
        /// </summary>
        public void AddImage(string fileName)
        {
            var image = new Image { Source = new BitmapImage(new Uri(fileName, UriKind.Absolute)) };
            // The image is shown at the decoded bitmap's width in device-independent units.
            image.Width = image.Source.Width;
            new InlineUIContainer(image, CaretPosition.GetInsertionPosition(LogicalDirection.Forward));
        }
    }
}
