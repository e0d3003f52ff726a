using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Wexclipper.Connectors
{
    /// <summary>
    /// The content of a clipboard, local or web, as it is read, uploaded, downloaded and previewed.
    /// </summary>
    class ClipboardDataPackage
    {
        public StringCollection FileDropList;
        public List<FileMetadata> FileListMetadata;
        public Bitmap Bitmap;
        public string Text;
        public string RichTextFormat;
        public string HTMLFormat;
        public Dictionary<string, object> MoreDataList;

        public string Username;
        public string Hash;
        /// <summary>
        /// The upload time that the web clipboard service answers.
        /// </summary>
        public string Timestamp;

        /// <summary>
        /// True only when every clipboard part is null. Username, Hash and Timestamp do not count,
        /// and an empty list still counts as data.
        /// </summary>
        public bool HasNoData
        {
            get
            {
                return FileDropList == null && FileListMetadata == null && Bitmap == null && Text == null &&
                       RichTextFormat == null && HTMLFormat == null && MoreDataList == null;
            }
        }

        #region sizes in bytes

        /// <summary>
        /// Sum of the file sizes from the metadata, not the size of the compressed zip. Zero
        /// without metadata.
        /// </summary>
        public long ApproximateZipFileSize
        {
            get { return FileListMetadata == null ? 0 : FileListMetadata.Sum(f => f.FileSize); }
        }

        /// <summary>
        /// Encodes the bitmap as PNG on every call, the same form in which it is uploaded.
        /// </summary>
        public long BitmapFileSize
        {
            get
            {
                if (Bitmap == null)
                {
                    return 0;
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap.Save(ms, ImageFormat.Png);
                    return ms.Length;
                }
            }
        }

        public long HTMLFileSize
        {
            get { return GetTextSize(HTMLFormat); }
        }

        public long RtfFileSize
        {
            get { return GetTextSize(RichTextFormat); }
        }

        public long TextFileSize
        {
            get { return GetTextSize(Text); }
        }

        public long MoreDataSize
        {
            // Serializes the whole list again on each call.
            get { return MoreDataList == null ? 0 : GetMoreDataBytes().Length; }
        }

        #endregion

        /// <summary>
        /// MoreDataList, serialized as it goes up to the web clipboard.
        /// </summary>
        internal byte[] GetMoreDataBytes()
        {
            // BinaryFormatter records the types. Reading them back is limited by the binder in
            // WebConnector.
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, MoreDataList);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Counts UTF-8 bytes, not characters: "é" counts 2.
        /// </summary>
        private static long GetTextSize(string text)
        {
            return text == null ? 0 : Encoding.UTF8.GetByteCount(text);
        }
    }
}
