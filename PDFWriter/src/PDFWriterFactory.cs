using System;
using Logger;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer.PDFWriter
{
    /// <summary>
    /// Factory the WriterManager finds by name in this plug-in; creates the PDF writer
    /// </summary>
    public class PDFWriterFactory : IWriterFactory
    {
        #region Constant Definitions
        private const string CLASS_NAME = "PDFWriterFactory";
        #endregion

        #region Member Variables
        private readonly ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the factory (the WriterManager needs a public parameterless constructor)
        /// </summary>
        public PDFWriterFactory()
        {
        }
        #endregion

        #region CreateInstance
        /// <summary>
        /// Creates a PDF writer that writes under the destination folder p_objParams.p_strPath
        /// </summary>
        /// <param name="p_objParams">Mode, destination folder and size limit of the export</param>
        /// <returns>The writer (an IWriter), or null on error</returns>
        public override object CreateInstance(CreateWriterParams p_objParams)
        {
            try
            {
                return new PDFWriter(p_objParams);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateInstance", ex);
                return null;
            }
        }
        #endregion
    }
}
