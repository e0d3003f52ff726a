using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using RenvoTro.Update;
using Wexclipper.Connectors;
using Wexclipper.Properties;

namespace Wexclipper
{
    /// <summary>
    /// Static helpers for tray, upload and download, shared by the form and the clipboard monitor.
    /// Init must run before any method that uses Form; until then Form is null.
    /// </summary>
    static class MainFormHelper
    {
        #region some UI helper functions here

        private static MainForm Form;

        private static DateTime downloadStartTime;

        private static DateTime uploadStartTime;

        /// <summary>
        /// Uploading and Downloading work as one busy pair: UploadingStart and DownloadingStart
        /// refuse while either is set, so only one transfer runs at a time.
        /// </summary>
        public static bool Uploading;

        public static bool Downloading;

        /// <summary>
        /// Set only in Exit, just before Application.Exit, and never cleared.
        /// </summary>
        public static bool Exiting;


        public static void Init(MainForm form)
        {
            Form = form;
        }


        public static bool IsInitialized()
        {
            return Form != null;
        }


        #region notifyicon

        /// <summary>
        /// The icon is added to winComponents, so it is disposed with that container. A
        /// double-click and a balloon click go to the same handler. Visible is set last, after the
        /// icon and menu are in place.
        /// </summary>
        public static NotifyIcon InitNotifyIcon(ContextMenuStrip contextMenu, IContainer winComponents, EventHandler notifyIconClick)
        {
            NotifyIcon notifyIcon = new NotifyIcon(winComponents);
            notifyIcon.Icon = Resources.Idle;
            notifyIcon.ContextMenuStrip = contextMenu;
            notifyIcon.DoubleClick += notifyIconClick;
            notifyIcon.BalloonTipClicked += notifyIconClick;
            notifyIcon.Visible = true;

            return notifyIcon;
        }

        #endregion


        #region handle mainform

        /// <summary>
        /// The info balloon shows at most once: after it is shown the flag is cleared and saved, so
        /// it stays off across restarts. With showBalloonTip false the flag is left set, so a later
        /// call can still show it.
        /// </summary>
        public static void MinimizeToTray(bool showBalloonTip = true)
        {
            Form.ShowInTaskbar = false;
            Form.WindowState = FormWindowState.Minimized;
            if (Settings.Instance.ShowMinimizeInfoBalloon)
            {
                if (showBalloonTip)
                {
                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_AppStillRunning"), ToolTipIcon.Info);
                    Settings.Instance.ShowMinimizeInfoBalloon = false;
                    Settings.Instance.Save();
                }
            }
            Form.Hide();
        }


        /// <summary>
        /// A form that is already shown normally is only brought to front, with no preview refresh.
        /// Otherwise this undoes MinimizeToTray.
        /// </summary>
        public static void RestoreFromTray()
        {
            if (Form.WindowState == FormWindowState.Normal && Form.Visible && Form.ShowInTaskbar)
            {
                Form.BringToFront();
                return;
            }

            Form.Show();
            Form.WindowState = FormWindowState.Normal;
            Form.ShowInTaskbar = true;
            Form.RefreshPreview(true, true);
        }


        public static void Exit()
        {
            Exiting = true;
            Application.Exit();
        }

        #endregion


        #region upload/download

        #region good old download

        /// <summary>
        /// Does nothing unless DownloadingStart allows it. Every exception is caught, so
        /// DownloadingEnd always runs afterwards. A null package leaves the clipboard untouched.
        /// </summary>
        public static void DownloadToClipboard()
        {
            if (DownloadingStart())
            {
                ClipboardDataPackage data = null;
                try
                {
                    data = ConnectorContainer.Connector.GetData(Settings.Instance.WebClipboardName, Settings.Instance.Pw, Settings.Instance.MoreDataEnabled);
                    if (data != null)
                    {
                        ClipboardManager.SetClipboardData(data);
                        // the monitor starts anew from the downloaded data, so automatic upload doesn't send it back
                        Program.StopClipboardListener();
                        Program.ActivateClipboardListener();
                    }
                }
                catch (NoDataException)
                {
                    // No data on the server is an expected case, so it shows as info and is not
                    // logged.
                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_NoData"), ToolTipIcon.Info);
                }
                catch (WebException ex)
                {
                    Logger.Log("WebException while downloading data.", ex);
                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_ConnectionError"), ToolTipIcon.Error);
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception while downloading data. LocationID=1.", ex);
                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_ErrorDownloading"), ToolTipIcon.Error);
                }

                DownloadingEnd();
            }
        }

        #endregion


        #region upload

        /// <summary>
        /// Null counts as not too large. 5242880 bytes is 5 × 1024 × 1024 (5 MiB) for the zip
        /// estimate and each format; 512000 is 500 × 1024 (500 KiB) for the extra data. A size
        /// exactly at a limit passes.
        /// </summary>
        public static bool IsClipboardDataSizeTooLarge(ClipboardDataPackage data)
        {
            if (data == null)
            {
                return false;
            }
            if (data.ApproximateZipFileSize > 5242880L ||
                data.BitmapFileSize > 5242880L ||
                data.HTMLFileSize > 5242880L ||
                data.RtfFileSize > 5242880L ||
                data.TextFileSize > 5242880L ||
                data.MoreDataSize > 512000L)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The inner try covers only the server call. The outer one covers reading the clipboard,
        /// so a file that can't be read is reported with its name. UploadingEnd runs in every case.
        /// </summary>
        public static void UploadFromClipboard()
        {
            if (UploadingStart())
            {
                try
                {
                    ClipboardDataPackage data = ClipboardManager.GetClipboardData(Settings.Instance.MoreDataEnabled);

                    if (IsClipboardDataSizeTooLarge(data))
                    {
                        Form.ShowBalloonTip(LocalizedStrings.Get("Msg_ClientTooMuchData"), ToolTipIcon.Error);
                    }
                    else
                    {
                        // An invalid file drop list only warns; the upload still goes ahead.
                        if (Clipboard.ContainsFileDropList() && !ClipboardManager.HasClipboardValidFileDropList())
                        {
                            Form.ShowBalloonTip(LocalizedStrings.Get("Msg_InvalidFileDropList"), ToolTipIcon.Warning);
                        }

                        try
                        {
                            // Only Error and Warning are reported; any other status is success and
                            // shows nothing.
                            Response r = ConnectorContainer.Connector.PostData(data, Settings.Instance.WebClipboardName, Settings.Instance.Pw);
                            if (r.Status == ConnectionStatus.Error)
                            {
                                Logger.Log("Error while uploading data. Response was: " + r.ResponseText);
                                Form.ShowBalloonTip(LocalizedStrings.Get("Msg_GetPostUnknownError"), ToolTipIcon.Error);
                            }
                            else if (r.Status == ConnectionStatus.Warning)
                            {
                                Logger.Log("Server returned a warning while uploading data. Response was: " + r.ResponseText);
                                // A warning whose text starts with "nodata" is shown as an error;
                                // other warnings are shown as warnings.
                                if (r.ResponseText.StartsWith("nodata"))
                                {
                                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_ServerTooMuchData_NoData"), ToolTipIcon.Error);
                                }
                                else
                                {
                                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_ServerTooMuchData"), ToolTipIcon.Warning);
                                }
                            }
                            //else do nothing, data has been successfully uploaded
                        }
                        catch (WebException ex)
                        {
                            Logger.Log("WebException while uploading data.", ex);
                            Form.ShowBalloonTip(LocalizedStrings.Get("Msg_ConnectionError"), ToolTipIcon.Error);
                        }
                        catch (Exception ex)
                        {
                            Logger.Log("Exception while uploading data. LocationID=2.", ex);
                            Form.ShowBalloonTip(LocalizedStrings.Get("Msg_GetPostUnknownError"), ToolTipIcon.Error);
                        }
                    }
                }
                catch (FileNotAccessibleException ex)
                {
                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_FileNotAccessible") + ex.FileName, ToolTipIcon.Error);
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception while uploading data. LocationID=3.", ex);
                    Form.ShowBalloonTip(LocalizedStrings.Get("Msg_GetPostUnknownError"), ToolTipIcon.Error);
                }

                UploadingEnd();
            }
        }


        /// <summary>
        /// Checks if clipboard can be uploaded right now.
        /// </summary>
        /// <returns>False if uploading/downloading or no valid name defined, true otherwise.</returns>
        public static bool UploadingStart()
        {
            // Same busy check as DownloadingStart. Upload also needs a valid username; download
            // does not.
            if (Uploading || Downloading)
            {
                return false;
            }

            if (!Settings.Instance.IsValidWebClipboardName() || !Settings.Instance.IsValidUsername())
            {
                Form.ShowBalloonTip(LocalizedStrings.Get("Msg_SpecClipbNameFirst"), ToolTipIcon.Error);
                return false;
            }

            // UploadingEnd measures its minimum display time from here.
            uploadStartTime = DateTime.Now;
            Uploading = true;
            Form.Cursor = Cursors.WaitCursor;
            Form.SetNotifyIcon(Resources.Up);
            return true;
        }


        /// <summary>
        /// Takes the timing very seriously :-D
        /// </summary>
        public static void UploadingEnd()
        {
            // Keeps the busy icon for at least 500 ms. Example: an upload of 120 ms gives ts =
            // -380 ms and a 380 ms sleep; one of 700 ms gives +200 ms and no sleep. The sleep
            // blocks the calling thread. The flag is cleared last, after icon and cursor are
            // reset.
            TimeSpan ts = DateTime.Now.Subtract(uploadStartTime).Subtract(TimeSpan.FromMilliseconds(500));
            if (ts.TotalMilliseconds < 0)
            {
                System.Threading.Thread.Sleep((int)Math.Abs(ts.TotalMilliseconds));
            }
            Form.SetNotifyIcon(Resources.Idle);
            Form.Cursor = Cursors.Default;
            Uploading = false;
        }

        #endregion


        #region download
        /// <summary>
        /// Checks if clipboard can be downloaded right now.
        /// </summary>
        /// <returns>False if uploading/downloading or no valid name defined, true otherwise.</returns>
        public static bool DownloadingStart()
        {
            if (Uploading || Downloading)
            {
                return false;
            }

            if (!Settings.Instance.IsValidWebClipboardName())
            {
                Form.ShowBalloonTip(LocalizedStrings.Get("Msg_SpecClipbNameFirst"), ToolTipIcon.Error);
                return false;
            }

            // DownloadingEnd measures its minimum display time from here.
            downloadStartTime = DateTime.Now;
            Downloading = true;
            Form.SetNotifyIcon(Resources.Down);
            Form.Cursor = Cursors.WaitCursor;
            return true;
        }


        /// <summary>
        /// Takes the timing very seriously :-D
        /// </summary>
        public static void DownloadingEnd()
        {
            // Same 500 ms minimum as UploadingEnd.
            TimeSpan ts = DateTime.Now.Subtract(downloadStartTime).Subtract(TimeSpan.FromMilliseconds(500));
            if (ts.TotalMilliseconds < 0)
            {
                System.Threading.Thread.Sleep((int)Math.Abs(ts.TotalMilliseconds));
            }
            Form.SetNotifyIcon(Resources.Idle);
            Form.Cursor = Cursors.Default;
            Downloading = false;
        }

        #endregion

        #endregion


        #region open link in browser

        /// <summary>
        /// Passes the string to Process.Start as is; exceptions reach the caller, unlike in
        /// OpenUrlInBrowser.
        /// </summary>
        public static void OpenLinkInBrowser(string url)
        {
            ProcessStartInfo psi = new ProcessStartInfo(url);
            Process.Start(psi);
        }

        #endregion


        /// <summary>
        /// Any failure, including a null result, ends in the same UpdateError box. Only German
        /// sends "de"; every other language sends "en".
        /// </summary>
        public static void CheckForUpdates()
        {
            try
            {
                string language = "en";
                if (Settings.Instance.Language == UILanguage.German)
                {
                    language = "de";
                }

                var updateInfo = Update.CheckForUpdate("wexclipper", language, new Version(Application.ProductVersion));

                if (updateInfo == null)
                {
                    // Routes a null result to the catch below.
                    throw new Exception("No data available.");
                }

                if (updateInfo.IsUpdateAvailable == false)
                {
                    MessageBox.Show(LocalizedStrings.Get("UpdateHaveLatestVersion"),
                                    LocalizedStrings.Get("MessageBoxTitle"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                }
                else
                {
                    string msg = LocalizedStrings.Get("UpdateAvailable") + Environment.NewLine + Environment.NewLine +
                                 LocalizedStrings.Get("UpdateAvailableVersionOnServer") + updateInfo.OnlineVersion.ToString() + Environment.NewLine +
                                 LocalizedStrings.Get("UpdateAvailableYourVersion") + Application.ProductVersion + Environment.NewLine +
                                 LocalizedStrings.Get("UpdateAvailableDate") + updateInfo.UpdateTime.ToLongDateString() + Environment.NewLine + Environment.NewLine +
                                 LocalizedStrings.Get("UpdateOpenWebsiteQuestion");

                    if (MessageBox.Show(msg,
                        LocalizedStrings.Get("MessageBoxTitle"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        // The page opens only when the user answers Yes.
                        OpenUrlInBrowser(updateInfo.ProductPageUri.AbsoluteUri);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Form,
                                LocalizedStrings.Get("UpdateError"),
                                LocalizedStrings.Get("MessageBoxTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Errors are shown in a message box and not rethrown. A Win32Exception with any other
        /// error code is caught without a message.
        /// </summary>
        private static void OpenUrlInBrowser(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception win32Exception)
            {
                //Win32Exception will be thrown if there is no application
                //locally configured to open the URL
                if (win32Exception.ErrorCode == -2147467259)
                {
                    MessageBox.Show(win32Exception.Message,
                                    LocalizedStrings.Get("MessageBoxTitle"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message,
                                LocalizedStrings.Get("MessageBoxTitle"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes all data from local clipboard.
        /// </summary>
        public static void ResetLocalClipboard()
        {
            // clear clipboard
            Clipboard.Clear();

            // The clipboard is already cleared; an exception while deleting files is ignored so
            // the preview refresh still runs.
            try
            {
                // delete temp files and directories
                FileHandler.DeleteTempFiles();
                FileHandler.DeleteExtractedZipFiles();
            }
            catch
            {
                
            }

            // make sure everything is updated
            Form.RefreshPreview(true, false);
        }

        #endregion
    }
}
