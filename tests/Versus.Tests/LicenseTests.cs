/*
 * Runs the silent licence check against a file-based licence client whose storage lives in a fresh
 * temporary folder per test, then checks how one row of the licence overview computes its
 * available-licence figures and raises their change events. xUnit builds a new instance for each
 * test, so the constructor gives every test its own empty folder and Dispose removes it with all
 * its contents afterwards. Each check test first shapes the storage (nothing, a trial of some
 * days, a written key) and then calls CheckSilent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using License;
using License.Gui;
using License.Gui.Subscriptions;
using Xunit;
using ZENVORIALicense.Tools;

namespace Versus.Tests
{
	/// <summary>
	/// The licence check (005) as the program runs it, on the stand-in licence client, and the
	/// counts and texts of a row of the licence overview.
	/// </summary>
	public class LicenseTests : IDisposable
	{
		private const string Versus = "9830";
		/// <summary>
		/// A GUID in the name keeps the folders of repeated or parallel runs apart.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "versus-licence-" + Guid.NewGuid());
		private readonly ZenvoriaFileLicenseClient _client;

		public LicenseTests()
		{
			_client = new ZenvoriaFileLicenseClient(_folder);
		}

		public void Dispose()
		{
			if (Directory.Exists(_folder))
				Directory.Delete(_folder, true);
		}

		private LicenseCheckResult CheckSilent(bool requireRealLicense = false)
		{
			// Every check uses the same product id, name, user and family; only the real-licence
			// switch varies.
			return LicenseCheck.CheckLicenseSilent(_client, Versus, "Qualeria Versus", "user", ApplicationFamily.Qualeria, requireRealLicense);
		}

		[Fact]
		public void WithoutLicenceStorageTheCheckFails()
		{
			// With no storage initialised there is no result at all: the check throws rather than
			// returning an invalid result.
			Assert.Throws<MissingLicenseException>(() => CheckSilent());
		}

		[Fact]
		public void ARunningTrialPassesUnlessARealLicenceIsRequired()
		{
			_client.InitLicenseStorage(Versus, 14);

			var result = CheckSilent();
			Assert.True(result.IsValid);
			Assert.True(result.IsTrialLicense);
			Assert.False(CheckSilent(requireRealLicense: true).IsValid);
		}

		[Fact]
		public void AnExpiredTrialFails()
		{
			// Zero trial days gives a trial that has already run out, so the result is neither
			// valid nor counted as a trial.
			_client.InitLicenseStorage(Versus, 0);

			var result = CheckSilent();
			Assert.False(result.IsValid);
			Assert.False(result.IsTrialLicense);
		}

		[Fact]
		public void AStoredKeyThatCannotBeConfirmedIsRemovedAndFails()
		{
			_client.InitLicenseStorage(Versus, 0);
			Assert.True(_client.WriteLicense("1234", "SOME-KEY", ""));

			var result = CheckSilent();

			Assert.False(result.IsValid);
			// After the failed check the stored key is gone: the status read for the product id
			// reports an empty key.
			Assert.Equal("", _client.GetLicenseStatus(Versus).LicenseKey);
		}

		[Fact]
		public void AvailableLicencesFollowTheCapPerMachine()
		{
			var item = new LicenseItem(_client, "1234", "machine", "user") { TotalLicenses = 20, TotalLicensesForOtherMachines = 3, FreeLicenses = 17 };
			var changed = new List<string>();
			item.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

			// With no cap per machine the available count is simply the 17 free licences.
			Assert.Equal(17, item.AvailableLicenses);
			Assert.Equal("17", item.AvailableLicensesText);
			Assert.StartsWith("Det er 17 tilgjengelige", item.TooltipText);

			item.ActivatedLicenses = 2;
			// Only the event name is checked, so the row must raise AvailableLicensesText when
			// activations change.
			Assert.Contains("AvailableLicensesText", changed);

			item.MaxActivationCount = 4;
			Assert.Equal(4, item.AvailableLicenses);
			// With a cap of 4 and 2 activations the text shows the cap and, in brackets, 15, which
			// is the 17 free less the 2 activated.
			Assert.Equal("4 (15)", item.AvailableLicensesText);
			Assert.StartsWith("Det er satt en maks begrensning på 4", item.TooltipText);

			item.ActivatedLicenses = 17;
			// 17 activations exceed the cap of 4, so nothing is left and the text is a bare 0.
			Assert.Equal("0", item.AvailableLicensesText);
		}
	}
}
