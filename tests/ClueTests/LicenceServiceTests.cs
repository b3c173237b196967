/*
 * Drives the licence service through reflection: it builds the non-public service class, invokes
 * its protected OnStart and OnStop, and reads private fields such as ListenerThread. StartService
 * sets the shared static port before starting the service, so Accepts, the scanner and
 * RequestSender all aim at the same listener. Every test that starts the service stops it in a
 * finally block or at its end, so the port is free for the next test. RunVerb runs a command-line
 * verb through Program.Decide while a WinForms timer captures and closes each message box it
 * raises.
 */
extern alias clip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using ClueLicenceClasses;
using ClueLicenceServerConnector;
using Translator;
using Xunit;

public class LicenceServiceTests
{
    /// <summary>
    /// One set of flags reaches private fields, protected overrides such as OnStart and static
    /// methods such as Decide and IsInstalled.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Assembly Service = typeof(ClueLicenceService.ClueBaseService).Assembly;

    static object Call(Type t, object o, string name, params object[] args)
    {
        // Unwrapping TargetInvocationException lets assertions see the service's own exception
        // instead of the reflection wrapper.
        try { return t.GetMethod(name, All).Invoke(o, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, All).GetValue(o);
    }

    static ServiceBase NewService()
    {
        // Passing true lets Activator use the class's non-public parameterless constructor.
        return (ServiceBase)Activator.CreateInstance(Service.GetType("ClueLicenceService.cClueLicenceService"), true);
    }

    // Starts the service on a test port and waits until its listener accepts.
    static ServiceBase StartService()
    {
        // The port is a static shared by service, scanner and sender, so it must be set before the
        // service object is built.
        csOtherStuff.NetworkServerPort = 18471;
        ServiceBase svc = NewService();
        // With "StartedByInstallation" the listener starts at once; the first test shows that
        // without it OnStart only arms a wait timer.
        Call(typeof(ServiceBase), svc, "OnStart", new object[] { new[] { "StartedByInstallation" } });
        // Polls at most 50 times, 100 ms apart (about 5 s), and returns even if nothing accepted,
        // so callers assert Accepts themselves.
        for (int i = 0; i < 50 && !Accepts(); i++) Thread.Sleep(100);
        return svc;
    }

    static bool Accepts()
    {
        // The TcpClient constructor connects synchronously and the using block closes the probe at
        // once; a refused connection counts as not listening.
        try { using (new TcpClient("127.0.0.1", csOtherStuff.NetworkServerPort)) return true; }
        catch (SocketException) { return false; }
    }

    static void Stop(ServiceBase svc)
    {
        Call(svc.GetType(), svc, "OnStop");
        // The bounded Join waits for the listener thread to end, so the port is released before
        // the next test binds it.
        Field<Thread>(svc, "ListenerThread").Join(5000);
    }

    // Runs a verb of the program as its command line would, answering every message box it shows;
    // returns their texts.
    static List<string> RunVerb(string verb)
    {
        List<string> texts = new List<string>();
        // This timer ticks on the calling thread; it fires while a message box's modal loop is
        // running, because Decide blocks until each box is closed.
        using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
        {
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    FieldInfo fi = f.GetType().GetField("msgbox_text", All);
                    // A box's text is its private msgbox_text field, if the form has one, followed
                    // by the text of every Label directly on the form.
                    string s = fi != null ? (string)fi.GetValue(f) : "";
                    foreach (Control c in f.Controls) s += c is Label ? c.Text : "";
                    texts.Add(s);
                    // Setting DialogResult closes the modal form, so Decide goes on to its next
                    // step.
                    f.DialogResult = DialogResult.OK;
                }
            };
            t.Start();
            // The argument array starts with the executable name, as it would on a real command
            // line, followed by the verb.
            Call(Service.GetType("ClueLicenceService.Program"), null, "Decide", new object[] { new[] { "ClueLicenceService.exe", verb } });
        }
        return texts;
    }

    [Fact]
    public void OnStartWaitsTheConfiguredDelayUnlessStartedByInstallation()
    {
        // A 60000 ms wait is stored as a string under HKCU\Software\Clue; the finally block
        // deletes the value, and its false argument means no exception is thrown if it is missing.
        using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Clue"))
            k.SetValue("WaitTimeLicenceService", "60000");
        try
        {
            ServiceBase svc = StartService();
            Assert.True(Field<Thread>(svc, "ListenerThread").IsAlive);
            Assert.True(Accepts());
            Stop(svc);

            // Without the installation argument no listener thread exists yet, and the wait timer
            // carries the configured interval.
            ServiceBase late = NewService();
            Call(typeof(ServiceBase), late, "OnStart", new object[] { new string[0] });
            System.Timers.Timer wait = Field<System.Timers.Timer>(late, "TimerWaitForWindowsLoading");
            Assert.Null(Field<Thread>(late, "ListenerThread"));
            Assert.True(wait.Enabled);
            Assert.Equal(60000, wait.Interval);
            // Stopping the timer keeps it from firing after the test and starting a listener on
            // the shared port.
            wait.Stop();
        }
        finally
        {
            using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Clue"))
                k.DeleteValue("WaitTimeLicenceService", false);
        }
    }

    [Fact]
    public void ScanFindsTheRunningServiceOnLocalhost()
    {
        ServiceBase svc = StartService();
        try
        {
            cScanner.HostInfo h = new cScanner().Scan(string.Empty, true);
            Assert.Equal(111, h.Setted);
            // The scanner may report the host under any of these three names.
            Assert.Contains(h.Name, new[] { Dns.GetHostName(), Environment.MachineName, "localhost" });
        }
        finally { Stop(svc); }
    }

    // Nothing answers: the user declines the workgroup search, and the forced server is not found.
    [Fact]
    public void ScanForAForcedServerThatIsNotThereFindsNothing()
    {
        // No service is started on this port, so every probe fails.
        csOtherStuff.NetworkServerPort = 18472;
        using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
        {
            t.Interval = 200;
            // Every form is answered No, which declines the workgroup search.
            t.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.DialogResult = DialogResult.No; };
            t.Start();
            cScanner.HostInfo h = new cScanner().Scan("localhost", string.Empty, csOtherStuff.NetworkServerPort);
            Assert.Equal(0, h.Setted);
            Assert.Null(h.Name);
        }
    }

    [Fact]
    public void LicenceRequestsGetNoAnswerAndGrantNothing()
    {
        ServiceBase svc = StartService();
        // The global options are restored in finally, so later tests see the same options as
        // before.
        Clue.GB.ProgramOptions saved = Clue.GB.TheProgramOption;
        try
        {
            // The service returns no answer to a dictionary request, so Send_ yields null.
            Assert.Null(new RequestSender().Send_(new cRequest("1", cRequest.eTypeOfRequest.DictionaryRequest), "localhost", csOtherStuff.NetworkServerPort));

            Clue.GB.ProgramOptions o = saved;
            o.AppTypeOfStart = Clue.GB.eTypeOfStart.Generator;
            o.DictFileFolder = TestPaths.Dictionaries;
            o.WindowsServiceServerIP = "localhost";
            o.CustomerName = string.Empty;
            Clue.GB.TheProgramOption = o;
            // LicenceChecker is reached through the clip alias declared at the top; with no answer
            // from the service it grants no licence and fills in no customer name.
            Assert.False(new clip::LicenceChecker().IsLicensed());
            Assert.Equal(string.Empty, Clue.GB.TheProgramOption.CustomerName);
        }
        finally
        {
            Clue.GB.TheProgramOption = saved;
            Stop(svc);
        }
    }

    [Fact]
    public void OnStopEndsTheListener()
    {
        ServiceBase svc = StartService();
        Assert.True(Accepts());
        Stop(svc);
        Assert.False(Field<Thread>(svc, "ListenerThread").IsAlive);
        Assert.False(Accepts());
    }

    [Fact]
    public void UpdateReportsNoUpdateAvailable()
    {
        List<string> texts = RunVerb("Update");
        // The Update verb shows exactly three boxes; only the second one's full text is fixed.
        Assert.Equal(3, texts.Count);
        Assert.StartsWith("[135] ", texts[0]);
        Assert.Equal("[136] No update available.", texts[1]);
        Assert.StartsWith("[137] ", texts[2]);
    }

    // Mono's AssemblyInstaller runs no installer of the assembly, so Install reports success while
    // nothing is registered; Uninstall ends in the error of the missing sc.exe.
    [Fact]
    public void InstallAndUninstallNeedTheServiceManager()
    {
        Assert.Equal(new[] { "[133] Clue Licence Service is installed." }, RunVerb("Install"));
        // Install's success message and the false IsInstalled check together show that nothing was
        // registered.
        Assert.False((bool)Call(Service.GetType("ClueLicenceService.Program"), null, "IsInstalled"));
        List<string> texts = RunVerb("Uninstall");
        Assert.Single(texts);
        Assert.StartsWith("[137] ", texts[0]);
        Assert.Contains("sc.exe", texts[0]);
    }
}
