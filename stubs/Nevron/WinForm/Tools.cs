// Stand-in for Nevron Diagram for .NET: the interactive tools of Nevron.Diagram.WinForm, the
// tool collection of a controller, handles and trackers, and the cursor resources (NDWFR).
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// Life cycle: the view offers each input event to the enabled tools in collection order; a
// tool that is not active is asked CanActivate and then Activate; Deactivate or Abort end it.
using System;
using System.Collections;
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

    public enum MouseEvent
    {
        MouseDown,
        MouseUp
    }

    public enum SelectorToolMode
    {
        SelectInside
    }

    public enum MoveToolMode
    {
        MoveWithinDraw
    }

    #endregion

    #region Tool base and collection

    /// <summary>Base of all tools.</summary>
    public abstract class NTool
    {
        string m_strName = "";
        bool m_bEnabled = true;
        bool m_bIsActive;
        NController m_oController;

        internal NTool()
        {
        }

        public string Name
        {
            internal get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>A disabled tool gets no events.</summary>
        public bool Enabled
        {
            internal get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public bool IsActive
        {
            get { return m_bIsActive; }
        }

        /// <summary>The drawing view the tool works in (null in a library view).</summary>
        public NDrawingView View
        {
            get { return OwnerView as NDrawingView; }
        }

        /// <summary>The document of the drawing view.</summary>
        public NDrawingDocument Document
        {
            get { return View == null ? null : View.Document; }
        }

        public virtual bool CanActivate()
        {
            return true;
        }

        public virtual void Activate()
        {
            m_bIsActive = true;
        }

        public virtual void Deactivate()
        {
            m_bIsActive = false;
        }

        /// <summary>Cancels what the tool is doing and deactivates it.</summary>
        public virtual void Abort()
        {
            if (m_bIsActive)
                Deactivate();
        }

        public virtual bool ProcessClick(EventArgs e)
        {
            return false;
        }

        public virtual bool ProcessDoubleClick(EventArgs e)
        {
            return false;
        }

        public virtual bool ProcessMouseDown(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessMouseMove(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessMouseUp(MouseEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessMouseEnter(EventArgs e)
        {
            return false;
        }

        public virtual bool ProcessMouseLeave(EventArgs e)
        {
            return false;
        }

        public virtual bool ProcessKeyDown(KeyEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessKeyUp(KeyEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessKeyPress(KeyPressEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessDragEnter(DragEventArgs e)
        {
            return false;
        }

        public virtual bool ProcessDragDrop(DragEventArgs e)
        {
            return false;
        }

        /// <summary>The cursor the view should show while this tool is active (null: default).</summary>
        protected virtual Cursor GetCurrentCursor()
        {
            return null;
        }

        /// <summary>Shows cursor in the view, as a hint that the tool can start here.</summary>
        protected virtual void RequestReadyToActivateCursor(Cursor cursor)
        {
            NView view = OwnerView;
            if (view != null)
                view.RequestCursor(cursor);
        }

        #region Internal hooks

        /// <summary>Draws what the tool shows while active (world coordinates).</summary>
        internal virtual void PaintFeedback(Graphics g)
        {
        }

        /// <summary>The world point under the mouse of e.</summary>
        internal NPointF ToWorld(MouseEventArgs e)
        {
            return OwnerView.DeviceToWorld(new NPointF(e.X, e.Y));
        }

        /// <summary>The selectable node (a direct child of the active layer) under the device point, or null.</summary>
        internal INNode HitSelectable(NPointF devicePoint)
        {
            NDrawingView view = View;
            if (view == null || view.Document == null || view.Document.ActiveLayer == null)
                return null;
            return view.LastActiveDocumentContentHit(devicePoint, -1, new NChildOfFilter(view.Document.ActiveLayer)) as INNode;
        }

        internal NController Controller
        {
            get { return m_oController; }
            set { m_oController = value; }
        }

        /// <summary>The view of the controller the tool is in (drawing or library view).</summary>
        internal NView OwnerView
        {
            get { return m_oController == null ? null : m_oController.View; }
        }

        internal Cursor InternalGetCurrentCursor()
        {
            return GetCurrentCursor();
        }

        #endregion
    }

    /// <summary>The ordered tools of a controller.</summary>
    public class NToolCollection : IEnumerable
    {
        readonly NController m_oController;
        readonly List<NTool> m_oTools = new List<NTool>();

        internal NToolCollection(NController controller)
        {
            m_oController = controller;
        }

        public void Add(NTool tool)
        {
            m_oTools.Add(tool);
            tool.Controller = m_oController;
        }

        public void Clear()
        {
            foreach (NTool tool in m_oTools)
                tool.Controller = null;
            m_oTools.Clear();
        }

        /// <summary>The first tool with that name, or null.</summary>
        public NTool GetToolByName(string name)
        {
            foreach (NTool tool in m_oTools)
            {
                if (tool.Name == name)
                    return tool;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return m_oTools.GetEnumerator();
        }

        internal List<NTool> Items
        {
            get { return m_oTools; }
        }
    }

    #endregion

    #region Drawing view tools

    /// <summary>Hands mouse clicks to subclasses; adds nothing else.</summary>
    public class NMouseEventDelegatorTool : NTool
    {
        public NMouseEventDelegatorTool()
        {
        }
    }

    /// <summary>
    /// Click and rubber-band selection of the direct children of the active layer. A left
    /// press calls ClickSelect; a press on empty canvas then starts a rubber band, whose
    /// release selects GetSelectableNodesFromRect (added to the selection with Ctrl).
    /// </summary>
    public class NSelectorTool : NTool
    {
        SelectorToolMode m_eMode;
        bool m_bAllowDrillDown;
        bool m_bHighlightRegionTargets;
        bool m_bControl;
        NPointF m_oStart;
        NPointF m_oCurrent;

        public NSelectorTool()
        {
        }

        public NSelectorTool(SelectorToolMode mode, bool allowDrillDown, bool highlightRegionTargets)
        {
            m_eMode = mode;
            m_bAllowDrillDown = allowDrillDown;
            m_bHighlightRegionTargets = highlightRegionTargets;
        }

        public bool AllowDrillDown
        {
            internal get { return m_bAllowDrillDown; }
            set { m_bAllowDrillDown = value; }
        }

        public bool HighlightRegionTargets
        {
            internal get { return m_bHighlightRegionTargets; }
            set { m_bHighlightRegionTargets = value; }
        }

        /// <summary>The nodes of the active layer inside rect (world); the rubber band selects them.</summary>
        protected virtual NNodeList GetSelectableNodesFromRect(NRectangleF rect)
        {
            NNodeList result = new NNodeList();
            NDrawingDocument document = Document;
            if (document == null || document.ActiveLayer == null)
                return result;
            foreach (INNode node in document.ActiveLayer.ChildNodes)
            {
                NModel model = node as NModel;
                if (model != null && model.Visible && rect.Contains(model.Bounds))
                    result.Add(node);
            }
            return result;
        }

        /// <summary>
        /// Selects the node under the mouse (keeping a selection it is part of), toggles it
        /// with Ctrl, and clears the selection on empty canvas without Ctrl.
        /// </summary>
        protected virtual void ClickSelect()
        {
            INNode hit = HitSelectable(View.GetMousePositionInDevice());
            NSelection selection = View.Selection;
            if (hit == null)
            {
                if (!ControlDown)
                    selection.DeselectAll();
                return;
            }
            if (ControlDown)
            {
                if (selection.Contains(hit))
                    selection.Deselect(hit);
                else
                    selection.MultiSelect(hit);
            }
            else if (!selection.Contains(hit))
                selection.SingleSelect(hit);
        }

        public override bool ProcessKeyDown(KeyEventArgs e)
        {
            m_bControl = e.Control;
            return false;
        }

        public override bool ProcessKeyUp(KeyEventArgs e)
        {
            m_bControl = e.Control;
            return false;
        }

        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || View == null || Document == null)
                return false;
            ClickSelect();
            // A press on a shape leaves the event to the other tools (move, double-click).
            if (HitSelectable(new NPointF(e.X, e.Y)) != null)
                return false;
            if (!CanActivate())
                return false;
            Activate();
            if (!IsActive)
                return false;
            m_oStart = ToWorld(e);
            m_oCurrent = m_oStart;
            return true;
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if (!IsActive)
                return false;
            m_oCurrent = ToWorld(e);
            View.Invalidate();
            return true;
        }

        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            if (!IsActive)
                return false;
            m_oCurrent = ToWorld(e);
            NRectangleF rect = NRectangleF.FromPoints(m_oStart, m_oCurrent);
            Deactivate();
            View.Invalidate();
            if (rect.Width * View.m_fScale < 3 && rect.Height * View.m_fScale < 3)
                return true;
            NNodeList nodes = GetSelectableNodesFromRect(rect);
            if (!ControlDown)
                View.Selection.DeselectAll();
            foreach (INNode node in nodes)
                View.Selection.MultiSelect(node);
            return true;
        }

        #region Internal hooks

        bool ControlDown
        {
            get { return m_bControl || (Control.ModifierKeys & Keys.Control) != 0; }
        }

        /// <summary>The rubber band.</summary>
        internal override void PaintFeedback(Graphics g)
        {
            NRectangleF rect = NRectangleF.FromPoints(m_oStart, m_oCurrent);
            using (Pen pen = new Pen(Color.DimGray, 0))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        #endregion
    }

    /// <summary>
    /// Drags the selection. It starts when the left button is pressed on a selected node and
    /// the mouse is dragged; while dragging it shows outlines; on release EndMove(true) moves
    /// the selected shapes (not those with Ability_Unmovable). Escape cancels.
    /// </summary>
    public class NMoveTool : NTool
    {
        bool m_bPending;
        Point m_oDownPoint;
        NPointF m_oStart;
        NPointF m_oDelta;
        readonly List<NModel> m_oMoved = new List<NModel>();

        public NMoveTool()
        {
        }

        /// <summary>Ends a move; commit true moves the shapes to where they were dragged.</summary>
        protected virtual void EndMove(bool commit)
        {
            if (commit)
            {
                foreach (NModel model in m_oMoved)
                {
                    NPointF location = model.Location;
                    model.Location = new NPointF(location.X + m_oDelta.X, location.Y + m_oDelta.Y);
                }
            }
            m_oMoved.Clear();
        }

        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            m_bPending = e.Button == MouseButtons.Left;
            m_oDownPoint = e.Location;
            return false;
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if (IsActive)
            {
                NPointF current = ToWorld(e);
                m_oDelta = new NPointF(current.X - m_oStart.X, current.Y - m_oStart.Y);
                View.Invalidate();
                return true;
            }
            if (!m_bPending || e.Button != MouseButtons.Left || View == null)
            {
                m_bPending = false;
                return false;
            }
            if (Math.Abs(e.X - m_oDownPoint.X) <= 3 && Math.Abs(e.Y - m_oDownPoint.Y) <= 3)
                return false;
            m_bPending = false;

            INNode hit = HitSelectable(new NPointF(m_oDownPoint.X, m_oDownPoint.Y));
            if (hit == null || !View.Selection.Contains(hit))
                return false;
            m_oMoved.Clear();
            foreach (INNode node in View.Selection.Nodes)
            {
                NModel model = node as NModel;
                if (model != null && (model.ProtectionMask & AbilitiesMask.Ability_Unmovable) == 0)
                    m_oMoved.Add(model);
            }
            if (m_oMoved.Count == 0 || !CanActivate())
                return false;
            // The move starts where the button was pressed: activation looks there.
            OwnerView.SetMousePosition(m_oDownPoint);
            Activate();
            OwnerView.SetMousePosition(e.Location);
            if (!IsActive)
            {
                m_oMoved.Clear();
                return false;
            }
            m_oStart = OwnerView.DeviceToWorld(new NPointF(m_oDownPoint.X, m_oDownPoint.Y));
            NPointF now = ToWorld(e);
            m_oDelta = new NPointF(now.X - m_oStart.X, now.Y - m_oStart.Y);
            View.Invalidate();
            return true;
        }

        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            m_bPending = false;
            if (!IsActive)
                return false;
            NPointF current = ToWorld(e);
            m_oDelta = new NPointF(current.X - m_oStart.X, current.Y - m_oStart.Y);
            EndMove(true);
            Deactivate();
            View.Invalidate();
            return true;
        }

        public override bool ProcessKeyDown(KeyEventArgs e)
        {
            if (!IsActive || e.KeyCode != Keys.Escape)
                return false;
            EndMove(false);
            Deactivate();
            View.Invalidate();
            return true;
        }

        #region Internal hooks

        /// <summary>Outlines of the dragged shapes at their new place.</summary>
        internal override void PaintFeedback(Graphics g)
        {
            using (Pen pen = new Pen(Color.DimGray, 0))
            {
                pen.DashStyle = DashStyle.Dash;
                foreach (NModel model in m_oMoved)
                {
                    NRectangleF bounds = model.Bounds;
                    g.DrawRectangle(pen, bounds.X + m_oDelta.X, bounds.Y + m_oDelta.Y, bounds.Width, bounds.Height);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Drags the bend points of the selected connectors: a left press on a bend point's handle
    /// makes it the DraggedHandle and activates the tool; the point follows the mouse.
    /// </summary>
    public class NHandleTool : NTool
    {
        NHandle m_oDraggedHandle;

        public NHandleTool()
        {
        }

        public NHandle DraggedHandle
        {
            get { return m_oDraggedHandle; }
        }

        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || View == null || IsActive)
                return false;
            NPointHandle handle = View.PointHandleAt(new NPointF(e.X, e.Y));
            if (handle == null)
                return false;
            m_oDraggedHandle = handle;
            if (CanActivate())
                Activate();
            if (!IsActive)
            {
                m_oDraggedHandle = null;
                return false;
            }
            return true;
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if (!IsActive)
                return false;
            NPointHandle handle = m_oDraggedHandle as NPointHandle;
            NRoutableConnector connector = handle == null ? null : handle.PointInfo.OwnerShape as NRoutableConnector;
            if (connector != null && handle.PointInfo.Index < connector.PointsCount - 1)
            {
                connector.RemovePointAt(handle.PointInfo.Index);
                connector.InsertPoint(handle.PointInfo.Index, ToWorld(e));
                View.Invalidate();
            }
            return true;
        }

        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            if (!IsActive)
                return false;
            Deactivate();
            return true;
        }

        public override void Deactivate()
        {
            base.Deactivate();
            m_oDraggedHandle = null;
        }
    }

    /// <summary>Keyboard commands; the Delete key calls Delete.</summary>
    public class NKeyboardTool : NTool
    {
        public NKeyboardTool()
        {
        }

        /// <summary>Deletes the selection: each selected node is removed from its parent.</summary>
        protected virtual void Delete()
        {
            NView view = OwnerView;
            if (view == null)
                return;
            foreach (INNode node in view.Selection.Nodes.Items.ToArray())
            {
                NDiagramElementComposite parent = node.ParentNode as NDiagramElementComposite;
                if (parent != null)
                    parent.RemoveChild(node);
            }
        }

        public override bool ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return false;
            Delete();
            return true;
        }
    }

    /// <summary>Base of the tools that create an element with the mouse.</summary>
    public abstract class NCreateElementTool : NTool
    {
        bool m_bSelectNewElement;
        INDiagramElement m_oElement;

        internal NCreateElementTool()
        {
        }

        public bool SelectNewElement
        {
            internal get { return m_bSelectNewElement; }
            set { m_bSelectNewElement = value; }
        }

        /// <summary>The element created by the last gesture (null if none).</summary>
        public INDiagramElement Element
        {
            get { return m_oElement; }
        }

        /// <summary>Creates the preview (preview true) or the real element.</summary>
        protected virtual INDiagramElement CreateElement(bool preview)
        {
            return null;
        }

        internal void SetElement(INDiagramElement element)
        {
            m_oElement = element;
        }
    }

    /// <summary>
    /// Creates an element from a start and an end point: on StartMouseEvent it asks
    /// CanActivate, activates and makes a preview (CreateElement(true)), which RedefineElement
    /// fits to the mouse while it moves; on EndMouseEvent it inserts CreateElement(false) into
    /// the active layer (nothing for null) and deactivates. Escape aborts.
    /// </summary>
    public class NCreateElementByTwoPointsTool : NCreateElementTool
    {
        MouseEvent m_eStartMouseEvent = MouseEvent.MouseDown;
        MouseEvent m_eEndMouseEvent = MouseEvent.MouseUp;
        NPointF m_oStart;
        INDiagramElement m_oPreview;

        public NCreateElementByTwoPointsTool()
        {
        }

        public MouseEvent StartMouseEvent
        {
            internal get { return m_eStartMouseEvent; }
            set { m_eStartMouseEvent = value; }
        }

        public MouseEvent EndMouseEvent
        {
            internal get { return m_eEndMouseEvent; }
            set { m_eEndMouseEvent = value; }
        }

        /// <summary>Fits element between start and end (world); false if it cannot.</summary>
        protected virtual bool RedefineElement(INDiagramElement element, NPointF start, NPointF end)
        {
            return false;
        }

        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || View == null || Document == null)
                return false;
            if (IsActive)
                return m_eEndMouseEvent == MouseEvent.MouseDown && Finish(e);
            return m_eStartMouseEvent == MouseEvent.MouseDown && Start(e);
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if (!IsActive)
                return false;
            if (m_oPreview != null)
                RedefineElement(m_oPreview, m_oStart, ToWorld(e));
            View.Invalidate();
            return true;
        }

        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || View == null || Document == null)
                return false;
            if (IsActive)
                return m_eEndMouseEvent == MouseEvent.MouseUp && Finish(e);
            return m_eStartMouseEvent == MouseEvent.MouseUp && Start(e);
        }

        public override bool ProcessKeyDown(KeyEventArgs e)
        {
            if (!IsActive || e.KeyCode != Keys.Escape)
                return false;
            Abort();
            return true;
        }

        public override void Deactivate()
        {
            m_oPreview = null;
            base.Deactivate();
            if (View != null)
                View.Invalidate();
        }

        #region Internal hooks

        bool Start(MouseEventArgs e)
        {
            if (!CanActivate())
                return false;
            Activate();
            if (!IsActive)
                return false;
            SetElement(null);
            m_oStart = ToWorld(e);
            m_oPreview = CreateElement(true);
            if (m_oPreview != null)
                RedefineElement(m_oPreview, m_oStart, m_oStart);
            View.Invalidate();
            return true;
        }

        bool Finish(MouseEventArgs e)
        {
            NPointF end = ToWorld(e);
            INDiagramElement element = CreateElement(false);
            if (element != null && RedefineElement(element, m_oStart, end))
            {
                Document.ActiveLayer.AddChild(element);
                if (SelectNewElement)
                    View.Selection.SingleSelect(element);
            }
            else
                element = null;
            SetElement(element);
            Deactivate();
            return true;
        }

        /// <summary>The preview.</summary>
        internal override void PaintFeedback(Graphics g)
        {
            if (m_oPreview != null)
                NPainter.PaintNode(g, m_oPreview);
        }

        #endregion
    }

    /// <summary>Passes the nodes whose parent is the given node.</summary>
    internal sealed class NChildOfFilter : INFilter
    {
        readonly INNode m_oParent;

        internal NChildOfFilter(INNode parent)
        {
            m_oParent = parent;
        }

        public bool Filter(object obj)
        {
            INNode node = obj as INNode;
            return node != null && node.ParentNode == m_oParent;
        }
    }

    #endregion

    #region Handles and trackers

    /// <summary>An interactive handle of a tracker.</summary>
    public class NHandle : INNode
    {
        readonly NTracker m_oTracker;
        string m_strTooltip;

        internal NHandle(NTracker tracker)
        {
            m_oTracker = tracker;
        }

        public NTracker Tracker
        {
            get { return m_oTracker; }
        }

        public string Tooltip
        {
            internal get { return m_strTooltip; }
            set { m_strTooltip = value; }
        }

        INNode INNode.ParentNode
        {
            get { return m_oTracker; }
        }
    }

    /// <summary>A handle on a point of a shape.</summary>
    public class NPointHandle : NHandle
    {
        readonly NPointInfo m_oPointInfo;

        internal NPointHandle(NTracker tracker, NPointInfo pointInfo)
            : base(tracker)
        {
            m_oPointInfo = pointInfo;
        }

        public NPointInfo PointInfo
        {
            get { return m_oPointInfo; }
        }
    }

    /// <summary>Which point of which shape a point handle edits.</summary>
    public class NPointInfo
    {
        readonly PointType m_eType;
        readonly NShape m_oOwnerShape;
        internal readonly int Index;

        internal NPointInfo(PointType type, NShape ownerShape, int index)
        {
            m_eType = type;
            m_oOwnerShape = ownerShape;
            Index = index;
        }

        public PointType Type
        {
            get { return m_eType; }
        }

        public NShape OwnerShape
        {
            get { return m_oOwnerShape; }
        }
    }

    /// <summary>The handles shown for a selected shape.</summary>
    public class NTracker : INNode
    {
        readonly NShape m_oShape;

        internal NTracker(NShape shape)
        {
            m_oShape = shape;
        }

        public NShape Shape
        {
            get { return m_oShape; }
        }

        INNode INNode.ParentNode
        {
            get { return null; }
        }
    }

    /// <summary>Handles on the points of a connector.</summary>
    public class NGeometryPointTracker : NTracker
    {
        internal NGeometryPointTracker(NShape shape)
            : base(shape)
        {
        }
    }

    /// <summary>Handles on the segments of a connector.</summary>
    public class NGeometrySegmentsTracker : NTracker
    {
        internal NGeometrySegmentsTracker(NShape shape)
            : base(shape)
        {
        }
    }

    #endregion

    /// <summary>Cursor resources.</summary>
    public static class NDWFR
    {
        public static Cursor CursorDisconnectPlug
        {
            get { return Cursors.No; }
        }

        public static Cursor CursorConnectPlug
        {
            get { return Cursors.Cross; }
        }

        public static Cursor CursorCanMove
        {
            get { return Cursors.SizeAll; }
        }
    }
}
