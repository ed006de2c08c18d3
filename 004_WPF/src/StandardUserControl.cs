/*
 * Defines a UserControl base carrying a bool IsReadOnly dependency property, registered once in
 * the static constructor and read or written through a CLR wrapper over the dependency property
 * store.
 */
namespace WPF
{
    using System.Windows.Controls;
    using System;
    using System.Windows;

    [Obsolete("This class is Obsolete, user StandardAccessRightBaseUserControl instead")]
    public class StandardUserControl : UserControl
    {
        public static readonly DependencyProperty IsReadOnlyProperty;

        static StandardUserControl()
        {
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();
            metadata.DefaultValue = false;
            metadata.AffectsMeasure = false;
            // Inheritable, so a value set on one control flows down the element tree to nested
            // StandardUserControl descendants that have no value of their own.
            metadata.Inherits = true;
            // The metadata callback starts null, so Combine yields just
            // OnIsReadOnlyPropertyChanged.
            metadata.PropertyChangedCallback = (PropertyChangedCallback) Delegate.Combine(metadata.PropertyChangedCallback, new PropertyChangedCallback(StandardUserControl.OnIsReadOnlyPropertyChanged));
            // The null validation callback means any bool value is accepted.
            IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(StandardUserControl), metadata, null);
        }

        private static void OnIsReadOnlyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        public bool IsReadOnly
        {
            get
            {
                // The unboxing cast always gets a bool, since the property is typed bool with a
                // default of false.
                return (bool) base.GetValue(IsReadOnlyProperty);
            }
            set
            {
                base.SetValue(IsReadOnlyProperty, value);
            }
        }
    }
}
