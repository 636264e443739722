using System;
using System.Windows.Forms;

namespace TapasApp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Form skins are enabled before the main form is created so that the form picks them
            // up.
            DevExpress.Skins.SkinManager.EnableFormSkins();
            Application.Run(new MainForm());
        }
    }
}
