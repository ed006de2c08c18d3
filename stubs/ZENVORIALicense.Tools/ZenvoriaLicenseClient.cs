// Stand-in for the maker's licence library (ZENVORIALicense.Tools), written from the calls in
// 005_License and 006_VersusApp. It keeps each product's licence and trial status in a local file.
// No key format is known, so it accepts no key: CheckLicense and CheckCustomerId always answer
// not OK, and a stored key never makes a licence valid. A trial runs from the first
// InitLicenseStorage of the product for the given number of days, by the real date.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ZENVORIALicense.Tools
{
    /// <summary>
    /// Result of checking a licence key.
    /// </summary>
    public class LicenseInfo
    {
        public bool LicenseOk { get; set; }

        public DateTime ExpireDate { get; set; }
    }

    /// <summary>
    /// A customer number and whether it was accepted.
    /// </summary>
    public class CustomerIdInfo
    {
        public string CustomerId { get; set; }

        public bool CustomerIdOk { get; set; }
    }

    /// <summary>
    /// The stored licence status of a product.
    /// </summary>
    public class LicenseStatusInfo
    {
        public bool IsTrialVersion { get; set; }

        public int RemainingTrialDays { get; set; }

        public bool LicenseOk { get; set; }

        /// <summary>
        /// "" when no key is stored.
        /// </summary>
        public string LicenseKey { get; set; }

        public string SpecialCode { get; set; }

        public CustomerIdInfo CustomerInfo { get; set; }

        public string MachineId { get; set; }

        public DateTime ExpireDate { get; set; }

        public int NumberOfUsers { get; set; }
    }

    /// <summary>
    /// Thrown when there is no licence storage on this machine.
    /// </summary>
    public class MissingLicenseException : Exception
    {
        public MissingLicenseException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Machine fingerprint and key verification.
    /// </summary>
    public class ZenvoriaLicenseCore
    {
        /// <summary>
        /// A fingerprint of this machine, the same at every call.
        /// </summary>
        public string GetZenvoriaMachineKey()
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.ProcessorCount));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "");
            }
        }

        /// <summary>
        /// No key can be verified here: the answer is always not OK.
        /// </summary>
        public LicenseInfo CheckLicense(string customerId, string licenseKey)
        {
            return new LicenseInfo { LicenseOk = false, ExpireDate = DateTime.MinValue };
        }

        /// <summary>
        /// No customer number can be verified here: the answer is always not OK.
        /// </summary>
        public CustomerIdInfo CheckCustomerId(string customerId)
        {
            return new CustomerIdInfo { CustomerId = customerId, CustomerIdOk = false };
        }
    }

    /// <summary>
    /// Keeps the licence status of each product: a trial period and a stored key.
    /// </summary>
    public abstract class ZenvoriaLicenseClient : ZenvoriaLicenseCore
    {
        /// <summary>
        /// The stored entry of the product, or null.
        /// </summary>
        protected abstract XElement ReadEntry(string productCode);

        protected abstract void WriteEntry(string productCode, XElement entry);

        /// <summary>
        /// True when licence storage exists on this machine.
        /// </summary>
        protected abstract bool StorageExists { get; }

        /// <summary>
        /// Creates the product's storage and starts its trial now. A product that has storage
        /// already keeps its trial as it is.
        /// </summary>
        public void InitLicenseStorage(string productCode, int trialDays)
        {
            if (ReadEntry(productCode) != null)
                return;
            WriteEntry(productCode, new XElement("License",
                new XElement("TrialStart", DateTime.Now.ToString("o")),
                new XElement("TrialDays", trialDays),
                new XElement("CustomerId", ""),
                new XElement("LicenseKey", ""),
                new XElement("SpecialCode", "")));
        }

        public LicenseStatusInfo GetLicenseStatus(string productCode)
        {
            return GetLicenseStatus(productCode, DateTime.Now);
        }

        /// <summary>
        /// The product's status on the given date, or on the real date when that is later. Null
        /// when nothing is stored for the product.
        /// </summary>
        public LicenseStatusInfo GetLicenseStatus(string productCode, DateTime today)
        {
            if (!StorageExists)
                throw new MissingLicenseException("No licence storage on this machine.");
            XElement entry = ReadEntry(productCode);
            if (entry == null)
                return null;

            DateTime now = today > DateTime.Now ? today : DateTime.Now;
            string trialStartText = (string)entry.Element("TrialStart");
            bool hasTrial = !string.IsNullOrEmpty(trialStartText);
            DateTime trialEnd = hasTrial ? DateTime.Parse(trialStartText, null, System.Globalization.DateTimeStyles.RoundtripKind).AddDays((int)entry.Element("TrialDays")) : DateTime.MinValue;
            bool trialRunning = hasTrial && now < trialEnd;
            string customerId = (string)entry.Element("CustomerId") ?? "";
            string licenseKey = (string)entry.Element("LicenseKey") ?? "";
            LicenseInfo key = CheckLicense(customerId, licenseKey);

            return new LicenseStatusInfo
            {
                IsTrialVersion = trialRunning,
                RemainingTrialDays = trialRunning ? (int)Math.Ceiling((trialEnd - now).TotalDays) : 0,
                LicenseOk = licenseKey.Length > 0 && key.LicenseOk,
                LicenseKey = licenseKey,
                SpecialCode = (string)entry.Element("SpecialCode") ?? "",
                CustomerInfo = new CustomerIdInfo { CustomerId = customerId },
                MachineId = GetZenvoriaMachineKey(),
                ExpireDate = licenseKey.Length > 0 ? key.ExpireDate : trialEnd,
                NumberOfUsers = trialRunning || key.LicenseOk ? 1 : 0
            };
        }

        /// <summary>
        /// Stores the key for the product it belongs to. The product is not known from a key that
        /// can't be read, so the key is kept for each product that has storage; it never makes a
        /// licence valid. True when it was stored.
        /// </summary>
        public bool WriteLicense(string customerId, string licenseKey, string specialCode)
        {
            bool written = false;
            foreach (string productCode in StoredProducts())
            {
                XElement entry = ReadEntry(productCode);
                entry.SetElementValue("CustomerId", customerId ?? "");
                entry.SetElementValue("LicenseKey", licenseKey ?? "");
                entry.SetElementValue("SpecialCode", specialCode ?? "");
                WriteEntry(productCode, entry);
                written = true;
            }
            return written;
        }

        /// <summary>
        /// Removes the stored key of the product; its trial stays as it is.
        /// </summary>
        public void RemoveLicense(string productCode)
        {
            XElement entry = ReadEntry(productCode);
            if (entry == null)
                return;
            entry.SetElementValue("LicenseKey", "");
            entry.SetElementValue("SpecialCode", "");
            WriteEntry(productCode, entry);
        }

        protected abstract string[] StoredProducts();
    }

    /// <summary>
    /// Keeps the licence status in one file per product, in the user's local application data.
    /// </summary>
    public class ZenvoriaFileLicenseClient : ZenvoriaLicenseClient
    {
        private readonly string _folder;

        public ZenvoriaFileLicenseClient()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenvoria", "License"))
        {
        }

        public ZenvoriaFileLicenseClient(string folder)
        {
            _folder = folder;
        }

        protected override bool StorageExists
        {
            get { return Directory.Exists(_folder); }
        }

        private string FileOf(string productCode)
        {
            return Path.Combine(_folder, productCode + ".lic");
        }

        protected override XElement ReadEntry(string productCode)
        {
            return File.Exists(FileOf(productCode)) ? XElement.Load(FileOf(productCode)) : null;
        }

        protected override void WriteEntry(string productCode, XElement entry)
        {
            Directory.CreateDirectory(_folder);
            entry.Save(FileOf(productCode));
        }

        protected override string[] StoredProducts()
        {
            if (!StorageExists)
                return new string[0];
            string[] files = Directory.GetFiles(_folder, "*.lic");
            for (int i = 0; i < files.Length; i++)
                files[i] = Path.GetFileNameWithoutExtension(files[i]);
            return files;
        }
    }
}
