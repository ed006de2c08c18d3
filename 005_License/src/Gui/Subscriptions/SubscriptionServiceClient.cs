namespace License.Gui.Subscriptions {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SubscriptionServiceClient : System.ServiceModel.ClientBase<SubscriptionService>, SubscriptionService {
        
        public SubscriptionServiceClient() {
        }
        
        public SubscriptionServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SubscriptionServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SubscriptionServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SubscriptionServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Validates the system validity. In other words, an invalid system will generate exceptions when queried. The valid property is the
        /// guardian that indicates whether the system internally is valid. Will often be test based on database access.
        /// </summary>
        public bool SystemActive() {
            return base.Channel.SystemActive();
        }
        
        /// <summary>
        /// Returns the server current time. In some rare cases this may be of use to check server and local time.
        /// </summary>
        public System.DateTime GetToday() {
            return base.Channel.GetToday();
        }
        
        /// <summary>
        /// Obtains licenses status for the specified customer, specified machine and specified list of product numbers.
        /// </summary>
        public SubscriptionStatus[] GetSubscriptionStatus(string customerId, string machineId, int[] productNumbers, string password, string userId) {
            return base.Channel.GetSubscriptionStatus(customerId, machineId, productNumbers, password, userId);
        }
        
        /// <summary>
        /// Requests a new license for the specified customer, specified machine, specified product and specified number of users.
        /// </summary>
        public SubscriptionStatus RequestNewLicense(int productCode, string customerId, string machineId, int requestedNumberOfUsers, string password, string userId) {
            return base.Channel.RequestNewLicense(productCode, customerId, machineId, requestedNumberOfUsers, password, userId);
        }
        
        public SubscriptionStatus[] RequestNewLicenses(RequestItem[] requests, string password, string userId) {
            return base.Channel.RequestNewLicenses(requests, password, userId);
        }
        
        /// <summary>
        /// Requests all avaliable licenses for the specified customer, specified machine and specified number of users.
        /// </summary>
        public SubscriptionStatus[] RequestAllAvailableLicenses(string customerId, string machineId, string password, string userId, ApplicationFamily appFamilies) {
            return base.Channel.RequestAllAvailableLicenses(customerId, machineId, password, userId, appFamilies);
        }
        
        /// <summary>
        /// Returns a list with all available products
        /// </summary>
        public Product[] GetAvailableProducts(string wspassword, ApplicationFamily appFamily) {
            return base.Channel.GetAvailableProducts(wspassword, appFamily);
        }
        
        /// <summary>
        /// Deactivates the specified machine for the specified customer with the specified license
        /// </summary>
        public bool DeactivateMachineForCustomer(string wspassword, string productCode, string customerId, string machineId, string userId) {
            return base.Channel.DeactivateMachineForCustomer(wspassword, productCode, customerId, machineId, userId);
        }
        
        /// <summary>
        /// Deactivates the specified license key for the specified customer
        /// </summary>
        public bool DeactivateLicenseKey(string wspassword, string customerId, string licenseKey, string userId) {
            return base.Channel.DeactivateLicenseKey(wspassword, customerId, licenseKey, userId);
        }
    }
}
