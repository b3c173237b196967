/*
 * Tests helpers from the Translator library: lookup of command-line switches and their values, the
 * two boolean readers, saving and loading proxy settings, serialisation that fails without
 * throwing on write, and reading a file's first line. Tests that touch files work in a fresh
 * temporary folder or clear the proxy file before and after, so each leaves nothing behind.
 */
using System;
using System.IO;
using ClueUpdater;
using Translator;
using Xunit;

public class TranslatorTests
{
    /// <summary>
    /// This class carries no Serializable attribute; it is handed to the serialiser so that the
    /// write fails.
    /// </summary>
    class NotSerialisable { }

    [Fact]
    public void Switches_AreFoundIgnoringCase_WithOrWithoutValue()
    {
        // Switch names are matched ignoring case and with either a / or a - prefix; the value is
        // whatever follows the =.
        string[] args = { "Clue.exe", "/clueprEFERREDserver=  \"host1\" ", "-Clear", "/WithStartMenu=No", "/AutomaticUpdates_Enabled=1", "/WithBar" };

        Assert.True(csOtherStuff.ThereIsThisParam(args, TheClueProgramCommands.CluePreferredServer));
        // With true, the value "  \"host1\" " is trimmed of spaces and quotes to "host1"; with
        // false the raw text is returned.
        Assert.Equal("host1", csOtherStuff.GetThisParamValue(args, TheClueProgramCommands.CluePreferredServer, true));
        Assert.Equal("  \"host1\" ", csOtherStuff.GetThisParamValue(args, TheClueProgramCommands.CluePreferredServer, false));
        Assert.True(csOtherStuff.ThereIsThisParam(args, TheClueProgramCommands.Clear));
        // A switch given without =value is found, but its value is empty.
        Assert.Equal(string.Empty, csOtherStuff.GetThisParamValue(args, TheClueProgramCommands.Clear, true));
        Assert.False(csOtherStuff.ThereIsThisParam(args, TheClueProgramCommands.Proxy));
        // The first element, the executable name, is never taken as a switch.
        Assert.False(csOtherStuff.ThereIsThisParam(args, "Clue.exe"));
        Assert.Equal(string.Empty, csOtherStuff.GetThisParamValue(args, TheClueProgramCommands.Proxy, true));
    }

    [Fact]
    public void BoolReaders_NegativeIsFalseOnlyForNo_PositiveIsTrueOnlyForYes()
    {
        // Negative turns false only for No, 0 and false; Positive turns true only for 1 and YES,
        // in any case; "maybe" leaves each at its default.
        string[] args = { "Clue.exe", "/WithStartMenu=No", "/WithDesktopShortcut=0", "/ProxyUI=false", "/AutomaticUpdates_Enabled=1", "/Options=YES", "/Clear=maybe", "/WithBar" };

        Assert.False(csOtherStuff.GetThisParamValue_ToBoolNegative(args, TheClueProgramCommands.WithStartMenu, true));
        Assert.False(csOtherStuff.GetThisParamValue_ToBoolNegative(args, TheClueProgramCommands.WithDesktopShortcut, true));
        Assert.False(csOtherStuff.GetThisParamValue_ToBoolNegative(args, TheClueProgramCommands.ProxyUI, true));
        Assert.True(csOtherStuff.GetThisParamValue_ToBoolNegative(args, TheClueProgramCommands.Clear, true));
        // A switch without a value, or no switch at all: Negative stays true, Positive stays false.
        Assert.True(csOtherStuff.GetThisParamValue_ToBoolNegative(args, TheClueProgramCommands.WithBar, true));
        Assert.True(csOtherStuff.GetThisParamValue_ToBoolNegative(args, TheClueProgramCommands.Proxy, true));
        Assert.False(csOtherStuff.GetThisParamValue_ToBoolPositive(args, TheClueProgramCommands.WithBar, true));
        Assert.False(csOtherStuff.GetThisParamValue_ToBoolPositive(args, TheClueProgramCommands.Proxy, true));

        Assert.True(csOtherStuff.GetThisParamValue_ToBoolPositive(args, TheClueProgramCommands.AutomaticUpdates_Enabled, true));
        Assert.True(csOtherStuff.GetThisParamValue_ToBoolPositive(args, TheClueProgramCommands.Options, true));
        Assert.False(csOtherStuff.GetThisParamValue_ToBoolPositive(args, TheClueProgramCommands.Clear, true));
    }

    [Fact]
    public void Proxy_IsSavedAndLoadedBack_ThroughSerialisation()
    {
        // The proxy file is cleared before the save and in finally, so a file from another run
        // cannot leak in or be left behind.
        cProxyGetter.DeleteFile();
        try
        {
            cProxy p = new cProxy();
            p.Address = "127.0.0.1:3128";
            p.User = "u";
            p.IsSetted = true;

            Assert.True(cProxyGetter.SaveToFile(p));
            cProxy r = cProxyGetter.LoadFromFile();

            Assert.Equal("127.0.0.1:3128", r.Address);
            Assert.Equal("u", r.User);
            Assert.True(r.IsSetted);
        }
        finally
        {
            cProxyGetter.DeleteFile();
        }
    }

    [Fact]
    public void Serialisation_FailsCleanly()
    {
        string dir = Path.Combine(Path.GetTempPath(), "TranslatorTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            string f = Path.Combine(dir, "garbage.bin");
            File.WriteAllText(f, "not serialised");

            // A failed write returns false, while reading garbage or a missing file throws.
            Assert.False(cIO.FileStream_Serialize_And_Close(Path.Combine(dir, "o.bin"), new NotSerialisable()));
            Assert.ThrowsAny<Exception>(() => cIO.FileStream_DeSerialize_And_Close(f));
            Assert.ThrowsAny<Exception>(() => cIO.FileStream_DeSerialize_And_Close(Path.Combine(dir, "missing.bin")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ReadLine_GivesFirstLine_OrEmptyWhenMissingOrEmpty()
    {
        string dir = Path.Combine(Path.GetTempPath(), "TranslatorTests_" + Guid.NewGuid().ToString("N"));
        try
        {
            // The sub folder does not exist beforehand, so the read succeeding shows the write
            // created it.
            string f = Path.Combine(dir, "sub", "ServerPath.db");
            cIO.StreamWriter_Write_And_Close(f, false, "first\r\nsecond", true);
            bool read = false;

            // Only the text before the first line break comes back, and the ref flag reports that
            // a line was read.
            Assert.Equal("first", cIO.StreamReader_ReadLine_And_Close(f, ref read));
            Assert.True(read);

            // A missing file gives an empty string and resets the flag to false.
            Assert.Equal(string.Empty, cIO.StreamReader_ReadLine_And_Close(Path.Combine(dir, "missing.db"), ref read));
            Assert.False(read);

            cIO.StreamWriter_Write_And_Close(f, false, string.Empty, true);
            // The overload without the flag also returns an empty string for an empty file.
            Assert.Equal(string.Empty, cIO.StreamReader_ReadLine_And_Close(f));
        }
        finally
        {
            // The folder exists only if a write made it, so it is checked before deletion.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
