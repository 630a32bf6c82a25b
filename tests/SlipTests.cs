using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Nevron.Diagram;
using Xunit;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// The slips mended in place: each test fails when its slip comes back.
    /// </summary>
    public class SlipTests
    {
        private static XmlDocument Saved(PluginFixture f)
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.LoadXml(f.Client.ClientSaveToXml());
            return oDoc;
        }

        [Fact]
        public void ConnectionDrawnFromCircuitToGenerationUnitIsNamedAfterTheUnit()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementGeneration(0, "V1", "G1", "Boiler", "", false);
                f.Client.ClientAddBMElementDistribution(0, "V1", "D1", "Radiators", "", false);
                BMVariant oVariant = f.Field<BMVariant>("m_oVariant");

                // The user drags from the circuit to the unit; the connection runs the other way.
                f.Call("BuildingModeller_connected", BMStaticMethods.GetElement(oVariant.Overview, "D1"), BMStaticMethods.GetElement(oVariant.Overview, "G1"));

                Assert.Contains(f.Host.Calls, c => c.StartsWith("Connected(") && c.Contains(", Boiler, "));
            }
        }

        [Fact]
        public void ClosedSubviewIsNotSavedAndUndoBringsItBack()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                // The user confirms the dialog that chooses what the new subview shows.
                Timer oTimer = new Timer();
                oTimer.Interval = 200;
                oTimer.Tick += (s, e) => { foreach (Form oForm in Application.OpenForms.OfType<BMSelectSubviewElements>().ToArray()) oForm.Close(); };
                oTimer.Start();
                f.Call("UIAddNewSubView");
                oTimer.Stop();
                Assert.Equal(2, Saved(f).SelectNodes("//views/view").Count);

                // The user closes the subview with its tab's close button.
                f.Call("xtraTabControl1_CloseButtonClick", null, EventArgs.Empty);
                Assert.Equal(1, Saved(f).SelectNodes("//views/view").Count);

                f.Call("BMHistory_undoTransaction", BMHistory.PopLastTransaction());
                Assert.Equal(2, Saved(f).SelectNodes("//views/view").Count);
            }
        }

        [Fact]
        public void ElementMenuOfANonResidentialZoneAfterAResidentialOneShowsItsFourthACLevel()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 1, "w01_ResidentialBuilding_EFH", false, "V1", "Z1", "Home", "", false);
                f.Client.ClientAddBMElementZone(1, 3, "", false, "V1", "Z2", "Office", "", false);
                BMVariant oVariant = f.Field<BMVariant>("m_oVariant");
                ContextMenuStrip oMenu = f.Field<ContextMenuStrip>("contextMenuElement");

                f.Call("BuildingModeller_showContextMenu", BMStaticMethods.GetElement(oVariant.Overview, "Z1"));
                oMenu.Close();
                f.Call("BuildingModeller_showContextMenu", BMStaticMethods.GetElement(oVariant.Overview, "Z2"));
                oMenu.Close();

                Assert.Equal(3, f.Field<ToolStripComboBox>("contextMenuElementACConditioningComboBox").SelectedIndex);
            }
        }

        [Fact]
        public void UndoingANewSubElementDeletesItAsASubElement()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementGeneration(1, "V1", "G1", "DHW unit", "", false);
                f.Client.ClientInitDetailView(2);
                f.Client.ClientEndInitDetailView();
                // The host answers a new sub-element with its detail-view element.
                f.Host.OnCreateSubElement = (iType, strConfig) => f.Client.ClientAddDetailViewElement("S1", "Boiler", "", iType, strConfig);
                NDrawingDocument oDetail = f.Field<NDrawingDocument>("m_oDetailView");

                // A DHW generator (6) dragged in from the library, as the drop tool reports it.
                f.Call("BuildingModeller_newSubElementDragged", 6, "DHWConventionalBoiler_1");
                Assert.Equal(1, oDetail.ActiveLayer.ChildrenCount(null));

                f.Call("BMHistory_undoTransaction", BMHistory.PopLastTransaction());
                Assert.Contains("ElementDeleted(" + (5 + (6 << 16)) + ", S1)", f.Host.Calls);
                Assert.Equal(0, oDetail.ActiveLayer.ChildrenCount(null));
            }
        }
    }
}
