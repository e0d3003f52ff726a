using System;
using System.Threading;
using System.Windows.Forms;

namespace Wexclipper
{
    /// <summary>
    /// Handles the shortcut keys that KeyboardHook reports: Ctrl + the upload, download or bandy key.
    /// </summary>
    static class GlobalKeyEventHandler
    {
        public static void GlobalKeyPressed(object sender, KeyEventArgs e)
        {
            Settings settings = Settings.Instance;
            // KeyboardHook ORs the current modifier state into the key data, so Control is true
            // while either Ctrl key is held down.
            if (!e.Control)
            {
                return;
            }
            // This is an else-if chain. If two shortcuts share a key, only the first enabled one
            // acts, in the order upload, download, bandy.
            if (settings.UploadShortcutKeyEnabled && e.KeyCode == settings.UploadKey)
            {
                RunAfterHook(MainFormHelper.UploadFromClipboard);
                e.Handled = settings.AbsorbUploadShortcutKey;
            }
            else if (settings.DownloadShortcutKeyEnabled && e.KeyCode == settings.DownloadKey)
            {
                RunAfterHook(MainFormHelper.DownloadToClipboard);
                e.Handled = settings.AbsorbDownloadShortcutKey;
            }
            else if (settings.BandyShortcutKeyEnabled && e.KeyCode == settings.BandyKey)
            {
                // the key goes on to the active program (e.g. Ctrl+C copies), the upload follows on release
                e.Handled = settings.AbsorbBandyShortcutKey;
            }
        }

        public static void GlobalKeyReleased(object sender, KeyEventArgs e)
        {
            Settings settings = Settings.Instance;
            if (e.Control && settings.BandyShortcutKeyEnabled && e.KeyCode == settings.BandyKey)
            {
                RunAfterHook(MainFormHelper.UploadFromClipboard);
            }
        }

        /// <summary>
        /// Windows drops a low-level hook that blocks: the work is posted to the UI thread's message loop.
        /// </summary>
        private static void RunAfterHook(Action action)
        {
            // Current is read on the calling thread. It is the UI context only when the key events
            // arrive on the UI thread.
            SynchronizationContext.Current.Post(state => action(), null);
        }
    }
}
