/*
 * Plain TextBox that selects its whole text on keyboard focus and on double-click. Its preview
 * mouse handler catches the first left click on an unfocused box, marks it handled and calls Focus
 * instead, so the caret is not placed where the user clicked. The selection made by the focus
 * handler therefore stays in place.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;


namespace WPF
{
    /// <summary>
    /// Teksboks som markerer tekst ved inngang, og markerer all tekst ved dobbeltklikk.
    /// </summary>
    public class ClickSelectTextBox : TextBox
    {

        /// <summary>
        /// The final true argument lets these handlers see events already marked handled, for
        /// example by the TextBox's own double-click handling.
        /// </summary>
        public ClickSelectTextBox()
            : base()
        {
            // Register events that should be handled
            this.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            this.AddHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectTextBoxContents), true);
            this.AddHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectTextBoxContents), true);
        }

        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject dependencyObject = e.OriginalSource as UIElement;
            // Climbs visual parents until a TextBox is reached; the loop ends with null when the
            // source is not a UIElement or has no TextBox above it.
            while (dependencyObject != null)
            {
                if (dependencyObject is TextBox)

                    break;

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            if (dependencyObject != null)
            {
                TextBox textBox = dependencyObject as TextBox;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // Swallowing this preview event keeps the click from setting the caret
                    // position.
                    e.Handled = true;
                    textBox.Focus();
                }
            }
        }

        private static void SelectTextBoxContents(object sender, RoutedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;
            if (textBox != null)
                textBox.SelectAll();
        }
    }
}
