/*
 * xUnit tests that drive the building modeller through the fixture's Client calls and then check
 * the state those calls leave behind: the current variant, its elements and connections, the
 * drawing view, the tab control and the element tree. Each test creates its own PluginFixture
 * inside a using block, so the calls of one test never see another test's model. The helpers look
 * the current variant up again on every call, so they follow a variant switch or a reload. Most
 * assertions compare an element's warning tooltip and marker, or the set of connections, before
 * and after one host call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Xunit;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// The model jobs the host drives through IBuildingModeller (A2-A10), and the rules they rest on.
    /// </summary>
    public class ModelTests
    {
        #region Helpers

        // Zone conditioning (enumConditioningByStaticSystems / enumAirConditioning) and type codes.
        const int STATIC_NONE = 0, STATIC_HEAT = 1, STATIC_COOL = 2, STATIC_BOTH = 3;
        const int AC_NONE = 0, AC_HEATING = 2;
        const int DC_HEAT = 0, DC_DHW = 1, DC_COLD = 2, DC_AC_HEAT = 4;
        /// <summary>
        /// GU_PV is the generation type that a variant accepts only once; see the PV check in the
        /// element test.
        /// </summary>
        const int GU_HEAT = 0, GU_AC = 3, GU_PV = 6;
        const int TC_HEATING_COIL = 1;

        /// <summary>
        /// Fetches the fixture's m_oVariant field through its Field helper; the tests treat this as
        /// the variant the drawing currently shows.
        /// </summary>
        static BMVariant Variant(PluginFixture f)
        {
            return f.Field<BMVariant>("m_oVariant");
        }

        /// <summary>
        /// Looks up an element by id in the current variant's overview. The tests expect null when
        /// the id is unknown or the element has been removed.
        /// </summary>
        static BMElement Element(PluginFixture f, string strId)
        {
            return BMStaticMethods.GetElement(Variant(f).Overview, strId);
        }

        /// <summary>
        /// Gathers every connection in the overview into an array, in the order the overview lists
        /// them. One test depends on that order, where the second connection made is read at index
        /// 1.
        /// </summary>
        static BMConnection[] Connections(PluginFixture f)
        {
            // The filter keeps only connection nodes, so shapes, markers and elements are left out
            // of the result.
            NNodeList oList = Variant(f).Overview.Children(BMFilters.FilterBMConnection);
            BMConnection[] aResult = new BMConnection[oList.Count];
            for (int i = 0; i < oList.Count; i++)
                aResult[i] = (BMConnection)oList[i];
            return aResult;
        }

        /// <summary>The text a shape shows (its default label).</summary>
        static string Label(NShape oShape)
        {
            // Looks the Text property up on NShape itself, so it reads that property as NShape
            // declares it, even for a subclass such as a connection or an element.
            return (string)typeof(NShape).GetProperty("Text").GetValue(oShape, null);
        }

        static string Text(string strKey)
        {
            // Warning tooltips are built from these language strings. Comparing against them keeps
            // the tests independent of the texts themselves.
            return BMStaticMethods.GetLanguageString(strKey);
        }

        static NShape Marker(BMElement oElement)
        {
            // The warning marker is a separate shape; its Visible flag and fill show whether the
            // element currently warns.
            return oElement.GetWarningShape();
        }

        static Color MarkerColor(BMElement oElement)
        {
            // The cast assumes a solid colour fill. Any other fill style throws
            // InvalidCastException and fails the test.
            return ((NColorFillStyle)Marker(oElement).Style.FillStyle).Color;
        }

        static bool Near(float a, float b)
        {
            // Uses a strict 0.01 tolerance, so 5.005 and 5 count as near, while 5.02 and 5 do not.
            return Math.Abs(a - b) < 0.01f;
        }

        /// <summary>True when the point lies on the outline of the element's box.</summary>
        static bool OnEdge(NPointF oPoint, BMElement oElement)
        {
            // x and y are the box's top-left corner; r and b are its right and bottom edges, taken
            // from width and height.
            float x = oElement.Location.X, y = oElement.Location.Y, r = x + oElement.Width, b = y + oElement.Height;
            // Widens the box by 0.01 on every side so a point lying exactly on the outline still
            // counts as inside.
            bool bInside = oPoint.X > x - 0.01f && oPoint.X < r + 0.01f && oPoint.Y > y - 0.01f && oPoint.Y < b + 0.01f;
            // Example: for a box at (10,20) sized 100×50, the point (110,40) is inside and near
            // r=110, so it lies on the edge. The point (60,45) is inside but near no side, so it
            // does not.
            return bInside && (Near(oPoint.X, x) || Near(oPoint.X, r) || Near(oPoint.Y, y) || Near(oPoint.Y, b));
        }

        static void AddHeatedZone(PluginFixture f, string strId)
        {
            // The empty string and both false flags keep the zone plain: it is heated by static
            // systems only, with no air conditioning and no hot water.
            Assert.True(f.Client.ClientAddBMElementZone(STATIC_HEAT, AC_NONE, "", false, "V1", strId, "Zone " + strId, "", false));
        }

        static void AddCircuit(PluginFixture f, int iType, string strId)
        {
            // Every circuit goes into variant V1 and is named "Circuit " plus its id.
            Assert.True(f.Client.ClientAddBMElementDistribution(iType, "V1", strId, "Circuit " + strId, "", false));
        }

        #endregion

        #region A2 New model batch

        /// <summary>
        /// Without an explicit ClientInitNewBM call, the zone is added to V1 directly. The literals
        /// 1 and 0 equal STATIC_HEAT and AC_NONE.
        /// </summary>
        [Fact]
        public void NewModelWithOneZoneIsSavedWithThatZone()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false));

                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(f.Client.ClientSaveToXml());
                // The XPath requires the zone to be nested somewhere below the variant element
                // that carries the same bmid.
                Assert.NotNull(oDoc.SelectSingleNode("//variant[@bmid='V1']//element[@bmid='Z1']"));
            }
        }

        /// <summary>
        /// Inside an init batch, connecting does not re-run the plausibility checks. The end call
        /// runs them and routes the connection between the elements' outlines.
        /// </summary>
        [Fact]
        public void NewModelBatchChecksConnectionsOnlyAtItsEnd()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientInitNewBM("V1", "Variant 1");
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "Heat", 100));

                // Within the batch the zone still shows the warning it had before the connection.
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);

                // Only after this call does the zone lose its missing-supply warning and its
                // marker.
                f.Client.ClientEndInitNewBM();

                Assert.Equal("", Element(f, "Z1").InternalWarningToolTip);
                Assert.False(Marker(Element(f, "Z1")).Visible);
                // The route is checked only at its ends. It must start on the circuit's box and
                // end on the zone's box, whatever bends lie between them.
                NPointF[] aPoints = Assert.Single(Connections(f)).Points;
                Assert.True(OnEdge(aPoints[0], Element(f, "D1")));
                Assert.True(OnEdge(aPoints[aPoints.Length - 1], Element(f, "Z1")));
            }
        }

        #endregion

        #region A3 Variants

        /// <summary>
        /// Checks the whole variant cycle in order: adding, renaming, switching, deleting, and the
        /// refusal to delete the last variant left.
        /// </summary>
        [Fact]
        public void VariantsAreAddedRenamedActivatedAndDeleted()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                f.Client.ClientAddVariant("Variant 2", "V2");
                // A later variant is only listed; the drawing stays on the first one.
                Assert.Equal("V1", Variant(f).BMId);

                Assert.True(f.Client.ClientChangeVariantName("V2", "Renamed"));
                Assert.True(f.Client.ClientSetActiveVariant("V2"));
                Assert.Equal("V2", Variant(f).BMId);
                Assert.Equal("Renamed", Variant(f).Name);
                // The drawing view's document must be the new variant object itself, not a copy of
                // it.
                Assert.Same(Variant(f), f.Field<NDrawingView>("view").Document);
                // The tree shows only the active variant. V2 has no elements, so Z1 has no node
                // while V2 is active.
                Assert.Null(f.TreeNodeOf("Z1"));

                Assert.True(f.Client.ClientDeleteVariant("V2"));
                // Deleting the current variant brings the first remaining one back.
                Assert.Equal("V1", Variant(f).BMId);
                Assert.NotNull(f.TreeNodeOf("Z1"));
                // V1 is now the only variant left, so deleting it is refused.
                Assert.False(f.Client.ClientDeleteVariant("V1"));
            }
        }

        /// <summary>
        /// Each unknown id makes the call return false instead of throwing.
        /// </summary>
        [Fact]
        public void VariantCallsWithUnknownIdsReturnFalse()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.False(f.Client.ClientChangeVariantName("V9", "x"));
                Assert.False(f.Client.ClientSetActiveVariant("V9"));
                // A second variant is added first, so the delete below fails because V9 is unknown
                // and not because only one variant would remain.
                f.Client.ClientAddVariant("Variant 2", "V2");
                Assert.False(f.Client.ClientDeleteVariant("V9"));
                // An element cannot be added to an unknown variant either.
                Assert.False(f.Client.ClientAddBMElementZone(1, 0, "", false, "V9", "Z1", "Zone", "", false));
            }
        }

        #endregion

        #region A4 Add elements

        /// <summary>
        /// Places one element of each kind and checks its column, its row and its group in the
        /// tree.
        /// </summary>
        [Fact]
        public void EachKindOfElementAppearsInItsColumnWithATreeNode()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientAddBMElementGeneration(GU_HEAT, "V1", "G1", "Boiler", "", false));
                Assert.True(f.Client.ClientAddBMElementTechnic(TC_HEATING_COIL, "V1", "T1", "Coil", "", false));
                AddCircuit(f, DC_HEAT, "D2");

                // One column step is the shape width plus 60, times 1.5; one row step is the shape
                // height plus 17, times 1.5. For a width of 100 a column step would be
                // (100+60)×1.5 = 240.
                float fColumn = (BMElement.iShapeWidth + 60f) * 1.5f;
                float fRow = (BMElement.iShapeHeight + 17f) * 1.5f;
                // Columns start at a margin of 5: zones in column 0, circuits in 1, generation
                // units in 2, technic in 3.
                Assert.True(Near(5, Element(f, "Z1").Location.X));
                Assert.True(Near(5 + fColumn, Element(f, "D1").Location.X));
                Assert.True(Near(5 + 2 * fColumn, Element(f, "G1").Location.X));
                Assert.True(Near(5 + 3 * fColumn, Element(f, "T1").Location.X));
                // Within the circuit column, the first circuit sits one row step down and the
                // second two row steps down.
                Assert.True(Near(5 + fRow, Element(f, "D1").Location.Y));
                Assert.True(Near(5 + 2 * fRow, Element(f, "D2").Location.Y));

                // Each tree node hangs under a group node whose Tag names the element's kind and
                // type.
                Assert.Equal("DistributionType.Heat", f.TreeNodeOf("D1").Parent.Tag);
                Assert.Equal("GenerationType.Heat", f.TreeNodeOf("G1").Parent.Tag);
                Assert.Equal("TechnicType.HeatingCoil", f.TreeNodeOf("T1").Parent.Tag);
                Assert.Equal("BMElementZone", f.TreeNodeOf("Z1").Parent.Tag);
                // The tree node shows the element's name, not its id.
                Assert.Equal("Boiler", f.TreeNodeOf("G1").Text);

                // A variant holds one PV unit.
                Assert.True(f.Client.ClientAddBMElementGeneration(GU_PV, "V1", "G2", "PV", "", false));
                // The second PV unit is refused, and no element is created for it.
                Assert.False(f.Client.ClientAddBMElementGeneration(GU_PV, "V1", "G3", "PV", "", false));
                Assert.Null(Element(f, "G3"));
            }
        }

        /// <summary>
        /// In mode 3 a second zone makes the call throw instead of returning false. Circuits can
        /// still be added after that.
        /// </summary>
        [Fact]
        public void InMode3AVariantHoldsOneZone()
        {
            using (PluginFixture f = new PluginFixture())
            {
                f.Client.ClientSetMode(3);
                AddHeatedZone(f, "Z1");
                Assert.ThrowsAny<Exception>(() => f.Client.ClientAddBMElementZone(STATIC_HEAT, AC_NONE, "", false, "V1", "Z2", "Zone", "", false));
                AddCircuit(f, DC_HEAT, "D1");
            }
        }

        #endregion

        #region A5 Delete

        /// <summary>
        /// Deleting a circuit removes its connection and then re-checks the zone it supplied.
        /// </summary>
        [Fact]
        public void DeletingAnElementRemovesItsConnectionsAndUpdatesItsNeighbours()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "Heat", 100));
                // Outside a batch, connecting clears the zone's warning at once.
                Assert.Equal("", Element(f, "Z1").InternalWarningToolTip);

                Assert.True(f.Client.ClientDeleteBMElement("V1", "D1"));

                Assert.Null(Element(f, "D1"));
                Assert.Null(f.TreeNodeOf("D1"));
                Assert.Empty(Connections(f));
                // With its only supply gone, the zone gets its missing-supply warning back and
                // shows its marker again.
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);
                Assert.True(Marker(Element(f, "Z1")).Visible);
                // A second delete of the same id finds nothing and returns false.
                Assert.False(f.Client.ClientDeleteBMElement("V1", "D1"));
            }
        }

        #endregion

        #region A6 Change

        /// <summary>
        /// ClientChangeElement takes the variant, the element id, the new name and the additional
        /// info.
        /// </summary>
        [Fact]
        public void ChangingAnElementRenamesItsLabelAndTreeNode()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientChangeElement("V1", "D1", "Radiators", "Ground floor"));

                BMElement oCircuit = Element(f, "D1");
                Assert.Equal("Radiators", oCircuit.ElementName);
                Assert.Equal("Ground floor", oCircuit.ElementAdditionalInfo);
                // In the default model display the label shows the name, the tooltip name and info.
                Assert.Equal("Radiators", Label(oCircuit));
                // The tooltip joins the name and the info with a newline.
                Assert.Equal("Radiators\nGround floor", oCircuit.GetElementShape().Tooltip);
                Assert.Equal("Radiators", f.TreeNodeOf("D1").Text);
                // An unknown element id returns false.
                Assert.False(f.Client.ClientChangeElement("V1", "D9", "x", ""));
            }
        }

        /// <summary>
        /// The zone starts with both heat and cold circuits connected. Narrowing it to static
        /// cooling keeps only the cold connection.
        /// </summary>
        [Fact]
        public void ChangingAZonesConditioningRemovesTheConnectionsThatNoLongerFit()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementZone(STATIC_BOTH, AC_NONE, "", false, "V1", "Z1", "Zone", "", false));
                AddCircuit(f, DC_HEAT, "D1");
                AddCircuit(f, DC_COLD, "D2");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "Heat", 100));
                Assert.True(f.Client.ClientConnectBMElements("V1", "D2", "Z1", "C2", "Cold", 100));

                Assert.True(f.Client.ClientChangeZoneConditioning("V1", "Z1", STATIC_COOL, AC_NONE, "", false, "Zone", ""));

                BMConnection oLeft = Assert.Single(Connections(f));
                Assert.Same(Element(f, "D2"), oLeft.FromShape);
                // The new conditioning value is stored on the zone.
                Assert.Equal(STATIC_COOL, ((BMElementZone)Element(f, "Z1")).StaticConditioning);
            }
        }

        /// <summary>
        /// The fourth argument is true here and false in the change below; the hot water connection
        /// goes and the heating one stays.
        /// </summary>
        [Fact]
        public void DroppingHotWaterRemovesTheHotWaterConnectionOnly()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementZone(STATIC_HEAT, AC_NONE, "", true, "V1", "Z1", "Zone", "", false));
                AddCircuit(f, DC_HEAT, "D1");
                AddCircuit(f, DC_DHW, "D2");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "", 100));
                Assert.True(f.Client.ClientConnectBMElements("V1", "D2", "Z1", "C2", "", 100));

                Assert.True(f.Client.ClientChangeZoneConditioning("V1", "Z1", STATIC_HEAT, AC_NONE, "", false, "Zone", ""));

                Assert.Same(Element(f, "D1"), Assert.Single(Connections(f)).FromShape);
                // Only the conditioning the zone asks for shows a marker.
                BMElementZone oZone = (BMElementZone)Element(f, "Z1");
                // Each conditioning has its own marker shape on the zone. Once hot water is
                // dropped, its marker is hidden.
                Assert.False(oZone.DHWShape.Visible);
                Assert.True(oZone.StaticHeatingShape.Visible);
                // The call is refused for an id that is a circuit rather than a zone, and for an
                // unknown variant.
                Assert.False(f.Client.ClientChangeZoneConditioning("V1", "D1", STATIC_HEAT, AC_NONE, "", false, "x", ""));
                Assert.False(f.Client.ClientChangeZoneConditioning("V9", "Z1", STATIC_HEAT, AC_NONE, "", false, "x", ""));
            }
        }

        #endregion

        #region A7 Connect

        /// <summary>
        /// The order of the two ids does not decide direction. The rules make the supplier the
        /// FromShape.
        /// </summary>
        [Fact]
        public void ConnectingTakesTheDirectionFromTheRules()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");

                // The zone is named first, but the circuit supplies it.
                Assert.True(f.Client.ClientConnectBMElements("V1", "Z1", "D1", "C1", "Heat", 100));

                BMConnection oConnection = Assert.Single(Connections(f));
                Assert.Same(Element(f, "D1"), oConnection.FromShape);
                Assert.Same(Element(f, "Z1"), oConnection.ToShape);
                // A single coverage is labelled with its share to one decimal place, followed by a
                // percent sign.
                Assert.Equal("100.0%", Label(oConnection));
                Assert.Equal("", Element(f, "Z1").InternalWarningToolTip);

                // A zone conditioned by air alone takes its air heating circuit the same way.
                Assert.True(f.Client.ClientAddBMElementZone(STATIC_NONE, AC_HEATING, "", false, "V1", "Z2", "Zone Z2", "", false));
                AddCircuit(f, DC_AC_HEAT, "D2");
                Assert.True(f.Client.ClientConnectBMElements("V1", "Z2", "D2", "C2", "Air", 100));
                // Index 1 is the second connection made, which relies on the overview keeping the
                // order in which connections were added.
                Assert.Same(Element(f, "D2"), Connections(f)[1].FromShape);
            }
        }

        /// <summary>
        /// Refused cases: two zones, a wrong-type circuit, an element joined to itself, an unknown
        /// element and an unknown variant. None of them may leave a connection behind.
        /// </summary>
        [Fact]
        public void RefusedPairsAndUnknownElementsAreNotConnected()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddHeatedZone(f, "Z2");
                AddCircuit(f, DC_COLD, "D1");
                Assert.False(f.Client.ClientConnectBMElements("V1", "Z1", "Z2", "C1", "", 100));
                // A heated-only zone takes no cold circuit.
                Assert.False(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C2", "", 100));
                Assert.False(f.Client.ClientConnectBMElements("V1", "D1", "D1", "C3", "", 100));
                Assert.False(f.Client.ClientConnectBMElements("V1", "D1", "X9", "C4", "", 100));
                Assert.False(f.Client.ClientConnectBMElements("V9", "D1", "Z1", "C5", "", 100));
                Assert.Empty(Connections(f));
            }
        }

        /// <summary>
        /// Several coverage ids between the same two elements share one drawn connection. Its label
        /// lists each share on its own line.
        /// </summary>
        [Fact]
        public void CoveragesOnOnePairShareOneConnectionUntilTheLastGoes()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "Part 1", 60));
                // A 60 % share alone is not enough, so the zone keeps its missing-supply warning.
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);
                // C2 names the zone first, yet it joins the same connection as C1.
                Assert.True(f.Client.ClientConnectBMElements("V1", "Z1", "D1", "C2", "Part 2", 30));

                BMConnection oConnection = Assert.Single(Connections(f));
                Assert.Equal("60.0%\n30.0%", Label(oConnection));

                // ClientChangeCoverage takes the variant, the coverage id, both ends, a name and
                // the new share. Here 60 + 40 = 100 clears the zone's warning.
                Assert.True(f.Client.ClientChangeCoverage("V1", "C2", "D1", "Z1", "Part 2", 40));
                Assert.Equal("60.0%\n40.0%", Label(oConnection));
                Assert.Equal("", Element(f, "Z1").InternalWarningToolTip);

                // Removing C1 leaves 40 % on the connection, so the label shrinks to one line and
                // the warning returns.
                Assert.True(f.Client.ClientDisconnectBMElements("V1", "C1"));
                Assert.Equal("40.0%", Label(Assert.Single(Connections(f))));
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);

                // A share of 0 takes the last coverage, and with it the connection, away.
                Assert.True(f.Client.ClientChangeCoverage("V1", "C2", "D1", "Z1", "Part 2", 0));
                Assert.Empty(Connections(f));
                // C2 is gone with the connection, so disconnecting it again returns false.
                Assert.False(f.Client.ClientDisconnectBMElements("V1", "C2"));
            }
        }

        /// <summary>
        /// The two-id form of disconnect removes every coverage between the pair, in either order
        /// of the ids.
        /// </summary>
        [Fact]
        public void DisconnectingByTheEndsRemovesAllCoveragesAndRechecksBothEnds()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "", 50));
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C2", "", 50));
                // Two 50 % coverages add up to 100, which clears the warning.
                Assert.Equal("", Element(f, "Z1").InternalWarningToolTip);

                Assert.True(f.Client.ClientDisconnectBMElements("V1", "Z1", "D1"));

                Assert.Empty(Connections(f));
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);
                // Nothing is left between the pair, so a second disconnect returns false.
                Assert.False(f.Client.ClientDisconnectBMElements("V1", "Z1", "D1"));
            }
        }

        /// <summary>
        /// Moving a coverage to another end removes it from the old connection and re-checks both
        /// zones.
        /// </summary>
        [Fact]
        public void ChangingACoverageToOtherEndsMovesIt()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddHeatedZone(f, "Z2");
                AddCircuit(f, DC_HEAT, "D1");
                // An unknown coverage id connects.
                Assert.True(f.Client.ClientChangeCoverage("V1", "C1", "D1", "Z1", "", 100));
                Assert.Same(Element(f, "Z1"), Assert.Single(Connections(f)).ToShape);

                Assert.True(f.Client.ClientChangeCoverage("V1", "C1", "D1", "Z2", "", 100));

                Assert.Same(Element(f, "Z2"), Assert.Single(Connections(f)).ToShape);
                // Z1 has lost its supply and warns again, while Z2, now supplied, does not.
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);
                Assert.Equal("", Element(f, "Z2").InternalWarningToolTip);
            }
        }

        #endregion

        #region A8 Plausibility

        /// <summary>
        /// A host note is appended after the element's own warning, on a new line, in the marker
        /// tooltip. The colour stays red because the element's own warning is already red.
        /// </summary>
        [Fact]
        public void HostMarkersJoinTheElementsOwnWarning()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddCircuit(f, DC_HEAT, "D1");
                BMElement oCircuit = Element(f, "D1");
                // The circuit's own warning is two language texts joined with no separator.
                string strOwn = Text("PlausibilityDC_1") + Text("PlausibilityDC_2");
                Assert.Equal(strOwn, oCircuit.InternalWarningToolTip);
                Assert.True(Marker(oCircuit).Visible);
                Assert.Equal(Color.Red, MarkerColor(oCircuit));

                f.Client.ClientSetPlausibility("V1", "D1", false, "Host note");

                Assert.Equal(strOwn + "\nHost note", Marker(oCircuit).Style.InteractivityStyle.Tooltip.Text);
                Assert.Equal(Color.Red, MarkerColor(oCircuit));
            }
        }

        /// <summary>
        /// A zone with no conditioning has no warning of its own. Its marker then depends only on
        /// the host's note: yellow when not critical, red when critical, hidden when the text is
        /// empty.
        /// </summary>
        [Fact]
        public void AHostMarkerAloneIsRedOnlyWhenCritical()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementZone(STATIC_NONE, AC_NONE, "", false, "V1", "Z1", "Zone", "", false));
                BMElement oZone = Element(f, "Z1");
                Assert.False(Marker(oZone).Visible);

                f.Client.ClientSetPlausibility("V1", "Z1", false, "Check the area");
                Assert.True(Marker(oZone).Visible);
                Assert.Equal(Color.Yellow, MarkerColor(oZone));
                Assert.Equal("Check the area", Marker(oZone).Style.InteractivityStyle.Tooltip.Text);

                f.Client.ClientSetPlausibility("V1", "Z1", true, "Area missing");
                Assert.Equal(Color.Red, MarkerColor(oZone));

                // An empty text clears the host note, and with no own warning left the marker is
                // hidden.
                f.Client.ClientSetPlausibility("V1", "Z1", false, "");
                Assert.False(Marker(oZone).Visible);

                // Unknown ids are ignored.
                f.Client.ClientSetPlausibility("V1", "Z9", true, "x");
                f.Client.ClientSetPlausibility("V9", "Z1", true, "x");
                // Neither call with an unknown id touches Z1's marker, and neither throws.
                Assert.False(Marker(oZone).Visible);
            }
        }

        #endregion

        #region A9 Save and load

        /// <summary>Z1 and D1 connected by C1, as the host builds the model on opening it.</summary>
        static void BuildSmallModel(PluginFixture f)
        {
            // The same ids are used each time, so layout saved from one fixture can be applied to
            // the model rebuilt in another.
            AddHeatedZone(f, "Z1");
            AddCircuit(f, DC_HEAT, "D1");
            Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "Heat", 100));
        }

        /// <summary>
        /// The save happens in one fixture and the load in a fresh one that holds the same model.
        /// The test expects the moved circuit and the hand-bent route to return.
        /// </summary>
        [Fact]
        public void SavedLayoutComesBackOnLoad()
        {
            string strXml;
            using (PluginFixture f = new PluginFixture())
            {
                BuildSmallModel(f);
                // The user moves the circuit and bends the connection by hand.
                Element(f, "D1").Location = new NPointF(400, 500);
                BMConnection oConnection = Assert.Single(Connections(f));
                // Setting Never keeps the points set below; the test expects this setting to be
                // saved and restored as well.
                oConnection.RerouteAutomatically = RerouteAutomatically.Never;
                // Removing interior points until two remain keeps only the start and end. With the
                // two bends inserted next, the route has four points.
                while (oConnection.PointsCount > 2)
                    oConnection.RemovePointAt(1);
                oConnection.InsertPoint(1, new NPointF(300, 450));
                oConnection.InsertPoint(2, new NPointF(300, 250));
                strXml = f.Client.ClientSaveToXml();
            }
            // strXml is assigned inside the first using block; this confirms the save produced
            // text before the second fixture starts.
            Assert.NotNull(strXml);

            using (PluginFixture f = new PluginFixture())
            {
                BuildSmallModel(f);
                // The load is applied on top of the rebuilt model, so positions must come from the
                // XML rather than from fresh placement.
                Assert.True(f.Client.ClientLoadFromXml(strXml));

                Assert.True(Near(400, Element(f, "D1").Location.X));
                Assert.True(Near(500, Element(f, "D1").Location.Y));
                BMConnection oConnection = Assert.Single(Connections(f));
                Assert.Equal(RerouteAutomatically.Never, oConnection.RerouteAutomatically);
                NPointF[] aPoints = oConnection.Points;
                Assert.Equal(4, aPoints.Length);
                Assert.True(Near(300, aPoints[1].X) && Near(450, aPoints[1].Y));
                Assert.True(Near(300, aPoints[2].X) && Near(250, aPoints[2].Y));
            }
        }

        /// <summary>
        /// Edits the saved XML by hand: it adds a view and gives every element and connection a
        /// second per-view data child, then reloads. The test expects tabs, subviews and per-view
        /// positions to follow the XML.
        /// </summary>
        [Fact]
        public void LoadingBringsBackTheSubviewsAndShowsTheFirstViewsLayout()
        {
            using (PluginFixture f = new PluginFixture())
            {
                BuildSmallModel(f);
                AddCircuit(f, DC_HEAT, "D2");
                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(f.Client.ClientSaveToXml());
                // A second view, in which the circuit sits elsewhere, as a stored model has it.
                XmlElement oViews = (XmlElement)oDoc.SelectSingleNode("//views");
                XmlElement oView = oDoc.CreateElement("view");
                oView.SetAttribute("name", "Heating");
                oViews.AppendChild(oView);
                // Each item's first child is its first view's data. A copy of it becomes the
                // second view's data, and viewcount is raised to match.
                foreach (XmlElement oItem in oDoc.SelectNodes("//element|//connection"))
                {
                    XmlElement oData = (XmlElement)oItem.FirstChild.CloneNode(true);
                    if (oItem.GetAttribute("bmid") == "D1")
                        oData.SetAttribute("X", "700,5");
                    oItem.AppendChild(oData);
                    oItem.SetAttribute("viewcount", "2");
                }
                // The circuit is moved after saving, so that returning to the first view's
                // position proves the load reset it.
                Element(f, "D1").Location = new NPointF(50, 600);

                Assert.True(f.Client.ClientLoadFromXml(oDoc.OuterXml));

                DevExpress.XtraTab.XtraTabControl oTabs = f.Field<DevExpress.XtraTab.XtraTabControl>("xtraTabControl1");
                // Tab 0 belongs to the first view, so the added "Heating" view appears at index 1.
                Assert.Equal(2, oTabs.TabPages.Count);
                Assert.Equal("Heating", oTabs.TabPages[1].Text);
                Assert.Equal(2, Variant(f).Subviews.Length);
                BMElement oCircuit = Element(f, "D1");
                Assert.Equal(2, oCircuit.ViewData.Length);
                Assert.True(Near(700.5f, oCircuit.ViewData[1].Location.X));
                // The overview shows the first view's position again.
                Assert.True(Near(oCircuit.ViewData[0].Location.X, oCircuit.Location.X));
                Assert.False(Near(50, oCircuit.Location.X));

                // Loading other and more views renames and adds tabs, none twice. D2, hidden in
                // the first view, leaves the branch checked for D1.
                oView.SetAttribute("name", "Cooling");
                XmlElement oThird = oDoc.CreateElement("view");
                oThird.SetAttribute("name", "Hot water");
                oViews.AppendChild(oThird);
                foreach (XmlElement oItem in oDoc.SelectNodes("//element|//connection"))
                {
                    oItem.AppendChild(oItem.FirstChild.CloneNode(true));
                    oItem.SetAttribute("viewcount", "3");
                }
                ((XmlElement)oDoc.SelectSingleNode("//element[@bmid='D2']").FirstChild).SetAttribute("visible", "0");
                Assert.True(f.Client.ClientLoadFromXml(oDoc.OuterXml));
                Assert.Equal(3, oTabs.TabPages.Count);
                Assert.Equal("Cooling", oTabs.TabPages[1].Text);
                Assert.Equal("Hot water", oTabs.TabPages[2].Text);
                Assert.False(Element(f, "D2").Visible);
                Assert.True(f.TreeNodeOf("D1").Parent.Checked);
            }
        }

        /// <summary>
        /// The load call also accepts a Base64 string of a BinaryFormatter-serialized object array
        /// holding the variant. The test expects such a load to rebuild the drawing, the routing,
        /// the tree and the working checks.
        /// </summary>
        [Fact]
        public void TheBinaryFormLoadsAsTheModel()
        {
            string strBase64;
            using (PluginFixture f = new PluginFixture())
            {
                BuildSmallModel(f);
                Element(f, "D1").Location = new NPointF(400, 500);
                // Saving keeps the view state in the elements, which the binary form carries.
                Assert.NotNull(f.Client.ClientSaveToXml());
                using (MemoryStream oStream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(oStream, new object[] { Variant(f) });
                    strBase64 = Convert.ToBase64String(oStream.ToArray());
                }
            }

            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientLoadFromXml(strBase64));

                BMVariant oVariant = Variant(f);
                Assert.Equal("V1", oVariant.BMId);
                // The variant routes around its elements with its own manager again.
                Assert.IsType<BMRoutingManager>(oVariant.RoutingManager);
                Assert.Same(oVariant, oVariant.RoutingManager.OwnerElement);
                Assert.Same(oVariant, f.Field<NDrawingView>("view").Document);
                BMElement oCircuit = Element(f, "D1");
                Assert.True(Near(400, oCircuit.Location.X));
                BMConnection oConnection = Assert.Single(Connections(f));
                Assert.Same(oCircuit, oConnection.FromShape);
                Assert.Same(Element(f, "Z1"), oConnection.ToShape);
                Assert.Equal("100.0%", Label(oConnection));
                // The tree is rebuilt from the loaded variant.
                Assert.NotNull(f.TreeNodeOf("Z1"));

                // The loaded model goes on working: a new connection is routed and checked.
                AddCircuit(f, DC_DHW, "D2");
                // Deleting the loaded circuit must still remove its connection and re-warn the
                // zone, showing the loaded objects are wired into the checks.
                Assert.True(f.Client.ClientDeleteBMElement("V1", "D1"));
                Assert.Empty(Connections(f));
                Assert.Equal(Text("PlausibilityZone_4"), Element(f, "Z1").InternalWarningToolTip);
            }
        }

        /// <summary>
        /// Bytes that are neither XML nor a readable serialized model make the load return false.
        /// </summary>
        [Fact]
        public void AStreamThatCannotBeReadLoadsNothing()
        {
            using (PluginFixture f = new PluginFixture())
            {
                BuildSmallModel(f);
                Assert.False(f.Client.ClientLoadFromXml(Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6 })));
            }
        }

        #endregion

        #region A10 Resync

        /// <summary>
        /// Between the begin and end calls the host names every element and connection it wants
        /// kept. Anything unnamed (Z2 and, with it, C2) is removed; new ids (G1, C3) are created;
        /// known ids take the new names.
        /// </summary>
        [Fact]
        public void ResyncKeepsOnlyWhatTheHostNames()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddHeatedZone(f, "Z2");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "", 100));
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z2", "C2", "", 100));

                f.Client.ClientBeginResyncWithHost();
                f.Client.ClientResyncZone("Z1", "Office", "", STATIC_HEAT, AC_NONE, "", false);
                f.Client.ClientResyncDC("D1", "Radiators", "", DC_HEAT);
                f.Client.ClientResyncGU("G1", "Boiler", "", GU_HEAT);
                f.Client.ClientResyncConnection("C1", "D1", "Z1", "", 100);
                f.Client.ClientResyncConnection("C3", "G1", "D1", "", 100);
                f.Client.ClientEndResyncWithHost();

                Assert.Null(Element(f, "Z2"));
                Assert.Null(f.TreeNodeOf("Z2"));
                Assert.Equal("Office", Element(f, "Z1").ElementName);
                Assert.Equal("Radiators", f.TreeNodeOf("D1").Text);
                Assert.NotNull(Element(f, "G1"));
                // C1 and C3 remain; C2 went with Z2.
                Assert.Equal(2, Connections(f).Length);
                Assert.Equal("", Element(f, "Z1").InternalWarningToolTip);
                // The circuit's own warnings clear once it both supplies the zone and is supplied
                // by G1.
                Assert.Equal("", Element(f, "D1").InternalWarningToolTip);
            }
        }

        /// <summary>
        /// Resync calls throw outside a begin/end batch, for an id of another kind, and for a
        /// connection named twice in one batch.
        /// </summary>
        [Fact]
        public void ResyncCallsOutsideABatchOrOfTheWrongKindThrow()
        {
            using (PluginFixture f = new PluginFixture())
            {
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "Z1", "C1", "", 100));
                Assert.ThrowsAny<Exception>(() => f.Client.ClientResyncZone("Z1", "Zone", "", STATIC_HEAT, AC_NONE, "", false));

                f.Client.ClientBeginResyncWithHost();
                Assert.ThrowsAny<Exception>(() => f.Client.ClientResyncGU("Z1", "Zone", "", GU_HEAT));
                f.Client.ClientResyncConnection("C1", "D1", "Z1", "", 100);
                // C1 was already named in this batch, so naming it again throws.
                Assert.ThrowsAny<Exception>(() => f.Client.ClientResyncConnection("C1", "D1", "Z1", "", 100));
                f.Client.ClientEndResyncWithHost();

                // After the end call, resync calls throw again.
                Assert.ThrowsAny<Exception>(() => f.Client.ClientResyncConnection("C2", "D1", "Z1", "", 100));
            }
        }

        #endregion

        #region Generation unit rules

        /// <summary>
        /// A heating generation unit carries a red warning until it supplies a heating circuit, and
        /// the warning returns once that connection is removed.
        /// </summary>
        [Fact]
        public void AGenerationUnitWarnsUntilItSuppliesACircuitOfItsType()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementGeneration(GU_HEAT, "V1", "G1", "Boiler", "", false));
                BMElement oUnit = Element(f, "G1");
                Assert.Equal(Text("PlausibilityGU_1"), oUnit.InternalWarningToolTip);
                Assert.True(Marker(oUnit).Visible);
                Assert.Equal(Color.Red, MarkerColor(oUnit));

                AddCircuit(f, DC_HEAT, "D1");
                // The circuit is named first; the unit supplies it.
                Assert.True(f.Client.ClientConnectBMElements("V1", "D1", "G1", "C1", "", 100));

                BMConnection oConnection = Assert.Single(Connections(f));
                Assert.Same(oUnit, oConnection.FromShape);
                // The connection's stroke takes the supplying unit's colour.
                Assert.Equal(oUnit.Color, oConnection.Style.StrokeStyle.Color);
                Assert.Equal("", oUnit.InternalWarningToolTip);
                Assert.False(Marker(oUnit).Visible);

                Assert.True(f.Client.ClientDisconnectBMElements("V1", "C1"));
                Assert.Equal(Text("PlausibilityGU_1"), oUnit.InternalWarningToolTip);
            }
        }

        /// <summary>
        /// A heating unit cannot connect to a zone in either order, nor to a hot water circuit. Its
        /// warning stays.
        /// </summary>
        [Fact]
        public void AGenerationUnitIsRefusedByZonesAndCircuitsOfAnotherType()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementGeneration(GU_HEAT, "V1", "G1", "Boiler", "", false));
                AddHeatedZone(f, "Z1");
                AddCircuit(f, DC_DHW, "D1");

                Assert.False(f.Client.ClientConnectBMElements("V1", "G1", "Z1", "C1", "", 100));
                Assert.False(f.Client.ClientConnectBMElements("V1", "Z1", "G1", "C2", "", 100));
                Assert.False(f.Client.ClientConnectBMElements("V1", "G1", "D1", "C3", "", 100));
                Assert.Empty(Connections(f));
                Assert.Equal(Text("PlausibilityGU_1"), Element(f, "G1").InternalWarningToolTip);
            }
        }

        /// <summary>
        /// An air-conditioning unit starts with two warning texts. Supplying an air heating circuit
        /// clears the first; being fed by a heating coil clears the second.
        /// </summary>
        [Fact]
        public void AnACUnitAlsoWarnsUntilACoilFeedsIt()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementGeneration(GU_AC, "V1", "G1", "Air unit", "", false));
                Assert.Equal(Text("PlausibilityGU_4") + Text("PlausibilityGU_8"), Element(f, "G1").InternalWarningToolTip);

                AddCircuit(f, DC_AC_HEAT, "D1");
                Assert.True(f.Client.ClientConnectBMElements("V1", "G1", "D1", "C1", "", 100));
                Assert.Equal(Text("PlausibilityGU_8"), Element(f, "G1").InternalWarningToolTip);

                Assert.True(f.Client.ClientAddBMElementTechnic(TC_HEATING_COIL, "V1", "T1", "Coil", "", false));
                // The coil feeds the AC unit whichever end is named first.
                Assert.True(f.Client.ClientConnectBMElements("V1", "G1", "T1", "C2", "", 100));

                // The predicate picks, from the two connections, the one that ends at the unit and
                // starts at a technic element, which must be the coil.
                Assert.Same(Element(f, "T1"), Assert.Single(Connections(f), c => c.ToShape == Element(f, "G1") && c.FromShape is BMElementTechnic).FromShape);
                Assert.Equal("", Element(f, "G1").InternalWarningToolTip);
            }
        }

        #endregion
    }
}
