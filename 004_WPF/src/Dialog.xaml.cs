/*
 * Builds and shows a modal dialog that either asks for text, a number or a combo-box choice, shows
 * a message, or hosts a supplied UserControl, and offers static helpers for common message and
 * number-input dialogs. Every public constructor first runs the private owner constructor, which
 * hooks the key, double-click, load and close handlers. It then sets the title and description,
 * picks an icon through SetImageFromType and GetImageUrl, adds the control for its mode to
 * _dialogControl, and sizes the window in CheckWindowSize. The OK and close handlers, also reached
 * through Enter, Escape and list double-clicks, check the input and set DialogResult, which ends
 * ShowDialog. Callers then read ReturnedValue, ReturnedValueAsDouble or ReturnedItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Utilities;

namespace WPF
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class Dialog : Window
    {
        /// <summary>
        /// Chooses which control the value-taking constructor adds and how the buttons are
        /// labelled; _okButton_Click also checks it, closing Message dialogs at once and requiring
        /// a parsable number for InputDouble.
        /// </summary>
        public enum DialogType
        {
            Input,
            InputMultiLine,
            InputDouble,
            Message,
            MessageTextbox,
            ComboBox,
            YesNo,
            OkCancel,
            CloseOnly
        }

        /// <summary>
        /// With Default the dialog type picks the icon in GetImageUrl; the other values pick a
        /// fixed icon, Custom reads CustomImageUri, and None yields an empty path, which hides the
        /// image.
        /// </summary>
        public enum ImageTypes
        {
            None,
            Default,
            Information,
            Question,
            Warning,
            Error,
            Custom
        }

        /// <summary>
        /// Set only by the value-taking constructor, so dialogs built around a UserControl keep the
        /// default Input value.
        /// </summary>
        DialogType Type { get; set; }
        /// <summary>
        /// Backing field of CheckText; while true, OK refuses an empty inputField.
        /// </summary>
        bool _checkText;

        /// <summary>
        /// Set either by the UserControl constructors or by SetUpContent; CheckWindowSize sizes the
        /// window from it, and OK validates it when it implements IDialogInterface.
        /// </summary>
        System.Windows.Controls.UserControl _dialogUserControl;

        /// <summary>
        /// Created for every instance but added to the window only for the three input types;
        /// ReturnedValue reads it in any mode.
        /// </summary>
        TextBox inputField = new TextBox() { Margin = new Thickness(12) };
        /// <summary>
        /// Shown only in ComboBox mode; Items and ReturnedItem go through this instance.
        /// </summary>
        ComboBox inputComboBox = new ComboBox() { Margin = new Thickness(12) };
        ImageTypes _imageType = ImageTypes.Default;

        /// <summary>
        /// Passes the main window as owner; the private constructor adopts it only once it is
        /// initialized and loaded.
        /// </summary>
        public static void ShowInformationDialog(string title, string description)
        {
            Dialog.ShowInformationDialog(Application.Current.MainWindow, title, description);
        }

        public static void ShowInformationDialog(Window owner, string title, string description)
        {
            Dialog.ShowInformationDialog(owner, title, description, null);
        }

        public static void ShowInformationDialog(string title, string description, string additionalDescription)
        {
            // No owner is passed, so CheckWindowSize centers the dialog on the screen;
            // additionalDescription becomes the wrapped body text of the Message layout.
            Dialog dialog = new Dialog(null, Dialog.DialogType.Message, title, description, additionalDescription, ImageTypes.Default);
            dialog.ShowDialog();
        }

        public static void ShowInformationDialog(Window owner, string title, string description, string additionalDescription)
        {
            Dialog dialog = new Dialog(owner, Dialog.DialogType.Message, title, description, additionalDescription, ImageTypes.Default);
            dialog.ShowDialog();
        }

        public static void ShowWarningDialog(string title, string description)
        {
            Dialog.ShowWarningDialog(Application.Current.MainWindow, title, description);
        }

        public static void ShowWarningDialog(Window owner, string title, string description)
        {
            Dialog.ShowWarningDialog(owner, title, description, null);
        }

        public static void ShowWarningDialog(string title, string description, string additionalDescription)
        {
            // Uses the main window only when it exists and is loaded.
            Window owner = (Application.Current.MainWindow != null && Application.Current.MainWindow.IsLoaded) ? Application.Current.MainWindow : null;
            // Message type gets no default icon, so the nested initializer replaces the collapsed
            // image's source and makes it visible after construction.
            Dialog dialog = new Dialog(owner, Dialog.DialogType.Message, title, description, additionalDescription, ImageTypes.Default)
            {
                _image = { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/CYRIVEL;component/Images/32/warning.png", UriKind.Relative)), Visibility = Visibility.Visible }
            };
            dialog.ShowDialog();
        }

        public static void ShowWarningDialog(Window owner, string title, string description, string additionalDescription)
        {
            Dialog dialog = new Dialog(owner, Dialog.DialogType.Message, title, description, additionalDescription, ImageTypes.Default)
            {
                _image =
                {
                    Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/CYRIVEL;component/Images/32/warning.png", UriKind.Relative)),
                    Visibility = Visibility.Visible
                }
            };
            dialog.ShowDialog();
        }

        public static void ShowErrorDialog(string title, string description)
        {
            Dialog.ShowErrorDialog(Application.Current.MainWindow, title, description);
        }

        public static void ShowErrorDialog(Window owner, string title, string description)
        {
            Dialog.ShowErrorDialog(owner, title, description, null);
        }

        /// <summary>
        /// Only IsInitialized is checked here; the private constructor still drops an owner that is
        /// not loaded.
        /// </summary>
        public static void ShowErrorDialog(string title, string description, string additionalDescription)
        {
            Window owner = Application.Current.MainWindow;
            if (owner != null && !owner.IsInitialized)
            {
                owner = null;
            }
            Dialog.ShowErrorDialog(owner, title, description, additionalDescription);
        }

        public static void ShowErrorDialog(Window owner, string title, string description, string additionalDescription)
        {
            Dialog dialog = new Dialog(owner, Dialog.DialogType.Message, title, description, additionalDescription, ImageTypes.Default);
            // Set after construction because GetImageUrl gives Message dialogs no default icon.
            dialog._image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/CYRIVEL;component/Images/32/abort.png", UriKind.Relative));
            dialog._image.Visibility = Visibility.Visible;
            // Any exception from ShowDialog falls back to a standard message box with a warning
            // icon, so the error text is still shown.
            try
            {
                dialog.ShowDialog();
            }
            catch
            {
                // With no description text at all, the title becomes the message under a fixed
                // caption; otherwise both texts are joined by a line break and shown under the
                // title.
                if (string.IsNullOrEmpty(description) && string.IsNullOrEmpty(additionalDescription))
                {
                    MessageBox.Show(title, "Holte", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    MessageBox.Show(description + "\r\n" + additionalDescription, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Asks for a number with fixed default title and prompt texts.
        /// </summary>
        public static bool ShowInputDoubleDialog(out double value)
        {
            return ShowInputDoubleDialog("Forbruk", "Vennligst oppgi forbruk", out value);
        }

        public static bool ShowInputDoubleDialog(string title, string description, out double value)
        {
            // Stays 0 unless the user confirms.
            value = 0.0d;
            // The boxed double is not a string, so the constructor's "value as string" does not
            // prefill the input field with it.
            Dialog dialog = new Dialog(Application.Current.MainWindow, Dialog.DialogType.InputDouble, title, description, value);
            // A null result from ShowDialog counts as cancelled.
            bool dialogResult = dialog.ShowDialog() ?? false;
            if (dialogResult)
            {
                // By now OK has checked that the text parses, so this is the typed number, read in
                // the current culture.
                value = dialog.ReturnedValueAsDouble;
            }
            return dialogResult;
        }

        /// <summary>
        /// The setter re-runs SetImageFromType with the current Type, so changing it after
        /// construction swaps the shown icon; set CustomImageUri first when choosing Custom,
        /// because the setter reads it immediately.
        /// </summary>
        public ImageTypes ImageType
        {
            get
            {
                return this._imageType;
            }
            set
            {
                this._imageType = value;
                this.SetImageFromType(this.Type);
            }
        }

        public string CustomImageUri { get; set; }

        /// <summary>
        /// When true, both Enter/Escape and the list double-click shortcut are ignored.
        /// </summary>
        public bool DisableKeyDownEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only; Message and MessageTextbox dialogs already collapse this button in the
        /// constructor.
        /// </summary>
        public bool DisableCancelButton
        {
            set
            {
                this._closeButton.Visibility = (value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool DisableOkButton
        {
            set
            {
                this._okButton.Visibility = (value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool DisableButtonPanel
        {
            set
            {
                this._bottom.Visibility = (value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool ShowDoNotShowDialogAgainCheckBox
        {
            set
            {
                this._doNotShowAgainCheckBox.Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// An indeterminate (null) check state reads as false.
        /// </summary>
        public bool IsDoNotShowThisDialogAgainChecked
        {
            get
            {
                return this._doNotShowAgainCheckBox.IsChecked ?? false;
            }
            set
            {
                this._doNotShowAgainCheckBox.IsChecked = value;
            }
        }

        public string ReturnedValue
        {
            get
            {
                return this.inputField.Text;
            }
            set
            {
                this.inputField.Text = value;
            }
        }

        /// <summary>
        /// Text that does not parse in the current culture reads as 0, so 0 cannot be told apart
        /// from invalid input here; the setter writes with ToString in that same culture.
        /// </summary>
        public double ReturnedValueAsDouble
        {
            get
            {
                double retVal = 0.0d;                
                if(double.TryParse(this.inputField.Text, out retVal))
                {
                    return retVal;
                }
                return 0.0d;
            }
            set
            {
                this.inputField.Text = value.ToString();
            }
        }

        /// <summary>
        /// Replaces any ItemsSource the constructor set from its value argument.
        /// </summary>
        public IEnumerable<object> Items
        {
            set
            {
                inputComboBox.ItemsSource = value;
            }
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public object ReturnedItem
        {
            get
            {
                return inputComboBox.SelectedItem;
            }
        }

        public UserControl DialogContent
        {
            get
            {
                return this._dialogUserControl;
            }
        }

        /// <summary>
        /// An owner is adopted only if it is initialized and loaded; otherwise Owner stays null and
        /// CheckWindowSize centers the dialog on the screen.
        /// </summary>
        private Dialog(Window owner)
        {
            InitializeComponent();
            this.DisableKeyDownEvent = false;

            if (owner != null && owner.IsInitialized && owner.IsLoaded)
            {
                this.Owner = owner;
            }

            this.KeyDown += new System.Windows.Input.KeyEventHandler(Dialog_KeyDown);
            this.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(Dialog_MouseDoubleClick);
            // On load, any mouse override cursor is saved to _orgCursor and cleared so the dialog
            // shows a normal pointer; exceptions here are swallowed.
            this.Loaded += (s, e) =>
            {
                try
                {
                    this.BringIntoView();
                    if (System.Windows.Input.Mouse.OverrideCursor != null)
                    {
                        _orgCursor = System.Windows.Input.Mouse.OverrideCursor;
                        System.Windows.Input.Mouse.OverrideCursor = null;
                    }
                }
                catch
                {
                }
            };

            // Restores the saved cursor; if none was saved, _orgCursor is null and the override is
            // cleared.
            this.Closed += (s, e) =>
            {
                System.Windows.Input.Mouse.OverrideCursor = _orgCursor;
            };
            UIHelper.SetStandardIcon(this);
        }

        /// <summary>
        /// No description is given, so its panel is hidden.
        /// </summary>
        public Dialog(Window owner, UserControl uc)
            : this(owner, uc, "")
        {
            this._descriptionPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        public Dialog(Window owner, UserControl uc, string title) 
            : this(owner, uc, title, "")
        {

        }

        /// <summary>
        /// Hosts a caller's UserControl without an icon; Type stays Input and CheckText stays
        /// false, so OK accepts only through the control's IDialogInterface validation, if any.
        /// </summary>
        public Dialog(Window owner, UserControl uc, string title, string description)
            : this(owner)
        {
            this._image.Visibility = System.Windows.Visibility.Collapsed;
            this._dialogUserControl = uc;
            this._dialogControl.Children.Add(_dialogUserControl);
            this._title.Text = title;
            this._description.Text = description;
            this.CheckWindowSize();
            this._buttonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;            
        }

        /// <summary>
        /// With Default, input types get an edit icon, ComboBox and YesNo get their own icons, and
        /// every other type gets an empty path; otherwise ImageType decides, and Custom may return
        /// null, which SetImageFromType also treats as no image.
        /// </summary>
        private string GetImageUrl(Dialog.DialogType dialogType)
        {
            if(ImageType == ImageTypes.Default)
            {
                switch(dialogType)
                {
                    case Dialog.DialogType.Input:
                    case Dialog.DialogType.InputMultiLine:
                    case Dialog.DialogType.InputDouble:
                        return "/CYRIVEL;component/Images/32/Edit.png";                        
                    case Dialog.DialogType.ComboBox:
                        return "/CYRIVEL;component/Images/32/element.png";
                    case Dialog.DialogType.YesNo:
                        return "/CYRIVEL;component/Images/32/question2.png";                        
                    default:
                        return "";
                }
            }
            else
            {
                switch(ImageType)
                {
                    case ImageTypes.Information:
                        return "/CYRIVEL;component/Images/32/information.png";
                    case ImageTypes.Question:
                        return "/CYRIVEL;component/Images/32/question2.png";
                    case ImageTypes.Warning:
                        return "/CYRIVEL;component/Images/32/Warning.png";
                    case ImageTypes.Error:
                        return "/CYRIVEL;component/Images/32/error.png";
                    case ImageTypes.Custom:
                        return this.CustomImageUri;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Passes a null value: nothing is prefilled, and YesNo, OkCancel and CloseOnly get no
        /// body, so SetUpContent hides _line1.
        /// </summary>
        public Dialog(Window owner, Dialog.DialogType type, string title, string description)
            : this(owner, type, title, description, null)
        {
        }

        public Dialog(Window owner, Dialog.DialogType type, string title, string description, object value, ImageTypes imageType = ImageTypes.Default)
            : this(owner)
        {
            this.Type = type;
            this._title.Text = title;
            this._description.Text = description;
            this._descriptionPanel.Visibility = System.Windows.Visibility.Visible;
            // Written to the field, not the property, so the icon is set once below, after Type is
            // known.
            this._imageType = imageType;
            this.SetImageFromType(type);            

            switch(type)
            {
                case DialogType.Input:
                case DialogType.InputDouble:
                case DialogType.InputMultiLine:    
                    this._dialogControl.Children.Add(inputField);
                    // Values that are not strings leave the field empty.
                    inputField.Text = value as string;
                    if (type == DialogType.InputMultiLine)
                    {
                        inputField.AcceptsReturn = true;
                        // Multi-line input gets a fixed 100-unit height and accepts line breaks.
                        inputField.Height = 100;
                    }
                    // Focus and select-all let typing replace any prefilled text.
                    inputField.Focus();
                    inputField.SelectAll();
                    // OK will refuse an empty field in these modes.
                    this.CheckText = true;
                    break;
                case DialogType.ComboBox:
                    this._dialogControl.Children.Add(inputComboBox);
                    // Values that are not enumerable leave the combo box without items.
                    inputComboBox.ItemsSource = value as System.Collections.IEnumerable;
                    inputComboBox.Focus();
                    break;
                // Relabels the buttons; the underscore marks the access key, and the casts assume
                // the button content is ImageButtonData.
                case DialogType.YesNo:
                    ((ImageButtonData)this._okButton.Content).Text = "_Ja";
                    ((ImageButtonData)this._closeButton.Content).Text = "_Nei";
                    this.SetUpContent(value);                    
                    break;
                // One right-aligned button remains; it runs _okButton_Click, so closing this way
                // yields a true DialogResult.
                case DialogType.CloseOnly:
                    ((ImageButtonData)this._okButton.Content).Text = "_Lukk";
                    this._okButton.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    this._buttonPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    this.SetUpContent(value);                    
                    this._closeButton.Visibility = Visibility.Collapsed;
                    break;
                case DialogType.OkCancel:
                    this.SetUpContent(value);
                    break;
                // Non-empty text is shown wrapped, at most 600 wide and 500 high; empty text hides
                // the separator line. OK then calls Close without setting DialogResult, so
                // ShowDialog returns false.
                case DialogType.Message:
                    if (!string.IsNullOrEmpty(value as string))
                    {
                        this._dialogControl.Children.Add(new TextBlock()
                        {
                            Text = value as string,
                            MaxWidth = 600,
                            MaxHeight = 500,
                            Margin = new Thickness(5),
                            TextWrapping = TextWrapping.Wrap,
                            VerticalAlignment = System.Windows.VerticalAlignment.Top
                        });
                    }
                    else
                    {
                        this._line1.Visibility = Visibility.Collapsed;
                    }                    
                    this._closeButton.Visibility = Visibility.Collapsed;
                    break;
                // Read-only, scrollable text box, so long text can be scrolled and selected; OK
                // here sets DialogResult true, unlike Message.
                case DialogType.MessageTextbox:
                    this._dialogControl.Children.Add(new TextBox()
                    {
                        Text = value as string,
                        MaxWidth = 600,
                        MaxHeight=500,
                        Margin = new Thickness(5),
                        TextWrapping = TextWrapping.Wrap,
                        VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
                        IsReadOnly = true
                    });
                    this._closeButton.Visibility = Visibility.Collapsed;
                    break;
            }
            // Fixed size that follows the content, kept above other windows.
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            this.Topmost = true;
            this.CheckWindowSize();
        }

        /// <summary>
        /// A non-empty string becomes a plain text block; a UserControl is hosted, capped at 800 by
        /// 600 and focused; anything else, including null, adds nothing and hides the separator
        /// line.
        /// </summary>
        private void SetUpContent(object windowContent)
        {
            if (!string.IsNullOrEmpty(windowContent as string))
            {
                this._dialogControl.Children.Add(new TextBlock() { Text = windowContent as string });
                return;
            }

            if(windowContent is System.Windows.Controls.UserControl)
            {
                this._dialogUserControl = windowContent as System.Windows.Controls.UserControl;
                this._dialogControl.Children.Add(_dialogUserControl);
                this._dialogUserControl.MaxHeight = 600;
                this._dialogUserControl.MaxWidth = 800;
                this._dialogUserControl.Focus();
                return;
            }

            this._line1.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Loads the icon as a relative URI; a null or empty URL collapses the image instead.
        /// </summary>
        private void SetImageFromType(Dialog.DialogType type)
        {
            string imageUrl = this.GetImageUrl(type);
            if (!string.IsNullOrEmpty(imageUrl))
            {                
                this._image.Visibility = Visibility.Visible;
                this._image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(imageUrl, UriKind.Relative));
            }
            else
            {                
                this._image.Visibility = Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Sizes from the hosted control by trying explicit Width/Height, then minimums, then
        /// maximums, each pair used only when both are non-NaN. Minimums are 0 by default rather
        /// than NaN, so without explicit sizes the second branch usually wins and its zeros leave
        /// the size unchanged.
        /// </summary>
        private void CheckWindowSize()
        {
            if(this._dialogUserControl != null)
            {
                double width = 0.0d, height = 0.0d;
                if(!double.IsNaN(this._dialogUserControl.Width) && !double.IsNaN(this._dialogUserControl.Height))
                {
                    width = this._dialogUserControl.Width;
                    height = this._dialogUserControl.Height;
                }
                else if(!double.IsNaN(this._dialogUserControl.MinWidth) && !double.IsNaN(this._dialogUserControl.MinHeight))
                {
                    width = this._dialogUserControl.MinWidth;
                    height = this._dialogUserControl.MinHeight;
                }
                else if(!double.IsNaN(this._dialogUserControl.MaxWidth) && !double.IsNaN(this._dialogUserControl.MaxHeight))
                {
                    width = this._dialogUserControl.MaxWidth;
                    height = this._dialogUserControl.MaxHeight;
                }

                if(width > 0.0d && height > 0.0d)
                {
                    // Adds room for the frame, title and buttons: a 400 by 300 control gives a 425
                    // by 450 window.
                    this.Width = width + 25.0d;
                    this.Height = height + 150.0d;
                }
            }

            // Limits start at the primary screen size; with an owner they become the main window's
            // actual size, not the owner's.
            double maxWidth = SystemParameters.PrimaryScreenWidth;
            double maxHeight = SystemParameters.PrimaryScreenHeight;
            try
            {
                if (this.Owner != null)
                {
                    this.Title = this.Owner.Title;
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    maxWidth = System.Windows.Application.Current.MainWindow.ActualWidth;
                    maxHeight = System.Windows.Application.Current.MainWindow.ActualHeight;
                }
                else
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
            }
            catch (Exception)
            {
                this.Topmost = true;
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }

            // If the window exceeds either limit, both dimensions are set to the limit minus 45:
            // with limits of 1000 by 700 and a height of 800, the window becomes 955 by 655.
            if (double.IsNaN(this.ActualWidth) || double.IsNaN(this.ActualHeight) || this.Width > maxWidth || this.Height > maxHeight)
            {
                this.Width = maxWidth - 45.0d;
                this.Height = maxHeight - 45.0d;
            }
        }
        
        /// <summary>
        /// A double-click inside a ListBoxItem acts like OK, so a list in the content can be
        /// confirmed by double-clicking an item; double-clicks elsewhere are ignored.
        /// </summary>
        private void Dialog_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if(this.DisableKeyDownEvent)
            {
                return;
            }
            if(e.OriginalSource is UIElement)
            {
                ListBoxItem lbi = UIHelper.FindVisualParent<ListBoxItem>(e.OriginalSource as UIElement);
                if(lbi != null)
                {
                    _okButton_Click(this, null);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Enter confirms through the OK handler and Escape cancels through the close handler; both
        /// are marked handled.
        /// </summary>
        private void Dialog_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if(this.DisableKeyDownEvent)
            {
                return;
            }
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Enter)
            {
                _okButton_Click(this, null);
                e.Handled = true;
            }
            if(e.Key == System.Windows.Input.Key.Escape)
            {
                _closeButton_Click(this, null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Setting DialogResult on a window not shown with ShowDialog throws, hence the IsModal()
        /// guard; otherwise the button does nothing.
        /// </summary>
        public void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            if(this.IsModal())
            {
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Checks run in order, and each rejection returns with the dialog still open: Message
        /// closes at once, InputDouble needs a parsable number, CheckText needs non-empty text, and
        /// an IDialogInterface control must pass Validate. A failed Validate with an empty error
        /// message gives no feedback at all.
        /// </summary>
        public void _okButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.Type == Dialog.DialogType.Message)
            {
                this.Close();
                return;
            }

            if (this.Type == Dialog.DialogType.InputDouble)
            {
                double d = 0.0d;
                if(!double.TryParse(this.inputField.Text, out d))
                {
                    Dialog.ShowInformationDialog("Ugyldig verdi", "Du må oppgi et gyldig tall.");
                    return;
                }
            }

            if (this.CheckText && this.inputField.Text.Length < 1)
            {
                Dialog.ShowInformationDialog(this.Owner, "Informasjon", "Du må skrive inn en tekst!");
                return;
            }

            if (this._dialogUserControl is IDialogInterface)
            {
                IDialogInterface dialogControl = this._dialogUserControl as IDialogInterface;
                if (dialogControl.Validate())
                {
                    if (this.IsModal())
                    {
                        this.DialogResult = true;
                    }
                }
                else if (!string.IsNullOrEmpty(dialogControl.ValidateErrorMessage))
                {
                    Dialog.ShowInformationDialog(this.Owner, "Informasjon", dialogControl.ValidateErrorMessage);
                }
            }
            else
            {
                if (this.IsModal())
                {
                    this.DialogResult = true;
                }
            }
        }

        /// <summary>
        /// While false, OnClosing cancels every close, including those started by setting
        /// DialogResult or calling Close.
        /// </summary>
        private bool _canCloseWindow = true;

        public bool CanCloseWindow {
            get { return _canCloseWindow; }
            set { _canCloseWindow = value; }
        }

        public bool CheckText
        {
            get { return _checkText; }
            set { _checkText = value; }
        }

        private System.Windows.Input.Cursor _orgCursor;

        /// <summary>
        /// Base runs first so Closing handlers see the event; the cancel then overrides any handler
        /// that allowed closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            if (!CanCloseWindow)
            {
                e.Cancel = true;
            }
        }
    }
}
