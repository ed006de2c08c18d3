namespace License.Gui.MailServices {
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Qualeria.Mail", ConfigurationName="MailServices.EmailService")]
    public interface EmailService {
        
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.Mail/EmailService/SendEmail", ReplyAction="Qualeria.Mail/EmailService/SendEmailResponse")]
        Mailresult SendEmail(string password, MailMessage message, MailSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.Mail/EmailService/QuickSendEmail", ReplyAction="Qualeria.Mail/EmailService/QuickSendEmailResponse")]
        Mailresult QuickSendEmail(string password, MailMessage message);
        
        [System.ServiceModel.OperationContractAttribute(Action="Qualeria.Mail/EmailService/SendOrderRequest", ReplyAction="Qualeria.Mail/EmailService/SendOrderRequestResponse")]
        Mailresult SendOrderRequest(string password, string customerId, OrderRequest orderRequest, string overrideToEmailAddress);
    }
}
