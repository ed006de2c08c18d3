using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Manipulates the controls on MainWindow
    /// </summary>
    public interface IGraphicalUserInterfaceService : INotifyPropertyChanged
    {
        /// <summary>
        /// Exposes and sets/gets the current view mode (Edit or Presentation)
        /// </summary>
        ViewMode ViewMode { get; set; }

        /// <summary>
        /// Exposes and sets/gets the currently active view (Startup, Edit, Sensitivity or Report)
        /// </summary>
        ActiveView ActiveView { get; set; }

        /// <summary>
        /// Happens when the ActiveView has been changed
        /// </summary>
        event EventHandler<ActiveViewChangedEventArgs> ActiveViewChanged;

        /// <summary>
        /// Gets the color of the specified Alternative
        /// </summary>
        Color GetAlternativeColor(Alternative alternative);

        /// <summary>
        /// Sets teh color of the specified Alternative
        /// </summary>
        void SetAlternativeColor(Alternative alternative, Color color);

        /// <summary>
        /// Gets a ranked list of Alternatives with the first element being at rank 0, the second rank 1 and so on
        /// </summary>
        IEnumerable<Alternative> RankedAlternatives { get; }

        /// <summary>
        /// Ranks a specified Alternative at the specified rank
        /// </summary>
        void RankAlternative(Alternative alternative, int rank);

        /// <summary>
        /// Rank counts from 0, matching the position in RankedAlternatives.
        /// </summary>
        int GetAlternativeRank(Alternative alternative);

        /// <summary>
        /// Sets the given UserInterface element that the service can use to open the lightbox
        /// </summary>
        void SetVersusLightBoxUIElement(UIElement uiElement);

        /// <summary>
        /// The lightbox that the service exposes.
        /// </summary>
        ILightBox VersusLightBox { get; }

        /// <summary>
        /// Currently selected cost category
        /// </summary>
        CostCategory SelectedCostCategory { get; }
    }
}
