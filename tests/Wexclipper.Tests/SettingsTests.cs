using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Wexclipper.Tests
{
    [Collection("Program")]
    public class SettingsTests
    {
        private readonly ProgramFixture fx;

        public SettingsTests(ProgramFixture fixture)
        {
            fx = fixture;
        }

        private static string SettingsFile
        {
            // The program keeps its settings in this file under the user's application data
            // folder.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "wexclipper", "settings.set"); }
        }

        private static string Sha1(string text)
        {
            // This is the lowercase hex SHA-1 of the UTF-8 bytes, the same form as Security.Sha1.
            return string.Concat(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        [Fact]
        public void NamesAreCheckedAsTypedAndKeptWithThePasswordEncrypted()
        {
            fx.UseWebClipboard("kept_name", "pässwörd");
            // A name with spaces turns the box LightSalmon, and the stored name stays at the last
            // valid one.
            fx.Ui(() => fx.Get<TextBox>("webClipboardTextBox").Text = "no spaces allowed");
            Assert.Equal(Color.LightSalmon, fx.Ui(() => fx.Get<TextBox>("webClipboardTextBox").BackColor));
            Assert.Equal("kept_name", Settings.Instance.WebClipboardName);
            fx.Ui(() => fx.Get<TextBox>("webClipboardTextBox").Text = "kept_name");
            Assert.Equal(Color.White, fx.Ui(() => fx.Get<TextBox>("webClipboardTextBox").BackColor));
            // Two characters are too few for a username.
            fx.Ui(() => fx.Get<TextBox>("usernameTextBox").Text = "ab");
            Assert.Equal(Color.LightSalmon, fx.Ui(() => fx.Get<TextBox>("usernameTextBox").BackColor));
            fx.Ui(() => fx.Get<TextBox>("usernameTextBox").Text = "kept_user");
            Assert.Equal(Color.White, fx.Ui(() => fx.Get<TextBox>("usernameTextBox").BackColor));

            // The password is not written in clear text, yet Load gives it back decrypted.
            Assert.DoesNotContain("pässwörd", File.ReadAllText(SettingsFile));
            Settings.Load();
            Assert.Equal("kept_name", Settings.Instance.WebClipboardName);
            Assert.Equal("kept_user", Settings.Instance.Username);
            Assert.Equal("pässwörd", Settings.Instance.Pw);
        }

        [Fact]
        public void ResetAllSettingsGivesANewRandomName()
        {
            fx.UseWebClipboard("before_reset", "pw");
            fx.Ui(() =>
            {
                // The reset button is clicked on the second tab page, and the first page is
                // selected again afterwards for the later tests.
                fx.Get<TabControl>("tabControl1").SelectedIndex = 1;
                fx.Get<Button>("buttonResetSettings").PerformClick();
                fx.Get<TabControl>("tabControl1").SelectedIndex = 0;
            });

            // The new name is either prefix followed by digits, so this holds in both UI
            // languages.
            Assert.Matches("^web(clipboard|zwischenablage)_\\d+$", Settings.Instance.WebClipboardName);
            Assert.Equal("", Settings.Instance.Pw);
            Assert.Equal(Settings.Instance.WebClipboardName, fx.Ui(() => fx.Get<TextBox>("webClipboardTextBox").Text));
        }

        [Fact]
        public void SwitchingTheLanguageRelabelsTheUI()
        {
            ComboBox comboBoxLang = fx.Get<ComboBox>("comboBoxLang");
            // Index 1 is German. The finally block goes back to index 0, because later tests
            // compare English texts.
            fx.Ui(() => comboBoxLang.SelectedIndex = 1);
            try
            {
                Assert.Equal(UILanguage.German, Settings.Instance.Language);
                Assert.Equal("&Beenden", fx.Ui(() => fx.Get<Button>("buttonExit").Text));
                Assert.Equal("Grundeinstellungen", fx.Ui(() => fx.Get<TabPage>("tabPage1").Text));
                Assert.Equal("&Beenden", fx.Ui(() => fx.Get<ToolStripMenuItem>("exitToolStripMenuItem").Text));
                Assert.StartsWith("Jeder", fx.Ui(() => fx.Get<ToolTip>("toolTipPw").GetToolTip(fx.Get<TextBox>("textBoxPw"))));
            }
            finally
            {
                fx.Ui(() => comboBoxLang.SelectedIndex = 0);
            }
            Assert.Equal("E&xit", fx.Ui(() => fx.Get<Button>("buttonExit").Text));
        }

        [Fact]
        public void EveryKeyTheSourcesReadHasBothLanguages()
        {
            string[] keys = Directory.GetFiles(Path.Combine(ProgramFixture.RepoRoot(), "src", "Wexclipper"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "LocalizedStrings\\.Get\\(\"([^\"]+)\"\\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToArray();

            // This is the number of distinct literal keys in the sources. A new
            // LocalizedStrings.Get key changes it and needs both languages. A key built at run
            // time is not found by the pattern.
            Assert.Equal(77, keys.Length);
            // English comes last, so the loop leaves the current language as the other tests
            // expect it.
            foreach (UILanguage language in new[] { UILanguage.German, UILanguage.English })
            {
                LocalizedStrings.SetCurrentLanguage(language);
                Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(LocalizedStrings.Get(key)), key));
            }
        }

        [Fact]
        public void TheAutostartCheckboxWritesAndRemovesTheRunValue()
        {
            const string run = @"Software\Microsoft\Windows\CurrentVersion\Run";
            fx.Ui(() => fx.Get<CheckBox>("checkBoxAutostart").Checked = true);
            // The value is named "wexclipper" under the current user's Run key.
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(run).GetValue("wexclipper"));

            fx.Ui(() => fx.Get<CheckBox>("checkBoxAutostart").Checked = false);
            Assert.Null(Registry.CurrentUser.OpenSubKey(run).GetValue("wexclipper"));
        }

        [Fact]
        public void TheLinkShowsTheNameAndThePasswordsToken()
        {
            fx.UseWebClipboard("link_name", "secret");
            // The token is the SHA-1 of the password's SHA-1 with the fixed suffix appended.
            Assert.Equal("http://webclipboard.example/en/link_name-" + Sha1(Sha1("secret") + "dk8"), fx.Ui(() => fx.Get<LinkLabel>("linkLabel").Text));

            fx.UseWebClipboard("link_name");
            LinkLabel link = fx.Get<LinkLabel>("linkLabel");
            // With no password the link carries no token, and LinkData holds the address itself.
            Assert.Equal("http://webclipboard.example/en/link_name", fx.Ui(() => link.Links[0].LinkData));
        }
    }
}
