using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Wexclipper.Connectors;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wexclipper.Tests
{
    /// <summary>
    /// Runs Program.Main itself, in an application domain of its own, so that Exit can end it.
    /// </summary>
    public class ProgramRunner : MarshalByRefObject
    {
        /// <summary>
        /// The runner lives in the program's own domain and is called from the test domain through
        /// a proxy. main is the thread Program.Main runs on.
        /// </summary>
        private Thread main;

        private static MainForm Form
        {
            get { return (MainForm)typeof(Program).GetField("form", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        private static void Main(string[] args)
        {
            // Program.Main is private, so it is called through reflection.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        /// <summary>Starts the program, its fixed addresses pointed at the stand-in as http_proxy does, and waits until its main form has loaded.</summary>
        public void Start(string proxy, params string[] args)
        {
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            main = new Thread(() => Main(args));
            main.IsBackground = true;
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            FieldInfo loaded = typeof(MainForm).GetField("FormLoaded", BindingFlags.NonPublic | BindingFlags.Instance);
            // 400 rounds of 50 ms give at most 20 seconds. Start returns after that even if the
            // form has not loaded.
            for (int i = 0; i < 400 && (Form == null || !(bool)loaded.GetValue(Form)); i++)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>True if a second start while this one runs returns at once.</summary>
        public bool SecondStartReturns()
        {
            // The second Main runs in the same domain, while the first still holds the named
            // mutex. Join answers false if it has not returned within five seconds.
            Thread second = new Thread(() => Main(new string[0]));
            second.Start();
            return second.Join(5000);
        }

        public bool IsTrayIconShown()
        {
            NotifyIcon icon = (NotifyIcon)typeof(MainForm).GetField("notifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            // Once Exit has cleared the settings or the connector, the icon counts as not shown.
            return Settings.Instance != null && ConnectorContainer.Connector != null && icon.Visible;
        }

        /// <summary>Opens the window from the tray, closes it, and tells whether it is still shown.</summary>
        public bool OpenAndCloseWindow()
        {
            return (bool)Form.Invoke(new Func<bool>(() =>
            {
                MainFormHelper.RestoreFromTray();
                Form.Close();
                // Closing hides the window rather than ending the program, so Visible is false
                // while Main still runs.
                return Form.Visible;
            }));
        }

        public string CreateTempFile()
        {
            return (string)Form.Invoke(new Func<string>(() => FileHandler.CreateTextFile("temp")));
        }

        /// <summary>Exit, as the button does; true if Program.Main then returns.</summary>
        public bool Exit()
        {
            // Exit is posted rather than invoked, so this thread can go on to wait on main while
            // the UI thread runs it.
            Form.BeginInvoke(new Action(MainFormHelper.Exit));
            bool ended = main.Join(10000);
            // lets the finalizer close the named mutex, as the end of a process would
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return ended;
        }
    }

    [Collection("Program")]
    public class StartAndExitTests
    {
        private readonly ProgramFixture fx;

        public StartAndExitTests(ProgramFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>Starts the program in an application domain of its own.</summary>
        private void RunProgram(Action<ProgramRunner> test)
        {
            // the program reads the clipboard as it starts: the fixture's program owns it, with plain text
            fx.Ui(() => Clipboard.SetText("clipboard at start"));
            // The new domain gets the current setup information, so it loads the same assemblies
            // from the same folder.
            AppDomain domain = AppDomain.CreateDomain("wexclipper", null, AppDomain.CurrentDomain.SetupInformation);
            ProgramRunner runner = (ProgramRunner)domain.CreateInstanceAndUnwrap(typeof(ProgramRunner).Assembly.FullName, typeof(ProgramRunner).FullName);
            runner.Start(fx.ServiceUri, "-log");
            test(runner);
        }

        [Fact]
        public void StartShowsTheTrayIconAndASecondStartReturnsAtOnce()
        {
            RunProgram(runner =>
            {
                Assert.True(runner.IsTrayIconShown());
                Assert.True(runner.SecondStartReturns());
                Assert.True(runner.Exit());
            });
        }

        [Fact]
        public void ClosingTheWindowHidesItAndExitEndsTheProgramWithTheTempFilesGone()
        {
            RunProgram(runner =>
            {
                string tempFile = runner.CreateTempFile();

                Assert.False(runner.OpenAndCloseWindow());
                // the window's web preview asked the web clipboard service through a TLS tunnel
                Assert.True(fx.Eventually(() => fx.ServiceLog.Contains("CONNECT wexclipper.clipboard-service.example:443")));
                Assert.True(File.Exists(tempFile));
                Assert.True(runner.Exit());
                Assert.False(runner.IsTrayIconShown());
                // The program removes its temp files when it exits.
                Assert.False(File.Exists(tempFile));
            });
        }
    }
}
