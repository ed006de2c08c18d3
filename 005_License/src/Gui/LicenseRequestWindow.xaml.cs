/*
 * Dialog that asks the subscription service for a license with more users on this machine. The
 * static ShowDialog builds the window, shows it modally and hands the possibly refreshed license
 * status back through its ref parameter. OK checks the entered count, requests a key online,
 * verifies it locally, writes it, and closes with true once the key is accepted.
 */
using System;
using System.Windows;
using License.Gui.Subscriptions;
using ZENVORIALicense.Tools;
using Utilities;
using WPF;

namespace License.Gui
{
	/// <summary>
	/// Dialog der brukere kan be om flere brukere.
	/// </summary>
	public partial class LicenseRequestWindow : LicenseClientBaseWindow
	{
		public PurchasedProducts PurchasedProducts { get; private set; }
		private readonly ZenvoriaLicenseClient _localClient;
		private LicenseStatusInfo _licenceInfo;
		private string _userId;
		private string _machineId;

		/// <summary>
		/// Private so that callers go through the static ShowDialog, which copies the status back.
		/// It throws when purchasedProducts, status or localClient is null, and a null userId
		/// becomes an empty string.
		/// </summary>
		private LicenseRequestWindow(System.Windows.Window owner, ZenvoriaLicenseClient localClient, PurchasedProducts purchasedProducts, ref LicenseStatusInfo status, string userId, string machineId)
		{
			if (purchasedProducts == null)
				throw new ArgumentNullException("purchasedProducts");
			if (status == null)
				throw new ArgumentNullException("status");
			if (localClient == null)
				throw new ArgumentNullException("localClient");

			_userId = userId ?? "";
			PurchasedProducts = purchasedProducts;
			_localClient = localClient;
			_licenceInfo = status;
			_machineId = machineId;

			Owner = owner;
			// Set before InitializeComponent so that XAML bindings resolve against this window,
			// such as PurchasedProducts.
			DataContext = this;

			InitializeComponent();
		}

		/// <summary>
		/// Show Dialog.
		/// </summary>
		/// <param name="owner">Owner of window.</param>
		/// <param name="localClient"></param>
		/// <param name="purchasedProducts"></param>
		/// <param name="status">Status info.</param>
		/// <param name="userId">UserName</param>
		/// <param name="machineId">MachineId</param>
		/// <returns></returns>
		public static bool? ShowDialog(System.Windows.Window owner, ZenvoriaLicenseClient localClient, PurchasedProducts purchasedProducts, ref LicenseStatusInfo status, string userId, string machineId)
		{
			var licenseUsersWindow = new LicenseRequestWindow(owner, localClient, purchasedProducts, ref status, userId, machineId);
			var res = licenseUsersWindow.ShowDialog();
			// Only a successful OK replaces _licenceInfo, so in every other case the caller gets
			// its original status back.
			status = licenseUsersWindow._licenceInfo;
			return res;
		}

		private void _cancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

		private void _okButton_Click(object sender, RoutedEventArgs e)
		{
			int numberOfRequestedUsers = 0;
			// Text that is not an integer goes to the warning in the else branch.
			if (int.TryParse(_numberOfRequestedUsers.Text, out numberOfRequestedUsers))
			{
				// Example: 10 purchased users with 3 used on other machines gives 7, so values
				// from 1 to 7 are accepted.
				int totalFreeLicenses = PurchasedProducts.TotalPurchasedUsers - PurchasedProducts.TotalUsedOtherMachineID;
				if (numberOfRequestedUsers > 0 && numberOfRequestedUsers <= totalFreeLicenses)
				{
					SubscriptionServiceClient subscriptionClient = null;
					try
					{
						// Without an internet connection nothing happens and the dialog stays
						// open.
						if (NetHelper.IsConnectedToInternet())
						{
							subscriptionClient = new SubscriptionServiceClient();
							subscriptionClient.Open();
							// ProductNumber must parse as an integer. Any exception here or later
							// is caught below without a message.
							var subStatus = subscriptionClient.RequestNewLicense(int.Parse(PurchasedProducts.ProductNumber), _licenceInfo.CustomerInfo.CustomerId, _machineId, numberOfRequestedUsers, LicenseCheck.LPW, _userId);
							if (subStatus != null)
							{
								if (subStatus.IsValid == false)
								{
									WPF.Dialog.ShowWarningDialog("Kan ikke hente produktnøkkel", subStatus.ErrorMessage);
								}
								else
								{
									// The returned key is checked by the local core first. A key
									// that fails this check is not written and the dialog stays
									// open.
									var verifyNewLicense = ((ZenvoriaLicenseCore)_localClient).CheckLicense(_licenceInfo.CustomerInfo.CustomerId, subStatus.LicenseKey);
									if (verifyNewLicense != null && verifyNewLicense.LicenseOk)
									{
										_localClient.WriteLicense(_licenceInfo.CustomerInfo.CustomerId, subStatus.LicenseKey, subStatus.SpecialCode);
										// The status is re-read so that NumberOfUsers in the
										// message reflects the key just written.
										_licenceInfo = _localClient.GetLicenseStatus(PurchasedProducts.ProductNumber);
										WPFCommonDialogs.ShowInformationDialog(this, string.Format("Det er laget en produktnøkkel med {0} brukere på denne maskinen.", _licenceInfo.NumberOfUsers));
										DialogResult = true;
										Close();
									}
								}
							}
						}
					}
					catch
					{
					}
					finally
					{
						// The service client is closed whether or not the request succeeded.
						if (subscriptionClient != null)
							subscriptionClient.Close();
					}
				}
				else
				{
					WPF.WPFCommonDialogs.ShowWarningDialog(this, string.Format("Antall brukere må være mellom 1 og {0}.", totalFreeLicenses.ToString()));
					// The text is selected and focused so the user can type a new value at once.
					_numberOfRequestedUsers.SelectAll();
					_numberOfRequestedUsers.Focus();
				}
			}
			else
			{
				WPF.WPFCommonDialogs.ShowWarningDialog(this, "Antall brukere må være et helt tall.");
				_numberOfRequestedUsers.SelectAll();
				_numberOfRequestedUsers.Focus();
			}
		}
	}
}
