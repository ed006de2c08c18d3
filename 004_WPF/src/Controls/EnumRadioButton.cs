/*
 * A radio button that ties its checked state to a shared value. CurrentValue is usually bound,
 * ExpectedValue is the value this button stands for, and checking the button writes ExpectedValue
 * into CurrentValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPF.Controls
{
    public class EnumRadioButton : RadioButton
    {
        /// <summary>
        /// This is a plain CLR property, so changing it raises no callback. IsChecked only updates
        /// on the next CurrentValue change.
        /// </summary>
        public object ExpectedValue { get; set; }
        public object CurrentValue
        {
            get { return (object)GetValue(CurrentValueProperty); }
            set
            {
                SetValue(CurrentValueProperty, value);
            }
        }

        public static readonly DependencyProperty CurrentValueProperty =
            DependencyProperty.Register("CurrentValue",       // Name
                                    typeof(object), // Type
                                    typeof(EnumRadioButton),// Owner
                                    new PropertyMetadata(default(object),// Default value
        new PropertyChangedCallback(PropertyChangedCallback)// Property changed callback
        ));

        private static void PropertyChangedCallback(DependencyObject dependencyObject,
DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            EnumRadioButton enumRadioButton = (EnumRadioButton)dependencyObject;

            if (enumRadioButton == null) return;

            if (enumRadioButton.ExpectedValue != null &&
                enumRadioButton.CurrentValue != null)
            {
                // Equals compares boxed enums by value, so CurrentValue Red against ExpectedValue
                // Red checks the button. If either value is null, IsChecked is left as it is.
                enumRadioButton.IsChecked =
                    enumRadioButton.CurrentValue.Equals(enumRadioButton.ExpectedValue);
            }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            // When the callback above checks this button, CurrentValue already equals
            // ExpectedValue, so nothing is written back and the loop stops.
            if(!Equals(CurrentValue, ExpectedValue))
            {
                CurrentValue = ExpectedValue;
            }
        }

    }
}
