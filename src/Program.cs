/*
 * Starts the desktop app by showing the Battle form and running the message loop until that form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace ksis_4a
{
    static class Program
    {
        /// <summary>
        /// Opens the Battle window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Visual styles and the text-rendering default must be set before any window is
            // created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Battle());
        }
    }
}
