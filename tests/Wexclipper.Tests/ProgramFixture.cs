using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Wexclipper.Connectors;
using Xunit;

namespace Wexclipper.Tests
{
    /// <summary>
    /// The program as Program.Main joins it (settings, connector, MainForm, MainFormHelper), running its
    /// message loop on a UI thread of its own, against the stand-in web clipboard service from stubs/.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public const int MaxPartBytes = 100000;

        internal MainForm Form;
        internal readonly string ServiceUri;
        private readonly StringBuilder serviceLog = new StringBuilder();
        private readonly Process service;

        public ProgramFixture()
        {
            int port = FreePort();
            ServiceUri = "http://127.0.0.1:" + port + "/";
            string cert = Path.Combine(Path.GetTempPath(), "wexclipper_test_standin_" + port + ".pem");
            service = new Process { StartInfo = new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot(), "stubs", "webclipboard.py") + "\" --port " + port +
                                                                     " --max-part-bytes " + MaxPartBytes + " --cert \"" + cert + "\"") { UseShellExecute = false, RedirectStandardError = true } };
            // Error output arrives on another thread while tests read ServiceLog, so both sides
            // lock the builder.
            service.ErrorDataReceived += (s, e) => { lock (serviceLog) serviceLog.AppendLine(e.Data); };
            service.Start();
            service.BeginErrorReadLine();
            WaitForPort(port);
            // the tests run under a HOME of their own, whose Mono trust store takes the stand-in's certificate, as a user's would
            Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user \"" + cert + "\"") { UseShellExecute = false }).WaitForExit();
            // TransferTests read the shown messages back from the log file, which is only written
            // while logging is on.
            Logger.UseLogging = true;

            ManualResetEvent loaded = new ManualResetEvent(false);
            // Settings, connector and form are all created on the thread that runs the message
            // loop, so Form.Invoke from the tests lands there.
            Thread ui = new Thread(() =>
            {
                Settings.Load();
                ConnectorContainer.Connector = new WebConnector();
                ConnectorContainer.Connector.SetConnectionUri(new Uri(ServiceUri));
                Form = new MainForm();
                // Puts the form into Program's private static field, as Program.Main would, so
                // code that reads it finds this form.
                typeof(Program).GetField("form", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Form);
                MainFormHelper.Init(Form);
                // The handler is attached before Application.Run, so that loaded is set once the
                // form has loaded.
                Form.Load += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            ui.IsBackground = true;
            // WinForms and the clipboard need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Form is null until the UI thread has built it, so nothing may call Ui before this
            // returns.
            loaded.WaitOne();
            Ui(() => MainFormHelper.RestoreFromTray());
        }

        /// <summary>Types the name and password of a web clipboard of the test's own into the settings.</summary>
        public void UseWebClipboard(string name, string pw = "")
        {
            Ui(() =>
            {
                Get<TextBox>("webClipboardTextBox").Text = name;
                Get<TextBox>("textBoxPw").Text = pw;
            });
        }

        /// <summary>The stand-in's log so far: a line a request, such as the CONNECT of a tunnel to an https address.</summary>
        public string ServiceLog
        {
            get { lock (serviceLog) return serviceLog.ToString(); }
        }

        /// <summary>Runs the action on the program's UI thread.</summary>
        public void Ui(Action action)
        {
            // Invoke blocks until the action has run on the UI thread.
            Form.Invoke(action);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>A private member of the main form, such as a control or a menu item.</summary>
        public T Get<T>(string field)
        {
            // The name must match a MainForm field exactly. An unknown name makes GetField answer
            // null.
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Lets the UI thread's message loop run for a while (timers, posted work).</summary>
        public void Pump(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            // The sleep lets timers and posted work pile up, and DoEvents then runs them on the UI
            // thread.
            Ui(() => Application.DoEvents());
        }

        /// <summary>Waits up to five seconds for the condition, which is checked while the program runs on.</summary>
        public bool Eventually(Func<bool> condition)
        {
            // 50 rounds of 100 ms give about five seconds. The condition is checked once more
            // after the loop, so a pass on the last pump still counts.
            for (int i = 0; i < 50 && !condition(); i++)
            {
                Pump(100);
            }
            return condition();
        }

        /// <summary>The service's own answer to a GET, e.g. "preview?wcn=...&amp;pw=".</summary>
        public string Service(string request)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(ServiceUri + request);
            }
        }

        public static string LogText()
        {
            string file = Path.Combine(Path.GetTempPath(), "wexclipper.log");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        /// <summary>A file just over the client's 5 MiB limit.</summary>
        public static string CreateLargeFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "wexclipper_test_large.bin");
            using (FileStream fs = File.Create(file))
            {
                // SetLength makes a 5 MiB + 1 byte file without writing its content.
                fs.SetLength(5242881);
            }
            return file;
        }

        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                // The trailing separator of BaseDirectory is trimmed first; otherwise
                // GetDirectoryName would answer the same folder.
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // Mono's NotifyIcon does not join the form's components: it is disposed here, before the domain ends
            Ui(() =>
            {
                Get<NotifyIcon>("notifyIcon").Dispose();
                Form.Dispose();
            });
            service.Kill();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
