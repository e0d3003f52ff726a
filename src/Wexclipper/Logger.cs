using System;
using System.IO;

namespace Wexclipper
{
    static class Logger
    {
        /// <summary>
        /// Set by Program.Main from the -log argument. Nothing is written while it is false.
        /// </summary>
        public static bool UseLogging;

        /// <summary>
        /// One file in the user's temp folder, appended to and never truncated.
        /// </summary>
        private static readonly string LogFile = Path.Combine(Path.GetTempPath(), "wexclipper.log");

        public static void Log(string message)
        {
            Log(message, null);
        }

        public static void Log(string message, Exception exception)
        {
            if (!UseLogging)
            {
                return;
            }
            try
            {
                // Local time to the millisecond. A write that fails with an IOException is dropped
                // so logging does not stop the caller.
                File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message +
                                            (exception == null ? "" : Environment.NewLine + exception) + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }
    }
}
