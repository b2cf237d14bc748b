using System;
using System.Windows.Forms;

namespace Argos_3D_P100_Visualizer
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
            Application.Run(new Argos3dP100VisualizerForm());
        }
    }
}
