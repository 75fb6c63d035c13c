using System;
using log4net;

namespace Logger
{
    /// <summary>
    /// Logs the errors of one class through log4net (configured by the program's .config file)
    /// </summary>
    public class ExceptionLogger
    {
        #region Member Variables
        /// <summary>
        /// One log4net logger per instance, named by the class name given to the constructor.
        /// </summary>
        private readonly ILog m_objLog;
        #endregion

        #region Constructor
        /// <summary>
        /// A static constructor runs once, before the first instance is made, so the .config
        /// settings are loaded before any logger is fetched.
        /// </summary>
        static ExceptionLogger()
        {
            log4net.Config.XmlConfigurator.Configure();
        }

        public ExceptionLogger(string p_strClassName)
        {
            m_objLog = LogManager.GetLogger(p_strClassName);
        }
        #endregion

        #region LogError
        /// <summary>
        /// Logs an exception raised in a method of a class
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            // The exception is passed on its own so that log4net writes its type and stack trace,
            // not only the text.
            m_objLog.Error(p_strClassName + "." + p_strMethodName, p_objException);
        }

        /// <summary>
        /// Logs an error message of a method of a class
        /// </summary>
        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            m_objLog.Error(p_strClassName + "." + p_strMethodName + ": " + p_strMessage);
        }
        #endregion
    }
}
