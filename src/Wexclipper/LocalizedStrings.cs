using RenvoTro.Data;

namespace Wexclipper
{
    /// <summary>
    /// The texts of the UI in every language: one row a key, one column a language.
    /// </summary>
    static class LocalizedStrings
    {
        /// <summary>
        /// Process-wide; English until SetCurrentLanguage is called.
        /// </summary>
        private static UILanguage currentLanguage = UILanguage.English;

        /// <summary>
        /// Built once, when the class is first used.
        /// </summary>
        private static readonly Table<string, UILanguage, string> Texts = CreateTexts();

        public static void SetCurrentLanguage(UILanguage language)
        {
            currentLanguage = language;
        }

        public static string Get(string key)
        {
            return Texts.GetValue(key, currentLanguage);
        }

        public static string GetLangAbbrev(UILanguage language)
        {
            // Every language but German maps to "en".
            return language == UILanguage.German ? "de" : "en";
        }

        private static Table<string, UILanguage, string> CreateTexts()
        {
            Table<string, UILanguage, string> t = new Table<string, UILanguage, string>();
            // Each AddRow gives its texts in this column order, English then German. A new
            // language needs a text in every row.
            t.AddColumns(UILanguage.English, UILanguage.German);

            // main window
            t.AddRow("MainFormTitle", "WExClipper", "WExClipper");
            // Keys mostly equal the control's Name, which is how ChangeUILang looks them up.
            t.AddRow("MessageBoxTitle", "Web Clipboard Exchanger", "Web Clipboard Exchanger");
            t.AddRow("labelWebClipPrev", "Web-clipboard content preview:", "Vorschau der Web-Zwischenablage:");
            t.AddRow("labelLocClipPrev", "Local clipboard content preview:", "Vorschau der lokalen Zwischenablage:");
            // '&' marks the access key. Each language picks its own letter, e.g. P in English, V
            // in German.
            t.AddRow("buttonRefresh", "Load/Refresh &previews", "&Vorschauen laden/aktualisieren");
            t.AddRow("buttonCheckForUpdates", "Check for &updates...", "Nach &Updates suchen...");
            t.AddRow("buttonExit", "E&xit", "&Beenden");
            t.AddRow("tabPage1", "Basic Settings", "Grundeinstellungen");
            t.AddRow("tabPage2", "Advanced Settings", "Erweitert");
            t.AddRow("labelClipboardName", "Common web-clipboard name:", "Name der Web-Zwischenablage:");
            t.AddRow("labelUsername", "Username:", "Benutzername:");
            t.AddRow("labelPw", "Password (recommended):", "Passwort (empfohlen):");
            t.AddRow("labelSetLang", "Choose your language:", "Sprache wählen:");
            t.AddRow("checkBoxAutostart", "Autostart when Windows starts", "Mit Windows starten");
            t.AddRow("checkBoxMoreData", "Upload special data", "Spezielle Daten hochladen");
            // The formats named here are the ones ClipboardDataPackage holds as fields. Everything
            // else goes in as special data.
            t.AddRow("labelMoreDataExplanation", "Also uploads and downloads the other formats of the clipboard, beyond text, rich text, HTML, images and files.",
                "Lädt auch die anderen Formate der Zwischenablage hoch und herunter, über Text, Rich Text, HTML, Bilder und Dateien hinaus.");
            t.AddRow("checkBoxAutoUpload", "Automatic upload", "Automatisch hochladen");
            t.AddRow("labelAutoUploadExplanation", "Uploads the clipboard to the web clipboard whenever its content changes.",
                "Lädt die Zwischenablage in die Web-Zwischenablage hoch, sobald sich ihr Inhalt ändert.");
            t.AddRow("buttonResetSettings", "Reset all settings", "Alle Einstellungen zurücksetzen");
            t.AddRow("checkBoxEnableUploadShortcutKey", "Enable upload shortcut key", "Tastenkürzel zum Hochladen");
            t.AddRow("checkBoxEnableDownloadShortcutKey", "Enable download shortcut key", "Tastenkürzel zum Herunterladen");
            t.AddRow("checkBoxEnableBandyShortcutKey", "Enable bandy shortcut key", "Bandy-Tastenkürzel");
            t.AddRow("labelCtrlPlus", "Ctrl +", "Strg +");
            t.AddRow("labelExplanation", "The states of the checkboxes:", "Die Zustände der Kontrollkästchen:");
            // The three check states map to the settings: Checked means enabled and passed on,
            // Indeterminate means enabled and absorbed, Unchecked means off. GlobalKeyEventHandler
            // sets e.Handled from the absorb flag.
            t.AddRow("checkBoxExplanation_Checked", "The key works and also reaches the active program.",
                "Die Taste wirkt und erreicht auch das aktive Programm.");
            t.AddRow("checkBoxExplanation_Indeterminate", "The key works and is swallowed: the active program does not get it.",
                "Die Taste wirkt und wird abgefangen: das aktive Programm erhält sie nicht.");
            t.AddRow("checkBoxExplanation_Unchecked", "The key is off.", "Die Taste ist aus.");
            // Tooltip keys are "tooltip field-control name". The release behaviour described is
            // GlobalKeyReleased.
            t.AddRow("toolTipBandy-checkBoxEnableBandyShortcutKey",
                "When the bandy key is released, the clipboard is uploaded. With Ctrl+C as the bandy key, you copy and upload in one stroke.",
                "Beim Loslassen der Bandy-Taste wird die Zwischenablage hochgeladen. Mit Strg+C als Bandy-Taste kopieren und hochladen Sie in einem Zug.");
            t.AddRow("toolTipPw-textBoxPw", "Anybody who knows the name of your web clipboard can read it. A password keeps it to you.",
                "Jeder, der den Namen Ihrer Web-Zwischenablage kennt, kann sie lesen. Ein Passwort schützt sie.");
            t.AddRow("UsernameInfo_Casing", "Upper and lower case are different names.", "Groß- und Kleinschreibung ergeben verschiedene Namen.");
            // The upper bound matches MaxLength 30 on the name text boxes.
            t.AddRow("UsernameInfo_Letters", "Use 3 to 30 characters: letters a-z, A-Z, digits, - and _.",
                "Verwenden Sie 3 bis 30 Zeichen: Buchstaben a-z, A-Z, Ziffern, - und _.");

            // menus
            t.AddRow("showStatusToolStripMenuItem", "Show &Window", "&Fenster anzeigen");
            t.AddRow("enableBalloonTipsToolStripMenuItem", "Enable Balloon Tips", "Sprechblasen anzeigen");
            t.AddRow("uploadClipboardContentsToolStripMenuItem", "&Upload Clipboard Contents", "Zwischenablage &hochladen");
            t.AddRow("downloadClipboardContentsToolStripMenuItem", "&Download Clipboard Contents", "Zwischenablage he&runterladen");
            t.AddRow("exitToolStripMenuItem", "&Exit", "&Beenden");
            t.AddRow("updatePreviewToolStripMenuItem", "Update preview", "Vorschau aktualisieren");
            // Same text as updatePreviewToolStripMenuItem. That one sits in the local preview
            // menu, this one in the web preview menu.
            t.AddRow("updateToolStripMenuItem", "Update preview", "Vorschau aktualisieren");
            t.AddRow("uploadToWebPreviewToolStripMenuItem", "Upload to web preview", "In die Web-Zwischenablage hochladen");
            t.AddRow("downloadIntoLocalClipboardToolStripMenuItem", "Download into local clipboard", "In die lokale Zwischenablage herunterladen");
            t.AddRow("clearLocalClipboardToolStripMenuItem", "Clear local Clipboard", "Lokale Zwischenablage leeren");
            t.AddRow("makePastableAs", "Make pastable as", "Einfügbar machen als");
            t.AddRow("PNGFile", "PNG file", "PNG-Datei");
            t.AddRow("JPGFile", "JPG file", "JPG-Datei");
            t.AddRow("TXTFile", "TXT file", "TXT-Datei");
            t.AddRow("RTFFile", "RTF file", "RTF-Datei");
            t.AddRow("Image", "Image", "Bild");
            t.AddRow("Text", "Text", "Text");
            t.AddRow("pastableFilename", "clipboard", "zwischenablage");

            // previews
            t.AddRow("PreviewEmpty", "The clipboard is empty.", "Die Zwischenablage ist leer.");
            t.AddRow("PreviewEmpty_MoreDataDisabledComment", "(Special data is not shown: \"Upload special data\" is off.)",
                "(Spezielle Daten werden nicht angezeigt: \"Spezielle Daten hochladen\" ist aus.)");
            t.AddRow("PreviewErrorLocal", "The local clipboard could not be read.", "Die lokale Zwischenablage konnte nicht gelesen werden.");
            t.AddRow("PreviewErrorRemote", "The web clipboard could not be loaded.", "Die Web-Zwischenablage konnte nicht geladen werden.");
            t.AddRow("PreviewWarningTooLarge", "Too large to upload", "Zu groß zum Hochladen");
            t.AddRow("UnknownDataPreview", "The clipboard holds data that can't be previewed.", "Die Zwischenablage enthält Daten ohne Vorschau.");
            t.AddRow("Files/Folders", "Files/Folders", "Dateien/Ordner");
            t.AddRow("files", "files", "Dateien");
            t.AddRow("In", "In", "In");
            t.AddRow("by", "by", "von");

            // balloon tips
            t.AddRow("Msg_AppStillRunning", "WExClipper is still running. Click the tray icon to open it.",
                "WExClipper läuft weiter. Klicken Sie auf das Symbol im Infobereich, um es zu öffnen.");
            t.AddRow("Msg_NoData", "The web clipboard holds no data.", "Die Web-Zwischenablage enthält keine Daten.");
            t.AddRow("Msg_ConnectionError", "The web clipboard service could not be reached.", "Der Dienst der Web-Zwischenablage ist nicht erreichbar.");
            t.AddRow("Msg_ErrorDownloading", "An error occurred while downloading.", "Beim Herunterladen ist ein Fehler aufgetreten.");
            t.AddRow("Msg_GetPostUnknownError", "An error occurred while uploading.", "Beim Hochladen ist ein Fehler aufgetreten.");
            t.AddRow("Msg_ClientTooMuchData", "The clipboard holds too much data to upload.", "Die Zwischenablage enthält zu viele Daten zum Hochladen.");
            // Two cases: the service kept part of the data, or none of it.
            t.AddRow("Msg_ServerTooMuchData", "The service did not keep all of the data: some of it was too large.",
                "Der Dienst hat nicht alle Daten behalten: ein Teil war zu groß.");
            t.AddRow("Msg_ServerTooMuchData_NoData", "The service kept nothing: the data was too large.",
                "Der Dienst hat nichts behalten: die Daten waren zu groß.");
            t.AddRow("Msg_InvalidFileDropList", "Some of the files in the clipboard no longer exist.",
                "Einige Dateien in der Zwischenablage gibt es nicht mehr.");
            // Ends with a space because the file name is appended after it. The version and date
            // texts below end with a space for the same reason.
            t.AddRow("Msg_FileNotAccessible", "This file can't be read: ", "Diese Datei kann nicht gelesen werden: ");
            t.AddRow("Msg_SpecClipbNameFirst", "Please enter a valid web clipboard name and username first.",
                "Bitte geben Sie zuerst einen gültigen Namen der Web-Zwischenablage und Benutzernamen ein.");

            // update check
            t.AddRow("UpdateHaveLatestVersion", "You have the latest version.", "Sie haben die neueste Version.");
            t.AddRow("UpdateAvailable", "An update is available.", "Ein Update ist verfügbar.");
            t.AddRow("UpdateAvailableVersionOnServer", "Version on the server: ", "Version auf dem Server: ");
            t.AddRow("UpdateAvailableYourVersion", "Your version: ", "Ihre Version: ");
            t.AddRow("UpdateAvailableDate", "Released: ", "Veröffentlicht: ");
            t.AddRow("UpdateOpenWebsiteQuestion", "Open the product page now?", "Die Produktseite jetzt öffnen?");
            t.AddRow("UpdateError", "The update check failed.", "Die Suche nach Updates ist fehlgeschlagen.");
            return t;
        }
    }
}
