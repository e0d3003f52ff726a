using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Wexclipper.Connectors;
using Xunit;

namespace Wexclipper.Tests
{
    [Collection("Program")]
    public class TransferTests
    {
        private readonly ProgramFixture fx;

        public TransferTests(ProgramFixture fixture)
        {
            fx = fixture;
        }

        private static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        private string Preview(string name)
        {
            // This always asks with an empty password, so it only reads clipboards set up without
            // one.
            return fx.Service("preview?wcn=" + name + "&pw=");
        }

        [Fact]
        public void UploadNowSendsTheLocalClipboardToTheWebClipboard()
        {
            fx.UseWebClipboard("upload_now");
            fx.Ui(() =>
            {
                Clipboard.SetText("hello upload");
                fx.Get<Button>("buttonUploadNow").PerformClick();
            });

            // The preview is read at once with no waiting, so the click's upload must have ended
            // by the time Ui returned.
            string answer = Preview("upload_now");
            Assert.Contains("username:" + Settings.Instance.Username, answer);
            Assert.Contains("txt:" + Base64("hello upload"), answer);
        }

        [Fact]
        public void DownloadNowPutsTheWebClipboardIntoTheLocalClipboard()
        {
            fx.UseWebClipboard("download_now", "secret");
            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { Text = "hello download", Username = "other" }, "download_now", "secret");

            string text = fx.Ui(() =>
            {
                Clipboard.SetText("before");
                fx.Get<Button>("buttonDownloadNow").PerformClick();
                // The clipboard is read in the same Ui call, right after the download.
                return Clipboard.GetText();
            });

            Assert.Equal("hello download", text);

            // special data comes down in the types that the clipboard's formats come as, and no other type is created
            Dictionary<string, object> special = new Dictionary<string, object> { { "Special", new MemoryStream(new byte[] { 1, 2 }) }, { "Names", new[] { "a" } } };
            // A MemoryStream and a string array come back as the same types.
            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { MoreDataList = special }, "download_special", "");
            Assert.Equal(new byte[] { 1, 2 }, ((MemoryStream)ConnectorContainer.Connector.GetData("download_special", "", true).MoreDataList["Special"]).ToArray());
            // A Version is not among the types allowed, so reading it back throws
            // SerializationException instead of creating it.
            special["Version"] = new Version(1, 0);
            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { MoreDataList = special }, "download_special", "");
            Assert.Throws<SerializationException>(() => ConnectorContainer.Connector.GetData("download_special", "", true));
        }

        [Fact]
        public void FoldersGoUpZippedAndComeBackAsAFileDropList()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wexclipper_test_folder");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "file in a folder");
            fx.UseWebClipboard("files_up_down");

            StringCollection downloaded = fx.Ui(() =>
            {
                Clipboard.SetFileDropList(new StringCollection { folder });
                // The clipboard is cleared between upload and download, so the file drop list read
                // afterwards can only come from the download.
                fx.Get<ToolStripMenuItem>("uploadClipboardContentsToolStripMenuItem").PerformClick();
                Clipboard.Clear();
                fx.Get<ToolStripMenuItem>("downloadClipboardContentsToolStripMenuItem").PerformClick();
                return Clipboard.GetFileDropList();
            });

            Assert.Contains("fpl:", Preview("files_up_down"));
            // The folder comes back unzipped under the extraction path, keeping its own name.
            string copy = Path.Combine(FileHandler.GetZipExtractionPath(), "wexclipper_test_folder");
            Assert.Contains(Path.Combine(copy, "a.txt"), Wexclipper.Helper.ExtensionMethods.AsStringArray(downloaded));
            Assert.Equal("file in a folder", File.ReadAllText(Path.Combine(copy, "a.txt")));
        }

        [Fact]
        public void AnEmptyWebClipboardAndAWrongPasswordShowTheirMessages()
        {
            fx.UseWebClipboard("empty_clipboard");
            fx.Ui(() => MainFormHelper.DownloadToClipboard());
            // The shown message is the last line in the log. TrimEnd drops the trailing line
            // break.
            Assert.EndsWith("Message: " + LocalizedStrings.Get("Msg_NoData"), ProgramFixture.LogText().TrimEnd());

            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { Text = "locked" }, "locked_clipboard", "right");
            fx.UseWebClipboard("locked_clipboard", "wrong");
            fx.Ui(() => MainFormHelper.DownloadToClipboard());
            Assert.EndsWith("Message: " + LocalizedStrings.Get("Msg_ErrorDownloading"), ProgramFixture.LogText().TrimEnd());
        }

        [Fact]
        public void TooMuchDataOnEitherSideAndNoConnectionShowBalloonTips()
        {
            fx.UseWebClipboard("too_much");
            fx.Ui(() =>
            {
                Clipboard.SetFileDropList(new StringCollection { ProgramFixture.CreateLargeFile() });
                MainFormHelper.UploadFromClipboard();
            });
            Assert.EndsWith("Message: " + LocalizedStrings.Get("Msg_ClientTooMuchData"), ProgramFixture.LogText().TrimEnd());
            Assert.Equal("nodata", Preview("too_much"));

            fx.Ui(() =>
            {
                Clipboard.SetText(new string('x', ProgramFixture.MaxPartBytes + 1));
                MainFormHelper.UploadFromClipboard();
            });
            Assert.EndsWith("Message: " + LocalizedStrings.Get("Msg_ServerTooMuchData_NoData"), ProgramFixture.LogText().TrimEnd());

            ConnectorContainer.Connector.SetConnectionUri(new Uri("http://127.0.0.1:" + ProgramFixture.FreePort() + "/"));
            try
            {
                fx.Ui(() => MainFormHelper.UploadFromClipboard());
            }
            finally
            {
                ConnectorContainer.Connector.SetConnectionUri(new Uri(fx.ServiceUri));
            }
            Assert.EndsWith("Message: " + LocalizedStrings.Get("Msg_ConnectionError"), ProgramFixture.LogText().TrimEnd());
            // Leaves small text on the clipboard for the tests that follow.
            fx.Ui(() => Clipboard.SetText("small"));
        }

        [Fact]
        public void AutomaticUploadFollowsTheClipboardOnlyWhenEnabled()
        {
            fx.UseWebClipboard("auto_upload");
            fx.Ui(() => Clipboard.SetText("not uploaded"));
            // With automatic upload off, a clipboard change uploads nothing even after timers have
            // run.
            fx.Pump(1500);
            Assert.Equal("nodata", Preview("auto_upload"));

            fx.Ui(() => fx.Get<CheckBox>("checkBoxAutoUpload").Checked = true);
            try
            {
                ConnectorContainer.Connector.PostData(new ClipboardDataPackage { Text = "from machine two", Username = "bob" }, "auto_upload", "");
                // A download with automatic upload on is not sent back under this user, so the
                // preview still names bob.
                fx.Ui(() => fx.Get<Button>("buttonDownloadNow").PerformClick());
                fx.Pump(1500);
                Assert.Contains("username:bob", Preview("auto_upload"));

                fx.Ui(() => Clipboard.SetText("uploaded by itself"));
                // Upload follows the clipboard change later, not at once, so this waits for it.
                Assert.True(fx.Eventually(() => Preview("auto_upload").Contains("txt:" + Base64("uploaded by itself"))));
            }
            finally
            {
                // Turned off in finally, so clipboard changes in other tests are not uploaded.
                fx.Ui(() => fx.Get<CheckBox>("checkBoxAutoUpload").Checked = false);
            }
        }

        [Fact]
        public void ShortcutKeysUploadAndDownloadAsTheirCheckboxesSay()
        {
            fx.UseWebClipboard("shortcut_keys");
            fx.Ui(() =>
            {
                // An Indeterminate upload box still uploads and marks the key handled. An
                // Unchecked download box ignores the key.
                fx.Get<CheckBox>("checkBoxEnableUploadShortcutKey").CheckState = CheckState.Indeterminate;
                fx.Get<CheckBox>("checkBoxEnableDownloadShortcutKey").CheckState = CheckState.Unchecked;
                Clipboard.SetText("uploaded by key");
            });
            KeyEventArgs upload = new KeyEventArgs(Keys.Control | Settings.Instance.UploadKey);
            KeyEventArgs download = new KeyEventArgs(Keys.Control | Settings.Instance.DownloadKey);
            fx.Ui(() => GlobalKeyEventHandler.GlobalKeyPressed(null, upload));
            fx.Ui(() => GlobalKeyEventHandler.GlobalKeyPressed(null, download));

            Assert.True(upload.Handled);
            Assert.False(download.Handled);
            Assert.True(fx.Eventually(() => Preview("shortcut_keys").Contains("txt:" + Base64("uploaded by key"))));

            ConnectorContainer.Connector.PostData(new ClipboardDataPackage { Text = "downloaded by key" }, "shortcut_keys", "");
            fx.Ui(() => GlobalKeyEventHandler.GlobalKeyPressed(null, new KeyEventArgs(Keys.Control | Settings.Instance.DownloadKey)));
            fx.Pump(1000);
            // The download key did nothing, so the clipboard keeps the uploaded text.
            Assert.Equal("uploaded by key", fx.Ui(() => Clipboard.GetText()));

            fx.Ui(() => fx.Get<CheckBox>("checkBoxEnableDownloadShortcutKey").CheckState = CheckState.Checked);
            download = new KeyEventArgs(Keys.Control | Settings.Instance.DownloadKey);
            fx.Ui(() => GlobalKeyEventHandler.GlobalKeyPressed(null, download));
            // With Checked, the download runs but the key is not marked handled. This differs from
            // the Indeterminate upload above.
            Assert.False(download.Handled);
            Assert.True(fx.Eventually(() => fx.Ui(() => Clipboard.GetText()) == "downloaded by key"));
        }

        [Fact]
        public void TheBandyKeyGoesOnToTheActiveProgramAndUploadsWhenReleased()
        {
            fx.UseWebClipboard("bandy_key");
            fx.Ui(() =>
            {
                fx.Get<CheckBox>("checkBoxEnableBandyShortcutKey").CheckState = CheckState.Checked;
                Clipboard.SetText("copied with the bandy key");
            });
            KeyEventArgs press = new KeyEventArgs(Keys.Control | Settings.Instance.BandyKey);
            fx.Ui(() => GlobalKeyEventHandler.GlobalKeyPressed(null, press));
            fx.Pump(500);
            // Pressing the bandy key passes it on unhandled and does not upload yet.
            Assert.False(press.Handled);
            Assert.Equal("nodata", Preview("bandy_key"));

            // Only releasing the key starts the upload.
            fx.Ui(() => GlobalKeyEventHandler.GlobalKeyReleased(null, new KeyEventArgs(Keys.Control | Settings.Instance.BandyKey)));
            Assert.True(fx.Eventually(() => Preview("bandy_key").Contains("txt:" + Base64("copied with the bandy key"))));
        }
    }
}
