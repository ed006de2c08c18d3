/*
 * A user control whose button shows the selected color. Clicking the button opens a color dialog
 * and stores the result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPF
{
  public partial class ZenvoriaColorPicker : UserControl
  {
    public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color),
        typeof(ZenvoriaColorPicker), new PropertyMetadata(Colors.AntiqueWhite,
          (d, e) => ((ZenvoriaColorPicker)d).colorButton.Background = new SolidColorBrush((Color)e.NewValue)));

    /// <summary>
    /// Wraps a non-nullable Color property. The getter never returns null, and setting null is
    /// ignored, so a null dialog result keeps the current color.
    /// </summary>
    public Color? SelectedColor
    {
      get
      {
        return (Color)GetValue(SelectedColorProperty);
      }
      set
      {
        if(value.HasValue)
        {
          // The property's callback paints the button.
          SetValue(SelectedColorProperty, value.Value);
        }
      }
    }

    public ZenvoriaColorPicker()
    {
      InitializeComponent();
      Loaded += ZenvoriaColorPicker_Loaded;
    }

    private void ZenvoriaColorPicker_Loaded(object sender, RoutedEventArgs e)
    {
      // The change callback does not run for the default value, so the button is painted here when
      // the control loads.
      Color? c = SelectedColor;
      if(c != null)
        colorButton.Background = new SolidColorBrush(SelectedColor.Value);
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      SelectedColor = ZenvoriaColorPickerDialog.ShowColorPickerDialog(SelectedColor);
    }
  }
}
