namespace License.Gui.Subscriptions {
    /// <summary>
    /// Specifies licensable application families
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationFamily", Namespace="http://schemas.datacontract.org/2004/07/License.Service")]
    [System.FlagsAttribute()]
    public enum ApplicationFamily {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DesktopApplications = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CloudApplications = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IndependentControl = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JobOffice = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fagtorget = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByggsafeTotal = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MobileApps = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ByggsafeTotalLight = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Qualeria = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Others = 1024,
    }
    
    
    /// <summary>
    /// Subscription service, used for subscription management and business logic behind licensing.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Qualeria.License", ConfigurationName="Subscriptions.SubscriptionService")]
    public interface SubscriptionService {
        
        /// <summary>
        /// Validates the system validity. In other words, an invalid system will generate exceptions when queried. The valid property is the
        /// guardian that indicates whether the system internally is valid. Will often be test based on database access.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/SystemActive", ReplyAction="Qualeria.License/SubscriptionService/SystemActiveResponse")]
        bool SystemActive();
        
        /// <summary>
        /// Returns the server current time. In some rare cases this may be of use to check server and local time.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/GetToday", ReplyAction="Qualeria.License/SubscriptionService/GetTodayResponse")]
        System.DateTime GetToday();
        
        /// <summary>
        /// Obtains licenses status for the specified customer, specified machine and specified list of product numbers.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/GetSubscriptionStatus", ReplyAction="Qualeria.License/SubscriptionService/GetSubscriptionStatusResponse")]
        SubscriptionStatus[] GetSubscriptionStatus(string customerId, string machineId, int[] productNumbers, string password, string userId);

        /// <summary>
        /// Requests a new license for the specified customer, specified machine, specified product and specified number of users.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/RequestNewLicense", ReplyAction="Qualeria.License/SubscriptionService/RequestNewLicenseResponse")]
        SubscriptionStatus RequestNewLicense(int productCode, string customerId, string machineId, int requestedNumberOfUsers, string password, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/RequestNewLicenses", ReplyAction="Qualeria.License/SubscriptionService/RequestNewLicensesResponse")]
        SubscriptionStatus[] RequestNewLicenses(RequestItem[] requests, string password, string userId);
        
        /// <summary>
        /// Requests all avaliable licenses for the specified customer, specified machine and specified number of users.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/RequestAllAvailableLicenses", ReplyAction="Qualeria.License/SubscriptionService/RequestAllAvailableLicensesResponse")]
        SubscriptionStatus[] RequestAllAvailableLicenses(string customerId, string machineId, string password, string userId, ApplicationFamily appFamilies);
        
        /// <summary>
        /// Returns a list with all available products
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/GetAvailableProducts", ReplyAction="Qualeria.License/SubscriptionService/GetAvailableProductsResponse")]
        Product[] GetAvailableProducts(string wspassword, ApplicationFamily appFamily);
        
        /// <summary>
        /// Deactivates the specified machine for the specified customer with the specified license
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/DeactivateMachineForCustomer", ReplyAction="Qualeria.License/SubscriptionService/DeactivateMachineForCustomerResponse")]
        bool DeactivateMachineForCustomer(string wspassword, string productCode, string customerId, string machineId, string userId);
        
        /// <summary>
        /// Deactivates the specified license key for the specified customer
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.License/SubscriptionService/DeactivateLicenseKey", ReplyAction="Qualeria.License/SubscriptionService/DeactivateLicenseKeyResponse")]
        bool DeactivateLicenseKey(string wspassword, string customerId, string licenseKey, string userId);
        }
}
