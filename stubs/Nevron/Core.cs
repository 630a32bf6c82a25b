// Stand-in for Nevron Diagram for .NET: licensing, the node interfaces (Nevron.Dom), filters,
// the UI enums and the namespaces the plug-in imports without using a type from them.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Nevron
{
    /// <summary>A licence key. The stand-in keeps it and checks nothing.</summary>
    public class NLicense
    {
        internal readonly string m_strKey;

        public NLicense(string key)
        {
            m_strKey = key;
        }
    }

    /// <summary>Licence singleton. Accepts any licence; there is no trial or watermark logic.</summary>
    public class NLicenseManager
    {
        static readonly NLicenseManager s_oInstance = new NLicenseManager();
        NLicense m_oLicense;
        bool m_bLockLicense;

        NLicenseManager()
        {
        }

        public static NLicenseManager Instance
        {
            get { return s_oInstance; }
        }

        public void SetLicense(NLicense license)
        {
            m_oLicense = license;
        }

        public bool LockLicense
        {
            get { return m_bLockLicense; }
            set { m_bLockLicense = value; }
        }
    }
}

namespace Nevron.Dom
{
    /// <summary>A node of the diagram tree. Every node knows its parent.</summary>
    public interface INNode
    {
        INNode ParentNode { get; }
    }

    /// <summary>A node that can be cloned (the result of CloneWithNewUniqueId).</summary>
    public interface INElement : INNode
    {
    }

    public delegate void NodeEventHandler(NNodeEventArgs args);
    public delegate void NodeCancelEventHandler(NNodeCancelEventArgs args);
    public delegate void ChildNodeEventHandler(NChildNodeEventArgs args);

    public class NNodeEventArgs : EventArgs
    {
        readonly INNode m_oNode;

        internal NNodeEventArgs(INNode node)
        {
            m_oNode = node;
        }

        public INNode Node
        {
            get { return m_oNode; }
        }
    }

    /// <summary>Raised before a change; setting Cancel vetoes it.</summary>
    public class NNodeCancelEventArgs : NNodeEventArgs
    {
        bool m_bCancel;

        internal NNodeCancelEventArgs(INNode node) : base(node)
        {
        }

        public bool Cancel
        {
            get { return m_bCancel; }
            set { m_bCancel = value; }
        }
    }

    public class NChildNodeEventArgs : EventArgs
    {
        readonly INNode m_oParent;
        readonly INNode m_oChild;

        internal NChildNodeEventArgs(INNode parent, INNode child)
        {
            m_oParent = parent;
            m_oChild = child;
        }

        internal INNode Parent
        {
            get { return m_oParent; }
        }

        public INNode Child
        {
            get { return m_oChild; }
        }
    }

    /// <summary>An ordered list of nodes.</summary>
    [Serializable]
    public class NNodeList : IEnumerable, ICloneable
    {
        readonly List<INNode> m_oItems;

        public NNodeList()
        {
            m_oItems = new List<INNode>();
        }

        public NNodeList(NNodeList list)
        {
            m_oItems = new List<INNode>(list.m_oItems);
        }

        public INNode this[int index]
        {
            get { return m_oItems[index]; }
        }

        public int Count
        {
            get { return m_oItems.Count; }
        }

        public void Add(INNode node)
        {
            m_oItems.Add(node);
        }

        public void AddNoDuplicates(INNode node)
        {
            if (!m_oItems.Contains(node))
                m_oItems.Add(node);
        }

        public void AddRangeNoDuplicates(NNodeList list)
        {
            foreach (INNode node in list.m_oItems)
                AddNoDuplicates(node);
        }

        public void Insert(int index, INNode node)
        {
            m_oItems.Insert(index, node);
        }

        public void Remove(INNode node)
        {
            m_oItems.Remove(node);
        }

        public void Clear()
        {
            m_oItems.Clear();
        }

        public bool Contains(INNode node)
        {
            return m_oItems.Contains(node);
        }

        public void Sort(IComparer comparer)
        {
            // A stable insertion sort, so equal nodes keep their order.
            for (int i = 1; i < m_oItems.Count; i++)
            {
                INNode node = m_oItems[i];
                int j = i - 1;
                while (j >= 0 && comparer.Compare(m_oItems[j], node) > 0)
                {
                    m_oItems[j + 1] = m_oItems[j];
                    j--;
                }
                m_oItems[j + 1] = node;
            }
        }

        /// <summary>A new list with the nodes that pass the filter (all of them for null).</summary>
        public NNodeList Filter(Nevron.Filters.INFilter filter)
        {
            NNodeList result = new NNodeList();
            foreach (INNode node in m_oItems)
            {
                if (filter == null || filter.Filter(node))
                    result.m_oItems.Add(node);
            }
            return result;
        }

        /// <summary>A new list holding the same nodes.</summary>
        public object Clone()
        {
            return new NNodeList(this);
        }

        public IEnumerator GetEnumerator()
        {
            return m_oItems.GetEnumerator();
        }

        internal List<INNode> Items
        {
            get { return m_oItems; }
        }
    }
}

namespace Nevron.Filters
{
    /// <summary>A predicate over nodes; the library calls Filter once per candidate.</summary>
    public interface INFilter
    {
        bool Filter(object obj);
    }
}

namespace Nevron.UI
{
    public enum TextRenderMode
    {
        MnemonicSupport
    }
}

namespace Nevron.UI.WinForm.Controls
{
    public enum ColorScheme
    {
        Default
    }
}

// Namespaces the plug-in imports without using any of their types. A namespace exists for the
// compiler only if it holds a public type, so each gets one inert marker.
namespace Nevron.Collections
{
    public static class NCollectionsNamespaceMarker
    {
    }
}

namespace Nevron.Drawing
{
    public static class NDrawingNamespaceMarker
    {
    }
}

namespace Nevron.Presentation
{
    public static class NPresentationNamespaceMarker
    {
    }
}

namespace Nevron.IO
{
    public static class NIONamespaceMarker
    {
    }
}

namespace Nevron.Lights
{
    public static class NLightsNamespaceMarker
    {
    }
}

namespace Nevron.Diagram.Data
{
    public static class NDiagramDataNamespaceMarker
    {
    }
}

namespace Nevron.Diagram.Tools
{
    public static class NDiagramToolsNamespaceMarker
    {
    }
}
