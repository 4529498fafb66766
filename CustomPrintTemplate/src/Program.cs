/*
 * Runs MainForm as the main window; Main returns once it closes.
 */
using System;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for clipboard and dialogs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
