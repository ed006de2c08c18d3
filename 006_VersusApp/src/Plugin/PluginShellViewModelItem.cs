/*
 * Holds the UI state of one plugin core: the Alternative it belongs to, that core's plugin UI, the
 * color used to show the alternative, and a text preview of its net present value. Only
 * NetPresentValuePreview can change after construction. It raises PropertyChanged only when the
 * new text differs from the stored one, so bindings refresh just on real changes.
 */
using System.ComponentModel;
using System.Windows.Media;
using Versus.Extensibility;
using Versus.Infrastructure.Models;

namespace VersusApp.Plugin
{
    public class PluginShellViewModelItem : INotifyPropertyChanged
    {
        private IVersusCostPluginCoreModel _model;
        private string _netPresentValuePreview;

        public Color AlternativeColor { get; private set; }
        public Alternative Alternative { get; private set; }
        public VersusCostPluginUI PluginUI { get; private set; }

        public string NetPresentValuePreview
        {
            get
            {
                return _netPresentValuePreview;
            }
            set
            {
                if(_netPresentValuePreview != value)
                {
                    _netPresentValuePreview = value;
                    FirePropertyChanged("NetPresentValuePreview");
                }
            }
        }

        public PluginShellViewModelItem(Alternative alternative, IVersusCostPluginCoreModel model, VersusCostPluginUI pluginUI, Color alternativeColor)
        {
            this.Alternative = alternative;
            this._model = model;
            this.PluginUI = pluginUI;

            // The field starts as null, so this assignment counts as a change and raises
            // PropertyChanged once.
            NetPresentValuePreview = "";

            this.AlternativeColor = alternativeColor;
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Starts with an empty delegate, so FirePropertyChanged can invoke it without a null check
        /// even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
