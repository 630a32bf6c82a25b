// Stand-in for Nevron Diagram for .NET: the palette of Nevron.Diagram.WinForm (library browser,
// library groups, library views, the drag payload) and the library document of Nevron.Diagram.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Nevron.Diagram
{
    /// <summary>The document of a library group: its children are the masters, in order.</summary>
    public class NLibraryDocument : NDocument
    {
        internal NLibraryDocument()
        {
        }
    }
}

namespace Nevron.Diagram.WinForm
{
    public enum LibraryViewStyle
    {
        ListView,
        Thumbnail,
        Strip,
        Details,
        List,
        ThumbnailFast
    }

    /// <summary>The view of a library group; shows the masters of its document.</summary>
    public class NLibraryView : NView
    {
        NLibraryDocument m_oDocument;
        internal LibraryViewStyle ViewStyle;

        internal NLibraryView()
        {
        }

        #region Internal hooks

        internal NLibraryDocument Document
        {
            get { return m_oDocument; }
            set
            {
                NLibraryDocument old = m_oDocument;
                m_oDocument = value;
                AttachDocument(old, value);
            }
        }

        internal override NDocument ViewDocument
        {
            get { return m_oDocument; }
        }

        internal override NDiagramElement HitTestContainer
        {
            get { return m_oDocument; }
        }

        #endregion
    }

    /// <summary>One band of the library browser: a caption and a view of its document.</summary>
    public class NLibraryGroup : Control
    {
        readonly NLibraryDocument m_oDocument;
        readonly NLibraryView m_oView;
        Image m_oImage;
        Image m_oSmallImage;
        bool m_bIsVisible = true;
        internal NLibraryBrowser Browser;

        internal NLibraryGroup(string text)
        {
            Text = text;
            m_oDocument = new NLibraryDocument();
            m_oView = new NLibraryView();
            m_oView.Document = m_oDocument;
            m_oView.Dock = DockStyle.Fill;
            Controls.Add(m_oView);
        }

        public NLibraryView View
        {
            get { return m_oView; }
        }

        public NLibraryDocument Document
        {
            get { return m_oDocument; }
        }

        public Image Image
        {
            internal get { return m_oImage; }
            set { m_oImage = value; }
        }

        public Image SmallImage
        {
            internal get { return m_oSmallImage; }
            set { m_oSmallImage = value; }
        }

        /// <summary>False hides the band in the browser.</summary>
        public bool IsVisible
        {
            internal get { return m_bIsVisible; }
            set
            {
                m_bIsVisible = value;
                if (Browser != null)
                    Browser.PerformGroupLayout();
            }
        }
    }

    /// <summary>
    /// The palette: an accordion of library groups, one of them expanded (SelectedIndex).
    /// </summary>
    public class NLibraryBrowser : Control, ISupportInitialize
    {
        readonly List<NLibraryGroup> m_oGroups = new List<NLibraryGroup>();
        readonly NCaptionItem m_oCaptionItem = new NCaptionItem();
        readonly NPalette m_oPalette = new NPalette();
        int m_iSelectedIndex = -1;
        int m_iButtonsPreferredHeight = 24;
        object m_oContextMenuGroup;
        bool m_bDisplayOptionsCommand;
        bool m_bIsCollapsible;
        LibraryViewStyle m_eViewStyle;

        public NLibraryBrowser()
        {
        }

        public event EventHandler SelectedBandChanged;

        public int ButtonsPreferredHeight
        {
            internal get { return m_iButtonsPreferredHeight; }
            set { m_iButtonsPreferredHeight = value; }
        }

        public NCaptionItem CaptionItem
        {
            get { return m_oCaptionItem; }
        }

        public object ContextMenuGroup
        {
            internal get { return m_oContextMenuGroup; }
            set { m_oContextMenuGroup = value; }
        }

        public bool DisplayOptionsCommand
        {
            internal get { return m_bDisplayOptionsCommand; }
            set { m_bDisplayOptionsCommand = value; }
        }

        public bool IsCollapsible
        {
            internal get { return m_bIsCollapsible; }
            set { m_bIsCollapsible = value; }
        }

        public NPalette Palette
        {
            get { return m_oPalette; }
        }

        /// <summary>Index of the expanded group (-1: none). A change raises SelectedBandChanged.</summary>
        public int SelectedIndex
        {
            internal get { return m_iSelectedIndex; }
            set
            {
                if (value == m_iSelectedIndex)
                    return;
                m_iSelectedIndex = value;
                PerformGroupLayout();
                if (SelectedBandChanged != null)
                    SelectedBandChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>How the group views list their masters.</summary>
        public LibraryViewStyle ViewStyle
        {
            internal get { return m_eViewStyle; }
            set
            {
                m_eViewStyle = value;
                foreach (NLibraryGroup group in m_oGroups)
                {
                    group.View.ViewStyle = value;
                    group.View.Invalidate();
                }
            }
        }

        /// <summary>Adds a new group with an empty document, captioned name.</summary>
        public NLibraryGroup NewEmptyLibraryGroup(string name)
        {
            NLibraryGroup group = new NLibraryGroup(name);
            group.Browser = this;
            group.View.ViewStyle = m_eViewStyle;
            m_oGroups.Add(group);
            Controls.Add(group);
            PerformGroupLayout();
            return group;
        }

        /// <summary>The expanded group, or null.</summary>
        public NLibraryGroup ExpandedGroup
        {
            get
            {
                if (m_iSelectedIndex < 0 || m_iSelectedIndex >= m_oGroups.Count)
                    return null;
                return m_oGroups[m_iSelectedIndex];
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        #region Internal hooks

        internal List<NLibraryGroup> Groups
        {
            get { return m_oGroups; }
        }

        /// <summary>Shows the expanded group filling the browser and hides the others.</summary>
        internal virtual void PerformGroupLayout()
        {
            NLibraryGroup expanded = ExpandedGroup;
            foreach (NLibraryGroup group in m_oGroups)
            {
                bool show = group == expanded && group.IsVisible;
                if (show)
                    group.Dock = DockStyle.Fill;
                group.Visible = show;
            }
        }

        #endregion
    }

    /// <summary>Drag payload of masters dragged out of a library (format "Library Data Object").</summary>
    public class NLibraryDataObject
    {
        internal const string FormatName = "Library Data Object";
        readonly NNodeList m_oMasters;

        internal NLibraryDataObject(NNodeList masters)
        {
            m_oMasters = masters;
        }

        public NNodeList Masters
        {
            get { return m_oMasters; }
        }
    }

    public class NPalette
    {
        ColorScheme m_eScheme;

        internal NPalette()
        {
        }

        public ColorScheme Scheme
        {
            internal get { return m_eScheme; }
            set { m_eScheme = value; }
        }
    }

    public class NCaptionItem
    {
        readonly NCaptionItemStyle m_oStyle = new NCaptionItemStyle();

        internal NCaptionItem()
        {
        }

        public NCaptionItemStyle Style
        {
            get { return m_oStyle; }
        }
    }

    public class NCaptionItemStyle
    {
        TextRenderMode m_eTextRenderMode;

        internal NCaptionItemStyle()
        {
        }

        public TextRenderMode TextRenderMode
        {
            internal get { return m_eTextRenderMode; }
            set { m_eTextRenderMode = value; }
        }
    }
}
