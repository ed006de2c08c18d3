/*
 * Shows a modal calendar window and returns the date the user picks, or null. The
 * SelectedDatesChanged handler records a single-date pick in a captured flag and sets
 * DialogResult, which ends ShowDialog. The flag then decides the result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPF
{
    public class DatePickerHelper
    {
        public static DateTime? SelectDateDialog() { return SelectDateDialog(null); }
        public static DateTime? SelectDateDialog(DateTime? start)
        {
            Window dialog = new Window()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                WindowStyle = System.Windows.WindowStyle.ToolWindow,
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
            };

            // This flag stays false if the user closes the window without picking, so the method
            // returns null.
            bool selected = false;
            // The initial date (today when start is null) is only displayed, not selected, so
            // picking it still raises the selection event and closes the dialog.
            Calendar selector = new Calendar()
            {
                FirstDayOfWeek = DayOfWeek.Monday,
                DisplayDate = start ?? DateTime.Today,
                SelectionMode = CalendarSelectionMode.SingleDate,
            };
            dialog.Content = selector;
            selector.SelectedDatesChanged += (s, e) =>
            {
                if (e.AddedItems != null && e.AddedItems.Count == 1)
                {
                    selected = true;
                    // Setting DialogResult on a window opened with ShowDialog closes it.
                    dialog.DialogResult = true;
                }
                else
                {
                    selected = false;
                }
            };

            dialog.ShowDialog();
            return selected ? selector.SelectedDate : null;
        }
    }
}
