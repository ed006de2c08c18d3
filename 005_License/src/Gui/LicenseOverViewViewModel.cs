/*
 * Backs a WPF license overview that keeps one LicenseItem per product and fills it from the local
 * license client and then from a subscription web service. It exposes commands to refresh,
 * activate, save and request prices for licenses. The other three constructors chain to the
 * eight-argument one, which wires the customer-id check and the commands before any items exist;
 * they then build Items through InitializeItems. Entering a customer id sets
 * IsLicensePasswordValid, which enables or disables every command and decides whether the web
 * service is queried. FillItemsFromWebService merges server subscription counts into the items,
 * and successful activations are passed on through ProductLicensesActivated.
 */
namespace License.Gui
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using WPF;

    using ZENVORIALicense.Tools;

    using Zaltaren.Infrastructure.Commanding;

    using Utilities;

    using License.Gui.MailServices;
    using License.Gui.Subscriptions;

    public class LicenseOverViewViewModel : NotifyObject
    {
        
        private bool _activateAll;
        private string _customerId;
        private string _machineCode;
        private string _userName;
        private ApplicationFamily _family;
        private bool _isLicensePasswordValid;
        private ICommand _getLicensesCommand;
        private ICommand _activateCommand;
        private ICommand _saveCommand;
        private ICommand _orderCommand;
        private System.Collections.ObjectModel.ObservableCollection<LicenseItem> _items;
        private LicenseItem _selectedItem;
        /// <summary>
        /// The same client the constructors receive as lic. The command lambdas capture lic
        /// directly, while InitializeItems, FillItemsFromWebService, HasNoLicenses, Save and the
        /// customer-id check use this field.
        /// </summary>
        private ZenvoriaLicenseClient _client;
        private bool _isReadOnly;

        /// <summary>
        /// Raised with pairs of product code and activated count after ActivateLicenses succeeds
        /// for at least one product. It is also forwarded from any item's own
        /// ProductLicensesActivated event.
        /// </summary>
        public event ProductLicensesActivatedEventHandler ProductLicensesActivated;

        /// <summary>
        /// Setting this true clears ActivateOnlyOne, but setting ActivateOnlyOne does not clear
        /// this. When both are true, ActivateCommand tests this one first, so activate-all wins.
        /// </summary>
        public bool ActivateAll
        {
            get { return _activateAll; }
            set
            {
                _activateAll = value;
                if (value)
                    ActivateOnlyOne = false;
                RaisePropertyChanged(() => ActivateAll);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; ActivateLicenses reads it itself to
        /// pick one license per purchased product.
        /// </summary>
        public bool ActivateOnlyOne { get; set; }

        public string CustomerId
        {
            get { return _customerId; }
            set
            {
                // The stored value is trimmed, so " 123 " becomes "123", while null and empty stay
                // as given. The resulting PropertyChanged runs
                // LicenseOverViewViewModel_PropertyChanged, which validates the id and copies it
                // to every item.
                _customerId = value;
                if (!string.IsNullOrEmpty(_customerId))
                    _customerId = _customerId.Trim();
                RaisePropertyChanged(() => CustomerId);
            }
        }

        public string MachineCode
        {
            get { return _machineCode; }
            set
            {
                _machineCode = value;
                RaisePropertyChanged(() => MachineCode);
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        /// <summary>
        /// Picks the product family that GetAvailableProducts returns in FillItemsFromWebService.
        /// It raises no change notification, and the constructors set it before InitializeItems,
        /// which may query the server with it.
        /// </summary>
        public ApplicationFamily Family
        {
            get { return _family; }
            set
            {
                _family = value;
            }
        }

        /// <summary>
        /// True only after the client accepts the current customer id. All four commands are
        /// disabled while it is false, and InitializeItems then skips the web service.
        /// </summary>
        public bool IsLicensePasswordValid
        {
            get { return _isLicensePasswordValid; }
            set
            {
                _isLicensePasswordValid = value;
                RaisePropertyChanged(() => IsLicensePasswordValid);
            }
        }

        public ICommand GetLicensesCommand
        {
            get
            {
                return _getLicensesCommand;
            }
            set
            {
                _getLicensesCommand = value;
                RaisePropertyChanged(() => GetLicensesCommand);
            }
        }

        public ICommand ActivateCommand
        {
            get
            {
                return _activateCommand;
            }
            set
            {
                _activateCommand = value;
                RaisePropertyChanged(() => ActivateCommand);
            }
        }

        public ICommand SaveLicenseCommand
        {
            get
            {
                return _saveCommand;
            }
            set
            {
                _saveCommand = value;
                RaisePropertyChanged(() => SaveLicenseCommand);
            }
        }

        public ICommand OrderCommand
        {
            get
            {
                return _orderCommand;
            }
            set
            {
                _orderCommand = value;
                RaisePropertyChanged(() => OrderCommand);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<LicenseItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public LicenseItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        /// <summary>
        /// Set true by FillItemsFromWebService after a complete fetch. ActivateLicenses fetches
        /// first only while it is false; a failed fetch leaves it unchanged, so a later activation
        /// tries again.
        /// </summary>
        public bool LicenseDataFetched { get; set; }

        /// <summary>
        /// When true, items are built without local license status, server keys are not copied into
        /// items, Save does nothing and every command is disabled.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                SendPropertyChanged("IsReadOnly");
            }
        }

        public LicenseOverViewViewModel(Window ownerWindow, ZenvoriaLicenseClient lic, string customerId, string userName, string companyName, string contactPerson, string email, string phone)
        {
            // Subscribed before CustomerId is assigned below, so that assignment already runs the
            // customer-id validation and sets IsLicensePasswordValid.
            this.PropertyChanged += LicenseOverViewViewModel_PropertyChanged;

            this._client = lic;
           
            // Created before CustomerId is set, so the handler's loop over Items runs on an empty
            // collection. InitializeItems later adds to this same collection.
            this.Items = new System.Collections.ObjectModel.ObservableCollection<LicenseItem>();
            // Local machine key; the read-only constructor replaces it afterwards with an explicit
            // machine id.
            this.MachineCode = lic.GetZenvoriaMachineKey();

            CustomerId = customerId; 
            UserName = userName;

            // Refreshes counts from the server. FillItemsFromWebService reports its own failures,
            // so this catch covers what happens outside it, such as the connectivity check.
            GetLicensesCommand = new RelayCommand(() =>
            {
                try
                {
                    if (!NetHelper.IsConnectedToInternet())
                    {
                        WPFCommonDialogs.ShowInformationDialog("Du må være koblet til internett for å hente ned lisensinformasjon. Sjekk dine tilkoblinger og evt brannvegginnstillinger og prøv på nytt.");
                        return;
                    }
                    using (new BusyCursor())
                    {
                        FillItemsFromWebService();
                    }
                }
                catch (Exception ex)
                {
                    FileUtils.LogError(ex, "Qualeria");
                    WPFCommonDialogs.ShowWarningDialog("En feil oppstod under henting av lisensinformasjon fra Qualeria. Sjekk at du har tilgang til internett og prøv igjen.");
                }
            },
                () => IsLicensePasswordValid && !IsReadOnly);

            // The mode is chosen in order: ActivateAll, then ActivateOnlyOne, then the counts
            // typed into each item. Only the first passes activateAll true. The other two differ
            // only in dialog text, because ActivateLicenses reads ActivateOnlyOne itself.
            ActivateCommand = new RelayCommand(() =>
            {
                if (ActivateAll)
                {
                    string msgText = "Dette valget vil lisensiere alle kjøpte programmer på denne maskinen.\r\nVil du aktivere alle lisenser nå?";
                    string msgHeader = "Aktivere alle lisenser";
                    ActivateLicenses(lic, msgHeader, msgText, true);
                }
                else if (ActivateOnlyOne)
                {
                    string msgText = "Dette valget vil aktivere 1 lisens pr kjøpte produkt.\r\nVil du aktivere lisenser nå?";
                    string msgHeader = "Aktivere 1 lisens";
                    ActivateLicenses(lic, msgHeader, msgText, false);
                }
                else
                {
                    string msgText = "Dette valget vil aktivere det antall lisenser som er skrevet inn på denne maskinen.\r\nVil du aktivere lisenser nå?";
                    string msgHeader = "Aktivere valgte lisenser";
                    ActivateLicenses(lic, msgHeader, msgText, false);
                }
            },
                () => IsLicensePasswordValid && !IsReadOnly);

            // Checks the selected item's typed key with the local client and fetches the product's
            // trial status during one busy period. An invalid key shows the remaining trial days
            // when there are any (5 days gives a message naming 5) and the plain message
            // otherwise. A valid key is written with the special code from the local status.
            SaveLicenseCommand = new RelayCommand(() =>
            {
                LicenseInfo res = null;
                LicenseStatusInfo ls = null;
                using (new BusyCursor())
                {
                    res = lic.CheckLicense(CustomerId, SelectedItem.LicenseKey);
                    ls = lic.GetLicenseStatus(SelectedItem.ProductCode);
                }
                if (res == null || !res.LicenseOk)
                {
                    string msgText = "Produktnøkkelen er ikke gyldig. Fyll inn korrekt produktnøkkel og prøv igjen.";
                    if (ls != null && ls.RemainingTrialDays > 0)
                        msgText = string.Format("Produktnøkkelen er ikke gyldig. Det er er {0} prøvedager igjen. Fyll inn korrekt produktnøkkel og prøv igjen.", ls.RemainingTrialDays);

                    WPFCommonDialogs.ShowWarningDialog(msgText);
                }
                else
                {
                    try
                    {
                        using (new BusyCursor())
                        {
                            lic.WriteLicense(CustomerId, SelectedItem.LicenseKey, ls.SpecialCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        FileUtils.LogError(ex, "Qualeria");
                        WPFCommonDialogs.ShowWarningDialog("Klarte ikke å lagre produktnøkkel! Rett opp eventuelle feil og prøv igjen.");
                    }
                }
            },

            () => IsLicensePasswordValid && SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.LicenseKey) && !IsReadOnly);

            // Opens a price-request dialog with one row per item, each carrying its purchased
            // TotalLicenses. After OK, only rows with OrderAmount above zero are sent; if none
            // qualify, nothing is sent and no message appears. A service Result of 0 counts as
            // success; anything else shows the service message, or no extra text when the reply is
            // null.
            OrderCommand = new RelayCommand(() =>
            {
                try
                {
                    List<OrderItem> li = new List<OrderItem>();
                    foreach (var licenseItem in Items)
                    {
                        li.Add(new OrderItem() { ProductCode = licenseItem.ProductCode, ProductName = licenseItem.ProductName, LicenseCount = licenseItem.TotalLicenses });
                    }

                    OrderProductsViewModel ovm = new OrderProductsViewModel(li)
                                                     {
                                                         ContactPersonName = contactPerson, 
                                                         Email = email, 
                                                         Phone = phone 
                                                     };
                    OrderProductsUserControl oc = new OrderProductsUserControl { ViewModel = ovm };
                    var dlg = new Dialog(ownerWindow, oc, "Hent pristilbud på nye moduler") { Width = 500, Height = 600 };
                    if (dlg.ShowDialog() == true)
                    {
                        using (var ws = new EmailServiceClient())
                        {
                            var products = new List<ProductRequest>();
                            foreach (var prod in ovm.Items.Where(i => i.OrderAmount > 0))
                            {
                                // Convert.ToInt32 throws for a non-numeric product code, and the
                                // outer catch then shows the exception through ErrorDialog.
                                var pr = new ProductRequest()
                                {
                                    ProductCode = Convert.ToInt32(prod.ProductCode),
                                    ProductName = prod.ProductName,
                                    RequestAmount = prod.OrderAmount
                                };
                                products.Add(pr);
                            }

                            if (products.Count > 0)
                            {
                                var address = "leads@qualeria.example";
                                var orderRequest = new OrderRequest()
                                {
                                    Requests = products.ToArray(),
                                    UserEmail = ovm.Email,
                                    UserPhone = ovm.Phone,
                                    UserFullName = ovm.ContactPersonName,
                                    UserLogin = UserName,
                                    Comment = ovm.Comment
                                };
                                var res = ws.SendOrderRequest(LicenseCheck.LPW, CustomerId, orderRequest, address);
                                if (res != null && res.Result == 0)
                                {
                                    WPFCommonDialogs.ShowInformationDialog("Epost med forespørsel om pris ble sendt");
                                }
                                else
                                    WPFCommonDialogs.ShowWarningDialog(string.Format("Kunne ikke sende epost med forespørsel om pris\r\n{0}", res != null ? res.Message : string.Empty));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorDialog.ShowDialog(e);
                }
            },
                () => IsLicensePasswordValid && !IsReadOnly);
        }

        /// <summary>
        /// Loads the family's product list from the subscription service; without an internet
        /// connection no items are created. The base constructor has already validated the customer
        /// id, so InitializeItems can fetch server counts at once.
        /// </summary>
        public LicenseOverViewViewModel(Window ownerWindow, ZenvoriaLicenseClient lic, string customerId, string userName, ApplicationFamily family,
            string companyName = null, string contactPerson = null, string email = null, string phone = null) 
            : this(ownerWindow, lic, customerId, userName, companyName, contactPerson, email, phone)
        {
            this.Family = family;
            if (NetHelper.IsConnectedToInternet())
            {
                using (var res = new SubscriptionServiceClient())
                {
                    res.Open();
                    var prods = res.GetAvailableProducts(LicenseCheck.LPW, family);
                    InitializeItems(prods.Select(p => new KeyValuePair<string, string>(p.ProductCode, p.ProductName)).ToArray());
                }
            }
        }

        /// <summary>
        /// Uses the caller's product code and name pairs instead of asking the server for the list.
        /// </summary>
        public LicenseOverViewViewModel(Window ownerWindow, ZenvoriaLicenseClient lic, string customerId, string userName, IEnumerable<KeyValuePair<string, string>> productCodes, ApplicationFamily family,
            string companyName = null, string contactPerson = null, string email = null, string phone = null)
            : this(ownerWindow, lic, customerId, userName, companyName, contactPerson, email, phone)
        {
            this.Family = family;
            InitializeItems(productCodes);
        }


        /// <summary>
        /// Passes empty contact fields. IsReadOnly and MachineCode are set after the base
        /// constructor but before InitializeItems, so items get the read-only flag and the
        /// overriding machine id, and any server query uses that id. Commands read IsReadOnly when
        /// evaluated, so they are disabled too.
        /// </summary>
        public LicenseOverViewViewModel(Window ownerWindow, ZenvoriaLicenseClient lic, string customerId, string userName,
                                        IEnumerable<KeyValuePair<string, string>> productCodes, ApplicationFamily family, bool isReadOnly, string overrideMachineId)
            : this(ownerWindow, lic, customerId, userName, "", "", "", "")
        {
            IsReadOnly = isReadOnly;
            this.MachineCode = overrideMachineId;
            this.Family = family;
            InitializeItems(productCodes);
        }

        /// <summary>
        /// Builds one item per pair, using Key as product code and Value as name. Pairs are ordered
        /// by key as strings, so "10" sorts before "2". Local state is added unless read-only, and
        /// server state is merged once afterwards if the id is valid and the machine is online.
        /// </summary>
        private void InitializeItems(IEnumerable<KeyValuePair<string, string>> productCodes)
        {
            LicenseItem li;
            foreach (var product in productCodes.OrderBy(p => p.Key))
            {
                li = new LicenseItem(_client, CustomerId, MachineCode, UserName) {ProductCode = product.Key, ProductName = product.Value, IsReadOnly = IsReadOnly};
                if (!IsReadOnly)
                {
                    var ls = _client.GetLicenseStatus(li.ProductCode);
                    if (ls != null)
                    {
                        // A valid local license supplies the installed user count and key;
                        // otherwise only the trial flag is kept. Trial days and special code are
                        // copied in both cases.
                        if (ls.LicenseOk)
                        {
                            li.ActivatedLicenses = ls.NumberOfUsers;
                            li.LicenseKey = ls.LicenseKey;
                        }
                        else
                            li.IsTrialLicense = ls.IsTrialVersion;
                        li.TrialDays = ls.RemainingTrialDays;
                        li.SpecialCode = ls.SpecialCode;
                    }
                }
                Items.Add(li);
                // Every item event is re-raised by this view model through
                // item_ProductLicensesActivated.
                li.ProductLicensesActivated += new LicenseItem.ProductLicensesActivatedEventHandler(item_ProductLicensesActivated);
            }

            using (new BusyCursor())
            {
                // Skipped when the customer id is invalid or the machine is offline. Items then
                // show only local data, and LicenseDataFetched stays false.
                if (IsLicensePasswordValid && NetHelper.IsConnectedToInternet())
                {
                    FillItemsFromWebService();
                }
            }
        }

        private void item_ProductLicensesActivated(IEnumerable<KeyValuePair<string, int>> licenseInfo)
        {
            RaiseProductLicensesActivated(licenseInfo);
        }

        /// <summary>
        /// Checks connectivity and fetches server counts if they have not been fetched yet. It
        /// stops when no product has purchased licenses, asks for confirmation, and then requests
        /// licenses per product over one service connection.
        /// </summary>
        private void ActivateLicenses(ZenvoriaLicenseClient lic, string msgHeader, string msgText, bool activateAll)
        {
            if (!NetHelper.IsConnectedToInternet())
            {
                WPFCommonDialogs.ShowInformationDialog("Du må være koblet til internett for å hente ned lisensinformasjon. Sjekk dine tilkoblinger og evt brannvegginnstillinger og prøv på nytt.");
                return;
            }

            if (!LicenseDataFetched)
            {
                using (new BusyCursor())
                    FillItemsFromWebService();
            }

            if (Items.Count(i => i.TotalLicenses > 0) == 0)
            {
                WPFCommonDialogs.ShowInformationDialog("Du har ingen gyldige lisensavtaler og kan ikke aktivere lisenser.\r\nKontakt Qualeria på telefon 55501234 eller epost salg@qualeria.example for å kjøpe lisenser.");
                return;
            }

            bool res = WPFCommonDialogs.ShowConfirmationDialog(msgHeader, msgText);
            if (res)
            {
                List<KeyValuePair<string, int>> actList = new List<KeyValuePair<string, int>>(14);
                List<ActivationResult> errors = new List<ActivationResult>();
                int? num = null;
                using (new BusyCursor())
                using (var ws = new SubscriptionServiceClient())
                {
                    ws.Open();
                    foreach (var item in Items)
                    {
                        // Requested count per product. With activate-all it is every free license
                        // (AvailableLicenses 3 asks for 3). With one-per-product it is 1 for each
                        // purchased product with a free license, else 0. Otherwise it is the
                        // number the user typed into ActivatedLicenses.
                        num = activateAll ? item.AvailableLicenses : (ActivateOnlyOne ? (item.TotalLicenses > 0 && item.FreeLicenses > 0 ? 1 : 0) : item.ActivatedLicenses);
                        // A requested count on a product with no subscription is reported and
                        // skipped. So is a count above AvailableLicenses, for example 4 requested
                        // when 3 are available.
                        if (item.TotalLicenses == 0 && num > 0)
                        {
                            errors.Add(new ActivationResult() { Message = string.Format("{0}: Kan ikke aktivere uten gyldig abonnement", item.ProductName), Order = 1 });
                            continue;
                        }

                        if (num > item.AvailableLicenses)
                        {
                            errors.Add(new ActivationResult() { Message = string.Format("{0}: Kan ikke aktivere, det er ikke nok ledige lisenser", item.ProductName), Order = 1 });
                            continue;
                        }

                        if (num > 0)
                        {
                            var status = lic.GetLicenseStatus(item.ProductCode);
                            // No request is sent when the local license is already a non-trial one
                            // for exactly this many users, so rerunning activation does not repeat
                            // it. Such products add no message.
                            if (status != null && !status.IsTrialVersion && status.NumberOfUsers == num)
                            {
                                continue;
                            }

                            var subsSts = ws.RequestNewLicense(int.Parse(item.ProductCode), CustomerId, MachineCode, num.Value,
                                                               LicenseCheck.LPW, UserName);
                            // On success the item takes the server's count and key, the license is
                            // written locally with the server's special code, and the product
                            // joins actList. A failure shows the server message, or a generic text
                            // when the reply is null.
                            if (subsSts != null && subsSts.IsValid)
                            {
                                item.ActivatedLicenses = subsSts.ActivatedForThisMachineCode;
                                item.LicenseKey = subsSts.LicenseKey;
                                item.IsTrialLicense = false;
                                var specialCode = subsSts.SpecialCode;
                                lic.WriteLicense(CustomerId,
                                    item.LicenseKey, specialCode);
                                actList.Add(new KeyValuePair<string, int>(item.ProductCode, subsSts.ActivatedForThisMachineCode));
                                errors.Add(new ActivationResult() {Message = string.Format("{0}: {1}", item.ProductName, "Produktet ble aktivert"), Order = 0});
                            }
                            else
                                errors.Add(new ActivationResult() {Message = string.Format("{0}: {1}", item.ProductName, subsSts != null ? subsSts.ErrorMessage : "Ukjent feil"), Order = 2});
                        }
                    }
                }

                // Successes are entries too, so the all-activated text appears only when no
                // product produced a message, for example when every count was 0 or already
                // active. GroupBy keeps groups in order of each Order value's first appearance, so
                // Order groups the rows but does not sort them. A blank line separates the groups.
                if (errors.Count > 0)
                {
                    var sb = new System.Text.StringBuilder();
                    sb.AppendLine("Aktiveringsresultat:");
                    foreach (var item in errors.GroupBy(m => m.Order))
                    {
                        foreach (var err in item)
                            sb.AppendLine(err.Message);
                        sb.AppendLine();
                    }
                    WPFCommonDialogs.ShowInformationDialog(sb.ToString());
                }
                else
                {
                    WPFCommonDialogs.ShowInformationDialog("Alle valgte lisenser ble aktivert.");
                }

                // Subscribers are told of every activation, whatever else was reported.
                if(actList.Count>0)
                    RaiseProductLicensesActivated(actList);
            }
        }

        /// <summary>
        /// Gets the family's product list, then asks for subscription status of those codes, as
        /// integers, for this customer, machine and user. It copies the counts into items with a
        /// matching ProductCode and ignores statuses with no matching item. Any exception,
        /// including a non-numeric code in int.Parse, is logged and shown, and LicenseDataFetched
        /// keeps its previous value.
        /// </summary>
        internal void FillItemsFromWebService()
        {
            try
            {
                using (var ws = new SubscriptionServiceClient())
                {
                    ws.Open();
                    var prods = ws.GetAvailableProducts(LicenseCheck.LPW, Family);
                    var ss =
                        ws.GetSubscriptionStatus(CustomerId, MachineCode,
                                                 prods.Select(i => int.Parse(i.ProductCode)).ToArray(), LicenseCheck.LPW, UserName);
                    LicenseItem li;
                    foreach (var prod in ss)
                    {
                        li = Items.FirstOrDefault(p => p.ProductCode == prod.ProductCode);
                        if (li != null)
                        {
                            li.TotalLicenses = prod.TotalLicenses;
                            li.ActivatedLicenses = prod.ActivatedForThisMachineCode;
                            li.TotalLicensesForOtherMachines = prod.ActivatedForOtherMachineCodes;
                            li.MaxActivationCount = prod.MaximumLicenseCountForOneMachineCode;
                            li.FreeLicenses = prod.AvailableLicenses;
                            // Unless read-only, the server key replaces a differing local one. An
                            // empty server key also removes the product's local license through
                            // the client.
                            if (!IsReadOnly && li.LicenseKey != prod.LicenseKey)
                            {
                                li.LicenseKey = prod.LicenseKey;
                                if (string.IsNullOrEmpty(prod.LicenseKey)) _client.RemoveLicense(prod.ProductCode);
                            }
                            li.SpecialCode = prod.SpecialCode;
                        }
                    }
                    LicenseDataFetched = true;
                }
            }
            catch (Exception ex)
            {
                FileUtils.LogError(ex, "Qualeria");
                WPFCommonDialogs.ShowInformationDialog("Klarte ikke å kommunisere med Holtes lisensserver.");
            }
        }

        /// <summary>
        /// Returns true unless some item's key passes the client check, and stops at the first
        /// valid one. Empty Items, or items without keys, give true.
        /// </summary>
        public bool HasNoLicenses()
        {
            bool res = true;
            foreach (var item in this.Items)
            {
                if (!string.IsNullOrEmpty(item.LicenseKey))
                {
                    var r = _client.CheckLicense(CustomerId, item.LicenseKey);
                    if (r != null && r.LicenseOk)
                    {
                        res = false;
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// A customer-id change re-validates through the client and pushes the id to each item; a
        /// null or empty id is invalid without calling the client. An ActivateAll change copies the
        /// flag to each item.
        /// </summary>
        void LicenseOverViewViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CustomerId")
            {
                if (!string.IsNullOrEmpty(CustomerId))
                {
                    string enteredCust = CustomerId.Trim();
                    var custOk = _client.CheckCustomerId(enteredCust);
                    IsLicensePasswordValid = custOk.CustomerIdOk;
                }
                else
                    IsLicensePasswordValid = false;

                if (Items != null)
                {
                    foreach (var item in Items)
                        item.CustomerId = CustomerId;
                }
            }
            else if (e.PropertyName == "ActivateAll")
            {
                if(Items!= null)
                {
                    foreach(var item in Items)
                    {
                        item.ActivateAll = ActivateAll;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the local license for each item whose key passes the check, using that item's
        /// special code. Items without a key are left alone, and nothing happens in read-only mode.
        /// </summary>
        public void Save()
        {
            if (Items == null || IsReadOnly)
                return;

            foreach (var item in Items)
            {
                if (!string.IsNullOrEmpty(item.LicenseKey))
                {
                    var res = _client.CheckLicense(CustomerId, item.LicenseKey);
                    if (res.LicenseOk)
                    {
                        _client.WriteLicense(CustomerId, item.LicenseKey, item.SpecialCode);
                    }
                }
            }

        }

        /// <summary>
        /// Each pair is a product code and the count activated on this machine; nothing happens
        /// without subscribers.
        /// </summary>
        protected void RaiseProductLicensesActivated(IEnumerable<KeyValuePair<string, int>> productCodeNrOfUsers)
        {
            if (ProductLicensesActivated != null)
                ProductLicensesActivated(productCodeNrOfUsers);
        }

        /// <summary>
        /// One line of the activation summary. Order 0 marks success, 1 a product refused before
        /// any request, and 2 a server failure.
        /// </summary>
        private class ActivationResult
        {
            public string Message { get; set; }
            public int Order { get; set; }
        }
       
        public delegate void ProductLicensesActivatedEventHandler(IEnumerable<KeyValuePair<string, int>> productCodeNrOfUsers);
    }
}
