namespace BuildingModeller
{
	[RemObjects.Hydra.Plugin]
	[RemObjects.Hydra.VisualPlugin]
	partial class BuildingModeller : RemObjects.Hydra.VisualPlugin, IBuildingModeller
	{
		#region Fields

		private const int m_iMaxTemplateImageSize = 100;

		

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Nevron.Diagram.WinForm.NLibraryBrowser libraryBrowser;
		private Nevron.Diagram.WinForm.NDrawingView view;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageObjectLibrary;
		private System.Windows.Forms.TabPage tabPageView;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.ContextMenuStrip contextMenuGeneral;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddZoneItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUHeatItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUColdItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUDHWItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUACItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddTCItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddSubviewItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuElement;
		private System.Windows.Forms.ContextMenuStrip contextMenuConnection;
		private System.Windows.Forms.ContextMenuStrip contextMenuMultiSelection;
		private System.Windows.Forms.ContextMenuStrip contextMenuTree;
		private System.Windows.Forms.ContextMenuStrip contextMenuLibrary;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCHeatItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCColdItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCDHWItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCHeatAirItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCColdAirItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddTCHeatingCoilItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddTCCoolingItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddTCCoolingMachineItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuMultiSelectionDeleteAllItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuMultiSelectionAddToTemplatesItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuLibraryDeleteTemplateItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuLibraryAddFromTemplateItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuConnectionDeleteConnectionItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuConnectionRoutingItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuConnectionCoveragesItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuConnectionAddSubConnectionItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuTreeNewSubviewItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuTreeDeleteSubviewItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementDeleteItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementChangeStaticConditioningItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementDetailViewItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementShowEditMaskItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementACConditioningItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementDHWItem;
		private System.Windows.Forms.ToolStripComboBox contextMenuElementStaticConditioningComboBox;
		private System.Windows.Forms.ToolStripComboBox contextMenuElementACConditioningComboBox;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementChangeNameItem;
		private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
		private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
		private DevExpress.XtraEditors.LabelControl filterEmissionLabel;
		private DevExpress.XtraEditors.LabelControl filterSolarLabel;
		private DevExpress.XtraEditors.LabelControl filterDHWLabel;
		private DevExpress.XtraEditors.ComboBoxEdit filterEmissionComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit filterSolarComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit filterDHWComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit filterHeatComboBox;
		private DevExpress.XtraEditors.LabelControl filterHeatLabel;
		private DevExpress.XtraEditors.LabelControl filterGUColdLabel;
		private DevExpress.XtraEditors.LabelControl filterVentilationLabel;
		private DevExpress.XtraEditors.ComboBoxEdit filterVentilationComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit filterGUColdComboBox;
		private DevExpress.XtraEditors.ComboBoxEdit filterDCColdComboBox;
		private DevExpress.XtraEditors.LabelControl filterDCColdLabel;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGURVItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCRVItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddTCRVItem;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private System.Windows.Forms.TreeView navigationTree;
		private System.Windows.Forms.ToolStripMenuItem contextMenuElementDHWGotoItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuDetailView;
		private System.Windows.Forms.ToolStripMenuItem contextMenuLeaveDetailViewItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddDCResidentialCoolingItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUPVItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuAddGUWindItem;

		private bool m_bInit = false;
		private global::BuildingModeller.Forms.BMTooltip m_oLibTooltip = null;
		private Nevron.Dom.NNodeList m_oUnsyncedElements = null; // required for Variant Tree View synchronization
		private System.Collections.ArrayList m_oVariantList = null;
		private BMVariant m_oVariant = null;
		private Nevron.Diagram.NDrawingDocument m_oDetailView = null;

		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpZones;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpDist;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpGen;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpTech;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpHeatGen;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpHeatStore;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpColdGen;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpColdPrime;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpColdRecool;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpDHWGen;
		Nevron.Diagram.WinForm.NLibraryGroup m_oLibGrpDHWStore;
		System.Collections.ArrayList m_oListLibGrpTemplates;

		private bool m_bNewSubview = false; // indicates last subview selection in navigation tree
		private Nevron.Diagram.Extensions.NPersistencyManager m_oPersistencyManager;
		private IBuildingModellerHost m_oBMHost;
		private Nevron.Diagram.NShape m_oContextMenuShape;
		private BMMaster m_oLibraryContextMenuMaster;

		private Nevron.GraphicsCore.NPointF m_oPoint;
		private bool m_bUsePoint = false;
		private System.Windows.Forms.TreeNode m_oCurrentNode;
		private bool m_bHistoryRecordLayerChange = true;
		private System.Xml.XmlDocument m_oLoadedXmlDoc;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion Methods
	}
}
