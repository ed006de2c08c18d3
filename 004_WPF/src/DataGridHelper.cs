/*
 * Defines an attached property that runs a command when a data grid cell is double-clicked.
 * Setting DoubleClickCommand on a DataGrid hooks its PreviewMouseDoubleClick event. The handler
 * reads the command back from the grid that raised the event, so each grid runs its own command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPF
{
    public class DataGridHelper
    {
        public static ICommand Command { get; set; }
        public static readonly DependencyProperty DoubleClickCommandProperty =
                            DependencyProperty.RegisterAttached("DoubleClickCommand",
                            typeof(ICommand), typeof(DataGridHelper),
                            new FrameworkPropertyMetadata(delegate(DependencyObject d,
                                                    DependencyPropertyChangedEventArgs e)
                            {

                                DataGrid dataGrid = d as DataGrid;
                                if (dataGrid == null)
                                {
                                    // Setting the property on any element other than a DataGrid
                                    // fails as soon as the value is set.
                                    throw new ArgumentException("Can only be used on data grids");
                                }
                                // Removing the handler before adding it keeps it attached once,
                                // even when the property is set again on the same grid.
                                dataGrid.PreviewMouseDoubleClick -= dataGrid_PreviewMouseDoubleClick;
                                dataGrid.PreviewMouseDoubleClick += dataGrid_PreviewMouseDoubleClick;
                                Command = e.NewValue as ICommand;

                            }));

        private static void dataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = e.MouseDevice.DirectlyOver;
            if (element != null && element is FrameworkElement)
            {
                // A double click only runs the command when the element directly under the mouse
                // has a DataGridCell as its logical Parent. Double clicks on other elements do
                // nothing.
                if (((FrameworkElement)element).Parent is DataGridCell)
                {
                    ICommand command = GetDoubleClickCommand((UIElement)sender);
                    // Both CanExecute and Execute get a null parameter, so the clicked row is not
                    // passed to the command.
                    if (command != null && command.CanExecute(null))
                    {
                        command.Execute(null);
                    }
                }
            }
        }
        public static void SetDoubleClickCommand(UIElement element, ICommand value)
        {
            element.SetValue(DoubleClickCommandProperty, value);
        }
        public static ICommand GetDoubleClickCommand(UIElement element)
        {
            return (ICommand)element.GetValue(DoubleClickCommandProperty);
        }
    }
}
