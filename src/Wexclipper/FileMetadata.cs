using System;
using System.IO;

namespace Wexclipper
{
    class FileMetadata
    {
        /// <summary>
        /// Delimits the fields of the parsable string. A Filename containing this separator splits
        /// into extra fields, which shifts the count and size that Parse reads.
        /// </summary>
        const string Separator = ".::.";
        
        public bool? IsDirectory;

        public string Filename;
        /// <summary>
        /// informational value: if this is a directory, fileCount is the count of all files directly below this directory (0 if there are no files directly below this directory)
        /// </summary>
        public int FileCount;
        /// <summary>
        /// informational value: if this is a directory, fileSize is the size of all files directly below this directory (0 if there are no files directly below this directory)
        /// </summary>
        public long FileSize;
        /// <summary>
        /// creates a FileInfo from the given parsable string. Example:
        /// fileinfo."dir.::.someDirName.::.4.::.12580" for a directory that contains 4 files directly beneath him, with a total file size of 12.580 bytes
        /// OR:
        /// fileinfo."file.::.someFileName.::.258" for a file with a size of 258 bytes.
        /// or:
        /// fileinfo."?.::.someFileNameWithUnknownTypeAndSize" the resulting FileInfo is not complete (IsDirectory is null) !
        /// </summary>
        public static FileMetadata Parse(string str)
        {
            FileMetadata file = new FileMetadata();
            // The split happens before the type check, so arr[1] is the name in every branch. A
            // missing or non-numeric field throws instead of returning null.
            string[] arr = str.Split(new [] {Separator}, StringSplitOptions.None);

            if (str.StartsWith("dir" + Separator))
            {

                file.IsDirectory = true;
                file.Filename = arr[1];
                file.FileCount = Int32.Parse(arr[2]);
                file.FileSize = Int64.Parse(arr[3]);
            }
            else
                if (str.StartsWith("file" + Separator))
                {
                    file.IsDirectory = false;
                    file.Filename = arr[1];
                    file.FileSize = Int64.Parse(arr[2]);
                }
                else
                    if (str.StartsWith("?" + Separator))
                    {
                        // FileCount and FileSize stay 0 because the "?" form carries no numbers.
                        file.IsDirectory = null;
                        file.Filename = arr[1];
                    }
                    else return null;
            return file;
        }
        /// <summary>
        /// Creates a FileInfo from a filename. If neither a file nor a directory with that name exists, IsDirectory is null.
        /// </summary>
        /// <param name="fileName">the full path + name + extension of the file</param>
        public static FileMetadata FromFileName(string fileName)

        {
            FileMetadata file = new FileMetadata();

            file.Filename = fileName;

            if (Directory.Exists(fileName))
            {
                // GetFiles is not recursive, so count and size cover only files directly inside
                // this directory, as the field docs say.
                string[] files = Directory.GetFiles(fileName);
                long size = 0;
                foreach (var item in files)
                {
                    size += new FileInfo(item).Length;
                }
                file.IsDirectory = true;
                file.FileCount = files.Length;
                file.FileSize = size;
            }
            else if (File.Exists(fileName))
            {
                long size = new FileInfo(fileName).Length;
                file.IsDirectory = false;
                file.FileCount = 1;
                file.FileSize = size;
            }
            else
                file.IsDirectory = null;

            return file;
        }
        /// <summary>
        /// gets this Filemetadata object in a string form. The parsing can be done by FileMetadata.Parse(str)
        /// </summary>
        public string ToParsableFileInfoString()
        {
            if (IsDirectory == true)
                return "dir" + Separator + Filename
                    + Separator + FileCount
                    + Separator + FileSize;
            if (IsDirectory == false)
                return "file" + Separator + Filename
                    + Separator + FileSize;
            // With IsDirectory null only the name is written, so any count or size is lost on a
            // round trip through Parse.
            return "?" + Separator + Filename;
        }
    }
}
