using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPF
{
  public partial class ZenvoriaColorPicker : UserControl
  {
    private static DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color),
        typeof(ZenvoriaColorPicker), new PropertyMetadata(Colors.AntiqueWhite));

    /// <summary>
    /// The getter never yields null: the property is a non-nullable Color defaulting to
    /// AntiqueWhite. A null value in the setter changes nothing.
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
          SetValue(SelectedColorProperty, value.Value);
          // The button brush follows only assignments through this setter and the Loaded handler.
          colorButton.Background = new SolidColorBrush(value.Value);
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
      // Shows the initial or default colour, which never passes through the setter.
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
