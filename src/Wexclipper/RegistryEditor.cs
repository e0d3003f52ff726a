using Microsoft.Win32;
using System.Windows.Forms;

namespace Wexclipper
{
    /// <summary>
    /// Autorun uses the current user's Run key, so no admin rights are needed.
    /// </summary>
    static class RegistryEditor
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string ValueName = "wexclipper";

        public static void ActivateAutorun()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The path is quoted so a path containing spaces runs as one command.
                key.SetValue(ValueName, "\"" + Application.ExecutablePath + "\"");
            }
        }

        public static void DeactivateAutorun()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey, true))
            {
                if (key != null)
                {
                    // With false, a missing value is not an error.
                    key.DeleteValue(ValueName, false);
                }
            }
        }

        public static bool IsAutorunActivated()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey))
            {
                return key != null && key.GetValue(ValueName) != null;
            }
        }
    }
}
