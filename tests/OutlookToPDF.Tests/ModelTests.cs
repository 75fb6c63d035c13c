/*
 * Checks two model rules with plain objects and no file. Cutting a folder's unique ID at its last
 * underscore must leave the reader ID and the folder ID joined by '_'. Clone must copy a mail's
 * values into another mail, and must return false when the target is a different item kind.
 */
using System;
using System.Collections;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace OutlookToPDF.Tests
{
    public class ModelTests
    {
        [Fact]
        public void UniqueFolderIdEndsWithTheMailboxIdThatTheViewManagerRemoves()
        {
            FolderID id = new FolderID { m_strFolderID = "8354", m_objMailboxId = new MailboxID { m_strReaderID = Guid.Empty.ToString(), m_strMailboxID = "1" } };
            string unique = id.GetUniqueFolderID();
            // Cutting at the last '_' drops the final segment whatever it holds, so only the part
            // before it is compared.
            Assert.Equal(Guid.Empty + "_8354", unique.Remove(unique.LastIndexOf('_')));
        }

        [Fact]
        public void CloneCopiesTheItemsValuesAndRefusesAnotherKind()
        {
            Mail source = new Mail { Subject = "Budget", SenderEmailAddress = "a@b.c", UnRead = true, SentOn = new DateTime(2001, 5, 14), Attachments = new ArrayList { new Attachment { FileName = "x.doc" } } };
            source.m_objMail_ID = new MailID { m_strItemID = "42" };
            Mail copy = new Mail();
            Assert.True(copy.Clone(source));
            Assert.Equal("Budget", copy.Subject);
            Assert.Equal("a@b.c", copy.SenderEmailAddress);
            Assert.True(copy.UnRead);
            Assert.Equal(source.SentOn, copy.SentOn);
            Assert.Same(source.m_objMail_ID, copy.m_objMail_ID);
            Assert.Single(copy.Attachments);
            Assert.False(new NoteItem().Clone(source));
        }
    }
}
