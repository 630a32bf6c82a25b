// Stand-in for Nevron Diagram for .NET: the node tree of Nevron.Diagram (elements, composites,
// documents, layers, style sheets, masters, the routing manager) and the diagram enums.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    #region Enums and small values

    [Flags]
    public enum AbilitiesMask
    {
        Move = 0x1,
        Delete = 0x2,
        Rotate = 0x4,
        DenyConnect = 0x8,
        Ability_Delete = 0x100,
        Ability_Report = 0x200,
        Ability_Move = 0x400,
        Ability_Unmovable = 0x800
    }

    public enum AutoBoundsMode
    {
        AutoFit,
        AllChildren
    }

    public enum BridgeTargets
    {
        None
    }

    public enum CanvasLayout
    {
        Normal,
        Zoom,
        Stretch,
        StretchWide,
        StretchTall
    }

    public enum DynamicPortGlueMode
    {
        GlueToContour
    }

    /// <summary>Kind of an interactive point. 0 is a connector geometry point.</summary>
    public enum PointType
    {
        ShapeExtends = 1,
        ShapeWorld = 2
    }

    /// <summary>Never must be 0: the plug-in tests the value against 0.</summary>
    public enum RerouteAutomatically
    {
        Never = 0,
        Always = 1
    }

    [Flags]
    public enum ResizeInAggregate
    {
        None = 0,
        AlwaysKeepMyBounds = 0x1,
        DoNotSnapBounds = 0x2,
        Flip = 0x4,
        LeftRight = 0x8,
        TopBottom = 0x10,
        PropagateTransform = 0x20,
        RepositionAndResize = 0x40
    }

    public enum RoutableConnectorType
    {
        PolyLine,
        CubicBezier
    }

    public enum RouteObstacleType
    {
        Default,
        None,
        Arbitrary,
        AutoSize,
        WrappedBounds,
        Disabled,
        BehindOnly,
        ShapeCell
    }

    public enum RoutingMeshType
    {
        ManyPaths
    }

    [Flags]
    public enum ShapeElementsMask
    {
        Ports = 0x1,
        Labels = 0x2,
        Label = 0x4,
        Highlight = 0x8,
        ShapeConnection = 0x10,
        Handle = 0x20,
        TextElement = 0x40,
        AllElements = 0x7F,
        All = 0x7F
    }

    /// <summary>1D shapes are connectors, 2D shapes everything else.</summary>
    public enum ShapeType
    {
        Shape1D,
        Shape2D
    }

    /// <summary>Protection of a model: each set flag is stored; see AbilitiesMask.</summary>
    [Serializable]
    public struct NAbilities
    {
        internal AbilitiesMask Mask;

        public NAbilities(AbilitiesMask mask)
        {
            Mask = mask;
        }

        public static NAbilities None
        {
            get { return new NAbilities(0); }
        }
    }

    /// <summary>Names of predefined objects.</summary>
    public static class NDR
    {
        public const string NameConnectorsStyleSheet = "Connectors";
    }

    /// <summary>Designer state of a view, read from a resource. Inert.</summary>
    [Serializable]
    public class NBinaryState
    {
        internal NBinaryState()
        {
        }
    }

    /// <summary>
    /// Maps model coordinates to world (document) coordinates: a scale then a translation.
    /// </summary>
    [Serializable]
    public class NTransform
    {
        internal float ScaleX = 1f;
        internal float ScaleY = 1f;
        internal float OffsetX;
        internal float OffsetY;

        internal NTransform()
        {
        }

        public NRectangleF TransformBounds(NRectangleF rect)
        {
            NPointF a = TransformPoint(new NPointF(rect.X, rect.Y));
            NPointF b = TransformPoint(new NPointF(rect.Right, rect.Bottom));
            return NRectangleF.FromPoints(a, b);
        }

        internal NPointF TransformPoint(NPointF point)
        {
            return new NPointF(point.X * ScaleX + OffsetX, point.Y * ScaleY + OffsetY);
        }

        internal System.Drawing.Drawing2D.Matrix ToMatrix()
        {
            return new System.Drawing.Drawing2D.Matrix(ScaleX, 0, 0, ScaleY, OffsetX, OffsetY);
        }

        internal void Reset()
        {
            ScaleX = 1f;
            ScaleY = 1f;
            OffsetX = 0f;
            OffsetY = 0f;
        }
    }

    #endregion

    #region Node base classes

    /// <summary>A diagram element the element factory creates (connectors included).</summary>
    public interface INDiagramElement : INElement
    {
    }

    /// <summary>
    /// Base of every node: unique id, name, parent and cloning. The parent link is not
    /// serialized; composites restore it after deserialization and cloning.
    /// </summary>
    [Serializable]
    public abstract class NDiagramElement : INDiagramElement
    {
        Guid m_oUniqueId = Guid.NewGuid();
        string m_strName = "";
        [NonSerialized]
        INNode m_oParentNode;

        internal NDiagramElement()
        {
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public INNode ParentNode
        {
            get { return m_oParentNode; }
        }

        public Guid UniqueId
        {
            get { return m_oUniqueId; }
        }

        /// <summary>A deep copy of the same runtime type, with the same unique ids.</summary>
        public virtual object Clone()
        {
            return NCloner.Clone(this, null);
        }

        /// <summary>
        /// A deep copy of the same runtime type in which every node gets a new unique id; the
        /// old-to-new map is added to mapUIds and id references inside the copy are remapped.
        /// </summary>
        public virtual INElement CloneWithNewUniqueId(Hashtable mapUIds)
        {
            return (INElement)NCloner.Clone(this, mapUIds == null ? new Hashtable() : mapUIds);
        }

        #region Internal hooks

        internal void SetParent(INNode parent)
        {
            m_oParentNode = parent;
        }

        internal void SetUniqueId(Guid id)
        {
            m_oUniqueId = id;
        }

        /// <summary>Remaps the ids this node refers to (anchors, default ports, labels).</summary>
        internal virtual void RemapIds(Hashtable map)
        {
        }

        /// <summary>The child nodes, in order (empty for leaves).</summary>
        internal virtual IList<INNode> ChildNodes
        {
            get { return new INNode[0]; }
        }

        /// <summary>This node and all nodes below it, depth first in child order.</summary>
        internal IEnumerable<NDiagramElement> SelfAndDescendants()
        {
            yield return this;
            foreach (INNode child in ChildNodes)
            {
                NDiagramElement element = child as NDiagramElement;
                if (element == null)
                    continue;
                foreach (NDiagramElement inner in element.SelfAndDescendants())
                    yield return inner;
            }
        }

        internal NDiagramElement FindDescendant(Guid id)
        {
            foreach (NDiagramElement element in SelfAndDescendants())
            {
                if (element.m_oUniqueId == id)
                    return element;
            }
            return null;
        }

        /// <summary>True when node is this node or lies below it.</summary>
        internal bool IsAncestorOf(INNode node)
        {
            for (INNode current = node; current != null; current = current.ParentNode)
            {
                if (current == this)
                    return true;
            }
            return false;
        }

        /// <summary>The topmost node above this one (this node when it has no parent).</summary>
        internal INNode RootNode
        {
            get
            {
                INNode current = this;
                while (current.ParentNode != null)
                    current = current.ParentNode;
                return current;
            }
        }

        /// <summary>The document this node belongs to, or null.</summary>
        internal NDocument OwnerDocument
        {
            get
            {
                for (INNode current = this; current != null; current = current.ParentNode)
                {
                    NDocument document = current as NDocument;
                    if (document != null)
                        return document;
                }
                return null;
            }
        }

        /// <summary>Tells the views of the owner document that something changed.</summary>
        internal void NotifyChanged()
        {
            NDocument document = OwnerDocument;
            if (document != null)
                document.OnContentChanged();
        }

        #endregion
    }

    /// <summary>
    /// A node with ordered children. The child order is the insertion order.
    /// </summary>
    [Serializable]
    public abstract class NDiagramElementComposite : NDiagramElement
    {
        readonly List<INNode> m_oChildren = new List<INNode>();

        internal NDiagramElementComposite()
        {
        }

        /// <summary>Appends child; a node that is a child elsewhere is moved here.</summary>
        public void AddChild(INNode child)
        {
            NDiagramElement element = (NDiagramElement)child;
            NDiagramElementComposite oldParent = element.ParentNode as NDiagramElementComposite;
            if (oldParent != null)
                oldParent.m_oChildren.Remove(child);
            m_oChildren.Add(child);
            element.SetParent(this);
            OnChildAdded(element);
            NotifyChanged();
        }

        /// <summary>
        /// Removes child. Connectors of the same tree glued to the removed node (or to a node
        /// below it) lose that end, and a removed connector drops both its ends.
        /// </summary>
        public void RemoveChild(INNode child)
        {
            if (!m_oChildren.Contains(child))
                return;
            NDocument document = OwnerDocument;
            INNode root = RootNode;
            m_oChildren.Remove(child);
            NDiagramElement element = (NDiagramElement)child;
            element.SetParent(null);

            NRoutableConnector.DetachConnectorsFrom(root as NDiagramElement, element);
            NRoutableConnector connector = element as NRoutableConnector;
            if (connector != null)
                connector.DetachEnds();

            if (document != null)
                document.OnNodeRemoved(element);
        }

        public void RemoveAllChildren()
        {
            foreach (INNode child in m_oChildren.ToArray())
                RemoveChild(child);
        }

        /// <summary>The child at index, or null when index is out of range.</summary>
        public INNode GetChildAt(int index)
        {
            if (index < 0 || index >= m_oChildren.Count)
                return null;
            return m_oChildren[index];
        }

        /// <summary>Number of direct children passing filter (all for null).</summary>
        public int ChildrenCount(INFilter filter)
        {
            if (filter == null)
                return m_oChildren.Count;
            int count = 0;
            foreach (INNode child in m_oChildren)
            {
                if (filter.Filter(child))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// A new list with the direct children passing filter (all for null). It does not
        /// descend, and changing the children afterwards does not change the list.
        /// </summary>
        public NNodeList Children(INFilter filter)
        {
            NNodeList result = new NNodeList();
            foreach (INNode child in m_oChildren)
            {
                if (filter == null || filter.Filter(child))
                    result.Add(child);
            }
            return result;
        }

        /// <summary>
        /// The first node named name among the children (depth 1), or among all nodes below
        /// (depth -1).
        /// </summary>
        public INNode GetChildByName(string name, int depth)
        {
            foreach (INNode child in m_oChildren)
            {
                NDiagramElement element = child as NDiagramElement;
                if (element != null && element.Name == name)
                    return child;
            }
            if (depth == 1)
                return null;
            foreach (INNode child in m_oChildren)
            {
                NDiagramElementComposite composite = child as NDiagramElementComposite;
                if (composite == null)
                    continue;
                INNode found = composite.GetChildByName(name, depth < 0 ? depth : depth - 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        #region Internal hooks

        internal override IList<INNode> ChildNodes
        {
            get { return m_oChildren; }
        }

        /// <summary>Called after a child was appended.</summary>
        internal virtual void OnChildAdded(NDiagramElement child)
        {
        }

        /// <summary>Sets the parent link of every child to this node.</summary>
        internal void RestoreChildParents()
        {
            foreach (INNode child in m_oChildren)
            {
                NDiagramElement element = child as NDiagramElement;
                if (element != null)
                    element.SetParent(this);
            }
        }

        [OnDeserialized]
        void OnDeserializedRestoreParents(StreamingContext context)
        {
            RestoreChildParents();
        }

        #endregion
    }

    #endregion

    #region Documents, layers, style sheets

    /// <summary>The background of a document.</summary>
    [Serializable]
    public class NBackgroundStyle
    {
        NFillStyle m_oFillStyle;

        internal NBackgroundStyle()
        {
        }

        public NFillStyle FillStyle
        {
            get { return m_oFillStyle; }
            set { m_oFillStyle = value; }
        }
    }

    /// <summary>Common base of drawing documents and library documents.</summary>
    [Serializable]
    public abstract class NDocument : NDiagramElementComposite
    {
        object m_oTag;
        NBackgroundStyle m_oBackgroundStyle = new NBackgroundStyle();
        [NonSerialized]
        List<Control> m_oViews;

        internal NDocument()
        {
        }

        public object Tag
        {
            get { return m_oTag; }
            set { m_oTag = value; }
        }

        public NBackgroundStyle BackgroundStyle
        {
            get { return m_oBackgroundStyle; }
        }

        /// <summary>Repaints every view showing this document.</summary>
        public void RefreshAllViews()
        {
            foreach (Control view in Views.ToArray())
                view.Invalidate();
        }

        #region Internal hooks

        /// <summary>The views that show this document; a view adds itself when it gets it.</summary>
        internal List<Control> Views
        {
            get
            {
                if (m_oViews == null)
                    m_oViews = new List<Control>();
                return m_oViews;
            }
        }

        internal virtual void OnContentChanged()
        {
            foreach (Control view in Views.ToArray())
                view.Invalidate();
        }

        /// <summary>Called after a node of this document was removed.</summary>
        internal virtual void OnNodeRemoved(NDiagramElement node)
        {
            foreach (Control view in Views.ToArray())
            {
                Nevron.Diagram.WinForm.NView diagramView = view as Nevron.Diagram.WinForm.NView;
                if (diagramView != null)
                    diagramView.OnDocumentNodeRemoved(node);
                else
                    view.Invalidate();
            }
        }

        #endregion
    }

    /// <summary>A layer of a drawing document; the direct parent of shapes and connectors.</summary>
    [Serializable]
    public class NLayer : NDiagramElementComposite
    {
        bool m_bVisible = true;

        public NLayer()
        {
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
    }

    /// <summary>The layers of a drawing document, in order.</summary>
    [Serializable]
    public class NLayerCollection : NDiagramElementComposite, IEnumerable
    {
        internal NLayerCollection()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)ChildNodes).GetEnumerator();
        }
    }

    /// <summary>A named style shared by the shapes that name it in StyleSheetName.</summary>
    [Serializable]
    public class NStyleSheet : NDiagramElement
    {
        readonly NStyle m_oStyle = new NStyle();

        internal NStyleSheet(string name)
        {
            Name = name;
        }

        public NStyle Style
        {
            get { return m_oStyle; }
        }
    }

    [Serializable]
    public class NStyleSheetCollection : NDiagramElementComposite
    {
        internal NStyleSheetCollection()
        {
        }

        internal NStyleSheet Find(string name)
        {
            if (name == null)
                return null;
            return GetChildByName(name, 1) as NStyleSheet;
        }
    }

    /// <summary>
    /// A drawing: layers (one active), style sheets, routing manager and auto bounds. A new
    /// document has one layer, which is active, and the predefined connectors style sheet.
    /// </summary>
    [Serializable]
    public class NDrawingDocument : NDocument, ISerializable
    {
        NLayerCollection m_oLayers;
        NStyleSheetCollection m_oStyleSheets;
        Guid m_oActiveLayerUniqueId;
        AutoBoundsMode m_eAutoBoundsMode;
        NSizeF m_oAutoBoundsMinSize;
        // Written as its type and settings (see GetObjectData): a routing manager holds no
        // content, and a derived manager of the caller need not be serializable itself.
        [NonSerialized]
        NRoutingManager m_oRoutingManager;

        public NDrawingDocument()
        {
            m_oLayers = new NLayerCollection();
            AddChild(m_oLayers);
            m_oStyleSheets = new NStyleSheetCollection();
            AddChild(m_oStyleSheets);

            NLayer layer = new NLayer();
            layer.Name = "Default";
            m_oLayers.AddChild(layer);
            m_oActiveLayerUniqueId = layer.UniqueId;

            NStyleSheet connectors = new NStyleSheet(NDR.NameConnectorsStyleSheet);
            connectors.Style.StartArrowheadStyle = new NArrowheadStyle();
            connectors.Style.EndArrowheadStyle = new NArrowheadStyle();
            m_oStyleSheets.AddChild(connectors);

            RoutingManager = new NRoutingManager();
        }

        /// <summary>
        /// Restores the fields written by GetObjectData; the routing manager is made anew, of the
        /// type it had, with its settings.
        /// </summary>
        protected NDrawingDocument(SerializationInfo info, StreamingContext context)
        {
            NSerializationHelper.ReadFields(this, typeof(NDrawingDocument), info);
            RestoreChildParents();
            Type managerType = Type.GetType(info.GetString(RoutingManagerTypeKey), false) ?? typeof(NRoutingManager);
            NRoutingManager manager = (NRoutingManager)Activator.CreateInstance(managerType, true);
            manager.ReadSettings(info);
            RoutingManager = manager;
        }

        /// <summary>
        /// Writes the fields of the library classes (subclass fields are its own), and the type
        /// and settings of the routing manager.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NSerializationHelper.WriteFields(this, typeof(NDrawingDocument), info);
            NRoutingManager manager = m_oRoutingManager ?? new NRoutingManager();
            info.AddValue(RoutingManagerTypeKey, manager.GetType().AssemblyQualifiedName);
            manager.WriteSettings(info);
        }

        const string RoutingManagerTypeKey = "Nevron.NDrawingDocument.RoutingManagerType";

        public NLayerCollection Layers
        {
            get { return m_oLayers; }
        }

        /// <summary>The layer whose id is ActiveLayerUniqueId (the first layer if none has it).</summary>
        public NLayer ActiveLayer
        {
            get
            {
                foreach (INNode node in m_oLayers.ChildNodes)
                {
                    NLayer layer = node as NLayer;
                    if (layer != null && layer.UniqueId == m_oActiveLayerUniqueId)
                        return layer;
                }
                return m_oLayers.GetChildAt(0) as NLayer;
            }
        }

        public Guid ActiveLayerUniqueId
        {
            get { return m_oActiveLayerUniqueId; }
            set
            {
                m_oActiveLayerUniqueId = value;
                NotifyChanged();
            }
        }

        public AutoBoundsMode AutoBoundsMode
        {
            get { return m_eAutoBoundsMode; }
            set { m_eAutoBoundsMode = value; }
        }

        public NSizeF AutoBoundsMinSize
        {
            get { return m_oAutoBoundsMinSize; }
            set { m_oAutoBoundsMinSize = value; }
        }

        /// <summary>Setting it makes this document the manager's owner.</summary>
        public NRoutingManager RoutingManager
        {
            get { return m_oRoutingManager; }
            set
            {
                m_oRoutingManager = value;
                if (value != null)
                    value.SetOwner(this);
            }
        }

        public NStyleSheetCollection StyleSheets
        {
            get { return m_oStyleSheets; }
        }

        /// <summary>
        /// The views fit the document to its content (at least AutoBoundsMinSize) when they paint;
        /// this makes them repaint.
        /// </summary>
        public void SizeToContent()
        {
            NotifyChanged();
        }

        #region Internal hooks

        /// <summary>
        /// The union of the bounds of the visible shapes and connectors of all visible layers,
        /// grown to at least AutoBoundsMinSize and to include the origin.
        /// </summary>
        internal NRectangleF ComputeAutoBounds()
        {
            NRectangleF bounds = new NRectangleF(0, 0, m_oAutoBoundsMinSize.Width, m_oAutoBoundsMinSize.Height);
            foreach (INNode node in m_oLayers.ChildNodes)
            {
                NLayer layer = node as NLayer;
                if (layer == null || !layer.Visible)
                    continue;
                foreach (INNode child in layer.ChildNodes)
                {
                    NModel model = child as NModel;
                    if (model != null && model.Visible)
                        bounds = NRectangleF.Union(bounds, model.VisualBounds);
                }
            }
            return bounds;
        }

        /// <summary>The style sheet named name, or null.</summary>
        internal NStyleSheet FindStyleSheet(string name)
        {
            return m_oStyleSheets == null ? null : m_oStyleSheets.Find(name);
        }

        #endregion
    }

    #endregion

    #region Masters and routing

    /// <summary>
    /// A library entry. It holds the shape it was made from as its first child (the shape
    /// itself, not a copy).
    /// </summary>
    public class NMaster : NDiagramElementComposite
    {
        internal string Description;
        internal NGraphicsUnit Unit;

        public NMaster()
        {
        }

        public NMaster(NShape shape, NGraphicsUnit unit, string name, string description)
        {
            Name = name;
            Description = description;
            Unit = unit;
            if (shape != null)
                AddChild(shape);
        }
    }

    /// <summary>
    /// Routing settings of a drawing document. The owner is the document it was assigned to.
    /// </summary>
    [Serializable]
    public class NRoutingManager
    {
        [NonSerialized]
        NDrawingDocument m_oOwner;
        int m_iMaxAvoidedMeshObstacles = 100;
        bool m_bAvoidInvisibleObstacles = true;
        RoutingMeshType m_eRoutingMeshType;

        public NRoutingManager()
        {
        }

        /// <summary>Copies the settings and the owner of source.</summary>
        public NRoutingManager(NRoutingManager source)
        {
            if (source == null)
                return;
            m_oOwner = source.m_oOwner;
            m_iMaxAvoidedMeshObstacles = source.m_iMaxAvoidedMeshObstacles;
            m_bAvoidInvisibleObstacles = source.m_bAvoidInvisibleObstacles;
            m_eRoutingMeshType = source.m_eRoutingMeshType;
        }

        public object OwnerElement
        {
            get { return m_oOwner; }
        }

        public int MaxAvoidedMeshObstacles
        {
            get { return m_iMaxAvoidedMeshObstacles; }
            set { m_iMaxAvoidedMeshObstacles = value; }
        }

        public bool AvoidInvisibleObstacles
        {
            get { return m_bAvoidInvisibleObstacles; }
            set { m_bAvoidInvisibleObstacles = value; }
        }

        public RoutingMeshType RoutingMeshType
        {
            get { return m_eRoutingMeshType; }
            set { m_eRoutingMeshType = value; }
        }

        /// <summary>The shapes routes avoid: the 2D shapes of the owner's active layer.</summary>
        protected virtual NNodeList GetAllObstacles()
        {
            NNodeList result = new NNodeList();
            if (m_oOwner == null || m_oOwner.ActiveLayer == null)
                return result;
            foreach (INNode node in m_oOwner.ActiveLayer.ChildNodes)
            {
                if (node is NShape && !(node is NRoutableConnector))
                    result.Add(node);
            }
            return result;
        }

        #region Internal hooks

        internal void SetOwner(NDrawingDocument owner)
        {
            m_oOwner = owner;
        }

        internal void WriteSettings(SerializationInfo info)
        {
            info.AddValue("Nevron.NRoutingManager.MaxAvoidedMeshObstacles", m_iMaxAvoidedMeshObstacles);
            info.AddValue("Nevron.NRoutingManager.AvoidInvisibleObstacles", m_bAvoidInvisibleObstacles);
            info.AddValue("Nevron.NRoutingManager.RoutingMeshType", (int)m_eRoutingMeshType);
        }

        internal void ReadSettings(SerializationInfo info)
        {
            m_iMaxAvoidedMeshObstacles = info.GetInt32("Nevron.NRoutingManager.MaxAvoidedMeshObstacles");
            m_bAvoidInvisibleObstacles = info.GetBoolean("Nevron.NRoutingManager.AvoidInvisibleObstacles");
            m_eRoutingMeshType = (RoutingMeshType)info.GetInt32("Nevron.NRoutingManager.RoutingMeshType");
        }

        #endregion
    }

    #endregion

    #region Cloning and serialization helpers

    /// <summary>
    /// Field-wise deep copy of a node and everything below it. Nodes outside the copied
    /// subtree (for example the shapes an outside connector is glued to) are referenced, not
    /// copied; framework objects such as bitmaps and fonts are shared; [NonSerialized]
    /// fields of library classes start empty. Parent links are rebuilt afterwards.
    /// </summary>
    internal static class NCloner
    {
        sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }

        internal static object Clone(NDiagramElement root, Hashtable mapUIds)
        {
            HashSet<object> inside = new HashSet<object>(new ReferenceComparer());
            foreach (NDiagramElement element in root.SelfAndDescendants())
                inside.Add(element);

            Dictionary<object, object> copies = new Dictionary<object, object>(new ReferenceComparer());
            NDiagramElement clone = (NDiagramElement)Copy(root, copies, inside);

            foreach (NDiagramElement element in clone.SelfAndDescendants())
            {
                NDiagramElementComposite composite = element as NDiagramElementComposite;
                if (composite != null)
                    composite.RestoreChildParents();
            }
            clone.SetParent(null);

            if (mapUIds != null)
            {
                List<NDiagramElement> nodes = new List<NDiagramElement>(clone.SelfAndDescendants());
                foreach (NDiagramElement element in nodes)
                {
                    Guid newId = Guid.NewGuid();
                    mapUIds[element.UniqueId] = newId;
                    element.SetUniqueId(newId);
                }
                foreach (NDiagramElement element in nodes)
                    element.RemapIds(mapUIds);
            }
            return clone;
        }

        static bool IsLibraryType(Type type)
        {
            return type.Assembly == typeof(NCloner).Assembly;
        }

        static bool IsFrameworkType(Type type)
        {
            string name = type.Assembly.GetName().Name;
            return name == "mscorlib" || name == "System" || name.StartsWith("System.");
        }

        static object Copy(object source, Dictionary<object, object> copies, HashSet<object> inside)
        {
            if (source == null)
                return null;
            Type type = source.GetType();
            if (type.IsValueType || source is string)
                return source;

            object copy;
            if (copies.TryGetValue(source, out copy))
                return copy;

            if (source is NDiagramElement && !inside.Contains(source))
                return source;

            Array array = source as Array;
            if (array != null)
            {
                Array arrayCopy = (Array)array.Clone();
                copies[source] = arrayCopy;
                if (!type.GetElementType().IsValueType)
                {
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(Copy(array.GetValue(i), copies, inside), i);
                }
                return arrayCopy;
            }

            if (source is ArrayList || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                IList list = (IList)Activator.CreateInstance(type);
                copies[source] = list;
                foreach (object item in (IList)source)
                    list.Add(Copy(item, copies, inside));
                return list;
            }

            if (IsFrameworkType(type) || source is Delegate)
                return source;

            copy = FormatterServices.GetUninitializedObject(type);
            copies[source] = copy;
            bool library = false;
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                library = IsLibraryType(current);
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (library && field.IsNotSerialized)
                        continue;
                    field.SetValue(copy, Copy(field.GetValue(source), copies, inside));
                }
            }
            return copy;
        }
    }

    /// <summary>Writes and reads the library fields of an ISerializable document.</summary>
    internal static class NSerializationHelper
    {
        static IEnumerable<FieldInfo> LibraryFields(Type mostDerived)
        {
            for (Type current = mostDerived; current != null && current != typeof(object); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsNotSerialized)
                        yield return field;
                }
            }
        }

        static string Key(FieldInfo field)
        {
            return "Nevron." + field.DeclaringType.Name + "." + field.Name;
        }

        internal static void WriteFields(object target, Type mostDerived, SerializationInfo info)
        {
            foreach (FieldInfo field in LibraryFields(mostDerived))
                info.AddValue(Key(field), field.GetValue(target), field.FieldType);
        }

        internal static void ReadFields(object target, Type mostDerived, SerializationInfo info)
        {
            foreach (FieldInfo field in LibraryFields(mostDerived))
                field.SetValue(target, info.GetValue(Key(field), field.FieldType));
        }
    }

    #endregion
}
