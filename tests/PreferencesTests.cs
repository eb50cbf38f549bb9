/*
 * Tests check that Preferences reads and writes config.ini in a new temporary directory for each
 * test. They also check that the window from Program.CreateMainForm opens at the loaded bounds and
 * writes its final bounds back when it closes. The constructor points BaseDirectory at that
 * directory, so LoadConfig and SaveConfig use only this test's file. Because the settings are
 * static, values carry across a save and a later load, which is how the round trip is checked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Inssider;
using Xunit;

// Preferences is static, so every test lives in this one class, which xunit runs one test at a time.
public class PreferencesTests
{
    /// <summary>
    /// Path of config.ini inside this test's directory; tests write it before LoadConfig or read it
    /// after SaveConfig.
    /// </summary>
    private readonly string configPath;

    public PreferencesTests()
    {
        // A new GUID-named directory per test keeps one test's file out of another's.
        Preferences.BaseDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Preferences.BaseDirectory);
        configPath = Path.Combine(Preferences.BaseDirectory, "config.ini");
    }

    [Fact]
    public void LoadReadsBothSeparatorsAndSkipsUnknownKeysAndBlankLines()
    {
        // Mixes '|' and ',' separators, a blank line and an unknown key to show that loading
        // accepts all of them.
        File.WriteAllLines(configPath, new[] {
            "UsesBeforeReminder|5", "WindowLocationX,70", "WindowSizeY|480", "", "SomethingElse|1",
            "WindowState|Maximized", "DisplaySpeed,False", "InactiveNetworkTimeout|15" });

        Preferences.LoadConfig();

        // The file says 5 but 4 is expected, so loading counts one off the stored value.
        Assert.Equal(4, Preferences.UsesBeforeUpdateReminder);
        Assert.Equal(70, Preferences.WindowLocationX);
        Assert.Equal(480, Preferences.WindowSizeY);
        Assert.Equal(FormWindowState.Maximized, Preferences.WindowState);
        Assert.False(Preferences.displaySpeedColumn);
        // The stored 15 is read as minutes.
        Assert.Equal(TimeSpan.FromMinutes(15), Preferences.inactiveNetworkTimeout);
    }

    [Fact]
    public void SaveWritesEverySettingThatLoadReadsBack()
    {
        Preferences.UsesBeforeUpdateReminder = 3;
        Preferences.WindowSizeX = 640;
        Preferences.WindowState = FormWindowState.Minimized;
        Preferences.displayFirstSeenColumn = false;
        Preferences.inactiveNetworkTimeout = TimeSpan.FromSeconds(90);

        Preferences.SaveConfig();

        string[] lines = File.ReadAllLines(configPath);
        Assert.Contains("WindowSizeX|640", lines);
        Assert.Contains("WindowState|Minimized", lines);
        Assert.Contains("DisplayFirstSeen|False", lines);
        // 90 seconds is written as 1, in whole minutes, so the reload below gives one minute
        // rather than 90 seconds.
        Assert.Contains("InactiveNetworkTimeout|1", lines);
        // Changing these values first means the asserts after LoadConfig can only pass if the
        // values came from the file.
        Preferences.WindowSizeX = 0;
        Preferences.WindowState = FormWindowState.Normal;
        Preferences.displayFirstSeenColumn = true;

        Preferences.LoadConfig();

        // Saved as 3 and reloaded as 2, one counted off on load.
        Assert.Equal(2, Preferences.UsesBeforeUpdateReminder);
        Assert.Equal(640, Preferences.WindowSizeX);
        Assert.Equal(FormWindowState.Minimized, Preferences.WindowState);
        Assert.False(Preferences.displayFirstSeenColumn);
        Assert.Equal(TimeSpan.FromMinutes(1), Preferences.inactiveNetworkTimeout);
    }

    [Fact]
    public void LoadKeepsCurrentValuesWhereTheFileGivesNone()
    {
        Preferences.WindowLocationY = 123;
        // The fresh directory has no config file yet, so the current value is kept.
        Preferences.LoadConfig();
        Assert.Equal(123, Preferences.WindowLocationY);

        Preferences.WindowState = FormWindowState.Minimized;
        // An unrecognised state name leaves WindowState as it was, while a stored 0 is expected
        // back as 0.
        File.WriteAllLines(configPath, new[] { "UsesBeforeReminder|0", "WindowState|Huge" });
        Preferences.LoadConfig();
        Assert.Equal(0, Preferences.UsesBeforeUpdateReminder);
        Assert.Equal(FormWindowState.Minimized, Preferences.WindowState);
    }

    [Fact]
    public void MainWindowOpensWhereTheFileSaysAndSavesWhereItWasLeft()
    {
        File.WriteAllLines(configPath, new[] {
            "WindowLocationX|100", "WindowLocationY|50", "WindowSizeX|400", "WindowSizeY|300", "WindowState|Normal" });
        Preferences.LoadConfig();

        using (Form mainForm = Program.CreateMainForm())
        {
            mainForm.Show();
            Assert.Equal(new Rectangle(100, 50, 400, 300), mainForm.Bounds);
            mainForm.Location = new Point(150, 80);
            // Closing raises FormClosing, whose handler saves the moved location.
            mainForm.Close();
        }

        string[] lines = File.ReadAllLines(configPath);
        Assert.Contains("WindowLocationX|150", lines);
        Assert.Contains("WindowLocationY|80", lines);
        // The size was not changed, so 400 is still written.
        Assert.Contains("WindowSizeX|400", lines);
    }
}
