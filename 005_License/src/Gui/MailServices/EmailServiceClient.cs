namespace License.Gui.MailServices
{
    using System.Runtime.Serialization;

    [DataContract(Name = "Mailresult", Namespace = "http://schemas.datacontract.org/2004/07/Qualeria.Mail")]
    public class Mailresult
    {
        /// <summary>
        /// 0 when the mail was sent.
        /// </summary>
        [DataMember] public int Result { get; set; }
        [DataMember] public string Message { get; set; }
    }

    [DataContract(Name = "OrderRequest", Namespace = "http://schemas.datacontract.org/2004/07/Qualeria.Mail")]
    public class OrderRequest
    {
        [DataMember] public ProductRequest[] Requests { get; set; }
        [DataMember] public string UserEmail { get; set; }
        [DataMember] public string UserPhone { get; set; }
        [DataMember] public string UserFullName { get; set; }
        [DataMember] public string UserLogin { get; set; }
        [DataMember] public string Comment { get; set; }
    }

    [DataContract(Name = "ProductRequest", Namespace = "http://schemas.datacontract.org/2004/07/Qualeria.Mail")]
    public class ProductRequest
    {
        [DataMember] public int ProductCode { get; set; }
        [DataMember] public string ProductName { get; set; }
        [DataMember] public int RequestAmount { get; set; }
    }

    [DataContract(Name = "MailMessage", Namespace = "http://schemas.datacontract.org/2004/07/Qualeria.Mail")]
    public class MailMessage
    {
    }

    [DataContract(Name = "MailSettings", Namespace = "http://schemas.datacontract.org/2004/07/Qualeria.Mail")]
    public class MailSettings
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EmailServiceClient : System.ServiceModel.ClientBase<EmailService>, EmailService {

        public EmailServiceClient() {
        }

        public EmailServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public EmailServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public EmailServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public EmailServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public Mailresult SendEmail(string password, MailMessage message, MailSettings settings) {
            return base.Channel.SendEmail(password, message, settings);
        }

        public Mailresult QuickSendEmail(string password, MailMessage message) {
            return base.Channel.QuickSendEmail(password, message);
        }

        public Mailresult SendOrderRequest(string password, string customerId, OrderRequest orderRequest, string overrideToEmailAddress) {
            return base.Channel.SendOrderRequest(password, customerId, orderRequest, overrideToEmailAddress);
        }
    }
}
