using System;
using System.Windows.Forms;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// Starts the real plug-in in a Form, as the host does, with a new model "V1" in edit mode.
    /// </summary>
    public class PluginFixture : IDisposable
    {
        internal readonly Form Form = new Form();
        internal readonly global::BuildingModeller.BuildingModeller Plugin = new global::BuildingModeller.BuildingModeller();
        internal readonly RecordingHost Host = new RecordingHost();

        public PluginFixture()
        {
            Plugin.Dock = DockStyle.Fill;
            Form.Size = new System.Drawing.Size(1000, 700);
            Form.Controls.Add(Plugin);
            Form.Show();
            Host.Client = Plugin;
            Plugin.ClientSetBMHost(Host);
            Plugin.ClientInitNewBM("V1", "Variant 1");
            Plugin.ClientEndInitNewBM();
            Plugin.ClientSetMode(4);
        }

        internal IBuildingModeller Client
        {
            get { return Plugin; }
        }

        /// <summary>The plug-in's private field of that name, for what only the screen shows.</summary>
        internal T Field<T>(string strName) where T : class
        {
            return typeof(global::BuildingModeller.BuildingModeller).GetField(strName,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Plugin) as T;
        }

        /// <summary>Calls the plug-in's private method of that name, as its event wiring does.</summary>
        internal object Call(string strName, params object[] aArgs)
        {
            return typeof(global::BuildingModeller.BuildingModeller).GetMethod(strName,
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Plugin, aArgs);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
