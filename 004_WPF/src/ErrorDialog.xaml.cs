/*
 * Modal error window. Every public ShowDialog overload ends in the string-based one. The exception
 * overloads first pass the exception to Utilities.FileUtils.LogError and then turn it into text
 * with ToString. The version info is kept in a static property that later dialogs and the mail
 * link handler read. While the dialog is open it clears Mouse.OverrideCursor so the normal pointer
 * shows, and puts the saved cursor back when it closes. If building or showing the window throws,
 * a plain MessageBox with the details is shown instead.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace WPF
{
    /// <summary>
    /// Interaction logic for ErrorDialog.xaml
    /// </summary>
    public partial class ErrorDialog : Window
    {

        /// <summary>
        /// Hvis denne variabelen er satt, inneholder den versjonen til det aktive produktet (i hvilket som helst nivå), samt diverse data om operasjivsystemet som kjører og hvilke versjoner som er oppkoblet
        /// </summary>
        public static ZenvoriaApplicationVersionInfo VersionInfo { get; set; }


        /// <summary>
        /// Override cursor saved on Loaded. When it was null, Closed leaves the cursor override
        /// alone.
        /// </summary>
        private Cursor _orgCursor;

        public static readonly DependencyProperty ExceptionDetailsProperty =
           DependencyProperty.Register("ExceptionDetails", typeof(string), typeof(ErrorDialog), new UIPropertyMetadata(null));

        public string ExceptionDetails
        {
            get { return (string)GetValue(ExceptionDetailsProperty); }
            set { SetValue(ExceptionDetailsProperty, value); }
        }

        /// <summary>
        /// Private, so windows are only created through the static ShowDialog methods.
        /// </summary>
        private ErrorDialog()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ErrorDialog_Loaded);
            this.Closed += new EventHandler(ErrorDialog_Closed);
        }

        void ErrorDialog_Closed(object sender, EventArgs e)
        {
            if (_orgCursor != null)
                Mouse.OverrideCursor = _orgCursor;
        }

        void ErrorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            _orgCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = null;
        }

        public static void ShowDialog(Exception x, ZenvoriaApplicationVersionInfo versionInfo = null)
        {
            ShowDialog(null, x, versionInfo);
        }
        public static void ShowDialog(Exception x, string header, string subHeader, ZenvoriaApplicationVersionInfo versionInfo = null)
        {
            ShowDialog(null, x, header, subHeader, false, versionInfo);
        }

        public static void ShowDialog(Window owner, Exception x, ZenvoriaApplicationVersionInfo versionInfo = null)
        {
            ShowDialog(owner, x, null, null, false, versionInfo);
        }

        /// <summary>
        /// A null exception gives null details text.
        /// </summary>
        public static void ShowDialog(Window owner, Exception x, string header, string subHeader, bool HideDetails, ZenvoriaApplicationVersionInfo versionInfo = null)
        {
            Utilities.FileUtils.LogError(x, "Qualeria");
            ShowDialog(owner, x != null ? x.ToString() : null, header, subHeader, HideDetails, versionInfo);
        }

        public static void ShowDialog(Window owner, string details, string header, string subHeader, bool HideDetails, ZenvoriaApplicationVersionInfo versionInfo)
        {
            try
            {
                var errorDialog = new ErrorDialog();

	            // The static VersionInfo is only replaced when a non-null value is passed, so a
	            // later call without version info still mails the earlier one. The mail link is
	            // only made visible in the non-null case.
	            if (versionInfo != null)
	            {
		            VersionInfo = versionInfo;
		            errorDialog._sendMailTextBlock.Visibility = Visibility.Visible;
	            }
                
                // Null or empty header texts keep whatever the text blocks already contain.
                if (!string.IsNullOrEmpty(header))
                    errorDialog._headerTextBlock.Text = header;
                if (!string.IsNullOrEmpty(subHeader))
                    errorDialog._subHeaderTextBlock.Text = subHeader;

                // Hidden, unlike Collapsed, keeps the expander's space in the layout.
                errorDialog._detailExpander.Visibility = HideDetails ? Visibility.Hidden : Visibility.Visible;

                errorDialog.ExceptionDetails = details;

                // The owner is attached only once it is initialized and loaded, because WPF
                // refuses an owner window that has not been shown. Otherwise the dialog opens
                // without an owner.
                if (errorDialog.Owner == null && owner != null && owner.IsInitialized && owner.IsLoaded)
                    errorDialog.Owner = owner;
                errorDialog.ShowDialog();
            }
            catch
            {
                // This catch handles any failure in the steps above and falls back to a
                // MessageBox. When details is null, only the first line is shown.
                MessageBox.Show("En feil har oppstått:" + Environment.NewLine + details, "Feil", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Hyperlink_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _exceptionTextBox.SelectAll();
            // The clipboard gets the full details string. SelectAll only highlights it in the text
            // box.
            Clipboard.SetData(DataFormats.Text, this.ExceptionDetails);
        }

        private void Hyperlink_PreviewMouseLeftButtonUp_Mail(object sender, MouseButtonEventArgs e)
        {
            var hperlink = sender as Hyperlink;
            if (hperlink != null)
            {
                // Bygg meldingen
                var body = new System.Text.StringBuilder();
                string subject = "";
                if (VersionInfo != null)
                {
                    // Versjonsinfo
                    body.Append(MailHelper.BuildApplicationInfoString(VersionInfo));
                    body.AppendLine();
                    subject = string.Format("Automatisk feilmelding fra {0}", VersionInfo.ActiveProduct);
                }
                else
                {
                    string productName = System.Reflection.Assembly.GetEntryAssembly().FullName;
                    productName = productName.Substring(0,productName.IndexOf(','));
                    subject = string.Format("Automatisk feilmelding fra {0}", productName);
                }
                // Exceptionen
                body.Append("------------------------------Exception----------------------------");
                body.AppendLine();
                body.Append(this.ExceptionDetails);
                // Send meldingen
                
                MailHelper.SendMail(this,
                                    hperlink.NavigateUri.AbsoluteUri,
                                    subject,
                                    body.ToString(), null);
            }
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Moves the window by the thumb's drag offset, with fractional pixels truncated by the
            // int cast.
            Left += (int)e.HorizontalChange;
            Top += (int)e.VerticalChange;
        }

    }
}
