using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wexclipper.Properties;
using Wexclipper.Helper;
using Wexclipper.Connectors;
using System.Drawing.Imaging;

namespace Wexclipper
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.contextMenuSystray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableBalloonTipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConvertRootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pNGFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jPGFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tXTFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rTFFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadClipboardContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadClipboardContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localPreviewPanel = new System.Windows.Forms.Panel();
            this.contextMenuStripLocalPreview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.updatePreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToWebPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLocalClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuWebPreview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadIntoLocalClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelLocClipPrev = new System.Windows.Forms.Label();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.buttonExit = new System.Windows.Forms.Button();
            this.labelClipboardName = new System.Windows.Forms.Label();
            this.webClipboardTextBox = new System.Windows.Forms.TextBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.checkBoxAutostart = new System.Windows.Forms.CheckBox();
            this.labelAutoUploadExplanation = new System.Windows.Forms.Label();
            this.labelPw = new System.Windows.Forms.Label();
            this.textBoxPw = new System.Windows.Forms.TextBox();
            this.checkBoxAutoUpload = new System.Windows.Forms.CheckBox();
            this.labelMoreDataExplanation = new System.Windows.Forms.Label();
            this.checkBoxMoreData = new System.Windows.Forms.CheckBox();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.comboBoxLang = new System.Windows.Forms.ComboBox();
            this.labelSetLang = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.labelExplanation = new System.Windows.Forms.Label();
            this.checkBoxExplanation = new System.Windows.Forms.CheckBox();
            this.labelCtrlPlus3 = new System.Windows.Forms.Label();
            this.comboBoxBandyShortcutKey = new System.Windows.Forms.ComboBox();
            this.labelCtrlPlus2 = new System.Windows.Forms.Label();
            this.comboBoxDownloadShortcutKey = new System.Windows.Forms.ComboBox();
            this.labelCtrlPlus1 = new System.Windows.Forms.Label();
            this.comboBoxUploadShortcutKey = new System.Windows.Forms.ComboBox();
            this.checkBoxEnableBandyShortcutKey = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableDownloadShortcutKey = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableUploadShortcutKey = new System.Windows.Forms.CheckBox();
            this.buttonResetSettings = new System.Windows.Forms.Button();
            this.buttonCheckForUpdates = new System.Windows.Forms.Button();
            this.buttonUploadNow = new System.Windows.Forms.Button();
            this.buttonDownloadNow = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.remotePreviewPanel = new System.Windows.Forms.Panel();
            this.labelWebClipPrev = new System.Windows.Forms.Label();
            this.labelMetadata = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.toolTipBandy = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipPw = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuSystray.SuspendLayout();
            this.contextMenuStripLocalPreview.SuspendLayout();
            this.contextMenuWebPreview.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuSystray
            // 
            this.contextMenuSystray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showStatusToolStripMenuItem,
            this.enableBalloonTipsToolStripMenuItem,
            this.ConvertRootToolStripMenuItem,
            this.uploadClipboardContentsToolStripMenuItem,
            this.downloadClipboardContentsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuSystray.Name = "contextMenuSystray";
            this.contextMenuSystray.Size = new System.Drawing.Size(235, 158);
            this.contextMenuSystray.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuSystray_Opening);
            // 
            // showStatusToolStripMenuItem
            // 
            this.showStatusToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showStatusToolStripMenuItem.Name = "showStatusToolStripMenuItem";
            this.showStatusToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.showStatusToolStripMenuItem.Text = "Show &Window";
            this.showStatusToolStripMenuItem.Click += new System.EventHandler(this.showStatusToolStripMenuItem_Click);
            // 
            // enableBalloonTipsToolStripMenuItem
            // 
            this.enableBalloonTipsToolStripMenuItem.CheckOnClick = true;
            this.enableBalloonTipsToolStripMenuItem.Name = "enableBalloonTipsToolStripMenuItem";
            this.enableBalloonTipsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.enableBalloonTipsToolStripMenuItem.Text = "Enable Balloon Tips";
            this.enableBalloonTipsToolStripMenuItem.CheckedChanged += new System.EventHandler(this.enableBalloonTipsToolStripMenuItem_CheckedChanged);
            // 
            // ConvertRootToolStripMenuItem
            // 
            this.ConvertRootToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pNGFileToolStripMenuItem,
            this.jPGFileToolStripMenuItem,
            this.tXTFileToolStripMenuItem,
            this.rTFFileToolStripMenuItem,
            this.imageToolStripMenuItem,
            this.textToolStripMenuItem});
            this.ConvertRootToolStripMenuItem.Name = "ConvertRootToolStripMenuItem";
            this.ConvertRootToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.ConvertRootToolStripMenuItem.Text = "Make pastable as";
            // 
            // pNGFileToolStripMenuItem
            // 
            this.pNGFileToolStripMenuItem.Name = "pNGFileToolStripMenuItem";
            this.pNGFileToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.pNGFileToolStripMenuItem.Text = "PNG file";
            this.pNGFileToolStripMenuItem.Click += new System.EventHandler(this.pNGFileToolStripMenuItem_Click);
            // 
            // jPGFileToolStripMenuItem
            // 
            this.jPGFileToolStripMenuItem.Name = "jPGFileToolStripMenuItem";
            this.jPGFileToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.jPGFileToolStripMenuItem.Text = "JPG file";
            this.jPGFileToolStripMenuItem.Click += new System.EventHandler(this.jPGFileToolStripMenuItem_Click);
            // 
            // tXTFileToolStripMenuItem
            // 
            this.tXTFileToolStripMenuItem.Name = "tXTFileToolStripMenuItem";
            this.tXTFileToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.tXTFileToolStripMenuItem.Text = "TXT file";
            this.tXTFileToolStripMenuItem.Click += new System.EventHandler(this.tXTFileToolStripMenuItem_Click);
            // 
            // rTFFileToolStripMenuItem
            // 
            this.rTFFileToolStripMenuItem.Name = "rTFFileToolStripMenuItem";
            this.rTFFileToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.rTFFileToolStripMenuItem.Text = "RTF file";
            this.rTFFileToolStripMenuItem.Click += new System.EventHandler(this.rTFFileToolStripMenuItem_Click);
            // 
            // imageToolStripMenuItem
            // 
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.imageToolStripMenuItem.Text = "Image";
            this.imageToolStripMenuItem.Click += new System.EventHandler(this.imageToolStripMenuItem_Click);
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.textToolStripMenuItem.Text = "Text";
            this.textToolStripMenuItem.Click += new System.EventHandler(this.textToolStripMenuItem_Click);
            // 
            // uploadClipboardContentsToolStripMenuItem
            // 
            this.uploadClipboardContentsToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.upload;
            this.uploadClipboardContentsToolStripMenuItem.Name = "uploadClipboardContentsToolStripMenuItem";
            this.uploadClipboardContentsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.uploadClipboardContentsToolStripMenuItem.Text = "&Upload Clipboard Contents";
            this.uploadClipboardContentsToolStripMenuItem.Click += new System.EventHandler(this.uploadClipboardContentsToolStripMenuItem_Click);
            // 
            // downloadClipboardContentsToolStripMenuItem
            // 
            this.downloadClipboardContentsToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.download;
            this.downloadClipboardContentsToolStripMenuItem.Name = "downloadClipboardContentsToolStripMenuItem";
            this.downloadClipboardContentsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.downloadClipboardContentsToolStripMenuItem.Text = "&Download Clipboard Contents";
            this.downloadClipboardContentsToolStripMenuItem.Click += new System.EventHandler(this.downloadClipboardContentsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // localPreviewPanel
            // 
            this.localPreviewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.localPreviewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.localPreviewPanel.ContextMenuStrip = this.contextMenuStripLocalPreview;
            this.localPreviewPanel.Location = new System.Drawing.Point(12, 267);
            this.localPreviewPanel.Name = "localPreviewPanel";
            this.localPreviewPanel.Size = new System.Drawing.Size(492, 230);
            this.localPreviewPanel.TabIndex = 1;
            // 
            // contextMenuStripLocalPreview
            // 
            this.contextMenuStripLocalPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updatePreviewToolStripMenuItem,
            this.uploadToWebPreviewToolStripMenuItem,
            this.clearLocalClipboardToolStripMenuItem});
            this.contextMenuStripLocalPreview.Name = "contextMenuWebPreview";
            this.contextMenuStripLocalPreview.Size = new System.Drawing.Size(196, 70);
            // 
            // updatePreviewToolStripMenuItem
            // 
            this.updatePreviewToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.refresh;
            this.updatePreviewToolStripMenuItem.Name = "updatePreviewToolStripMenuItem";
            this.updatePreviewToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.updatePreviewToolStripMenuItem.Text = "Update preview";
            this.updatePreviewToolStripMenuItem.Click += new System.EventHandler(this.updatePreviewToolStripMenuItem_Click);
            // 
            // uploadToWebPreviewToolStripMenuItem
            // 
            this.uploadToWebPreviewToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.upload;
            this.uploadToWebPreviewToolStripMenuItem.Name = "uploadToWebPreviewToolStripMenuItem";
            this.uploadToWebPreviewToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.uploadToWebPreviewToolStripMenuItem.Text = "Upload to web preview";
            this.uploadToWebPreviewToolStripMenuItem.Click += new System.EventHandler(this.uploadToWebPreviewToolStripMenuItem_Click);
            // 
            // clearLocalClipboardToolStripMenuItem
            // 
            this.clearLocalClipboardToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.delete;
            this.clearLocalClipboardToolStripMenuItem.Name = "clearLocalClipboardToolStripMenuItem";
            this.clearLocalClipboardToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.clearLocalClipboardToolStripMenuItem.Text = "Clear local Clipboard";
            this.clearLocalClipboardToolStripMenuItem.Click += new System.EventHandler(this.clearLocalClipboardToolStripMenuItem_Click);
            // 
            // contextMenuWebPreview
            // 
            this.contextMenuWebPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripMenuItem,
            this.downloadIntoLocalClipboardToolStripMenuItem});
            this.contextMenuWebPreview.Name = "contextMenuWebPreview";
            this.contextMenuWebPreview.Size = new System.Drawing.Size(234, 48);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.refresh;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.updateToolStripMenuItem.Text = "Update preview";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // downloadIntoLocalClipboardToolStripMenuItem
            // 
            this.downloadIntoLocalClipboardToolStripMenuItem.Image = global::Wexclipper.Properties.Resources.download;
            this.downloadIntoLocalClipboardToolStripMenuItem.Name = "downloadIntoLocalClipboardToolStripMenuItem";
            this.downloadIntoLocalClipboardToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.downloadIntoLocalClipboardToolStripMenuItem.Text = "Download into local clipboard";
            this.downloadIntoLocalClipboardToolStripMenuItem.Click += new System.EventHandler(this.downloadIntoLocalClipboardToolStripMenuItem_Click);
            // 
            // labelLocClipPrev
            // 
            this.labelLocClipPrev.AutoSize = true;
            this.labelLocClipPrev.Location = new System.Drawing.Point(9, 253);
            this.labelLocClipPrev.Name = "labelLocClipPrev";
            this.labelLocClipPrev.Size = new System.Drawing.Size(161, 13);
            this.labelLocClipPrev.TabIndex = 3;
            this.labelLocClipPrev.Text = "Local clipboard content preview:";
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Location = new System.Drawing.Point(12, 530);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.linkLabel.Size = new System.Drawing.Size(187, 13);
            this.linkLabel.TabIndex = 14;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "http://webclipboard.example";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.Location = new System.Drawing.Point(615, 501);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(86, 39);
            this.buttonExit.TabIndex = 12;
            this.buttonExit.Text = "E&xit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // labelClipboardName
            // 
            this.labelClipboardName.AutoSize = true;
            this.labelClipboardName.Location = new System.Drawing.Point(6, 39);
            this.labelClipboardName.Name = "labelClipboardName";
            this.labelClipboardName.Size = new System.Drawing.Size(149, 13);
            this.labelClipboardName.TabIndex = 1;
            this.labelClipboardName.Text = "Common web-clipboard name:";
            // 
            // webClipboardTextBox
            // 
            this.webClipboardTextBox.Location = new System.Drawing.Point(6, 53);
            this.webClipboardTextBox.MaxLength = 30;
            this.webClipboardTextBox.Name = "webClipboardTextBox";
            this.webClipboardTextBox.Size = new System.Drawing.Size(158, 20);
            this.webClipboardTextBox.TabIndex = 1;
            this.webClipboardTextBox.TextChanged += new System.EventHandler(this.webClipboardTextBox_TextChanged);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Image = global::Wexclipper.Properties.Resources.refresh;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(144, 501);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(241, 26);
            this.buttonRefresh.TabIndex = 13;
            this.buttonRefresh.Text = "Load/Refresh &previews";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(511, 110);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(190, 387);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.checkBoxAutostart);
            this.tabPage1.Controls.Add(this.labelAutoUploadExplanation);
            this.tabPage1.Controls.Add(this.labelPw);
            this.tabPage1.Controls.Add(this.textBoxPw);
            this.tabPage1.Controls.Add(this.checkBoxAutoUpload);
            this.tabPage1.Controls.Add(this.labelMoreDataExplanation);
            this.tabPage1.Controls.Add(this.checkBoxMoreData);
            this.tabPage1.Controls.Add(this.usernameTextBox);
            this.tabPage1.Controls.Add(this.labelUsername);
            this.tabPage1.Controls.Add(this.comboBoxLang);
            this.tabPage1.Controls.Add(this.labelSetLang);
            this.tabPage1.Controls.Add(this.labelClipboardName);
            this.tabPage1.Controls.Add(this.webClipboardTextBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(182, 361);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Basic Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutostart
            // 
            this.checkBoxAutostart.AutoSize = true;
            this.checkBoxAutostart.Location = new System.Drawing.Point(10, 339);
            this.checkBoxAutostart.Name = "checkBoxAutostart";
            this.checkBoxAutostart.Size = new System.Drawing.Size(172, 17);
            this.checkBoxAutostart.TabIndex = 57;
            this.checkBoxAutostart.Text = "Autostart when Windows starts";
            this.checkBoxAutostart.UseVisualStyleBackColor = true;
            this.checkBoxAutostart.CheckedChanged += new System.EventHandler(this.checkBoxAutostart_CheckedChanged);
            // 
            // labelAutoUploadExplanation
            // 
            this.labelAutoUploadExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAutoUploadExplanation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelAutoUploadExplanation.Location = new System.Drawing.Point(4, 131);
            this.labelAutoUploadExplanation.Name = "labelAutoUploadExplanation";
            this.labelAutoUploadExplanation.Size = new System.Drawing.Size(169, 65);
            this.labelAutoUploadExplanation.TabIndex = 54;
            this.labelAutoUploadExplanation.Text = "Explanation";
            // 
            // labelPw
            // 
            this.labelPw.AutoSize = true;
            this.labelPw.Location = new System.Drawing.Point(6, 76);
            this.labelPw.Name = "labelPw";
            this.labelPw.Size = new System.Drawing.Size(132, 13);
            this.labelPw.TabIndex = 56;
            this.labelPw.Text = "Password (recommended):";
            // 
            // textBoxPw
            // 
            this.textBoxPw.Location = new System.Drawing.Point(6, 91);
            this.textBoxPw.MaxLength = 30;
            this.textBoxPw.Name = "textBoxPw";
            this.textBoxPw.Size = new System.Drawing.Size(158, 20);
            this.textBoxPw.TabIndex = 55;
            this.toolTipPw.SetToolTip(this.textBoxPw, "If you set a password it is not possible to reach your clipboard directly via web" +
                    " link.");
            this.textBoxPw.UseSystemPasswordChar = true;
            this.textBoxPw.TextChanged += new System.EventHandler(this.textBoxPw_TextChanged);
            // 
            // checkBoxAutoUpload
            // 
            this.checkBoxAutoUpload.AutoSize = true;
            this.checkBoxAutoUpload.Checked = true;
            this.checkBoxAutoUpload.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoUpload.Location = new System.Drawing.Point(6, 117);
            this.checkBoxAutoUpload.Name = "checkBoxAutoUpload";
            this.checkBoxAutoUpload.Size = new System.Drawing.Size(108, 17);
            this.checkBoxAutoUpload.TabIndex = 53;
            this.checkBoxAutoUpload.Text = "Automatic upload";
            this.checkBoxAutoUpload.UseVisualStyleBackColor = true;
            this.checkBoxAutoUpload.CheckedChanged += new System.EventHandler(this.checkBoxAutoUpload_CheckedChanged);
            // 
            // labelMoreDataExplanation
            // 
            this.labelMoreDataExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMoreDataExplanation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelMoreDataExplanation.Location = new System.Drawing.Point(4, 215);
            this.labelMoreDataExplanation.Name = "labelMoreDataExplanation";
            this.labelMoreDataExplanation.Size = new System.Drawing.Size(169, 81);
            this.labelMoreDataExplanation.TabIndex = 52;
            this.labelMoreDataExplanation.Text = "Explanation";
            // 
            // checkBoxMoreData
            // 
            this.checkBoxMoreData.AutoSize = true;
            this.checkBoxMoreData.Checked = true;
            this.checkBoxMoreData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMoreData.Location = new System.Drawing.Point(6, 199);
            this.checkBoxMoreData.Name = "checkBoxMoreData";
            this.checkBoxMoreData.Size = new System.Drawing.Size(120, 17);
            this.checkBoxMoreData.TabIndex = 2;
            this.checkBoxMoreData.Text = "Upload special data";
            this.checkBoxMoreData.UseVisualStyleBackColor = true;
            this.checkBoxMoreData.CheckedChanged += new System.EventHandler(this.checkBoxMoreData_CheckedChanged);
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Location = new System.Drawing.Point(6, 16);
            this.usernameTextBox.MaxLength = 30;
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(158, 20);
            this.usernameTextBox.TabIndex = 0;
            this.usernameTextBox.TextChanged += new System.EventHandler(this.usernameTextBox_TextChanged);
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(6, 2);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(58, 13);
            this.labelUsername.TabIndex = 36;
            this.labelUsername.Text = "Username:";
            // 
            // comboBoxLang
            // 
            this.comboBoxLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLang.FormattingEnabled = true;
            this.comboBoxLang.Location = new System.Drawing.Point(9, 314);
            this.comboBoxLang.Name = "comboBoxLang";
            this.comboBoxLang.Size = new System.Drawing.Size(140, 21);
            this.comboBoxLang.TabIndex = 3;
            this.comboBoxLang.SelectedIndexChanged += new System.EventHandler(this.comboBoxLang_SelectedIndexChanged);
            // 
            // labelSetLang
            // 
            this.labelSetLang.AutoSize = true;
            this.labelSetLang.Location = new System.Drawing.Point(6, 300);
            this.labelSetLang.Name = "labelSetLang";
            this.labelSetLang.Size = new System.Drawing.Size(116, 13);
            this.labelSetLang.TabIndex = 32;
            this.labelSetLang.Text = "Choose your language:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labelExplanation);
            this.tabPage2.Controls.Add(this.checkBoxExplanation);
            this.tabPage2.Controls.Add(this.labelCtrlPlus3);
            this.tabPage2.Controls.Add(this.comboBoxBandyShortcutKey);
            this.tabPage2.Controls.Add(this.labelCtrlPlus2);
            this.tabPage2.Controls.Add(this.comboBoxDownloadShortcutKey);
            this.tabPage2.Controls.Add(this.labelCtrlPlus1);
            this.tabPage2.Controls.Add(this.comboBoxUploadShortcutKey);
            this.tabPage2.Controls.Add(this.checkBoxEnableBandyShortcutKey);
            this.tabPage2.Controls.Add(this.checkBoxEnableDownloadShortcutKey);
            this.tabPage2.Controls.Add(this.checkBoxEnableUploadShortcutKey);
            this.tabPage2.Controls.Add(this.buttonResetSettings);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(182, 361);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Advanced Settings";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // labelExplanation
            // 
            this.labelExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExplanation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelExplanation.Location = new System.Drawing.Point(3, 161);
            this.labelExplanation.Name = "labelExplanation";
            this.labelExplanation.Size = new System.Drawing.Size(169, 51);
            this.labelExplanation.TabIndex = 51;
            this.labelExplanation.Text = "Explanation";
            this.labelExplanation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxExplanation
            // 
            this.checkBoxExplanation.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxExplanation.Checked = true;
            this.checkBoxExplanation.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExplanation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.checkBoxExplanation.Location = new System.Drawing.Point(6, 214);
            this.checkBoxExplanation.Name = "checkBoxExplanation";
            this.checkBoxExplanation.Size = new System.Drawing.Size(169, 66);
            this.checkBoxExplanation.TabIndex = 50;
            this.checkBoxExplanation.Text = "Explanation";
            this.checkBoxExplanation.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxExplanation.ThreeState = true;
            this.checkBoxExplanation.UseVisualStyleBackColor = true;
            this.checkBoxExplanation.CheckStateChanged += new System.EventHandler(this.checkBoxExplanation_CheckStateChanged);
            // 
            // labelCtrlPlus3
            // 
            this.labelCtrlPlus3.AutoSize = true;
            this.labelCtrlPlus3.Location = new System.Drawing.Point(6, 141);
            this.labelCtrlPlus3.Name = "labelCtrlPlus3";
            this.labelCtrlPlus3.Size = new System.Drawing.Size(31, 13);
            this.labelCtrlPlus3.TabIndex = 49;
            this.labelCtrlPlus3.Text = "Ctrl +";
            // 
            // comboBoxBandyShortcutKey
            // 
            this.comboBoxBandyShortcutKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBandyShortcutKey.FormattingEnabled = true;
            this.comboBoxBandyShortcutKey.Location = new System.Drawing.Point(43, 137);
            this.comboBoxBandyShortcutKey.Name = "comboBoxBandyShortcutKey";
            this.comboBoxBandyShortcutKey.Size = new System.Drawing.Size(106, 21);
            this.comboBoxBandyShortcutKey.TabIndex = 9;
            this.comboBoxBandyShortcutKey.SelectedIndexChanged += new System.EventHandler(this.comboBoxBandyShortcutKey_SelectedIndexChanged);
            // 
            // labelCtrlPlus2
            // 
            this.labelCtrlPlus2.AutoSize = true;
            this.labelCtrlPlus2.Location = new System.Drawing.Point(6, 83);
            this.labelCtrlPlus2.Name = "labelCtrlPlus2";
            this.labelCtrlPlus2.Size = new System.Drawing.Size(31, 13);
            this.labelCtrlPlus2.TabIndex = 47;
            this.labelCtrlPlus2.Text = "Ctrl +";
            // 
            // comboBoxDownloadShortcutKey
            // 
            this.comboBoxDownloadShortcutKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDownloadShortcutKey.FormattingEnabled = true;
            this.comboBoxDownloadShortcutKey.Location = new System.Drawing.Point(43, 79);
            this.comboBoxDownloadShortcutKey.Name = "comboBoxDownloadShortcutKey";
            this.comboBoxDownloadShortcutKey.Size = new System.Drawing.Size(106, 21);
            this.comboBoxDownloadShortcutKey.TabIndex = 7;
            this.comboBoxDownloadShortcutKey.SelectedIndexChanged += new System.EventHandler(this.comboBoxDownloadShortcutKey_SelectedIndexChanged);
            // 
            // labelCtrlPlus1
            // 
            this.labelCtrlPlus1.AutoSize = true;
            this.labelCtrlPlus1.Location = new System.Drawing.Point(6, 33);
            this.labelCtrlPlus1.Name = "labelCtrlPlus1";
            this.labelCtrlPlus1.Size = new System.Drawing.Size(31, 13);
            this.labelCtrlPlus1.TabIndex = 45;
            this.labelCtrlPlus1.Text = "Ctrl +";
            // 
            // comboBoxUploadShortcutKey
            // 
            this.comboBoxUploadShortcutKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUploadShortcutKey.FormattingEnabled = true;
            this.comboBoxUploadShortcutKey.Location = new System.Drawing.Point(43, 29);
            this.comboBoxUploadShortcutKey.Name = "comboBoxUploadShortcutKey";
            this.comboBoxUploadShortcutKey.Size = new System.Drawing.Size(106, 21);
            this.comboBoxUploadShortcutKey.TabIndex = 5;
            this.comboBoxUploadShortcutKey.SelectedIndexChanged += new System.EventHandler(this.comboBoxUploadShortcutKey_SelectedIndexChanged);
            // 
            // checkBoxEnableBandyShortcutKey
            // 
            this.checkBoxEnableBandyShortcutKey.AutoSize = true;
            this.checkBoxEnableBandyShortcutKey.Location = new System.Drawing.Point(6, 114);
            this.checkBoxEnableBandyShortcutKey.Name = "checkBoxEnableBandyShortcutKey";
            this.checkBoxEnableBandyShortcutKey.Size = new System.Drawing.Size(152, 17);
            this.checkBoxEnableBandyShortcutKey.TabIndex = 8;
            this.checkBoxEnableBandyShortcutKey.Text = "Enable bandy shortcut key";
            this.checkBoxEnableBandyShortcutKey.ThreeState = true;
            this.toolTipBandy.SetToolTip(this.checkBoxEnableBandyShortcutKey, "Experimental!");
            this.checkBoxEnableBandyShortcutKey.UseVisualStyleBackColor = true;
            this.checkBoxEnableBandyShortcutKey.CheckStateChanged += new System.EventHandler(this.checkBoxEnableBandyShortcutKey_CheckStateChanged);
            // 
            // checkBoxEnableDownloadShortcutKey
            // 
            this.checkBoxEnableDownloadShortcutKey.AutoSize = true;
            this.checkBoxEnableDownloadShortcutKey.Location = new System.Drawing.Point(6, 56);
            this.checkBoxEnableDownloadShortcutKey.Name = "checkBoxEnableDownloadShortcutKey";
            this.checkBoxEnableDownloadShortcutKey.Size = new System.Drawing.Size(169, 17);
            this.checkBoxEnableDownloadShortcutKey.TabIndex = 6;
            this.checkBoxEnableDownloadShortcutKey.Text = "Enable download shortcut key";
            this.checkBoxEnableDownloadShortcutKey.ThreeState = true;
            this.checkBoxEnableDownloadShortcutKey.UseVisualStyleBackColor = true;
            this.checkBoxEnableDownloadShortcutKey.CheckStateChanged += new System.EventHandler(this.checkBoxEnableDownloadShortcutKey_CheckStateChanged);
            // 
            // checkBoxEnableUploadShortcutKey
            // 
            this.checkBoxEnableUploadShortcutKey.AutoSize = true;
            this.checkBoxEnableUploadShortcutKey.Location = new System.Drawing.Point(6, 6);
            this.checkBoxEnableUploadShortcutKey.Name = "checkBoxEnableUploadShortcutKey";
            this.checkBoxEnableUploadShortcutKey.Size = new System.Drawing.Size(155, 17);
            this.checkBoxEnableUploadShortcutKey.TabIndex = 4;
            this.checkBoxEnableUploadShortcutKey.Text = "Enable upload shortcut key";
            this.checkBoxEnableUploadShortcutKey.ThreeState = true;
            this.checkBoxEnableUploadShortcutKey.UseVisualStyleBackColor = true;
            this.checkBoxEnableUploadShortcutKey.CheckStateChanged += new System.EventHandler(this.checkBoxEnableUploadShortcutKey_CheckStateChanged);
            // 
            // buttonResetSettings
            // 
            this.buttonResetSettings.Location = new System.Drawing.Point(5, 286);
            this.buttonResetSettings.Name = "buttonResetSettings";
            this.buttonResetSettings.Size = new System.Drawing.Size(170, 25);
            this.buttonResetSettings.TabIndex = 10;
            this.buttonResetSettings.Text = "Reset all settings";
            this.buttonResetSettings.UseVisualStyleBackColor = true;
            this.buttonResetSettings.Click += new System.EventHandler(this.buttonResetSettings_Click);
            // 
            // buttonCheckForUpdates
            // 
            this.buttonCheckForUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCheckForUpdates.Location = new System.Drawing.Point(511, 501);
            this.buttonCheckForUpdates.Name = "buttonCheckForUpdates";
            this.buttonCheckForUpdates.Size = new System.Drawing.Size(98, 39);
            this.buttonCheckForUpdates.TabIndex = 11;
            this.buttonCheckForUpdates.Text = "Check for &updates...";
            this.buttonCheckForUpdates.UseVisualStyleBackColor = true;
            this.buttonCheckForUpdates.Click += new System.EventHandler(this.buttonCheckForUpdates_Click);
            // 
            // buttonUploadNow
            // 
            this.buttonUploadNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUploadNow.BackColor = System.Drawing.Color.White;
            this.buttonUploadNow.Image = global::Wexclipper.Properties.Resources.upload;
            this.buttonUploadNow.Location = new System.Drawing.Point(545, 66);
            this.buttonUploadNow.Name = "buttonUploadNow";
            this.buttonUploadNow.Size = new System.Drawing.Size(49, 38);
            this.buttonUploadNow.TabIndex = 15;
            this.buttonUploadNow.UseVisualStyleBackColor = false;
            this.buttonUploadNow.Click += new System.EventHandler(this.buttonUploadNow_Click);
            // 
            // buttonDownloadNow
            // 
            this.buttonDownloadNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownloadNow.BackColor = System.Drawing.Color.White;
            this.buttonDownloadNow.Image = global::Wexclipper.Properties.Resources.download;
            this.buttonDownloadNow.Location = new System.Drawing.Point(615, 66);
            this.buttonDownloadNow.Name = "buttonDownloadNow";
            this.buttonDownloadNow.Size = new System.Drawing.Size(49, 38);
            this.buttonDownloadNow.TabIndex = 16;
            this.buttonDownloadNow.UseVisualStyleBackColor = false;
            this.buttonDownloadNow.Click += new System.EventHandler(this.buttonDownloadNow_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::Wexclipper.Properties.Resources.logo_small;
            this.pictureBox1.Location = new System.Drawing.Point(531, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(142, 43);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 39;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // remotePreviewPanel
            // 
            this.remotePreviewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.remotePreviewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.remotePreviewPanel.ContextMenuStrip = this.contextMenuWebPreview;
            this.remotePreviewPanel.Location = new System.Drawing.Point(12, 20);
            this.remotePreviewPanel.Name = "remotePreviewPanel";
            this.remotePreviewPanel.Size = new System.Drawing.Size(492, 230);
            this.remotePreviewPanel.TabIndex = 40;
            // 
            // labelWebClipPrev
            // 
            this.labelWebClipPrev.AutoSize = true;
            this.labelWebClipPrev.Location = new System.Drawing.Point(12, 6);
            this.labelWebClipPrev.Name = "labelWebClipPrev";
            this.labelWebClipPrev.Size = new System.Drawing.Size(158, 13);
            this.labelWebClipPrev.TabIndex = 41;
            this.labelWebClipPrev.Text = "Web-clipboard content preview:";
            // 
            // labelMetadata
            // 
            this.labelMetadata.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelMetadata.AutoSize = true;
            this.labelMetadata.ForeColor = System.Drawing.Color.Gray;
            this.labelMetadata.Location = new System.Drawing.Point(204, 6);
            this.labelMetadata.MinimumSize = new System.Drawing.Size(300, 0);
            this.labelMetadata.Name = "labelMetadata";
            this.labelMetadata.Size = new System.Drawing.Size(300, 13);
            this.labelMetadata.TabIndex = 45;
            this.labelMetadata.Text = "[metadata]";
            this.labelMetadata.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelWarning
            // 
            this.labelWarning.BackColor = System.Drawing.Color.Transparent;
            this.labelWarning.Image = global::Wexclipper.Properties.Resources.warning;
            this.labelWarning.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelWarning.Location = new System.Drawing.Point(326, 248);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(174, 22);
            this.labelWarning.TabIndex = 46;
            this.labelWarning.Text = "warning";
            this.labelWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelWarning.Visible = false;
            // 
            // toolTipBandy
            // 
            this.toolTipBandy.AutomaticDelay = 200;
            this.toolTipBandy.AutoPopDelay = 5000;
            this.toolTipBandy.InitialDelay = 200;
            this.toolTipBandy.ReshowDelay = 40;
            // 
            // toolTipPw
            // 
            this.toolTipPw.AutomaticDelay = 200;
            this.toolTipPw.AutoPopDelay = 5000;
            this.toolTipPw.InitialDelay = 200;
            this.toolTipPw.ReshowDelay = 40;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(708, 547);
            this.Controls.Add(this.labelMetadata);
            this.Controls.Add(this.remotePreviewPanel);
            this.Controls.Add(this.labelWebClipPrev);
            this.Controls.Add(this.localPreviewPanel);
            this.Controls.Add(this.labelLocClipPrev);
            this.Controls.Add(this.buttonCheckForUpdates);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonDownloadNow);
            this.Controls.Add(this.buttonUploadNow);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.labelWarning);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1045, 585);
            this.MinimumSize = new System.Drawing.Size(445, 585);
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WExClipper";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.contextMenuSystray.ResumeLayout(false);
            this.contextMenuStripLocalPreview.ResumeLayout(false);
            this.contextMenuWebPreview.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public void ReadUIStateAndApplyAndSaveSettings()
        {
            if(ApplyingSettings)
            {
                return;
            }
            if(!FormLoaded)
            {
                return;
            }
            if (settingsLoading)
            {
                return;
            }

            if(this.checkBoxAutostart.Checked)
            {
                RegistryEditor.ActivateAutorun();
            }
            else
            {
                RegistryEditor.DeactivateAutorun();
            }

            if(comboBoxLang.SelectedItem != null)
            {
                Settings.Instance.Language = (comboBoxLang.SelectedItem as ComboBoxItem<UILanguage>).Tag;
            }
            Settings.Instance.WebClipboardName = webClipboardTextBox.Text.Trim();
            Settings.Instance.Username = usernameTextBox.Text.Trim();
            Settings.Instance.Pw = textBoxPw.Text;
            Settings.Instance.ShowBalloonsIfMinimized = enableBalloonTipsToolStripMenuItem.Checked;
            switch (this.checkBoxEnableUploadShortcutKey.CheckState)
            {
                case CheckState.Checked : 
                    Settings.Instance.UploadShortcutKeyEnabled = true;
                    Settings.Instance.AbsorbUploadShortcutKey = false;
                    break;
                case CheckState.Indeterminate : 
                    Settings.Instance.UploadShortcutKeyEnabled = true;
                    Settings.Instance.AbsorbUploadShortcutKey = true;
                    break;
                case CheckState.Unchecked : 
                    Settings.Instance.UploadShortcutKeyEnabled = false;
                    Settings.Instance.AbsorbUploadShortcutKey = false;
                    break;
            }
            switch (this.checkBoxEnableDownloadShortcutKey.CheckState)
            {
                case CheckState.Checked : 
                    Settings.Instance.DownloadShortcutKeyEnabled = true;
                    Settings.Instance.AbsorbDownloadShortcutKey = false;
                    break;
                case CheckState.Indeterminate : 
                    Settings.Instance.DownloadShortcutKeyEnabled = true;
                    Settings.Instance.AbsorbDownloadShortcutKey = true;
                    break;
                case CheckState.Unchecked : 
                    Settings.Instance.DownloadShortcutKeyEnabled = false;
                    Settings.Instance.AbsorbDownloadShortcutKey = false;
                    break;
            }
            switch (this.checkBoxEnableBandyShortcutKey.CheckState)
            {
                case CheckState.Checked : 
                    Settings.Instance.BandyShortcutKeyEnabled = true;
                    Settings.Instance.AbsorbBandyShortcutKey = false;
                    break;
                case CheckState.Indeterminate : 
                    Settings.Instance.BandyShortcutKeyEnabled = true;
                    Settings.Instance.AbsorbBandyShortcutKey = true;
                    break;
                case CheckState.Unchecked : 
                    Settings.Instance.BandyShortcutKeyEnabled = false;
                    Settings.Instance.AbsorbBandyShortcutKey = false;
                    break;
            }
            Settings.Instance.UploadKey = (this.comboBoxUploadShortcutKey.SelectedItem as ComboBoxItem<Keys>).Tag;
            Settings.Instance.DownloadKey = (this.comboBoxDownloadShortcutKey.SelectedItem as ComboBoxItem<Keys>).Tag;
            Settings.Instance.BandyKey = (this.comboBoxBandyShortcutKey.SelectedItem as ComboBoxItem<Keys>).Tag;
            Settings.Instance.MoreDataEnabled = checkBoxMoreData.Checked;
            Settings.Instance.AutoUploadEnabled = checkBoxAutoUpload.Checked;
      
            Settings.Instance.Save();

            ApplySettings();
        }

        public void LoadAndApplySettings()
        {
            settingsLoading = true;
            Settings.Load();
            ApplySettings();
            settingsLoading = false;
        }

        private bool ApplyingSettings;
        private void ApplySettings()
        {
            ApplyingSettings = true;
            textBoxPw.Text = Settings.Instance.Pw;
            webClipboardTextBox.Text = Settings.Instance.WebClipboardName;
            this.usernameTextBox.Text = Settings.Instance.Username;
            this.enableBalloonTipsToolStripMenuItem.Checked = Settings.Instance.ShowBalloonsIfMinimized;
            checkBoxMoreData.Checked = Settings.Instance.MoreDataEnabled;
            checkBoxAutoUpload.Checked = Settings.Instance.AutoUploadEnabled;

            foreach (ComboBoxItem<UILanguage> item in comboBoxLang.Items)
            {
                if (item.Tag == Settings.Instance.Language)
                {
                    comboBoxLang.SelectedItem = item;
                }            
            }

            foreach (ComboBoxItem<Keys> item in this.comboBoxDownloadShortcutKey.Items)
            {
                if (item.Tag == Settings.Instance.DownloadKey)
                {
                    this.comboBoxDownloadShortcutKey.SelectedItem = item;
                }
            }
            Keys downKey = (this.comboBoxDownloadShortcutKey.SelectedItem as ComboBoxItem<Keys>).Tag;
            if (Settings.Instance.DownloadShortcutKeyEnabled && Settings.Instance.AbsorbDownloadShortcutKey)
            {
                this.checkBoxEnableDownloadShortcutKey.CheckState = CheckState.Indeterminate;
            }
            else if (Settings.Instance.DownloadShortcutKeyEnabled && !Settings.Instance.AbsorbDownloadShortcutKey)
            {
                this.checkBoxEnableDownloadShortcutKey.CheckState = CheckState.Checked;
            }
            else
            {
                this.checkBoxEnableDownloadShortcutKey.CheckState = CheckState.Unchecked;
                downKey = Keys.None;
            }

            foreach (ComboBoxItem<Keys> item in this.comboBoxUploadShortcutKey.Items)
            {
                if (item.Tag == Settings.Instance.UploadKey)
                {
                    this.comboBoxUploadShortcutKey.SelectedItem = item;
                }
            }
            Keys upKey = (this.comboBoxUploadShortcutKey.SelectedItem as ComboBoxItem<Keys>).Tag;
            if (Settings.Instance.UploadShortcutKeyEnabled && Settings.Instance.AbsorbUploadShortcutKey)
            {
                this.checkBoxEnableUploadShortcutKey.CheckState = CheckState.Indeterminate;
            }
            else if (Settings.Instance.UploadShortcutKeyEnabled && !Settings.Instance.AbsorbUploadShortcutKey)
            {
                this.checkBoxEnableUploadShortcutKey.CheckState = CheckState.Checked;
            }
            else
            {
                this.checkBoxEnableUploadShortcutKey.CheckState = CheckState.Unchecked;
                upKey = Keys.None;
            }

            foreach (ComboBoxItem<Keys> item in this.comboBoxBandyShortcutKey.Items)
            {
                if (item.Tag == Settings.Instance.BandyKey)
                {
                    this.comboBoxBandyShortcutKey.SelectedItem = item;
                }
            }

            Keys bandyKey = (this.comboBoxBandyShortcutKey.SelectedItem as ComboBoxItem<Keys>).Tag;
            if (Settings.Instance.BandyShortcutKeyEnabled && Settings.Instance.AbsorbBandyShortcutKey)
            {
                this.checkBoxEnableBandyShortcutKey.CheckState = CheckState.Indeterminate;
            }
            else if (Settings.Instance.BandyShortcutKeyEnabled && !Settings.Instance.AbsorbBandyShortcutKey)
            {
                this.checkBoxEnableBandyShortcutKey.CheckState = CheckState.Checked;
            }
            else
            {
                this.checkBoxEnableBandyShortcutKey.CheckState = CheckState.Unchecked;
                bandyKey = Keys.None;
            }

            Program.EnableShortcutKeys(this, downKey, upKey, bandyKey);

            this.ChangeUILang(Settings.Instance.Language);

            this.checkBoxAutostart.Checked = RegistryEditor.IsAutorunActivated();
            ApplyingSettings = false;
        }

        private void ChangeUILang(UILanguage lang)
        {
            LocalizedStrings.SetCurrentLanguage(lang);
           
            this.labelWebClipPrev.Text = LocalizedStrings.Get("labelWebClipPrev");       
            this.labelLocClipPrev.Text = LocalizedStrings.Get("labelLocClipPrev");       
            this.buttonRefresh.Text = LocalizedStrings.Get("buttonRefresh");
            this.tabPage1.Text = LocalizedStrings.Get("tabPage1");
            this.tabPage2.Text = LocalizedStrings.Get("tabPage2");
            this.labelClipboardName.Text = LocalizedStrings.Get("labelClipboardName");
            this.labelSetLang.Text = LocalizedStrings.Get("labelSetLang");
            this.checkBoxMoreData.Text = LocalizedStrings.Get("checkBoxMoreData");
            this.labelMoreDataExplanation.Text = LocalizedStrings.Get("labelMoreDataExplanation");
            this.checkBoxAutoUpload.Text = LocalizedStrings.Get("checkBoxAutoUpload");
            this.labelAutoUploadExplanation.Text = LocalizedStrings.Get("labelAutoUploadExplanation");
            this.buttonCheckForUpdates.Text = LocalizedStrings.Get("buttonCheckForUpdates");
            this.buttonExit.Text = LocalizedStrings.Get("buttonExit");
            this.Text = LocalizedStrings.Get("MainFormTitle");
            this.showStatusToolStripMenuItem.Text = LocalizedStrings.Get("showStatusToolStripMenuItem");
            this.enableBalloonTipsToolStripMenuItem.Text = LocalizedStrings.Get("enableBalloonTipsToolStripMenuItem");
            this.uploadClipboardContentsToolStripMenuItem.Text = LocalizedStrings.Get("uploadClipboardContentsToolStripMenuItem");
            this.downloadClipboardContentsToolStripMenuItem.Text = LocalizedStrings.Get("downloadClipboardContentsToolStripMenuItem");
            this.exitToolStripMenuItem.Text = LocalizedStrings.Get("exitToolStripMenuItem");
            this.updatePreviewToolStripMenuItem.Text = LocalizedStrings.Get("updatePreviewToolStripMenuItem");
            this.downloadIntoLocalClipboardToolStripMenuItem.Text = LocalizedStrings.Get("downloadIntoLocalClipboardToolStripMenuItem");
            this.updateToolStripMenuItem.Text = LocalizedStrings.Get("updateToolStripMenuItem");
            this.uploadToWebPreviewToolStripMenuItem.Text = LocalizedStrings.Get("uploadToWebPreviewToolStripMenuItem");
            this.clearLocalClipboardToolStripMenuItem.Text = LocalizedStrings.Get("clearLocalClipboardToolStripMenuItem");
            this.checkBoxEnableDownloadShortcutKey.Text = LocalizedStrings.Get("checkBoxEnableDownloadShortcutKey");
            this.checkBoxEnableUploadShortcutKey.Text = LocalizedStrings.Get("checkBoxEnableUploadShortcutKey");
            this.checkBoxEnableBandyShortcutKey.Text = LocalizedStrings.Get("checkBoxEnableBandyShortcutKey");
            this.labelCtrlPlus1.Text = labelCtrlPlus2.Text = labelCtrlPlus3.Text = LocalizedStrings.Get("labelCtrlPlus");
            this.labelUsername.Text = LocalizedStrings.Get("labelUsername");
            this.buttonResetSettings.Text = LocalizedStrings.Get("buttonResetSettings");
            labelExplanation.Text = LocalizedStrings.Get("labelExplanation");
            SetExplanationText();
            this.ConvertRootToolStripMenuItem.Text = LocalizedStrings.Get("makePastableAs");
            this.pNGFileToolStripMenuItem.Text = LocalizedStrings.Get("PNGFile");
            this.jPGFileToolStripMenuItem.Text = LocalizedStrings.Get("JPGFile");
            this.tXTFileToolStripMenuItem.Text = LocalizedStrings.Get("TXTFile");
            this.rTFFileToolStripMenuItem.Text = LocalizedStrings.Get("RTFFile");
            this.imageToolStripMenuItem.Text = LocalizedStrings.Get("Image");
            this.textToolStripMenuItem.Text = LocalizedStrings.Get("Text");
            this.labelPw.Text = LocalizedStrings.Get("labelPw");
            this.checkBoxAutostart.Text = LocalizedStrings.Get("checkBoxAutostart");
            this.toolTipBandy.SetToolTip(this.checkBoxEnableBandyShortcutKey, LocalizedStrings.Get("toolTipBandy-checkBoxEnableBandyShortcutKey"));
            this.toolTipPw.SetToolTip(this.textBoxPw, LocalizedStrings.Get("toolTipPw-textBoxPw"));
        }

        private void SetExplanationText()
        {
            switch (checkBoxExplanation.CheckState)
            {
                case CheckState.Checked:
                    checkBoxExplanation.Text = LocalizedStrings.Get("checkBoxExplanation_Checked");
                    break;
                case CheckState.Indeterminate:
                    checkBoxExplanation.Text = LocalizedStrings.Get("checkBoxExplanation_Indeterminate");
                    break;
                case CheckState.Unchecked:
                    checkBoxExplanation.Text = LocalizedStrings.Get("checkBoxExplanation_Unchecked");
                    break;
            }         
        }
    }
}
