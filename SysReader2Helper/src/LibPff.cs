/*
 * Declares the libpff C functions used to read Outlook PST/OST files and wraps those that return
 * data through buffers the caller allocates. Most values come in two calls: first the size, then a
 * managed array of that size that the library fills. GetString, GetFolderName and GetBody share
 * this shape, and Utf8 turns the filled buffer into text. Handles come back as IntPtr out
 * parameters and belong to the caller, who releases folders, messages and attachments through
 * Free. Depending on the helper, a missing value becomes an empty string, null, DateTime.MinValue
 * or an empty array.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Calls of Debian's libpff1 (read-only PST/OST library, C API in libpff.h).
    /// Every call returns 1 on success, 0 when the value is absent, -1 on error; the error
    /// argument is always NULL (libpff then allocates no error object).
    /// </summary>
    internal static class LibPff
    {
        #region Constants
        /// <summary>
        /// The runtime loads this shared object when one of these entry points is first called, so
        /// a missing library shows up then as DllNotFoundException, not when the class loads.
        /// </summary>
        private const string LIBRARY = "libpff.so.1";

        /// <summary>
        /// LIBPFF_OPEN_READ
        /// </summary>
        internal const int OPEN_READ = 0x01;

        /// <summary>
        /// FILETIME of 1 January 4501, Outlook's "no date"
        /// </summary>
        private const ulong NO_TIME = 915151392000000000;
        #endregion

        #region File
        /// <summary>
        /// Every declaration uses Cdecl to match the C API. The out parameter receives a new file
        /// handle, which is released with libpff_file_free.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_initialize(out IntPtr p_File, IntPtr p_Error);

        /// <summary>
        /// The handle is passed by ref so the library can clear the caller's variable when it frees
        /// the handle.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_free(ref IntPtr p_File, IntPtr p_Error);

        /// <summary>
        /// The name is marshalled as a pointer to the array's bytes, so the caller must end it with
        /// a zero byte for the C side to find where it stops.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_open(IntPtr p_File, byte[] p_FileName, int p_AccessFlags, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_close(IntPtr p_File, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_get_root_folder(IntPtr p_File, out IntPtr p_RootFolder, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_get_message_store(IntPtr p_File, out IntPtr p_MessageStore, IntPtr p_Error);

        /// <summary>
        /// Looks an item up by the same 32-bit identifier that libpff_item_get_identifier reports.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_file_get_item_by_identifier(IntPtr p_File, uint p_Identifier, out IntPtr p_Item, IntPtr p_Error);
        #endregion

        #region Item
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_item_free(ref IntPtr p_Item, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_item_get_identifier(IntPtr p_Item, out uint p_Identifier, IntPtr p_Error);

        /// <summary>
        /// The entry readers take a record set index and flags; GetString, GetInt and GetTime pass
        /// 0 for both.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_item_get_entry_value_32bit(IntPtr p_Item, int p_RecordSetIndex, uint p_EntryType, out uint p_Value, byte p_Flags, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_item_get_entry_value_filetime(IntPtr p_Item, int p_RecordSetIndex, uint p_EntryType, out ulong p_Value, byte p_Flags, IntPtr p_Error);

        /// <summary>
        /// Gives the size in bytes of a property's UTF-8 form, which is asked for first so the
        /// buffer for the matching fetch can be allocated.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_item_get_entry_value_utf8_string_size(IntPtr p_Item, int p_RecordSetIndex, uint p_EntryType, out UIntPtr p_Size, byte p_Flags, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_item_get_entry_value_utf8_string(IntPtr p_Item, int p_RecordSetIndex, uint p_EntryType, byte[] p_String, UIntPtr p_Size, byte p_Flags, IntPtr p_Error);
        #endregion

        #region Folder
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_folder_get_utf8_name_size(IntPtr p_Folder, out UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_folder_get_utf8_name(IntPtr p_Folder, byte[] p_Name, UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_folder_get_number_of_sub_folders(IntPtr p_Folder, out int p_Count, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_folder_get_sub_folder(IntPtr p_Folder, int p_Index, out IntPtr p_SubFolder, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_folder_get_number_of_sub_messages(IntPtr p_Folder, out int p_Count, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_folder_get_sub_message(IntPtr p_Folder, int p_Index, out IntPtr p_Message, IntPtr p_Error);
        #endregion

        #region Message
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_message_get_plain_text_body_size(IntPtr p_Message, out UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_message_get_plain_text_body(IntPtr p_Message, byte[] p_Body, UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_message_get_html_body_size(IntPtr p_Message, out UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_message_get_html_body(IntPtr p_Message, byte[] p_Body, UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_message_get_rtf_body_size(IntPtr p_Message, out UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern int libpff_message_get_rtf_body(IntPtr p_Message, byte[] p_Body, UIntPtr p_Size, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_message_get_number_of_attachments(IntPtr p_Message, out int p_Count, IntPtr p_Error);

        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_message_get_attachment(IntPtr p_Message, int p_Index, out IntPtr p_Attachment, IntPtr p_Error);
        #endregion

        #region Attachment
        /// <summary>
        /// This size is a 64-bit value, while the body and string sizes are native-width.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int libpff_attachment_get_data_size(IntPtr p_Attachment, out ulong p_Size, IntPtr p_Error);

        /// <summary>
        /// Returns the new offset, or a negative value on failure.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern long libpff_attachment_data_seek_offset(IntPtr p_Attachment, long p_Offset, int p_Whence, IntPtr p_Error);

        /// <summary>
        /// Returns the byte count as a native-width signed value, negative on error; IntPtr gives
        /// it the right width on both 32- and 64-bit processes.
        /// </summary>
        [DllImport(LIBRARY, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr libpff_attachment_data_read_buffer(IntPtr p_Attachment, byte[] p_Buffer, UIntPtr p_Size, IntPtr p_Error);
        #endregion

        #region Helpers
        /// <summary>
        /// Frees an item handle (folder, message, attachment) if it is set
        /// </summary>
        internal static void Free(ref IntPtr p_Item)
        {
            // Zero handles are ignored, so Free can be called on a variable that never received a
            // handle.
            if (p_Item != IntPtr.Zero)
                libpff_item_free(ref p_Item, IntPtr.Zero);
            // The variable is cleared here as well, so a second Free on it does nothing.
            p_Item = IntPtr.Zero;
        }

        /// <summary>
        /// A string property of an item (named properties by their id), empty when absent
        /// </summary>
        internal static string GetString(IntPtr p_Item, uint p_EntryType)
        {
            UIntPtr l_Size;
            // Failure, absence and a zero size all give an empty string, and callers cannot tell
            // them apart.
            if (libpff_item_get_entry_value_utf8_string_size(p_Item, 0, p_EntryType, out l_Size, 0, IntPtr.Zero) != 1 || l_Size == UIntPtr.Zero)
                return string.Empty;
            // The native size is cast to int to size the managed array.
            byte[] l_Buffer = new byte[(int)l_Size];
            if (libpff_item_get_entry_value_utf8_string(p_Item, 0, p_EntryType, l_Buffer, l_Size, 0, IntPtr.Zero) != 1)
                return string.Empty;
            return Utf8(l_Buffer);
        }

        /// <summary>
        /// A 32-bit integer property of an item, null when absent
        /// </summary>
        internal static uint? GetInt(IntPtr p_Item, uint p_EntryType)
        {
            uint l_Value;
            // Only a return of 1 gives a value; both absent (0) and error (-1) give null.
            return libpff_item_get_entry_value_32bit(p_Item, 0, p_EntryType, out l_Value, 0, IntPtr.Zero) == 1 ? l_Value : (uint?)null;
        }

        /// <summary>
        /// A time property of an item as local time, DateTime.MinValue when absent or "none"
        /// (Outlook stores "none" as 1 January 4501)
        /// </summary>
        internal static DateTime GetTime(IntPtr p_Item, uint p_EntryType)
        {
            ulong l_Value;
            // A zero FILETIME and any value at or after the no-date mark both count as no time.
            if (libpff_item_get_entry_value_filetime(p_Item, 0, p_EntryType, out l_Value, 0, IntPtr.Zero) != 1
                || l_Value == 0 || l_Value >= NO_TIME)
                return DateTime.MinValue;
            // FILETIME counts 100-nanosecond ticks since 1601 UTC. The result is converted to the
            // local zone of the machine running the code, so one item gives different values in
            // different zones.
            return DateTime.FromFileTimeUtc((long)l_Value).ToLocalTime();
        }

        /// <summary>
        /// The name of a folder
        /// </summary>
        internal static string GetFolderName(IntPtr p_Folder)
        {
            UIntPtr l_Size;
            // Uses the same size-then-fetch pattern as GetString; an empty result means the name
            // is absent or could not be read.
            if (libpff_folder_get_utf8_name_size(p_Folder, out l_Size, IntPtr.Zero) != 1 || l_Size == UIntPtr.Zero)
                return string.Empty;
            byte[] l_Buffer = new byte[(int)l_Size];
            return libpff_folder_get_utf8_name(p_Folder, l_Buffer, l_Size, IntPtr.Zero) == 1 ? Utf8(l_Buffer) : string.Empty;
        }

        /// <summary>
        /// The plain-text body (UTF-8), null when absent
        /// </summary>
        internal static string GetPlainTextBody(IntPtr p_Message)
        {
            byte[] l_Body = GetBody(p_Message, libpff_message_get_plain_text_body_size, libpff_message_get_plain_text_body);
            // The plain-text body is decoded to a string here, while the HTML and RTF bodies below
            // are returned as bytes for the caller to decode.
            return l_Body == null ? null : Utf8(l_Body);
        }

        /// <summary>
        /// The raw HTML body, null when absent
        /// </summary>
        internal static byte[] GetHtmlBody(IntPtr p_Message)
        {
            return GetBody(p_Message, libpff_message_get_html_body_size, libpff_message_get_html_body);
        }

        /// <summary>
        /// The decompressed RTF body, null when absent
        /// </summary>
        internal static byte[] GetRtfBody(IntPtr p_Message)
        {
            return GetBody(p_Message, libpff_message_get_rtf_body_size, libpff_message_get_rtf_body);
        }

        /// <summary>
        /// Reads all data of an attachment
        /// </summary>
        internal static byte[] ReadAttachmentData(IntPtr p_Attachment)
        {
            ulong l_Size;
            // A missing or empty attachment gives an empty array, not null as the bodies do.
            if (libpff_attachment_get_data_size(p_Attachment, out l_Size, IntPtr.Zero) != 1 || l_Size == 0)
                return new byte[0];
            byte[] l_Data = new byte[l_Size];
            // Rewinds the attachment's read position so the read starts at the beginning, even if
            // this handle was read before.
            libpff_attachment_data_seek_offset(p_Attachment, 0, 0, IntPtr.Zero);
            // Reads the whole length in one call; the return value is the number of bytes actually
            // read.
            long l_Read = (long)libpff_attachment_data_read_buffer(p_Attachment, l_Data, (UIntPtr)l_Size, IntPtr.Zero);
            if (l_Read < 0)
                return new byte[0];
            // A short read trims the array to the bytes received.
            if (l_Read < l_Data.Length)
                Array.Resize(ref l_Data, (int)l_Read);
            return l_Data;
        }

        /// <summary>
        /// These delegate types match the size and data functions of each body type, so the single
        /// GetBody serves plain-text, HTML and RTF bodies alike.
        /// </summary>
        private delegate int BodySize(IntPtr p_Message, out UIntPtr p_Size, IntPtr p_Error);
        private delegate int BodyData(IntPtr p_Message, byte[] p_Body, UIntPtr p_Size, IntPtr p_Error);

        private static byte[] GetBody(IntPtr p_Message, BodySize p_GetSize, BodyData p_GetData)
        {
            UIntPtr l_Size;
            // A failed size call or a zero size means there is no body, and null is returned.
            if (p_GetSize(p_Message, out l_Size, IntPtr.Zero) != 1 || l_Size == UIntPtr.Zero)
                return null;
            byte[] l_Buffer = new byte[(int)l_Size];
            // If the size call succeeds but the fetch fails, the result is also null.
            return p_GetData(p_Message, l_Buffer, l_Size, IntPtr.Zero) == 1 ? l_Buffer : null;
        }

        private static string Utf8(byte[] p_Buffer)
        {
            // Decoding stops at the first zero byte, dropping a C terminator and anything after
            // it; for example, the bytes of "Hi" followed by a zero give "Hi". With no zero byte
            // the whole buffer is decoded.
            int l_Length = Array.IndexOf(p_Buffer, (byte)0);
            return Encoding.UTF8.GetString(p_Buffer, 0, l_Length < 0 ? p_Buffer.Length : l_Length);
        }
        #endregion
    }
}
