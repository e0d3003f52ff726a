using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using System.Collections.Specialized;
namespace Wexclipper.Connectors
{
    /// <summary>
    /// Names, writes and deletes the temp files for each clipboard part, as "clipboard_&lt;web
    /// clipboard name&gt;_&lt;counter&gt;.&lt;ext&gt;" in the temp folder. Each type has its own
    /// counter.
    /// </summary>
    static class FileHandler
    {        
        #region filenaming & filename access
        /// <summary>
        /// The counters only grow while the process runs. A Read call returns the name for the
        /// current counter without checking it, which is the name the last Write call settled on.
        /// That is how a file is found again after it is written.
        /// </summary>
        private static uint zipfileNumber = 0;
        private static uint imagefileNumber = 0;
        private static uint htmlfileNumber = 0;
        private static uint rtffileNumber = 0;
        private static uint fplfileNumber = 0;
        private static uint txtfileNumber = 0;

        public enum AccessMode { Read, Write }

        /// <summary>
        /// In Write mode, numbers whose file cannot be opened for writing are skipped. Starting
        /// from 0, candidates 0 to 101 are tried before the FileLoadException, and once past 101
        /// only one is tried. Changing WebClipboardName between a write and a read points the read
        /// at another file.
        /// </summary>
        internal static string GetZipfileName(AccessMode accessMode)
        {
            string retStr;
            do
            {
                retStr = Path.Combine(Path.GetTempPath(), "clipboard_" + Settings.Instance.WebClipboardName + "_" + zipfileNumber + ".zip");            
                if (accessMode != AccessMode.Write || IsWriteAccessPossible(retStr))
                    return retStr;
            }
            while ((zipfileNumber++) <= 100);

            throw new FileLoadException("Error creating temp zip file");
        }
        internal static string GetImagefileName(AccessMode accessMode)
        {
            string retStr;
            do
            {

                retStr = Path.Combine(Path.GetTempPath(), "clipboard_" + Settings.Instance.WebClipboardName + "_" + imagefileNumber + ".png");
                if (accessMode != AccessMode.Write || IsWriteAccessPossible(retStr))
                    return retStr;
            } while ((imagefileNumber++) <= 100);

            throw new FileLoadException("Error creating temp png file");
        }
        internal static string GetHtmlfileName(AccessMode accessMode)
        {
            string retStr;
            do
            {

                retStr = Path.Combine(Path.GetTempPath(), "clipboard_" + Settings.Instance.WebClipboardName + "_" + htmlfileNumber + ".html");
                if (accessMode != AccessMode.Write || IsWriteAccessPossible(retStr))
                    return retStr;
            } while ((htmlfileNumber++) <= 100);

            throw new FileLoadException("Error creating temp html file");
        }
        internal static string GetRtffileName(AccessMode accessMode)
        {
            string retStr;
            do
            {


                retStr = Path.Combine(Path.GetTempPath(), "clipboard_" + Settings.Instance.WebClipboardName + "_" + rtffileNumber + ".rtf");
                if (accessMode != AccessMode.Write || IsWriteAccessPossible(retStr))
                    return retStr;
            } while ((rtffileNumber++) <= 100);

            throw new FileLoadException("Error creating temp rtf file");
        }
        internal static string GetFilePreviewListFileName(AccessMode accessMode)
        {
            string retStr;
            do
            {

                retStr = Path.Combine(Path.GetTempPath(), "clipboard_" + Settings.Instance.WebClipboardName + "_" + fplfileNumber + ".fpl");
                if (accessMode != AccessMode.Write || IsWriteAccessPossible(retStr))
                    return retStr;
            } while ((fplfileNumber++) <= 100);

            throw new FileLoadException("Error creating temp fpl file");
        }
        internal static string GetTextfileName(AccessMode accessMode)
        {
            string retStr;
            do
            {

                retStr = Path.Combine(Path.GetTempPath(), "clipboard_" + Settings.Instance.WebClipboardName + "_" + txtfileNumber + ".txt");
                if (accessMode != AccessMode.Write || IsWriteAccessPossible(retStr))
                    return retStr;
            } while ((txtfileNumber++) <= 100);

            throw new FileLoadException("Error creating temp txt file");
        }
        internal static string GetZipExtractionPath()
        {
            return Path.Combine(Path.GetTempPath(), "wexclipper_zip");
        }
        #endregion
        //writes the zip file to the temp folder, returns the path of the file
        internal static string CreateZipFromFiles(StringCollection files)
        {
            string fileName = GetZipfileName(AccessMode.Write);
            if (File.Exists(fileName))
                File.Delete(fileName);
            using (ZipFile zip = new ZipFile())
            {
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                zip.UseUnicodeAsNecessary = true;
               
                foreach (string path in files)
                {
                    // Paths that have vanished since copying are left out rather than failing the
                    // zip.
                    if (!File.Exists(path) && !Directory.Exists(path))
                        continue;
                    string dirpath = "";
                    if (Directory.Exists(path))
                    {
                        // A directory is stored under its last path segment, so its content keeps
                        // its own folder: "C:\a\docs" goes in as "docs". Files go to the root of
                        // the zip.
                        dirpath = path.Split(Path.DirectorySeparatorChar)[path.Split(Path.DirectorySeparatorChar).Length - 1];
                    }
                    zip.AddItem(path,dirpath);
                }
                zip.Save(fileName);
                zip.Dispose();
            }
            return fileName;
        }
        /// <summary>
        /// Extracts the zip last written under the Read name into a fresh "wexclipper_zip" folder.
        /// Returns the paths of all its entries, nested ones and folders included.
        /// </summary>
        internal static StringCollection ExtractZip()
        {
            string fileName = GetZipfileName(AccessMode.Read);
            StringCollection foundFiles = new StringCollection();

            // Clearing first keeps files from an earlier download out of the folder.
            DeleteExtractedZipFiles();
            string outpath = GetZipExtractionPath();
            if (!Directory.Exists(outpath))
                Directory.CreateDirectory(outpath);
            using (ZipFile zip = ZipFile.Read(fileName))
            {
                zip.FlattenFoldersOnExtract = false;
                foreach (ZipEntry e in zip)
                {
                    string path = Path.Combine(outpath, e.FileName);
                    // An entry whose name resolves outside the extraction folder, such as one
                    // climbing out with "..", is neither extracted nor listed.
                    if (!IsInsideFolder(path, outpath))
                        continue;
                    e.Extract(GetZipExtractionPath(), ExtractExistingFileAction.OverwriteSilently);
                    
                    foundFiles.Add(path);
                }
            }
            return foundFiles;
        }
        /// <summary>
        /// Returns null if no file exists after saving.
        /// </summary>
        internal static string SaveImageFile(System.Drawing.Image img)
        {
            string filename = GetImagefileName(AccessMode.Write);
            img.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
            if (File.Exists(filename))
                return filename;
            return null;
        }
        internal static string CreateHtmlFile(string p)
        {
            string filename = GetHtmlfileName(AccessMode.Write);
            File.WriteAllText(filename, p);
            return filename;
        }
        internal static string CreateRtfFile(string p)
        {
            string filename = GetRtffileName(AccessMode.Write);
            File.WriteAllText(filename, p);
            return filename;
        }
        //writes the created file to the temp folder and returns it's path to the caller
        public static string CreateFilePreviewListFile(List<FileMetadata> fileMetadata)
        {
            string fileName = GetFilePreviewListFileName(AccessMode.Write);
            List<string> linesInFile = new List<string>();
            foreach (var item in fileMetadata)
            {
                linesInFile.Add(item.ToParsableFileInfoString());
            }
            File.WriteAllLines(fileName, linesInFile);
            return fileName;
        }
        internal static string CreateTextFile(string p)
        {
            string filename = GetTextfileName(AccessMode.Write);
            File.WriteAllText(filename, p);
            return filename;
        }
        #region Delete temporary files created by this application
        /// <summary>
        /// Each file has its own try, so one locked file does not stop the rest. Only the current
        /// name of each type is removed, and files from earlier counter values stay. The extraction
        /// folder is left to DeleteExtractedZipFiles.
        /// </summary>
        internal static void DeleteTempFiles()
        {
            Logger.Log("Deleting temp files...");
            string filepath;
            try
            {
                if (File.Exists(filepath = GetTextfileName(AccessMode.Read))) File.Delete(filepath);
            }
            catch { }
            try
            {
                if (File.Exists(filepath = GetZipfileName(AccessMode.Read))) File.Delete(filepath);
            }
            catch { }
            try
            {
                if (File.Exists(filepath = GetFilePreviewListFileName(AccessMode.Read))) File.Delete(filepath);
            }
            catch { }
            try
            {
                if (File.Exists(filepath = GetImagefileName(AccessMode.Read))) File.Delete(filepath);
            }
            catch { }
            try
            {
                if (File.Exists(filepath = GetHtmlfileName(AccessMode.Read))) File.Delete(filepath);
            }
            catch { }
            try
            {
                if (File.Exists(filepath = GetRtffileName(AccessMode.Read))) File.Delete(filepath);
            }
            catch { }
        }
        internal static void DeleteExtractedZipFiles()
        {
            Logger.Log("Deleting extracted zip files...");
            if (Directory.Exists(GetZipExtractionPath()))
            {
                // Files first, then the whole directory tree.
                foreach (var file in Directory.GetFiles(GetZipExtractionPath(), "*", SearchOption.AllDirectories))
                {
                    File.Delete(file);
                }
                Directory.Delete(GetZipExtractionPath(),true );
            }
        }
        #endregion
        #region file access helper methods
        /// <summary>
        /// Checks by trying. An existing file is opened for writing without being truncated, and a
        /// missing one is created and then deleted again. Any exception means no.
        /// </summary>
        private static bool IsWriteAccessPossible(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    FileStream fr = File.OpenWrite(path);
                    fr.Close();
                    return true;
                }
                catch {
                    return false; 
                }
            }
            else 
            {
                try 
                {
                    File.Create(path).Close();
                    File.Delete(path);
                    return true;
                }
                catch
                {
                    return false;
                }
            }



        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // The trailing separator keeps a sibling such as "wexclipper_zip2" from passing as
            // inside "wexclipper_zip". Case is ignored.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A missing file counts as readable.
        /// </summary>
        private static bool IsReadAccessPossible(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    FileStream fr = File.OpenRead(path);
                    fr.Close();
                    return true;
                }
                catch { return false; }
            }
            else return true;
        }
                                         


        #endregion
    }}
