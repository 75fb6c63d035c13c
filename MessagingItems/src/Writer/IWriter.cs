using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Writes exported folders and items
    /// </summary>
    public interface IWriter
    {
        /// <summary>
        /// Creates the folder (its m_folderPath) under the destination
        /// </summary>
        void AddFolder(Folder p_objFolder);
        /// <summary>
        /// Writes one item
        /// </summary>
        void AddItem(Folder p_objFolder, CreateParams p_objParams);
    }

    /// <summary>
    /// Base of a writer plug-in's factory class; the plug-in's factory has a public
    /// parameterless constructor and CreateInstance(CreateWriterParams)
    /// </summary>
    public abstract class IWriterFactory
    {
        /// <summary>
        /// Returns object, so the caller casts it to IWriter.
        /// </summary>
        public abstract object CreateInstance(CreateWriterParams p_objParams);
    }

    /// <summary>
    /// Watermark drawn on each written page
    /// </summary>
    public class WatermarkDetails
    {
        public float imageOpacity;
        public string ImagePath;
        public bool scaleTofit;
    }

    /// <summary>
    /// One item to write and where it goes
    /// </summary>
    public class CreateParams
    {
        /// <summary>
        /// May be any item class; the writer receives it typed as the base.
        /// </summary>
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFolderPath;
        /// <summary>
        /// Folder path to use where DestinationFolderPath is too long
        /// </summary>
        public string ShortFolderPath;
        public string DestinationFileNameWithoutExtension;
        public string TempStorageFolderPath;
        public WatermarkDetails watermarkDetails;
    }
}

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// Shares its name with TORTEZA.MailExaminerCommon.Mode. Code that imports both namespaces, as
    /// IWriter.cs does, must qualify which Mode it means.
    /// </summary>
    public enum Mode
    {
        Create
    }

    /// <summary>
    /// Parameters a writer is created with
    /// </summary>
    public class CreateWriterParams
    {
        public Mode objMode;
        /// <summary>
        /// Destination folder (or file) of the export
        /// </summary>
        public string p_strPath;
        public int SizeLimit;
    }
}
