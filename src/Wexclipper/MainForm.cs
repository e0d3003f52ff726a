/*
 * Runs the main window of a tray-based clipboard exchanger. Through MainFormHelper it copies local
 * clipboard content to a named web clipboard and back, and it shows both sides in two preview
 * panels. Control events go to TextChangedHandler or straight to
 * ReadUIStateAndApplyAndSaveSettings, which writes the UI state into Settings.Instance, saves it
 * and applies it again. The FormLoaded, settingsLoading and ApplyingSettings flags stop that loop
 * while the form fills or updates its own controls. RefreshPreview reads local data from
 * ClipboardManager and remote data from ConnectorContainer.Connector, then shows one kind of
 * content in each panel. The tray menu can also rewrite the clipboard as a temp file, or a single
 * file back into content, so it pastes in another form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wexclipper.Helper;
using Wexclipper.Connectors;
using System.IO;
using System.Drawing.Imaging;
using System.Collections.Specialized;
using System.Linq;

namespace Wexclipper
{
    public partial class MainForm : Form
    {
        #region components

        /// <summary>
        /// Not created by InitializeComponent: MainForm_Load builds it through
        /// MainFormHelper.InitNotifyIcon, so SetNotifyIcon and ShowBalloonTip need Load to have run
        /// first.
        /// </summary>
        private NotifyIcon notifyIcon;
        private ContextMenuStrip contextMenuSystray;
        private ToolStripMenuItem showStatusToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem uploadClipboardContentsToolStripMenuItem;
        private ToolStripMenuItem downloadClipboardContentsToolStripMenuItem;
        private Panel localPreviewPanel;
        private Label labelLocClipPrev;
        private Label labelClipboardName;
        private TextBox webClipboardTextBox;
        private Button buttonRefresh;
        private ContextMenuStrip contextMenuWebPreview;
        private LinkLabel linkLabel;
        private Button buttonExit;
        private ContextMenuStrip contextMenuStripLocalPreview;
        private ToolStripMenuItem updatePreviewToolStripMenuItem;
        private ToolStripMenuItem uploadToWebPreviewToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem downloadIntoLocalClipboardToolStripMenuItem;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// Created lazily by ShowToolTip. It is separate from toolTipBandy and toolTipPw, so hiding
        /// validation hints never touches the fixed hover texts.
        /// </summary>
        private ToolTip toolTip;
        private Button buttonCheckForUpdates;
        private Button buttonUploadNow;
        private Button buttonDownloadNow;
        private PictureBox pictureBox1;
        private Panel remotePreviewPanel;
        private Label labelWebClipPrev;
        private ComboBox comboBoxLang;
        private Label labelSetLang;
        private ToolStripMenuItem enableBalloonTipsToolStripMenuItem;
        private Label labelUsername;
        private TextBox usernameTextBox;
        private Button buttonResetSettings;
        private Label labelMetadata;
        private CheckBox checkBoxEnableBandyShortcutKey;
        private CheckBox checkBoxEnableDownloadShortcutKey;
        private CheckBox checkBoxEnableUploadShortcutKey;
        private ComboBox comboBoxUploadShortcutKey;
        private Label labelCtrlPlus3;
        private ComboBox comboBoxBandyShortcutKey;
        private Label labelCtrlPlus2;
        private ComboBox comboBoxDownloadShortcutKey;
        private Label labelCtrlPlus1;
        private Label labelExplanation;
        private CheckBox checkBoxExplanation;
        private ToolStripMenuItem clearLocalClipboardToolStripMenuItem;
        private Label labelWarning;
        private CheckBox checkBoxMoreData;
        private Label labelMoreDataExplanation;
        private ToolStripMenuItem ConvertRootToolStripMenuItem;
        private ToolStripMenuItem pNGFileToolStripMenuItem;
        private ToolStripMenuItem jPGFileToolStripMenuItem;
        private ToolStripMenuItem tXTFileToolStripMenuItem;
        private ToolStripMenuItem rTFFileToolStripMenuItem;
        private ToolStripMenuItem imageToolStripMenuItem;
        private ToolStripMenuItem textToolStripMenuItem;
        private CheckBox checkBoxAutoUpload;
        private Label labelAutoUploadExplanation;
        private Label labelPw;
        private TextBox textBoxPw;
        /// <summary>
        /// Set only at the end of MainForm_Load. Until then ReadUIStateAndApplyAndSaveSettings
        /// returns at once, so the events raised while the combo boxes are filled and the first
        /// ApplySettings runs save nothing.
        /// </summary>
        private bool FormLoaded;
        private ToolTip toolTipBandy;
        private CheckBox checkBoxAutostart;
        private ToolTip toolTipPw;
        /// <summary>
        /// True only inside LoadAndApplySettings, between Settings.Load and the end of
        /// ApplySettings. It is a second guard that keeps control events fired by a reset from
        /// writing half-applied UI state back to disk.
        /// </summary>
        private bool settingsLoading;
        #endregion components

        public MainForm()
        {
            this.InitializeComponent();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an exit started through MainFormHelper lets the window really close. The tray
            // icon is hidden first so it does not stay in the notification area after the process
            // ends.
            if (MainFormHelper.Exiting)
            {
                this.notifyIcon.Visible = false;
                return;
            }
            // Any other close, such as the title-bar button or Alt+F4, is cancelled, and the
            // window goes to the tray instead. Balloons are passed on only if the user enabled
            // them.
            e.Cancel = true;
            MainFormHelper.MinimizeToTray(Settings.Instance.ShowBalloonsIfMinimized);
        }

        protected override void OnResize(EventArgs e)
        {
            // Minimizing hides the window completely, leaving only the tray icon. In that case
            // base.OnResize is not called, so the Resize event and layout are skipped while
            // minimized.
            if (WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
                this.Hide();
            }
            else
            {
                base.OnResize(e);
            }
        }

        /// <summary>
        /// Lets other code rerun validation, saving and link rebuilding as if the user had typed in
        /// the clipboard-name box. The null event args are never read by the handler.
        /// </summary>
        internal void NotifyWebClipboardTextBoxTextChanged()
        {
            this.webClipboardTextBox_TextChanged(webClipboardTextBox, null);
        }

        private void showStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormHelper.RestoreFromTray();
        }

        private void notifyIcon_Click(object sender, EventArgs e)
        {
            MainFormHelper.RestoreFromTray();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Mono raises Load again when the window's handle is recreated (ShowInTaskbar)
            if (FormLoaded)
            {
                return;
            }
            // Each item's Tag is compared with Settings.Instance.Language in ApplySettings, so
            // this list must hold a value for every language the settings can contain.
            this.comboBoxLang.Items.Add(new ComboBoxItem<UILanguage>("English/Englisch (en)", UILanguage.English));
            this.comboBoxLang.Items.Add(new ComboBoxItem<UILanguage>("Deutsch/German (de)", UILanguage.German));

            // The 26 letters followed by the digits 1-9 and then 0 (36 items), each mapped to its
            // main-keyboard key code, such as "1" to Keys.D1. All three shortcut combo boxes offer
            // the same list.
            List<ComboBoxItem<Keys>> keys = new List<ComboBoxItem<Keys>>();
            keys.Add(new ComboBoxItem<Keys>("A", Keys.A));
            keys.Add(new ComboBoxItem<Keys>("B", Keys.B));
            keys.Add(new ComboBoxItem<Keys>("C", Keys.C));
            keys.Add(new ComboBoxItem<Keys>("D", Keys.D));
            keys.Add(new ComboBoxItem<Keys>("E", Keys.E));
            keys.Add(new ComboBoxItem<Keys>("F", Keys.F));
            keys.Add(new ComboBoxItem<Keys>("G", Keys.G));
            keys.Add(new ComboBoxItem<Keys>("H", Keys.H));
            keys.Add(new ComboBoxItem<Keys>("I", Keys.I));
            keys.Add(new ComboBoxItem<Keys>("J", Keys.J));
            keys.Add(new ComboBoxItem<Keys>("K", Keys.K));
            keys.Add(new ComboBoxItem<Keys>("L", Keys.L));
            keys.Add(new ComboBoxItem<Keys>("M", Keys.M));
            keys.Add(new ComboBoxItem<Keys>("N", Keys.N));
            keys.Add(new ComboBoxItem<Keys>("O", Keys.O));
            keys.Add(new ComboBoxItem<Keys>("P", Keys.P));
            keys.Add(new ComboBoxItem<Keys>("Q", Keys.Q));
            keys.Add(new ComboBoxItem<Keys>("R", Keys.R));
            keys.Add(new ComboBoxItem<Keys>("S", Keys.S));
            keys.Add(new ComboBoxItem<Keys>("T", Keys.T));
            keys.Add(new ComboBoxItem<Keys>("U", Keys.U));
            keys.Add(new ComboBoxItem<Keys>("V", Keys.V));
            keys.Add(new ComboBoxItem<Keys>("W", Keys.W));
            keys.Add(new ComboBoxItem<Keys>("X", Keys.X));
            keys.Add(new ComboBoxItem<Keys>("Y", Keys.Y));
            keys.Add(new ComboBoxItem<Keys>("Z", Keys.Z));
            keys.Add(new ComboBoxItem<Keys>("1", Keys.D1));
            keys.Add(new ComboBoxItem<Keys>("2", Keys.D2));
            keys.Add(new ComboBoxItem<Keys>("3", Keys.D3));
            keys.Add(new ComboBoxItem<Keys>("4", Keys.D4));
            keys.Add(new ComboBoxItem<Keys>("5", Keys.D5));
            keys.Add(new ComboBoxItem<Keys>("6", Keys.D6));
            keys.Add(new ComboBoxItem<Keys>("7", Keys.D7));
            keys.Add(new ComboBoxItem<Keys>("8", Keys.D8));
            keys.Add(new ComboBoxItem<Keys>("9", Keys.D9));
            keys.Add(new ComboBoxItem<Keys>("0", Keys.D0));

            // Each combo box gets its own array but shares the item objects. ApplySettings matches
            // by Tag, not by reference, so the sharing has no effect on selection.
            this.comboBoxDownloadShortcutKey.Items.AddRange(keys.ToArray());
            this.comboBoxUploadShortcutKey.Items.AddRange(keys.ToArray());
            this.comboBoxBandyShortcutKey.Items.AddRange(keys.ToArray());

            this.notifyIcon = MainFormHelper.InitNotifyIcon(this.contextMenuSystray, this.components, new EventHandler(this.notifyIcon_Click));

            // Must come after the key lists are filled. ApplySettings casts each key combo's
            // SelectedItem right after matching, so an empty list leaves nothing to select.
            ApplySettings();

            // Clears the designer placeholder text until the first remote preview fills in real
            // metadata.
            labelMetadata.Text = "";

            Program.ActivateClipboardListener();

            // Set last, after settings are applied and the clipboard listener is active, so only
            // later user changes reach the save path.
            FormLoaded = true;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormHelper.Exit();
        }

        private void uploadClipboardContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormHelper.UploadFromClipboard();
        }

        private void downloadClipboardContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormHelper.DownloadToClipboard();
        }

        public void SetNotifyIcon(System.Drawing.Icon icon)
        {
            // Lets other code swap the tray icon, for example to show state. It fails if called
            // before MainForm_Load has created notifyIcon.
            this.notifyIcon.Icon = icon;
        }

        public void ShowBalloonTip(string text, ToolTipIcon icon= ToolTipIcon.None)
        {
            // Every message is logged, even when no balloon is shown.
            Logger.Log("Message: "+text);
            // A balloon appears when the user allowed balloons or when the window is visible
            // anyway. A hidden window with balloons off stays silent, and the message exists only
            // in the log.
            if(Settings.Instance.ShowBalloonsIfMinimized || this.Visible)
            {
                notifyIcon.ShowBalloonTip(1000, "Web Clipboard Exchanger", text, icon);
            }
        }

        private void webClipboardTextBox_TextChanged(object sender, EventArgs e)
        {
            // The name is trimmed before validation, so leading or trailing spaces never decide
            // validity. ReadUIStateAndApplyAndSaveSettings trims it again when it stores the name.
            this.TextChangedHandler(webClipboardTextBox.Text.Trim(), TextBoxType.Wcn);
        }

        private void usernameTextBox_TextChanged(object sender, EventArgs e)
        {
            this.TextChangedHandler(usernameTextBox.Text.Trim(), TextBoxType.Username);
        }

        /// <summary>
        /// Picks the validation and follow-up steps in TextChangedHandler. Wcn is the web clipboard
        /// name field.
        /// </summary>
        private enum TextBoxType { Username, Wcn, Pw };

        /// <summary>
        /// Pairs display text with a typed value. The ComboBox shows ToString, which returns Text,
        /// while settings code reads and compares Tag.
        /// </summary>
        private class ComboBoxItem<T>
        {
            public string Text;
            public T Tag;

            public ComboBoxItem(string text, T tag)
            {
                Text = text;
                Tag = tag;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        private void ShowToolTip(Control control, string text, ToolTipIcon icon = ToolTipIcon.None)
        {
            // Created on first use inside components, so the form's Dispose also disposes it.
            if (toolTip == null)
            {
                toolTip = new ToolTip(this.components);
            }
            // Any hint still showing on this control is removed first, so a new hint replaces the
            // old one rather than stacking with it. A null text just stops here, which clears the
            // hint.
            toolTip.Hide(control);
            if (text == null)
            {
                return;
            }
            // Shown only while the user is in the control. Text set by code, such as ApplySettings
            // filling the boxes, changes nothing on screen. The hint sits just below the control
            // (y equals its height) and disappears after 3000 ms.
            if (control.Focused)
            {
                toolTip.ToolTipIcon = icon;
                toolTip.Show(text, control, 0, control.Bounds.Height, 3000);
            }
        }

        private void HideToolTip(Control control)
        {
            if (toolTip != null)
            {
                toolTip.Hide(control);
            }    
        }

        /// <summary>
        /// Validates trimmed input by type. Valid input resets the red background and saves all
        /// settings. Invalid input turns the box salmon and shows a warning, and nothing is saved,
        /// so Settings keeps the last valid value. Passwords are never rejected.
        /// </summary>
        private void TextChangedHandler(string newText, TextBoxType type)
        {
            bool validInput = false;
            switch(type)
            { 
                case TextBoxType.Username : 
                    validInput = Settings.IsValidUsername(newText);
                    break;
                case TextBoxType.Wcn : 
                    validInput = Settings.IsValidWebClipboardName(newText);
                    break;
                case TextBoxType.Pw: 
                    validInput = true;
                    break; 
            }
            if (validInput)
            {
                if (type == TextBoxType.Wcn)
                {
                    webClipboardTextBox.BackColor = Color.White;
                }
                else if(type == TextBoxType.Username)
                {
                    usernameTextBox.BackColor = Color.White;
                }
                // Must run before the link is rebuilt, because makeWebClipboardLink reads
                // Settings.Instance, not the text boxes. During ApplySettings this call returns
                // early, but Settings already holds the loaded values, so the link still matches.
                this.ReadUIStateAndApplyAndSaveSettings();
                if (type == TextBoxType.Wcn || type == TextBoxType.Pw)
                {
                    // The whole label text becomes one link whose LinkData is the full address.
                    // linkLabel_LinkClicked later opens exactly that string.
                    linkLabel.Text = makeWebClipboardLink();
                    linkLabel.Links.Clear();
                    linkLabel.Links.Add(0, linkLabel.Text.Length, linkLabel.Text);
                    // Shown for a valid password too, but only if the name box has focus, because
                    // ShowToolTip checks focus on the control it is given.
                    ShowToolTip(webClipboardTextBox, LocalizedStrings.Get("UsernameInfo_Casing"), ToolTipIcon.Info);
                }
                else
                {
                    // A valid username clears the warning left by an earlier invalid entry.
                    HideToolTip(usernameTextBox);
                }
            }
            else
            {
                if (type == TextBoxType.Wcn)
                {
                    this.webClipboardTextBox.BackColor = Color.LightSalmon;
                    ShowToolTip(webClipboardTextBox, LocalizedStrings.Get("UsernameInfo_Letters"), ToolTipIcon.Warning);
                }
                else if(type == TextBoxType.Username)
                {
                    this.usernameTextBox.BackColor = Color.LightSalmon;
                    ShowToolTip(usernameTextBox, LocalizedStrings.Get("UsernameInfo_Letters"), ToolTipIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Builds the site root plus the current language abbreviation. With a non-empty clipboard
        /// name it appends "/" and the name. For name "team" and no password the result is
        /// root/abbrev/team. With a password it then appends "-" and a hash. A password is ignored
        /// while the name is empty.
        /// </summary>
        private String makeWebClipboardLink()
        {
            string link = "http://webclipboard.example/" + LocalizedStrings.GetLangAbbrev(Settings.Instance.Language);

            string wcn = Settings.Instance.WebClipboardName;
            if (wcn != null && wcn.Length > 0)
            {
                link += "/" + wcn; 
                string pw = Settings.Instance.Pw;
                if(pw != null && pw.Length >0)
                {
                    // The password is hashed with Security.Sha1, the fixed suffix is appended to
                    // that hash, and the result is hashed again. Only this value appears in the
                    // link.
                    string hashedPw = Security.Sha1(Security.Sha1(pw)+"dk8");
                    link += "-" + hashedPw;
                }
            }

            return link;
        }

        private void enableBalloonTipsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshPreview(true, true);
        }

        private void comboBoxStrategy_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadUIStateAndApplyAndSaveSettings();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            MainFormHelper.Exit();
        }

        private void buttonDownloadNow_Click(object sender, EventArgs e)
        {
            // The remote preview is refreshed first so the window shows what is being fetched. The
            // local preview is refreshed after the download to show what landed in the clipboard.
            this.RefreshPreview(false, true);
            MainFormHelper.DownloadToClipboard();
            this.RefreshPreview(true, false);
        }

        private void buttonUploadNow_Click(object sender, EventArgs e)
        {
            // Mirror of the download button: show the local content being sent, upload it, then
            // show the web side as it now stands.
            this.RefreshPreview(true, false);
            MainFormHelper.UploadFromClipboard();
            this.RefreshPreview(false, true);
        }

        private void buttonCheckForUpdates_Click(object sender, EventArgs e)
        {
            MainFormHelper.CheckForUpdates();
        }

        private void comboBoxLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadUIStateAndApplyAndSaveSettings();
        }

        #region Contextmenu Points

        private void downloadIntoLocalClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormHelper.DownloadToClipboard();
            // Both panels are redrawn because the download changes the local clipboard, and the
            // remote view may also have changed since it was last loaded.
            RefreshPreview(true, true);
        }

        private void uploadToWebPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainFormHelper.UploadFromClipboard();
            RefreshPreview(true, true);
        }

        private void updatePreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshPreview(true, false);
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshPreview(false, true);
        }

        #endregion

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData is the full address set in TextChangedHandler, password hash included.
            MainFormHelper.OpenLinkInBrowser(e.Link.LinkData.ToString());
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Opens the site root in the current language, without a clipboard name or password
            // hash.
            MainFormHelper.OpenLinkInBrowser("http://webclipboard.example/" + LocalizedStrings.GetLangAbbrev(Settings.Instance.Language));
        }

        private void checkBoxHandleKey_CheckedChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void checkBoxAbsorbDownloadKeys_CheckedChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void checkBoxEnableShortcutKeys_CheckedChanged(object sender, EventArgs e)
        {
            ReadUIStateAndApplyAndSaveSettings();
        }

        private void buttonResetSettings_Click(object sender, EventArgs e)
        {
            // Resetting goes through LoadAndApplySettings, not ApplySettings alone. Its
            // settingsLoading flag keeps the control events fired while the defaults are shown
            // from saving anything.
            Settings.ResetSettings();
            this.LoadAndApplySettings();
        }

        private void comboBoxUploadShortcutKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void comboBoxDownloadShortcutKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void comboBoxBandyShortcutKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void checkBoxExplanation_CheckStateChanged(object sender, EventArgs e)
        {            
            // This checkbox only explains what its three states mean. It changes its own text and
            // never touches Settings.
            SetExplanationText();
        }

        private void checkBoxEnableUploadShortcutKey_CheckStateChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void checkBoxEnableDownloadShortcutKey_CheckStateChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void checkBoxEnableBandyShortcutKey_CheckStateChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void clearLocalClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears only the local clipboard. The preview is not refreshed here, so the panel
            // shows the old content until the next refresh.
            MainFormHelper.ResetLocalClipboard();
        }

        private void checkBoxMoreData_CheckedChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        /// <summary>
        /// Runs each time the tray menu opens, so the conversion entries match the clipboard at
        /// that moment. PNG and JPG need an image, TXT needs plain or Unicode text, RTF needs rich
        /// text, Image needs exactly one file ending in .jpg, .jpeg or .png (case ignored), and
        /// Text needs exactly one file of any type.
        /// </summary>
        private void contextMenuSystray_Opening(object sender, CancelEventArgs e)
        {
            if (Clipboard.ContainsImage())
            {
                this.pNGFileToolStripMenuItem.Enabled = true;
                this.jPGFileToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.pNGFileToolStripMenuItem.Enabled = false;
                this.jPGFileToolStripMenuItem.Enabled = false;
            }
            if (Clipboard.ContainsText(TextDataFormat.Text) || Clipboard.ContainsText(TextDataFormat.UnicodeText))
            {
                this.tXTFileToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.tXTFileToolStripMenuItem.Enabled = false;
            }
            if (Clipboard.ContainsText(TextDataFormat.Rtf))
            {
                this.rTFFileToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.rTFFileToolStripMenuItem.Enabled = false;
            }
            // Off by default. Only a single file with an image extension turns it on. Two image
            // files, or one .gif, leave it disabled.
            this.imageToolStripMenuItem.Enabled = false;
            if (Clipboard.ContainsFileDropList())
            {
                StringCollection list = Clipboard.GetFileDropList();
                if (list.Count == 1)
                {
                    if(list[0].EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase) || list[0].EndsWith(".jpeg", StringComparison.InvariantCultureIgnoreCase) || list[0].EndsWith(".png", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.imageToolStripMenuItem.Enabled = true;
                    }
                }
            }
            if (Clipboard.ContainsFileDropList() && Clipboard.GetFileDropList().Count == 1)
            {
                this.textToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.textToolStripMenuItem.Enabled = false;
            }
        }

        private void pNGFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Checked again because the clipboard can change between opening the menu and clicking
            // the entry.
            if (Clipboard.ContainsImage())
            {
                // The temp file name comes from the localized "pastableFilename" string plus an
                // extension, so each conversion overwrites the previous file of the same type.
                string tempFilename = Path.Combine(Path.GetTempPath(), LocalizedStrings.Get("pastableFilename")+".png");
                using (Image image = Clipboard.GetImage())
                {
                    image.Save(tempFilename, ImageFormat.Png);
                }
                // The image is replaced on the clipboard by a one-entry file list pointing at the
                // new file, so it pastes as a file. Only the local preview is redrawn.
                ClipboardManager.SetFilesToFileDropList(new string[] { tempFilename });
                RefreshPreview(true, false);
            }
        }

        private void jPGFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsImage())
            {
                string tempFilename = Path.Combine(Path.GetTempPath(), LocalizedStrings.Get("pastableFilename")+".jpg");
                using (Image image = Clipboard.GetImage())
                {
                    image.Save(tempFilename, ImageFormat.Jpeg);
                }
                ClipboardManager.SetFilesToFileDropList(new string[] {tempFilename});
                RefreshPreview(true, false);
            }
        }

        private void tXTFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText(TextDataFormat.Text) || Clipboard.ContainsText(TextDataFormat.UnicodeText))
            {
                string tempFilename = Path.Combine(Path.GetTempPath(), LocalizedStrings.Get("pastableFilename") + ".txt");
                string text;
                // Unicode text is preferred, and ANSI text is used only when no Unicode form
                // exists. File.CreateText writes UTF-8.
                if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
                {
                    text = Clipboard.GetText(TextDataFormat.UnicodeText);
                }
                else
                {
                    text = Clipboard.GetText(TextDataFormat.Text);
                }
                using (StreamWriter sw = File.CreateText(tempFilename))
                {
                    sw.Write(text);
                    sw.Close();
                }
                ClipboardManager.SetFilesToFileDropList(new string[] { tempFilename });
                RefreshPreview(true, false);
            }
        }

        private void rTFFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText(TextDataFormat.Rtf))
            {
                string tempFilename = Path.Combine(Path.GetTempPath(), LocalizedStrings.Get("pastableFilename") + ".rtf");
                // The raw RTF markup is written as-is, so the .rtf file keeps the formatting.
                string text = Clipboard.GetText(TextDataFormat.Rtf);
                using (StreamWriter sw = File.CreateText(tempFilename))
                {
                    sw.Write(text);
                    sw.Close();
                }
                ClipboardManager.SetFilesToFileDropList(new string[] { tempFilename });
                RefreshPreview(true, false);
            }
        }

        private void imageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsFileDropList())
            {
                StringCollection list = Clipboard.GetFileDropList();
                if (list.Count == 1)
                {
                    if (list[0].EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase) || list[0].EndsWith(".jpeg", StringComparison.InvariantCultureIgnoreCase) || list[0].EndsWith(".png", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // On top of the extension check, ClipboardManager must accept the drop
                        // list before the file is loaded.
                        if (ClipboardManager.HasClipboardValidFileDropList())
                        {
                            Bitmap bitmap = DataConverter.BitmapFromFile(list[0]);
                            // BitmapFromFile can return null. In that case the clipboard and the
                            // preview stay unchanged.
                            if(bitmap != null)
                            {
                                Clipboard.SetImage(bitmap);
                                RefreshPreview(true, false);
                            }
                        }
                    }
                }
            }
        }

        private void textToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsFileDropList())
            {
                StringCollection list = Clipboard.GetFileDropList();
                string text = null;
                // Reads the single file only when ClipboardManager accepts the list and the file
                // still exists. StreamReader decodes it as UTF-8 unless it finds a byte-order
                // mark.
                if (list.Count == 1 && ClipboardManager.HasClipboardValidFileDropList() && File.Exists(list[0]))
                {
                    using (StreamReader sr = new StreamReader(list[0]))
                    {
                        text = sr.ReadToEnd();
                        sr.Close();
                    }
                }
                // a file that is gone or empty gives no text, and the clipboard takes none
                if (!string.IsNullOrEmpty(text))
                {
                    Clipboard.SetText(text, TextDataFormat.Text);
                    Clipboard.SetText(text, TextDataFormat.UnicodeText);
                }
                // Refreshes the local preview even when no text was set, so the panel matches the
                // clipboard either way.
                RefreshPreview(true, false);
            }
        }

        private void checkBoxAutoUpload_CheckedChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        private void textBoxPw_TextChanged(object sender, EventArgs e)
        {
            this.TextChangedHandler(usernameTextBox.Text.Trim(), TextBoxType.Pw);
        }

        private void checkBoxAutostart_CheckedChanged(object sender, EventArgs e)
        {
            this.ReadUIStateAndApplyAndSaveSettings();
        }

        #region Preview

        /// <summary>
        /// Callers choose which sides to redraw. Clearing comes first, so a side that fails ends up
        /// with an error label, never with stale content. The cursor returns to normal at the end.
        /// </summary>
        internal void RefreshPreview(bool local, bool remote)
        {
            this.Cursor = Cursors.WaitCursor;
            // Lets the wait cursor paint before the clipboard read and the network call block the
            // UI thread.
            Application.DoEvents();
            ClearPreviewPanels(local, remote);
            if (local)
            {
                HideLocalWarningLabel();
                ClipboardDataPackage localData = null;
                try
                {
                    // The flag decides whether special data is collected too, so the preview shows
                    // what an upload with the current setting would contain.
                    localData = ClipboardManager.GetClipboardData(Settings.Instance.MoreDataEnabled);
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception while getting local preview data.", ex);
                    CreateErrorPreview(localPreviewPanel);
                    // localData stays null after a failure, so the kind selection and size check
                    // below are skipped and the error label remains.
                    HideLocalWarningLabel();
                }
                if (localData != null)
                {
                    // One kind is shown per panel, in this order: empty, image, file list, rich
                    // text, plain text, unknown. A clipboard with both rich and plain text shows
                    // the rich text.
                    if (localData.HasNoData)
                    {
                        CreateClipboardEmptyPreview(localPreviewPanel);
                    }
                    else if (localData.Bitmap != null)
                    {
                        CreateImagePreview(localData.Bitmap, localPreviewPanel);
                    }
                    else if (localData.FileDropList != null)
                    {
                        // Chosen when the drop list is present, but the metadata list is what gets
                        // drawn.
                        CreateFilePreview(localData.FileListMetadata, localPreviewPanel);
                    }
                    else if (localData.RichTextFormat != null)
                    {
                        CreateRichTextPreview(localData.RichTextFormat, localPreviewPanel);
                    }
                    else if (localData.Text != null)
                    {
                        CreateTextPreview(localData.Text, localPreviewPanel);
                    }
                    else
                    {
                        CreateUnknownDataPreview(localPreviewPanel);
                    }
                    // The warning label is tied to the local panel only. Oversized content still
                    // gets a preview, with the warning shown on top.
                    if (MainFormHelper.IsClipboardDataSizeTooLarge(localData))
                    {
                        ShowLocalWarningLabel(LocalizedStrings.Get("PreviewWarningTooLarge"));
                    }
                    else
                    {
                        HideLocalWarningLabel();
                    }
                }
            }
            if (remote)
            {
                ClipboardDataPackage remoteData = null;
                try
                {
                    // The saved clipboard name and password are used, not the text boxes, so an
                    // invalid name still being typed is never queried.
                    remoteData = ConnectorContainer.Connector.GetPreviewData(Settings.Instance.WebClipboardName, Settings.Instance.Pw);
                }
                catch (NoDataException)
                {
                    // No data on the server still names the clipboard in the metadata line, so the
                    // user can see which clipboard is empty.
                    labelMetadata.Text = "\"" + Settings.Instance.WebClipboardName + "\"";
                    CreateClipboardEmptyPreview(remotePreviewPanel);
                }
                catch (ServerErrorException ex)
                {
                    Logger.Log("ServerErrorException while getting remote preview data.", ex);
                    labelMetadata.Text = "";
                    CreateErrorPreview(remotePreviewPanel);
                }
                catch (Exception ex)
                {
                    Logger.Log("Exception while getting remote preview data.", ex);
                    labelMetadata.Text = "";
                    CreateErrorPreview(remotePreviewPanel);
                }
                if (remoteData != null)
                {
                    // An empty payload clears the metadata line, unlike NoDataException, which
                    // keeps the name.
                    if (remoteData.HasNoData)
                    {
                        labelMetadata.Text = "";
                        CreateClipboardEmptyPreview(remotePreviewPanel);
                    }
                    else
                    {
                        // Localized "In" "name" localized "by" "user" (timestamp). Username and
                        // Timestamp come from the remote package as delivered.
                        labelMetadata.Text = LocalizedStrings.Get("In") + " \"" + Settings.Instance.WebClipboardName + "\" "
                            + LocalizedStrings.Get("by") + " \"" + remoteData.Username + "\" (" + remoteData.Timestamp + ")";
                        // Same order as the local side, except that the file branch tests
                        // FileListMetadata, since a remote package carries no local drop list.
                        if (remoteData.Bitmap != null)
                        {
                            CreateImagePreview(remoteData.Bitmap, remotePreviewPanel);
                        }
                        else if (remoteData.FileListMetadata != null)
                        {
                            CreateFilePreview(remoteData.FileListMetadata, remotePreviewPanel);
                        }
                        else if (remoteData.RichTextFormat != null)
                        {
                            CreateRichTextPreview(remoteData.RichTextFormat, remotePreviewPanel);
                        }
                        else if (remoteData.Text != null)
                        {
                            CreateTextPreview(remoteData.Text, remotePreviewPanel);
                        }
                        else
                        {
                            CreateUnknownDataPreview(remotePreviewPanel);
                        }
                    }
                }
            }
            this.Cursor = Cursors.Default;
        }

        private void ShowLocalWarningLabel(string text)
        {
            labelWarning.Text = text;
            labelWarning.Visible = true;
        }

        private void HideLocalWarningLabel()
        {
            labelWarning.Visible = false;
        }

        /// <summary>
        /// Resets layout to Center because CreateImagePreview switches it to Zoom. Child controls
        /// are removed so the next Create method starts from an empty panel.
        /// </summary>
        internal void ClearPreviewPanels(bool local, bool remote)
        {
            if (remote)
            {
                remotePreviewPanel.BackgroundImage = null;
                remotePreviewPanel.BackgroundImageLayout = ImageLayout.Center;
                remotePreviewPanel.Controls.Clear();
            }
            if (local)
            {
                localPreviewPanel.BackgroundImage = null;
                localPreviewPanel.BackgroundImageLayout = ImageLayout.Center;
                localPreviewPanel.Controls.Clear();
            }
        }

        /// <summary>
        /// Chosen by the panel's designer Name string. Any panel not named "remotePreviewPanel"
        /// gets the local menu.
        /// </summary>
        private ContextMenuStrip GetPreviewContextMenu(Panel target)
        {
            return target.Name == "remotePreviewPanel" ? contextMenuWebPreview : contextMenuStripLocalPreview;
        }

        /// <summary>
        /// One line per entry after a localized header. A directory gives "+ name (n files, size)",
        /// a file gives "- name (size)", and the third branch, for an entry that is neither, gives
        /// "~ name (?)". For a folder "docs" holding 3 files the line reads "+ docs (3 " plus the
        /// localized "files" word, then the size.
        /// </summary>
        private void CreateFilePreview(List<FileMetadata> filelist, Panel target)
        {
            TextBox textBox = new TextBox();
            textBox.ReadOnly = true;
            textBox.BorderStyle = BorderStyle.None;
            textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            textBox.Multiline = true;
            textBox.WordWrap = true;
            string text = LocalizedStrings.Get("Files/Folders") + ":" + Environment.NewLine;
            foreach (FileMetadata file in filelist)
            {
                // Formatted through Calc.CreateBytesizeString for every entry, even when the
                // branch taken does not print it.
                string size = Calc.CreateBytesizeString(file.FileSize);
                if (file.IsDirectory == true)
                {
                    text += "+ " + file.Filename;
                    text += " (" + file.FileCount + " " + LocalizedStrings.Get("files") + ", " + size + ")" + Environment.NewLine;
                }
                else if (file.IsDirectory == false)
                {
                    text += "- " + file.Filename;
                    text += " (" + size + ")" + Environment.NewLine;
                }
                else
                {
                    text += "~ " + file.Filename + " (?)" + Environment.NewLine;
                }
            }
            textBox.Parent = target;
            textBox.Width = textBox.Parent.Width;
            textBox.Height = textBox.Parent.Height;
            textBox.Text = text;
            // The read-only box covers the whole panel, so it needs the panel's menu itself, or
            // right-clicking the preview would show the text box's default menu.
            textBox.ContextMenuStrip = GetPreviewContextMenu(target);
            // Setting Parent already added the box. Clearing and adding again leaves it as the
            // only child, and the size was read from the panel before that.
            target.Controls.Clear();
            target.Controls.Add(textBox);
        }

        private void CreateTextPreview(string text, Panel target)
        {
            TextBox textBox = new TextBox();
            textBox.ReadOnly = true;
            textBox.Text = text;
            textBox.BorderStyle = BorderStyle.None;
            // Anchored left and right so the box widens and narrows with the panel when the form
            // is resized.
            textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            target.Controls.Clear();
            target.Controls.Add(textBox);
            textBox.Parent = target;
            textBox.Width = textBox.Parent.Width;
            textBox.Height = textBox.Parent.Height;
            textBox.Multiline = true;
            textBox.WordWrap = true;
            textBox.ContextMenuStrip = GetPreviewContextMenu(target);
        }

        private void CreateRichTextPreview(string richtext, Panel target)
        {
            RichTextBox richTextBox = new RichTextBox();
            richTextBox.ReadOnly = true;
            // Rtf is set from the raw markup, so the preview shows the formatting, not the codes.
            richTextBox.Rtf = richtext;
            richTextBox.BorderStyle = BorderStyle.None;
            richTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            target.Controls.Clear();
            target.Controls.Add(richTextBox);
            richTextBox.Parent = target;
            richTextBox.Width = richTextBox.Parent.Width;
            richTextBox.Height = richTextBox.Parent.Height;
            richTextBox.Multiline = true;
            richTextBox.WordWrap = true;
            richTextBox.ContextMenuStrip = GetPreviewContextMenu(target);
        }

        private void CreateImagePreview(Image img, Panel target)
        {
            // Images are drawn as the panel background, not as a child control, and Zoom keeps the
            // aspect ratio. Right-clicks then reach the panel's own menu from the designer.
            target.Controls.Clear();
            target.BackgroundImageLayout = ImageLayout.Zoom;
            target.BackgroundImage = img;
        }

        private void CreateErrorPreview(Panel target)
        {
            Label label = new Label();
            // The panel name decides between the remote and the local error text, in the same way
            // as GetPreviewContextMenu.
            label.Text = target.Name == "remotePreviewPanel" ? LocalizedStrings.Get("PreviewErrorRemote") : LocalizedStrings.Get("PreviewErrorLocal");
            label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            target.Controls.Clear();
            target.Controls.Add(label);
            label.Parent = target;
            label.Width = label.Parent.Width;
            label.Height = label.Parent.Height;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.ContextMenuStrip = GetPreviewContextMenu(target);
        }

        private void CreateUnknownDataPreview(Panel target)
        {
            Label label = new Label();
            // Shown when a package has content but none of the kinds this form can draw.
            label.Text = LocalizedStrings.Get("UnknownDataPreview");
            label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            target.Controls.Clear();
            target.Controls.Add(label);
            label.Parent = target;
            label.Width = label.Parent.Width;
            label.Height = label.Parent.Height;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.ContextMenuStrip = GetPreviewContextMenu(target);
        }

        private void CreateClipboardEmptyPreview(Panel target)
        {
            Label label = new Label();
            label.Text = LocalizedStrings.Get("PreviewEmpty");
            // With special data off, some clipboard content is not collected, so the empty notice
            // adds a second line pointing to that option.
            if (!Settings.Instance.MoreDataEnabled)
            {
                label.Text = label.Text + " " + Environment.NewLine + LocalizedStrings.Get("PreviewEmpty_MoreDataDisabledComment");
            }
            label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            target.Controls.Clear();
            target.Controls.Add(label);
            label.Parent = target;
            label.Width = label.Parent.Width;
            label.Height = label.Parent.Height;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.ContextMenuStrip = GetPreviewContextMenu(target);
        }

        #endregion
    }
}
