// Stand-in for Nevron Diagram for .NET: the interactive tools of Nevron.Diagram.WinForm, the
// tool collection of a controller, handles and trackers, and the cursor resources (NDWFR).
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// Life cycle: the view offers each input event to the enabled tools in collection order; a
// tool that is not active is asked CanActivate and then Activate; Deactivate or Abort end it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.Dom;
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
            if (view != null && cursor != null)
                view.Cursor = cursor;
        }

        #region Internal hooks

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

    /// <summary>Click and rubber-band selection.</summary>
    public class NSelectorTool : NTool
    {
        SelectorToolMode m_eMode;
        bool m_bAllowDrillDown;
        bool m_bHighlightRegionTargets;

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

        /// <summary>Selects (or with Ctrl toggles) the node under the mouse.</summary>
        protected virtual void ClickSelect()
        {
        }
    }

    /// <summary>Drags the selection.</summary>
    public class NMoveTool : NTool
    {
        public NMoveTool()
        {
        }

        /// <summary>Ends a move; commit false puts the shapes back.</summary>
        protected virtual void EndMove(bool commit)
        {
        }
    }

    /// <summary>Drags a handle (connector points).</summary>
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

        internal void SetDraggedHandle(NHandle handle)
        {
            m_oDraggedHandle = handle;
        }
    }

    /// <summary>Keyboard commands; the Delete key calls Delete.</summary>
    public class NKeyboardTool : NTool
    {
        public NKeyboardTool()
        {
        }

        /// <summary>Deletes the selection.</summary>
        protected virtual void Delete()
        {
        }

        internal void InternalDelete()
        {
            Delete();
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

        internal INDiagramElement InternalCreateElement(bool preview)
        {
            return CreateElement(preview);
        }
    }

    /// <summary>Creates an element from a start and an end point.</summary>
    public class NCreateElementByTwoPointsTool : NCreateElementTool
    {
        MouseEvent m_eStartMouseEvent = MouseEvent.MouseDown;
        MouseEvent m_eEndMouseEvent = MouseEvent.MouseUp;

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

        internal bool InternalRedefineElement(INDiagramElement element, NPointF start, NPointF end)
        {
            return RedefineElement(element, start, end);
        }
    }

    /// <summary>Accepts drops of library masters onto the drawing.</summary>
    public class NDragDropTargetTool : NTool
    {
        public NDragDropTargetTool()
        {
        }
    }

    #endregion

    #region Library view tools

    /// <summary>Selection inside a library view.</summary>
    public class NLibrarySelectorTool : NTool
    {
        SelectorToolMode m_eMode;
        bool m_bHighlightRegionTargets;

        public NLibrarySelectorTool()
        {
        }

        public NLibrarySelectorTool(SelectorToolMode mode, bool highlightRegionTargets)
        {
            m_eMode = mode;
            m_bHighlightRegionTargets = highlightRegionTargets;
        }

        public SelectorToolMode Mode
        {
            internal get { return m_eMode; }
            set { m_eMode = value; }
        }

        public bool HighlightRegionTargets
        {
            internal get { return m_bHighlightRegionTargets; }
            set { m_bHighlightRegionTargets = value; }
        }

        /// <summary>The masters under the mouse.</summary>
        public NNodeList GetSelectableNodesFromPoint()
        {
            return new NNodeList();
        }
    }

    /// <summary>Drags masters out of a library view.</summary>
    public class NLibraryMoveTool : NTool
    {
        MoveToolMode m_eMode;
        bool m_bAllowDuplication;

        public NLibraryMoveTool()
        {
        }

        public NLibraryMoveTool(MoveToolMode mode, bool allowDuplication)
        {
            m_eMode = mode;
            m_bAllowDuplication = allowDuplication;
        }

        public MoveToolMode Mode
        {
            internal get { return m_eMode; }
            set { m_eMode = value; }
        }

        /// <summary>Starts the drag of the selected masters ("Library Data Object").</summary>
        protected virtual void DoDragDrop()
        {
        }

        internal void InternalDoDragDrop()
        {
            DoDragDrop();
        }
    }

    /// <summary>Accepts drops into a library view.</summary>
    public class NLibraryDropTargetTool : NTool
    {
        public NLibraryDropTargetTool()
        {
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
