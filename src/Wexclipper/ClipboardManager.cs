using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Windows.Forms;
using Wexclipper.Connectors;
using Wexclipper.Helper;

namespace Wexclipper
{
    /// <summary>
    /// Reads the whole clipboard into a ClipboardDataPackage and writes one back, one format at a
    /// time.
    /// </summary>
    static class ClipboardManager
    {
        #region files

        /// <summary>
        /// Gives the handle of the window that has the clipboard open, or zero when none does.
        /// </summary>
        [DllImport("user32.dll")]
        extern static IntPtr GetOpenClipboardWindow();

        /// <summary>
        /// Only existing files are kept, so directories are dropped as well, with no notice. If
        /// none remain, the list is empty, and Clipboard.SetFileDropList refuses an empty list with
        /// an ArgumentException.
        /// </summary>
        public static void SetFilesToFileDropList(params string[] filenames)
        {
            StringCollection files = new StringCollection();
            foreach (string f in filenames)
            {
                if (File.Exists(f))
                {
                    files.Add(f);
                }
            }
            Clipboard.SetFileDropList(files);
        }


        public static bool HasClipboardValidFileDropList()
        {
            if (Clipboard.ContainsFileDropList())
            {
                return IsValidFileDropList(Clipboard.GetFileDropList());
            }
            return false;
        }


        /// <summary>
        /// A null or empty list counts as valid. One entry that is neither a file nor a directory
        /// makes the list invalid.
        /// </summary>
        public static bool IsValidFileDropList(StringCollection fileDropList)
        {
            if (fileDropList != null)
            {
                foreach (string file in fileDropList)
                {
                    if (!File.Exists(file) && !Directory.Exists(file))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion


        #region clipboard

        /// <summary>
        /// MoreDataList is filled only when includeMoreData is set and the clipboard has no file
        /// drop list. With files present, only the list, the bitmap and the text are read.
        /// </summary>
        public static ClipboardDataPackage GetClipboardData(bool includeMoreData = true)
        {
            IDataObject d = Clipboard.GetDataObject();

            // GetFormats(true) also lists formats the data can be converted to.
            string[] supportedFormats = d == null ? new string[0] : d.GetFormats(true);

            ClipboardDataPackage result = new ClipboardDataPackage();

            /** file drop list **/
            string[] list;
            if (Clipboard.ContainsFileDropList())
            {
                list = new string[Clipboard.GetFileDropList().Count];
                Clipboard.GetFileDropList().CopyTo(list, 0);
                result.FileDropList = new StringCollection();
                result.FileDropList.AddRange(list);

                // FileListMetadata stays null for an empty list. The loop below then runs zero
                // times and never touches it.
                if (result.FileDropList.Count > 0)
                {
                    result.FileListMetadata = new List<FileMetadata>(result.FileDropList.Count);
                }
                foreach (string file in result.FileDropList)
                {
                    result.FileListMetadata.Add(FileMetadata.FromFileName(file));
                }
            }


            /** bitmap **/

            /* let's first do a hard copy of the bitmap */
            if (Clipboard.ContainsImage())
            {
                using (Image image = Clipboard.GetImage())
                {
                    // The copy is made before the clipboard image is disposed, so the package owns
                    // a bitmap that does not depend on it.
                    result.Bitmap = new Bitmap(image);
                }
            }


            /** text **/

            if (Clipboard.ContainsText())
            {
                result.Text = Clipboard.GetText();
            }

            string formatLog = "";

            if (!Clipboard.ContainsFileDropList())
            {
                #region The following data will not be read, if we have files

                #region read all supported clipboard formats

                // Formats skipped below are either read above as file list, bitmap or text, or are
                // never carried. Everything else except RTF and HTML goes into MoreDataList.
                foreach (string supportedFormat in supportedFormats)
                {
                    // log only
                    formatLog += " " + supportedFormat + " |";

                    // skip problematic/unneeded clipboard formats
                    if (supportedFormat == "EnhancedMetafile" ||
                        supportedFormat == "Format14" ||
                        supportedFormat == "Format3" ||
                        supportedFormat == "FileDrop" ||
                        supportedFormat == "FileNameW" ||
                        supportedFormat == "FileName" ||
                        supportedFormat == "DataObjectAttributesRequiringElevation" ||
                        supportedFormat == "Preferred DropEffect" ||
                        supportedFormat == "Shell IDList Array" ||
                        supportedFormat == "AsyncFlag" ||
                        supportedFormat == "Shell Object Offsets" ||
                        supportedFormat == "DataObjectAttributes" ||
                        supportedFormat == "UIDisplayed" ||
                        supportedFormat == "DropDescription" ||
                        supportedFormat == "DropEffectFolderList" ||
                        supportedFormat == "System.Drawing.Bitmap" ||
                        supportedFormat == "Bitmap" ||
                        supportedFormat == "application/x-moz-nativeimage" ||
                        supportedFormat == "DeviceIndependentBitmap" ||
                        supportedFormat == "Format17" ||
                        supportedFormat == "Format9" ||
                        supportedFormat == "Format8" ||
                        supportedFormat == "System.String" ||
                        supportedFormat == "UnicodeText" ||
                        supportedFormat == "Text")
                    {
                        continue;
                    }

                    object data;

                    // text -> rtf/html
                    if (supportedFormat == DataFormats.Rtf)
                    {
                        // Only a string value is taken. Any other value leaves RichTextFormat
                        // null.
                        if (result.RichTextFormat == null)
                        {
                            data = Clipboard.GetData(supportedFormat);
                            if (data is string)
                            {
                                result.RichTextFormat = (string)data;
                            }
                        }
                        continue;
                    }
                    if (supportedFormat == DataFormats.Html)
                    {
                        if (result.HTMLFormat == null)
                        {
                            data = Clipboard.GetData(supportedFormat);
                            if (data is string)
                            {
                                result.HTMLFormat = (string)data;
                            }
                        }
                        continue;
                    }

                    if (includeMoreData)
                    {
                        if (result.MoreDataList == null)
                        {
                            result.MoreDataList = new Dictionary<string, object>();
                        }
                        // Add throws if the same format name comes twice.
                        result.MoreDataList.Add(supportedFormat, Clipboard.GetData(supportedFormat));
                    }
                }

                #endregion

                #endregion

                Logger.Log("Formats read from clipboard:" + formatLog);
            }
            else
            {
                Logger.Log("Clipboard contains file drop list. No more formats are read.");
            }

            result.Username = Settings.Instance.Username;

            // Runs after every field is set, Username included, so the hash covers the finished
            // package.
            result.Hash = DataConverter.CreateHashFromData(result);

            return result;
        }

        /// <summary>
        /// Clear first so nothing from the previous content survives. Each AddOrReplaceData call
        /// then merges one more format into what is already there, so the file drop list set here
        /// stays alongside everything added later.
        /// </summary>
        public static void SetClipboardData(ClipboardDataPackage data)
        {
            Clipboard.Clear();

            if (data.FileDropList != null)
            {
                Clipboard.SetFileDropList(data.FileDropList);
            }

            if (data.Bitmap != null)
            {
                // Stored under both names that reading skips as bitmap formats.
                AddOrReplaceData("Bitmap", data.Bitmap);
                AddOrReplaceData("System.Drawing.Bitmap", data.Bitmap);
            }

            if (data.Text != null)
            {
                // Text goes under the same three names that reading skips as text formats.
                AddOrReplaceData("System.String", data.Text);
                AddOrReplaceData("UnicodeText", data.Text);
                AddOrReplaceData("Text", data.Text);
            }

            if (data.HTMLFormat != null)
            {
                AddOrReplaceData("HTML Format", data.HTMLFormat);
            }

            if (data.RichTextFormat != null)
            {
                AddOrReplaceData("Rich Text Format", data.RichTextFormat);
            }

            if (data.MoreDataList != null)
            {
                foreach (KeyValuePair<string, object> kvp in data.MoreDataList)
                {
                    AddOrReplaceData(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Rebuilds a DataObject from every format now on the clipboard, adds or overwrites the
        /// given format, and puts the whole object back. With copy set to true, the data stays
        /// after the application exits, and a busy clipboard is retried up to 5 times, 100 ms
        /// apart.
        /// </summary>
        private static void AddOrReplaceData(string format, object data)
        {
            DataObject d = (DataObject)Clipboard.GetDataObject();
            string[] formats = d == null ? new string[0] : d.GetFormats(true);

            DataObject dataObject = new DataObject();
            foreach (string f in formats)
            {
                // autoConvert false copies each format as it is stored, without conversions.
                dataObject.SetData(f, false, d.GetData(f, false));
            }

            dataObject.SetData(format, false, data);
            Clipboard.SetDataObject(dataObject, true, 5, 100);
        }

        /// <summary>
        /// True while some window holds the clipboard open.
        /// </summary>
        public static bool IsClipboardInUse()
        {
            return GetOpenClipboardWindow() != IntPtr.Zero;
        }

        #endregion
    }
}
