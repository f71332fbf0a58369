/*
 * Shows Form1. With a /design argument it instead runs DesignerLoader and prints the C# that the
 * designer generated, without opening any window.
 */
using System;
using System.Windows.Forms;

namespace LocalizerDotNetWinForms.Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (Array.IndexOf(args, "/design") >= 0)
            {
                var loader = new DesignerLoader();
                loader.Design();
                Console.Write(loader.Code);
                return;
            }
            Application.Run(new Form1());
        }
    }
}
