/*
 * Every image property holds its own 16x16 bitmap from Blank, created once when the class is first
 * used and returned on each read, so all the images show empty.
 */
using System.Drawing;

namespace RalneLio.Tools.OutlookComponent.Properties
{
    /// <summary>
    /// The program's images (blank placeholders)
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each call makes a new bitmap, so no two properties share an instance.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Attachment { get; } = Blank();
        internal static Bitmap MailUnRead { get; } = Blank();
        internal static Bitmap MailRead { get; } = Blank();
        internal static Bitmap calendar16 { get; } = Blank();
        internal static Bitmap contact16 { get; } = Blank();
        internal static Bitmap DistList { get; } = Blank();
        internal static Bitmap notes16 { get; } = Blank();
        internal static Bitmap tasks16 { get; } = Blank();
        internal static Bitmap journal16 { get; } = Blank();
    }
}
