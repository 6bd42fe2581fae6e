using ProviderStub;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectInvoice.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does with the argument Silent: the hidden main window, its HTTP API and a message loop;
    /// and the providers' stand-in server on a free loopback port.
    /// </summary>
    public class AppFixture
    {
        /// <summary>
        /// These are the credentials and tax code the provider server accepts. Use saves the same
        /// values, so logins succeed unless a test passes another password.
        /// </summary>
        public const string UserName = "user01", Password = "secret", TaxCode = "0101234567";

        public HttpClient Client { get; }
        public ProviderServer Stub { get; }

        public AppFixture()
        {
            var started = new ManualResetEventSlim();
            // WinForms needs an STA thread with a message loop. The thread is a background thread,
            // so it does not keep the test process alive.
            var thread = new Thread(() =>
            {
                FrmMain.CallFrmLock.Hide();
                started.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Waits until FrmMain.CallFrmLock has been touched on the UI thread before
            // FrmMain.UrlApi is read.
            started.Wait();
            Client = new HttpClient { BaseAddress = new Uri(FrmMain.UrlApi) };

            // Binding port 0 lets the OS pick a free loopback port. The listener is stopped before
            // Stub.Start so the provider server can bind that port.
            var freePort = new TcpListener(IPAddress.Loopback, 0);
            freePort.Start();
            Stub = new ProviderServer(((IPEndPoint)freePort.LocalEndpoint).Port, UserName, Password, TaxCode);
            freePort.Stop();
            Stub.Start();
        }
    }

    /// <summary>
    /// xUnit creates AppFixture once for all classes marked [Collection("App")].
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
