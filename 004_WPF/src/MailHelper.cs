using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows;

namespace WPF
{
    /// <summary>
    /// Builds support mails and hands them to the user's mail program.
    /// </summary>
    public static class MailHelper
    {
        /// <summary>
        /// One "Name: value" line for each version detail that is set.
        /// </summary>
        public static string BuildApplicationInfoString(ZenvoriaApplicationVersionInfo info)
        {
            var text = new StringBuilder();
            foreach (var property in typeof(ZenvoriaApplicationVersionInfo).GetProperties())
            {
                object value = property.GetValue(info, null);
                if (value != null)
                    text.AppendLine(string.Format("{0}: {1}", property.Name, value));
            }
            return text.ToString();
        }

        /// <summary>
        /// Opens a new mail to the address ("mailto:" may lead it) in the mail program. Mail links
        /// carry no attachments, so the files are named in the body.
        /// </summary>
        public static void SendMail(Window owner, string to, string subject, string body, IEnumerable<string> attachments)
        {
            if (attachments != null)
                body += Environment.NewLine + "Vedlegg: " + string.Join(", ", attachments);

            string address = to.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? to.Substring(7) : to;
            string link = string.Format("mailto:{0}?subject={1}&body={2}", address, Uri.EscapeDataString(subject), Uri.EscapeDataString(body));
            try
            {
                Process.Start(link);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                Dialog.ShowWarningDialog(owner, "E-post", "Fant ikke noe e-postprogram. Send feilmeldingen til " + address);
            }
        }
    }
}
