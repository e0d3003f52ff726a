namespace Wexclipper.Helper
{
    static class Calc
    {
        /// <summary>
        /// Speicher readable interpretiert. Die größte Speichergröße gilt für alle weiteren fest.
        /// </summary>
        internal static string CreateBytesizeString(long bytes)
        {
            long foundedSize = bytes;
            string sizeString = " Bytes";
            // The check is strictly greater, so exactly 1024 stays in the smaller unit. Integer
            // division truncates: 1,536,000 bytes gives 1500 KB, then 1 MB.
            if (foundedSize > 1024)
            {
                foundedSize /= 1024;
                sizeString = " KB";
            }
            if (foundedSize > 1024)
            {
                foundedSize /= 1024;
                sizeString = " MB";
            }
            if (foundedSize > 1024)
            {
                foundedSize /= 1024;
                sizeString = " GB";
            }
            if (foundedSize > 1024)
            {
                foundedSize /= 1024;
                sizeString = " TB";
            }
            return foundedSize + sizeString;
        }
    }
}
