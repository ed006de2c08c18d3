using System.Collections.Generic;
using System.Windows;
using License.Gui.Subscriptions;
using ZENVORIALicense.Tools;

namespace License.Gui
{
    /// <summary>
    /// The licence overview for one product, opened when its licence is not valid or on the user's
    /// request.
    /// </summary>
    public static class LicenseWindow
    {
        /// <summary>
        /// Shows the overview of the product for the customer of its stored licence. True when the
        /// product has a valid licence or a running trial afterwards. With ReturnMode.Quit the
        /// application is shut down when it has not.
        /// </summary>
        public static bool? ShowDialog(Window owner, Application application, ReturnMode mode, ZenvoriaLicenseClient localClient,
            string productCode, string productName, string userName, ApplicationFamily family)
        {
            LicenseStatusInfo status = localClient.GetLicenseStatus(productCode);
            string customerId = status != null && status.CustomerInfo != null ? status.CustomerInfo.CustomerId : "";

            var viewModel = new LicenseOverViewViewModel(owner, localClient, customerId, userName,
                new[] { new KeyValuePair<string, string>(productCode, productName) }, family);
            var window = new LicenseOverViewWindow { ViewModel = viewModel };
            if (owner != null && owner.IsLoaded)
                window.Owner = owner;
            window.ShowDialog();

            status = localClient.GetLicenseStatus(productCode);
            bool valid = status != null && (status.LicenseOk || status.IsTrialVersion);
            if (!valid && mode == ReturnMode.Quit && application != null)
                application.Shutdown();
            return valid;
        }
    }
}
