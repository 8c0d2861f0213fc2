using System;
using System.Windows.Forms;

namespace CalriNia
{
    static class Program
    {
        /// <summary>
        /// The editor's entry point: runs the main form.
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
