/*
 * Exports mail, calendar, contact, distribution-list, note, task and journal items from the
 * readers held in m_ReaderId_ReaderObj to the chosen output format. ExportAllSelectedItems walks
 * every reader and folder table in m_ReaderId_Dict, and ExportSingleItem handles one item; both
 * resolve the tree-view folder, then register it with m_IWriterObj through AddFolder, or create
 * its directories on disk when there is no writer, and set DestFolderPath before any item is
 * exported. Each per-type method reads its item in READERONLY mode with ExcludeAll off, picks a
 * destination file name and passes the item to m_IWriterObj.AddItem. The one exception is EML
 * mail, which is copied straight to disk. The shared counter ExpItmCnt feeds the progress window
 * and the demo limit, and caught failures set m_ExpErrorFlag instead of reaching the caller.
 */
namespace RalneLio.Tools.OutlookComponent
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using TORTEZA.Reader;
    using TORTEZA.Writer;
    using TORTEZA.Reader.Reader2;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.MessagingHelper;
    using System.Data;
    using System.Runtime.CompilerServices;

    using Logger;

    internal static partial class ViewManager
    {
        // To export Item (Mail, Contact, Calendar, Task, Note, DistList)
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportMail(MailID p_MailIDObj, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Reads one mail through the reader that owns it and makes sure an EML file exists for
            // it. It then either copies that EML file to the destination (EML export) or hands the
            // mail to m_IWriterObj. Any exception is logged and sets m_ExpErrorFlag, so the caller
            // goes on with its next item.
            try
            {
                CreateParams NewWriterParams = new CreateParams();
                GetParams MailHeaderParamObj = new GetParams();
                // READERONLY mode with ExcludeAll set to false asks the reader for the message
                // without excluding its attachments. The same GetParams setup is repeated in every
                // per-type method below.
                MailHeaderParamObj.EnumMode = Mode.READERONLY;
                MailHeaderParamObj.AttachFilter = new AttachFilterOptions();
                MailHeaderParamObj.AttachFilter.ExcludeAll = false;
                // The reader is found by the ID stored in the mailbox part of the item ID. An ID
                // whose reader is not in m_ReaderId_ReaderObj makes the indexer throw
                // KeyNotFoundException, which lands in the outer catch.
                string f_strReaderId = p_MailIDObj.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];

                Mail f_MailObj = f_Reader.GetMail(MailHeaderParamObj, p_MailIDObj);

                // A null mail is logged and skipped without setting m_ExpErrorFlag and without
                // being counted in the progress window.
                if (null == f_MailObj)
                {
                    LogObj.LogError(CLASS_NAME, "ExportMail", "f_MailObj is null");
                    return;
                }

                // The EML branch below copies from f_MailObj.m_strEMLFilePath, so when no file is
                // there yet the mail is first converted to EML at that path, with the temp folder
                // as working space. The ref argument lets the converter replace f_MailObj itself.
                if (!File.Exists(f_MailObj.m_strEMLFilePath))
                {
                    MailManipulator objMM = new MailManipulator();
                    objMM.convertEmailItemToEml(ref f_MailObj, f_MailObj.m_strEMLFilePath, UserInput.TempFolderPath);
                }

                // EML export does not use m_IWriterObj. The cached EML file is copied under a name
                // built from the naming convention, and the method returns before any writer
                // parameters are filled.
                if (m_ExportType == Common.ExportAs.EML)
                {
                    try
                    {
                        string strFileNameWithoutExt = GetFileNameFromNamingConvention(m_NamingConv, f_MailObj);
                        strFileNameWithoutExt = RemoveInvalidCharsFromFileName(strFileNameWithoutExt);

                        // Demo builds put a fixed marker in front of the name, the same marker the
                        // writer path and the other item types use.
                        if (Common.IsDemoVersion)
                        {
                            strFileNameWithoutExt = "PrinoVex_" + strFileNameWithoutExt;
                        }

                        // Despite its name, strDestFolder holds the output path without extension;
                        // ".eml" and any "(n)" counter are appended to it below.
                        string strDestFolder = p_ExpInfo.DestFolderPath.TrimEnd('\\') + "\\" + strFileNameWithoutExt;

                        string strOutputFile = strDestFolder + ".eml";

                        // Outputs longer than 250 characters are moved to a fixed subfolder of
                        // p_ExpInfo.ShortFolderPath, keeping the same base name. For example, a
                        // 200-character destination folder plus a 55-character name plus ".eml"
                        // gives 260 characters, so that file goes under the short folder instead.
                        if (strOutputFile.Length > 250) // 260 is max length of a path in Windows XP...
                        {
                            strOutputFile = p_ExpInfo.ShortFolderPath.TrimEnd('\\') + "\\" + "CDTPL";
                            // The short-path subfolder is created the first time it is needed;
                            // later long names reuse it.
                            if (!Directory.Exists(strOutputFile)) Directory.CreateDirectory(strOutputFile);

                            strDestFolder = strOutputFile.TrimEnd('\\') + "\\" + strFileNameWithoutExt;
                            strOutputFile = strDestFolder + ".eml";
                        }

                        // Counter for name collisions: if "Name.eml" exists the loop tries
                        // "Name(1).eml", then "Name(2).eml", and so on until a free name is found.
                        // The copy below therefore never targets an existing file.
                        int i = 1;

                        while (File.Exists(strOutputFile))
                        {
                            strOutputFile = strDestFolder + "(" + Convert.ToString(i++) + ")" + ".eml";
                        }

                        // File.Copy is called without overwrite, which the loop above relies on.
                        // Any other copy failure goes to the inner catch.
                        File.Copy(f_MailObj.m_strEMLFilePath, strOutputFile);

                        // The count rises only after the copy succeeds, so items that failed are
                        // not counted in the progress window.
                        ++ExpItmCnt;
                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window

                        return;
                    }
                    catch (Exception exc)
                    {
                        // An EML copy failure is handled here the same way as in the outer catch,
                        // and the method returns without trying the writer path.
                        LogObj.LogError(CLASS_NAME, "ExportMail", exc);
                        m_ExpErrorFlag = true;
                        return;
                    }
                }


                // In PST export every item goes into one destination file named by m_DestFileName.
                // For other formats each mail gets its own file name, built from the naming
                // convention and cleaned of invalid characters.
                if (m_ExportType == Common.ExportAs.PST)
                    NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                else
                {
                    NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(m_NamingConv, f_MailObj));

                    if (Common.IsDemoVersion)
                    {
                        NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                    }
                }

                // The mail travels to the writer inside CreateParams, together with the
                // destination folder, the short fallback folder and the temp folder.
                NewWriterParams.objGenericMsgItem = f_MailObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                // Demo builds also request a watermark: the image at UserInput.WatermarkImagePath,
                // drawn at 0.4 opacity and scaled to fit.
                if (Common.IsDemoVersion)
                {
                    NewWriterParams.watermarkDetails = new WatermarkDetails();
                    NewWriterParams.watermarkDetails.imageOpacity = 0.4F;
                    NewWriterParams.watermarkDetails.ImagePath = UserInput.WatermarkImagePath;
                    NewWriterParams.watermarkDetails.scaleTofit = true;
                }

                // The folder passed here is the one ExportSingleItem and ExportAllSelectedItems
                // give to AddFolder before exporting items. The count is only raised if AddItem
                // returns without throwing.
                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                // Failures while reading, converting or writing end up here: they are logged under
                // this method's name and set m_ExpErrorFlag.
                LogObj.LogError(CLASS_NAME, "ExportMail", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportCalender(AppointmentID p_AppointmentID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Calendar items follow the writer path of ExportMail without the EML branch: read the
            // appointment, choose a file name, fill CreateParams and call AddItem. Any exception
            // is logged and sets m_ExpErrorFlag.
            try
            {
                AppointmentItem f_CalObj = null;
                CreateParams NewWriterParams = new CreateParams();
                string f_strReaderId = p_AppointmentID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];
                GetParams ParamObj = new GetParams();
                ParamObj.EnumMode = Mode.READERONLY;
                ParamObj.AttachFilter = new AttachFilterOptions();
                ParamObj.AttachFilter.ExcludeAll = false;

                if (null != p_AppointmentID)
                {
                    f_CalObj = f_Reader.GetCalendar(ParamObj, p_AppointmentID);

                    // When the reader returns no appointment, f_CalObj stays null, and the check
                    // below returns without logging, counting or flagging an error.
                    if (null != f_CalObj)
                    {
                        // PST export shares the single m_DestFileName; other formats name the file
                        // after the appointment's subject.
                        if (m_ExportType == Common.ExportAs.PST)
                            NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            // A null or empty subject would leave no base name, so a fixed
                            // fallback is used. For example, Subject "" gives
                            // "no_Subject_Calendar", and in demo builds the prefix is added in
                            // front of it afterwards.
                            if (string.IsNullOrEmpty(f_CalObj.Subject))
                                NewWriterParams.DestinationFileNameWithoutExtension = "no_Subject_Calendar";
                            else
                                NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_CalObj.Subject);

                            if (Common.IsDemoVersion)
                            {
                                NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }

                if (null == f_CalObj)
                    return;

                // From here on the flow is the same as the writer path in ExportMail, without a
                // watermark.
                NewWriterParams.objGenericMsgItem = f_CalObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                // Counting after AddItem means only items the writer accepted without an exception
                // appear in the progress window.
                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportCalender", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportContact(ContactID p_ContactID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Contacts are exported like calendar items, except that the file name comes from
            // FileAs. The fallback is "no_FileAS_Contact" when FileAs is null or empty.
            try
            {
                ContactItem f_ContactObj = null;
                CreateParams NewWriterParams = new CreateParams();
                string f_strReaderId = p_ContactID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];
                GetParams ParamObj = new GetParams();
                ParamObj.EnumMode = Mode.READERONLY;
                ParamObj.AttachFilter = new AttachFilterOptions();
                ParamObj.AttachFilter.ExcludeAll = false;

                if (null != p_ContactID)
                {
                    f_ContactObj = f_Reader.GetContact(ParamObj, p_ContactID);

                    if (null != f_ContactObj)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                            NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(f_ContactObj.FileAs))
                                NewWriterParams.DestinationFileNameWithoutExtension = "no_FileAS_Contact";
                            else
                                NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_ContactObj.FileAs);

                            if (Common.IsDemoVersion)
                            {
                                NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }

                // A contact the reader could not return is skipped quietly, without logging or
                // setting m_ExpErrorFlag.
                if (null == f_ContactObj)
                    return;

                NewWriterParams.objGenericMsgItem = f_ContactObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                // The contact is added to the same folder the caller registered with the writer,
                // and only then counted.
                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportContact", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportDistList(DistributionListID p_DistListID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Distribution lists follow the same steps as contacts. The file name comes from
            // DLName, with "no_Name_DistributionList" when DLName is null or empty.
            try
            {
                DistListItem f_DistListObj = null;
                CreateParams NewWriterParams = new CreateParams();
                string f_strReaderId = p_DistListID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];
                GetParams ParamObj = new GetParams();
                ParamObj.EnumMode = Mode.READERONLY;
                ParamObj.AttachFilter = new AttachFilterOptions();
                ParamObj.AttachFilter.ExcludeAll = false;

                if (null != p_DistListID)
                {
                    f_DistListObj = f_Reader.GetDistributionList(ParamObj, p_DistListID);

                    if (null != f_DistListObj)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                            NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(f_DistListObj.DLName))
                                NewWriterParams.DestinationFileNameWithoutExtension = "no_Name_DistributionList";
                            else
                                NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_DistListObj.DLName);
                        }

                        // Here the demo prefix sits outside the PST/else choice, so in PST mode it
                        // is also put in front of m_DestFileName for this item.
                        if (Common.IsDemoVersion)
                        {
                            NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                        }
                    }
                }

                if (null == f_DistListObj)
                    return;

                // Same writer hand-off as for the other item types; no watermark details are set.
                NewWriterParams.objGenericMsgItem = f_DistListObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportContact", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportNote(NoteID p_NoteID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Notes are named by Subject, falling back to "no_Subject_Note"; otherwise the flow
            // matches ExportCalender.
            try
            {
                NoteItem f_NoteObj = null;
                CreateParams NewWriterParams = new CreateParams();
                string f_strReaderId = p_NoteID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];
                GetParams ParamObj = new GetParams();
                ParamObj.EnumMode = Mode.READERONLY;
                ParamObj.AttachFilter = new AttachFilterOptions();
                ParamObj.AttachFilter.ExcludeAll = false;

                if (null != p_NoteID)
                {
                    f_NoteObj = f_Reader.GetNote(ParamObj, p_NoteID);

                    if (null != f_NoteObj)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                            NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(f_NoteObj.Subject))
                                NewWriterParams.DestinationFileNameWithoutExtension = "no_Subject_Note";
                            else
                                NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_NoteObj.Subject);

                            if (Common.IsDemoVersion)
                            {
                                NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }

                if (null == f_NoteObj)
                    return;

                // The note goes to the writer with the same folder fields as the other item types.
                NewWriterParams.objGenericMsgItem = f_NoteObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportTask(TaskID p_TaskID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Tasks are named by Subject, falling back to "no_Subject_Task"; otherwise the flow
            // matches ExportCalender, including the quiet return when the reader gives back null.
            try
            {
                TaskItem f_TaskObj = null;
                CreateParams NewWriterParams = new CreateParams();
                string f_strReaderId = p_TaskID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];
                GetParams ParamObj = new GetParams();
                ParamObj.EnumMode = Mode.READERONLY;
                ParamObj.AttachFilter = new AttachFilterOptions();
                ParamObj.AttachFilter.ExcludeAll = false;

                if (null != p_TaskID)
                {
                    f_TaskObj = f_Reader.GetTask(ParamObj, p_TaskID);

                    if (null != f_TaskObj)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                            NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(f_TaskObj.Subject))
                                NewWriterParams.DestinationFileNameWithoutExtension = "no_Subject_Task";
                            else
                                NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_TaskObj.Subject);

                            if (Common.IsDemoVersion)
                            {
                                NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }

                if (null == f_TaskObj)
                    return;

                // The task goes to the writer with the same folder fields as the other item types.
                NewWriterParams.objGenericMsgItem = f_TaskObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportJournal(JournalID p_JournalID, Folder p_FoldObj, Common.ExportInfo p_ExpInfo)
        {
            // Journal entries are named by Subject, falling back to "no_Subject_Journal";
            // otherwise the flow matches ExportCalender.
            try
            {
                JournalItem f_JournalObj = null;
                CreateParams NewWriterParams = new CreateParams();
                string f_strReaderId = p_JournalID.m_objFolderID.m_objMailboxId.m_strReaderID;
                IReader2 f_Reader = m_ReaderId_ReaderObj[f_strReaderId];
                GetParams ParamObj = new GetParams();
                ParamObj.EnumMode = Mode.READERONLY;
                ParamObj.AttachFilter = new AttachFilterOptions();
                ParamObj.AttachFilter.ExcludeAll = false;

                if (null != p_JournalID)
                {
                    f_JournalObj = f_Reader.GetJournal(ParamObj, p_JournalID);

                    if (null != f_JournalObj)
                    {
                        if (m_ExportType == Common.ExportAs.PST)
                            NewWriterParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(f_JournalObj.Subject))
                                NewWriterParams.DestinationFileNameWithoutExtension = "no_Subject_Journal";
                            else
                                NewWriterParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(f_JournalObj.Subject);

                            if (Common.IsDemoVersion)
                            {
                                NewWriterParams.DestinationFileNameWithoutExtension = "PrinoVex_" + NewWriterParams.DestinationFileNameWithoutExtension;
                            }
                        }
                    }
                }

                if (null == f_JournalObj)
                    return;

                // The journal entry goes to the writer with the same folder fields as the other
                // item types.
                NewWriterParams.objGenericMsgItem = f_JournalObj;
                NewWriterParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                NewWriterParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                NewWriterParams.TempStorageFolderPath = UserInput.TempFolderPath;

                m_IWriterObj.AddItem(p_FoldObj, NewWriterParams);

                ++ExpItmCnt;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));// To update the Progress Window
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", exc);
                m_ExpErrorFlag = true;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportSingleItem(Common.ExportInfo p_ExpInfoObj)
        {
            // Exports the one item stored in p_ExpInfoObj.ExportItem. It finds the item's folder
            // in the tree view and registers that folder with the writer or creates it on disk. It
            // then sets the destination folder and dispatches on the folder type to one of the
            // per-type export methods.
            try
            {
                string f_strFolderID = string.Empty;
                Folder f_FolderObj = null;
                string f_strReaderId = string.Empty;
                IReader2 f_Reader = null;
                // ExportItem must hold a GenericItemID whose concrete type fits its folder; the
                // casts in the switch below throw InvalidCastException otherwise, which the catch
                // logs and flags. The folder's unique ID is then cut at its last '_', so "F12_M3"
                // becomes "F12", before it is looked up. An ID with no '_' makes LastIndexOf
                // return -1 and Remove throw.
                GenericItemID ExportItmObj = (GenericItemID)p_ExpInfoObj.ExportItem;

                // DBFolder ID...
                f_strFolderID = ExportItmObj.m_objFolderID.GetUniqueFolderID();
                // Mailbox ID...remove it
                f_strFolderID = f_strFolderID.Remove(f_strFolderID.LastIndexOf('_'));// Remove the Mailbox ID...

                f_strReaderId = ExportItmObj.m_objFolderID.m_objMailboxId.m_strReaderID;
                f_Reader = m_ReaderId_ReaderObj[f_strReaderId];

                string f_strValidFolderPath = string.Empty;
                // The tree view returns the folder object and, through the out argument, the
                // relative folder path. That path is used both for the writer's folder and for the
                // on-disk destination.
                f_FolderObj = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(f_strFolderID, f_Reader.m_strSrcFilePath, out f_strValidFolderPath);

                // For PST export, the path stored on the folder object comes from
                // getValidFolderPath, which is given the source file extension and the writer
                // type. Other formats keep the tree-view path unchanged.
                if (p_ExpInfoObj.ExpAs == Common.ExportAs.PST)
                    f_FolderObj.m_folderPath = getValidFolderPath(f_strValidFolderPath, Path.GetExtension(f_Reader.m_strSrcFilePath), m_IWriterObj.GetType());
                else
                    f_FolderObj.m_folderPath = f_strValidFolderPath;

                // With a writer, the folder is registered through AddFolder before the item is
                // exported into it. Without one, the folder chain is created under
                // m_DestFolderPath instead.
                if (null != m_IWriterObj) m_IWriterObj.AddFolder(f_FolderObj);
                else
                {
                    CreateDestinationFolders(m_DestFolderPath, f_strValidFolderPath);
                }

                // Joins root and relative path with exactly one backslash; for example, "C:\Out\"
                // and "\Inbox\Sub" give "C:\Out\Inbox\Sub". This is the DestFolderPath the
                // per-type methods read.
                p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\') + @"\" + f_strValidFolderPath.TrimStart('\\');

                // The folder type, not the item ID, picks the export method. Inbox and outbox
                // folders both hold mail, and any folder type not listed exports nothing.
                switch (f_FolderObj.m_FolderType)
                {
                    case FolderType.Microsoft_Outlook_inbox:
                    case FolderType.Microsoft_Outlook_outbox:
                        ExportMail((MailID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        break;
                    case FolderType.Microsoft_Outlook_calendar:
                        ExportCalender((AppointmentID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        break;
                    case FolderType.Microsoft_Outlook_contact:
                        // A contact folder can hold contacts or distribution lists, so the ID's
                        // runtime type picks the method; an ID of neither type is skipped.
                        if (ExportItmObj is ContactID)
                        {
                            ExportContact((ContactID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        }
                        else if (ExportItmObj is DistributionListID)
                        {
                            ExportDistList((DistributionListID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        }
                        break;
                    case FolderType.Microsoft_Outlook_notes:
                        ExportNote((NoteID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        break;
                    case FolderType.Microsoft_Outlook_tasks:
                        ExportTask((TaskID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        break;
                    case FolderType.Microsoft_Outlook_journal:
                        ExportJournal((JournalID)ExportItmObj, f_FolderObj, p_ExpInfoObj);
                        break;
                }
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "ExportSingleItem", exc);
                m_ExpErrorFlag = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateDestinationFolders(string p_strRootPath, string p_FolderPath)
        {
            // Builds the folder chain one level at a time under the root, creating each directory
            // that is missing. For example, root "C:\Out\" with "\Inbox\Sub\" creates
            // "C:\Out\Inbox", then "C:\Out\Inbox\Sub". Failures are only logged and do not set
            // m_ExpErrorFlag.
            try
            {
                // Trimming the root's end and both ends of the relative path keeps exactly one
                // backslash between the parts joined below.
                p_strRootPath = p_strRootPath.TrimEnd('\\');
                p_FolderPath = p_FolderPath.Trim('\\');

                string[] Folders = p_FolderPath.Split('\\');
                foreach (string strFolder in Folders)
                {
                    p_strRootPath = p_strRootPath + "\\" + strFolder;
                    // Levels that already exist are left alone, so calling this again for the same
                    // path does no harm.
                    if (!Directory.Exists(p_strRootPath)) Directory.CreateDirectory(p_strRootPath);
                }
            }
            catch (Exception exc)
            {
                LogObj.LogError(CLASS_NAME, "CreateDestinationFolders", exc);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExportAllSelectedItems(Common.ExportInfo p_ExpInfoObj)
        {
            // Exports every checked row of every folder table for every reader in m_ReaderId_Dict.
            // That dictionary's outer key is a reader ID, and its inner key is a folder path
            // mapped to a DataTable of the folder's items. m_ExpStopFlag is checked before each
            // reader, folder and row; when set, the method returns at once without setting the
            // error flag.
            try
            {
                string strReaderId = string.Empty;
                IReader2 objReader = null;
                string f_strDatatableFolderPath = string.Empty;
                DataTable f_FolInfoDT = null;
                DataRow[] FolInfoDR = null;
                Folder f_FolderObj = null;

                CreateParams WParams = new CreateParams();


                foreach (KeyValuePair<string, Dictionary<string, DataTable>> KeyPair in m_ReaderId_Dict)
                {
                    if (m_ExpStopFlag)
                    {
                        return;
                    }

                    strReaderId = KeyPair.Key;
                    // Looks up the reader for this dictionary entry in m_ReaderId_ReaderObj; a
                    // missing reader ID makes the indexer throw into the outer catch.
                    objReader = m_ReaderId_ReaderObj[strReaderId];
                    Dictionary<string, DataTable> FolInfoDT = KeyPair.Value;

                    foreach (KeyValuePair<string, DataTable> subKeyPair in FolInfoDT)
                    {
                        if (m_ExpStopFlag)
                        {
                            return;
                        }

                        // ExpItmCnt restarts at zero for each folder, so the progress count and
                        // the demo limit below apply per folder, not per export.
                        ExpItmCnt = 0;
                        f_strDatatableFolderPath = subKeyPair.Key;
                        f_FolInfoDT = subKeyPair.Value;

                        // DataTable.Select with this filter keeps only rows whose "Select All"
                        // column is true. A folder with none is skipped before any folder lookup
                        // or writer call.
                        FolInfoDR = f_FolInfoDT.Select("[Select All] = true");

                        if (FolInfoDR.Length == 0)
                        {
                            continue;
                        }

                        string f_strValidFolderPath = string.Empty;
                        f_FolderObj = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(f_strDatatableFolderPath, objReader.m_strSrcFilePath, out f_strValidFolderPath);

                        // As in ExportSingleItem, PST export takes its folder path from
                        // getValidFolderPath, given the source file's extension and the writer
                        // type.
                        if (p_ExpInfoObj.ExpAs == Common.ExportAs.PST)
                            f_FolderObj.m_folderPath = getValidFolderPath(f_strValidFolderPath, Path.GetExtension(objReader.m_strSrcFilePath), m_IWriterObj.GetType ());
                        else
                        {
                            // For EML export, only folders of type Microsoft_Outlook_inbox or
                            // Outlook_PersonalFolder are kept. Every other folder is skipped
                            // before it is registered or created on disk.
                            if ((p_ExpInfoObj.ExpAs == Common.ExportAs.EML) && (f_FolderObj.m_FolderType != FolderType.Microsoft_Outlook_inbox) && (f_FolderObj.m_FolderType != FolderType.Outlook_PersonalFolder))
                            {
                                continue;
                            }
                            else
                                f_FolderObj.m_folderPath = f_strValidFolderPath;
                        }


                        // The folder is registered with the writer, or created on disk, before any
                        // of its rows are exported, as in ExportSingleItem.
                        if (null != m_IWriterObj) m_IWriterObj.AddFolder(f_FolderObj);
                        else
                            CreateDestinationFolders(m_DestFolderPath, f_strValidFolderPath);

                        // Sets the per-folder destination the item exports read; for example,
                        // "C:\Out" and "\Inbox" give "C:\Out\Inbox".
                        p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\') + @"\" + f_strValidFolderPath.TrimStart('\\');

                        // Shows the current folder's name in the progress window before its items
                        // are exported.
                        OutlookStyleUIObj.UpdateFolderNmInExpPrg(f_FolderObj.m_strFolderName);// To update the progress window

                        foreach (DataRow row in FolInfoDR)
                        {
                            if (m_ExpStopFlag)
                            {
                                return;
                            }
                            // In demo builds, the loop over this folder's rows stops once
                            // ExpItmCnt reaches 25. The export methods raise that counter for each
                            // exported item. It is reset before leaving, and the next folder
                            // starts from zero anyway.
                            if (Common.IsDemoVersion && (ExpItmCnt >= 25))
                            {
                                ExpItmCnt = 0;
                                break;
                            }

                            // Each row's "Tag" column holds the item ID, and the folder type
                            // decides which ID type is expected there.
                            switch (f_FolderObj.m_FolderType)
                            {
                                case FolderType.Microsoft_Outlook_inbox:
                                case FolderType.Microsoft_Outlook_outbox:
                                    object MailIdObj = row["Tag"];
                                    // A null mail ID is logged and, through the return, ends the
                                    // whole export, not just this folder.
                                    if (null == MailIdObj)
                                    {
                                        LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", "f_MailIdObj is null");
                                        return;
                                    }
                                    ExportItem(MailIdObj, f_FolderObj, p_ExpInfoObj);
                                    break;
                                case FolderType.Microsoft_Outlook_contact:

                                    object ContactIDObj = row["Tag"];

                                    // In contact folders, contact and distribution-list IDs are
                                    // both passed to ExportItem; a tag of any other type is
                                    // skipped.
                                    if (ContactIDObj is ContactID)
                                    {
                                        if (null != ContactIDObj) ExportItem(ContactIDObj, f_FolderObj, p_ExpInfoObj);
                                    }
                                    else if (ContactIDObj is DistributionListID)
                                    {
                                        if (null != ContactIDObj) ExportItem(ContactIDObj, f_FolderObj, p_ExpInfoObj);
                                    }
                                    break;
                                case FolderType.Microsoft_Outlook_calendar:
                                    // Calendar, note and journal tags are cast directly and passed
                                    // on only when not null. The task tag below is passed on
                                    // without a null check.
                                    AppointmentID AppID = (AppointmentID)row["Tag"];

                                    if (null != AppID) ExportItem(AppID, f_FolderObj, p_ExpInfoObj);
                                    break;
                                case FolderType.Microsoft_Outlook_notes:
                                    NoteID NoteID = (NoteID)row["Tag"];

                                    if (null != NoteID) ExportItem(NoteID, f_FolderObj, p_ExpInfoObj);
                                    break;
                                case FolderType.Microsoft_Outlook_tasks:
                                    TaskID TaskID = (TaskID)row["Tag"];

                                    ExportItem(TaskID, f_FolderObj, p_ExpInfoObj);
                                    break;
                                case FolderType.Microsoft_Outlook_journal:
                                    JournalID jID = (JournalID)row["Tag"];

                                    if (null != jID) ExportItem(jID, f_FolderObj, p_ExpInfoObj);
                                    break;
                            }
                        }

                        // Clears the per-folder references before the next folder table is
                        // processed.
                        FolInfoDR = null;
                        f_FolInfoDT = null;
                        f_FolderObj = null;
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception from a lookup, a cast or the writer ends the whole pass here; it is
                // logged and sets m_ExpErrorFlag.
                LogObj.LogError(CLASS_NAME, "ExportAllSelectedItems", exc);
                m_ExpErrorFlag = true;
            }
        }
    }
}
