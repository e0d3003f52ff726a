using System;
using System.Net;
using System.Reflection;
using RenvoTro.Update;
using Xunit;

namespace Wexclipper.Tests
{
    /// <summary>
    /// The "Program" collection runs these tests one after another, which matters because they swap
    /// the process-wide default proxy.
    /// </summary>
    [Collection("Program")]
    public class UpdateTests
    {
        private readonly ProgramFixture fx;

        public UpdateTests(ProgramFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>Application.ProductVersion of the program, which CheckForUpdates parses.</summary>
        private static Version ProgramVersion
        {
            // new Version throws if the informational version carries a suffix such as "-beta"; it
            // must be plain numbers.
            get { return new Version(typeof(Program).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion); }
        }

        /// <summary>Checks through an HTTP proxy, as http_proxy points the program at the stand-in update server.</summary>
        private Update.UpdateInfo CheckThrough(string proxy, Version version)
        {
            // DefaultWebProxy is static, so it is restored in finally even when CheckForUpdate
            // throws, or later requests would go through this proxy.
            IWebProxy before = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            try
            {
                return Update.CheckForUpdate("wexclipper", "de", version);
            }
            finally
            {
                WebRequest.DefaultWebProxy = before;
            }
        }

        [Fact]
        public void TheUpdateServerTellsOfANewerVersionAndItsProductPage()
        {
            Update.UpdateInfo info = CheckThrough(fx.ServiceUri, ProgramVersion);

            Assert.True(info.IsUpdateAvailable);
            Assert.Equal(new Version(1, 1, 0, 0), info.OnlineVersion);
            Assert.Equal(new DateTime(2026, 12, 1, 12, 0, 0), info.UpdateTime);
            Assert.Equal("https://update.example/de/wexclipper", info.ProductPageUri.AbsoluteUri);
            Assert.Null(info.DownloadUriX64);
            // the version file came through a TLS tunnel, not as plain HTTP
            Assert.Contains("CONNECT update.example:443", fx.ServiceLog);
            Assert.DoesNotContain("GET http://update.example", fx.ServiceLog);
        }

        [Fact]
        public void TheLatestVersionAndAnUnreachableServer()
        {
            // Equal to the online version, so not newer.
            Assert.False(CheckThrough(fx.ServiceUri, new Version(1, 1, 0, 0)).IsUpdateAvailable);
            // Nothing listens on a free port, so the proxy connection fails.
            Assert.Throws<SellarioUpdateException>(() => CheckThrough("http://127.0.0.1:" + ProgramFixture.FreePort() + "/", ProgramVersion));
        }
    }
}
