/*
 * Entry point that runs the Main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace WebHelper
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
