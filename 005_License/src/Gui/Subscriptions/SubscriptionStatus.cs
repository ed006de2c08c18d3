namespace License.Gui.Subscriptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The licence server's answer for one product of a customer: how many licences are bought and
    /// activated, and the key for this machine.
    /// </summary>
    [DataContract(Name = "SubscriptionStatus", Namespace = "http://schemas.datacontract.org/2004/07/License.Service")]
    public class SubscriptionStatus
    {
        [DataMember] public string ProductCode { get; set; }
        [DataMember] public int TotalLicenses { get; set; }
        [DataMember] public int ActivatedForThisMachineCode { get; set; }
        [DataMember] public int ActivatedForOtherMachineCodes { get; set; }
        /// <summary>
        /// 0 means no cap.
        /// </summary>
        [DataMember] public int MaximumLicenseCountForOneMachineCode { get; set; }
        [DataMember] public int AvailableLicenses { get; set; }
        [DataMember] public string LicenseKey { get; set; }
        [DataMember] public string SpecialCode { get; set; }
        [DataMember] public string MachineCode { get; set; }
        [DataMember] public DateTime ExpireDate { get; set; }
        [DataMember] public bool IsValid { get; set; }
        [DataMember] public string ErrorMessage { get; set; }
    }
}
