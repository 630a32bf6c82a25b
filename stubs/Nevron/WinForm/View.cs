// Stand-in for Nevron Diagram for .NET: the views of Nevron.Diagram.WinForm (the common view
// base, the drawing view control), their controller, selection, event sink, element factory
// and configuration objects.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// Coordinates: a view shows world (document) coordinates scaled by the zoom factor, with the
// world point Origin at the top-left corner of the client area (see DeviceToWorld).
//
// Input: in the drawing view each mouse, keyboard and drag-and-drop event goes to the tools of
// Controller.Tools. An active enabled tool gets it alone; otherwise the enabled tools get it in
// order until one returns true. A click is a left press and release without dragging.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    #region Enums

    public enum AppearanceChangeMode
    {
        None
    }

    public enum NSnapTargets
    {
        Shape
    }

    #endregion

    #region Views

    /// <summary>Common base of the drawing view and the library views.</summary>
    public abstract class NView : Control
    {
        readonly NController m_oController;
        readonly NSelection m_oSelection;
        readonly NEventSinkService m_oEventSinkService;
        readonly NElementFactory m_oElementFactory;
        internal float m_fScale = 1f;
        internal NPointF m_oOrigin;
        Point m_oMousePosition;
        bool m_bMouseKnown;
        Cursor m_oRequestedCursor;
        /// <summary>The effect the tools chose on DragEnter; it holds until the drop.</summary>
        internal DragDropEffects m_eDragEffect;

        internal NView()
        {
            m_oController = new NController(this);
            m_oSelection = new NSelection(this);
            m_oEventSinkService = new NEventSinkService();
            m_oElementFactory = new NElementFactory();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
        }

        public NController Controller
        {
            get { return m_oController; }
        }

        public NSelection Selection
        {
            get { return m_oSelection; }
        }

        public NEventSinkService EventSinkService
        {
            get { return m_oEventSinkService; }
        }

        public NElementFactory ElementFactory
        {
            get { return m_oElementFactory; }
        }

        /// <summary>The mouse position in client (device) coordinates, as of the last mouse event.</summary>
        public NPointF GetMousePositionInDevice()
        {
            Point point = m_bMouseKnown ? m_oMousePosition : PointToClient(Control.MousePosition);
            return new NPointF(point.X, point.Y);
        }

        /// <summary>
        /// The topmost node of the shown document content under devicePoint that passes filter,
        /// searching depth levels (-1: all); null if there is none.
        /// </summary>
        public object LastActiveDocumentContentHit(NPointF devicePoint, int depth, INFilter filter)
        {
            NDiagramElement container = HitTestContainer;
            if (container == null)
                return null;
            return NHitTester.HitTest(container, DeviceToWorld(devicePoint), depth, filter, 3f / m_fScale);
        }

        /// <summary>Repaints the view.</summary>
        public void SmartRefresh()
        {
            Invalidate();
        }

        #region Input dispatch

        /// <summary>
        /// Hands an event to the tools (the drawing view does so for every input event): to
        /// the active enabled tool alone, else to the enabled tools in order until one returns
        /// true.
        /// </summary>
        internal bool Dispatch(Func<NTool, bool> process)
        {
            List<NTool> tools = new List<NTool>(m_oController.Tools.Items);
            foreach (NTool tool in tools)
            {
                if (tool.Enabled && tool.IsActive)
                    return process(tool);
            }
            foreach (NTool tool in tools)
            {
                if (tool.Enabled && tool.Controller == m_oController && process(tool))
                    return true;
            }
            return false;
        }

        /// <summary>The enabled tool that is active, or null.</summary>
        internal NTool ActiveTool
        {
            get
            {
                foreach (NTool tool in m_oController.Tools.Items)
                {
                    if (tool.Enabled && tool.IsActive)
                        return tool;
                }
                return null;
            }
        }

        /// <summary>A tool asks for this cursor as a hint (until the next mouse move).</summary>
        internal void RequestCursor(Cursor cursor)
        {
            m_oRequestedCursor = cursor;
            if (cursor != null && Cursor != cursor)
                Cursor = cursor;
        }

        internal Cursor RequestedCursor
        {
            get { return m_oRequestedCursor; }
        }

        internal void ClearRequestedCursor()
        {
            m_oRequestedCursor = null;
        }

        /// <summary>Sets the position GetMousePositionInDevice gives (device).</summary>
        internal void SetMousePosition(Point point)
        {
            m_oMousePosition = point;
            m_bMouseKnown = true;
        }

        /// <summary>
        /// The mouse and drag events both views hand to the tools, once each; a view keeps its
        /// own state (clicks, cursor) before or after calling these. The mouse position is kept
        /// for GetMousePositionInDevice.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            SetMousePosition(e.Location);
            base.OnMouseDown(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessMouseDown(e); });
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetMousePosition(e.Location);
            base.OnMouseMove(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessMouseMove(e); });
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            SetMousePosition(e.Location);
            base.OnMouseUp(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessMouseUp(e); });
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessMouseEnter(e); });
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessMouseLeave(e); });
        }

        /// <summary>A drag is refused unless a tool accepts it; DragOver keeps their choice.</summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            e.Effect = DragDropEffects.None;
            Dispatch(delegate(NTool tool) { return tool.ProcessDragEnter(e); });
            m_eDragEffect = e.Effect;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            e.Effect = m_eDragEffect;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessDragDrop(e); });
        }

        #endregion

        #region Internal hooks

        /// <summary>The node whose children are hit-tested (active layer / library document).</summary>
        internal abstract NDiagramElement HitTestContainer { get; }

        internal NPointF DeviceToWorld(NPointF point)
        {
            return new NPointF(point.X / m_fScale + m_oOrigin.X, point.Y / m_fScale + m_oOrigin.Y);
        }

        internal NPointF WorldToDevice(NPointF point)
        {
            return new NPointF((point.X - m_oOrigin.X) * m_fScale, (point.Y - m_oOrigin.Y) * m_fScale);
        }

        /// <summary>Called by the document after node was removed from it.</summary>
        internal virtual void OnDocumentNodeRemoved(NDiagramElement node)
        {
            foreach (INNode selected in m_oSelection.Nodes.Items.ToArray())
            {
                if (node.IsAncestorOf(selected))
                    m_oSelection.Deselect(selected);
            }
            Invalidate();
        }

        /// <summary>Shows document (null for none): registers with it and clears the selection.</summary>
        internal void AttachDocument(NDocument oldDocument, NDocument newDocument)
        {
            m_oSelection.DeselectAll();
            if (oldDocument != null)
                oldDocument.Views.Remove(this);
            if (newDocument != null && !newDocument.Views.Contains(this))
                newDocument.Views.Add(this);
            Invalidate();
        }

        #endregion
    }

    /// <summary>The diagram canvas.</summary>
    public class NDrawingView : NView
    {
        NDrawingDocument m_oDocument;
        NBinaryState m_oDesignTimeState;
        readonly NInteractiveAppearance m_oInteractiveAppearance = new NInteractiveAppearance();
        readonly NGlobalVisibility m_oGlobalVisibility = new NGlobalVisibility();
        readonly NGrid m_oGrid = new NGrid();
        readonly NTrackersManager m_oTrackersManager = new NTrackersManager();
        readonly NRuler m_oHorizontalRuler = new NRuler();
        readonly NRuler m_oVerticalRuler = new NRuler();
        readonly NSnapManager m_oSnapManager = new NSnapManager();
        readonly HScrollBar m_oHScroll = new HScrollBar();
        readonly VScrollBar m_oVScroll = new VScrollBar();
        readonly ToolTip m_oToolTip = new ToolTip();
        string m_strToolTip;
        readonly List<NPointHandle> m_oPointHandles = new List<NPointHandle>();

        public NDrawingView()
        {
            m_oHScroll.Dock = DockStyle.Bottom;
            m_oVScroll.Dock = DockStyle.Right;
            m_oHScroll.Visible = false;
            m_oVScroll.Visible = false;
            m_oHScroll.ValueChanged += delegate { Invalidate(); };
            m_oVScroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(m_oHScroll);
            Controls.Add(m_oVScroll);
        }

        /// <summary>The document shown; null shows nothing.</summary>
        public NDrawingDocument Document
        {
            get { return m_oDocument; }
            set
            {
                NDrawingDocument old = m_oDocument;
                m_oDocument = value;
                AttachDocument(old, value);
            }
        }

        public NBinaryState DesignTimeState
        {
            internal get { return m_oDesignTimeState; }
            set { m_oDesignTimeState = value; }
        }

        /// <summary>Sets the zoom factor (1 = 100 %).</summary>
        public void Zoom(float factor)
        {
            if (factor > 0)
                m_fScale = factor;
            Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        public NInteractiveAppearance InteractiveAppearance
        {
            get { return m_oInteractiveAppearance; }
        }

        public NGlobalVisibility GlobalVisibility
        {
            get { return m_oGlobalVisibility; }
        }

        public NGrid Grid
        {
            get { return m_oGrid; }
        }

        public NTrackersManager TrackersManager
        {
            get { return m_oTrackersManager; }
        }

        public NRuler HorizontalRuler
        {
            get { return m_oHorizontalRuler; }
        }

        public NRuler VerticalRuler
        {
            get { return m_oVerticalRuler; }
        }

        public NSnapManager SnapManager
        {
            get { return m_oSnapManager; }
        }

        #region Input

        Point m_oDownPoint;
        bool m_bDragged;
        bool m_bClickPending;
        Form m_oFocusThief;

        /// <summary>NView hands the events to the tools; the view adds focus, clicks and the cursor.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus && !Focused)
                Focus();
            m_oDownPoint = e.Location;
            m_bDragged = false;
            m_bClickPending = e.Button == MouseButtons.Left && e.Clicks < 2;
            HideToolTip();
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None && (Math.Abs(e.X - m_oDownPoint.X) > 3 || Math.Abs(e.Y - m_oDownPoint.Y) > 3))
                m_bDragged = true;
            ClearRequestedCursor();
            base.OnMouseMove(e);
            NTool active = ActiveTool;
            Cursor cursor = active == null ? null : active.InternalGetCurrentCursor();
            if (cursor == null)
                cursor = RequestedCursor ?? Cursors.Default;
            if (Cursor != cursor)
                Cursor = cursor;
            if (e.Button == MouseButtons.None)
                UpdateToolTip(e.Location);
        }

        /// <summary>
        /// Shows the tooltip of the bend point handle under the mouse, else the interactivity
        /// tooltip of the topmost shape under it, or of the nearest of its parents that has one.
        /// </summary>
        void UpdateToolTip(Point point)
        {
            NPointHandle handle = PointHandleAt(new NPointF(point.X, point.Y));
            string text = handle == null ? null : handle.Tooltip;
            for (INNode node = LastActiveDocumentContentHit(new NPointF(point.X, point.Y), -1, null) as INNode; node != null && string.IsNullOrEmpty(text); node = node.ParentNode)
            {
                NModel model = node as NModel;
                if (model != null && model.Style.InteractivityStyle != null)
                    text = model.Style.InteractivityStyle.Tooltip.Text;
            }
            if (text != m_strToolTip)
            {
                m_strToolTip = text;
                m_oToolTip.Hide(this);
                if (!string.IsNullOrEmpty(text))
                    m_oToolTip.Show(text, this, point.X + 12, point.Y + 18);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HideToolTip();
        }

        /// <summary>A press or leaving the view hides the tooltip; the next hover shows it again.</summary>
        void HideToolTip()
        {
            m_strToolTip = null;
            m_oToolTip.Hide(this);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_bClickPending && !m_bDragged && e.Button == MouseButtons.Left)
            {
                m_bClickPending = false;
                Dispatch(delegate(NTool tool) { return tool.ProcessClick(e); });
            }
            m_bClickPending = false;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            m_bClickPending = false;
            Dispatch(delegate(NTool tool) { return tool.ProcessDoubleClick(e); });
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Dispatch(delegate(NTool tool) { return tool.ProcessKeyDown(e); }))
                e.Handled = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (Dispatch(delegate(NTool tool) { return tool.ProcessKeyUp(e); }))
                e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (Dispatch(delegate(NTool tool) { return tool.ProcessKeyPress(e); }))
                e.Handled = true;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            Invalidate();
        }

        /// <summary>
        /// A dialog of the application that took the focus from the view gives it back when it
        /// closes, so the keys (Delete, Ctrl+Z) reach the tools again.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(NoteFocusThief));
        }

        void NoteFocusThief()
        {
            Form own = FindForm();
            foreach (Form form in Application.OpenForms)
            {
                if (form != own && form.ContainsFocus)
                {
                    m_oFocusThief = form;
                    Application.Idle -= Application_Idle;
                    Application.Idle += Application_Idle;
                    return;
                }
            }
        }

        void Application_Idle(object sender, EventArgs e)
        {
            if (m_oFocusThief != null && !m_oFocusThief.IsDisposed && m_oFocusThief.Visible)
                return;
            Application.Idle -= Application_Idle;
            m_oFocusThief = null;
            Form own = FindForm();
            if (!IsDisposed && own != null && !own.ContainsFocus && CanFocus)
                Focus();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Idle -= Application_Idle;
            base.Dispose(disposing);
        }

        #endregion

        #region Painting and scrolling

        /// <summary>
        /// Paints the background, the document (NPainter), the handles of the selected
        /// connectors and the feedback of the active tool.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            NColorFillStyle background = m_oDocument == null ? null : m_oDocument.BackgroundStyle.FillStyle as NColorFillStyle;
            g.Clear(background != null ? background.Color : BackColor);
            if (m_oDocument == null)
                return;
            UpdateScrolling();
            using (Matrix matrix = new Matrix(m_fScale, 0, 0, m_fScale, -m_oOrigin.X * m_fScale, -m_oOrigin.Y * m_fScale))
                g.Transform = matrix;
            NPainter.PaintDocument(g, m_oDocument);

            if (m_oTrackersManager.ShowGeometryPointsTrackers)
            {
                foreach (INNode node in Selection.Nodes)
                {
                    NRoutableConnector connector = node as NRoutableConnector;
                    if (connector == null || !connector.IsVisibleInTree)
                        continue;
                    foreach (NPointF point in connector.GetPolyline())
                        NPainter.PaintHandle(g, point, HandleSize / m_fScale);
                }
            }
            NTool active = ActiveTool;
            if (active != null)
                active.PaintFeedback(g);
            g.ResetTransform();
        }

        /// <summary>Scrolls with the mouse wheel (vertically, or horizontally with Shift).</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollBar bar = (ModifierKeys & Keys.Shift) != 0 ? (ScrollBar)m_oHScroll : m_oVScroll;
            if (!bar.Visible)
                return;
            int value = bar.Value - e.Delta / 2;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum - bar.LargeChange + 1, value));
        }

        /// <summary>
        /// Shows a scroll bar where the content is larger than the view at the current zoom, and
        /// sets the origin from the bars. The content starts at the world origin or further up
        /// and left; the hidden markers of groups count too, so showing them does not shift
        /// the drawing.
        /// </summary>
        void UpdateScrolling()
        {
            NRectangleF content = ContentBounds();
            float left = Math.Min(0, content.X);
            float top = Math.Min(0, content.Y);
            int width = (int)Math.Ceiling((content.Right + ContentMargin - left) * m_fScale);
            int height = (int)Math.Ceiling((content.Bottom + ContentMargin - top) * m_fScale);
            bool needH = width > ClientSize.Width;
            bool needV = height > ClientSize.Height - (needH ? m_oHScroll.Height : 0);
            needH = width > ClientSize.Width - (needV ? m_oVScroll.Width : 0);
            SetScrollBar(m_oHScroll, needH, width, ClientSize.Width - (needV ? m_oVScroll.Width : 0));
            SetScrollBar(m_oVScroll, needV, height, ClientSize.Height - (needH ? m_oHScroll.Height : 0));
            m_oOrigin = new NPointF(left + m_oHScroll.Value / m_fScale, top + m_oVScroll.Value / m_fScale);
        }

        /// <summary>The union of the bounds of the visible top-level shapes (with all shapes of groups).</summary>
        NRectangleF ContentBounds()
        {
            NRectangleF bounds = new NRectangleF(0, 0, 0, 0);
            foreach (INNode node in m_oDocument.Layers.ChildNodes)
            {
                NLayer layer = node as NLayer;
                if (layer == null || !layer.Visible)
                    continue;
                foreach (INNode child in layer.ChildNodes)
                {
                    NModel model = child as NModel;
                    if (model == null || !model.Visible)
                        continue;
                    bounds = NRectangleF.Union(bounds, model.Bounds);
                    NGroup group = model as NGroup;
                    if (group == null)
                        continue;
                    foreach (INNode inner in group.Shapes.ChildNodes)
                    {
                        NModel shape = inner as NModel;
                        if (shape != null)
                            bounds = NRectangleF.Union(bounds, shape.Bounds);
                    }
                }
            }
            return bounds;
        }

        /// <summary>Space kept right of and below the content (world units).</summary>
        const float ContentMargin = 10f;

        static void SetScrollBar(ScrollBar bar, bool visible, int content, int page)
        {
            if (!visible)
            {
                if (bar.Value != 0)
                    bar.Value = 0;
                if (bar.Visible)
                    bar.Visible = false;
                return;
            }
            page = Math.Max(1, page);
            if (bar.Maximum != content)
                bar.Maximum = content;
            if (bar.LargeChange != page)
                bar.LargeChange = page;
            bar.SmallChange = 20;
            int max = Math.Max(0, content - page);
            if (bar.Value > max)
                bar.Value = max;
            if (!bar.Visible)
                bar.Visible = true;
        }

        #endregion

        #region Internal hooks

        /// <summary>Size of a handle in device pixels.</summary>
        internal const float HandleSize = 7f;

        /// <summary>The handle of a bend point of a selected connector at devicePoint, or null.</summary>
        internal NPointHandle PointHandleAt(NPointF devicePoint)
        {
            UpdatePointHandles();
            for (int n = m_oPointHandles.Count - 1; n >= 0; n--)
            {
                NPointInfo info = m_oPointHandles[n].PointInfo;
                NPointF device = WorldToDevice(((NRoutableConnector)info.OwnerShape).Points[info.Index]);
                if (Math.Abs(device.X - devicePoint.X) <= HandleSize / 2 + 1 &&
                    Math.Abs(device.Y - devicePoint.Y) <= HandleSize / 2 + 1)
                    return m_oPointHandles[n];
            }
            return null;
        }

        /// <summary>
        /// The view keeps a handle for each bend point of the selected connectors; they are made
        /// anew, raising NodeInserted for each, when those connectors or their points changed.
        /// </summary>
        void UpdatePointHandles()
        {
            int count = 0;
            bool changed = false;
            foreach (INNode node in Selection.Nodes)
            {
                NRoutableConnector connector = node as NRoutableConnector;
                for (int i = 1; connector != null && connector.IsVisibleInTree && i < connector.PointsCount - 1; i++, count++)
                    changed |= count >= m_oPointHandles.Count || m_oPointHandles[count].PointInfo.OwnerShape != connector || m_oPointHandles[count].PointInfo.Index != i;
            }
            if (!changed && count == m_oPointHandles.Count)
                return;
            m_oPointHandles.Clear();
            foreach (INNode node in Selection.Nodes)
            {
                NRoutableConnector connector = node as NRoutableConnector;
                if (connector == null || !connector.IsVisibleInTree)
                    continue;
                NGeometryPointTracker tracker = new NGeometryPointTracker(connector);
                for (int i = 1; i < connector.PointsCount - 1; i++)
                {
                    NPointHandle handle = new NPointHandle(tracker, new NPointInfo((PointType)0, connector, i));
                    m_oPointHandles.Add(handle);
                    EventSinkService.RaiseNodeInserted(tracker, handle);
                }
            }
        }

        internal override NDiagramElement HitTestContainer
        {
            get { return m_oDocument == null ? null : m_oDocument.ActiveLayer; }
        }

        #endregion
    }

    #endregion

    #region Controller, selection, events, factory

    /// <summary>Owns the tools of a view.</summary>
    public class NController
    {
        readonly NView m_oView;
        readonly NToolCollection m_oTools;

        internal NController(NView view)
        {
            m_oView = view;
            m_oTools = new NToolCollection(this);
        }

        public NToolCollection Tools
        {
            get { return m_oTools; }
        }

        internal NView View
        {
            get { return m_oView; }
        }
    }

    /// <summary>
    /// The selected nodes of a view, in selection order. Nodes is the live list. Each change
    /// raises NodeSelecting (which can veto a selection), NodeSelected or NodeDeselected.
    /// </summary>
    public class NSelection
    {
        readonly NView m_oView;
        readonly NNodeList m_oNodes = new NNodeList();

        internal NSelection(NView view)
        {
            m_oView = view;
        }

        public NNodeList Nodes
        {
            get { return m_oNodes; }
        }

        public int NodesCount
        {
            get { return m_oNodes.Count; }
        }

        public INNode FirstNode
        {
            get { return m_oNodes.Count > 0 ? m_oNodes[0] : null; }
        }

        public bool Contains(INNode node)
        {
            return m_oNodes.Contains(node);
        }

        /// <summary>Makes node the only selected node.</summary>
        public void SingleSelect(INNode node)
        {
            foreach (INNode selected in m_oNodes.Items.ToArray())
            {
                if (selected != node)
                    DeselectNode(selected);
            }
            if (node != null && !m_oNodes.Contains(node))
                SelectNode(node);
        }

        /// <summary>Adds node to the selection.</summary>
        public void MultiSelect(INNode node)
        {
            if (node != null && !m_oNodes.Contains(node))
                SelectNode(node);
        }

        public void Deselect(INNode node)
        {
            if (m_oNodes.Contains(node))
                DeselectNode(node);
        }

        public void Deselect(NNodeList nodes)
        {
            foreach (INNode node in nodes.Items.ToArray())
                Deselect(node);
        }

        public void DeselectAll()
        {
            foreach (INNode node in m_oNodes.Items.ToArray())
                DeselectNode(node);
        }

        #region Internal hooks

        /// <summary>Selects node unless a NodeSelecting handler cancels; true if selected.</summary>
        internal bool SelectNode(INNode node)
        {
            if (!m_oView.EventSinkService.RaiseNodeSelecting(node))
                return false;
            m_oNodes.Add(node);
            m_oView.EventSinkService.RaiseNodeSelected(node);
            m_oView.Invalidate();
            return true;
        }

        internal void DeselectNode(INNode node)
        {
            m_oNodes.Remove(node);
            m_oView.EventSinkService.RaiseNodeDeselected(node);
            m_oView.Invalidate();
        }

        #endregion
    }

    /// <summary>The events of a view.</summary>
    public class NEventSinkService
    {
        internal NEventSinkService()
        {
        }

        public event NodeEventHandler NodeSelected;
        public event NodeEventHandler NodeDeselected;
        public event NodeCancelEventHandler NodeSelecting;
        public event ChildNodeEventHandler NodeInserted;

        #region Internal hooks

        /// <summary>Raises NodeSelecting; false when a handler cancelled.</summary>
        internal bool RaiseNodeSelecting(INNode node)
        {
            NNodeCancelEventArgs args = new NNodeCancelEventArgs(node);
            if (NodeSelecting != null)
                NodeSelecting(args);
            return !args.Cancel;
        }

        internal void RaiseNodeSelected(INNode node)
        {
            if (NodeSelected != null)
                NodeSelected(new NNodeEventArgs(node));
        }

        internal void RaiseNodeDeselected(INNode node)
        {
            if (NodeDeselected != null)
                NodeDeselected(new NNodeEventArgs(node));
        }

        internal void RaiseNodeInserted(INNode parent, INNode child)
        {
            if (NodeInserted != null)
                NodeInserted(new NChildNodeEventArgs(parent, child));
        }

        #endregion
    }

    /// <summary>Creates the elements the interactive tools insert.</summary>
    public class NElementFactory
    {
        internal NElementFactory()
        {
        }

        /// <summary>A new connector (exactly of type NRoutableConnector), not glued.</summary>
        public INDiagramElement CreateRoutableConnector(bool preview, RoutableConnectorType type)
        {
            return new NRoutableConnector(type, RerouteAutomatically.Never);
        }
    }

    #endregion

    #region Configuration objects

    public class NInteractiveAppearance
    {
        AppearanceChangeMode m_eSelectedAppearanceChangeMode;

        internal NInteractiveAppearance()
        {
        }

        public AppearanceChangeMode SelectedAppearanceChangeMode
        {
            internal get { return m_eSelectedAppearanceChangeMode; }
            set { m_eSelectedAppearanceChangeMode = value; }
        }
    }

    public class NGlobalVisibility
    {
        bool m_bShowPorts = true;

        internal NGlobalVisibility()
        {
        }

        public bool ShowPorts
        {
            internal get { return m_bShowPorts; }
            set { m_bShowPorts = value; }
        }
    }

    public class NGrid
    {
        bool m_bVisible = true;

        internal NGrid()
        {
        }

        public bool Visible
        {
            internal get { return m_bVisible; }
            set { m_bVisible = value; }
        }
    }

    public class NRuler
    {
        bool m_bVisible = true;

        internal NRuler()
        {
        }

        public bool Visible
        {
            internal get { return m_bVisible; }
            set { m_bVisible = value; }
        }
    }

    /// <summary>Which interactive trackers the view shows for the selection.</summary>
    public class NTrackersManager
    {
        bool m_bShowBoundsTrackers = true;
        bool m_bShowGeometryPointsTrackers = true;
        bool m_bShowShapeControlPointsTrackers = true;
        bool m_bShowRotatedBoundsTrackers = true;
        bool m_bShowPinPointTrackers = true;
        bool m_bShowRotationTrackers = true;

        internal NTrackersManager()
        {
        }

        public bool ShowBoundsTrackers
        {
            internal get { return m_bShowBoundsTrackers; }
            set { m_bShowBoundsTrackers = value; }
        }

        public bool ShowGeometryPointsTrackers
        {
            internal get { return m_bShowGeometryPointsTrackers; }
            set { m_bShowGeometryPointsTrackers = value; }
        }

        public bool ShowShapeControlPointsTrackers
        {
            internal get { return m_bShowShapeControlPointsTrackers; }
            set { m_bShowShapeControlPointsTrackers = value; }
        }

        /// <summary>Spelt as the plug-in spells it.</summary>
        public bool ShowRotatatedBoundsTrackers
        {
            internal get { return m_bShowRotatedBoundsTrackers; }
            set { m_bShowRotatedBoundsTrackers = value; }
        }

        public bool ShowPinPointTrackers
        {
            internal get { return m_bShowPinPointTrackers; }
            set { m_bShowPinPointTrackers = value; }
        }

        public bool ShowRotationTrackers
        {
            internal get { return m_bShowRotationTrackers; }
            set { m_bShowRotationTrackers = value; }
        }
    }

    public class NSnapManager
    {
        NSnapTargets m_eSnapTo;
        readonly NSnapStrength m_oSnapStrength = new NSnapStrength();

        internal NSnapManager()
        {
        }

        public NSnapTargets SnapTo
        {
            internal get { return m_eSnapTo; }
            set { m_eSnapTo = value; }
        }

        public NSnapStrength SnapStrength
        {
            get { return m_oSnapStrength; }
        }
    }

    /// <summary>Snap distances in device pixels.</summary>
    public class NSnapStrength
    {
        float m_fPorts = 10f;

        internal NSnapStrength()
        {
        }

        public float Ports
        {
            internal get { return m_fPorts; }
            set { m_fPorts = value; }
        }
    }

    #endregion
}
