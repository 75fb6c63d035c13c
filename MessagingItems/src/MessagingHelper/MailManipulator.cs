using System;
using System.IO;
using MimeKit;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Converts mail items to other formats
    /// </summary>
    public class MailManipulator
    {
        /// <summary>
        /// Writes the mail as an .eml (MIME) file at p_strEmlFilePath
        /// </summary>
        /// <param name="p_objMail">the mail</param>
        /// <param name="p_strEmlFilePath">path of the .eml file to write</param>
        /// <param name="p_strTempFolderPath">folder of temporary files</param>
        /// <returns>true when the file was written</returns>
        public bool convertEmailItemToEml(ref Mail p_objMail, string p_strEmlFilePath, string p_strTempFolderPath)
        {
            // A null mail or an empty path writes nothing and returns false. Errors while building
            // or writing the file are thrown, not turned into false.
            if (p_objMail == null || string.IsNullOrEmpty(p_strEmlFilePath))
                return false;

            MimeMessage l_objMessage = new MimeMessage();
            // Sender, To and CC are taken as ';'-separated lists (see AddAddresses).
            AddAddresses(l_objMessage.From, p_objMail.SenderEmailAddress);
            AddAddresses(l_objMessage.To, p_objMail.To);
            AddAddresses(l_objMessage.Cc, p_objMail.CC);
            l_objMessage.Subject = p_objMail.Subject ?? string.Empty;
            // DateTime.MinValue marks an unset sent date. The Date header then keeps the value the
            // new MimeMessage started with.
            if (p_objMail.SentOn != DateTime.MinValue)
                l_objMessage.Date = p_objMail.SentOn;

            // Only a plain-text body is written, and a null body becomes an empty one.
            BodyBuilder l_objBody = new BodyBuilder { TextBody = p_objMail.Body ?? string.Empty };
            if (p_objMail.Attachments != null)
                foreach (object l_objItem in p_objMail.Attachments)
                {
                    Attachment l_objAtt = l_objItem as Attachment;
                    // Entries that are not Attachment objects, or whose data is still null, are
                    // left out without notice. An attachment with no name is called "attachment".
                    if (l_objAtt != null && l_objAtt.AsArray != null)
                        l_objBody.Attachments.Add(string.IsNullOrEmpty(l_objAtt.FileName) ? "attachment" : l_objAtt.FileName, l_objAtt.AsArray);
                }
            l_objMessage.Body = l_objBody.ToMessageBody();

            // Creates the missing folders of the target path. A bare file name has no folder part
            // and is written to the current directory.
            string l_strFolder = Path.GetDirectoryName(p_strEmlFilePath);
            if (!string.IsNullOrEmpty(l_strFolder))
                Directory.CreateDirectory(l_strFolder);
            l_objMessage.WriteTo(p_strEmlFilePath);
            return true;
        }

        private static void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
        {
            if (string.IsNullOrEmpty(p_strAddresses))
                return;
            foreach (string l_strAddress in p_strAddresses.Split(';'))
            {
                string l_strTrimmed = l_strAddress.Trim();
                if (l_strTrimmed.Length == 0)
                    continue;
                MailboxAddress l_objAddress;
                // an address that is not in SMTP form (e.g. an Exchange name) is kept as a name
                p_objList.Add(MailboxAddress.TryParse(l_strTrimmed, out l_objAddress) ? (InternetAddress)l_objAddress : new GroupAddress(l_strTrimmed));
            }
        }
    }
}
