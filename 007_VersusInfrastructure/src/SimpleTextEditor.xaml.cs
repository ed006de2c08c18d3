/*
 * A small text-editing control, plus an attached property that turns a TextBox into a double-click
 * target. Setting SimpleTextEditor on a TextBox hooks its MouseDoubleClick, and each double-click
 * opens a modal window holding a fresh editor seeded with the box's text. OK copies the edited
 * text back and raises OkClicked, while Cancel only raises CancelClicked, and the window closes on
 * either one.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Versus.Infrastructure
{
    /// <summary>
    /// Interaction logic for SimpleTextEditor.xaml
    /// </summary>
    public partial class SimpleTextEditor : UserControl
    {
        #region Event handling
        /// <summary>
        /// Both events start with empty delegates, so the button handlers can raise them without a
        /// null check.
        /// </summary>
        public event EventHandler OkClicked = delegate { };
        public event EventHandler CancelClicked = delegate { };
        #endregion

        private TextBox _sourceTextBox;

        /// <summary>
        /// Constructs an instance of this control with the given TextBox as the source controller
        /// </summary>
        /// <param name="textBox"></param>
        public SimpleTextEditor(TextBox textBox)
            : this()
        {
            _sourceTextBox = textBox;
            _simpleTextBox.Text = _sourceTextBox.Text;
        }

        /// <summary>
        /// Constructs an instance of this control
        /// </summary>
        public SimpleTextEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This needs the TextBox constructor, since the parameterless one leaves _sourceTextBox
        /// unset.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            _sourceTextBox.Text = _simpleTextBox.Text;
            OkClicked(this, new EventArgs());
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CancelClicked(this, new EventArgs());
        }

        #region Behavioral Properties
        public static readonly DependencyProperty SimpleTextEditorProperty
            = DependencyProperty.RegisterAttached("SimpleTextEditor", typeof(SimpleTextEditor), typeof(SimpleTextEditor),
                                                  new UIPropertyMetadata(null, OnSimpleTextEditorChanged));

        public static SimpleTextEditor GetSimpleTextEditor(DependencyObject obj)
        {
            return (SimpleTextEditor)obj.GetValue(SimpleTextEditorProperty);
        }

        public static void SetSimpleTextEditor(DependencyObject obj, SimpleTextEditor value)
        {
            obj.SetValue(SimpleTextEditorProperty, value);
        }

        private static void OnSimpleTextEditorChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs args)
        {
            SimpleTextEditor editor = args.NewValue as SimpleTextEditor;
            // The attached editor instance is used only as a switch, because each double-click
            // builds its own editor bound to the box. Every change to a non-null value adds one
            // more handler.
            if (editor != null && dpo is TextBox)
            {
                var textBox = dpo as TextBox;
                textBox.MouseDoubleClick += (obj, mouseButtonEventArgs) =>
                    {
                        Window popupWindow = new Window();

                        popupWindow.Title = "Rediger...";
                        popupWindow.ShowInTaskbar = false;
                        SimpleTextEditor editorContent = new SimpleTextEditor(textBox);
                        editorContent.OkClicked += (objek, argumenter) => popupWindow.Close();
                        editorContent.CancelClicked += (objek, argumenter) => popupWindow.Close();

                        popupWindow.Content = editorContent;

                        popupWindow.SizeToContent = SizeToContent.WidthAndHeight;
                        // Centres the popup over the main window from the editor's declared Width
                        // and Height rather than its measured size.
                        popupWindow.Left = Application.Current.MainWindow.Left +
                                           Application.Current.MainWindow.Width/2 - editorContent.Width/2;
                        popupWindow.Top = Application.Current.MainWindow.Top +
                                          Application.Current.MainWindow.Height/2 - editorContent.Height/2;
                        // ShowDialog blocks until OK or Cancel closes the window, and then the
                        // caret is moved to the start of the possibly replaced text.
                        popupWindow.ShowDialog();
                        textBox.CaretIndex = 0;
                    };
            }
        }
        #endregion

    }
}
