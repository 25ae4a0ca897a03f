/*
 * Starts the Windows Forms application, setting visual styles and GDI text rendering before any
 * window exists, then runs Form1's message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace SensorShowEthernet
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
