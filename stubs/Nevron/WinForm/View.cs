// Stand-in for Nevron Diagram for .NET: the views of Nevron.Diagram.WinForm (the common view
// base, the drawing view control), their controller, selection, event sink, element factory
// and configuration objects.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// Coordinates: a view shows world (document) coordinates scaled by the zoom factor, with the
// world point Origin at the top-left corner of the client area (see DeviceToWorld).
using System;
using System.Drawing;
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
        None,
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

        internal NView()
        {
            m_oController = new NController(this);
            m_oSelection = new NSelection(this);
            m_oEventSinkService = new NEventSinkService();
            m_oElementFactory = new NElementFactory();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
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

        /// <summary>The mouse position in client (device) coordinates.</summary>
        public NPointF GetMousePositionInDevice()
        {
            Point point = PointToClient(Control.MousePosition);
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

        #region Internal hooks

        /// <summary>The document shown, or null.</summary>
        internal abstract NDocument ViewDocument { get; }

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
        bool m_bInitializing;
        readonly NInteractiveAppearance m_oInteractiveAppearance = new NInteractiveAppearance();
        readonly NGlobalVisibility m_oGlobalVisibility = new NGlobalVisibility();
        readonly NGrid m_oGrid = new NGrid();
        readonly NTrackersManager m_oTrackersManager = new NTrackersManager();
        readonly NRuler m_oHorizontalRuler = new NRuler();
        readonly NRuler m_oVerticalRuler = new NRuler();
        readonly NSnapManager m_oSnapManager = new NSnapManager();

        public NDrawingView()
        {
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
            m_bInitializing = true;
        }

        public void EndInit()
        {
            m_bInitializing = false;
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

        #region Internal hooks

        internal bool IsInitializing
        {
            get { return m_bInitializing; }
        }

        internal override NDocument ViewDocument
        {
            get { return m_oDocument; }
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
