using System;
using System.Collections.Generic;
using System.Linq;

namespace License.Gui
{
    /// <summary>
    /// A product the customer has bought licences for, and where they are activated: on this
    /// machine or on others.
    /// </summary>
    public class PurchasedProducts
    {
        private class MachineLicense
        {
            public int Users;
            public string MachineCode;
            public DateTime ExpireDate;
            public bool IsActive;
            public string SpecialCode;
        }

        private readonly List<MachineLicense> _machineLicenses = new List<MachineLicense>();

        public int TotalPurchasedUsers { get; set; }

        public string ProductNumber { get; set; }

        public string ProductName { get; set; }

        public string MachineID { get; set; }

        /// <summary>
        /// Users activated on other machines than MachineID; set by Init.
        /// </summary>
        public int TotalUsedOtherMachineID { get; private set; }

        public void AddMachineLicense(int users, string machineCode, DateTime expireDate, bool isActive, string specialCode)
        {
            _machineLicenses.Add(new MachineLicense { Users = users, MachineCode = machineCode, ExpireDate = expireDate, IsActive = isActive, SpecialCode = specialCode });
        }

        /// <summary>
        /// Sums the active licences on other machines.
        /// </summary>
        public void Init()
        {
            TotalUsedOtherMachineID = _machineLicenses.Where(m => m.IsActive && m.MachineCode != MachineID).Sum(m => m.Users);
        }
    }
}
