/*
 * Turns typing into a bubbling Search routed event: every text change raises it, and Enter raises
 * it again without a change, so a handler on the box or on any ancestor can rerun a query.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPF
{
    /// <summary>
    /// TextBox that raises Search as the text changes, and again when Enter is pressed.
    /// </summary>
    public class SearchTextBox : TextBox
    {
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent(
            "Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        public event RoutedEventHandler Search
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Raised after the base call, so TextChanged handlers run before Search handlers.
            RaiseEvent(new RoutedEventArgs(SearchEvent, this));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
                RaiseEvent(new RoutedEventArgs(SearchEvent, this));
        }
    }
}
