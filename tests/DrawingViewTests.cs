/*
 * Drives the plug-in's drawing view by raising, by name, the same mouse and keyboard events a user
 * would cause, then checks the selection, element state, model connections and the calls the
 * recording host has logged. Each test builds its model with WithElements, turns element world
 * coordinates into device pixels through At and Centre, and feeds those points to Click, Drag,
 * DoubleClick or Key. Modal dialogs opened by those events are answered from inside their own
 * message loop by OnModal. The undo tests clear the host's call log at chosen points, so they can
 * assert exact call sequences or fixed indices after each CtrlZ.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTab;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;
using BuildingModeller.Forms;
using Xunit;
using static BuildingModeller.Tests.PluginFixture;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// What a user does in the drawing with the mouse and the keyboard (jobs B1-B5, B8, B9,
    /// B12-B15): the events go to the drawing view as the mouse and keyboard raise them.
    /// </summary>
    public class DrawingViewTests
    {
        #region Helpers

        /// <summary>
        /// STATIC_COOL is also used as the static conditioning combo's SelectedIndex in the undo
        /// test, so these values decide what that test selects as well as what the setup creates.
        /// </summary>
        const int STATIC_HEAT = 1, STATIC_COOL = 2, AC_NONE = 0;
        const int DC_HEAT = 0, GU_HEAT = 0, TC_HEATING_COIL = 1;

        /// <summary>A host that also answers Undelete as the real host does: the element comes back (A4).</summary>
        class UndeletingHost : IBuildingModellerHost
        {
            /// <summary>
            /// Every interface call is forwarded here, so the call log the tests assert on keeps
            /// working after the fixture is given this host.
            /// </summary>
            readonly RecordingHost m_oHost;
            /// <summary>
            /// Maps an element id to the action that puts that element back when the host is asked
            /// to undelete it.
            /// </summary>
            readonly Dictionary<string, Action> m_oRecreate = new Dictionary<string, Action>();
            /// <summary>
            /// Optional hook that runs after TemplateInserted is forwarded; null means nothing
            /// extra happens.
            /// </summary>
            internal Action OnTemplateInserted;

            internal UndeletingHost(RecordingHost oHost)
            {
                m_oHost = oHost;
            }

            /// <summary>
            /// The indexer replaces an earlier action for the same id instead of throwing, so the
            /// last Remember for an id wins.
            /// </summary>
            internal void Remember(string strId, Action oRecreate)
            {
                m_oRecreate[strId] = oRecreate;
            }

            /// <summary>
            /// Forwards first so "Undelete(id)" is logged, then runs the remembered action if there
            /// is one. The result is the wrapped host's answer either way. The action is not
            /// removed, so a second undelete of the same id runs it again.
            /// </summary>
            public bool Undelete(string strBMId)
            {
                bool bResult = m_oHost.Undelete(strBMId);
                if (m_oRecreate.ContainsKey(strBMId))
                    m_oRecreate[strBMId]();
                return bResult;
            }

            /// <summary>
            /// The members below pass their arguments through unchanged and return the wrapped
            /// host's result.
            /// </summary>
            public void Connected(string a, string b, bool c, bool d, int e, string f, string g, float h) { m_oHost.Connected(a, b, c, d, e, f, g, h); }
            public void CoverageChanged(string a, bool b, bool c, string d, float e) { m_oHost.CoverageChanged(a, b, c, d, e); }
            public bool Disconnected(string a, string b, bool c, bool d) { return m_oHost.Disconnected(a, b, c, d); }
            public bool ElementDeleted(int a, string b) { return m_oHost.ElementDeleted(a, b); }
            public void ElementNameChanged(int a, string b, string c) { m_oHost.ElementNameChanged(a, b, c); }
            public void ZoneConditioningChanged(string a, int b, int c) { m_oHost.ZoneConditioningChanged(a, b, c); }
            public void JumpToDHWDemands(string a) { m_oHost.JumpToDHWDemands(a); }
            public void JumpTo(string a, int b) { m_oHost.JumpTo(a, b); }
            public void DetailView(string a, int b) { m_oHost.DetailView(a, b); }
            public void CreateZone(int a, int b, bool c) { m_oHost.CreateZone(a, b, c); }
            public void CreateGU(int a) { m_oHost.CreateGU(a); }
            public void CreateDC(int a) { m_oHost.CreateDC(a); }
            public void CreateTC(int a) { m_oHost.CreateTC(a); }
            public void CreateSubElement(int a, string b) { m_oHost.CreateSubElement(a, b); }
            /// <summary>
            /// Forwarding before the hook puts "TemplateInserted" in the log ahead of anything the
            /// hook's client calls cause.
            /// </summary>
            public void TemplateInserted(string a)
            {
                m_oHost.TemplateInserted(a);
                if (OnTemplateInserted != null)
                    OnTemplateInserted();
            }
            public void BeginAddTemplateToDB(string a, string b, string c, string d) { m_oHost.BeginAddTemplateToDB(a, b, c, d); }
            public void AddTemplateItem(string a, int b) { m_oHost.AddTemplateItem(a, b); }
            public void EndAddTemplateToDB() { m_oHost.EndAddTemplateToDB(); }
            public bool RemoveTemplateFromDB(string a) { return m_oHost.RemoveTemplateFromDB(a); }
            public void AddCombinedGenerator(string a, string b) { m_oHost.AddCombinedGenerator(a, b); }
            public void RemoveCombinedGenerator(string a, string b) { m_oHost.RemoveCombinedGenerator(a, b); }
        }

        /// <summary>A new model with a heated zone Z, a heat circuit DC, a heat generation unit GU and a heating coil TC.</summary>
        static PluginFixture WithElements()
        {
            // Each add is asserted, so a setup that fails stops the test here rather than in a
            // later lookup.
            PluginFixture f = new PluginFixture();
            Assert.True(f.Client.ClientAddBMElementZone(STATIC_HEAT, AC_NONE, "", false, "V1", "Z", "Zone Z", "", false));
            Assert.True(f.Client.ClientAddBMElementDistribution(DC_HEAT, "V1", "DC", "Circuit DC", "", false));
            Assert.True(f.Client.ClientAddBMElementGeneration(GU_HEAT, "V1", "GU", "Unit GU", "", false));
            Assert.True(f.Client.ClientAddBMElementTechnic(TC_HEATING_COIL, "V1", "TC", "Coil TC", "", false));
            // Resets the history once the four elements exist, so the undo tests count their CtrlZ
            // steps from this state.
            BMHistory.AllowAutoReset = true;
            BMHistory.AutoReset();
            // Drops the setup's host calls, so each test's assertions see only what its own
            // actions caused.
            f.Host.Calls.Clear();
            // Paints the view once so the first world-to-device lookup uses a laid-out view.
            View(f).Refresh();
            return f;
        }

        static NDrawingView View(PluginFixture f)
        {
            // Reads the form's private field by its name, so a rename of that field fails at run
            // time, not at compile time.
            return f.Field<NDrawingView>("view");
        }

        static BMVariant Variant(PluginFixture f)
        {
            return f.Field<BMVariant>("m_oVariant");
        }

        static BMElement Element(PluginFixture f, string strId)
        {
            // Searches the overview document of the variant; the delete tests rely on it giving
            // null for an id that is gone.
            return BMStaticMethods.GetElement(Variant(f).Overview, strId);
        }

        static List<BMConnection> Connections(PluginFixture f)
        {
            // Copies the filtered children into a list so tests can index and count the
            // connections.
            List<BMConnection> oResult = new List<BMConnection>();
            foreach (BMConnection oConnection in Variant(f).Overview.Children(BMFilters.FilterBMConnection))
                oResult.Add(oConnection);
            return oResult;
        }

        static T Field<T>(object oOwner, string strName) where T : class
        {
            // Looks the field up on the owner's runtime type only; a field of another type comes
            // back as null through the as cast.
            return oOwner.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oOwner) as T;
        }

        /// <summary>The device point of a world point in the view, as painted.</summary>
        static Point At(NDrawingView oView, NPointF oWorld)
        {
            // Refreshes first so the mapping uses the view's current scroll and zoom.
            oView.Refresh();
            // WorldToDevice is not public on NView, so it is called through reflection with the
            // world point as its only argument.
            NPointF oDevice = (NPointF)typeof(NView).GetMethod("WorldToDevice", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(oView, new object[] { oWorld });
            // Rounds to the nearest pixel: a device point of (120.6, 40.4) gives (121, 40).
            return new Point((int)Math.Round(oDevice.X), (int)Math.Round(oDevice.Y));
        }

        static Point Centre(NDrawingView oView, NModel oShape)
        {
            // The centre is the location plus half the size: location (100, 50) with size 80 by 40
            // gives world point (140, 70), which is then mapped to pixels.
            return At(oView, new NPointF(oShape.Location.X + oShape.Width / 2, oShape.Location.Y + oShape.Height / 2));
        }

        static void Mouse(NDrawingView oView, string strEvent, MouseButtons eButton, Point oPoint, int iClicks)
        {
            // Every event carries a wheel delta of 0; only button, click count and position vary.
            Raise(oView, strEvent, new MouseEventArgs(eButton, iClicks, oPoint.X, oPoint.Y, 0));
        }

        static void Click(NDrawingView oView, Point oPoint, MouseButtons eButton = MouseButtons.Left)
        {
            // Down and up at the same point with no move in between, so the view sees a click
            // rather than a drag.
            Mouse(oView, "MouseDown", eButton, oPoint, 1);
            Mouse(oView, "MouseUp", eButton, oPoint, 1);
        }

        /// <summary>Presses Ctrl (as the key events tell the view), clicks, releases Ctrl.</summary>
        static void CtrlClick(NDrawingView oView, Point oPoint)
        {
            // The down event carries both ControlKey and the Control modifier so the view sees
            // Ctrl as held; the up event carries no modifier, which ends it.
            Raise(oView, "KeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            Click(oView, oPoint);
            Raise(oView, "KeyUp", new KeyEventArgs(Keys.ControlKey));
        }

        static void DoubleClick(NDrawingView oView, Point oPoint)
        {
            // Follows the order Windows Forms uses: a full first click, then the second press with
            // a click count of 2, the DoubleClick event, and the release.
            Click(oView, oPoint);
            Mouse(oView, "MouseDown", MouseButtons.Left, oPoint, 2);
            Raise(oView, "DoubleClick", EventArgs.Empty);
            Mouse(oView, "MouseUp", MouseButtons.Left, oPoint, 2);
        }

        /// <summary>Presses the left button at oFrom, moves in steps to oTo and calls atEnd (if any) before releasing.</summary>
        static void Drag(NDrawingView oView, Point oFrom, Point oTo, Action atEnd = null)
        {
            // The press comes first so the moves that follow are seen as a drag with the left
            // button held.
            Mouse(oView, "MouseDown", MouseButtons.Left, oFrom, 1);
            // Four moves at quarter steps with integer division: from (100, 100) to (160, 250)
            // they are (115, 137), (130, 175), (145, 212) and (160, 250), so the last move lands
            // exactly on oTo.
            for (int i = 1; i <= 4; i++)
                Mouse(oView, "MouseMove", MouseButtons.Left, new Point(oFrom.X + (oTo.X - oFrom.X) * i / 4, oFrom.Y + (oTo.Y - oFrom.Y) * i / 4), 0);
            // atEnd runs while the button is still down, so a test can read the state the view
            // shows during the drag.
            if (atEnd != null)
                atEnd();
            Mouse(oView, "MouseUp", MouseButtons.Left, oTo, 1);
        }

        /// <summary>
        /// A press and release without modifiers, as a single key stroke.
        /// </summary>
        static void Key(NDrawingView oView, Keys eKey)
        {
            Raise(oView, "KeyDown", new KeyEventArgs(eKey));
            Raise(oView, "KeyUp", new KeyEventArgs(eKey));
        }

        /// <summary>Calls call and hands the first visible form of type T it opens to act, which must close it.</summary>
        static void OnModal<T>(Action call, Action<T> act) where T : Form
        {
            // Set from the tick handler, which runs on the UI thread inside the dialog's message
            // loop, so it is read only after call has returned.
            bool bSeen = false;
            // This is the Windows Forms timer, whose Tick fires only while messages are pumped,
            // that is, inside the modal loop that call opens.
            using (Timer oTimer = new Timer())
            {
                // The open forms are polled every 100 milliseconds until a matching one is
                // visible.
                oTimer.Interval = 100;
                oTimer.Tick += delegate
                {
                    foreach (Form oForm in Application.OpenForms)
                    {
                        T oDialog = oForm as T;
                        if (oDialog != null && oDialog.Visible)
                        {
                            // Stopping before act keeps the handler from firing again while act
                            // runs, for instance while a nested OnModal pumps messages.
                            oTimer.Stop();
                            bSeen = true;
                            // act must close the dialog; otherwise its modal loop never ends and
                            // call never returns.
                            act(oDialog);
                            return;
                        }
                    }
                };
                // Started before call because call blocks until the dialog is closed.
                oTimer.Start();
                call();
            }
            // If call returned without a visible T ever appearing, the test fails with the
            // dialog's type name.
            Assert.True(bSeen, typeof(T).Name + " was not shown");
        }

        /// <summary>
        /// Searches nested controls by name; indexing [0] throws when the button is missing, which
        /// fails the test.
        /// </summary>
        static void Answer(Form oMessageBox, string strButton)
        {
            ((Button)oMessageBox.Controls.Find(strButton, true)[0]).PerformClick();
        }

        /// <summary>Types into the name popup and presses Enter.</summary>
        static void EnterName(BMEnterNamePopup oPopup, string strName)
        {
            // The popup's text box is found by its designer name, searching nested controls.
            TextBox oBox = (TextBox)oPopup.Controls.Find("textBox1", true)[0];
            oBox.Text = strName;
            // A KeyPress of '\r' is how the popup is told Enter was pressed.
            Raise(oBox, "KeyPress", new KeyPressEventArgs('\r'));
        }

        static ToolStripItem MenuItem(PluginFixture f, string strName)
        {
            // Menu items and menus are read from the form's private fields by their designer
            // names.
            return f.Field<ToolStripItem>(strName);
        }

        static ContextMenuStrip Menu(PluginFixture f, string strName)
        {
            return f.Field<ContextMenuStrip>(strName);
        }

        /// <summary>An empty canvas point below the elements.</summary>
        static Point Empty(NDrawingView oView)
        {
            // Horizontally centred and 40 pixels above the bottom edge; the tests assume no
            // element is drawn there.
            return new Point(oView.Width / 2, oView.Height - 40);
        }

        /// <summary>Connects from and to by dragging from the connector bar of the (selected) from element.</summary>
        static void ConnectByDrag(PluginFixture f, string strFrom, string strTo, Action atEnd = null)
        {
            // The from element is clicked first so its connector bar is shown (a single selection
            // shows it, as the mouse tool test checks), then the drag runs from the bar's centre
            // to the target's centre.
            NDrawingView oView = View(f);
            Click(oView, Centre(oView, Element(f, strFrom)));
            Drag(oView, Centre(oView, Element(f, strFrom).GetConnectorShape()), Centre(oView, Element(f, strTo)), atEnd);
        }

        #endregion

        #region B1-B5 Context menus

        [Fact]
        public void RightClickOnAnElementSelectsItAndOffersItsItems()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                // A right click both selects the element under the pointer and opens the element
                // menu.
                Click(oView, Centre(oView, Element(f, "Z")), MouseButtons.Right);

                Assert.True(Menu(f, "contextMenuElement").Visible);
                Assert.Same(Element(f, "Z"), oView.Selection.FirstNode);
                // A zone's menu offers the jump to its hot water demands.
                Assert.True(MenuItem(f, "contextMenuElementDHWGotoItem").Available);
                MenuItem(f, "contextMenuElementDHWGotoItem").PerformClick();
                Assert.Contains("JumpToDHWDemands(Z)", f.Host.Calls);
                // Closing the menu lets the next right click open it afresh for another element.
                Menu(f, "contextMenuElement").Close();

                Click(oView, Centre(oView, Element(f, "GU")), MouseButtons.Right);
                Assert.True(MenuItem(f, "contextMenuElementDetailViewItem").Available);
                // The same menu, opened on the unit, hides the hot water item the zone showed.
                Assert.False(MenuItem(f, "contextMenuElementDHWGotoItem").Available);
                MenuItem(f, "contextMenuElementDetailViewItem").PerformClick();
                Assert.Contains("DetailView(GU, 3)", f.Host.Calls);
                Menu(f, "contextMenuElement").Close();

                // A non-residential zone's menu after a residential one's shows its fourth AC level.
                f.Client.ClientAddBMElementZone(STATIC_HEAT, 1, "w01_ResidentialBuilding_EFH", false, "V1", "ZR", "Home", "", false);
                // ZR is given AC level 1 and ZO level 3, so the combo must change between the two
                // menus.
                f.Client.ClientAddBMElementZone(STATIC_HEAT, 3, "", false, "V1", "ZO", "Office", "", false);
                Click(oView, Centre(oView, Element(f, "ZR")), MouseButtons.Right);
                Menu(f, "contextMenuElement").Close();
                Click(oView, Centre(oView, Element(f, "ZO")), MouseButtons.Right);
                // The selected index equals the 3 passed for ZO, so the menu reflects the clicked
                // zone rather than keeping ZR's state.
                Assert.Equal(3, f.Field<ToolStripComboBox>("contextMenuElementACConditioningComboBox").SelectedIndex);
                Menu(f, "contextMenuElement").Close();
            }
        }

        [Fact]
        public void RightClickOnAConnectionSwitchesItsRoutingAndAddsACoverage()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                ConnectByDrag(f, "DC", "GU");
                BMConnection oConnection = Connections(f)[0];
                // The midpoint of the first segment lies on the line, so a click there hits the
                // connection and not an element.
                NPointF[] aPoints = oConnection.Points;
                Point oOnLine = At(oView, new NPointF((aPoints[0].X + aPoints[1].X) / 2, (aPoints[0].Y + aPoints[1].Y) / 2));

                Click(oView, oOnLine, MouseButtons.Right);
                Assert.True(Menu(f, "contextMenuConnection").Visible);
                // New connections start with automatic routing checked; clicking the item sets
                // RerouteAutomatically to Never.
                Assert.True(((ToolStripMenuItem)MenuItem(f, "contextMenuConnectionRoutingItem")).Checked);
                MenuItem(f, "contextMenuConnectionRoutingItem").PerformClick();
                Assert.Equal(RerouteAutomatically.Never, oConnection.RerouteAutomatically);

                // Cleared so the check below counts only the Connected calls the add item causes.
                f.Host.Calls.Clear();
                Click(oView, oOnLine, MouseButtons.Right);
                // Reopening the menu shows the item unchecked, so its check mark follows the
                // connection's routing state.
                Assert.False(((ToolStripMenuItem)MenuItem(f, "contextMenuConnectionRoutingItem")).Checked);
                MenuItem(f, "contextMenuConnectionAddSubConnectionItem").PerformClick();
                // Adding a coverage keeps a single connection with a second coverage on it and
                // tells the host with one Connected call.
                Assert.Single(Connections(f));
                Assert.Equal(2, oConnection.Coverages.Length);
                Assert.Single(f.Host.Calls.FindAll(s => s.StartsWith("Connected(DC, GU")));
            }
        }

        [Fact]
        public void RightClickInsideAMultiSelectionKeepsItAndDeletesAllAfterConfirmation()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                Click(oView, Centre(oView, Element(f, "DC")));
                // Ctrl+click adds TC to the selection instead of replacing DC.
                CtrlClick(oView, Centre(oView, Element(f, "TC")));
                Assert.Equal(2, oView.Selection.NodesCount);

                // Right-clicking an element that is already part of the selection keeps both
                // selected and opens the multi-selection menu.
                Click(oView, Centre(oView, Element(f, "TC")), MouseButtons.Right);
                Assert.True(Menu(f, "contextMenuMultiSelection").Visible);
                Assert.Equal(2, oView.Selection.NodesCount);
                // The delete item asks first; Yes removes every selected element.
                OnModal<BMMessageBox>(() => MenuItem(f, "contextMenuMultiSelectionDeleteAllItem").PerformClick(), oBox => Answer(oBox, "btYes"));

                Assert.Null(Element(f, "DC"));
                Assert.Null(Element(f, "TC"));
                // The unselected unit stays in the model.
                Assert.NotNull(Element(f, "GU"));
                Assert.Contains("ElementDeleted(2, DC)", f.Host.Calls);
                Assert.Contains("ElementDeleted(4, TC)", f.Host.Calls);
            }
        }

        #endregion

        #region B12 Mouse tools

        [Fact]
        public void ClickCtrlClickAndRubberBandSelectElementsAndTheirConnections()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                ConnectByDrag(f, "DC", "GU");
                BMConnection oConnection = Connections(f)[0];

                Click(oView, Centre(oView, Element(f, "DC")));
                Assert.Equal(1, oView.Selection.NodesCount);
                // A single selected element shows its connector bar.
                Assert.True(Element(f, "DC").ShowConnector);

                // Ctrl+click adds the element and, both ends being selected, the connection.
                CtrlClick(oView, Centre(oView, Element(f, "GU")));
                // Three nodes: DC, GU and the connection between them, which joins once both of
                // its ends are selected.
                Assert.Equal(3, oView.Selection.NodesCount);
                Assert.True(oView.Selection.Contains(oConnection));
                // With more than one selected element the connector bar is hidden.
                Assert.False(Element(f, "DC").ShowConnector);
                // Ctrl+click again takes the element and its connection out.
                CtrlClick(oView, Centre(oView, Element(f, "GU")));
                Assert.Equal(1, oView.Selection.NodesCount);
                Assert.Same(Element(f, "DC"), oView.Selection.FirstNode);

                // A click on empty canvas clears; a band around DC and GU takes both and their connection.
                Click(oView, Empty(oView));
                // A plain click on the canvas leaves nothing selected.
                Assert.Equal(0, oView.Selection.NodesCount);
                BMElement oDC = Element(f, "DC"), oGU = Element(f, "GU");
                // The band runs from 5 world units outside DC's top-left to 5 units outside GU's
                // bottom-right, so it encloses both only while GU lies to the lower right of DC as
                // laid out.
                Point oTopLeft = At(oView, new NPointF(oDC.Location.X - 5, oDC.Location.Y - 5));
                Point oBottomRight = At(oView, new NPointF(oGU.Location.X + oGU.Width + 5, oGU.Location.Y + oGU.Height + 5));
                // A drag that starts on empty canvas draws a selection band instead of moving
                // anything.
                Drag(oView, oTopLeft, oBottomRight);
                Assert.Equal(3, oView.Selection.NodesCount);
                Assert.True(oView.Selection.Contains(oDC) && oView.Selection.Contains(oGU) && oView.Selection.Contains(oConnection));
            }
        }

        [Fact]
        public void DraggingASelectedElementMovesItAndCtrlZPutsItBack()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                BMElement oTC = Element(f, "TC");
                NPointF oBefore = oTC.Location;
                Point oFrom = Centre(oView, oTC);
                Click(oView, oFrom);
                // The drag moves the pointer 60 pixels left and 150 down from the element's
                // centre.
                Drag(oView, oFrom, new Point(oFrom.X - 60, oFrom.Y + 150));

                // The world position is expected to move by the same amounts, to one decimal
                // place, so this relies on the view drawing one world unit per pixel.
                Assert.Equal(oBefore.X - 60, oTC.Location.X, 1);
                Assert.Equal(oBefore.Y + 150, oTC.Location.Y, 1);
                // One undo step returns the element to where it was before the drag.
                f.CtrlZ();
                Assert.Equal(oBefore.X, oTC.Location.X, 1);
                Assert.Equal(oBefore.Y, oTC.Location.Y, 1);
            }
        }

        [Fact]
        public void ADisabledElementAndTheMarkersDoNotMove()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                BMElement oZone = Element(f, "Z");
                NPointF oBefore = oZone.Location;
                Click(oView, Centre(oView, oZone));
                // Dragging from the edit marker of a selected zone does not move the zone.
                Drag(oView, Centre(oView, oZone.GetEditShape()), new Point(400, 500));
                Assert.Equal(oBefore.X, oZone.Location.X, 1);

                // A disabled element stays put even when the drag starts on its body.
                oZone.Enabled = false;
                Drag(oView, Centre(oView, oZone), new Point(400, 500));
                Assert.Equal(oBefore.X, oZone.Location.X, 1);
                Assert.Equal(oBefore.Y, oZone.Location.Y, 1);
            }
        }

        [Fact]
        public void DraggingABendPointOfASelectedConnectionMakesTheRouteManual()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                BMElement oTC = Element(f, "TC");
                Click(oView, Centre(oView, oTC));
                // Moving TC down and to the left makes the connection made next need at least one
                // bend.
                Drag(oView, Centre(oView, oTC), new Point(Centre(oView, oTC).X - 100, Centre(oView, oTC).Y + 200));
                ConnectByDrag(f, "TC", "GU");
                BMConnection oConnection = Connections(f)[0];
                // More than two points means the route has a bend point to drag.
                Assert.True(oConnection.PointsCount > 2);

                NPointF oBend = oConnection.Points[1];
                // Clicking the midpoint of the first segment selects the connection so its bend
                // handles appear.
                Point oOnLine = At(oView, new NPointF((oConnection.Points[0].X + oBend.X) / 2, (oConnection.Points[0].Y + oBend.Y) / 2));
                Click(oView, oOnLine);
                Assert.True(oView.Selection.Contains(oConnection));
                Point oHandle = At(oView, oBend);
                // Hovering the bend point shows the tooltip the plug-in gives its handle.
                Mouse(oView, "MouseMove", MouseButtons.None, oHandle, 0);
                // The view keeps its tooltip text in the private field m_strToolTip, which is
                // compared with the plug-in's language string for the point tracker.
                Assert.Equal(BMStaticMethods.GetLanguageString("NGeometryPointTrackerTooltip"), typeof(NDrawingView).GetField("m_strToolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oView));
                // Moving the bend handle 30 pixels right and 20 down edits the route by hand.
                Drag(oView, oHandle, new Point(oHandle.X + 30, oHandle.Y + 20));

                // A hand-edited route is no longer rerouted automatically.
                Assert.Equal(RerouteAutomatically.Never, oConnection.RerouteAutomatically);
            }
        }

        [Fact]
        public void DraggingFromTheConnectorBarGreysOutRefusedTargetsAndConnectsOnAnAcceptedOne()
        {
            using (PluginFixture f = WithElements())
            {
                // A cooled zone next to the heated one gives the drag a zone that the circuit must
                // refuse.
                Assert.True(f.Client.ClientAddBMElementZone(STATIC_COOL, AC_NONE, "", false, "V1", "ZC", "Cooled ZC", "", false));
                f.Host.Calls.Clear();
                // Each flag starts at the opposite of its expected value, so the asserts below
                // also fail if the mid-drag action never ran.
                bool bZoneEnabled = false, bCooledEnabled = true, bTechnicEnabled = true, bTargetHighlighted = false;
                Color oCooledStroke = Color.Empty;
                // The state is captured while the button is still down over Z, which is when
                // refused targets are greyed.
                ConnectByDrag(f, "DC", "Z", () =>
                {
                    bZoneEnabled = Element(f, "Z").Enabled;
                    bCooledEnabled = Element(f, "ZC").Enabled;
                    bTechnicEnabled = Element(f, "TC").Enabled;
                    bTargetHighlighted = Element(f, "Z").Highlight;
                    oCooledStroke = Element(f, "ZC").GetElementShape().Style.StrokeStyle.Color;
                });

                Assert.True(bZoneEnabled);
                Assert.True(bTargetHighlighted);
                Assert.False(bCooledEnabled);
                Assert.False(bTechnicEnabled);
                // A refused element is drawn with a light grey stroke during the drag.
                Assert.Equal(Color.LightGray, oCooledStroke);
                Assert.Contains(f.Host.Calls, s => s.StartsWith("Connected(DC, Z, False, True"));
                // After the release, the refused elements are enabled again and the target loses
                // its highlight.
                Assert.True(Element(f, "ZC").Enabled && Element(f, "TC").Enabled);
                Assert.False(Element(f, "Z").Highlight);
                Assert.Single(Connections(f));

                // From the circuit to the unit the connection runs the other way, named after the unit.
                ConnectByDrag(f, "DC", "GU");
                // The host call for this connection carries the unit's display name.
                Assert.Contains(f.Host.Calls, s => s.StartsWith("Connected(") && s.Contains(", Unit GU, "));
            }
        }

        [Fact]
        public void ReleasingOnARefusedTargetOrOnTheCanvasConnectsNothing()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                // TC refuses a connection from the circuit, so releasing on it creates nothing.
                ConnectByDrag(f, "DC", "TC");
                Assert.Empty(Connections(f));
                // Releasing over empty canvas creates nothing either.
                Drag(oView, Centre(oView, Element(f, "DC").GetConnectorShape()), Empty(oView));
                Assert.Empty(Connections(f));
                Assert.DoesNotContain(f.Host.Calls, s => s.StartsWith("Connected"));
                // The element that was greyed during the refused drag is enabled again afterwards.
                Assert.True(Element(f, "TC").Enabled);
            }
        }

        [Fact]
        public void ClickingTheEditAndTheDetailMarkerJumpsToTheInputMaskAndTheDetailView()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                BMElement oGU = Element(f, "GU");
                Click(oView, Centre(oView, oGU));
                // Selecting the unit shows its detail marker, which the next clicks hit.
                Assert.True(oGU.GetDetailShape().Visible);
                // A click on the edit marker asks the host to jump to the element's input mask.
                Click(oView, Centre(oView, oGU.GetEditShape()));
                Assert.Contains("JumpTo(GU, 3)", f.Host.Calls);
                Click(oView, Centre(oView, oGU.GetDetailShape()));
                Assert.Contains("DetailView(GU, 3)", f.Host.Calls);
            }
        }

        [Fact]
        public void DoubleClickOnAnElementRenamesItAndOnAConnectionChangesItsCoverage()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                // The double click opens the name popup, whose Enter applies the new name and
                // tells the host.
                OnModal<BMEnterNamePopup>(() => DoubleClick(oView, Centre(oView, Element(f, "TC"))), oPopup => EnterName(oPopup, "Coil North"));
                Assert.Contains("ElementNameChanged(4, TC, Coil North)", f.Host.Calls);
                Assert.Equal("Coil North", Element(f, "TC").ElementName);

                ConnectByDrag(f, "DC", "GU");
                NPointF[] aPoints = Connections(f)[0].Points;
                Point oOnLine = At(oView, new NPointF((aPoints[0].X + aPoints[1].X) / 2, (aPoints[0].Y + aPoints[1].Y) / 2));
                // The id of the connection's first coverage appears in the host calls checked
                // below.
                string strSubId = Connections(f)[0].Coverages[0].strBMId;
                OnModal<BMEnterCoveragePopup>(() => DoubleClick(oView, oOnLine), oPopup =>
                {
                    Control oSpin = oPopup.Controls.Find("spinEdit0", true)[0];
                    ((DevExpress.XtraEditors.SpinEdit)oSpin).Value = 40;
                    // Setting the value and pressing Enter applies 40 to the coverage.
                    Raise(oSpin, "KeyPress", new KeyPressEventArgs('\r'));
                });
                Assert.Contains("CoverageChanged(DC, False, False, " + strSubId + ", 40)", f.Host.Calls);

                // Escape after an edit asks with the popup's own texts whether to apply it.
                string strHeader = null, strText = null;
                OnModal<BMEnterCoveragePopup>(() => DoubleClick(oView, oOnLine), oPopup =>
                {
                    Control oSpin = oPopup.Controls.Find("spinEdit0", true)[0];
                    ((DevExpress.XtraEditors.SpinEdit)oSpin).Value = 30;
                    // A typed digit marks the popup as edited, so the Escape that follows asks
                    // before closing.
                    Raise(oSpin, "KeyPress", new KeyPressEventArgs('3'));
                    // Escape (character 27) opens a nested message box from inside the popup's
                    // loop, which a nested OnModal answers.
                    OnModal<BMMessageBox>(() => Raise(oSpin, "KeyPress", new KeyPressEventArgs((char)27)), oBox =>
                    {
                        strHeader = oBox.Controls.Find("lHeader", true)[0].Text;
                        strText = oBox.Controls.Find("lText", true)[0].Text;
                        // Yes applies the edited value, 30, before the popup closes.
                        Answer(oBox, "btYes");
                    });
                });
                Assert.Equal(BMStaticMethods.GetLanguageString("MBEnterCoveragePopupHeader"), strHeader);
                Assert.Equal(BMStaticMethods.GetLanguageString("MBEnterCoveragePopupText"), strText);
                Assert.Contains("CoverageChanged(DC, False, False, " + strSubId + ", 30)", f.Host.Calls);

                // A spin button press is an edit too.
                OnModal<BMEnterCoveragePopup>(() => DoubleClick(oView, oOnLine), oPopup =>
                {
                    Control oSpin = oPopup.Controls.Find("spinEdit0", true)[0];
                    ((DevExpress.XtraEditors.SpinEdit)oSpin).DownButton();
                    OnModal<BMMessageBox>(() => Raise(oSpin, "KeyPress", new KeyPressEventArgs((char)27)), oBox => Answer(oBox, "btYes"));
                });
                Assert.Contains("CoverageChanged(DC, False, False, " + strSubId + ", 29)", f.Host.Calls);
            }
        }

        #endregion

        #region B13 Keyboard

        [Fact]
        public void DeleteAsksFirstAndRemovesTheSelectedElementOnlyOnYes()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                Click(oView, Centre(oView, Element(f, "TC")));
                // No keeps the element and sends nothing to the host.
                OnModal<BMMessageBox>(() => Key(oView, Keys.Delete), oBox => Answer(oBox, "btNo"));
                Assert.NotNull(Element(f, "TC"));
                Assert.DoesNotContain("ElementDeleted(4, TC)", f.Host.Calls);

                // Yes removes the element and reports the deletion to the host.
                OnModal<BMMessageBox>(() => Key(oView, Keys.Delete), oBox => Answer(oBox, "btYes"));
                Assert.Null(Element(f, "TC"));
                Assert.Contains("ElementDeleted(4, TC)", f.Host.Calls);
            }
        }

        #endregion

        #region B14 Undo of each transaction type

        [Fact]
        public void CtrlZUndoesARenameACoverageChangeAConnectionAndAConditioningChange()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                // Four undoable changes are made in this order: a connection, a coverage of 70, a
                // rename of Z, and a change of its static conditioning.
                ConnectByDrag(f, "DC", "GU");
                string strSubId = Connections(f)[0].Coverages[0].strBMId;
                NPointF[] aPoints = Connections(f)[0].Points;
                Point oOnLine = At(oView, new NPointF((aPoints[0].X + aPoints[1].X) / 2, (aPoints[0].Y + aPoints[1].Y) / 2));
                OnModal<BMEnterCoveragePopup>(() => DoubleClick(oView, oOnLine), oPopup =>
                {
                    Control oSpin = oPopup.Controls.Find("spinEdit0", true)[0];
                    ((DevExpress.XtraEditors.SpinEdit)oSpin).Value = 70;
                    Raise(oSpin, "KeyPress", new KeyPressEventArgs('\r'));
                });
                OnModal<BMEnterNamePopup>(() => DoubleClick(oView, Centre(oView, Element(f, "Z"))), oPopup => EnterName(oPopup, "Office"));
                Click(oView, Centre(oView, Element(f, "Z")), MouseButtons.Right);
                ((ToolStripComboBox)MenuItem(f, "contextMenuElementStaticConditioningComboBox")).SelectedIndex = STATIC_COOL;
                // Cleared so each undo appends at a known index: one call per undo step, starting
                // at 0.
                f.Host.Calls.Clear();

                f.CtrlZ();
                // The last change is undone first and sends exactly one host call.
                Assert.Equal(new[] { "ZoneConditioningChanged(Z, 1, 0)" }, f.Host.Calls);
                Assert.Equal(STATIC_HEAT, ((BMElementZone)Element(f, "Z")).StaticConditioning);
                f.CtrlZ();
                // Index 1 holds the second undo's call because the first undo sent exactly one.
                Assert.Equal("ElementNameChanged(1, Z, Zone Z)", f.Host.Calls[1]);
                Assert.Equal("Zone Z", Element(f, "Z").ElementName);
                f.CtrlZ();
                // Undoing the coverage edit sends the coverage back to 100.
                Assert.Equal("CoverageChanged(DC, False, False, " + strSubId + ", 100)", f.Host.Calls[2]);
                f.CtrlZ();
                // Undoing the connection disconnects it through the host, and no connection
                // remains.
                Assert.Equal("Disconnected(DC, " + strSubId + ", False, False)", f.Host.Calls[3]);
                Assert.Empty(Connections(f));
            }
        }

        [Fact]
        public void CtrlZWithNothingToUndoLeavesTheHistoryToBeResetByTheDetailView()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                // Undo with an empty history comes first, before anything is done in the view.
                f.CtrlZ();
                // A rename that would normally be undoable.
                OnModal<BMEnterNamePopup>(() => DoubleClick(oView, Centre(oView, Element(f, "Z"))), oPopup => EnterName(oPopup, "Office"));
                TreeView oTree = f.Field<TreeView>("navigationTree");
                // Selecting the unit in the tree and initialising its detail view is the step
                // after which the rename can no longer be undone.
                oTree.SelectedNode = f.TreeNodeOf("GU");
                f.Client.ClientInitDetailView(2);
                f.Client.ClientEndInitDetailView();
                // The tree goes back to its first node, which leaves the detail view.
                oTree.SelectedNode = oTree.Nodes[0];
                f.Host.Calls.Clear();

                // This undo sends nothing to the host and the new name stays.
                f.CtrlZ();
                Assert.Empty(f.Host.Calls);
                Assert.Equal("Office", Element(f, "Z").ElementName);
            }
        }

        [Fact]
        public void CtrlZUndoesADeleteAndANewElementFromTheMenu()
        {
            using (PluginFixture f = WithElements())
            {
                // The wrapping host puts TC back into the model when undo asks the host to
                // undelete it.
                UndeletingHost oHost = new UndeletingHost(f.Host);
                f.Client.ClientSetBMHost(oHost);
                oHost.Remember("TC", () => f.Client.ClientAddBMElementTechnic(TC_HEATING_COIL, "V1", "TC", "Coil TC", "", false));
                NDrawingView oView = View(f);
                BMElement oTC = Element(f, "TC");
                Click(oView, Centre(oView, oTC));
                // The element is moved first so the check after undo can tell the moved position
                // from the one the re-add gives.
                Drag(oView, Centre(oView, oTC), new Point(Centre(oView, oTC).X - 50, Centre(oView, oTC).Y + 200));
                NPointF oMoved = Element(f, "TC").Location;
                OnModal<BMMessageBox>(() => Key(oView, Keys.Delete), oBox => Answer(oBox, "btYes"));
                Assert.Null(Element(f, "TC"));

                f.CtrlZ();
                Assert.Contains("Undelete(TC)", f.Host.Calls);
                Assert.NotNull(Element(f, "TC"));
                // After the undo TC stands at its moved position, not where the re-add placed it.
                Assert.Equal(oMoved.X, Element(f, "TC").Location.X, 1);
                Assert.Equal(oMoved.Y, Element(f, "TC").Location.Y, 1);

                // A right click on the empty canvas clears the selection and opens the general menu.
                Click(oView, Centre(oView, Element(f, "DC")));
                Click(oView, Empty(oView), MouseButtons.Right);
                Assert.True(Menu(f, "contextMenuGeneral").Visible);
                Assert.Equal(0, oView.Selection.NodesCount);
                MenuItem(f, "contextMenuAddZoneItem").PerformClick();
                Assert.Contains("CreateZone(1, 0, False)", f.Host.Calls);
                // Expects the new zone's id to be "Z" plus the number of CreateZone calls so far,
                // for example "Z1" after one call.
                string strNew = "Z" + f.Host.Calls.FindAll(s => s.StartsWith("CreateZone")).Count;
                Assert.NotNull(Element(f, strNew));
                f.Host.Calls.Clear();
                // Undoing the new element deletes it through the host.
                f.CtrlZ();
                Assert.Contains("ElementDeleted(1, " + strNew + ")", f.Host.Calls);
                Assert.Null(Element(f, strNew));
            }
        }

        [Fact]
        public void CtrlZUndoesANewSubviewAndATabSwitch()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                XtraTabControl oTabs = f.Field<XtraTabControl>("xtraTabControl1");
                Click(oView, Empty(oView), MouseButtons.Right);
                // Closing the dialog without a choice still adds a subview tab and selects it.
                OnModal<BMSelectSubviewElements>(() => MenuItem(f, "contextMenuAddSubviewItem").PerformClick(), oDialog => oDialog.Close());
                Assert.Equal(2, oTabs.TabPages.Count);
                Assert.Equal(1, oTabs.SelectedTabPageIndex);

                // In the subview the GU is moved, then the user goes back to the overview.
                BMElement oGU = Element(f, "GU");
                NPointF oBefore = oGU.Location;
                Click(oView, Centre(oView, oGU));
                // The unit is moved 200 pixels down while the subview tab is showing.
                Drag(oView, Centre(oView, oGU), new Point(Centre(oView, oGU).X, Centre(oView, oGU).Y + 200));
                Assert.Equal(oBefore.Y + 200, oGU.Location.Y, 1);
                oTabs.SelectedTabPage = oTabs.TabPages[0];
                // The overview shows the unit at its old position, so the move belongs to the
                // subview.
                Assert.Equal(oBefore.Y, Element(f, "GU").Location.Y, 1);

                // Undo goes back to the subview and takes the move back there.
                f.CtrlZ();
                Assert.Equal(1, oTabs.SelectedTabPageIndex);
                Assert.Equal(oBefore.Y, Element(f, "GU").Location.Y, 1);
                // The next undo removes the subview again.
                f.CtrlZ();
                Assert.Equal(1, oTabs.TabPages.Count);
            }
        }

        [Fact]
        public void ClosingASubviewLeavesItOutOfTheSavedModelAndCtrlZBringsItBack()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                Click(oView, Empty(oView), MouseButtons.Right);
                OnModal<BMSelectSubviewElements>(() => MenuItem(f, "contextMenuAddSubviewItem").PerformClick(), oDialog => oDialog.Close());
                // Saved views are counted in the XML the client produces, so the count reflects
                // what would be stored.
                Assert.Equal(2, SavedViews(f));

                // The user closes the subview with its tab's close button.
                f.Call("xtraTabControl1_CloseButtonClick", null, EventArgs.Empty);
                Assert.Equal(1, SavedViews(f));
                // Undo puts the closed subview back into the saved model.
                f.CtrlZ();
                Assert.Equal(2, SavedViews(f));
            }
        }

        /// <summary>
        /// Loads the client's XML and counts view elements under any views element, wherever it
        /// sits in the document.
        /// </summary>
        static int SavedViews(PluginFixture f)
        {
            System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
            oDoc.LoadXml(f.Client.ClientSaveToXml());
            return oDoc.SelectNodes("//views/view").Count;
        }

        [Fact]
        public void CtrlZTakesTheElementsOfAnInsertedTemplateAwayThroughTheHost()
        {
            using (PluginFixture f = WithElements())
            {
                UndeletingHost oHost = new UndeletingHost(f.Host);
                f.Client.ClientSetBMHost(oHost);
                // When the template is inserted, the hook adds a zone and a circuit through the
                // client, in that order.
                oHost.OnTemplateInserted = () =>
                {
                    f.Client.ClientAddBMElementZone(STATIC_HEAT, AC_NONE, "", false, "V1", "TZ", "Template zone", "", false);
                    f.Client.ClientAddBMElementDistribution(DC_HEAT, "V1", "TDC", "Template circuit", "", false);
                };
                // The object library tab is selected before the library entry is added and its
                // master dropped.
                f.Field<TabControl>("tabControl1").SelectedTab = f.Field<TabPage>("tabPageObjectLibrary");
                f.Client.ClientAddCustomLibraryEntry("m_LibGrpCustom", "T1", "Office", "", null);
                // The first template group receives the custom entry T1.
                NLibraryGroup oCustom = (NLibraryGroup)f.Field<System.Collections.ArrayList>("m_oListLibGrpTemplates")[0];
                NDrawingView oView = View(f);
                // Shapes are counted before the drop so the increase can be checked.
                int iShapes = Variant(f).Overview.ChildrenCount(null);
                Drop(oView, (NMaster)oCustom.Document.GetChildAt(0), Empty(oView));
                Assert.Contains("TemplateInserted(T1)", f.Host.Calls);
                Assert.NotNull(Element(f, "TZ"));
                // The plug-in places nothing itself: only the host's two elements came.
                Assert.Equal(iShapes + 2, Variant(f).Overview.ChildrenCount(null));
                f.Host.Calls.Clear();

                f.CtrlZ();
                // The undo deletes the template's elements in reverse order of addition: the
                // circuit first, then the zone.
                Assert.Equal(new[] { "ElementDeleted(2, TDC)", "ElementDeleted(1, TZ)" }, f.Host.Calls);
                Assert.Null(Element(f, "TZ"));
                Assert.Null(Element(f, "TDC"));
                // Elements that existed before the template are left alone.
                Assert.NotNull(Element(f, "DC"));
            }
        }

        [Fact]
        public void InTheDetailViewCtrlZUndoesACombinedGeneratorsDropAndItsDeletionAndTheMenuLeavesIt()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                f.Field<TabControl>("tabControl1").SelectedTab = f.Field<TabPage>("tabPageObjectLibrary");
                Click(oView, Centre(oView, Element(f, "GU")));
                // Clicking the selected unit's detail marker asks the host for its detail view.
                Click(oView, Centre(oView, Element(f, "GU").GetDetailShape()));
                Assert.Equal("DetailView(GU, 3)", f.Host.Calls[f.Host.Calls.Count - 1]);
                // The host side then builds the detail view and adds a combined generator to its
                // library.
                f.Client.ClientInitDetailView(2);
                f.Client.ClientAddDetailViewCombinedGeneratorToLibrary("CG1", "Combined heat pump", "", "CombinedHeatPump_1");
                f.Client.ClientEndInitDetailView();
                NDrawingDocument oDetail = f.Field<NDrawingDocument>("m_oDetailView");
                NLibraryGroup oDHW = f.Field<NLibraryGroup>("m_oLibGrpDHWGen");
                // The number of masters in the group is taken before the drop and serves as the
                // base for the counts below.
                int iMasters = oDHW.Document.ChildrenCount(null);

                // The host takes a dropped combined generator over (and later sends the detail
                // view again, which this host does not); undo hands it back to the library.
                Drop(oView, (NMaster)oDHW.Document.GetChildAt(iMasters - 1), Empty(oView));
                Assert.Equal("AddCombinedGenerator(CG1, GU)", f.Host.Calls[f.Host.Calls.Count - 1]);
                // The dropped generator is the first child of the detail view's active layer.
                BMSubElement oGenerator = (BMSubElement)oDetail.ActiveLayer.GetChildAt(0);
                Assert.Equal("CG1", oGenerator.BMId);
                f.CtrlZ();
                Assert.Equal("RemoveCombinedGenerator(CG1, GU)", f.Host.Calls[f.Host.Calls.Count - 1]);
                // Undoing the drop puts one master for CG1 back into the library group.
                Assert.Equal(iMasters + 1, oDHW.Document.ChildrenCount(null));
                Assert.Equal("CG1", ((BMMaster)oDHW.Document.GetChildAt(iMasters)).BMElement.BMId);

                // A click on the generator (the only selection in the detail view), Delete and Yes
                // hand it back too; undo takes a CG1 master from the library onto the layer.
                Click(oView, Centre(oView, oGenerator.GetElementShape()));
                Assert.Same(oGenerator, oView.Selection.FirstNode);
                OnModal<BMMessageBox>(() => Key(oView, Keys.Delete), oBox => Answer(oBox, "btYes"));
                Assert.Equal("RemoveCombinedGenerator(CG1, GU)", f.Host.Calls[f.Host.Calls.Count - 1]);
                // Deleting it with Yes adds a second master to the library group.
                Assert.Equal(iMasters + 2, oDHW.Document.ChildrenCount(null));
                // The layer's child count is taken before the undo so the added shape can be
                // counted.
                int iOnLayer = oDetail.ActiveLayer.ChildrenCount(null);
                f.CtrlZ();
                // Undoing the delete takes one master from the library and puts the generator back
                // on the layer.
                Assert.Equal("AddCombinedGenerator(CG1, GU)", f.Host.Calls[f.Host.Calls.Count - 1]);
                Assert.Equal(iMasters + 1, oDHW.Document.ChildrenCount(null));
                Assert.Equal(iOnLayer + 1, oDetail.ActiveLayer.ChildrenCount(null));

                // The canvas menu of the detail view leads back to the variant.
                Click(oView, Empty(oView), MouseButtons.Right);
                Assert.True(Menu(f, "contextMenuDetailView").Visible);
                MenuItem(f, "contextMenuLeaveDetailViewItem").PerformClick();
                // Leaving the detail view shows the variant document in the view again.
                Assert.Same(Variant(f), oView.Document);
            }
        }
        #endregion

        #region B8 Navigation tree

        [Fact]
        public void TreeSelectsInTheDrawingAndItsCheckBoxesHideAndShow()
        {
            using (PluginFixture f = WithElements())
            {
                NDrawingView oView = View(f);
                ConnectByDrag(f, "DC", "GU");
                TreeView oTree = f.Field<TreeView>("navigationTree");
                TreeNode oDCNode = f.TreeNodeOf("DC"), oGUNode = f.TreeNodeOf("GU");

                // Selecting an element's tree node selects that element in the drawing.
                oTree.SelectedNode = oDCNode;
                Assert.Same(Element(f, "DC"), oView.Selection.FirstNode);
                // Selecting the unit's node also asks the host for its detail view.
                oTree.SelectedNode = oGUNode;
                Assert.Contains("DetailView(GU, 3)", f.Host.Calls);

                // Unchecking a node hides its element and the connection attached to it; checking
                // it again shows both.
                oDCNode.Checked = false;
                Assert.False(Element(f, "DC").Visible);
                Assert.False(Connections(f)[0].Visible);
                oDCNode.Checked = true;
                Assert.True(Element(f, "DC").Visible);
                Assert.True(Connections(f)[0].Visible);
            }
        }

        #endregion
    }
}
