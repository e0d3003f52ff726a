using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Wexclipper.Connectors;
using Xunit;

namespace Wexclipper.Tests
{
    [Collection("Program")]
    public class PreviewTests
    {
        private readonly ProgramFixture fx;

        public PreviewTests(ProgramFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>
        /// RefreshPreview(local, !local) refreshes only the side under test.
        /// </summary>
        private Control RefreshAndGetPreview(bool local)
        {
            return fx.Ui(() =>
            {
                fx.Form.RefreshPreview(local, !local);
                Panel panel = fx.Get<Panel>(local ? "localPreviewPanel" : "remotePreviewPanel");
                // An image preview is drawn as the panel's BackgroundImage with no child control,
                // so the panel itself is returned when it is empty.
                return panel.Controls.Count == 0 ? panel : panel.Controls[0];
            });
        }

        [Fact]
        public void LocalPreviewShowsTextFilesEmptyAndTheTooLargeWarning()
        {
            fx.Ui(() => Clipboard.SetText("local text"));
            Control text = RefreshAndGetPreview(true);
            Assert.IsType<TextBox>(text);
            Assert.Equal("local text", text.Text);
            Assert.False(fx.Ui(() => fx.Get<Label>("labelWarning").Visible));

            string largeFile = ProgramFixture.CreateLargeFile();
            fx.Ui(() => Clipboard.SetFileDropList(new StringCollection { largeFile }));
            Control files = RefreshAndGetPreview(true);
            // CreateLargeFile makes 5242881 bytes, which is listed as "5 MB". It is one byte over
            // the client's limit, so the warning shows.
            Assert.Contains("- " + largeFile + " (5 MB)", files.Text);
            Assert.True(fx.Ui(() => fx.Get<Label>("labelWarning").Visible));
            Assert.Equal(LocalizedStrings.Get("PreviewWarningTooLarge"), fx.Ui(() => fx.Get<Label>("labelWarning").Text));

            fx.Ui(() => Clipboard.Clear());
            Assert.StartsWith(LocalizedStrings.Get("PreviewEmpty"), RefreshAndGetPreview(true).Text);
        }

        [Fact]
        public void WebPreviewShowsTheUploadWithItsMetadata()
        {
            fx.UseWebClipboard("web_preview");
            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { Text = "web text", Username = "uploader" }, "web_preview", "");

            Control text = RefreshAndGetPreview(false);

            Assert.Equal("web text", text.Text);
            // The label holds the clipboard name, the uploader and the upload time to the second.
            Assert.Matches("^In \"web_preview\" by \"uploader\" \\(\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d\\)$", fx.Ui(() => fx.Get<Label>("labelMetadata").Text));
        }

        [Fact]
        public void WebPreviewShowsImagesFilesEmptyAndErrors()
        {
            fx.UseWebClipboard("web_preview_kinds", "pw");
            Bitmap bitmap = new Bitmap(30, 20);
            bitmap.SetPixel(3, 4, Color.Red);
            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { Bitmap = bitmap }, "web_preview_kinds", "pw");
            Bitmap shown = (Bitmap)((Panel)RefreshAndGetPreview(false)).BackgroundImage;
            Assert.Equal(new Size(30, 20), shown.Size);
            Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(3, 4).ToArgb());

            // The items are parsed from the ".::."-separated preview form: a folder with 4 files
            // and 2048 bytes, then a 12-byte file.
            List<FileMetadata> files = new List<FileMetadata> { FileMetadata.Parse("dir.::.folder.::.4.::.2048"), FileMetadata.Parse("file.::.a.txt.::.12") };
            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { FileListMetadata = files }, "web_preview_kinds", "pw");
            // 2048 bytes show as "2 KB". The expected line breaks follow Environment.NewLine, so
            // the comparison holds on any platform.
            Assert.Equal("Files/Folders:\r\n+ folder (4 files, 2 KB)\r\n- a.txt (12 Bytes)\r\n".Replace("\r\n", System.Environment.NewLine),
                         RefreshAndGetPreview(false).Text);

            // The same name with another password makes the remote side answer with the error text
            // instead of the data.
            fx.UseWebClipboard("web_preview_kinds", "other");
            Assert.Equal(LocalizedStrings.Get("PreviewErrorRemote"), RefreshAndGetPreview(false).Text);

            fx.UseWebClipboard("web_preview_empty");
            Assert.StartsWith(LocalizedStrings.Get("PreviewEmpty"), RefreshAndGetPreview(false).Text);
            // An empty web clipboard shows only its quoted name, with no uploader or time.
            Assert.Equal("\"web_preview_empty\"", fx.Ui(() => fx.Get<Label>("labelMetadata").Text));
        }
    }
}
