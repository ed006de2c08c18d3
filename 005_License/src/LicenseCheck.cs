/*
 * Decides whether a product license on this machine is usable by combining the local license
 * client's stored status with the remote subscription service. The static constructor decrypts the
 * service password into LPW, which each product and subscription query then sends. The Today
 * property supplies the date for local status lookups and prefers the service's date. The license
 * checks read the local status and let CheckForValidLicense reconcile non-trial keys with the
 * server, which may write, replace or remove the local license. They then either report silently
 * or fall back to the interactive license window, while other helpers query subscription counts or
 * build purchased-product lists for the license screens.
 */
using System;
using System.Windows;
using ZENVORIALicense.Tools;
using License.Gui;
using License.Gui.Properties;
using License.Gui.Subscriptions;
using Utilities;
using WPF;
using System.Linq;
using System.Collections.Generic;
using System.Security.Principal;

namespace License
{
    public class LicenseCheck
    {
        public const int MaxCloudStorageGB = 100;

        /// <summary>
        /// Runs once before first use; if decryption throws, the failure is swallowed and LPW stays
        /// null until SetLPW supplies a value.
        /// </summary>
        static LicenseCheck()
        {
            _todayHasBeenFetched = false;
            try
            {
                LPW = Crypto.Decrypt(Settings.Default.eLPW, "USERSETTING$");
            }
            catch 
            {               
            }
        }

        /// <summary>
        /// Decrypted password passed to GetAvailableProducts and GetSubscriptionStatus; shared by
        /// all static members.
        /// </summary>
        internal static string LPW;
        /// <summary>
        /// Set only after the service supplied the date, so offline or failed fetches are retried
        /// on the next read of Today.
        /// </summary>
        private static bool _todayHasBeenFetched = false;
        private static DateTime? _today;

        /// <summary>
        /// Only a successful service fetch is cached: once set, that server date is returned
        /// unchanged for the rest of the process, while the local-clock fallback is recomputed on
        /// every read until a fetch succeeds.
        /// </summary>
        public static DateTime Today
        {
            get
            {
                if (!_todayHasBeenFetched || !_today.HasValue)
                {
                    try
                    {
                        if (NetHelper.IsConnectedToInternet())
                        {
                            using (var client = new SubscriptionServiceClient())
                            {
                                // A five-second send timeout keeps a slow server from stalling the
                                // first license check; on timeout the catch falls back to the
                                // local clock.
                                client.Endpoint.Binding.SendTimeout = new TimeSpan(0, 0, 5);
                                client.Open();
                                _today = client.GetToday();
                                _todayHasBeenFetched = true;
                            }
                        }
                        else
                            _today = DateTime.Now;
                    }
                    catch
                    {
                       _today = DateTime.Now;
                    }
                }

                return _today.Value;

            }
        }

        /// <summary>
        /// Replaces the shared password with the decryption of eLPW; unlike the static constructor,
        /// a decryption failure propagates to the caller.
        /// </summary>
        public static void SetLPW(string eLPW)
        {
            LPW = Crypto.Decrypt(eLPW, "USERSETTING$");
        }


        /// <summary>
        /// Wraps the full silent check with the current Windows account name and the desktop
        /// application family, reducing the result to its IsValid flag.
        /// </summary>
        [Obsolete("For backwards compatibility only")]
        public static bool CheckLicenseSilent(ZenvoriaLicenseClient localClient, string productCode, string productName, bool requireRealLicense = false)
        {
            var status = CheckLicenseSilent(localClient, productCode, productName, WindowsIdentity.GetCurrent().Name, 
                                           ApplicationFamily.DesktopApplications, requireRealLicense);
            if (status == null)
                return false;
            else
                return status.IsValid;
        }

        /// <summary>
        /// IsValid is decided by the final if/else chain, which overrides any flag from the server
        /// check while keeping its message. With requireRealLicense false a trial counts as valid;
        /// with true it needs LicenseOk like a paid license, and a status removed by the check
        /// gives false.
        /// </summary>
        public static LicenseCheckResult CheckLicenseSilent(ZenvoriaLicenseClient localClient, string productCode, string productName, 
                                        string userName, ApplicationFamily family, bool requireRealLicense = false)
        {
            //Will or will not save any possible new license

            bool licenseOk = true;
            var licenseResult = new LicenseCheckResult();
            if (localClient == null)
                throw new ArgumentNullException("localClient");

            // Uses the service-preferred date, so expiry is judged against the server's day when
            // it is reachable.
            var license = localClient.GetLicenseStatus(productCode, LicenseCheck.Today);
            if (license == null)
            {
                // IsValid is left at its default false.
                licenseResult.Message = "No license found";                
                return licenseResult;
            }
            licenseResult.IsTrialLicense = license.IsTrialVersion;

            // Trial licenses and keys of length zero skip the server reconciliation and are judged
            // on local data alone.
            if (!license.IsTrialVersion && license.LicenseKey.Length > 0)
            {
                // Passed by ref because the check may write a replacement key or remove the
                // license, and then re-reads the status into this variable.
                licenseResult = CheckForValidLicense(localClient, productCode, productName, false, userName, family, ref license);
            }

            // The check may have removed the licence, leaving no status.
            if (license == null)
                licenseResult.IsValid = false;
            else if (license.IsTrialVersion && !requireRealLicense)
                licenseResult.IsValid = true;
            else if (!license.LicenseOk || !licenseOk)
                licenseResult.IsValid = false;
            else
                licenseResult.IsValid = true;

            return licenseResult;
        }

        /// <summary>
        /// Returns true when every product with at least one purchased license has exactly one;
        /// products with zero licenses are ignored, so totals {0, 1, 1} give true and {1, 2} give
        /// false. If no product has any licenses, All over the empty sequence also gives true;
        /// offline the result is false.
        /// </summary>
        public static bool HasOneLicenseOnly(string customerId, string userName, ApplicationFamily family)
        {
            var core = new ZenvoriaLicenseCore();
            var machineId = core.GetZenvoriaMachineKey();

            var missingAll = false;

            if (NetHelper.IsConnectedToInternet())
            {
                using (var client = new SubscriptionServiceClient())
                {
                    client.Open();
                    var availableProducts = client.GetAvailableProducts(LPW, family);
                    // Product codes arrive as strings and are parsed to int for the query; a
                    // non-numeric code throws FormatException out of this method.
                    var productsStatus = client.GetSubscriptionStatus(customerId, machineId, availableProducts.Select(i => int.Parse(i.ProductCode)).ToArray(), LicenseCheck.LPW, userName);

                    missingAll = productsStatus.Where(p => p.TotalLicenses > 0).All(p => p.TotalLicenses == 1);
                }
            }
            return missingAll;
        }

        /// <summary>
        /// True only when the service is reachable and the first status entry with this product
        /// code has at least one activation for this machine id; offline, a null status list or no
        /// matching entry all give false.
        /// </summary>
        public static bool HasValidLicense(string customerId, string machineId, string productCode, string userName, ApplicationFamily family)
        {
            if (NetHelper.IsReallyConnectedToInternet)
            {
                using (var client = new SubscriptionServiceClient())
                {
                    client.Open();
                    var availableProducts = client.GetAvailableProducts(LPW, family);
                    var productsStatus = client.GetSubscriptionStatus(customerId, machineId, availableProducts.Select(i => int.Parse(i.ProductCode)).ToArray(), LicenseCheck.LPW, userName);
                    if (productsStatus != null)
                    {
                        var u = productsStatus.Where(s => s.ProductCode == productCode);
                        if (u.Any())
                        {
                            return u.First().ActivatedForThisMachineCode > 0;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Interactive variant: after the same local read and server reconciliation as the silent
        /// check, any failure opens the license window so the user can enter or fetch a key. The
        /// dialog itself is always asked to return a value; mode only decides whether a false
        /// answer shuts the application down.
        /// </summary>
        public static LicenseCheckResult CheckLicense(Application application, ZenvoriaLicenseClient localClient, string productCode, string productName, string userName, 
            ReturnMode mode, ApplicationFamily family)
        {
            if (localClient == null)
                throw new ArgumentNullException("localClient");
            var status = localClient.GetLicenseStatus(productCode, LicenseCheck.Today);
            var licenseResult = new LicenseCheckResult();
            if (status == null)
            {
                licenseResult.Message = "No license found";
                return licenseResult;
            }
            // Trials and empty keys skip the server check, so licenseResult.IsValid stays false
            // and such licenses always reach the license window below.
            if (!status.IsTrialVersion && status.LicenseKey.Length > 0)
            {
                licenseResult = CheckForValidLicense(localClient, productCode, productName, false, userName, family, ref status);
            }
            if (status == null || !status.LicenseOk || !licenseResult.IsValid)
            {
                //License check failed, check for license from LicenseWindow
                Window owner = application != null ? application.MainWindow : null;
                bool? res = LicenseWindow.ShowDialog(owner, application, ReturnMode.ReturnValue, localClient, productCode, productName, userName, family);
                // A false answer with an application present either shuts down in Shutdown mode or
                // leaves IsValid as the server check set it; otherwise a null answer counts as
                // false. With no application, as in the overload below, the dialog answer always
                // becomes IsValid.
                if (res.HasValue && !res.Value && application != null)
                {
                    if (mode == ReturnMode.Shutdown)
                    {
                        try
                        {
                            //Ugyldig produktnøkkel for den aktuelle klienten.
                            WPFCommonDialogs.ShowErrorDialog("Ugyldig produktnøkkel. Applikasjonen vil nå avslutte.");
                            application.Shutdown();
                        }
                        catch (Exception exp)
                        {
                            // Failures while showing the error or shutting down are logged, not
                            // rethrown, so the result is still returned.
                            FileUtils.LogError(exp, "Qualeria");
                        }
                    }
                }
                else
                {
                    licenseResult.IsValid = res.HasValue ? res.Value : false;
                }
            }
            // Taken from the status after reconciliation, which is null if the license was
            // removed.
            licenseResult.IsTrialLicense = status != null ? status.IsTrialVersion : false;
            return licenseResult;
        }

        public static LicenseCheckResult CheckLicense(ZenvoriaLicenseClient localClient, string productCode, string productName, 
                    string userName,
                    ApplicationFamily family)
        {
            // No application means no dialog owner and no shutdown; the license window answer is
            // returned in IsValid.
            return CheckLicense(null, localClient, productCode, productName, userName,  ReturnMode.ReturnValue, family);
        }

        /// <summary>
        /// Opens the activation flow only when none of the view model's items carries a key that
        /// the local core accepts for the view model's customer id; Any stops at the first valid
        /// key. The client is cast to the core license type, so any other client type throws
        /// InvalidCastException.
        /// </summary>
        public static void AutomaticActivation(ZenvoriaLicenseClient lic, LicenseOverViewViewModel viewModel)
        {
            bool hasAnyLicenses = viewModel.Items.Any(l => 
                {
                    if (!string.IsNullOrEmpty(l.LicenseKey))
                    {
                        var data = ((ZenvoriaLicenseCore)lic).CheckLicense(viewModel.CustomerId, l.LicenseKey);
                        return data.LicenseOk;
                    }
                    return false;
                });

            if (!hasAnyLicenses)
            {
                // Without internet nothing can be fetched, so the method returns without showing
                // any window.
                if (!NetHelper.IsConnectedToInternet())
                    return;

                using (new BusyCursor())
                {
                    // Items are fetched from the web service only once, and only with a valid
                    // license password.
                    if (viewModel.IsLicensePasswordValid && !viewModel.LicenseDataFetched)
                        viewModel.FillItemsFromWebService();
                }
                var LicenseCheckWindow = new LicenseQuickCheckWindow(viewModel);
                LicenseCheckWindow.Owner = Application.Current.MainWindow;
                var res = LicenseCheckWindow.ShowDialog();
                // Only an explicit false from the quick check opens the full overview window; true
                // or null ends the flow.
                if (res != null && !(res.GetValueOrDefault()))
                {
                    var viewWindow = new LicenseOverViewWindow() { Owner = Application.Current.MainWindow, ViewModel = viewModel };
                    res = viewWindow.ShowDialog();

                    // The view model is saved only when the overview window is confirmed with
                    // true.
                    if (res != null && res.GetValueOrDefault())
                        viewModel.Save();
                }
            }
        }

        /// <summary>
        /// Reconciles the local license for productCode with the subscription service and returns
        /// validity plus a user message; both call sites here pass silent false. If the server key
        /// differs from the local one and validates locally, the result is true and the server key
        /// is written; if it fails validation, false. An empty server key, no matching entry or a
        /// null list give false, and the same key gives true. An inactive service or no connection
        /// keeps the local LicenseOk. A false outcome removes the local license.
        /// </summary>
        private static LicenseCheckResult CheckForValidLicense(ZenvoriaLicenseClient localClient, string productCode, string productName, bool silent,
                string userName, ApplicationFamily family, ref LicenseStatusInfo status)
        {
            // Starting value; it is also what survives if an exception is thrown before any branch
            // assigns licenseOk.
            bool licenseOk = status != null && status.LicenseOk;
            var message = "";
            try
            {
                if (NetHelper.IsConnectedToInternet())
                {
                    using (SubscriptionServiceClient client = new SubscriptionServiceClient())
                    {
                        // A ten-second limit covers the availability probe; the longer
                        // thirty-second limit is set only once the system reports active, for the
                        // heavier product queries.
                        client.Endpoint.Binding.SendTimeout = new TimeSpan(0, 0, 10);
                        client.Open();
                        if (client.SystemActive())
                        {
                            client.Endpoint.Binding.SendTimeout = new TimeSpan(0, 0, 30);
                            var availableProducts = client.GetAvailableProducts(LPW, family);
                            var productsStatus = client.GetSubscriptionStatus(status.CustomerInfo.CustomerId, status.MachineId, availableProducts.Select(i => int.Parse(i.ProductCode)).ToArray(), LicenseCheck.LPW, userName);
                                    
                            if (productsStatus!=null)
                            {
                                var productStatus = productsStatus.FirstOrDefault(s => s.ProductCode == productCode);
                                if (productStatus != null)
                                {
                                    // Both keys are present but different: the server's key takes
                                    // precedence over the local one.
                                    if (!string.IsNullOrEmpty(productStatus.LicenseKey) && !string.IsNullOrEmpty(status.LicenseKey) && productStatus.LicenseKey != status.LicenseKey)
                                    {
                                        //Har ulik nøkkel, det er nøkkelen fra Qualeria som gjelder.
                                        LicenseInfo licenseInfo = null;
                                        licenseInfo = ((ZenvoriaLicenseCore)localClient).CheckLicense(status.CustomerInfo.CustomerId, productStatus.LicenseKey);
                                        //Lagre og sett verdi

                                        if (licenseInfo != null && licenseInfo.LicenseOk)
                                        {
                                            //Write new license
                                            licenseOk = true;
                                            // licenseOk is already true here, so if WriteLicense
                                            // returns false the old local license is kept rather
                                            // than removed.
                                            if (localClient.WriteLicense(status.CustomerInfo.CustomerId, productStatus.LicenseKey, productStatus.SpecialCode))
                                            {
                                                //Verifiser resultat
                                                status = localClient.GetLicenseStatus(productCode);
                                                if (!silent)
                                                    message = string.Format("Ny gyldig produktnøkkel ble automatisk hentet fra Qualeria. Denne er gyldig til {0}", status.ExpireDate.ToShortDateString());
                                            }
                                        }
                                        else
                                            licenseOk = false;
                                    }
                                    else if (string.IsNullOrEmpty(productStatus.LicenseKey))
                                    {
                                        //Not valid at Qualeria
                                        licenseOk = false;
                                    }
                                    else
                                        licenseOk = true;
                                }
                                else
                                    licenseOk = false;
                            }
                            else
                                licenseOk = false;
                        }
                        else
                        {
                            licenseOk = status.LicenseOk;
                        }
                    }
                }
                else
                {
                    licenseOk = status.LicenseOk;
                }
            }
            catch (Exception exp)
            {
                // Connection or service errors are logged; licenseOk keeps its last value, so a
                // valid local license still passes while an invalid one is removed in finally.
                if (!silent)
                    message = "Kan ikke koble til Holtes lisensserver. Eksisterende lisensdata brukes.";
                FileUtils.LogError(exp, "Qualeria");
            }
            finally
            {
                // Runs on every exit path. A false outcome replaces any earlier message with the
                // no-longer-valid message when a local key exists, then deletes the local license.
                if (!licenseOk)
                {
                    if (!silent && !string.IsNullOrEmpty(status.LicenseKey))
                    {
                        message = string.Format("Produktnøkkelen for {0} er ikke lenger gyldig.", productName);
                    }
                    //Remove license
                    localClient.RemoveLicense(productCode);
                }
                //Fetch return status
                try
                {
                    // Re-read so the caller's ref status reflects any write or removal; a failure
                    // here yields null, which callers treat as invalid.
                    status = localClient.GetLicenseStatus(productCode);
                }
                catch
                {
                    //Bør nok ikke skje
                    status = null;
                }
            }

            // IsValid reflects the reconciliation outcome, not the re-read status.
            var result = new LicenseCheckResult { IsValid = licenseOk, Message = message, IsTrialLicense = status != null ? status.IsTrialVersion : false };
            return result;
        }

        /// <summary>
        /// Builds one PurchasedProducts entry per subscribed product with at least one license,
        /// recording activations on this machine and an aggregate for other machines. Only empty
        /// ids are rejected; null passes these checks. Any failure is logged and shown as a
        /// warning, and the entries collected before the failure are returned.
        /// </summary>
        internal static IEnumerable<PurchasedProducts> GetPurchasedProducts(string customerId, string machineId, string userName, ApplicationFamily family)
        {
            if (machineId == string.Empty)
                throw new ArgumentNullException("machineId", "machineId must be given");
            if (customerId == string.Empty)
                throw new ArgumentNullException("customerId", "Customer id must be given");

            List<PurchasedProducts> res = new List<PurchasedProducts>();
            SubscriptionServiceClient client = null;
            try
            {
                using (new BusyCursor())
                {
                    client = new SubscriptionServiceClient();
                    client.Open();
                    var availableProducts = client.GetAvailableProducts(LPW, family);
                    
                    var productsStatus = client.GetSubscriptionStatus(customerId, machineId, availableProducts.Select(i => int.Parse(i.ProductCode)).ToArray(), LicenseCheck.LPW, userName);
                    foreach (var sub in productsStatus)
                    {
                        // Products with no purchased licenses are not listed.
                        if (sub.TotalLicenses == 0)
                            continue;

                        var purchsed = new PurchasedProducts();
                        purchsed.TotalPurchasedUsers = sub.TotalLicenses;
                        purchsed.ProductNumber = sub.ProductCode;
                        // First throws if no available product has this code; that exception ends
                        // the loop through the catch below.
                        purchsed.ProductName = availableProducts.First(p => sub.ProductCode == p.ProductCode).ProductName;
                        purchsed.MachineID = machineId;

                        // Example: TotalLicenses 5 with 1 activation here and 3 elsewhere adds an
                        // entry of 1 for this machine code and an entry of 3 under the
                        // other-machines marker.
                        if (sub.ActivatedForThisMachineCode > 0)
                        {
                            purchsed.AddMachineLicense(sub.ActivatedForThisMachineCode, sub.MachineCode, sub.ExpireDate, true, "");
                        }
                        if (sub.ActivatedForOtherMachineCodes > 0)
                        {
                            purchsed.AddMachineLicense(sub.ActivatedForOtherMachineCodes, "OTHERMACHINES", sub.ExpireDate, true, "");
                        }
                        // Init is called only after all machine entries have been added.
                        purchsed.Init();
                        res.Add(purchsed);
                    }
                }
            }
            catch (Exception exp)
            {
                FileUtils.LogError(exp, "Qualeria");
                WPFCommonDialogs.ShowWarningDialog(Application.Current.MainWindow, "En feil oppsto ved henting av lisensinformasjon fra Qualeria!");
            }
            finally
            {
                // The client is opened outside a using block, so it is closed here on both success
                // and failure.
                if (client != null)
                {
                    client.Close();
                }
            }
            return res;
        }
    }
}
