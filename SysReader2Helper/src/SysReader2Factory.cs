using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Factory of the PST/OST reader; the program finds it by name through the reader XML config
    /// and calls CreateInstance by reflection
    /// </summary>
    public class SysReader2Factory : IReaderFactory
    {
        #region Constants
        private const string CLASS_NAME = "SysReader2Factory";
        #endregion

        #region Member Variables
        /// <summary>
        /// The logger is tagged with CLASS_NAME, so errors from this factory are reported under
        /// that name.
        /// </summary>
        private Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the factory
        /// </summary>
        public SysReader2Factory()
        {
        }
        #endregion

        #region CreateInstance
        /// <summary>
        /// Creates a reader of the file p_objParam.m_strSourcePath. A file that is not a PST/OST
        /// still gives a reader, whose Scan raises nothing.
        /// </summary>
        /// <param name="p_objParam">the mail file and the folder for the reader's .eml files</param>
        /// <param name="p_strReaderID">the kind of reader the program asks for</param>
        /// <returns>the reader (IReader2, IReader), null on error</returns>
        public override object CreateInstance(CreateParam p_objParam, string p_strReaderID)
        {
            // Any exception from the reader's constructor is logged under this class and becomes a
            // null result, so the program's reflective call gets null instead of an exception.
            try
            {
                return new SysReader2(p_objParam);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateInstance", ex);
            }
            // Reached only when the constructor threw.
            return null;
        }
        #endregion
    }
}
