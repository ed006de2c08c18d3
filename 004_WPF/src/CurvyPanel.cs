using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace WPF
{
    /// <summary>
    /// Frame with rounded corners and a soft shadow around a single child.
    /// </summary>
    public class CurvyPanel : Border
    {
        public CurvyPanel()
        {
            CornerRadius = new CornerRadius(8);
            Padding = new Thickness(6);
            Background = Brushes.White;
            Effect = new DropShadowEffect { BlurRadius = 10, ShadowDepth = 3, Opacity = 0.5 };
        }
    }
}
