using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Wexclipper.Connectors;
using Xunit;

namespace Wexclipper.Tests
{
    /// <summary>
    /// Tests in the "Program" collection share ProgramFixture and don't run in parallel, as they
    /// all use the real clipboard.
    /// </summary>
    [Collection("Program")]
    public class ClipboardToolsTests
    {
        private readonly ProgramFixture fx;

        public ClipboardToolsTests(ProgramFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>Opens the tray menu, as a right click does, and clicks the item if it is enabled.</summary>
        private bool ClickInTrayMenu(string item)
        {
            return fx.Ui(() =>
            {
                typeof(MainForm).GetMethod("contextMenuSystray_Opening", BindingFlags.NonPublic | BindingFlags.Instance)
                                .Invoke(fx.Form, new object[] { null, new CancelEventArgs() });
                ToolStripMenuItem menuItem = fx.Get<ToolStripMenuItem>(item);
                menuItem.PerformClick();
                return menuItem.Enabled;
            });
        }

        [Fact]
        public void MakePastableAsTxtFileAndBackAsText()
        {
            fx.Ui(() => Clipboard.SetText("pastable text"));
            // Plain text can't be made text, so that item is disabled. The TXT item writes
            // clipboard.txt into the temp folder.
            Assert.False(ClickInTrayMenu("textToolStripMenuItem"));
            Assert.True(ClickInTrayMenu("tXTFileToolStripMenuItem"));

            StringCollection files = fx.Ui(() => Clipboard.GetFileDropList());
            Assert.Equal(Path.Combine(Path.GetTempPath(), "clipboard.txt"), Assert.Single(files));
            Assert.Equal("pastable text", File.ReadAllText(files[0]));

            // Once the clipboard holds that file, the TXT item is disabled.
            Assert.False(ClickInTrayMenu("tXTFileToolStripMenuItem"));
            File.WriteAllText(files[0], "text from a file");
            Assert.True(ClickInTrayMenu("textToolStripMenuItem"));
            Assert.Equal("text from a file", fx.Ui(() => Clipboard.GetText()));

            // a file that is gone by then gives no text: the clipboard keeps its file list
            fx.Ui(() => Clipboard.SetFileDropList(files));
            File.Delete(files[0]);
            Assert.True(ClickInTrayMenu("textToolStripMenuItem"));
            Assert.Equal(files[0], Assert.Single(fx.Ui(() => Clipboard.GetFileDropList())));
        }

        [Fact]
        public void OnlyASingleImageFileCanBeMadeAnImage()
        {
            string png = Path.Combine(Path.GetTempPath(), "wexclipper_test.png");
            // A 4 × 4 PNG is enough to count as an image file.
            new System.Drawing.Bitmap(4, 4).Save(png, System.Drawing.Imaging.ImageFormat.Png);
            string txt = Path.Combine(Path.GetTempPath(), "wexclipper_test.txt");
            File.WriteAllText(txt, "x");

            fx.Ui(() => Clipboard.SetFileDropList(new StringCollection { png }));
            Assert.True(ClickInTrayMenu("imageToolStripMenuItem"));
            // an image file that another program holds open for reading is read all the same
            using (new FileStream(png, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                fx.Ui(() => Clipboard.SetFileDropList(new StringCollection { png }));
                Assert.True(ClickInTrayMenu("imageToolStripMenuItem"));
            }
            fx.Ui(() => Clipboard.SetFileDropList(new StringCollection { txt }));
            // A single non-image file, or two files, leaves the image item disabled; with two
            // files the text item is disabled too.
            Assert.False(ClickInTrayMenu("imageToolStripMenuItem"));
            fx.Ui(() => Clipboard.SetFileDropList(new StringCollection { png, txt }));
            Assert.False(ClickInTrayMenu("imageToolStripMenuItem"));
            Assert.False(ClickInTrayMenu("textToolStripMenuItem"));
        }

        [Fact]
        public void ClearLocalClipboardEmptiesItAndDeletesTheTempFiles()
        {
            // Created through FileHandler so that ResetLocalClipboard's temp-file delete covers
            // it.
            string tempFile = fx.Ui(() => FileHandler.CreateTextFile("temp"));
            fx.Ui(() =>
            {
                Clipboard.SetText("to be cleared");
                fx.Get<ToolStripMenuItem>("clearLocalClipboardToolStripMenuItem").PerformClick();
            });

            Assert.False(fx.Ui(() => Clipboard.ContainsText()));
            Assert.False(File.Exists(tempFile));
            // After clearing, the preview's first control starts with the PreviewEmpty text.
            Assert.StartsWith(LocalizedStrings.Get("PreviewEmpty"), fx.Ui(() => fx.Get<Panel>("localPreviewPanel").Controls[0].Text));
        }
    }
}
