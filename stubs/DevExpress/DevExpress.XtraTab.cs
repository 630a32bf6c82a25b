// Stand-in for DevExpress WinForms (DevExpress.XtraTab). It holds only what BuildingModeller uses:
// a tab control that draws its own page headers (at the top or bottom), with a close button on
// the headers when HeaderButtons include Close, and pages that are Panels.
// Whenever the selected page changes - by a click, by SelectedTabPage, or because the selected
// page is removed or the first page is added - it raises Deselecting and Deselected for the old
// page first and then Selecting for the new one.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
	/// <summary>Buttons shown in the tab headers.</summary>
	[Flags]
	public enum TabButtons
	{
		Default = 1,
		Close = 2
	}

	/// <summary>Side of the tab control that holds the page headers.</summary>
	public enum TabHeaderLocation
	{
		Top,
		Bottom
	}

	/// <summary>A page and its index in TabPages.</summary>
	public class TabPageEventArgs : EventArgs
	{
		private readonly XtraTabPage m_oPage;
		private readonly int m_iPageIndex;

		internal TabPageEventArgs(XtraTabPage oPage, int iPageIndex)
		{
			m_oPage = oPage;
			m_iPageIndex = iPageIndex;
		}

		public XtraTabPage Page
		{
			get { return m_oPage; }
		}

		public int PageIndex
		{
			get { return m_iPageIndex; }
		}
	}

	/// <summary>Arguments of Selecting and Deselecting.</summary>
	public class TabPageCancelEventArgs : TabPageEventArgs
	{
		internal TabPageCancelEventArgs(XtraTabPage oPage, int iPageIndex) : base(oPage, iPageIndex)
		{
		}
	}

	public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

	public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

	/// <summary>A page of an XtraTabControl: a Panel whose Text is the header caption.</summary>
	public class XtraTabPage : Panel
	{
		private DefaultBoolean m_eShowCloseButton = DefaultBoolean.Default;

		/// <summary>False hides the header's close button on this page.</summary>
		public DefaultBoolean ShowCloseButton
		{
			get { return m_eShowCloseButton; }
			set
			{
				m_eShowCloseButton = value;
				InvalidateOwner();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			InvalidateOwner();
		}

		private void InvalidateOwner()
		{
			if (Parent != null)
				Parent.Invalidate();
		}
	}

	/// <summary>The pages of an XtraTabControl, in header order.</summary>
	public class XtraTabPageCollection
	{
		private readonly XtraTabControl m_oOwner;
		internal readonly List<XtraTabPage> m_oPages = new List<XtraTabPage>();

		internal XtraTabPageCollection(XtraTabControl oOwner)
		{
			m_oOwner = oOwner;
		}

		public int Count
		{
			get { return m_oPages.Count; }
		}

		public XtraTabPage this[int iIndex]
		{
			get { return m_oPages[iIndex]; }
		}

		public int IndexOf(XtraTabPage oPage)
		{
			return m_oPages.IndexOf(oPage);
		}

		/// <summary>Adds a new page with the given caption.</summary>
		public XtraTabPage Add(string strText)
		{
			XtraTabPage oPage = new XtraTabPage();
			oPage.Text = strText;
			Add(oPage);
			return oPage;
		}

		public void Add(XtraTabPage oPage)
		{
			m_oPages.Add(oPage);
			m_oOwner.OnPageAdded(oPage);
		}

		public void AddRange(XtraTabPage[] oPages)
		{
			foreach (XtraTabPage oPage in oPages)
				Add(oPage);
		}

		public void RemoveAt(int iIndex)
		{
			m_oOwner.RemovePage(iIndex);
		}

		/// <summary>Removes every page; no selection events are raised.</summary>
		public void Clear()
		{
			m_oOwner.ClearPages();
		}
	}

	/// <summary>
	/// Tab control. Only the selected page is visible. A click on a header selects its page; a
	/// click on a header's close button selects that page and raises CloseButtonClick (the
	/// handler removes the page). DoubleClick arrives with MouseEventArgs.
	/// </summary>
	public class XtraTabControl : Control, ISupportInitialize
	{
		private const int CloseSize = 11;

		private readonly XtraTabPageCollection m_oTabPages;
		private int m_iSelected = -1;
		private TabButtons m_eHeaderButtons = TabButtons.Default;
		private TabHeaderLocation m_eHeaderLocation = TabHeaderLocation.Top;
		// page whose close button took the last mouse press, or -1
		private int m_iCloseDown = -1;
		// set when a click closed a page, so the double-click it may start adds nothing
		private bool m_bClosedByClick;

		public XtraTabControl()
		{
			m_oTabPages = new XtraTabPageCollection(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.Selectable, false);
		}

		#region Properties and events

		public XtraTabPageCollection TabPages
		{
			get { return m_oTabPages; }
		}

		public int SelectedTabPageIndex
		{
			get { return m_iSelected; }
		}

		/// <summary>Setting a page of TabPages selects it; other values are ignored.</summary>
		public XtraTabPage SelectedTabPage
		{
			get { return m_iSelected >= 0 ? m_oTabPages[m_iSelected] : null; }
			set
			{
				int iIndex = m_oTabPages.IndexOf(value);
				if (iIndex >= 0)
					SelectPage(iIndex);
			}
		}

		public TabButtons HeaderButtons
		{
			get { return m_eHeaderButtons; }
			set
			{
				m_eHeaderButtons = value;
				Invalidate();
			}
		}

		public TabHeaderLocation HeaderLocation
		{
			get { return m_eHeaderLocation; }
			set
			{
				m_eHeaderLocation = value;
				PerformLayout();
				Invalidate();
			}
		}

		/// <summary>Paint style name. Kept as set.</summary>
		public string PaintStyleName { get; set; }

		public event EventHandler CloseButtonClick;
		public event TabPageCancelEventHandler Deselecting;
		public event TabPageEventHandler Deselected;
		public event TabPageCancelEventHandler Selecting;

		/// <summary>Page whose header lies under the point (client coordinates), or a null Page.</summary>
		public XtraTabHitInfo CalcHitInfo(Point oPoint)
		{
			int iIndex = HeaderAt(oPoint);
			return new XtraTabHitInfo(iIndex >= 0 ? m_oTabPages[iIndex] : null);
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		#endregion

		#region Pages and selection

		private void SelectPage(int iIndex)
		{
			if (iIndex == m_iSelected)
				return;
			XtraTabPage oOld = SelectedTabPage;
			if (oOld != null)
			{
				if (Deselecting != null)
					Deselecting(this, new TabPageCancelEventArgs(oOld, m_iSelected));
				if (Deselected != null)
					Deselected(this, new TabPageEventArgs(oOld, m_iSelected));
				oOld.Visible = false;
			}
			m_iSelected = iIndex;
			XtraTabPage oNew = SelectedTabPage;
			if (oNew != null)
			{
				if (Selecting != null)
					Selecting(this, new TabPageCancelEventArgs(oNew, iIndex));
				oNew.Visible = true;
			}
			Invalidate();
		}

		internal void OnPageAdded(XtraTabPage oPage)
		{
			oPage.Visible = false;
			oPage.Bounds = PageRectangle;
			Controls.Add(oPage);
			if (m_iSelected < 0)
				SelectPage(m_oTabPages.Count - 1);
			Invalidate();
		}

		// Removing the selected page deselects it and selects the page before it (or the new
		// first page).
		internal void RemovePage(int iIndex)
		{
			XtraTabPage oPage = m_oTabPages[iIndex];
			if (iIndex == m_iSelected)
			{
				if (Deselecting != null)
					Deselecting(this, new TabPageCancelEventArgs(oPage, iIndex));
				if (Deselected != null)
					Deselected(this, new TabPageEventArgs(oPage, iIndex));
				m_iSelected = -1;
			}
			else if (iIndex < m_iSelected)
			{
				m_iSelected--;
			}
			m_oTabPages.m_oPages.RemoveAt(iIndex);
			Controls.Remove(oPage);
			if (m_iSelected < 0 && m_oTabPages.Count > 0)
				SelectPage(Math.Max(0, iIndex - 1));
			Invalidate();
		}

		internal void ClearPages()
		{
			m_iSelected = -1;
			foreach (XtraTabPage oPage in m_oTabPages.m_oPages)
				Controls.Remove(oPage);
			m_oTabPages.m_oPages.Clear();
			Invalidate();
		}

		#endregion

		#region Layout

		private int HeaderHeight
		{
			get { return Font.Height + 8; }
		}

		private Rectangle HeaderRectangle
		{
			get
			{
				if (m_eHeaderLocation == TabHeaderLocation.Bottom)
					return new Rectangle(0, Height - HeaderHeight, Width, HeaderHeight);
				return new Rectangle(0, 0, Width, HeaderHeight);
			}
		}

		// Area of the pages, inside a one-pixel frame.
		private Rectangle PageRectangle
		{
			get
			{
				int iTop = m_eHeaderLocation == TabHeaderLocation.Bottom ? 1 : HeaderHeight;
				return new Rectangle(1, iTop, Math.Max(0, Width - 2), Math.Max(0, Height - HeaderHeight - 1));
			}
		}

		private bool ShowsCloseButton(XtraTabPage oPage)
		{
			return (m_eHeaderButtons & TabButtons.Close) != 0 && oPage.ShowCloseButton != DefaultBoolean.False;
		}

		private Rectangle[] HeaderRectangles()
		{
			Rectangle oHeader = HeaderRectangle;
			Rectangle[] oRects = new Rectangle[m_oTabPages.Count];
			int iX = 2;
			for (int i = 0; i < oRects.Length; i++)
			{
				XtraTabPage oPage = m_oTabPages[i];
				int iWidth = TextRenderer.MeasureText(oPage.Text, Font).Width + 12;
				if (ShowsCloseButton(oPage))
					iWidth += CloseSize + 6;
				int iY = m_eHeaderLocation == TabHeaderLocation.Bottom ? oHeader.Y : oHeader.Y + 2;
				oRects[i] = new Rectangle(iX, iY, iWidth, oHeader.Height - 2);
				iX += iWidth;
			}
			return oRects;
		}

		private static Rectangle CloseRectangle(Rectangle oHeader)
		{
			return new Rectangle(oHeader.Right - CloseSize - 5, oHeader.Y + (oHeader.Height - CloseSize) / 2, CloseSize, CloseSize);
		}

		private int HeaderAt(Point oPoint)
		{
			Rectangle[] oRects = HeaderRectangles();
			for (int i = 0; i < oRects.Length; i++)
			{
				if (oRects[i].Contains(oPoint))
					return i;
			}
			return -1;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			Rectangle oBounds = PageRectangle;
			foreach (XtraTabPage oPage in m_oTabPages.m_oPages)
				oPage.Bounds = oBounds;
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			PerformLayout();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle oPageRect = PageRectangle;
			g.DrawRectangle(SystemPens.ControlDark, oPageRect.X - 1, oPageRect.Y - 1, oPageRect.Width + 1, oPageRect.Height + 1);

			Rectangle[] oRects = HeaderRectangles();
			for (int i = 0; i < oRects.Length; i++)
			{
				XtraTabPage oPage = m_oTabPages[i];
				Rectangle oRect = oRects[i];
				bool bSelected = i == m_iSelected;
				g.FillRectangle(bSelected ? SystemBrushes.Window : SystemBrushes.Control, oRect);
				g.DrawRectangle(SystemPens.ControlDark, oRect.X, oRect.Y, oRect.Width - 1, oRect.Height - 1);
				if (bSelected)
				{
					// open the selected header towards its page
					int iY = m_eHeaderLocation == TabHeaderLocation.Bottom ? oRect.Top : oRect.Bottom - 1;
					g.DrawLine(SystemPens.Window, oRect.X + 1, iY, oRect.Right - 2, iY);
				}

				Rectangle oText = new Rectangle(oRect.X + 6, oRect.Y, oRect.Width - 12, oRect.Height);
				if (ShowsCloseButton(oPage))
				{
					oText.Width -= CloseSize + 6;
					Rectangle oClose = CloseRectangle(oRect);
					using (Pen oPen = new Pen(ForeColor, 1.5f))
					{
						g.DrawLine(oPen, oClose.Left + 2, oClose.Top + 2, oClose.Right - 2, oClose.Bottom - 2);
						g.DrawLine(oPen, oClose.Right - 2, oClose.Top + 2, oClose.Left + 2, oClose.Bottom - 2);
					}
				}
				TextRenderer.DrawText(g, oPage.Text, Font, oText, ForeColor,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			}
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_iCloseDown = -1;
			if (e.Clicks == 1)
				m_bClosedByClick = false;
			if (e.Button != MouseButtons.Left)
				return;
			int iIndex = HeaderAt(e.Location);
			if (iIndex < 0)
				return;
			if (ShowsCloseButton(m_oTabPages[iIndex]) && CloseRectangle(HeaderRectangles()[iIndex]).Contains(e.Location))
				m_iCloseDown = iIndex;
			else
				SelectPage(iIndex);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			int iIndex = m_iCloseDown;
			m_iCloseDown = -1;
			if (iIndex < 0 || iIndex >= m_oTabPages.Count)
				return;
			if (CloseRectangle(HeaderRectangles()[iIndex]).Contains(e.Location))
			{
				SelectPage(iIndex);
				m_bClosedByClick = true;
				if (CloseButtonClick != null)
					CloseButtonClick(this, EventArgs.Empty);
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (m_bClosedByClick)
				return;
			if (!(e is MouseEventArgs))
			{
				Point oPoint = PointToClient(Control.MousePosition);
				e = new MouseEventArgs(MouseButtons.Left, 2, oPoint.X, oPoint.Y, 0);
			}
			base.OnDoubleClick(e);
		}

		#endregion
	}
}
