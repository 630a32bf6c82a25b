using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;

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

        /// <summary>Raises the control's event of that name, as Windows does.</summary>
        internal static void Raise(Control oControl, string strEvent, EventArgs e)
        {
            typeof(Control).GetMethod("On" + strEvent, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(oControl, new object[] { e });
        }

        /// <summary>Drags the library master over the control and drops it at oClientPoint, as the mouse does.</summary>
        internal static void Drop(Control oTarget, NMaster oMaster, Point oClientPoint)
        {
            NNodeList oMasters = new NNodeList();
            oMasters.Add(oMaster);
            object oPayload = Activator.CreateInstance(typeof(NLibraryDataObject), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null, new object[] { oMasters }, null);
            Point oScreen = oTarget.PointToScreen(oClientPoint);
            DragDropEffects eAllowed = DragDropEffects.Copy | DragDropEffects.Move;
            DragEventArgs e = new DragEventArgs(new DataObject("Library Data Object", oPayload), 0, oScreen.X, oScreen.Y, eAllowed, eAllowed);
            Raise(oTarget, "DragEnter", e);
            Raise(oTarget, "DragOver", e);
            Raise(oTarget, "DragDrop", e);
        }

        /// <summary>The navigation tree node of the element with that id, or null.</summary>
        internal TreeNode TreeNodeOf(string strId)
        {
            return Find(Field<TreeView>("navigationTree").Nodes, strId);
        }

        static TreeNode Find(TreeNodeCollection oNodes, string strId)
        {
            foreach (TreeNode oNode in oNodes)
            {
                BMElement oElement = oNode.Tag as BMElement;
                if (oElement != null && oElement.BMId == strId)
                    return oNode;
                TreeNode oFound = Find(oNode.Nodes, strId);
                if (oFound != null)
                    return oFound;
            }
            return null;
        }

        /// <summary>
        /// Ctrl+Z in the drawing, as the keyboard delivers it (character 26). An undo that fails
        /// shows a message box: it is closed and the test fails, instead of waiting for it.
        /// </summary>
        internal void CtrlZ()
        {
            bool bFailed = false;
            using (Timer oTimer = new Timer())
            {
                oTimer.Interval = 100;
                oTimer.Tick += delegate
                {
                    foreach (Form oForm in Application.OpenForms)
                        if (oForm is global::BuildingModeller.Forms.BMMessageBox && oForm.Visible)
                        {
                            bFailed = true;
                            oForm.Close();
                            return;
                        }
                };
                oTimer.Start();
                Raise(Field<Control>("view"), "KeyPress", new KeyPressEventArgs((char)26));
            }
            Xunit.Assert.False(bFailed, "the undo failed");
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
