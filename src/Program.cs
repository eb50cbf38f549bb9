#region Using...

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Inssider
{
    /// <summary>
    /// Starts the program with its main window placed as the config file says
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Preferences.LoadConfig();
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// Makes the main window from the preferences, and saves them again when it closes
        /// </summary>
        internal static Form CreateMainForm()
        {
            Form mainForm = new Form();
            mainForm.StartPosition = FormStartPosition.Manual;
            mainForm.Location = new Point(Preferences.WindowLocationX, Preferences.WindowLocationY);
            mainForm.Size = new Size(Preferences.WindowSizeX, Preferences.WindowSizeY);
            mainForm.WindowState = Preferences.WindowState;
            mainForm.FormClosing += delegate
            {
                // A minimized or maximized window keeps its normal bounds in RestoreBounds.
                Rectangle bounds = mainForm.WindowState == FormWindowState.Normal ? mainForm.Bounds : mainForm.RestoreBounds;
                Preferences.WindowLocationX = bounds.X;
                Preferences.WindowLocationY = bounds.Y;
                Preferences.WindowSizeX = bounds.Width;
                Preferences.WindowSizeY = bounds.Height;
                Preferences.WindowState = mainForm.WindowState;
                Preferences.SaveConfig();
            };
            return mainForm;
        }
    }
}
