using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using Wexclipper.Connectors;

namespace Wexclipper
{
    /// <summary>
    /// Entry point; owns the keyboard hook and the clipboard monitor.
    /// </summary>
    static class Program
    {
        // fields

        private static KeyboardHook gkh;
        private static MainForm form;
        private static ClipboardMonitor clipmon;


        // methods

        [STAThread]
        static void Main(string[] args)
        {
            bool createdNew;
            // The named mutex in the Local namespace allows one instance per session; a second
            // start returns at once. It is released only after cleanup at the end of Main.
            Mutex mutex = new Mutex(true, "Local\\9CC1BAA9-85D9-3112-4AEA-B6A5DAE1BABA", out createdNew);
            if (!createdNew)
            {
                return;
            }

            // "-log" must match an argument exactly, case-sensitive.
            Logger.UseLogging = new List<string>(args).Contains("-log");

            Logger.Log("wexclipper started. ##################################");

            // Load always leaves Settings.Instance set, from the file or from defaults.
            Settings.Load();

            ConnectorContainer.Connector = new WebConnector();
            // "-uselocal" switches the connector to the local service address.
            ConnectorContainer.Connector.SetConnectionUri(new List<string>(args).Contains("-uselocal")
                                                              ? new Uri("http://localhost/clipboard-service.example/wexclipper/")
                                                              : new Uri("https://wexclipper.clipboard-service.example/"));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            form = new MainForm();
            MainFormHelper.Init(form);

            // Blocks until the main form closes; the cleanup below runs after that.
            Application.Run(form);

            // MainForm closed, exit

            Logger.Log("cleaning up and exiting wexclipper...");

            // stop clipboard monitor
            StopClipboardListener();

            // unregister shortcut keys
            DisableShortcutKeys();

            // delete temp files
            FileHandler.DeleteTempFiles();

            FileHandler.DeleteExtractedZipFiles();

            Logger.Log("bye.");

            mutex.ReleaseMutex();
        }

        #region clipboard listener stuff

        /// <summary>
        /// Each call creates a new monitor; the previous one must be stopped first, as
        /// DownloadToClipboard does.
        /// </summary>
        internal static void ActivateClipboardListener()
        {
            // create new clipboard monitor
            clipmon = new ClipboardMonitor();
            // register event handler
            clipmon.ClipboardChanged += clipmon_ClipboardChanged;
        }

        /// <summary>
        /// clipmon must be set when this is called.
        /// </summary>
        internal static void StopClipboardListener()
        {
            clipmon.Dispose();
            clipmon = null;
        }

        /// <summary>
        /// Auto upload runs only when everything is initialized and enabled, and never during a
        /// download. The preview is refreshed before and after the upload.
        /// </summary>
        private static void clipmon_ClipboardChanged(object sender, ClipboardChangedEventArgs e)
        {
            if (Settings.Instance != null && form != null && MainFormHelper.IsInitialized() && Settings.Instance.AutoUploadEnabled)
            {
                if (MainFormHelper.Downloading)
                {
                    return;
                }

                // update preview to show the last copied data
                if (form.Visible)
                {
                    form.RefreshPreview(true, false);
                }
                // upload data
                MainFormHelper.UploadFromClipboard();

                if (form.Visible)
                {
                    form.RefreshPreview(false, true);
                }
            }
        }


        #endregion


        #region (de)activate keys

        /// <summary>
        /// Any earlier hook is removed first; with all three keys None no hook is installed.
        /// </summary>
        internal static void EnableShortcutKeys(MainForm form, Keys downloadKey = Keys.None, Keys uploadKey = Keys.None,
                                                Keys bandyKey = Keys.None)
        {
            DisableShortcutKeys();

            if (downloadKey == Keys.None && uploadKey == Keys.None && bandyKey == Keys.None)
            {
                return;
            }

            if (gkh == null)
            {
                gkh = new KeyboardHook();

                gkh.KeyDown += GlobalKeyEventHandler.GlobalKeyPressed;
                gkh.KeyUp += GlobalKeyEventHandler.GlobalKeyReleased;
            }
        }


        internal static void DisableShortcutKeys()
        {
            if (gkh != null)
            {
                gkh.Unhook();
                gkh = null;
            }
        }


        #endregion


        // get name to send to WEXCLIPPER Server
        public static string getClientName()
        {
            // The name sent to the server is "win_" followed by the product version.
            return "win_" + Application.ProductVersion;
        }
    }
}
