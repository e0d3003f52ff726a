using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Wexclipper.Connectors;

namespace Wexclipper.Helper
{
    /// <summary>
    /// Converts between bytes, hex text and strings, and builds the content hash of a clipboard
    /// package.
    /// </summary>
    static class DataConverter
    {
        /// <summary>
        /// Writes two lowercase digits per byte, e.g. {0x0A, 0xFF} gives "0aff".
        /// </summary>
        internal static string ByteArrayToHexString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                hex.AppendFormat("{0:x2}", b);
            }
            return hex.ToString();
        }

        /// <summary>
        /// Expects an even number of hex digits: "0aff" gives {0x0A, 0xFF}. With an odd length,
        /// Substring reaches past the end on the last pair.
        /// </summary>
        internal static byte[] HexStringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return bytes;
        }

        private static byte[] ComputeHashFromFile(string filename)
        {
            FileStream fs;
            try
            {
                // FileShare.Read lets other readers keep the file open. Only an IOException while
                // opening becomes FileNotAccessibleException; other exceptions pass through.
                fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException)
            {
                throw new FileNotAccessibleException(filename);
            }
            byte[] fileHash = MD5.Create().ComputeHash(fs);
            fs.Close();
            return fileHash;
        }
            

        public static Bitmap BitmapFromFile(string filename)
        {
            Bitmap bitmap = null;
            if (File.Exists(filename))
            {
                // The file is copied to memory and the image redrawn into a new Bitmap, so the
                // returned bitmap depends on neither the file nor the stream. A missing file gives
                // null.
                using (var temp = new MemoryStream())
                {
                    using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        fs.CopyTo(temp);
                        fs.Close();
                    }
                    temp.Position = 0;
                    using (Image image = Image.FromStream(temp))
                    {
                        bitmap = new Bitmap(image);
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Each part is hashed on its own, and the 16-byte digests are concatenated in a fixed
        /// order: image, files, HTML, RTF, text, other formats. The MD5 of that list is returned as
        /// 32 hex digits. Reordering the parts changes every hash. An empty package hashes an empty
        /// array.
        /// </summary>
        internal static string CreateHashFromData(ClipboardDataPackage data)
        {
            List<byte> resultList = new List<byte>();

            if (data.Bitmap != null)
            {
                MemoryStream ms = new MemoryStream();
                // The image is hashed through its PNG encoding, not its source format.
                data.Bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                resultList.AddRange(MD5.Create().ComputeHash(ms));
            }

            if (data.FileDropList != null)
            {
                foreach (string filename in data.FileDropList)
                {
                    // Entries that are neither a file nor a folder add nothing. A folder adds one
                    // digest per file, in all subfolders.
                    if (File.Exists(filename))
                    {
                        resultList.AddRange(ComputeHashFromFile(filename));
                    }
                    else if (Directory.Exists(filename))
                    {
                        foreach (string fileInFolder in Directory.EnumerateFiles(filename, "*", SearchOption.AllDirectories))
                        {
                            resultList.AddRange(ComputeHashFromFile(fileInFolder));
                        }
                    }
                }
            }

            if (data.HTMLFormat != null)
            {
                resultList.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data.HTMLFormat)));
            }

            if (data.RichTextFormat != null)
            {
                resultList.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data.RichTextFormat)));
            }

            if (data.Text != null)
            {
                resultList.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data.Text)));
            }

            if (data.MoreDataList != null)
            {
                foreach (KeyValuePair<string, object> kvp in data.MoreDataList)
                {
                    resultList.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(kvp.Key)));
                    if (kvp.Value == null)
                    {
                        // A null value still adds a digest (of one zero byte), so every entry adds
                        // key and value.
                        resultList.AddRange(MD5.Create().ComputeHash(new byte[1]));
                    }
                    else if (kvp.Value is MemoryStream)
                    {
                        // ComputeHash reads from the stream's current position to its end and
                        // leaves it there.
                        resultList.AddRange(MD5.Create().ComputeHash((MemoryStream)kvp.Value));
                    }
                    else if (kvp.Value is string)
                    {
                        resultList.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes((string)kvp.Value)));
                    }
                    else
                    {
                        resultList.AddRange(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(kvp.Value.ToString())));
                    }
                }
            }

            byte[] hash = MD5.Create().ComputeHash(resultList.ToArray());

            return ByteArrayToHexString(hash);
        }

        internal static string GetCleanStringFromByteArray(byte[] data)
        {
            List<byte> byteList = new List<byte>();
            foreach (byte b in data)
            {
                // Keeps only printable ASCII 32..126, e.g. {0x48, 0x0A, 0x69} gives "Hi".
                if (b >= 32 && b < 127)
                {
                    byteList.Add(b);
                }
            }
            return Encoding.ASCII.GetString(byteList.ToArray());
        }

        internal static string GetCleanStringFromString(string data)
        {
            List<char> byteList = new List<char>();
            foreach (char b in data)
            {
                // Unlike the byte version, characters above 127 stay; only those below 32 and DEL
                // are dropped, e.g. "a\tü" gives "aü".
                if (b >= 32 && b != 127)
                {
                    byteList.Add(b);
                }
            }
            return new string(byteList.ToArray());
        }
    }
}
