/*
 * Exercises the building modeller's library tab through xUnit facts, each built on a new
 * PluginFixture with the library tab selected and disposed at the end of its using block. The
 * tests reach the plugin's private controls and fields by name through f.Field and drive it
 * through host-side f.Client calls and simulated mouse, drag and keyboard input. They check the
 * results both in the controls and in the f.Host.Calls log, where the newest call sits last. The
 * helpers find masters in the library views by probing, build PNG pictures of a given size, answer
 * modal template dialogs from a timer and pump the message loop so timed behaviour can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BuildingModeller.Forms;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Xunit;
using static BuildingModeller.Tests.PluginFixture;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// The library tab, templates and the detail view (A11, A12, B7, B10, B11 and the library
    /// display modes), driven by the host's calls and by the mouse and drag events a user causes.
    /// </summary>
    public class LibraryTests
    {
        #region Helpers

        /// <summary>Opens the library tab, as the user does.</summary>
        static PluginFixture WithLibrary(PluginFixture f)
        {
            // The tab is selected through the TabControl rather than by setting fields, so
            // whatever the plugin does on a tab change runs as it would for a user.
            f.Field<TabControl>("tabControl1").SelectedTab = f.Field<TabPage>("tabPageObjectLibrary");
            return f;
        }

        static NLibraryBrowser Browser(PluginFixture f)
        {
            return f.Field<NLibraryBrowser>("libraryBrowser");
        }

        static NDrawingView View(PluginFixture f)
        {
            return f.Field<NDrawingView>("view");
        }

        /// <summary>The groups the browser shows, by caption, in order.</summary>
        static List<string> VisibleGroups(PluginFixture f)
        {
            List<string> oResult = new List<string>();
            // Hidden groups stay among the browser's controls, so the Visible check is what
            // separates the groups of the current view from the rest; the list keeps the controls'
            // order.
            foreach (Control oGroup in Browser(f).Controls)
                if (oGroup.Visible)
                    oResult.Add(oGroup.Text);
            return oResult;
        }

        static List<string> MasterNames(NLibraryGroup oGroup)
        {
            List<string> oResult = new List<string>();
            // Children(null) returns every node of the group's document, unfiltered, so the result
            // holds exactly the masters the current filters leave in the document, as the A12 test
            // relies on.
            foreach (NMaster oMaster in oGroup.Document.Children(null))
                oResult.Add(oMaster.Name);
            return oResult;
        }

        static NLibraryGroup CustomGroup(PluginFixture f)
        {
            // Index 0 of the template group list is the own templates group; libraries the host
            // adds follow from index 1, so the first added library is at [1].
            return (NLibraryGroup)f.Field<ArrayList>("m_oListLibGrpTemplates")[0];
        }

        /// <summary>The top left point of the view (client coordinates, in steps of 4) where the mouse is over the master.</summary>
        static Point PointOf(NLibraryGroup oGroup, NMaster oMaster)
        {
            // MasterAt is not public, so it is reached by reflection and called with a point in
            // the view's client coordinates; its result is compared with the master by reference.
            MethodInfo oMasterAt = typeof(NLibraryView).GetMethod("MasterAt", BindingFlags.NonPublic | BindingFlags.Instance);
            // Rows are the outer loop, so the first hit is the leftmost probe of the topmost row
            // that touches the master. If the view has no area, the loops never run and the
            // exception below is thrown.
            for (int y = 0; y < oGroup.View.Height; y += 4)
                for (int x = 0; x < oGroup.View.Width; x += 4)
                    if (oMasterAt.Invoke(oGroup.View, new object[] { new Point(x, y) }) == oMaster)
                        return new Point(x, y);
            throw new Exception("The master is not shown: " + oMaster.Name);
        }

        /// <summary>Expands the group by a press on its caption.</summary>
        static void Expand(NLibraryGroup oGroup)
        {
            // Only a MouseDown is raised, at (20, 10) in the group control's own coordinates, with
            // one click and no wheel delta.
            Raise(oGroup, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, 10, 0));
        }

        static void Click(NLibraryGroup oGroup, NMaster oMaster, MouseButtons eButton)
        {
            // Down and up go to the same point found by PointOf, so the view sees a complete click
            // on one master.
            Point oPoint = PointOf(oGroup, oMaster);
            Raise(oGroup.View, "MouseDown", new MouseEventArgs(eButton, 1, oPoint.X, oPoint.Y, 0));
            Raise(oGroup.View, "MouseUp", new MouseEventArgs(eButton, 1, oPoint.X, oPoint.Y, 0));
        }

        static string Image(int iWidth, int iHeight)
        {
            // The bitmap is left blank, because only its size matters to the scaling checks; it is
            // saved as PNG and passed as Base64 text, the form the client calls take for pictures.
            using (Bitmap oBitmap = new Bitmap(iWidth, iHeight))
            using (MemoryStream oStream = new MemoryStream())
            {
                oBitmap.Save(oStream, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(oStream.ToArray());
            }
        }

        /// <summary>Answers the next template dialog with the name (OK) or cancels it (null).</summary>
        static void AnswerTemplateDialog(string strName)
        {
            // This is the Windows Forms timer, which ticks on the UI thread's message loop. The
            // template dialog is modal and blocks the caller, but its own loop still delivers
            // these ticks, so the answer must be armed before the call that opens the dialog.
            Timer oTimer = new Timer();
            oTimer.Interval = 50;
            oTimer.Tick += delegate
            {
                // Each tick scans the open forms for the template dialog; a tick that finds none
                // leaves the timer running for the next one 50 ms later.
                foreach (Form oForm in Application.OpenForms)
                {
                    BMCustomTemplateForm oDialog = oForm as BMCustomTemplateForm;
                    if (oDialog == null)
                        continue;
                    // The timer stops and is disposed on the first dialog found, so one call
                    // answers exactly one dialog.
                    oTimer.Stop();
                    oTimer.Dispose();
                    if (strName == null)
                    {
                        ((Button)oDialog.Controls.Find("btCancel", true)[0]).PerformClick();
                        return;
                    }
                    // Controls.Find with true searches nested controls as well; the name is set
                    // before OK is clicked, so it is in the text box when OK acts.
                    oDialog.Controls.Find("tbName", true)[0].Text = strName;
                    ((Button)oDialog.Controls.Find("btOK", true)[0]).PerformClick();
                    return;
                }
            };
            oTimer.Start();
        }

        /// <summary>The bounds of the pixels that are not white, inside the picture's frame.</summary>
        static Rectangle DrawnArea(Bitmap oBmp)
        {
            // Starting Empty lets the first non-white pixel become a 1×1 rectangle, and Union
            // widens it for each later one. Example: non-white pixels at (5, 7) and (10, 3) give
            // (5, 3, 6, 5). An all-white picture returns Rectangle.Empty.
            Rectangle oArea = Rectangle.Empty;
            // Both loops start at 1 and stop one short of the edge, which skips the outermost ring
            // of pixels, the frame.
            for (int x = 1; x < oBmp.Width - 1; x++)
                for (int y = 1; y < oBmp.Height - 1; y++)
                    if (oBmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                        oArea = oArea.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(oArea, new Rectangle(x, y, 1, 1));
            return oArea;
        }

        /// <summary>Picks the entry of a filter combo, as the user does in the filter popup.</summary>
        static void Filter(PluginFixture f, string strCombo, int iIndex)
        {
            // The combo is read as object and its SelectedIndex is set by reflection, so the
            // helper works whatever the combo's control type is.
            object oCombo = f.Field<object>(strCombo);
            oCombo.GetType().GetProperty("SelectedIndex").SetValue(oCombo, iIndex, null);
        }

        static void Pump(int iMilliseconds)
        {
            // Waits by wall-clock time while Application.DoEvents handles pending messages, so
            // UI-thread timers such as the hover timer get to run; the 20 ms sleep keeps the loop
            // from spinning.
            DateTime oEnd = DateTime.Now.AddMilliseconds(iMilliseconds);
            while (DateTime.Now < oEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        static BMElement Element(PluginFixture f, string strId)
        {
            // Looks the element up by its id in the overview document of the plugin's current
            // variant.
            return BMStaticMethods.GetElement(f.Field<BMVariant>("m_oVariant").Overview, strId);
        }

        #endregion

        #region Library tab

        [Fact]
        public void LibraryTabShowsTheElementGroupsAndTheFilterStripAboveTemplates()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                // The filter strip is the popup container edit; it should be visible only while
                // the own templates group is expanded.
                Control oFilter = f.Field<Control>("popupContainerEdit1");

                // At the start the main groups appear in this order and the zones group is
                // expanded, with a single master named by the language string NewZoneName.
                Assert.Equal(new[] { "Zonen", "Verteilkreise", "Erzeugungseinheiten", "Technikkreise", "Eigene Vorlagen" }, VisibleGroups(f));
                Assert.Same(f.Field<NLibraryGroup>("m_oLibGrpZones"), Browser(f).ExpandedGroup);
                Assert.Equal(new[] { BMStaticMethods.GetLanguageString("NewZoneName") }, MasterNames(Browser(f).ExpandedGroup));
                Assert.False(oFilter.Visible);

                Expand(CustomGroup(f));

                Assert.Same(CustomGroup(f), Browser(f).ExpandedGroup);
                Assert.True(oFilter.Visible);
                // Showing the filter strip moves the browser down to a top of 26.
                Assert.Equal(26, Browser(f).Top);
            }
        }

        #endregion

        #region A12 Custom libraries and their filters

        [Fact]
        public void CustomLibraryEntriesAreShownAndFilteredByTheirMasks()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                // The custom library gets the id L1 and the caption Bürovorlagen; entries name
                // their library by that id.
                f.Client.ClientAddCustomLibrary("L1", "Bürovorlagen");
                // Judging by the filters below, the first number after the picture is the heat
                // mask and the second the DHW mask. T1 carries heat 1, T2 heat 2 and T3 heat 3
                // with DHW 1, while T4 passes no masks at all.
                f.Client.ClientAddCustomLibraryEntry("L1", "T1", "Heat 1", "", Image(400, 200), 1, 0, 0, 0, 0, 0, 0);
                f.Client.ClientAddCustomLibraryEntry("L1", "T2", "Heat 2", "", Image(200, 400), 2, 0, 0, 0, 0, 0, 0);
                f.Client.ClientAddCustomLibraryEntry("L1", "T3", "Heat 1+2, DHW 1", "", null, 3, 1, 0, 0, 0, 0, 0);
                f.Client.ClientAddCustomLibraryEntry("L1", "T4", "No masks", "", null);
                NLibraryGroup oGroup = (NLibraryGroup)f.Field<ArrayList>("m_oListLibGrpTemplates")[1];
                Expand(oGroup);

                Assert.Contains("Bürovorlagen", VisibleGroups(f));
                Assert.Equal(new[] { "Heat 1", "Heat 2", "Heat 1+2, DHW 1", "No masks" }, MasterNames(oGroup));

                // Heat filter index 1 keeps the entries whose heat mask contains 1, which are T1
                // (1) and T3 (3); index 2 keeps T2 (2) and T3 (3). T4, with no masks, drops out
                // under any filter that is set.
                Filter(f, "filterHeatComboBox", 1);
                Assert.Equal(new[] { "Heat 1", "Heat 1+2, DHW 1" }, MasterNames(oGroup));
                Filter(f, "filterHeatComboBox", 2);
                Assert.Equal(new[] { "Heat 2", "Heat 1+2, DHW 1" }, MasterNames(oGroup));
                // The filters combine: heat 2 together with DHW 1 leaves only T3.
                Filter(f, "filterDHWComboBox", 1);
                Assert.Equal(new[] { "Heat 1+2, DHW 1" }, MasterNames(oGroup));
                // Index 0 on both combos lifts the filters and restores all four entries in their
                // original order.
                Filter(f, "filterHeatComboBox", 0);
                Filter(f, "filterDHWComboBox", 0);
                Assert.Equal(new[] { "Heat 1", "Heat 2", "Heat 1+2, DHW 1", "No masks" }, MasterNames(oGroup));
            }
        }

        [Fact]
        public void EntryPicturesAreScaledToAHundredPixelsAndUnknownLibrariesFallBackToTheFirst()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                f.Client.ClientAddCustomLibrary("L1", "Bürovorlagen");
                f.Client.ClientAddCustomLibraryEntry("L1", "T1", "Wide", "", Image(400, 200));
                f.Client.ClientAddCustomLibraryEntry("L1", "T2", "Tall", "", Image(200, 400));
                f.Client.ClientAddCustomLibraryEntry("L1", "T3", "Small", "", Image(60, 30));
                f.Client.ClientAddCustomLibraryEntry("nowhere", "T4", "", "", null);
                NLibraryGroup oGroup = (NLibraryGroup)f.Field<ArrayList>("m_oListLibGrpTemplates")[1];

                // Each master holds its picture shape as its first child; the shapes are read by
                // master position, which is the order of insertion.
                NShape[] aShapes = new NShape[3];
                for (int i = 0; i < 3; i++)
                    aShapes[i] = (NShape)((NMaster)oGroup.Document.GetChildAt(i)).GetChildAt(0);
                // The longer side is scaled to 100 and the aspect ratio kept, so 400×200 becomes
                // 100×50 and 200×400 becomes 50×100. 60×30 is already under 100 and stays as it
                // is.
                Assert.Equal(new[] { 100f, 50f }, new[] { aShapes[0].Width, aShapes[0].Height });
                Assert.Equal(new[] { 50f, 100f }, new[] { aShapes[1].Width, aShapes[1].Height });
                Assert.Equal(new[] { 60f, 30f }, new[] { aShapes[2].Width, aShapes[2].Height });

                // The entry for the unknown library "nowhere" landed in the first template group,
                // the own templates, as its only master. Its empty name shows as a dash, and with
                // no picture its tooltip image is 150 wide.
                BMMaster oFallback = (BMMaster)CustomGroup(f).Document.GetChildAt(0);
                Assert.Equal("T4", oFallback.BMId);
                Assert.Equal("-", oFallback.Name);
                Assert.Equal(150, oFallback.TooltipImage.Width);
            }
        }

        #endregion

        #region B7 Template context menu and tooltip

        [Fact]
        public void RightClickOnATemplateAddsItToTheProjectOrDeletesIt()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                // m_LibGrpCustom is the library id by which entries address the own templates
                // group.
                f.Client.ClientAddCustomLibraryEntry("m_LibGrpCustom", "T1", "Office", "", Image(100, 50));
                NLibraryGroup oGroup = CustomGroup(f);
                Expand(oGroup);
                BMMaster oMaster = (BMMaster)oGroup.Document.GetChildAt(0);
                ContextMenuStrip oMenu = f.Field<ContextMenuStrip>("contextMenuLibrary");

                // A right click on an own template opens the library menu with the delete entry
                // available; choosing add asks the host to insert the template by its id.
                Click(oGroup, oMaster, MouseButtons.Right);
                Assert.True(oMenu.Visible);
                Assert.True(f.Field<ToolStripItem>("contextMenuLibraryDeleteTemplateItem").Available);
                f.Field<ToolStripItem>("contextMenuLibraryAddFromTemplateItem").PerformClick();
                Assert.Equal("TemplateInserted(T1)", f.Host.Calls[f.Host.Calls.Count - 1]);

                // The menu is opened again before delete so the item acts on this template.
                // Deleting notifies the host and removes both the master and its entry in the list
                // kept in the document's Tag.
                Click(oGroup, oMaster, MouseButtons.Right);
                f.Field<ToolStripItem>("contextMenuLibraryDeleteTemplateItem").PerformClick();
                Assert.Equal("RemoveTemplateFromDB(T1)", f.Host.Calls[f.Host.Calls.Count - 1]);
                Assert.Empty(MasterNames(oGroup));
                Assert.Empty((ArrayList)oGroup.Document.Tag);
                oMenu.Close();
            }
        }

        [Fact]
        public void TheTemplateMenuOffersDeleteOnlyInTheOwnTemplatesAndNothingForElementMasters()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                f.Client.ClientAddCustomLibrary("L1", "Bürovorlagen");
                f.Client.ClientAddCustomLibraryEntry("L1", "T1", "Office", "", null);
                NLibraryGroup oGroup = (NLibraryGroup)f.Field<ArrayList>("m_oListLibGrpTemplates")[1];
                ContextMenuStrip oMenu = f.Field<ContextMenuStrip>("contextMenuLibrary");

                NLibraryGroup oZones = f.Field<NLibraryGroup>("m_oLibGrpZones");
                // A right click on the zone master, an element master rather than a template,
                // opens no menu.
                Click(oZones, (NMaster)oZones.Document.GetChildAt(0), MouseButtons.Right);
                Assert.False(oMenu.Visible);

                Expand(oGroup);
                // A left click on a template opens no menu either.
                Click(oGroup, (NMaster)oGroup.Document.GetChildAt(0), MouseButtons.Left);
                Assert.False(oMenu.Visible);
                Click(oGroup, (NMaster)oGroup.Document.GetChildAt(0), MouseButtons.Right);
                Assert.True(oMenu.Visible);
                // In an added library the menu opens, but delete is offered only in the own
                // templates.
                Assert.False(f.Field<ToolStripItem>("contextMenuLibraryDeleteTemplateItem").Available);
                oMenu.Close();
            }
        }

        [Fact]
        public void HoveringATemplateShowsItsPictureUntilTheMouseLeaves()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                f.Client.ClientAddCustomLibraryEntry("m_LibGrpCustom", "T1", "Office", "", Image(80, 40));
                NLibraryGroup oGroup = CustomGroup(f);
                Expand(oGroup);
                Point oPoint = PointOf(oGroup, (NMaster)oGroup.Document.GetChildAt(0));

                // The pointer itself goes there, as the hover timer reads it.
                Cursor.Position = oGroup.View.PointToScreen(oPoint);
                // The enter and move are raised by hand, and Pump then runs the message loop for
                // 1.3 s so the hover timer can fire.
                Raise(oGroup.View, "MouseEnter", EventArgs.Empty);
                Raise(oGroup.View, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, oPoint.X, oPoint.Y, 0));
                Pump(1300);

                BMTooltip oTooltip = f.Field<BMTooltip>("m_oLibTooltip");
                Assert.NotNull(oTooltip);
                Assert.True(oTooltip.Visible);
                // The tooltip's Tag holds the id of the template it shows.
                Assert.Equal("T1", oTooltip.Tag);

                Raise(oGroup.View, "MouseLeave", EventArgs.Empty);
                // Leaving the view closes the tooltip and sets the field back to null.
                Assert.Null(f.Field<BMTooltip>("m_oLibTooltip"));
                // A second leave, with no enter between, finds no timer to stop.
                Raise(oGroup.View, "MouseLeave", EventArgs.Empty);
            }
        }

        #endregion

        #region B10 Drag masters into the drawing

        [Fact]
        public void DroppingAZoneMasterAsksTheHostForAZoneAtTheDropPoint()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                NLibraryGroup oZones = f.Field<NLibraryGroup>("m_oLibGrpZones");

                // The zone master is dropped on the main drawing view at (300, 200).
                Drop(View(f), (NMaster)oZones.Document.GetChildAt(0), new Point(300, 200));

                // The host receives the zone request, and in this run it yields an element Z1 in
                // the overview.
                Assert.Equal("CreateZone(1, 0, False)", f.Host.Calls[f.Host.Calls.Count - 1]);
                BMElement oZone = Element(f, "Z1");
                Assert.NotNull(oZone);
                // Z1 is centred on the drop point: its location plus half its size equals (300,
                // 200), compared with precision 0.
                Assert.Equal(300f, oZone.Location.X + oZone.Width / 2, 0);
                Assert.Equal(200f, oZone.Location.Y + oZone.Height / 2, 0);
                // The overview holds only one element after the drop, so the drop added no second
                // shape beside the zone.
                Assert.Single(f.Field<BMVariant>("m_oVariant").Overview.Children(BMFilters.FilterBMElement));
            }
        }

        [Fact]
        public void DroppingAGeneratorInTheDetailViewAsksTheHostForASubElementAndCtrlZDeletesIt()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                f.Client.ClientAddBMElementGeneration(1, "V1", "G1", "Boiler house", "", false);
                TreeView oTree = f.Field<TreeView>("navigationTree");
                // Selecting the generation's tree node asks the host for its detail view; the
                // client then builds a detail view of type 2, whose libraries hold the DHW
                // generators.
                oTree.SelectedNode = f.TreeNodeOf("G1");
                Assert.Equal("DetailView(G1, 3)", f.Host.Calls[f.Host.Calls.Count - 1]);
                f.Client.ClientInitDetailView(2);
                f.Client.ClientEndInitDetailView();
                NLibraryGroup oDHW = f.Field<NLibraryGroup>("m_oLibGrpDHWGen");
                NMaster oFirst = (NMaster)oDHW.Document.GetChildAt(0);
                // The host answers a new sub-element with its detail-view element.
                f.Host.OnCreateSubElement = (iType, strConfig) => f.Client.ClientAddDetailViewElement("S1", "Boiler", "", iType, strConfig);
                // Dropped sub-elements are placed on the active layer of this detail document.
                NDrawingDocument oDetail = f.Field<NDrawingDocument>("m_oDetailView");

                // Dropping the first DHW master asks the host for a sub-element of that master's
                // type and configuration; the hook above answers with S1, which adds one shape to
                // the layer.
                Drop(View(f), oFirst, new Point(100, 100));
                BMSubElement oFirstElement = (BMSubElement)((BMMaster)oFirst).BMElement;
                Assert.Equal("CreateSubElement(" + oFirstElement.Type + ", " + oFirstElement.Configuration + ")", f.Host.Calls[f.Host.Calls.Count - 1]);
                Assert.Equal(1, oDetail.ActiveLayer.ChildrenCount(null));

                // Ctrl+Z deletes it as a sub-element.
                f.CtrlZ();
                // The reported code is 5 plus the type shifted 16 bits to the left: for type 4
                // that is 5 + 262144 = 262149.
                Assert.Contains("ElementDeleted(" + (5 + (oFirstElement.Type << 16)) + ", S1)", f.Host.Calls);
                Assert.Equal(0, oDetail.ActiveLayer.ChildrenCount(null));
            }
        }

        #endregion

        #region B11 Add the selection as a template

        [Fact]
        public void DroppingOnTheOwnTemplatesInLibraryEditModeStoresTheSelectionAsTemplate()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                // In mode 3, a drop on the own templates group is taken as a request to store the
                // current selection as a template.
                f.Client.ClientSetMode(3);
                f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false);
                f.Client.ClientAddBMElementGeneration(0, "V1", "G1", "Boiler", "", false);
                f.Client.ClientAddBMElementDistribution(0, "V1", "D1", "Radiators", "", false);
                // Each element is moved well away from where it started, by (1500, 1000), before
                // it joins the multi-selection, so the preview check below shows that the picture
                // follows the selection rather than the origin.
                foreach (string strId in new[] { "Z1", "G1", "D1" })
                {
                    BMElement oElement = Element(f, strId);
                    oElement.Location = new NPointF(oElement.Location.X + 1500, oElement.Location.Y + 1000);
                    View(f).Selection.MultiSelect(oElement);
                }
                NLibraryGroup oGroup = CustomGroup(f);
                NLibraryGroup oZones = f.Field<NLibraryGroup>("m_oLibGrpZones");
                Expand(oGroup);
                // Calls are counted from here so that only those caused by the drop are examined.
                int iCalls = f.Host.Calls.Count;

                // The answer is armed before the drop, because the drop opens the modal name
                // dialog.
                AnswerTemplateDialog("Office with boiler");
                // The dragged zone master only carries the drop; what gets stored is the
                // selection.
                Drop(oGroup.View, (NMaster)oZones.Document.GetChildAt(0), new Point(40, 40));

                List<string> oCalls = f.Host.Calls.GetRange(iCalls, f.Host.Calls.Count - iCalls);
                Assert.Equal(4, oCalls.Count);
                // The begin call ends with the chosen name followed by an empty last field. The
                // item calls follow with their ids and numbers, then the end call. Z1 is selected
                // but yields no AddTemplateItem call.
                Assert.StartsWith("BeginAddTemplateToDB(", oCalls[0]);
                Assert.EndsWith(", Office with boiler, )", oCalls[0]);
                Assert.Equal(new[] { "AddTemplateItem(G1, 3)", "AddTemplateItem(D1, 2)", "EndAddTemplateToDB()" }, oCalls.GetRange(1, 3));
                Assert.Equal(new[] { "Office with boiler" }, MasterNames(oGroup));
                // The new template is the only master, matched by one entry in the Tag list.
                Assert.Single((ArrayList)oGroup.Document.Tag);
                // The preview: the selected elements fill the picture, wherever they lie.
                Rectangle oDrawn = DrawnArea((Bitmap)((BMMaster)oGroup.Document.GetChildAt(0)).TooltipImage);
                // The drawn part of the picture spans at least 90 pixels across or 65 down, which
                // shows that the selection was scaled to fill the picture.
                Assert.True(oDrawn.Width >= 90 || oDrawn.Height >= 65, oDrawn.ToString());
            }
        }

        [Fact]
        public void TheMultiSelectionMenuAddsATemplateButACancelOrAnotherModeStoresNothing()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                f.Client.ClientAddBMElementGeneration(0, "V1", "G1", "Boiler", "", false);
                f.Client.ClientAddBMElementTechnic(1, "V1", "TC1", "Coil", "", false);
                View(f).Selection.MultiSelect(Element(f, "G1"));
                View(f).Selection.MultiSelect(Element(f, "TC1"));
                NLibraryGroup oGroup = CustomGroup(f);
                Expand(oGroup);
                int iCalls = f.Host.Calls.Count;

                // Mode 4 has no template drop target: a drop on the group does nothing.
                Drop(oGroup.View, (NMaster)f.Field<NLibraryGroup>("m_oLibGrpZones").Document.GetChildAt(0), new Point(40, 40));
                AnswerTemplateDialog(null);
                f.Field<ToolStripItem>("contextMenuMultiSelectionAddToTemplatesItem").PerformClick();
                // Neither the drop nor the cancelled dialog made a host call or added a master.
                Assert.Equal(iCalls, f.Host.Calls.Count);
                Assert.Empty(MasterNames(oGroup));

                AnswerTemplateDialog("Coil set");
                f.Field<ToolStripItem>("contextMenuMultiSelectionAddToTemplatesItem").PerformClick();
                // The range starts one past iCalls, which skips the begin call whose text depends
                // on the name; then come the two items and the end.
                Assert.Equal(new[] { "AddTemplateItem(G1, 3)", "AddTemplateItem(TC1, 4)", "EndAddTemplateToDB()" }, f.Host.Calls.GetRange(iCalls + 1, 3));
                Assert.Equal(new[] { "Coil set" }, MasterNames(oGroup));
            }
        }

        #endregion

        #region A11 Detail view batch

        [Fact]
        public void DetailViewBatchShowsSubElementsInColumnsWithTheirLibrariesUntilLeft()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                f.Client.ClientAddBMElementGeneration(0, "V1", "G1", "Boiler house", "", false);
                TreeView oTree = f.Field<TreeView>("navigationTree");
                oTree.SelectedNode = f.TreeNodeOf("G1");
                Assert.Equal("DetailView(G1, 3)", f.Host.Calls[f.Host.Calls.Count - 1]);
                // Type 1 begins the batch. Each element added before the end call becomes one
                // sub-element, and the end call displays them.
                f.Client.ClientInitDetailView(1);
                f.Client.ClientAddDetailViewElement("S1", "Zone", "", 1, "Zone_1");
                f.Client.ClientAddDetailViewElement("S2", "Boiler", "40 kW", 4, "ConventionalBoiler_1");
                f.Client.ClientAddDetailViewElement("S3", "Storage", "500 l", 5, "Storage_1");
                f.Client.ClientEndInitDetailView();

                NDrawingDocument oDetail = f.Field<NDrawingDocument>("m_oDetailView");
                // While the detail view is open, the drawing view shows the detail document
                // instead of the variant.
                Assert.Same(oDetail, View(f).Document);
                NNodeList oShown = oDetail.ActiveLayer.Children(null);
                Assert.Equal(3, oShown.Count);
                float[] aX = new float[3];
                for (int i = 0; i < 3; i++)
                    aX[i] = ((BMSubElement)oShown[i]).Location.X;
                // The sub-elements stand in columns, left to right, in the order they were added.
                Assert.True(aX[0] < aX[1] && aX[1] < aX[2]);
                // Only the type-1 libraries are visible, with the heat generators expanded.
                Assert.Equal(new[] { "Wärmeerzeuger", "Wärmespeicher" }, VisibleGroups(f));
                Assert.Same(f.Field<NLibraryGroup>("m_oLibGrpHeatGen"), Browser(f).ExpandedGroup);

                // Selecting the tree's first root node leaves the detail view: the view shows the
                // variant again and the main groups come back with zones expanded.
                oTree.SelectedNode = oTree.Nodes[0];

                Assert.Same(f.Field<BMVariant>("m_oVariant"), View(f).Document);
                Assert.Equal(new[] { "Zonen", "Verteilkreise", "Erzeugungseinheiten", "Technikkreise", "Eigene Vorlagen" }, VisibleGroups(f));
                Assert.Same(f.Field<NLibraryGroup>("m_oLibGrpZones"), Browser(f).ExpandedGroup);
            }
        }

        [Fact]
        public void DetailViewTypesPickTheirLibrariesAndAnUnknownTypeThrows()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                // A combined generator is added to the detail libraries first, and the DHW
                // generator count is taken after that.
                f.Client.ClientAddDetailViewCombinedGeneratorToLibrary("CG1", "Combined", null, "CombinedHeatPump_1");
                NLibraryGroup oDHW = f.Field<NLibraryGroup>("m_oLibGrpDHWGen");
                int iMasters = oDHW.Document.ChildrenCount(null);

                f.Client.ClientInitDetailView(3);
                f.Client.ClientEndInitDetailView();
                // Type 3 shows three groups with the cold generators expanded and leaves the
                // number of DHW masters unchanged.
                Assert.Equal(3, VisibleGroups(f).Count);
                Assert.Same(f.Field<NLibraryGroup>("m_oLibGrpColdGen"), Browser(f).ExpandedGroup);
                Assert.Equal(iMasters, oDHW.Document.ChildrenCount(null));

                f.Client.ClientInitDetailView(2);
                f.Client.ClientEndInitDetailView();
                // Type 2 shows the DHW generator and storage groups, and the DHW generators then
                // hold one master fewer than counted before.
                Assert.Equal(new[] { oDHW.Text, f.Field<NLibraryGroup>("m_oLibGrpDHWStore").Text }, VisibleGroups(f));
                Assert.Equal(iMasters - 1, oDHW.Document.ChildrenCount(null));

                // Type 4 is not one of the detail view types and throws.
                Assert.ThrowsAny<Exception>(() => f.Client.ClientInitDetailView(4));
            }
        }

        #endregion

        #region Library display modes

        [Fact]
        public void LibraryDisplayModesSetTheStyleOfTheLibraryViews()
        {
            using (PluginFixture f = WithLibrary(new PluginFixture()))
            {
                NLibraryView oView = f.Field<NLibraryGroup>("m_oLibGrpDist").View;
                // ViewStyle is not public, so it is read by reflection on the distribution group's
                // view.
                PropertyInfo oStyle = typeof(NLibraryView).GetProperty("ViewStyle", BindingFlags.NonPublic | BindingFlags.Instance);

                f.Client.ClientSetDisplayModeLibrary(4);
                // Display mode 4 sets the list style.
                Assert.Equal(LibraryViewStyle.List, oStyle.GetValue(oView));
                // An unknown value falls back to thumbnails.
                f.Client.ClientSetDisplayModeLibrary(9);
                Assert.Equal(LibraryViewStyle.Thumbnail, oStyle.GetValue(oView));
            }
        }

        #endregion
    }
}
