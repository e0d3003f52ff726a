using System;
using System.Collections.Generic;
using System.IO;
using RenvoTro.Data;
using RenvoTro.Extensions;
using Wexclipper.Connectors;
using Wexclipper.Helper;
using Xunit;

namespace Wexclipper.Tests
{
    /// <summary>The rules that the jobs rest on, part by part.</summary>
    [Collection("Program")]
    public class PartsTests
    {
        [Fact]
        public void LoggingWritesTimedLinesWithTheExceptionOnlyWhenOn()
        {
            string log = Path.Combine(Path.GetTempPath(), "wexclipper.log");
            Logger.UseLogging = false;
            // The log file is shared with the other tests in the collection, so this compares its
            // length rather than its content.
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            Logger.Log("not written");
            Assert.Equal(before, File.Exists(log) ? new FileInfo(log).Length : 0);

            Logger.UseLogging = true;
            Logger.Log("written", new InvalidOperationException("the reason"));
            // The pattern is anchored at the end, so the exception has to be the last thing
            // written. The timestamp runs to milliseconds, and the exception's type and message go
            // on the next line.
            Assert.Matches("\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d\\.\\d{3} written\\r?\\nSystem.InvalidOperationException: the reason\\s*$", File.ReadAllText(log));
        }

        [Fact]
        public void StringExtensionsAnswerNullWhenTheirTargetIsNotThere()
        {
            Assert.Equal("value", "name:value".GetStringAfter("name:"));
            Assert.Null("other:value".GetStringAfter("name:"));
            Assert.Equal("a", "<a>".GetStringBetween("<", ">"));
            Assert.Null("<a".GetStringBetween("<", ">"));
        }

        [Fact]
        public void TableChecksItsRowsAndColumns()
        {
            Table<string, UILanguage, string> table = new Table<string, UILanguage, string>();
            table.AddColumns(UILanguage.English);
            table.AddRow("key", "value");
            Assert.Throws<ArgumentException>(() => table.AddColumns(UILanguage.English));
            // A row needs exactly one value per column. This table has one column, so two values
            // throw.
            Assert.Throws<ArgumentException>(() => table.AddRow("other", "a", "b"));
            // Asking for a column that was never added throws rather than answering null.
            Assert.Throws<ArgumentException>(() => table.GetValue("key", UILanguage.German));

            table.AddColumns(UILanguage.German);
            // Once the column exists, a cell that was never set answers null.
            Assert.Null(table.GetValue("key", UILanguage.German));
            table.SetValue("key", UILanguage.German, "Wert");
            Assert.Equal("Wert", table.GetValue("key", UILanguage.German));
        }

        [Fact]
        public void FileMetadataRoundTripsThroughItsPreviewLine()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wexclipper_test_metadata");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "12345");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));

            FileMetadata dir = FileMetadata.Parse(FileMetadata.FromFileName(folder).ToParsableFileInfoString());
            // The folder holds one 5-byte file and an empty subfolder, which gives FileCount 1 and
            // FileSize 5. The subfolder counts toward neither.
            Assert.Equal(new object[] { true, folder, 1, 5L }, new object[] { dir.IsDirectory, dir.Filename, dir.FileCount, dir.FileSize });
            FileMetadata missing = FileMetadata.Parse(FileMetadata.FromFileName(folder + "_missing").ToParsableFileInfoString());
            // A path that does not exist still makes a line that parses, with IsDirectory left
            // null.
            Assert.Null(missing.IsDirectory);
            // Text that is not a metadata line parses to null rather than throwing.
            Assert.Null(FileMetadata.Parse("no metadata"));
        }

        [Fact]
        public void SizesAreShownInTheLargestUnit()
        {
            // Exactly 1024 stays in bytes. 1025 is the first value shown in KB, and 5 MiB plus one
            // byte (5242881) shows as "5 MB".
            Assert.Equal("1024 Bytes", Calc.CreateBytesizeString(1024));
            Assert.Equal("1 KB", Calc.CreateBytesizeString(1025));
            Assert.Equal("5 MB", Calc.CreateBytesizeString(5242881));
        }

        [Fact]
        public void TheClientLimitIsFiveMebibytesAPartAndLessForSpecialData()
        {
            Assert.True(new ClipboardDataPackage().HasNoData);
            // 5242880 single-byte characters sit exactly at the limit and pass.
            Assert.False(MainFormHelper.IsClipboardDataSizeTooLarge(new ClipboardDataPackage { Text = new string('x', 5242880) }));
            // 'ä' takes two bytes in UTF-8, so 2621441 of them make 5242882 bytes. The limit
            // counts encoded bytes, not characters.
            Assert.True(MainFormHelper.IsClipboardDataSizeTooLarge(new ClipboardDataPackage { Text = new string('ä', 2621441) }));
            Assert.True(MainFormHelper.IsClipboardDataSizeTooLarge(new ClipboardDataPackage { RichTextFormat = new string('x', 5242881) }));
            // Special data has a lower limit: 512000 characters are already too many here.
            Assert.True(MainFormHelper.IsClipboardDataSizeTooLarge(new ClipboardDataPackage
            {
                MoreDataList = new Dictionary<string, object> { { "special", new string('x', 512000) } }
            }));
        }

        [Fact]
        public void ThePasswordIsEncryptedForTheUserAndHashedForTheLink()
        {
            string encrypted = Security.Encrypt("pässwörd");
            Assert.NotEqual("pässwörd", encrypted);
            Assert.Equal("pässwörd", Security.Decrypt(encrypted));
            // Sha1 answers the lowercase hex digest.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Security.Sha1("abc"));
        }
    }
}
