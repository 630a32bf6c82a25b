using System;
using System.Windows.Forms;
using BuildingModeller;

namespace BuildingModellerHost
{
    /// <summary>
    /// The shortest host: shows the real plug-in docked in a Form and starts one model in an
    /// edit mode. Everything the plug-in reports comes out on standard output.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form oForm = new Form();
            oForm.Text = "BuildingModeller";
            oForm.Size = new System.Drawing.Size(1200, 800);

            global::BuildingModeller.BuildingModeller oPlugin = new global::BuildingModeller.BuildingModeller();
            oPlugin.Dock = DockStyle.Fill;
            oForm.Controls.Add(oPlugin);

            IBuildingModeller oClient = oPlugin;
            oClient.ClientSetBMHost(new ConsoleHost(oClient, "V1"));
            oClient.ClientInitNewBM("V1", "Variant 1");
            oClient.ClientEndInitNewBM();
            // 4 = EditVariantOverview: every add item of the context menu and the library are usable.
            oClient.ClientSetMode(4);

            Application.Run(oForm);
        }
    }
}
