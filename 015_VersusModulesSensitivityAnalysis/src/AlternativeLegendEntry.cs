/*
 * Pairs an alternative's name with its chart color for legend display.
 */
using System.Windows.Media;
using Versus.Infrastructure.Models;

namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    public class AlternativeLegendEntry
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        /// <summary>
        /// Builds a new brush on each read, so the brush always matches the current Color.
        /// </summary>
        public Brush Brush
        {
            get
            {
                return new SolidColorBrush(Color);
            }
        }

        public AlternativeLegendEntry(Alternative alternative, Color color)
        {
            Name = alternative.Name;
            Color = color;
        }
    }
}
