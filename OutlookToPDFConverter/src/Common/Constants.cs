namespace RalneLio.Tools.OutlookComponent
{
    using log4net;
    using System.Windows.Forms;
    using PrinoVex.Gadgets;

    /// <summary>
    /// String keys grouped by the form or area their prefix names, with COMMON for actions shared
    /// by several forms. Each value repeats its constant's name, except ADDFILEFORM_LABEL_HEADER,
    /// whose value ends in mixed-case "Header". Anything matched against that key by ordinary
    /// string equality must use the same casing. All members are const, so callers get the value
    /// copied in when they are compiled. Renaming a constant leaves the key text unchanged, but
    /// changing a value needs every user to be rebuilt. The class has no access modifier, so it is
    /// internal and its keys are reachable only from this assembly.
    /// </summary>
    class ResourceMapper
    {
        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL = "OUTLOOKSTYLEUIFORM_NAVIGATION_MAIL";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR = "OUTLOOKSTYLEUIFORM_NAVIGATION_CALENDAR";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS = "OUTLOOKSTYLEUIFORM_NAVIGATION_CONTACTS";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS = "OUTLOOKSTYLEUIFORM_NAVIGATION_TASKS";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES = "OUTLOOKSTYLEUIFORM_NAVIGATION_NOTES";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL = "OUTLOOKSTYLEUIFORM_NAVIGATION_JOURNAL";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST constant
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST = "OUTLOOKSTYLEUIFORM_NAVIGATION_FOLDERLIST";

        /// <summary>
        /// To contain constant for ADDFILEFORM_LABEL_HEADER constant
        /// </summary>
        public const string ADDFILEFORM_LABEL_HEADER = "ADDFILEFORM_LABEL_Header";

        /// <summary>
        /// To contain constant for ADDFILEFORM_LABEL_SELECT_FILE constant 
        /// </summary>
        public const string ADDFILEFORM_LABEL_SELECT_FILE = "ADDFILEFORM_LABEL_SELECT_FILE";

        /// <summary>
        /// To contain constant for ADDFILEFORM_SCAN_MODE constant 
        /// </summary>
        public const string ADDFILEFORM_SCAN_MODE = "ADDFILEFORM_SCAN_MODE";

        /// <summary>
        /// To contain constant for ADDFILEFORM_RADIOBUTTON_QUICK constant
        /// </summary>
        public const string ADDFILEFORM_RADIOBUTTON_QUICK = "ADDFILEFORM_RADIOBUTTON_QUICK";

        /// <summary>
        /// To contain constant for ADDFILEFORM_RADIOBUTTON_ADVANCED constant
        /// </summary>
        public const string ADDFILEFORM_RADIOBUTTON_ADVANCED = "ADDFILEFORM_RADIOBUTTON_ADVANCED";
        
        /// <summary>
        /// To contain constant for ADDFILEFORM_BUTTON_ADDFILE constant
        /// </summary>
        public const string ADDFILEFORM_BUTTON_ADDFILE = "ADDFILEFORM_BUTTON_ADDFILE";
        
        /// <summary>
        /// To contain constant for COMMON_ACTION_BROWSE constant
        /// </summary>
        public const string COMMON_ACTION_BROWSE = "COMMON_ACTION_BROWSE";
        
        /// <summary>
        /// To contain constant for COMMON_ACTION_CANCEL constant
        /// </summary>
        public const string COMMON_ACTION_CANCEL = "COMMON_ACTION_CANCEL";
        
        /// <summary>
        /// To contain constant for SCANPROGRESS_LABEL_HEADER constant 
        /// </summary>
        public const string SCANPROGRESS_LABEL_HEADER = "SCANPROGRESS_LABEL_HEADER";
        
        /// <summary>
        /// To contain constant for SCANPROGRESS_LABEL_FILE constant
        /// </summary>
        public const string SCANPROGRESS_LABEL_FILE = "SCANPROGRESS_LABEL_FILE";
        
        /// <summary>
        /// To contain constant for SCANPROGRESS_BUTTON_STOP constant 
        /// </summary>
        public const string SCANPROGRESS_BUTTON_STOP = "SCANPROGRESS_BUTTON_STOP";

        /// <summary>
        /// To contain constant for EXPORTPROGRESS_LABEL_HEADER constant 
        /// </summary>
        public const string EXPORTPROGRESS_LABEL_HEADER = "EXPORTPROGRESS_LABEL_HEADER";

        /// <summary>
        /// To contain constant for EXPORTPROGRESS_LABEL_FOLDER constant 
        /// </summary>
        public const string EXPORTPROGRESS_LABEL_FOLDER = "EXPORTPROGRESS_LABEL_FOLDER";
        
        /// <summary>
        /// To contain constant for EXPORTPROGRESS_LABEL_ITMCNT constant 
        /// </summary>
        public const string EXPORTPROGRESS_LABEL_ITMCNT = "EXPORTPROGRESS_LABEL_ITMCNT";
            
        /// <summary>
        /// To contain constant for EXPORTPROGRESS_LABEL_STOP constant 
        /// </summary>
        public const string EXPORTPROGRESS_LABEL_STOP = "EXPORTPROGRESS_LABEL_STOP";

        /// <summary>
        /// To contain constant for SCANPROGRESS_LABEL_FILESIZE constant 
        /// </summary>
        public const string SCANPROGRESS_LABEL_FILESIZE = "SCANPROGRESS_LABEL_FILESIZE";

        /// <summary>
        /// To contain constant for SCANPROGRESS_LABEL_FILECREATEDON constant 
        /// </summary>
        public const string SCANPROGRESS_LABEL_FILECREATEDON = "SCANPROGRESS_LABEL_FILECREATEDON";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_FileToolStripMenuItemText constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_FileToolStripMenuItemText = "OUTLOOKSTYLEUIFORM_FileToolStripMenuItemText";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_HelpToolStripMenuItemText constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_HelpToolStripMenuItemText = "OUTLOOKSTYLEUIFORM_HelpToolStripMenuItemText";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_ADD_FILE constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_ADD_FILE = "OUTLOOKSTYLEUIFORM_ADD_FILE";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_EXPORT constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_EXPORT = "OUTLOOKSTYLEUIFORM_EXPORT";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_ABOUT_US constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_ABOUT_US = "OUTLOOKSTYLEUIFORM_ABOUT_US";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_HELP constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_HELP = "OUTLOOKSTYLEUIFORM_HELP";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_SWITCH_VIEW constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_SWITCH_VIEW = "OUTLOOKSTYLEUIFORM_SWITCH_VIEW";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_EXIT constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_EXIT = "OUTLOOKSTYLEUIFORM_EXIT";

        /// <summary>
        /// To contain constant for COMMON_ACTION_ACTIVATE constant 
        /// </summary>
        public const string COMMON_ACTION_ACTIVATE = "COMMON_ACTION_ACTIVATE";

        /// <summary>
        /// To contain constant for COMMON_ACTION_BUY constant 
        /// </summary>
        public const string COMMON_ACTION_BUY = "COMMON_ACTION_BUY";

        /// <summary>
        /// To contain constant for OUTLOOKSTYLEUIFORM_CLOSE constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_CLOSE = "OUTLOOKSTYLEUIFORM_CLOSE";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_CAPTION_HEADER constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_CAPTION_HEADER = "LICENSEACTIVATIONFORM_CAPTION_HEADER";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION = "LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH = "LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE = "LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS = "LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID = "LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE constant 
        /// </summary>
        public const string LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE = "LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE";

        /// <summary>
        /// To contain constant for LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE constant
        /// </summary>
        public const string LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE = "LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE";

        /// <summary>
        /// To contain constant for EXPORTOPTION_LABEL_TITLE constant 
        /// </summary>
        public const string EXPORTOPTION_LABEL_TITLE = "EXPORTOPTION_LABEL_TITLE";

        /// <summary>
        /// To contain constant for EXPORTOPTION_GROUPBOX_EXPORT_AS constant 
        /// </summary>
        public const string EXPORTOPTION_GROUPBOX_EXPORT_AS = "EXPORTOPTION_GROUPBOX_EXPORT_AS";

        /// <summary>
        /// To contain constant for EXPORTOPTION_RADIO_PST constant 
        /// </summary>
        public const string EXPORTOPTION_RADIO_PST = "EXPORTOPTION_RADIO_PST";

        /// <summary>
        /// To contain constant for EXPORTOPTION_RADIO_MSG constant 
        /// </summary>
        public const string EXPORTOPTION_RADIO_MSG = "EXPORTOPTION_RADIO_MSG";

        /// <summary>
        /// To contain constant for EXPORTOPTION_RADIO_EML constant 
        /// </summary>
        public const string EXPORTOPTION_RADIO_EML = "EXPORTOPTION_RADIO_EML";

        /// <summary>
        /// To contain constant for EXPORTOPTION_RADIO_PDF constant 
        /// </summary>
        public const string EXPORTOPTION_RADIO_PDF = "EXPORTOPTION_RADIO_PDF";

        /// <summary>
        /// To contain constant for EXPORTOPTION_LABEL_PSTDESC constant 
        /// </summary>
        public const string EXPORTOPTION_LABEL_PSTDESC = "EXPORTOPTION_LABEL_PSTDESC";

        /// <summary>
        /// To contain constant for EXPORTOPTION_LABEL_MSGDESC constant 
        /// </summary>
        public const string EXPORTOPTION_LABEL_MSGDESC = "EXPORTOPTION_LABEL_MSGDESC";

        /// <summary>
        /// To contain constant for EXPORTOPTION_LABEL_EMLDESC constant 
        /// </summary>
        public const string EXPORTOPTION_LABEL_EMLDESC = "EXPORTOPTION_LABEL_EMLDESC";

        /// <summary>
        /// To contain constant for EXPORTOPTION_LABEL_PDFDESC constant 
        /// </summary>
        public const string EXPORTOPTION_LABEL_PDFDESC = "EXPORTOPTION_LABEL_PDFDESC";

        /// <summary>
        /// To contain constant for EXPORTOPTION_GROUPBOX_NAM_CONV constant 
        /// </summary>
        public const string EXPORTOPTION_GROUPBOX_NAM_CONV = "EXPORTOPTION_GROUPBOX_NAM_CONV";

        /// <summary>
        /// To contain constant for EXPORTOPTION_GROUPBOX_DEST constant 
        /// </summary>
        public const string EXPORTOPTION_GROUPBOX_DEST = "EXPORTOPTION_GROUPBOX_DEST";

        /// <summary>
        /// To contain constant for EXPORTOPTION_GRPBOX_FOLDER_TREE_EXPORT constant 
        /// </summary>
        public const string EXPORTOPTION_GRPBOX_FOLDER_TREE_EXPORT = "EXPORTOPTION_GRPBOX_FOLDER_TREE_EXPORT";

        /// <summary>
        /// To contain constant for EXPORTOPTION_SELECT_DEST_PST_MSG constant 
        /// </summary>
        public const string EXPORTOPTION_SELECT_DEST_PST_MSG = "EXPORTOPTION_SELECT_DEST_PST_MSG";

        /// <summary>
        /// To contain constant for EXPORTOPTION_SELECT_DEST_FOLDER_MSG constant 
        /// </summary>
        public const string EXPORTOPTION_SELECT_DEST_FOLDER_MSG = "EXPORTOPTION_SELECT_DEST_FOLDER_MSG";

        /// <summary>
        ///  To contain constant for OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL = "OUTLOOKSTYLEUIFORM_SWITCH_VIEW_HORIZONTAL";

        /// <summary>
        ///  To contain constant for OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL constant 
        /// </summary>
        public const string OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL = "OUTLOOKSTYLEUIFORM_SWITCH_VIEW_VERTICAL";

    }
    
}
