// Stand-in for Nevron Diagram for .NET: shapes of Nevron.Diagram (models, groups, composite
// shapes and their path primitives, rectangles, ports, labels, routable connectors), the
// shape factory of Nevron.Diagram.Shapes and the filters of Nevron.Diagram.Filters.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// Geometry: every shape keeps model bounds and a transform (scale, then offset) to world
// coordinates, which are the coordinates of the document. Shapes inside a group are in world
// coordinates too; moving the group moves them. Connectors keep their points in world
// coordinates; the first and last point sit on the glued end shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    #region Models and shapes

    /// <summary>Geometry and appearance shared by all shapes.</summary>
    [Serializable]
    public abstract class NModel : NDiagramElementComposite
    {
        readonly NStyle m_oStyle = new NStyle();
        string m_strStyleSheetName;
        NAbilities m_oProtection;
        bool m_bVisible = true;
        internal NTransform m_oTransform = new NTransform();
        internal NRectangleF m_oModelBounds;

        internal NModel()
        {
        }

        /// <summary>The local style; never null, its slots may be.</summary>
        public NStyle Style
        {
            get { return m_oStyle; }
        }

        public string StyleSheetName
        {
            internal get { return m_strStyleSheetName; }
            set { m_strStyleSheetName = value; }
        }

        public NAbilities Protection
        {
            internal get { return m_oProtection; }
            set { m_oProtection = value; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set
            {
                m_bVisible = value;
                NotifyChanged();
            }
        }

        /// <summary>Maps ModelBounds to world coordinates.</summary>
        public NTransform Transform
        {
            get { return m_oTransform; }
        }

        public NRectangleF ModelBounds
        {
            get { return m_oModelBounds; }
        }

        /// <summary>Top-left corner of the bounds; setting it moves the shape (and its children).</summary>
        public NPointF Location
        {
            get
            {
                NRectangleF bounds = Bounds;
                return new NPointF(bounds.X, bounds.Y);
            }
            set
            {
                NRectangleF bounds = Bounds;
                float dx = value.X - bounds.X;
                float dy = value.Y - bounds.Y;
                if (dx != 0 || dy != 0)
                    Translate(dx, dy);
                NotifyChanged();
            }
        }

        /// <summary>Width of the bounds; setting it scales the shape, keeping its left edge.</summary>
        public float Width
        {
            get { return Bounds.Width; }
            set
            {
                NRectangleF bounds = Bounds;
                Resize(value, bounds.Height);
            }
        }

        public float Height
        {
            get { return Bounds.Height; }
            set
            {
                NRectangleF bounds = Bounds;
                Resize(bounds.Width, value);
            }
        }

        #region Internal hooks

        /// <summary>World bounds of the shape itself.</summary>
        internal virtual NRectangleF Bounds
        {
            get { return m_oTransform.TransformBounds(m_oModelBounds); }
        }

        /// <summary>World bounds including everything drawn for the shape (a group's children).</summary>
        internal virtual NRectangleF VisualBounds
        {
            get { return Bounds; }
        }

        internal AbilitiesMask ProtectionMask
        {
            get { return m_oProtection.Mask; }
        }

        internal virtual void Translate(float dx, float dy)
        {
            m_oTransform.OffsetX += dx;
            m_oTransform.OffsetY += dy;
        }

        internal virtual void Resize(float width, float height)
        {
            NRectangleF bounds = Bounds;
            if (m_oModelBounds.Width != 0 && bounds.Width != 0)
                m_oTransform.ScaleX *= width / bounds.Width;
            if (m_oModelBounds.Height != 0 && bounds.Height != 0)
                m_oTransform.ScaleY *= height / bounds.Height;
            m_oTransform.OffsetX = bounds.X - m_oModelBounds.X * m_oTransform.ScaleX;
            m_oTransform.OffsetY = bounds.Y - m_oModelBounds.Y * m_oTransform.ScaleY;
            NotifyChanged();
        }

        /// <summary>False when this model or any model above it is hidden.</summary>
        internal bool IsVisibleInTree
        {
            get
            {
                for (INNode current = this; current != null; current = current.ParentNode)
                {
                    NModel model = current as NModel;
                    if (model != null && !model.m_bVisible)
                        return false;
                    NLayer layer = current as NLayer;
                    if (layer != null && !layer.Visible)
                        return false;
                }
                return true;
            }
        }

        /// <summary>The style sheet named by StyleSheetName in the owner document, or null.</summary>
        internal NStyleSheet StyleSheet
        {
            get
            {
                NDrawingDocument document = OwnerDocument as NDrawingDocument;
                return document == null ? null : document.FindStyleSheet(m_strStyleSheetName);
            }
        }

        /// <summary>True when point (world) lies on the shape, within tolerance.</summary>
        internal virtual bool HitTest(NPointF point, float tolerance)
        {
            NRectangleF bounds = Bounds;
            return point.X >= bounds.X - tolerance && point.X <= bounds.Right + tolerance &&
                   point.Y >= bounds.Y - tolerance && point.Y <= bounds.Bottom + tolerance;
        }

        #endregion
    }

    /// <summary>A shape: ports, labels, text, routing and aggregate settings.</summary>
    [Serializable]
    public abstract class NShape : NModel
    {
        RouteObstacleType m_eRouteObstacleType;
        ResizeInAggregate m_eResizeInAggregate;
        NPortCollection m_oPorts;
        NLabelCollection m_oLabels;
        string m_strText;

        internal NShape()
        {
        }

        public RouteObstacleType RouteObstacleType
        {
            internal get { return m_eRouteObstacleType; }
            set { m_eRouteObstacleType = value; }
        }

        public ResizeInAggregate ResizeInAggregate
        {
            internal get { return m_eResizeInAggregate; }
            set { m_eResizeInAggregate = value; }
        }

        /// <summary>The ports; null until CreateShapeElements(Ports).</summary>
        public NPortCollection Ports
        {
            get { return m_oPorts; }
        }

        /// <summary>The labels; null until CreateShapeElements(Labels).</summary>
        public NLabelCollection Labels
        {
            get { return m_oLabels; }
        }

        /// <summary>The text, shown by the default label.</summary>
        public string Text
        {
            internal get
            {
                NLabel label = m_oLabels == null ? null : m_oLabels.DefaultLabel;
                return label != null ? label.Text : m_strText;
            }
            set
            {
                m_strText = value;
                NLabel label = m_oLabels == null ? null : m_oLabels.DefaultLabel;
                if (label != null)
                    label.Text = value;
                NotifyChanged();
            }
        }

        /// <summary>Recomputes the model bounds from the shape's content.</summary>
        public void UpdateModelBounds()
        {
            ComputeModelBounds();
            NotifyChanged();
        }

        /// <summary>Sets the bounds (world) of the shape.</summary>
        public void UpdateModelBounds(NRectangleF bounds)
        {
            m_oModelBounds = bounds;
            m_oTransform.Reset();
            NotifyChanged();
        }

        public void CreateShapeElements(ShapeElementsMask mask)
        {
            if ((mask & ShapeElementsMask.Ports) != 0 && m_oPorts == null)
            {
                m_oPorts = new NPortCollection();
                AddChild(m_oPorts);
            }
            if ((mask & (ShapeElementsMask.Labels | ShapeElementsMask.Label)) != 0 && m_oLabels == null)
            {
                m_oLabels = new NLabelCollection();
                AddChild(m_oLabels);
            }
        }

        public void DestroyShapeElements(ShapeElementsMask mask)
        {
            if ((mask & ShapeElementsMask.Ports) != 0 && m_oPorts != null)
            {
                RemoveChild(m_oPorts);
                m_oPorts = null;
            }
            if ((mask & (ShapeElementsMask.Labels | ShapeElementsMask.Label)) != 0 && m_oLabels != null)
            {
                RemoveChild(m_oLabels);
                m_oLabels = null;
            }
        }

        #region Internal hooks

        internal virtual void ComputeModelBounds()
        {
        }

        /// <summary>True for connectors (1D shapes).</summary>
        internal virtual bool Is1D
        {
            get { return false; }
        }

        /// <summary>
        /// The point where a connector coming from (or going to) toward attaches to this shape:
        /// through the port with portId (or the shape itself), on the contour of the port's
        /// anchor shape, on the line from the anchor's centre to toward.
        /// </summary>
        internal NPointF GetGluePoint(Guid portId, NPointF toward)
        {
            NShape anchor = this;
            NDynamicPort port = m_oPorts == null ? null : m_oPorts.FindPort(portId) as NDynamicPort;
            if (port != null)
                anchor = port.AnchorShape ?? this;
            return ContourPoint(anchor.Bounds, toward);
        }

        /// <summary>Bounds of the shape the port with portId is anchored to (this shape without one).</summary>
        internal NRectangleF GetGlueBounds(Guid portId)
        {
            NDynamicPort port = m_oPorts == null ? null : m_oPorts.FindPort(portId) as NDynamicPort;
            NShape anchor = port == null ? null : port.AnchorShape;
            return (anchor ?? this).Bounds;
        }

        internal static NPointF ContourPoint(NRectangleF bounds, NPointF toward)
        {
            NPointF center = bounds.Center;
            float dx = toward.X - center.X;
            float dy = toward.Y - center.Y;
            if (dx == 0 && dy == 0)
                return center;
            float halfW = bounds.Width / 2;
            float halfH = bounds.Height / 2;
            float tx = dx == 0 ? float.MaxValue : halfW / Math.Abs(dx);
            float ty = dy == 0 ? float.MaxValue : halfH / Math.Abs(dy);
            float t = Math.Min(Math.Min(tx, ty), 1f);
            return new NPointF(center.X + dx * t, center.Y + dy * t);
        }

        #endregion
    }

    /// <summary>The shapes of a group, in order. Its parent is the group.</summary>
    [Serializable]
    public class NShapeCollection : NDiagramElementComposite
    {
        internal NShapeCollection()
        {
        }
    }

    /// <summary>
    /// A group of shapes. Its bounds are set with UpdateModelBounds; moving it moves the shapes.
    /// </summary>
    [Serializable]
    public class NGroup : NShape
    {
        readonly NShapeCollection m_oShapes;

        public NGroup()
        {
            m_oShapes = new NShapeCollection();
            AddChild(m_oShapes);
        }

        public NShapeCollection Shapes
        {
            get { return m_oShapes; }
        }

        #region Internal hooks

        internal override void Translate(float dx, float dy)
        {
            base.Translate(dx, dy);
            foreach (INNode node in m_oShapes.ChildNodes)
            {
                NModel model = node as NModel;
                if (model != null)
                    model.Translate(dx, dy);
            }
        }

        /// <summary>The union of the bounds of the shapes.</summary>
        internal override void ComputeModelBounds()
        {
            bool first = true;
            NRectangleF union = new NRectangleF();
            foreach (INNode node in m_oShapes.ChildNodes)
            {
                NModel model = node as NModel;
                if (model == null)
                    continue;
                union = first ? model.Bounds : NRectangleF.Union(union, model.Bounds);
                first = false;
            }
            m_oModelBounds = union;
            m_oTransform.Reset();
        }

        internal override NRectangleF VisualBounds
        {
            get
            {
                NRectangleF bounds = Bounds;
                foreach (INNode node in m_oShapes.ChildNodes)
                {
                    NModel model = node as NModel;
                    if (model != null && model.Visible)
                        bounds = NRectangleF.Union(bounds, model.VisualBounds);
                }
                return bounds;
            }
        }

        #endregion
    }

    /// <summary>The path primitives of a composite shape, in model coordinates.</summary>
    [Serializable]
    public class NPrimitiveCollection : NDiagramElementComposite
    {
        internal NPrimitiveCollection()
        {
        }
    }

    /// <summary>A shape drawn from path primitives; its model bounds enclose the primitives.</summary>
    [Serializable]
    public class NCompositeShape : NShape
    {
        readonly NPrimitiveCollection m_oPrimitives;

        public NCompositeShape()
        {
            m_oPrimitives = new NPrimitiveCollection();
            AddChild(m_oPrimitives);
        }

        public NPrimitiveCollection Primitives
        {
            get { return m_oPrimitives; }
        }

        #region Internal hooks

        internal override void ComputeModelBounds()
        {
            bool first = true;
            NRectangleF union = new NRectangleF();
            foreach (INNode node in m_oPrimitives.ChildNodes)
            {
                NCustomPath path = node as NCustomPath;
                if (path == null || path.PointCount == 0)
                    continue;
                NRectangleF bounds = NRectangleF.FromRectangleF(path.GetModelBounds());
                union = first ? bounds : NRectangleF.Union(union, bounds);
                first = false;
            }
            m_oModelBounds = union;
        }

        /// <summary>The primitives as new paths in world coordinates (the caller disposes them), with the path type of each.</summary>
        internal IEnumerable<KeyValuePair<GraphicsPath, PathType>> GetWorldPaths()
        {
            foreach (INNode node in m_oPrimitives.ChildNodes)
            {
                NCustomPath path = node as NCustomPath;
                if (path == null || path.PointCount == 0)
                    continue;
                GraphicsPath world = path.CreatePath();
                using (Matrix matrix = m_oTransform.ToMatrix())
                    world.Transform(matrix);
                yield return new KeyValuePair<GraphicsPath, PathType>(world, path.PathType);
            }
        }

        #endregion
    }

    /// <summary>
    /// A path primitive. The path is kept as points and point types, so it can be serialized.
    /// </summary>
    [Serializable]
    public class NCustomPath : NDiagramElement
    {
        readonly PointF[] m_oPoints;
        readonly byte[] m_oTypes;
        readonly FillMode m_eFillMode;
        readonly PathType m_ePathType;

        public NCustomPath(GraphicsPath path, PathType type)
        {
            if (path.PointCount > 0)
            {
                m_oPoints = path.PathPoints;
                m_oTypes = path.PathTypes;
            }
            else
            {
                m_oPoints = new PointF[0];
                m_oTypes = new byte[0];
            }
            m_eFillMode = path.FillMode;
            m_ePathType = type;
        }

        #region Internal hooks

        internal PathType PathType
        {
            get { return m_ePathType; }
        }

        internal int PointCount
        {
            get { return m_oPoints.Length; }
        }

        /// <summary>A new GraphicsPath in model coordinates.</summary>
        internal GraphicsPath CreatePath()
        {
            if (m_oPoints.Length == 0)
                return new GraphicsPath(m_eFillMode);
            return new GraphicsPath(m_oPoints, m_oTypes, m_eFillMode);
        }

        internal RectangleF GetModelBounds()
        {
            using (GraphicsPath path = CreatePath())
                return path.GetBounds();
        }

        #endregion
    }

    /// <summary>A rectangle; used for pictures (image fill) and template previews.</summary>
    [Serializable]
    public class NRectangleShape : NShape
    {
        public NRectangleShape(float x, float y, float width, float height)
        {
            m_oModelBounds = new NRectangleF(x, y, width, height);
        }
    }

    #endregion

    #region Ports and labels

    /// <summary>Helpers of the ports and labels that refer to other nodes by id.</summary>
    static class NIdReference
    {
        /// <summary>The new id map gives for id (RemapIds); id itself when map has none.</summary>
        internal static Guid Remap(Hashtable map, Guid id)
        {
            return map.ContainsKey(id) ? (Guid)map[id] : id;
        }

        /// <summary>The shape anchorId names, searched in owner; null if not found.</summary>
        internal static NShape FindAnchor(NShape owner, Guid anchorId)
        {
            return owner == null ? null : owner.FindDescendant(anchorId) as NShape;
        }
    }

    /// <summary>Base of the ports a connector end glues to.</summary>
    [Serializable]
    public abstract class NPort : NDiagramElement
    {
        internal NPort()
        {
        }

        /// <summary>The shape that owns the port (the parent of the port collection).</summary>
        internal NShape OwnerShape
        {
            get { return ParentNode == null ? null : ParentNode.ParentNode as NShape; }
        }
    }

    /// <summary>A port on the contour of an anchor shape (a shape of the owner, by id).</summary>
    [Serializable]
    public class NDynamicPort : NPort
    {
        Guid m_oAnchorUniqueId;
        readonly ContentAlignment m_eAlignment;
        readonly DynamicPortGlueMode m_eGlueMode;

        public NDynamicPort(Guid anchorUniqueId, ContentAlignment alignment, DynamicPortGlueMode glueMode)
        {
            m_oAnchorUniqueId = anchorUniqueId;
            m_eAlignment = alignment;
            m_eGlueMode = glueMode;
        }

        #region Internal hooks

        /// <summary>The anchor shape, searched in the owner shape; null if not found.</summary>
        internal NShape AnchorShape
        {
            get { return NIdReference.FindAnchor(OwnerShape, m_oAnchorUniqueId); }
        }

        internal override void RemapIds(Hashtable map)
        {
            m_oAnchorUniqueId = NIdReference.Remap(map, m_oAnchorUniqueId);
        }

        #endregion
    }

    [Serializable]
    public class NPortCollection : NDiagramElementComposite
    {
        Guid m_oDefaultInwardPortUniqueId;
        Guid m_oDefaultOutwardPortUniqueId;

        internal NPortCollection()
        {
        }

        public Guid DefaultInwardPortUniqueId
        {
            internal get { return m_oDefaultInwardPortUniqueId; }
            set { m_oDefaultInwardPortUniqueId = value; }
        }

        public Guid DefaultOutwardPortUniqueId
        {
            internal get { return m_oDefaultOutwardPortUniqueId; }
            set { m_oDefaultOutwardPortUniqueId = value; }
        }

        #region Internal hooks

        internal NPort FindPort(Guid id)
        {
            foreach (INNode node in ChildNodes)
            {
                NPort port = node as NPort;
                if (port != null && port.UniqueId == id)
                    return port;
            }
            return null;
        }

        internal override void RemapIds(Hashtable map)
        {
            m_oDefaultInwardPortUniqueId = NIdReference.Remap(map, m_oDefaultInwardPortUniqueId);
            m_oDefaultOutwardPortUniqueId = NIdReference.Remap(map, m_oDefaultOutwardPortUniqueId);
        }

        #endregion
    }

    /// <summary>A text label of a shape. A connector's label sits at the middle of its route.</summary>
    [Serializable]
    public class NLabel : NDiagramElement
    {
        string m_strText = "";
        string m_strStyleSheetName;

        internal NLabel()
        {
        }

        internal NLabel(string text)
        {
            m_strText = text;
        }

        public string StyleSheetName
        {
            internal get { return m_strStyleSheetName; }
            set { m_strStyleSheetName = value; }
        }

        #region Internal hooks

        internal string Text
        {
            get { return m_strText; }
            set { m_strText = value; }
        }

        /// <summary>The shape that owns the label (the parent of the label collection).</summary>
        internal NShape OwnerShape
        {
            get { return ParentNode == null ? null : ParentNode.ParentNode as NShape; }
        }

        #endregion
    }

    /// <summary>A label fitted into the bounds of an anchor shape, inside the margins.</summary>
    [Serializable]
    public class NRotatedBoundsLabel : NLabel
    {
        Guid m_oAnchorUniqueId;
        readonly NMargins m_oMargins;

        public NRotatedBoundsLabel(string text, Guid anchorUniqueId, NMargins margins)
            : base(text)
        {
            m_oAnchorUniqueId = anchorUniqueId;
            m_oMargins = margins;
        }

        #region Internal hooks

        internal NMargins Margins
        {
            get { return m_oMargins; }
        }

        /// <summary>The anchor shape, searched in the owner shape; null if not found.</summary>
        internal NShape AnchorShape
        {
            get { return NIdReference.FindAnchor(OwnerShape, m_oAnchorUniqueId); }
        }

        internal override void RemapIds(Hashtable map)
        {
            m_oAnchorUniqueId = NIdReference.Remap(map, m_oAnchorUniqueId);
        }

        #endregion
    }

    [Serializable]
    public class NLabelCollection : NDiagramElementComposite
    {
        Guid m_oDefaultLabelUniqueId;

        internal NLabelCollection()
        {
        }

        /// <summary>The label whose id is DefaultLabelUniqueId (the first label if none has it).</summary>
        public NLabel DefaultLabel
        {
            get
            {
                NLabel first = null;
                foreach (INNode node in ChildNodes)
                {
                    NLabel label = node as NLabel;
                    if (label == null)
                        continue;
                    if (label.UniqueId == m_oDefaultLabelUniqueId)
                        return label;
                    if (first == null)
                        first = label;
                }
                return first;
            }
        }

        public Guid DefaultLabelUniqueId
        {
            internal get { return m_oDefaultLabelUniqueId; }
            set { m_oDefaultLabelUniqueId = value; }
        }

        internal override void RemapIds(Hashtable map)
        {
            m_oDefaultLabelUniqueId = NIdReference.Remap(map, m_oDefaultLabelUniqueId);
        }
    }

    #endregion

    #region Connectors

    /// <summary>
    /// A connector between two shapes. Assigning FromShape/ToShape glues the end to the shape's
    /// default outward/inward port; reading gives the shape back. Points holds both end points
    /// and the bends between them. With RerouteAutomatically.Always the route is recomputed
    /// whenever it is read; with Never the bends stay and only the ends follow the shapes.
    /// </summary>
    [Serializable]
    public class NRoutableConnector : NShape
    {
        readonly List<NPointF> m_oPoints = new List<NPointF>();
        RoutableConnectorType m_eConnectorType;
        RerouteAutomatically m_eRerouteAutomatically;
        BridgeTargets m_eBridgeTargets;
        NShape m_oFromShape;
        NShape m_oToShape;
        Guid m_oFromPortUniqueId;
        Guid m_oToPortUniqueId;

        public NRoutableConnector()
            : this(RoutableConnectorType.PolyLine, RerouteAutomatically.Always)
        {
        }

        public NRoutableConnector(RoutableConnectorType type, RerouteAutomatically reroute)
        {
            m_eConnectorType = type;
            m_eRerouteAutomatically = reroute;
            m_oPoints.Add(new NPointF(0, 0));
            m_oPoints.Add(new NPointF(0, 0));

            CreateShapeElements(ShapeElementsMask.Labels);
            NLabel label = new NLabel();
            Labels.AddChild(label);
            Labels.DefaultLabelUniqueId = label.UniqueId;
        }

        public RoutableConnectorType ConnectorType
        {
            internal get { return m_eConnectorType; }
            set { m_eConnectorType = value; }
        }

        public RerouteAutomatically RerouteAutomatically
        {
            get { return m_eRerouteAutomatically; }
            set
            {
                // The route in effect when automatic routing stops becomes the manual route.
                if (value == RerouteAutomatically.Never && m_eRerouteAutomatically == RerouteAutomatically.Always)
                    UpdateRoute();
                m_eRerouteAutomatically = value;
            }
        }

        public BridgeTargets BridgeTargets
        {
            internal get { return m_eBridgeTargets; }
            set { m_eBridgeTargets = value; }
        }

        /// <summary>The first point (for an unglued start).</summary>
        public NPointF StartPoint
        {
            internal get { return m_oPoints[0]; }
            set
            {
                m_oPoints[0] = value;
                NotifyChanged();
            }
        }

        /// <summary>The last point (for an unglued end).</summary>
        public NPointF EndPoint
        {
            internal get { return m_oPoints[m_oPoints.Count - 1]; }
            set
            {
                m_oPoints[m_oPoints.Count - 1] = value;
                NotifyChanged();
            }
        }

        /// <summary>All points, the two ends included (a copy).</summary>
        public NPointF[] Points
        {
            get
            {
                UpdateRoute();
                return m_oPoints.ToArray();
            }
        }

        public int PointsCount
        {
            get
            {
                UpdateRoute();
                return m_oPoints.Count;
            }
        }

        public void RemovePointAt(int index)
        {
            m_oPoints.RemoveAt(index);
            NotifyChanged();
        }

        public void InsertPoint(int index, NPointF point)
        {
            m_oPoints.Insert(index, point);
            NotifyChanged();
        }

        /// <summary>The shape the start is glued to (its default outward port), or null.</summary>
        public NShape FromShape
        {
            get { return m_oFromShape; }
            set
            {
                m_oFromShape = value;
                m_oFromPortUniqueId = value != null && value.Ports != null ? value.Ports.DefaultOutwardPortUniqueId : Guid.Empty;
                UpdateRoute();
                NotifyChanged();
            }
        }

        /// <summary>The shape the end is glued to (its default inward port), or null.</summary>
        public NShape ToShape
        {
            get { return m_oToShape; }
            set
            {
                m_oToShape = value;
                m_oToPortUniqueId = value != null && value.Ports != null ? value.Ports.DefaultInwardPortUniqueId : Guid.Empty;
                UpdateRoute();
                NotifyChanged();
            }
        }

        /// <summary>Computes the route now, from the start shape to the end shape.</summary>
        public void Reroute()
        {
            List<NPointF> route = ComputeRoute();
            m_oPoints.Clear();
            m_oPoints.AddRange(route);
            NotifyChanged();
        }

        #region Internal hooks

        internal override bool Is1D
        {
            get { return true; }
        }

        /// <summary>The polyline in world coordinates, ends included (same as Points).</summary>
        internal NPointF[] GetPolyline()
        {
            return Points;
        }

        internal override NRectangleF Bounds
        {
            get
            {
                NPointF[] points = Points;
                NRectangleF bounds = new NRectangleF(points[0].X, points[0].Y, 0, 0);
                foreach (NPointF point in points)
                    bounds = NRectangleF.Union(bounds, new NRectangleF(point.X, point.Y, 0, 0));
                return bounds;
            }
        }

        internal override void Translate(float dx, float dy)
        {
            for (int i = 0; i < m_oPoints.Count; i++)
                m_oPoints[i] = new NPointF(m_oPoints[i].X + dx, m_oPoints[i].Y + dy);
        }

        internal override void Resize(float width, float height)
        {
        }

        internal override bool HitTest(NPointF point, float tolerance)
        {
            NPointF[] points = Points;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                if (DistanceToSegment(point, points[i], points[i + 1]) <= tolerance)
                    return true;
            }
            return false;
        }

        internal static float DistanceToSegment(NPointF p, NPointF a, NPointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float lengthSq = dx * dx + dy * dy;
            float t = lengthSq == 0 ? 0 : ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSq;
            t = Math.Max(0, Math.Min(1, t));
            float cx = a.X + t * dx - p.X;
            float cy = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(cx * cx + cy * cy);
        }

        /// <summary>Recomputes the route (Always, both ends glued) or moves the ends onto the shapes.</summary>
        internal void UpdateRoute()
        {
            if (m_eRerouteAutomatically == RerouteAutomatically.Always && m_oFromShape != null && m_oToShape != null)
            {
                List<NPointF> route = ComputeRoute();
                m_oPoints.Clear();
                m_oPoints.AddRange(route);
                return;
            }
            int last = m_oPoints.Count - 1;
            if (m_oFromShape != null)
            {
                NPointF toward = last > 1 ? m_oPoints[1] : EndTarget();
                m_oPoints[0] = m_oFromShape.GetGluePoint(m_oFromPortUniqueId, toward);
            }
            if (m_oToShape != null)
            {
                NPointF toward = last > 1 ? m_oPoints[last - 1] : StartTarget();
                m_oPoints[last] = m_oToShape.GetGluePoint(m_oToPortUniqueId, toward);
            }
        }

        NPointF StartTarget()
        {
            return m_oFromShape != null ? m_oFromShape.GetGlueBounds(m_oFromPortUniqueId).Center : m_oPoints[0];
        }

        NPointF EndTarget()
        {
            return m_oToShape != null ? m_oToShape.GetGlueBounds(m_oToPortUniqueId).Center : m_oPoints[m_oPoints.Count - 1];
        }

        /// <summary>
        /// A plain route: a straight line for curves; for polylines an orthogonal route leaving
        /// and entering the end shapes at the middle of the facing sides.
        /// </summary>
        internal virtual List<NPointF> ComputeRoute()
        {
            List<NPointF> route = new List<NPointF>();
            NPointF startCenter = StartTarget();
            NPointF endCenter = EndTarget();
            if (m_eConnectorType != RoutableConnectorType.PolyLine)
            {
                route.Add(m_oFromShape != null ? m_oFromShape.GetGluePoint(m_oFromPortUniqueId, endCenter) : startCenter);
                route.Add(m_oToShape != null ? m_oToShape.GetGluePoint(m_oToPortUniqueId, startCenter) : endCenter);
                return route;
            }

            NRectangleF from = m_oFromShape != null ? m_oFromShape.GetGlueBounds(m_oFromPortUniqueId) : new NRectangleF(startCenter.X, startCenter.Y, 0, 0);
            NRectangleF to = m_oToShape != null ? m_oToShape.GetGlueBounds(m_oToPortUniqueId) : new NRectangleF(endCenter.X, endCenter.Y, 0, 0);
            float dx = endCenter.X - startCenter.X;
            float dy = endCenter.Y - startCenter.Y;
            NPointF start;
            NPointF end;
            if (Math.Abs(dx) >= Math.Abs(dy))
            {
                start = new NPointF(dx >= 0 ? from.Right : from.X, startCenter.Y);
                end = new NPointF(dx >= 0 ? to.X : to.Right, endCenter.Y);
                route.Add(start);
                if (start.Y != end.Y)
                {
                    float middle = (start.X + end.X) / 2;
                    route.Add(new NPointF(middle, start.Y));
                    route.Add(new NPointF(middle, end.Y));
                }
                route.Add(end);
            }
            else
            {
                start = new NPointF(startCenter.X, dy >= 0 ? from.Bottom : from.Y);
                end = new NPointF(endCenter.X, dy >= 0 ? to.Y : to.Bottom);
                route.Add(start);
                if (start.X != end.X)
                {
                    float middle = (start.Y + end.Y) / 2;
                    route.Add(new NPointF(start.X, middle));
                    route.Add(new NPointF(end.X, middle));
                }
                route.Add(end);
            }
            return route;
        }

        /// <summary>Drops both glued ends (the connector was removed).</summary>
        internal void DetachEnds()
        {
            m_oFromShape = null;
            m_oToShape = null;
        }

        /// <summary>
        /// Drops the ends of the connectors below root that are glued to removed or to a node
        /// below it.
        /// </summary>
        internal static void DetachConnectorsFrom(NDiagramElement root, NDiagramElement removed)
        {
            if (root == null)
                return;
            foreach (NDiagramElement element in root.SelfAndDescendants())
            {
                NRoutableConnector connector = element as NRoutableConnector;
                if (connector == null)
                    continue;
                if (connector.m_oFromShape != null && removed.IsAncestorOf(connector.m_oFromShape))
                {
                    connector.UpdateRoute();
                    connector.m_oFromShape = null;
                }
                if (connector.m_oToShape != null && removed.IsAncestorOf(connector.m_oToShape))
                {
                    connector.UpdateRoute();
                    connector.m_oToShape = null;
                }
            }
        }

        internal override void RemapIds(Hashtable map)
        {
            m_oFromPortUniqueId = NIdReference.Remap(map, m_oFromPortUniqueId);
            m_oToPortUniqueId = NIdReference.Remap(map, m_oToPortUniqueId);
        }

        #endregion
    }

    #endregion

    #region Hit testing

    /// <summary>Finds the topmost node under a point in a node tree.</summary>
    internal static class NHitTester
    {
        /// <summary>
        /// The topmost node below container (children searched last to first) whose geometry
        /// contains point (world) and which passes filter. depth -1 searches all levels, 1 only
        /// the direct children. A group that passes the filter is hit when one of its shapes is
        /// hit. Hidden shapes are skipped.
        /// </summary>
        internal static INNode HitTest(NDiagramElement container, NPointF point, int depth, INFilter filter, float tolerance)
        {
            IList<INNode> children = container.ChildNodes;
            for (int i = children.Count - 1; i >= 0; i--)
            {
                NDiagramElement child = children[i] as NDiagramElement;
                if (child == null)
                    continue;
                INNode hit = HitNode(child, point, depth, filter, tolerance);
                if (hit != null)
                    return hit;
            }
            return null;
        }

        static INNode HitNode(NDiagramElement node, NPointF point, int depth, INFilter filter, float tolerance)
        {
            NModel model = node as NModel;
            if (model != null && !model.Visible)
                return null;
            NLayer layer = node as NLayer;
            if (layer != null && !layer.Visible)
                return null;

            bool inside = model != null && model.HitTest(point, tolerance);
            if (depth != 1)
            {
                NGroup group = node as NGroup;
                NDiagramElement container = group != null ? (NDiagramElement)group.Shapes : node is NModel ? null : node;
                if (container != null)
                {
                    INNode inner = HitTest(container, point, depth < 0 ? depth : depth - 1, filter, tolerance);
                    if (inner != null)
                        return inner;
                    if (group != null && !inside)
                        inside = HitTest(container, point, depth < 0 ? depth : depth - 1, null, tolerance) != null;
                }
            }
            if (model != null && inside && (filter == null || filter.Filter(node)))
                return node;
            return null;
        }
    }

    #endregion
}

namespace Nevron.Diagram.Shapes
{
    public enum NBrainstormingFactoryShape
    {
        QuickTipLabel,
        Mindmap4_Subtopic6,
        Barchart_Widget
    }

    /// <summary>Creates small marker shapes of DefaultSize at the origin.</summary>
    public class NBrainstormingShapesFactory
    {
        NSizeF m_oDefaultSize = new NSizeF(40, 30);

        public NBrainstormingShapesFactory()
        {
        }

        public NSizeF DefaultSize
        {
            internal get { return m_oDefaultSize; }
            set { m_oDefaultSize = value; }
        }

        public NShape CreateShape(NBrainstormingFactoryShape shape)
        {
            float w = m_oDefaultSize.Width;
            float h = m_oDefaultSize.Height;
            GraphicsPath path = new GraphicsPath();
            PathType type = PathType.Closed;
            switch (shape)
            {
                case NBrainstormingFactoryShape.QuickTipLabel:
                    // A note with a folded corner.
                    path.AddPolygon(new PointF[] { new PointF(0, 0), new PointF(w * 0.75f, 0), new PointF(w, h * 0.3f), new PointF(w, h), new PointF(0, h) });
                    break;
                case NBrainstormingFactoryShape.Mindmap4_Subtopic6:
                    path.AddEllipse(0, 0, w, h);
                    break;
                default:
                    // Three bars on a base line.
                    float bar = w / 5;
                    path.AddRectangle(new RectangleF(0, h * 0.5f, bar, h * 0.5f));
                    path.AddRectangle(new RectangleF(bar * 2, h * 0.2f, bar, h * 0.8f));
                    path.AddRectangle(new RectangleF(bar * 4, 0, bar, h));
                    break;
            }
            NCompositeShape result = new NCompositeShape();
            result.Primitives.AddChild(new NCustomPath(path, type));
            result.UpdateModelBounds();
            path.Dispose();
            return result;
        }
    }
}

namespace Nevron.Diagram.Filters
{
    /// <summary>Passes connectors (Shape1D) or the other shapes (Shape2D).</summary>
    public class NShapeTypeFilter : INFilter
    {
        readonly ShapeType m_eShapeType;

        public NShapeTypeFilter(ShapeType shapeType)
        {
            m_eShapeType = shapeType;
        }

        public virtual bool Filter(object obj)
        {
            NShape shape = obj as NShape;
            if (shape == null)
                return false;
            return shape.Is1D == (m_eShapeType == ShapeType.Shape1D);
        }
    }

    /// <summary>Predefined type filters; each passes instances of the type and its subclasses.</summary>
    public static class NFilters
    {
        sealed class TypeFilter : INFilter
        {
            readonly Type m_oType;

            internal TypeFilter(Type type)
            {
                m_oType = type;
            }

            public bool Filter(object obj)
            {
                return m_oType.IsInstanceOfType(obj);
            }
        }

        static readonly INFilter s_oTypeNShape = new TypeFilter(typeof(NShape));
        static readonly INFilter s_oTypeNCompositeShape = new TypeFilter(typeof(NCompositeShape));

        public static INFilter TypeNShape
        {
            get { return s_oTypeNShape; }
        }

        public static INFilter TypeNCompositeShape
        {
            get { return s_oTypeNCompositeShape; }
        }
    }
}
