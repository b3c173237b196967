using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ClueTypeSelector;
using ClueUpdater;
using ClueUpdater.ClueLicenceWebReference;
using Xunit;

public class UpdaterTests
{
    static string NewTempDir()
    {
        string d = Path.Combine(Path.GetTempPath(), "UpdaterTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }

    // The start's licensing flow: a typed code goes to the licence web service, which refuses it;
    // the user retries, so the refused code and the (empty) order are dropped from the stored
    // licence information and the code is asked for again. After a refusal only a kill of the
    // process ends the flow, so at the second ask the test drops the updater's licence
    // information, which ends the flow with a NullReferenceException.
    [Fact]
    public void LicensingFlow_RefusedCode_KeepsNoOrderAndAsksAgain()
    {
        new cLicensingInformation(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath, string.Empty).DeleteThis(true);
        string dir = NewTempDir();
        int codeDialogs = 0, boxes = 0;
        cLicensingInformation stored = null;
        Exception end = null;
        var updater = new cUpdater(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath);

        Thread t = new Thread(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToArray())
                {
                    if (!(f is fLicenseCode))
                    {
                        boxes++;
                        f.DialogResult = DialogResult.Retry;
                    }
                    else if (++codeDialogs == 1)
                    {
                        f.Controls.OfType<TextBox>().First().Text = "TEST1-CODE2-ABCDE-34567";
                        f.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        stored = updater.MyLicensingInformation.LoadThis();
                        updater.MyLicensingInformation = null;
                        timer.Stop();
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try { updater.DownloadVocabolaryForMyOrder(dir, false); }
            catch (Exception ex) { end = ex; }
        });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        Assert.True(t.Join(60000), "the licensing flow did not come back to the code dialog");

        Assert.IsType<NullReferenceException>(end);
        Assert.Equal(2, codeDialogs);
        Assert.Equal(1, boxes);
        Assert.NotNull(stored);
        Assert.Null(stored.Order);
        Assert.Equal(string.Empty, stored.ActivationCode);
        Assert.DoesNotContain("TEST1-CODE2-ABCDE-34567", stored.ActivationCodes);
        stored.DeleteThis(true);
        Directory.Delete(dir, true);
    }

    // The check of the ordered dictionaries that downloads nothing: behind the licence, with an
    // order of two, the first present and the second missing, the check reports one to download.
    [Fact]
    public void CheckOnly_LooksAtEveryOrderedDictionary()
    {
        string dir = NewTempDir();
        File.WriteAllText(Path.Combine(dir, "dict_enit.env0"), "");
        File.WriteAllText(Path.Combine(dir, "dict_enit.dsl0"), "");
        var li = new cLicensingInformation(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath, string.Empty);
        li.IsFirstTime = false;
        li.Idiummed = true;
        li.Order = new cOrder { CustomerName = "Tester", Count_ = 1, Details = new[] {
            new cOrderDetail { BoughtDictionary = "dict_enit", Version_ = 700 },
            new cOrderDetail { BoughtDictionary = "dict_iten", Version_ = 700 } } };
        li.SaveThis(li);
        try
        {
            Assert.True(new cUpdater(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath).DownloadVocabolaryForMyOrder(dir, true));
        }
        finally
        {
            li.DeleteThis(true);
            Directory.Delete(dir, true);
            RemoveTrayIcon();
        }
    }

    // The tray notification takes a message longer than the tray text can hold.
    [Fact]
    public void Say_LongMessage_IsShown()
    {
        GlobalInterfaceLinker.csGlobalInterfaceLinker.ShowTheMessage = true;
        GlobalInterfaceLinker.csGlobalInterfaceLinker.Say(new string('x', 64), true);
        Assert.True(GlobalInterfaceLinker.csGlobalInterfaceLinker.NotifyIcon_.Visible);
        RemoveTrayIcon();
    }

    // Mono keeps the tray icon in a window of its own, which the other tests' dialog handlers
    // must not meet; the icon's hide timer goes with it.
    static void RemoveTrayIcon()
    {
        if (GlobalInterfaceLinker.csGlobalInterfaceLinker.NotifyIcon_ == null) return;
        ((System.Windows.Forms.Timer)typeof(GlobalInterfaceLinker.csGlobalInterfaceLinker).GetField("hideTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Enabled = false;
        GlobalInterfaceLinker.csGlobalInterfaceLinker.NotifyIcon_.Dispose();
        GlobalInterfaceLinker.csGlobalInterfaceLinker.NotifyIcon_ = null;
    }

    [Fact]
    public void TypeOfStart_ReadFromFirstLine_MissingOrUnknownIsOwnDictionaryPath()
    {
        string dir = NewTempDir();
        Assert.Equal(csTypeOfStart.TypeOfStart.TakeFromMyOwnDictionaryPath, csTypeOfStart.GetTypeOfStart(dir));

        File.WriteAllText(Path.Combine(dir, "TypeOfStart.txt"), "clue_node\nFull_version\n");
        Assert.Equal(csTypeOfStart.TypeOfStart.clue_node, csTypeOfStart.GetTypeOfStart(dir));

        File.WriteAllText(Path.Combine(dir, "TypeOfStart.txt"), "NoSuchStart\n");
        Assert.Equal(csTypeOfStart.TypeOfStart.TakeFromMyOwnDictionaryPath, csTypeOfStart.GetTypeOfStart(dir));

        // The name it shares with Clue.GB.eTypeOfStart has the same number there.
        Assert.Equal((int)Clue.GB.eTypeOfStart.trial_database, (int)csTypeOfStart.TypeOfStart.trial_database);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void LicensingInformation_SavedLoadedAndDeleted()
    {
        var li = new cLicensingInformation(cLicensingInformation.eMode.TakeFromMyOwnDictionaryPath, "AAAAA-BBBBB");
        li.DeleteThis(false);
        Assert.Null(li.LoadThis());

        li.ActivationCode = "AAAAA-BBBBB";
        li.Order = new cOrder { CustomerName = "Tester", Details = new[] { new cOrderDetail { BoughtDictionary = "dict_enit", Version_ = 700 } } };
        li.SaveThis(li);
        var loaded = li.LoadThis();
        Assert.Equal("Tester", loaded.Order.CustomerName);
        Assert.Equal("dict_enit", loaded.Order.Details[0].BoughtDictionary);
        Assert.Equal("AAAAA-BBBBB", loaded.ActivationCode);

        loaded.DeleteThisActivationCode("AAAAA-BBBBB");
        Assert.Equal(string.Empty, loaded.ActivationCode);
        Assert.Empty(loaded.ActivationCodes);

        loaded.DeleteThis(true);
        Assert.Null(loaded.Order);
        Assert.Null(li.LoadThis());
    }

    // The type selector takes a registered PC as this one only above 11001: same disk and name,
    // and the same user or network.
    [Fact]
    public void PCComparer_ScoresMatchingFields()
    {
        var a = new cWhoAreYou { HardDisk = "1234", PCName = "PC", UserName = "u", NetworkName = "n", OS = "os" };
        var c = new cPCComparer();
        Assert.Equal(11111, c.Compare(a, a));
        Assert.True(c.Compare(a, new cWhoAreYou { HardDisk = "1234", PCName = "pc", UserName = "x", NetworkName = "n", OS = "y" }) > 11001);
        Assert.False(c.Compare(a, new cWhoAreYou { HardDisk = "1234", PCName = "PC", UserName = "x", NetworkName = "y", OS = "os" }) > 11001);
        Assert.Equal(0, c.Compare(a, new cWhoAreYou()));
    }
}
