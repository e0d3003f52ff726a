using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Wexclipper.Helper;

namespace Wexclipper
{
    class ClipboardChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raises ClipboardChanged on the UI thread whenever the clipboard's text, image or file list changes.
    /// It polls the clipboard with a Windows Forms timer, which runs on Windows and under Mono alike.
    /// </summary>
    class ClipboardMonitor : IDisposable
    {
        public event EventHandler<ClipboardChangedEventArgs> ClipboardChanged;

        private readonly Timer timer = new Timer();

        private string lastContent;

        public ClipboardMonitor()
        {
            try
            {
                // Reading once here makes the first tick fire only for a later change. If this
                // read fails, lastContent stays null, and the first successful read then counts as
                // a change.
                lastContent = ReadContent();
            }
            catch (Exception ex)
            {
                Logger.Log("Exception while reading the clipboard for changes.", ex);
            }
            // Polls twice a second.
            timer.Interval = 500;
            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            string content;
            try
            {
                content = ReadContent();
            }
            catch (Exception ex)
            {
                Logger.Log("Exception while reading the clipboard for changes.", ex);
                // lastContent is kept, so a failed read neither raises a change nor hides one.
                return;
            }
            if (content == lastContent)
            {
                return;
            }
            lastContent = content;
            if (ClipboardChanged != null)
            {
                ClipboardChanged(this, new ClipboardChangedEventArgs());
            }
        }

        /// <summary>
        /// Builds a fingerprint rather than a copy: the text, the file paths and an MD5 of the
        /// image as PNG. The "\0" markers keep plain text from passing for a file list or an image
        /// hash.
        /// </summary>
        private static string ReadContent()
        {
            string content = Clipboard.ContainsText() ? Clipboard.GetText() : "";
            if (Clipboard.ContainsFileDropList())
            {
                content += "\0files\0" + string.Join("\n", Clipboard.GetFileDropList().AsStringArray());
            }
            // Mono may report an image that it then can't read: GetImage gives null
            Image image = Clipboard.ContainsImage() ? Clipboard.GetImage() : null;
            if (image != null)
            {
                using (image)
                using (MemoryStream ms = new MemoryStream())
                using (MD5 md5 = MD5.Create())
                {
                    image.Save(ms, ImageFormat.Png);
                    // Hashing keeps the string short no matter how large the image is.
                    content += "\0image\0" + DataConverter.ByteArrayToHexString(md5.ComputeHash(ms.ToArray()));
                }
            }
            return content;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
