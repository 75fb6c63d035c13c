/*
 * Backs the export options dialog: it loads the dialog's localized texts, fills in the destination
 * from a file or folder picker, and checks the chosen destination before an export may go ahead.
 * The constructor stores the view and makes sure the shared ClassObjects.ResourceStrManager
 * exists. After that, the view calls the internal methods in response to its events. Export and
 * Cancel report their outcome only through the view's ExportCanceled flag, which Export clears and
 * Cancel sets. Every method logs its exceptions through the static logger and does not rethrow
 * them.
 */
namespace RalneLio.Tools.OutlookComponent
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.IO;
    using PrinoVex.Gadgets;
    using SYSLocalLibrary;
    using Logger;
    using static Common;

    /// <summary>
    /// This class is responsible for handling exportoption dialog related methods.
    /// </summary>
    class ExportOptionPresenter
    {
        //To holds the ClassName.
        private const string CLASS_NAME = "ExportOptionPresenter";

        //To declare ExceptionLogger instance.
        private static Logger.ExceptionLogger m_LogObj;

        //To declare ExportOptionView instance.
        private ExportOptionView m_ExpOptViewObj;

        /// <summary>
        /// This is a constructor.
        /// </summary>
        /// <param name="p_ExportOptionViewObj"></param>
        public ExportOptionPresenter(ExportOptionView p_ExportOptionViewObj)
        {
            // The logger is static, so each new presenter replaces the instance shared by all
            // presenters. It must be assigned before Init runs, because Init's catch block logs
            // through it.
            m_LogObj = new ExceptionLogger(CLASS_NAME);
            m_ExpOptViewObj = p_ExportOptionViewObj;

            // Runs after the view is stored, so that initialization can rely on m_ExpOptViewObj.
            Init();
        }

        #region private methods

        /// <summary>
        /// To Initialize the current ExportOptionView.
        /// </summary>
        private void Init()
        {
            try
            {
                InitializeControlLabelsFrmResource();
            }
            catch (Exception err)
            {
                // Failures during setup are logged only, so construction still completes.
                m_LogObj.LogError(CLASS_NAME, "Init", err);
            }
        }

        /// <summary>
        /// To InitializeLabels from resource file.
        /// </summary>
        private void InitializeControlLabelsFrmResource()
        {
            try
            {
                // Creates the shared resource manager lazily, only once per process, so a manager
                // made elsewhere is reused. The base name adds ".OutlookComponent" to this class's
                // namespace, which gives "RalneLio.Tools.OutlookComponent.OutlookComponent".
                if (ClassObjects.ResourceStrManager == null)
                    ClassObjects.ResourceStrManager = new ClassResourceManager
                        (this.GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlLabelsFrmResource", err);
            }
        }

        #endregion

        #region Event Raised Methods

        /// <summary>
        /// This method invokes when Export is clicked.
        /// </summary>
        internal void ExportClicked()
        {
            try
            {
                // Each check below shows a warning and returns early, so at most one alert appears
                // per click.
                if (string.IsNullOrEmpty(m_ExpOptViewObj.DestPath))
                {
                    Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.SELECT_DESTINATION_EXPORT,
                        Choice.OK, IconType.Warning);
                    return;
                }

                //IS PST Check
                if (m_ExpOptViewObj.ExpAs == ExportAs.PST)
                {
                    // A PST destination must be a file path. A missing extension and a wrong one
                    // produce the same message, and because of ToLower, "Mail.PST" passes as well
                    // as "mail.pst".
                    if (string.IsNullOrEmpty(Path.GetExtension(m_ExpOptViewObj.DestPath)))
                    {
                        Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.PROVIDE_PROPER_DEST_PST_FILE,
                           Choice.OK, IconType.Warning);
                        return;
                    }
                    else if (Path.GetExtension(m_ExpOptViewObj.DestPath).ToLower() != ".pst")
                    {
                        Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.PROVIDE_PROPER_DEST_PST_FILE,
                          Choice.OK, IconType.Warning);
                        return;
                    }
                }
                // Checks the containing directory rather than the path itself. For "D:\Out\a.pst"
                // it tests "D:\Out", and for a folder "D:\Out" it tests "D:\". For a root such as
                // "C:\", GetDirectoryName returns null, so the root itself is tested.
                if (!Directory.Exists(Path.GetDirectoryName(m_ExpOptViewObj.DestPath) ?? m_ExpOptViewObj.DestPath))
                {
                    Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.DEST_DIR_DOES_NOT_EXITS,
                       Choice.OK, IconType.Warning);
                    return;
                }

                //Checking whether folders are selected.
                if (m_ExpOptViewObj.ExpType == ExportType.ExpFolders)
                {
                    // The folder-selection check applies only when exporting chosen folders; other
                    // export types skip it.
                    bool result = m_ExpOptViewObj.CheckIfMailsSelectedForExport();
                    if (result == false)
                    {
                        Util.ShowAlert(Strings.Company, Strings.Company + " " + Strings.Product, Common.Message.SELECT_FOLDERS_TO_EXPORT,
                                         Choice.OK, IconType.Warning);
                        return;
                    }
                }
                // This line is reached only when every check passes. An early return or an
                // exception leaves ExportCanceled unchanged.
                m_ExpOptViewObj.ExportCanceled = false;
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportClicked", err);
            }
        }

        /// <summary>
        /// This method invokes when Browse is clicked.
        /// </summary>
        internal void BrowseClicked()
        {
            FolderBrowserDialog ofdlg = null;
            try
            {
                // PST output is a single file, so it needs a save-file dialog. Every other format
                // writes into a folder, so a folder browser is used instead.
                if (m_ExpOptViewObj.ExpAs == ExportAs.PST)
                {
                    SaveFileDialog ofd = new SaveFileDialog();
                    // DefaultExt lets a name typed without an extension end in .pst, which matches
                    // the extension check in ExportClicked.
                    ofd.DefaultExt = ".pst";
                    if (DialogResult.OK == ofd.ShowDialog())
                    {
                        m_ExpOptViewObj.sysTextBoxText = ofd.FileName;
                        // Both the visible text box and DestPath are updated together. If the
                        // dialog is cancelled, both keep their previous values.
                        m_ExpOptViewObj.DestPath = ofd.FileName;
                    }
                    ofd.Dispose();
                }
                else
                {
                    ofdlg = new FolderBrowserDialog();
                    if (DialogResult.OK == ofdlg.ShowDialog())
                    {
                        m_ExpOptViewObj.sysTextBoxText = ofdlg.SelectedPath;
                        m_ExpOptViewObj.DestPath = ofdlg.SelectedPath;
                    }
                    // Disposal happens after ShowDialog returns, whatever the result. The
                    // reference is then cleared.
                    ofdlg.Dispose();
                    ofdlg = null;
                }
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "BrowseClicked", err);
            }
        }

        /// <summary>
        /// This method invokes when Cancel button is clciked.
        /// </summary>
        internal void CancelClicked()
        {
            try
            {
                // The view reads this flag to tell that the dialog was dismissed without a valid
                // export.
                m_ExpOptViewObj.ExportCanceled = true;
            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "CancelClicked", err);
            }
        }

        /// <summary>
        /// To Initialize the Text for the Buttons and Groupbox from the Resource file
        /// </summary>
        internal void InitializeControlTextFromResource()
        {
            try
            {
                // Repeats the lazy creation done in the constructor, so the lookups below never
                // run against a null manager.
                if (ClassObjects.ResourceStrManager == null)
                    ClassObjects.ResourceStrManager = new ClassResourceManager
                        (this.GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);

                // Each label comes from the shared manager in the current Strings.AppLanguage. If
                // one lookup throws, the remaining captions are left unset and the error is
                // logged.
                m_ExpOptViewObj.sysLabel_TitleText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_TITLE", Strings.AppLanguage);

                m_ExpOptViewObj.sysgroupBox_ExportAsText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GROUPBOX_EXPORT_AS", Strings.AppLanguage);

                m_ExpOptViewObj.sysRadioBtn_MSGText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_MSG", Strings.AppLanguage);

                m_ExpOptViewObj.sysRadioBtn_EMLText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_EML", Strings.AppLanguage);

                m_ExpOptViewObj.sysRadioBtn_PDFText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_RADIO_PDF", Strings.AppLanguage);

                m_ExpOptViewObj.sysLabelPDFDecpnText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_LABEL_PDFDESC", Strings.AppLanguage);

                m_ExpOptViewObj.sysGrpBox_NamConvText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GROUPBOX_NAM_CONV", Strings.AppLanguage);

                m_ExpOptViewObj.sysGroupBox_DestText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GROUPBOX_DEST", Strings.AppLanguage);

                m_ExpOptViewObj.sysButton_BrowseText = ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_BROWSE", Strings.AppLanguage);

                m_ExpOptViewObj.sysButton_ExportText = ClassObjects.ResourceStrManager.GetString("OUTLOOKSTYLEUIFORM_EXPORT", Strings.AppLanguage);

                m_ExpOptViewObj.sysButton_CancelText = ClassObjects.ResourceStrManager.GetString("COMMON_ACTION_CANCEL", Strings.AppLanguage);

                m_ExpOptViewObj.sysGrpBox_FolderTreeText = ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_GRPBOX_FOLDER_TREE_EXPORT", Strings.AppLanguage);                

            }
            catch (Exception err)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlTextFromResource", err);
            }
        }
        #endregion
    }
}
