using System;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectInvoice.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does with the argument Silent: the hidden main window, its HTTP API and a message loop.
    /// </summary>
    public class AppFixture
    {
        public HttpClient Client { get; }

        public AppFixture()
        {
            var started = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                FrmMain.CallFrmLock.Hide();
                started.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            started.Wait();
            Client = new HttpClient { BaseAddress = new Uri(FrmMain.UrlApi) };
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
