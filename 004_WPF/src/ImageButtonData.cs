/*
 * Holds the image paths and caption for a bindable image button, raising change notifications so
 * bound views refresh. The disabled and hover paths are derived from the main image by inserting
 * "_d" or "_h" before its extension, unless set explicitly. UseSameImage makes both return the
 * main image instead. Setting Image notifies all three image properties, because the derived ones
 * depend on it.
 */
namespace WPF
{
    using System.ComponentModel;


    public class ImageButtonData : INotifyPropertyChanged
    {
        private string _disabledImage;
        private string _hoverImage;
        private string _Image;
        private string _text;

        public string DisabledImage
        {
            get
            {
                if (UseSameImage && this.Image != null)
                {
                    return this.Image;
                }
                else if (_disabledImage == null && Image != null && Image.Length > 0)
                {
                    // The split is at the last '.', so only the final extension moves after the
                    // suffix, e.g. "icons/save.png" becomes "icons/save_d.png".
                    return Image.Substring(0, Image.LastIndexOf('.')) + "_d" + Image.Substring(Image.LastIndexOf('.'));
                }
                return _disabledImage;
            }
            set
            {
                _disabledImage = value;
            }
        }

        public string HoverImage
        {
            get
            {
                if (UseSameImage && this.Image != null)
                {
                    return this.Image;
                }
                else if (_hoverImage == null && Image != null && Image.Length > 0)
                {
                    return Image.Substring(0, Image.LastIndexOf('.')) + "_h" + Image.Substring(Image.LastIndexOf('.'));
                }
                return _hoverImage;
            }
            set
            {
                _hoverImage = value;
            }
        }

        public string Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                PropertyChanged(this, new PropertyChangedEventArgs("Image"));
                PropertyChanged(this, new PropertyChangedEventArgs("DisabledImage"));
                PropertyChanged(this, new PropertyChangedEventArgs("HoverImage"));
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;

                PropertyChanged(this, new PropertyChangedEventArgs("Text"));
            }
        }

        public bool UseSameImage { get; set; }

        /// <summary>
        /// The empty default handler lets the setters raise the event without a null check when
        /// nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
