// Stand-in for DevExpress WinForms (DevExpress.XtraTab.ViewInfo). It holds only what
// BuildingModeller uses: the result of XtraTabControl.CalcHitInfo.

namespace DevExpress.XtraTab.ViewInfo
{
	/// <summary>What lies under a point of a tab control. Page is null off the page headers.</summary>
	public class XtraTabHitInfo
	{
		private readonly XtraTabPage m_oPage;

		internal XtraTabHitInfo(XtraTabPage oPage)
		{
			m_oPage = oPage;
		}

		public XtraTabPage Page
		{
			get { return m_oPage; }
		}
	}
}
