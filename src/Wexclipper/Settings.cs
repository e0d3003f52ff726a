using System;


using System.IO;

using System.Text.RegularExpressions;

using System.Windows.Forms;

using System.Globalization;

using System.Runtime.Serialization;

namespace Wexclipper
{
    /// <summary>
    /// Saved with DataContractSerializer; for a Serializable type it writes all fields, private
    /// ones too. Pw is a property, so only the encrypted encpw reaches the file.
    /// </summary>
    [Serializable]
    class Settings
    {
        #region Standard Singleton
        /// <summary>
        /// A Singleton, but the get-access must happen through Settings.Instance after a successfull Settings.load()
        /// e.g.: string username = Settings.Instance.WebClipboardName;
        /// </summary>
        internal static Settings Instance;
        #endregion
        #region Loading and Saving
        /// <summary>
        /// Defaults for a fresh start. The clipboard name gets a number from 5 to 9999998;
        /// "webzwischenablage_" (18 chars) plus 7 digits is 25, within the 30 allowed.
        /// </summary>
        private Settings()
        {
            Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? UILanguage.German : UILanguage.English;
            Pw = "";
            if (Language == UILanguage.German)
                WebClipboardName = "webzwischenablage_";
            else
                WebClipboardName = "webclipboard_";
            WebClipboardName += new Random().Next(5, 9999999); // a default webClipboardName. can be altered in options.
            //create unique webusername
            string usr = Environment.UserName + "_" + Environment.MachineName;
            this.Username = "";
            //only use the chars a-z  A-Z 0-9 _ -
            foreach (char chr in usr)
            {
                // Keeps only the characters IsValidUsername accepts. Example: "a.b" and "X-1" give
                // "a.b_X-1", filtered to "ab_X-1".
                if ((chr >= 'a' && chr <= 'z')
                 || (chr >= 'A' && chr <= 'Z')
                 || (chr >= '0' && chr <= '9')
                 || chr == '-' || chr == '_')
                    Username += chr;
            }
            if (Username.Length > 30)
                Username = Username.Substring(0, 30); // only use the first 30 chars
            // Random.Next(100, 999) gives 100 to 998, so even an empty name reaches exactly 3
            // chars.
            if (Username.Length < 3)
                Username += new Random().Next(100, 999); // add a unique srting at the end, to extend rand string to min. 3 length.
        }
        /// <summary>
        /// Gets the Path of the settings file. Creates the settings folder if it does not exist.
        /// </summary>
        private static string GetSettingsFilePath()
        {
            
            // Falls back to the executable's folder when the AppData path is empty.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!string.IsNullOrEmpty(folder))
                folder = Path.Combine(folder, "wexclipper"); // add an application folder
            else
                folder = Application.StartupPath;
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return Path.Combine(folder, "settings.set");
        }

        internal void Save()
        {
            try
            {
                // FileMode.Create truncates an existing file. Failures are logged, not thrown.
                using (FileStream fstream = new FileStream(GetSettingsFilePath(), FileMode.Create))
                {
                    DataContractSerializer fm = new DataContractSerializer(typeof(Settings));
                    fm.WriteObject(fstream, this);
                }
            }
            catch (Exception e)
            {
                Logger.Log("Exception while saving the settings.", e);
            }
        }
        /// <summary>
        /// loads settings from file, if that is not possible a new instance of this class is initialized
        /// </summary>
        internal static void Load()
        {
            try
            {
                // Any error while reading leads to the defaults below; the next Save overwrites
                // the unreadable file.
                if (File.Exists(GetSettingsFilePath()))
                {
                  Settings s;
                  using (FileStream fstream = new FileStream(GetSettingsFilePath(), FileMode.Open))
                  {
                      DataContractSerializer fm = new DataContractSerializer(typeof(Settings));
                      s = (Settings)fm.ReadObject(fstream);
                  }
                  Instance = s;
                  //older versions didn't ever have the shortcutkeys written down, so it can be necessary to really overwrite them here. Also usefull if user has bugged his hotkeys.
                  if (Instance.BandyKey == Keys.None)
                      Instance.BandyKey = Keys.B;
                  if (Instance.DownloadKey == Keys.None)
                      Instance.DownloadKey = Keys.D;
                  if (Instance.UploadKey == Keys.None)
                      Instance.UploadKey = Keys.U;
                  return;
                }
            }
            catch (Exception e)
            {
            }
            // Reached when no file exists or reading failed.
            Instance = new Settings();
        }
        /// <summary>
        /// resets all settings to their automatically created settings values (who are randomized wherever it is possible
        /// </summary>
        internal static void ResetSettings()
        {
            // The file is deleted first; the new random names are saved at once.
            string fileName = GetSettingsFilePath();
            if (File.Exists(fileName))
                File.Delete(fileName);
            Instance = null;
            Instance = new Settings();
            Instance.Save();
        }
        #endregion
        #region Settings variables
        // not user settings, but set at startup, set in application:
        private string encpw;
        /// <summary>
        /// Only the DPAPI-encrypted form is kept; each read decrypts it. A null encpw becomes the
        /// encrypted empty string.
        /// </summary>
        internal string Pw
        {
            get { if (encpw == null) encpw = Security.Encrypt(""); return Security.Decrypt(encpw); }
            set { encpw = Security.Encrypt(value); }
        }

        internal bool MoreDataEnabled;
        internal bool AutoUploadEnabled;

        // user settings:           
        internal string WebClipboardName = "webclipboard";
        internal string Username = "user";

        internal bool ShowBalloonsIfMinimized = true;

        internal bool ShowMinimizeInfoBalloon = true;

        internal UILanguage Language = UILanguage.English;

        internal Keys UploadKey = Keys.U;
        internal bool UploadShortcutKeyEnabled = true;
        internal bool AbsorbUploadShortcutKey = true;

        internal Keys DownloadKey = Keys.D;
        internal bool DownloadShortcutKeyEnabled = true;
        internal bool AbsorbDownloadShortcutKey = true;

        internal Keys BandyKey = Keys.B;
        internal bool BandyShortcutKeyEnabled = false;
        internal bool AbsorbBandyShortcutKey = false;
        #endregion
        #region ReadyToUse Methods
        /// <summary>
        /// 3 to 30 characters from ASCII letters, digits, '-' and '_'.
        /// </summary>
        public static bool IsValidUsername(string username)
        {
            return Regex.Match(username, @"^[-_a-zA-Z0-9]{3,30}$").Success;
        }


        public static bool IsValidWebClipboardName(string wcn)
        {
            return Regex.Match(wcn, @"^[-_a-zA-Z0-9]{3,30}$").Success;
        }


        /// <summary>
        /// These check Settings.Instance, not this object.
        /// </summary>
        public bool IsValidUsername()
        {
            return IsValidUsername(Settings.Instance.Username);
        }


        public bool IsValidWebClipboardName()
        {
            return IsValidWebClipboardName(Settings.Instance.WebClipboardName);
        }
        #endregion
    }
}
