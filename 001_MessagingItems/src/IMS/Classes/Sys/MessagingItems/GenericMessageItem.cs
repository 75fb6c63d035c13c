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
             
        #region IDisposable Members

        public virtual void Dispose()
		{
            if (Attachments != null)
            {
                for (int i = 0; i < Attachments.Count; i++)
                {
                    Attachment objAtt = Attachments[i] as Attachment;
                    if (objAtt != null) objAtt.Dispose();
                }
            }
            m_IPMClass = null;
            this.Recipients = null;
        }

        #endregion
    }
}
