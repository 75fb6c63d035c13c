/*
 * An abstract, serializable base for message items that holds an identifier, attachment and
 * recipient tables and lists, a custom-property hashtable, a class-type object and common header
 * values. Each derived type must supply Clone, and can use CopyFields to copy state by reflection.
 * Dispose disposes any Attachment objects held in the attachment list and then clears the class
 * string and the recipient list.
 */
using System;
using System.Collections;
using System.Data;

namespace TORTEZA.SysMessagingItems
{
	/// <summary>
    /// Provides the base class for all the IPM classes
	/// </summary>
    [Serializable]
    public abstract class GenericMessageItem : IDisposable
    {
        #region Member Variables
        protected long m_msgID;

        protected DataTable m_msgAttachments;
        protected DataTable m_msgRecipients;

        protected string m_IPMClass = null;
        protected bool m_IsDeleted = false;

        protected ArrayList m_Attachments = null;
        protected ArrayList m_Recipients = null;
        #endregion Member Variables

        #region hashTable for Cusom Propertie and the type of MessageClass
        /// <summary>
        /// Hastable which contains the custom properties
        /// </summary>
        public Hashtable m_objCustomPropertiesHash = null;
        /// <summary>
        /// Member variable for the class IPMClassType
        /// </summary>
        public IPMClassType m_objIPMClassType = new IPMClassType();
        #endregion hashTable for Cusom Propertie and the type of MessageClass
        // Methods
        public abstract bool Clone(object source);
        
        // Properties
        public string IPMClass
        {
            get { return m_IPMClass; }
            set { m_IPMClass = value; }
        }

        public bool IsDeleted
        {
            get { return m_IsDeleted; }
            set { m_IsDeleted = value; }
        }
        public ArrayList Attachments
        {
            get { return m_Attachments; }
            set { m_Attachments = value; }
        }
        public ArrayList Recipients
        {
            get { return m_Recipients; }
            set { m_Recipients = value; }
        }

        public int AttachmentCount = 0;

        #region Common Item Values
        public string Subject = string.Empty;
        public string SenderEmailAddress = string.Empty;
        public string To = string.Empty;
        public string Body = string.Empty;
        public string Categories = string.Empty;
        public DateTime SentOn;
        public DateTime CreationTime;
        public long Size;

        /// <summary>
        /// Copies every value of a source item of the same type into this item
        /// </summary>
        protected bool CopyFields(object source)
        {
            // The types must match exactly, so a source of a derived or base type returns false
            // and nothing is copied.
            if (source == null || source.GetType() != GetType())
                return false;
            // Walks from the runtime type up to object with DeclaredOnly, so each field is read
            // once at its declaring level, including private fields of base classes. The copy is
            // shallow: DataTable, ArrayList and Hashtable fields end up referring to the same
            // objects as the source.
            for (Type type = GetType(); type != typeof(object); type = type.BaseType)
                foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    field.SetValue(this, field.GetValue(source));
            return true;
        }
        #endregion Common Item Values
             
        #region IDisposable Members

        public virtual void Dispose()
		{
            if (Attachments != null)
            {
                for (int i = 0; i < Attachments.Count; i++)
                {
                    // Entries that are not Attachment instances, including nulls, are skipped
                    // rather than causing an error.
                    Attachment objAtt = Attachments[i] as Attachment;
                    if (objAtt != null) objAtt.Dispose();
                }
            }
            m_IPMClass = null;
            // Only the recipient reference is dropped here, while the attachment list stays
            // assigned after its entries are disposed.
            this.Recipients = null;
        }

        #endregion
    }
}
