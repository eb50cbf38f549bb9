/*
 * Keeps the program's settings in static fields that start with built-in defaults, and persists
 * them as key|value lines in config.ini in the parent of the executable's folder. The static
 * constructor fixes that folder before any member is used. LoadConfig overwrites the defaults for
 * each key it recognises, and SaveConfig rewrites the whole file in the same format, so a save
 * followed by a load round-trips the values. Each load also counts the update-reminder counter
 * down by one.
 */
#region Using...

using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

#endregion

namespace Inssider
{
    /// <summary>
    /// Retrieves and stores config info in an INI file
    /// </summary>
    internal static class Preferences
    {
        internal static string BaseDirectory;
        /// <summary>
        /// The counter starts at the constant below; its declaration order does not matter, because
        /// a const is a compile-time value.
        /// </summary>
        internal static int UsesBeforeUpdateReminder = USES_BETWEEN_UPDATE_REMINDER;
        internal const int USES_BETWEEN_UPDATE_REMINDER = 5;
        internal static int WindowLocationX = 32;
        internal static int WindowLocationY = 32;
        internal static int WindowSizeX = 800;
        internal static int WindowSizeY = 600;
        internal static FormWindowState WindowState = FormWindowState.Normal;

        //preferences
        internal static bool displayMacColumn = true;
        internal static bool displaySsidColumn = true;
        internal static bool displayChannelColumn = true;
        internal static bool displaySignalColumn = true;
        internal static bool displaySecurityColumn = true;
        internal static bool displayNetworkColumn = true;
        internal static bool displaySpeedColumn = true;
        internal static bool displayFirstSeenColumn = true;
        internal static bool displayLastSeenColumn = true;
        /// <summary>
        /// Zero until a saved value is loaded; it is stored and read as whole minutes.
        /// </summary>
        internal static TimeSpan inactiveNetworkTimeout = TimeSpan.Zero;

        /// <summary>
        /// Runs once before the first access to any member, so BaseDirectory is ready before
        /// LoadConfig or SaveConfig build a path from it.
        /// </summary>
        static Preferences()
        {
            string executableDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            // Steps one level above the executable's folder: an executable in X\bin gives a base
            // directory of X.
            BaseDirectory = Directory.GetParent(executableDirectory).ToString();
            // Debug.WriteLine only emits in builds that define DEBUG.
            Debug.WriteLine(BaseDirectory);
        }

        /// <summary>
        /// Loads preferences from the INI file
        /// </summary>
        internal static void LoadConfig()
        {
            try
            {
                // Only IOException is caught below, so a missing or unreadable file leaves every
                // default in place. A value that fails to parse throws a different exception type,
                // which is not caught here.
                using (StreamReader sr = new StreamReader(BaseDirectory + @"\config.ini"))
                {
                    string lineString;
                    while ((lineString = sr.ReadLine()) != null)
                    {
                        // A line splits on either a comma or a pipe, so a value containing a comma
                        // would be cut at that comma.
                        char[] delimiters = new char[] { ',', '|' };
                        string[] lineArr = lineString.Split(delimiters);

                        // Keys that match no case are ignored. The blank line SaveConfig writes
                        // splits into a single empty string, so it matches nothing and is skipped.
                        switch (lineArr[0])
                        {
                            case "UsesBeforeReminder":
                                UsesBeforeUpdateReminder = Int32.Parse(lineArr[1]);
                                // Counts down once per load and stops at zero. A stored 3 becomes
                                // 2, and a stored 0 stays 0.
                                if (UsesBeforeUpdateReminder > 0)
                                    UsesBeforeUpdateReminder--;

                                break;
                            case "WindowLocationX":
                                WindowLocationX = Int32.Parse(lineArr[1]);
                                break;
                            case "WindowLocationY":
                                WindowLocationY = Int32.Parse(lineArr[1]);
                                break;
                            case "WindowSizeX":
                                WindowSizeX = Int32.Parse(lineArr[1]);
                                break;
                            case "WindowSizeY":
                                WindowSizeY = Int32.Parse(lineArr[1]);
                                break;
                            case "WindowState":

                                // Text other than these three names leaves WindowState unchanged.
                                switch (lineArr[1])
                                {
                                    case "Normal":
                                        WindowState = FormWindowState.Normal;
                                        break;
                                    case "Minimized":
                                        WindowState = FormWindowState.Minimized;
                                        break;
                                    case "Maximized":
                                        WindowState = FormWindowState.Maximized;
                                        break;
                                }
                                break;
                            case "DisplayMAC":
                                displayMacColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplaySSID":
                                displaySsidColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplayChannel":
                                displayChannelColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplaySignal":
                                displaySignalColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplaySecurity":
                                displaySecurityColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplayNetwork":
                                displayNetworkColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplaySpeed":
                                displaySpeedColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplayLastSeen":
                                displayLastSeenColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "DisplayFirstSeen":
                                displayFirstSeenColumn = Boolean.Parse(lineArr[1]);
                                break;
                            case "InactiveNetworkTimeout":
                                // A stored 15 gives a 15-minute timeout.
                                inactiveNetworkTimeout = TimeSpan.FromMinutes(Int32.Parse(lineArr[1]));
                                break;
                        }
                    }
                }
            }
            catch (IOException)
            {
                // don't mind....we don't have to load the config each time.
            }

        }

        /// <summary>
        /// Saves the config file.
        /// </summary>
        internal static void SaveConfig()
        {
            // CreateText replaces any existing file, so the file is rebuilt in full from the
            // current fields on each save.
            StreamWriter aFile = File.CreateText(BaseDirectory + @"\config.ini");
            // Writes the count already lowered by LoadConfig, so the next load lowers it again.
            // For example, 5 is saved as 4 after one load, and reads back as 3.
            aFile.WriteLine("UsesBeforeReminder|" + UsesBeforeUpdateReminder);
            //preference saving
            aFile.WriteLine("WindowLocationX|" + WindowLocationX);
            aFile.WriteLine("WindowLocationY|" + WindowLocationY);
            aFile.WriteLine("WindowSizeX|" + WindowSizeX);
            aFile.WriteLine("WindowSizeY|" + WindowSizeY);
            // An enum converts to its member name here, which yields exactly the Normal, Minimized
            // or Maximized text that LoadConfig matches.
            aFile.WriteLine("WindowState|" + WindowState);
            aFile.WriteLine();
            // Booleans are written as True or False, which Boolean.Parse accepts when the file is
            // loaded again.
            aFile.WriteLine("DisplayMAC|" + displayMacColumn);
            aFile.WriteLine("DisplaySSID|" + displaySsidColumn);
            aFile.WriteLine("DisplayChannel|" + displayChannelColumn);
            aFile.WriteLine("DisplaySignal|" + displaySignalColumn);
            aFile.WriteLine("DisplaySpeed|" + displaySpeedColumn);
            aFile.WriteLine("DisplaySecurity|" + displaySecurityColumn);
            aFile.WriteLine("DisplayNetwork|" + displayNetworkColumn);
            aFile.WriteLine("DisplayLastSeen|" + displayLastSeenColumn);
            aFile.WriteLine("DisplayFirstSeen|" + displayFirstSeenColumn);
            // The cast drops fractional minutes, so a 90.5-minute timeout is saved as 90.
            aFile.WriteLine("InactiveNetworkTimeout|" + (int)inactiveNetworkTimeout.TotalMinutes);

            aFile.Close();
        }
    }
}
