using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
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
        public void DeletingAnElementReportsSuccess()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);

                Assert.True(f.Client.ClientDeleteBMElement("V1", "Z1"));
                Assert.Null(Saved(f).SelectSingleNode("//element[@bmid='Z1']"));
                Assert.False(f.Client.ClientDeleteBMElement("V1", "Z1"));
            }
        }

        [Fact]
        public void SkinColoursTheMenuBorderAndPressedButtonFromTheirOwnValues()
        {
            using (PluginFixture f = new PluginFixture())
            {
                // Every parameter gets its own colour: 0xFF000000 plus its position.
                int[] a = Enumerable.Range(1, 29).Select(i => unchecked((int)0xFF000000) + i).ToArray();
                f.Client.ClientSetUISkin(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9], a[10], a[11], a[12],
                    a[13], a[14], a[15], a[16], a[17], a[18], a[19], a[20], a[21], a[22], a[23], a[24], a[25], a[26], a[27], a[28]);

                ProfessionalColorTable oTable = (f.Field<ContextMenuStrip>("contextMenuGeneral").Renderer as ToolStripProfessionalRenderer).ColorTable;
                Assert.Equal(a[24], oTable.MenuBorder.ToArgb());
                Assert.Equal(a[1], oTable.MenuItemBorder.ToArgb());
                Assert.Equal(a[14], oTable.ButtonPressedGradientBegin.ToArgb());
                Assert.Equal(a[16], oTable.ButtonSelectedGradientBegin.ToArgb());
            }
        }

        [Fact]
        public void ColdFilterLabelsShowTheirOwnTexts()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientSetLanguage("en-US"));

                Assert.Equal(BMStaticMethods.GetLanguageString("filterDCCold"), f.Field<Control>("filterDCColdLabel").Text);
                Assert.Equal(BMStaticMethods.GetLanguageString("filterGUCold"), f.Field<Control>("filterGUColdLabel").Text);
                Assert.NotEqual(f.Field<Control>("filterDCColdLabel").Text, f.Field<Control>("filterGUColdLabel").Text);
            }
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
    }
}
