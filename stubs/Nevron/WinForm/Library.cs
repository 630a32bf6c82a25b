// Stand-in for Nevron Diagram for .NET: the palette of Nevron.Diagram.WinForm (library browser,
// library groups, library views, the drag payload) and the library document of Nevron.Diagram.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// The browser is an accordion: every visible group shows its caption, the expanded group
// (SelectedIndex) also shows its view below the caption. A view lays its masters out in cells
// (picture and name) by the view style; its world coordinates are these cell positions, scrolled
// by the view origin. Mouse and drag events of a view go to its enabled tools in order.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Nevron.Diagram
{
    /// <summary>The document of a library group: its children are the masters, in order.</summary>
    public class NLibraryDocument : NDocument
    {
        /// <summary>
        /// Internal in this stub, so only a library group creates one; Nevron's NLibraryDocument
        /// has a public constructor and can stand alone as a library.
        /// </summary>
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
        const int PictureMaxSize = 64;

        /// <summary>The picture of each master, made once from its content.</summary>
        static readonly ConditionalWeakTable<NMaster, Bitmap> s_oPictures = new ConditionalWeakTable<NMaster, Bitmap>();

        NLibraryDocument m_oDocument;
        LibraryViewStyle m_eViewStyle;
        readonly VScrollBar m_oScrollBar = new VScrollBar();
        bool m_bMouseDown;
        Point m_oMouseDownPoint;

        internal NLibraryView()
        {
            AllowDrop = true;
            m_oScrollBar.Dock = DockStyle.Right;
            m_oScrollBar.Visible = false;
            m_oScrollBar.ValueChanged += delegate
            {
                m_oOrigin = new NPointF(0, m_oScrollBar.Value);
                Invalidate();
            };
            Controls.Add(m_oScrollBar);
        }

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color back = Color.White;
            NColorFillStyle fill = m_oDocument == null ? null : m_oDocument.BackgroundStyle.FillStyle as NColorFillStyle;
            if (fill != null)
                back = fill.Color;
            g.Clear(back);
            if (m_oDocument == null)
                return;

            List<KeyValuePair<NMaster, Rectangle>> cells = GetCells();
            UpdateScrollBar(cells);
            g.TranslateTransform(0, -m_oOrigin.Y);
            foreach (KeyValuePair<NMaster, Rectangle> cell in cells)
                PaintMaster(g, cell.Key, cell.Value);
        }

        void PaintMaster(Graphics g, NMaster master, Rectangle cell)
        {
            if (Selection.Contains(master))
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(193, 210, 238)))
                    g.FillRectangle(brush, cell);
                using (Pen pen = new Pen(Color.FromArgb(49, 106, 197)))
                    g.DrawRectangle(pen, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
            }

            Rectangle picture;
            Rectangle text;
            bool details = false;
            switch (m_eViewStyle)
            {
                case LibraryViewStyle.Details:
                    picture = new Rectangle(cell.X + 4, cell.Y + 4, 32, 32);
                    text = new Rectangle(cell.X + 42, cell.Y + 2, cell.Width - 44, cell.Height - 4);
                    details = true;
                    break;
                case LibraryViewStyle.List:
                    picture = new Rectangle(cell.X + 2, cell.Y + 2, 16, 16);
                    text = new Rectangle(cell.X + 22, cell.Y, cell.Width - 24, cell.Height);
                    break;
                default:
                    int size = m_eViewStyle == LibraryViewStyle.ListView ? 40 : 64;
                    picture = new Rectangle(cell.X + (cell.Width - size) / 2, cell.Y + 4, size, size);
                    text = new Rectangle(cell.X + 2, picture.Bottom + 2, cell.Width - 4, cell.Bottom - picture.Bottom - 2);
                    break;
            }

            Bitmap bitmap = GetPicture(master);
            if (bitmap != null)
            {
                // Fit the picture into its box, keeping the aspect ratio, centred.
                float scale = Math.Min((float)picture.Width / bitmap.Width, (float)picture.Height / bitmap.Height);
                int width = Math.Max(1, (int)(bitmap.Width * scale));
                int height = Math.Max(1, (int)(bitmap.Height * scale));
                g.InterpolationMode = m_eViewStyle == LibraryViewStyle.ThumbnailFast ? InterpolationMode.NearestNeighbor : InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, new Rectangle(picture.X + (picture.Width - width) / 2, picture.Y + (picture.Height - height) / 2, width, height));
            }

            if (details)
            {
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(g, master.Name, bold, new Rectangle(text.X, text.Y, text.Width, 16), Color.Black,
                        TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                }
                TextRenderer.DrawText(g, master.Description ?? "", Font, new Rectangle(text.X, text.Y + 16, text.Width, text.Height - 16), Color.DimGray,
                    TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
            else if (m_eViewStyle == LibraryViewStyle.List)
            {
                TextRenderer.DrawText(g, master.Name, Font, text, Color.Black,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            else
            {
                TextRenderer.DrawText(g, master.Name, Font, text, Color.Black,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>The picture of master: its content drawn to at most 64 pixels (null when it has none).</summary>
        static Bitmap GetPicture(NMaster master)
        {
            Bitmap bitmap;
            if (s_oPictures.TryGetValue(master, out bitmap))
                return bitmap;
            bitmap = RenderContent(master);
            if (bitmap != null)
                s_oPictures.Add(master, bitmap);
            return bitmap;
        }

        static Bitmap RenderContent(NMaster master)
        {
            bool first = true;
            NRectangleF bounds = new NRectangleF();
            foreach (INNode node in master.ChildNodes)
            {
                NModel model = node as NModel;
                if (model == null || !model.Visible)
                    continue;
                bounds = first ? model.VisualBounds : NRectangleF.Union(bounds, model.VisualBounds);
                first = false;
            }
            if (first || bounds.Width <= 0 || bounds.Height <= 0)
                return null;

            float scale = Math.Min(1f, Math.Min(PictureMaxSize / bounds.Width, PictureMaxSize / bounds.Height));
            Bitmap bitmap = new Bitmap((int)Math.Ceiling(bounds.Width * scale) + 2, (int)Math.Ceiling(bounds.Height * scale) + 2);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TranslateTransform(1, 1);
                g.ScaleTransform(scale, scale);
                g.TranslateTransform(-bounds.X, -bounds.Y);
                NPainter.PaintNode(g, master);
            }
            return bitmap;
        }

        #endregion

        #region Layout and scrolling

        /// <summary>The cell of every master in world coordinates, in document order.</summary>
        List<KeyValuePair<NMaster, Rectangle>> GetCells()
        {
            List<KeyValuePair<NMaster, Rectangle>> cells = new List<KeyValuePair<NMaster, Rectangle>>();
            if (m_oDocument == null)
                return cells;
            int width = ClientSize.Width - (m_oScrollBar.Visible ? m_oScrollBar.Width : 0);
            Size cell;
            switch (m_eViewStyle)
            {
                case LibraryViewStyle.Details:
                    cell = new Size(width, 40);
                    break;
                case LibraryViewStyle.List:
                    cell = new Size(width, 20);
                    break;
                case LibraryViewStyle.Strip:
                    cell = new Size(width, 100);
                    break;
                case LibraryViewStyle.ListView:
                    cell = new Size(76, 80);
                    break;
                default:
                    cell = new Size(96, 100);
                    break;
            }
            int columns = Math.Max(1, width / cell.Width);
            int index = 0;
            foreach (INNode node in m_oDocument.ChildNodes)
            {
                NMaster master = node as NMaster;
                if (master == null)
                    continue;
                cells.Add(new KeyValuePair<NMaster, Rectangle>(master,
                    new Rectangle(index % columns * cell.Width, index / columns * cell.Height, cell.Width, cell.Height)));
                index++;
            }
            return cells;
        }

        /// <summary>Shows the scroll bar while the cells are taller than the view.</summary>
        void UpdateScrollBar(List<KeyValuePair<NMaster, Rectangle>> cells)
        {
            int height = cells.Count == 0 ? 0 : cells[cells.Count - 1].Value.Bottom;
            bool needed = height > ClientSize.Height && ClientSize.Height > 0;
            if (needed)
            {
                m_oScrollBar.Maximum = height;
                m_oScrollBar.LargeChange = Math.Max(1, ClientSize.Height);
                m_oScrollBar.SmallChange = 20;
            }
            if (m_oScrollBar.Visible != needed)
            {
                m_oScrollBar.Visible = needed;
                if (!needed)
                    m_oScrollBar.Value = 0;
                Invalidate();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!m_oScrollBar.Visible)
                return;
            int value = m_oScrollBar.Value - e.Delta / 120 * m_oScrollBar.SmallChange * 2;
            int max = m_oScrollBar.Maximum - m_oScrollBar.LargeChange + 1;
            m_oScrollBar.Value = Math.Max(0, Math.Min(max, value));
        }

        #endregion

        #region Event dispatch to the tools

        /// <summary>
        /// Mouse and drag events go to the tools (NView). A release near its press, with either
        /// button, is also a click (the right one opens the template menu).
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_bMouseDown = true;
            m_oMouseDownPoint = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool click = m_bMouseDown && Math.Abs(e.X - m_oMouseDownPoint.X) <= 3 && Math.Abs(e.Y - m_oMouseDownPoint.Y) <= 3;
            m_bMouseDown = false;
            base.OnMouseUp(e);
            if (click)
                Dispatch(delegate(NTool tool) { return tool.ProcessClick(e); });
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Dispatch(delegate(NTool tool) { return tool.ProcessDoubleClick(e); });
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_bMouseDown = false;
            base.OnMouseLeave(e);
        }

        /// <summary>The drop keeps the effect the tools chose on DragEnter.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            e.Effect = m_eDragEffect;
            base.OnDragDrop(e);
        }

        #endregion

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

        internal LibraryViewStyle ViewStyle
        {
            get { return m_eViewStyle; }
            set
            {
                m_eViewStyle = value;
                Invalidate();
            }
        }

        internal override NDiagramElement HitTestContainer
        {
            get { return m_oDocument; }
        }

        /// <summary>The master whose cell holds devicePoint (client coordinates), or null.</summary>
        internal NMaster MasterAt(Point devicePoint)
        {
            NPointF world = DeviceToWorld(new NPointF(devicePoint.X, devicePoint.Y));
            foreach (KeyValuePair<NMaster, Rectangle> cell in GetCells())
            {
                if (cell.Value.Contains((int)world.X, (int)world.Y))
                    return cell.Key;
            }
            return null;
        }

        #endregion
    }

    /// <summary>
    /// One band of the library browser: a caption (picture and text) and, while expanded, the
    /// view of its document below it.
    /// </summary>
    public class NLibraryGroup : Control
    {
        internal const int CaptionHeight = 26;

        readonly NLibraryDocument m_oDocument;
        readonly NLibraryView m_oView;
        Image m_oImage;
        Image m_oSmallImage;
        bool m_bIsVisible = true;
        internal NLibraryBrowser Browser;

        internal NLibraryGroup(string text)
        {
            Text = text;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            AllowDrop = true;
            m_oDocument = new NLibraryDocument();
            m_oView = new NLibraryView();
            m_oView.Document = m_oDocument;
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

        /// <summary>Shown in the caption while the group is expanded.</summary>
        public Image Image
        {
            internal get { return m_oImage; }
            set
            {
                m_oImage = value;
                Invalidate();
            }
        }

        /// <summary>Shown in the caption while the group is collapsed.</summary>
        public Image SmallImage
        {
            internal get { return m_oSmallImage; }
            set
            {
                m_oSmallImage = value;
                Invalidate();
            }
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

        #region Caption

        bool IsExpanded
        {
            get { return Browser != null && Browser.ExpandedGroup == this; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            m_oView.SetBounds(0, CaptionHeight, Width, Math.Max(0, Height - CaptionHeight));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
            bool expanded = IsExpanded;
            using (LinearGradientBrush brush = new LinearGradientBrush(caption,
                expanded ? Color.FromArgb(255, 223, 154) : Color.FromArgb(250, 250, 247),
                expanded ? Color.FromArgb(255, 190, 90) : Color.FromArgb(214, 211, 196), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, caption);
            }
            using (Pen pen = new Pen(Color.FromArgb(160, 157, 140)))
                g.DrawRectangle(pen, 0, 0, Width - 1, CaptionHeight - 1);

            Image image = expanded ? (m_oImage ?? m_oSmallImage) : (m_oSmallImage ?? m_oImage);
            int x = 4;
            if (image != null)
            {
                int size = expanded ? 20 : 16;
                g.DrawImage(image, new Rectangle(x, (CaptionHeight - size) / 2, size, size));
                x += size + 4;
            }
            using (Font font = new Font(Font, expanded ? FontStyle.Bold : FontStyle.Regular))
            {
                TextRenderer.DrawText(g, Text, font, new Rectangle(x, 0, Width - x - 2, CaptionHeight), Color.Black,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
        }

        /// <summary>A press on the caption expands the group.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && e.Y < CaptionHeight && Browser != null)
                Browser.SelectedIndex = Browser.Groups.IndexOf(this);
        }

        /// <summary>Dragging over the caption expands the group, so its view can take the drop.</summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            e.Effect = DragDropEffects.None;
            if (Browser != null && !IsExpanded)
                Browser.SelectedIndex = Browser.Groups.IndexOf(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        #endregion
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
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(236, 233, 216);
        }

        public event EventHandler SelectedBandChanged;

        public int ButtonsPreferredHeight
        {
            internal get { return m_iButtonsPreferredHeight; }
            // Only stored in this stub, and no layout here reads it; in Nevron it sets the height
            // of the browser's band buttons.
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
                OnSelectedBandChanged();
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
                    group.View.ViewStyle = value;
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

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PerformGroupLayout();
        }

        void OnSelectedBandChanged()
        {
            if (SelectedBandChanged != null)
                SelectedBandChanged(this, EventArgs.Empty);
        }

        #region Internal hooks

        internal List<NLibraryGroup> Groups
        {
            get { return m_oGroups; }
        }

        /// <summary>
        /// Stacks the captions of the visible groups; the expanded group also gets the height
        /// left over for its view. When the expanded group is hidden (or none is), the first
        /// visible group is expanded instead.
        /// </summary>
        internal virtual void PerformGroupLayout()
        {
            bool changed = false;
            NLibraryGroup expanded = ExpandedGroup;
            if (expanded == null || !expanded.IsVisible)
            {
                int first = m_oGroups.FindIndex(group => group.IsVisible);
                if (first >= 0 && first != m_iSelectedIndex)
                {
                    m_iSelectedIndex = first;
                    expanded = m_oGroups[first];
                    changed = true;
                }
            }

            int visible = 0;
            foreach (NLibraryGroup group in m_oGroups)
            {
                if (group.IsVisible)
                    visible++;
            }
            int expandedHeight = Math.Max(NLibraryGroup.CaptionHeight, ClientSize.Height - (visible - 1) * NLibraryGroup.CaptionHeight);
            int y = 0;
            foreach (NLibraryGroup group in m_oGroups)
            {
                if (!group.IsVisible)
                {
                    group.Visible = false;
                    continue;
                }
                int height = group == expanded ? expandedHeight : NLibraryGroup.CaptionHeight;
                group.SetBounds(0, y, ClientSize.Width, height);
                group.Visible = true;
                group.Invalidate();
                y += height;
            }

            if (changed)
                OnSelectedBandChanged();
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
            // Only stored in this stub, where the browser and its groups always paint with fixed
            // colours; in Nevron the palette scheme sets those colours.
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
            // Only stored in this stub, where captions are always drawn with TextRenderer; in
            // Nevron this mode chooses how caption text is rendered.
            set { m_eTextRenderMode = value; }
        }
    }
}
