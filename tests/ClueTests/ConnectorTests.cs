/*
 * Exercises the licence client parts. RequestSender runs against a loopback TCP server that
 * exchanges cRequest objects serialized with BinaryFormatter. The scan-wait window is driven
 * through the static state field it shares with the scanning code, and the finish step's desktop
 * shortcut is checked. Listen binds port 0 and publishes the chosen port in
 * csOtherStuff.NetworkServerPort. Serve answers a fixed number of connections on a background
 * thread, and the tests join that thread to know every request was read.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using ClueLicenceClasses;
using ClueLicenceServerConnector;
using CommonSetup;
using Translator;
using Xunit;

public class ConnectorTests
{
    // A licence server on the loopback: each of the next connections gets Answer(request), or is
    // closed without an answer when Answer gives null. got receives the requests it read.
    static Thread Serve(TcpListener l, cRequest[] got, Func<cRequest, cRequest> Answer)
    {
        // Connections are handled one after another on a single thread, so got[i] holds the
        // request of the i-th connection. AcceptTcpClient blocks until each connection arrives,
        // and the thread ends after got.Length of them.
        Thread t = new Thread(() =>
        {
            for (int i = 0; i < got.Length; i++)
            {
                using (TcpClient c = l.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    // Deserialize reads one object graph, so the same stream can then carry the
                    // answer back.
                    got[i] = (cRequest)new BinaryFormatter().Deserialize(s);
                    cRequest a = Answer(got[i]);
                    // With a null answer, nothing is written and the connection closes unanswered
                    // when the using ends.
                    if (a != null)
                        new BinaryFormatter().Serialize(s, a);
                }
            }
        });
        t.Start();
        return t;
    }

    static TcpListener Listen()
    {
        // Port 0 lets the operating system pick a free port, which is read back from LocalEndpoint
        // after Start.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        // The second test sends with port 0 and still reaches this listener, so the tests expect
        // the sender to take its port from this static when given 0.
        csOtherStuff.NetworkServerPort = ((IPEndPoint)l.LocalEndpoint).Port;
        return l;
    }

    [Fact]
    public void RequestSender_SendsRequest_AndReadsTheServersAnswer()
    {
        TcpListener l = Listen();
        try
        {
            cRequest[] got = new cRequest[1];
            Thread srv = Serve(l, got, r =>
            {
                r.CustomerName = "Customer";
                r.ServerDictionaryPath = "dicts";
                // The null entry checks that null elements survive the trip back.
                r.AvaibleDictionariesList = new cList[] { new cList("dict_enit", 1), null };
                return r;
            });
            cRequest req = new cRequest(new cNumericGuid().StringNumericGuid, cRequest.eTypeOfRequest.AdminPing);
            req.Alive = new cAlive("127.0.0.1", "machine", -1, "hello");

            cRequest back = new RequestSender().Send_(req, "127.0.0.1", csOtherStuff.NetworkServerPort, 2000);

            // Joining first guarantees that got[0] has been written before it is read.
            Assert.True(srv.Join(5000));
            Assert.Equal(req.Guid_, got[0].Guid_);
            Assert.Equal("hello", got[0].Alive.Message);
            Assert.NotNull(back);
            Assert.Equal(req.Guid_, back.Guid_);
            Assert.Equal(cRequest.eTypeOfRequest.AdminPing, back.TypeOfRequest);
            Assert.Equal("Customer", back.CustomerName);
            Assert.Equal("dicts", back.ServerDictionaryPath);
            Assert.Equal("dict_enit", back.AvaibleDictionariesList[0].DictName);
            Assert.Null(back.AvaibleDictionariesList[1]);
            Assert.Contains("dict_enit", back.AllDataToString());
        }
        finally { l.Stop(); }
    }

    [Fact]
    public void RequestSender_WithoutAnswer_TriesTwice_ThenGivesTheLastRedirect()
    {
        TcpListener l = Listen();
        try
        {
            cRequest req = new cRequest("1", cRequest.eTypeOfRequest.Validate);
            RequestSender rs = new RequestSender();

            // The first exchange answers with a redirect, which the sender is expected to
            // remember.
            Thread srv = Serve(l, new cRequest[1], r => { r.TypeOfRequest = cRequest.eTypeOfRequest.RedirectTo; r.ServerDictionaryPath = "other"; return r; });
            // localhost with port 0 reaches the listener; see Listen.
            Assert.Equal(cRequest.eTypeOfRequest.RedirectTo, rs.Send_(req, "localhost", 0, 2000).TypeOfRequest);
            Assert.True(srv.Join(5000));

            // The server closes without answering: the request is sent once more, then the
            // remembered redirect stands in for the answer and the error is kept.
            srv = Serve(l, new cRequest[2], r => null);
            cRequest back = rs.Send_(req, "127.0.0.1", 0, 2000);
            Assert.True(srv.Join(5000));
            Assert.Equal(cRequest.eTypeOfRequest.RedirectTo, back.TypeOfRequest);
            Assert.Equal("other", back.ServerDictionaryPath);
            Assert.NotNull(rs.LastError);
        }
        finally
        {
            l.Stop();
            // The remembered redirect is process-wide; later tests of other servers must not get it.
            typeof(RequestSender).GetField("g_LastReRequest", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        // Nobody listens any more: no connection, no answer.
        Assert.Null(new RequestSender().Send_(new cRequest("2", cRequest.eTypeOfRequest.Validate), "127.0.0.1", 0, 500));
    }

    [Fact]
    public void WaitScan_LeavesTheStatesTheWaitLoopsWaitFor()
    {
        // As StartLicenceScan and bSomePatch: Waiting becomes Loading while the window is up, and
        // the window closes once the scanning side sets Ended.
        cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Waiting;
        // Go runs on its own thread because it does not return until the state lets it.
        Thread t = new Thread(() => new fWaitScan().Go());
        t.Start();
        DateTime d = DateTime.Now;
        // Polls for up to ten seconds for the window to move the state off Waiting.
        while (cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Waiting && (DateTime.Now - d).TotalSeconds < 10)
            Thread.Sleep(20);
        Assert.Equal(cStaticFN.eScanWaiting.Loading, cStaticFN.bScanWaiting);
        // Setting Ended from this thread is what lets Go return.
        cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Ended;
        Assert.True(t.Join(5000));
        Assert.Equal(cStaticFN.eScanWaiting.Ended, cStaticFN.bScanWaiting);

        // As cConnector.ScanWaiting: nobody moves Loading on, so the window ends the wait itself.
        cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Loading;
        t = new Thread(() => new fWaitScan().Go());
        t.Start();
        Assert.True(t.Join(10000));
        Assert.Equal(cStaticFN.eScanWaiting.NoWait, cStaticFN.bScanWaiting);
    }

    [Fact]
    public void Finish_DesktopShortcut_PointsAtTheProductsProgram()
    {
        string f = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Clue.url");
        // Deleted first, so the read below sees only the file this call writes; the finally block
        // removes it again.
        File.Delete(f);
        try
        {
            new csfFinish(true, cGlobalInf.InstallationProduct.Clue_Demo, false).CreateDesktopShortcut();
            string s = File.ReadAllText(f);
            Assert.StartsWith("[InternetShortcut]", s);
            // The target is written as a file URI, so it uses forward slashes.
            Assert.Contains("URL=file:///", s);
            Assert.Contains("/Clue.exe", s);
        }
        finally { File.Delete(f); }
    }
}
