/*
 * Holds one product's license state for a WPF list row and raises change notifications so bindings
 * refresh, including for derived text that depends on several counts. The requested activation
 * count is checked through IDataErrorInfo. The constructor builds the activate and deactivate
 * commands, which run the same sequence: check connectivity, check the customer id, ask the user
 * to confirm, call the subscription service, then update local license storage through the license
 * client and report the product's new per-machine count on ProductLicensesActivated. ExpireDate
 * asks the license client again on every read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using License.Gui.Subscriptions;
using ZENVORIALicense.Tools;
using Zaltaren.Infrastructure.Commanding;

namespace License.Gui
{
    /// <summary>
    /// Implements IDataErrorInfo so a binding on ActivatedLicenses can show the indexer's message;
    /// both commands are disabled while that message is non-null.
    /// </summary>
    public class LicenseItem : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each pair is a product code and the number of licenses now active on this machine;
        /// deactivation reports 0.
        /// </summary>
        public delegate void ProductLicensesActivatedEventHandler(IEnumerable<KeyValuePair<string, int>> licenseInfo);

        /// <summary>
        /// Raised only through the Raise methods below, which suppress it while IsReadOnly is true.
        /// </summary>
        public event ProductLicensesActivatedEventHandler ProductLicensesActivated;

        /// <summary>
        /// When true, both commands' CanExecute return false and ProductLicensesActivated is not
        /// raised.
        /// </summary>
        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                SendPropertyChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// When true, both commands' CanExecute return false.
        /// </summary>
        private bool _activateAll;

        public bool ActivateAll
        {
            get
            {
                return _activateAll;
            }
            set
            {
                _activateAll = value;
                SendPropertyChanged("ActivateAll");
            }
        }

        private string _specialCode;

        public string SpecialCode
        {
            get
            {
                return _specialCode;
            }
            set
            {
                _specialCode = value;
                SendPropertyChanged("SpecialCode");
            }
        }

        /// <summary>
        /// Activation passes this to int.Parse, so it must be a numeric string or the activate
        /// command throws a FormatException.
        /// </summary>
        private string _code;
        public string ProductCode
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
                SendPropertyChanged("ProductCode");
            }
        }

        private string _name;

        public string ProductName
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                SendPropertyChanged("ProductName");
            }
        }

        private int _totalLicenses;

        public int TotalLicenses
        {
            get
            {
                return _totalLicenses;
            }
            set
            {
                _totalLicenses = value;
                SendPropertyChanged("TotalLicenses");
            }
        }

        /// <summary>
        /// Licenses already in use on other machines; AvailableLicensesText subtracts it from
        /// TotalLicenses.
        /// </summary>
        private int _totalLicensesForOtherMachines;

        public int TotalLicensesForOtherMachines
        {
            get
            {
                return _totalLicensesForOtherMachines;
            }
            set
            {
                _totalLicensesForOtherMachines = value;
                SendPropertyChanged("TotalLicensesForOtherMachines");
            }
        }
        /// <summary>
        /// Given the amount of licenses that are free and the amount of 
        /// licenses you can activate on this PC, how many licenses can you activate?
        /// </summary>
        public int AvailableLicenses
        {
            // Example: MaxActivationCount 4 and FreeLicenses 23 give 4; MaxActivationCount 0 or 30
            // give 23.
            get
            {
                //if user limit is 0 then return FreeLicenses
                //if user limit is more than FreeLicenses then return FreeLicenses
                //if user limit is less than FreeLicenses then return user limit 
                if (MaxActivationCount > 0 && 
                    MaxActivationCount < FreeLicenses)
                {
                    return MaxActivationCount;
                }

                return FreeLicenses;
            }
        }

        private int _freeLicenses;

        public int FreeLicenses
        {
            get
            {
                return _freeLicenses;
            }
            set
            {
                _freeLicenses = value;

                SendPropertyChanged("FreeLicenses");
                // AvailableLicensesText has no setter, so every count it reads that should refresh
                // the UI must announce it here.
                SendPropertyChanged("AvailableLicensesText");
            }
        }

        private int _maxActivationCount;
        public int MaxActivationCount
        {
            get
            {
                return _maxActivationCount;
            }
            set
            {
                _maxActivationCount = value;

                SendPropertyChanged("MaxActivationCount");
                // Also announced because the cap changes which branch AvailableLicensesText takes.
                SendPropertyChanged("AvailableLicensesText");
            }
        }

        /// <summary>
        /// Get the text to show in the ui.
        /// If MaxActivationCount has been given then the string will show:
        /// [available on this PC] ([available on all PCs])
        /// Otherwise:
        /// [Available on all PCs]
        /// Eg.
        /// 4 (23)
        /// 
        /// Return "0" if all licenses are in use
        /// </summary>
        public string AvailableLicensesText
        {
            get
            {
                // Only an exact match returns "0"; if ActivatedLicenses exceeds FreeLicenses, the
                // code falls through to the other branches.
                if ((FreeLicenses - ActivatedLicenses) == 0)
                {
                    return "0";
                }

                int totalInUse = TotalLicensesForOtherMachines + ActivatedLicenses;
                // Example: TotalLicenses 30, TotalLicensesForOtherMachines 5 and ActivatedLicenses
                // 2 give 23; with MaxActivationCount 4 the text is "4 (23)".
                int allLicensesAvailableOnAnyMachines = TotalLicenses - totalInUse;

                if (MaxActivationCount > 0 &&
                    allLicensesAvailableOnAnyMachines > MaxActivationCount)
                {
                    return MaxActivationCount + " (" + 
                        allLicensesAvailableOnAnyMachines + ")";
                }
                                
                // Reached when there is no cap or the cap is not below the machine-wide figure;
                // AvailableLicenses does not subtract ActivatedLicenses.
                return this.AvailableLicenses.ToString();
            }
        }

        public string TooltipText
        {
            get
            {
                // A cap of 0 means no cap.
                if (MaxActivationCount > 0 && MaxActivationCount < TotalLicenses)
                {
                    return "Det er satt en maks begrensning på " + MaxActivationCount + 
                        " lisenser som kan aktiveres pr PC på dette produktet.";
                }
                return "Det er " + AvailableLicenses + " tilgjengelige lisenser på denne maskinen.";
            }
        }

        private int _activatedLicenses;

        public int ActivatedLicenses
        {
            get
            {
                return _activatedLicenses;
            }
            set
            {
                _activatedLicenses = value;
                SendPropertyChanged("ActivatedLicenses");
                SendPropertyChanged("AvailableLicensesText");
            }
        }

        private string _licenseKey;

        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            set
            {
                _licenseKey = value;
                SendPropertyChanged("LicenseKey");
                // ExpireDate is computed from the key, so a key change also refreshes the
                // displayed expiry.
                SendPropertyChanged("ExpireDate");
            }
        }

        private string _customerId;

        public string CustomerId
        {
            get
            {
                return _customerId;
            }
            set
            {
                _customerId = value;
                SendPropertyChanged("CustomerId");
            }
        }

        private bool _isTrialLicense;
        public bool IsTrialLicense
        {
            get
            {
                return _isTrialLicense;
            }
            set
            {
                _isTrialLicense = value;
                SendPropertyChanged("IsTrialLicense");
            }
        }

        private int _trialDays;

        public int TrialDays
        {
            get
            {
                return _trialDays;
            }
            set
            {
                _trialDays = value;
                SendPropertyChanged("TrialDays");
            }
        }

        public string ExpireDate
        {
            get
            {
                // Queries the client on each read, and returns an empty string when there is no
                // result or the license is not OK. The date uses the current culture's short
                // format.
                LicenseInfo info = _client.CheckLicense(this.CustomerId,
                    this.LicenseKey);

                if (info != null && info.LicenseOk)
                {
                    return info.ExpireDate.ToShortDateString();
                }
                return "";
            }
        }

        /// <summary>
        /// The null check covers the case with no subscribers. Names are plain strings and must
        /// match property names exactly for bindings to refresh.
        /// </summary>
        protected void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private RelayCommand _deactivateLicenseCommand;
        /// <summary>
        /// The setter notifies so that a binding picks up a replaced command; the constructor sets
        /// it once.
        /// </summary>
        public RelayCommand DeactivateLicenseCommand
        {
            get
            {
                return this._deactivateLicenseCommand;
            }
            set
            {
                this._deactivateLicenseCommand = value;
                SendPropertyChanged("DeactivateLicenseCommand");
            }
        }

        private RelayCommand _activateLicenseCommand;
        public RelayCommand ActivateLicenseCommand
        {
            get
            {
                return this._activateLicenseCommand;
            }
            set
            {
                this._activateLicenseCommand = value;
                SendPropertyChanged("ActivateLicenseCommand");
            }
        }

        public string Error
        {
            // Null means there is no object-level error, so only the per-property indexer reports
            // problems.
            get { return null; }
        }

        /// <summary>
        /// Only ActivatedLicenses is validated, and only when a cap exists. The cap test runs
        /// first. Example: cap 4, FreeLicenses 3; ActivatedLicenses 5 gives the cap message, 4
        /// gives the free-licenses message, 3 gives null. With cap 0, no limit is checked at all.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                if (columnName == "ActivatedLicenses")
                {
                    if (this.MaxActivationCount > 0)
                    {
                        if (ActivatedLicenses > MaxActivationCount)
                        {
                            result = "Du kan ikke aktivere mer enn " + 
                                MaxActivationCount + " lisenser";
                        }
                        else if (ActivatedLicenses > FreeLicenses)
                        {
                            result = "Du kan ikke aktivere mer enn " + 
                                FreeLicenses + " lisenser";
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Read by ExpireDate. The command closures use the constructor's lic parameter, which
        /// refers to the same object.
        /// </summary>
        private ZenvoriaLicenseClient _client;

        public LicenseItem(ZenvoriaLicenseClient lic, string customerId, string machineCode, string userName)
        {
            _client = lic;

            // Set through the property so that a change notification is raised; the command
            // closures read CustomerId when they run, not when they are built.
            CustomerId = customerId;

            // Enabled only with no validation error, ActivateAll and IsReadOnly false, and
            // ActivatedLicenses above 0, i.e. something is active to release.
            DeactivateLicenseCommand = new RelayCommand(() =>
            {
                // Checked before any service call so the user gets a clear message instead of a
                // communication failure.
                if (!Utilities.NetHelper.IsConnectedToInternet())
                {
                    WPF.WPFCommonDialogs.ShowInformationDialog("Du må være koblet til internett for å deaktivere lisenser. " +
                        "Sjekk dine tilkoblinger og evt brannvegginnstillinger og prøv på nytt.");
                    return;
                }

                CustomerIdInfo cidInfo = lic.CheckCustomerId(CustomerId);
                if (!cidInfo.CustomerIdOk)
                {
                    WPF.WPFCommonDialogs.ShowInformationDialog("Ugyldig lisens. Skriv inn gyldig lisens " +
                        "før du prøver å deaktivere et produkt");
                    return;
                }

                // The service call sends only the license key, not a count, so the prompt warns
                // that every license for the product on this machine is released.
                bool confirm = WPF.WPFCommonDialogs.ShowConfirmationDialog("Deaktivere lisens?",
                    string.Format("Dette vil deaktivere ALLE lisenser for " +
                    "'{0}' på denne maskinen og frigjøre dem for bruk på andre maskiner.\r\n" +
                    "Vil du deaktivere nå?", ProductName));

                if (confirm == false)
                {
                    return;
                }

                // The using block disposes the client after the call; Open is called before the
                // request.
                using (SubscriptionServiceClient client = new SubscriptionServiceClient())
                {
                    client.Open();
                    bool success = client.DeactivateLicenseKey(LicenseCheck.LPW, CustomerId,
                                    LicenseKey, userName);

                    if (success)
                    {
                        // Order matters. The stored license is removed first. Clearing LicenseKey
                        // refreshes ExpireDate, and setting ActivatedLicenses to 0 refreshes
                        // AvailableLicensesText. Only then are listeners told the product now has
                        // 0.
                        lic.RemoveLicense(ProductCode);

                        this.LicenseKey = null;
                        ActivatedLicenses = 0;

                        List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>(1);
                        KeyValuePair<string, int> kvp = new KeyValuePair<string, int>(ProductCode, 0);
                        list.Add(kvp);

                        RaiseProductLicensesActivated(list);

                        WPF.WPFCommonDialogs.ShowInformationDialog("Lisensen ble deaktivert");   
                    }
                    else
                    {
                        WPF.WPFCommonDialogs.ShowInformationDialog("Klarte ikke å deaktivere lisensen");
                    }
                }

            },
                                  () => this["ActivatedLicenses"] == null && 
                                      ActivateAll == false && 
                                      ActivatedLicenses > 0 &&
                                      IsReadOnly == false);

            // Enabled under the same conditions as deactivation plus TotalLicenses above 0. Here
            // ActivatedLicenses holds the user's requested count, which the indexer has already
            // checked against the cap and free licenses.
            ActivateLicenseCommand = new RelayCommand(() =>
            {
                if (!Utilities.NetHelper.IsConnectedToInternet())
                {
                    WPF.WPFCommonDialogs.ShowInformationDialog("Du må være koblet til internett for å aktivere lisenser. " +
                        "Sjekk dine tilkoblinger og evt brannvegginnstillinger og prøv på nytt.");
                    return;
                }

                CustomerIdInfo cidInfo = lic.CheckCustomerId(CustomerId);
                if (!cidInfo.CustomerIdOk)
                {
                    WPF.WPFCommonDialogs.ShowInformationDialog("Ugyldig lisens. Skriv inn gyldig lisens " +
                        "før du prøver å aktivere et produkt");
                    return;
                }

                bool confirm = WPF.WPFCommonDialogs.ShowConfirmationDialog("Aktivere lisens?",
                    string.Format("Dette vil aktivere {0} brukere for " +
                    "{1} på denne maskinen. Vil du aktivere nå?", ActivatedLicenses, ProductName));

                if (confirm == false)
                {
                    return;
                }

                using (SubscriptionServiceClient client = new SubscriptionServiceClient())
                {
                    client.Open();
                    // The requested count is sent as is; the server decides how many are actually
                    // granted for this machine code.
                    SubscriptionStatus info = client.RequestNewLicense(
                        int.Parse(ProductCode),
                        CustomerId,
                        machineCode,
                        ActivatedLicenses, LicenseCheck.LPW, userName);

                    if (info != null)
                    {
                        // A grant of 0 counts as failure and shows the server's ErrorMessage. On
                        // success, the returned key and special code are stored before LicenseKey
                        // and ActivatedLicenses adopt the server's figures, which may differ from
                        // the request.
                        if (info.ActivatedForThisMachineCode > 0)
                        {
                            lic.WriteLicense(CustomerId, info.LicenseKey, info.SpecialCode);
                            LicenseKey = info.LicenseKey;
                            ActivatedLicenses = info.ActivatedForThisMachineCode;

                            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>(1);
                            KeyValuePair<string, int> kvp = new KeyValuePair<string, int>(ProductCode, ActivatedLicenses);
                            list.Add(kvp);

                            RaiseProductLicensesActivated(list);

                            WPF.WPFCommonDialogs.ShowInformationDialog("Lisensen ble aktivert");
                        }
                        else
                        {
                            WPF.WPFCommonDialogs.ShowInformationDialog(info.ErrorMessage);
                        }
                    }
                    else
                    {
                        // A null status means no usable reply, as distinct from a refusal carrying
                        // an ErrorMessage.
                        WPF.WPFCommonDialogs.ShowInformationDialog("Det oppstod en feil ved henting av lisens");
                    }
                }               
            },
                                 () => this["ActivatedLicenses"] == null && 
                                       ActivateAll == false && 
                                       ActivatedLicenses > 0 &&
                                       TotalLicenses > 0 && 
                                       IsReadOnly == false);
        }

        /// <summary>
        /// Does nothing when read-only or when nothing is subscribed.
        /// </summary>
        protected void RaiseProductLicensesActivated(IEnumerable<KeyValuePair<string, int>> productCodeNrOfUsers)
        {
            if (IsReadOnly == false && ProductLicensesActivated != null)
            {
                ProductLicensesActivated(productCodeNrOfUsers);
            }
        }

        /// <summary>
        /// Raises the same ProductLicensesActivated event under the same conditions, so subscribers
        /// see activations and deactivations on one event.
        /// </summary>
        protected void RaiseProductLicensesDeactivated(IEnumerable<KeyValuePair<string, int>> productCodeNrOfUsers)
        {
            if (IsReadOnly == false && ProductLicensesActivated != null)
            {
                ProductLicensesActivated(productCodeNrOfUsers);
            }
        }
    }
}
