/*
 * Holds shared text and settings as public static fields: the mail sender, recipient lists for
 * testing and for release, the SMTP host and credential, the request subject and body, and the
 * messages and captions shown to the user, plus an activation flag. Every member is static, so
 * each value is shared across the process and any caller can reassign it.
 */
using System.Windows.Forms;
using System.IO;
using PrinoVex.Gadgets;
using System;
using System.Net.Mail;

namespace MailExaminer.Classes
{
    public class MessageClassLic
    {
        /// <summary>
        /// ToAddress_Testing packs two recipients into one comma-separated string.
        /// </summary>
        public static string m_strErrorMessgae = "Please enter all information.", FromAddress = "license@vendor.example", ToAddress_Testing = "tester.one@vendor.example,tester.two@vendor.example", CCAddress_Testing = "tester.three@vendor.example";

        public static string ToAddress_Release = "support@vendor.example", CCAddress_Release = "support@vendor.example";

        /// <summary>
        /// BodyMessage ends in a newline, so any text appended to it starts on a new line.
        /// </summary>
        public static string Password = "<SMTP_PASSWORD>", SmtpHostName = "mail.vendor.example", BodyMessage = "Please send the full version license file.Following are details of purchase Order ID and Purchase Email ID.\n", Subject = "Required License File For Full Version...";

        public static string MailSendSuccessMsg = "Request for full version License has been sent successfully. We will send you the license shortly after verification.", FailingMessage = "Unable to send demo license file.Please send the all above details along with demo license file which is present in application startup path extention with .Lic to support@vendor.example", ErrorMsg = "Please enter all details!!! ", HeaderCaption = "PrinoVex License Generator", RegisterSuccessMsg = "License Register Successfully!!! ", ErrorForSelectLicenseFile = "Please select the license file first", Cancel_Prev = "Are you sure to cancel the current activity and close the application,Click Yes to close else No to continue.";

        /// <summary>
        /// Mutable static flag that starts false.
        /// </summary>
        public static bool ActivalteLic = false;

        public static string CompanyName = "PrinoVex";

        public MessageClassLic()
        {
        }
    }
}
