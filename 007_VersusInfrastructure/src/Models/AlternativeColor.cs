namespace Versus.Infrastructure.Models
{
    /// <summary>
    /// An alternative with the colour it is drawn in.
    /// </summary>
    public class AlternativeColor
    {
        public Alternative Alternative { get; set; }

        public System.Windows.Media.Color Color { get; set; }
    }
}
