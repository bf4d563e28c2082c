using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evraro.ProjectManage;

namespace Project
{
    public static class Program
    {
        /// <summary>
        /// What the installer registered for the product.
        /// </summary>
        public static InstallInfo InstallInfo { get; private set; }

        /// <summary>
        /// The news client: the product's install info, then its main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The product key is the executable's Comments, as SyncUpdate reads it.
            InstallInfo = new InstallInfo(FileVersionInfo.GetVersionInfo(Application.ExecutablePath).Comments);
            Deploy.GetInstallInfo(InstallInfo);
            Application.EnableVisualStyles();
            Application.Run(new MainForm(InstallInfo));
        }
    }
}
