/*
 * Carries the newly selected sensitivity view type to handlers of the view-type-changed event.
 */
using System;

namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    public class SensitivityAnalysisTypeOfViewChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor, so handlers can't change it.
        /// </summary>
        public SensitivityAnalysisTypeOfView TypeOfView { get; private set; }

        public SensitivityAnalysisTypeOfViewChangedEventArgs(SensitivityAnalysisTypeOfView typeOfView)
        {
            TypeOfView = typeOfView;
        }
    }
}
