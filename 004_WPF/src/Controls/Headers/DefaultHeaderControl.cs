/*
 * A WPF control that holds a header's title, description and icon as dependency properties for a
 * template to bind to. The static constructor registers the three properties and points default
 * style lookup at this type, so the control's look comes from a style keyed by
 * DefaultHeaderControl.
 */
namespace WPF.Controls.Headers
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Text placed between the element's XAML tags is assigned to Title.
    /// </summary>
    [ContentProperty(nameof(Title))]
    public class DefaultHeaderControl : Control
    {
        public static readonly DependencyProperty TitleProperty;
        public static readonly DependencyProperty DescriptionProperty;
        public static readonly DependencyProperty IconProperty;

        static DefaultHeaderControl()
        {
            // An unset Title shows the literal "Title". Description and Icon get no metadata, so
            // they stay null until set.
            TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(DefaultHeaderControl), new PropertyMetadata("Title"));
            DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(DefaultHeaderControl));
            IconProperty = DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(DefaultHeaderControl));

            // Makes WPF look for a style keyed by this type rather than the one inherited from
            // Control.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DefaultHeaderControl), new FrameworkPropertyMetadata(typeof(DefaultHeaderControl)));
        }

        /// <summary>
        /// XAML and bindings call SetValue and GetValue directly, so logic added to these wrappers
        /// would be skipped.
        /// </summary>
        public string Title
        {
            set
            {
                this.SetValue(TitleProperty, value);
            }
            get
            {
                return (string)this.GetValue(TitleProperty);
            }
        }

        public string Description
        {
            set
            {
                this.SetValue(DescriptionProperty, value);
            }
            get
            {
                return (string)this.GetValue(DescriptionProperty);
            }
        }

        public ImageSource Icon
        {
            set
            {
                this.SetValue(IconProperty, value);
            }
            get
            {
                return (ImageSource)this.GetValue(IconProperty);
            }
        }
    }
}
