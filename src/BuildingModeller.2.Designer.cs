using System.ComponentModel;
using System.Windows.Forms;
using Nevron.Diagram.WinForm;

namespace BuildingModeller
{
    partial class BuildingModeller
    {
        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(BuildingModeller));
            this.libraryBrowser = new Nevron.Diagram.WinForm.NLibraryBrowser();
            this.view = new Nevron.Diagram.WinForm.NDrawingView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageView = new System.Windows.Forms.TabPage();
            this.navigationTree = new System.Windows.Forms.TreeView();
            this.tabPageObjectLibrary = new System.Windows.Forms.TabPage();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.filterDCColdLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterGUColdLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterVentilationLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterVentilationComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterGUColdComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterDCColdComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterEmissionLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterSolarLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterDHWLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterEmissionComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterSolarComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterDHWComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterHeatComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.filterHeatLabel = new DevExpress.XtraEditors.LabelControl();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.contextMenuGeneral = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuAddZoneItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUHeatItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUColdItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUDHWItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUACItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGURVItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCHeatItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCColdItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCResidentialCoolingItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCDHWItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCHeatAirItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCColdAirItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddDCRVItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddTCItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddTCHeatingCoilItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddTCCoolingItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddTCCoolingMachineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddTCRVItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuAddSubviewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElement = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuElementChangeNameItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementChangeStaticConditioningItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementStaticConditioningComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.contextMenuElementACConditioningItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementACConditioningComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.contextMenuElementDHWItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementDHWGotoItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementDetailViewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuElementShowEditMaskItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuConnection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuConnectionDeleteConnectionItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuConnectionRoutingItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuConnectionCoveragesItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuConnectionAddSubConnectionItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMultiSelection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuMultiSelectionDeleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuMultiSelectionAddToTemplatesItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuTreeNewSubviewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuTreeDeleteSubviewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuLibraryDeleteTemplateItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuLibraryAddFromTemplateItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuDetailView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuLeaveDetailViewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUPVItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddGUWindItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.libraryBrowser)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageView.SuspendLayout();
            this.tabPageObjectLibrary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterVentilationComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterGUColdComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDCColdComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterEmissionComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterSolarComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDHWComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterHeatComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.contextMenuGeneral.SuspendLayout();
            this.contextMenuElement.SuspendLayout();
            this.contextMenuConnection.SuspendLayout();
            this.contextMenuMultiSelection.SuspendLayout();
            this.contextMenuTree.SuspendLayout();
            this.contextMenuLibrary.SuspendLayout();
            this.contextMenuDetailView.SuspendLayout();
            this.SuspendLayout();
            // 
            // libraryBrowser
            // 
            this.libraryBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.libraryBrowser.ButtonsPreferredHeight = 128;
            this.libraryBrowser.CaptionItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.MnemonicSupport;
            this.libraryBrowser.ContextMenuGroup = null;
            this.libraryBrowser.DisplayOptionsCommand = false;
            this.libraryBrowser.IsCollapsible = false;
            this.libraryBrowser.Location = new System.Drawing.Point(3, 26);
            this.libraryBrowser.Name = "libraryBrowser";
            this.libraryBrowser.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Default;
            this.libraryBrowser.SelectedIndex = -1;
            this.libraryBrowser.Size = new System.Drawing.Size(146, 350);
            this.libraryBrowser.TabIndex = 0;
            this.libraryBrowser.Text = "nLibraryBrowser1";
            this.libraryBrowser.ViewStyle = Nevron.Diagram.WinForm.LibraryViewStyle.ListView;
            this.libraryBrowser.SelectedBandChanged += new System.EventHandler(this.libraryBrowser_SelectedBandChanged);
            // 
            // view
            // 
            this.view.AllowDrop = true;
            this.view.DesignTimeState = ((Nevron.Diagram.NBinaryState)(resources.GetObject("view.DesignTimeState")));
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view.Document = null;
            this.view.Location = new System.Drawing.Point(0, 0);
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(409, 380);
            this.view.TabIndex = 1;
            this.view.Text = "nDrawingView1";
            this.view.SizeChanged += new System.EventHandler(this.view_SizeChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabPageView);
            this.tabControl1.Controls.Add(this.tabPageObjectLibrary);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(160, 405);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPageView
            // 
            this.tabPageView.Controls.Add(this.navigationTree);
            this.tabPageView.Location = new System.Drawing.Point(4, 4);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageView.Size = new System.Drawing.Size(152, 379);
            this.tabPageView.TabIndex = 1;
            this.tabPageView.Text = "View";
            this.tabPageView.UseVisualStyleBackColor = true;
            // 
            // navigationTree
            // 
            this.navigationTree.CheckBoxes = true;
            this.navigationTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationTree.HideSelection = false;
            this.navigationTree.LabelEdit = true;
            this.navigationTree.Location = new System.Drawing.Point(3, 3);
            this.navigationTree.Name = "navigationTree";
            this.navigationTree.Size = new System.Drawing.Size(146, 373);
            this.navigationTree.TabIndex = 1;
            this.navigationTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navigationTree_BeforeLabelEdit);
            this.navigationTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.navigationTree_AfterLabelEdit);
            this.navigationTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.navigationTree_AfterCheck);
            this.navigationTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.navigationTree_AfterSelect);
            this.navigationTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.navigationTree_MouseDown);
            // 
            // tabPageObjectLibrary
            // 
            this.tabPageObjectLibrary.Controls.Add(this.popupContainerControl1);
            this.tabPageObjectLibrary.Controls.Add(this.popupContainerEdit1);
            this.tabPageObjectLibrary.Controls.Add(this.libraryBrowser);
            this.tabPageObjectLibrary.Location = new System.Drawing.Point(4, 4);
            this.tabPageObjectLibrary.Name = "tabPageObjectLibrary";
            this.tabPageObjectLibrary.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageObjectLibrary.Size = new System.Drawing.Size(152, 379);
            this.tabPageObjectLibrary.TabIndex = 0;
            this.tabPageObjectLibrary.Text = "Object Library";
            this.tabPageObjectLibrary.UseVisualStyleBackColor = true;
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.popupContainerControl1.Controls.Add(this.filterDCColdLabel);
            this.popupContainerControl1.Controls.Add(this.filterGUColdLabel);
            this.popupContainerControl1.Controls.Add(this.filterVentilationLabel);
            this.popupContainerControl1.Controls.Add(this.filterVentilationComboBox);
            this.popupContainerControl1.Controls.Add(this.filterGUColdComboBox);
            this.popupContainerControl1.Controls.Add(this.filterDCColdComboBox);
            this.popupContainerControl1.Controls.Add(this.filterEmissionLabel);
            this.popupContainerControl1.Controls.Add(this.filterSolarLabel);
            this.popupContainerControl1.Controls.Add(this.filterDHWLabel);
            this.popupContainerControl1.Controls.Add(this.filterEmissionComboBox);
            this.popupContainerControl1.Controls.Add(this.filterSolarComboBox);
            this.popupContainerControl1.Controls.Add(this.filterDHWComboBox);
            this.popupContainerControl1.Controls.Add(this.filterHeatComboBox);
            this.popupContainerControl1.Controls.Add(this.filterHeatLabel);
            this.popupContainerControl1.Location = new System.Drawing.Point(3, 26);
            this.popupContainerControl1.MaximumSize = new System.Drawing.Size(200, 350);
            this.popupContainerControl1.MinimumSize = new System.Drawing.Size(200, 350);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(200, 350);
            this.popupContainerControl1.TabIndex = 2;
            // 
            // filterDCColdLabel
            // 
            this.filterDCColdLabel.Location = new System.Drawing.Point(4, 279);
            this.filterDCColdLabel.Name = "filterDCColdLabel";
            this.filterDCColdLabel.Size = new System.Drawing.Size(77, 13);
            this.filterDCColdLabel.TabIndex = 16;
            this.filterDCColdLabel.Text = "Cold distribution";
            // 
            // filterGUColdLabel
            // 
            this.filterGUColdLabel.Location = new System.Drawing.Point(4, 233);
            this.filterGUColdLabel.Name = "filterGUColdLabel";
            this.filterGUColdLabel.Size = new System.Drawing.Size(72, 13);
            this.filterGUColdLabel.TabIndex = 15;
            this.filterGUColdLabel.Text = "Cold generator";
            // 
            // filterVentilationLabel
            // 
            this.filterVentilationLabel.Location = new System.Drawing.Point(5, 187);
            this.filterVentilationLabel.Name = "filterVentilationLabel";
            this.filterVentilationLabel.Size = new System.Drawing.Size(87, 13);
            this.filterVentilationLabel.TabIndex = 14;
            this.filterVentilationLabel.Text = "Ventilation system";
            // 
            // filterVentilationComboBox
            // 
            this.filterVentilationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterVentilationComboBox.Location = new System.Drawing.Point(4, 206);
            this.filterVentilationComboBox.Name = "filterVentilationComboBox";
            this.filterVentilationComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterVentilationComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterVentilationComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterVentilationComboBox.TabIndex = 13;
            this.filterVentilationComboBox.SelectedIndexChanged += new System.EventHandler(this.filterVentilationComboBox_SelectedIndexChanged);
            // 
            // filterGUColdComboBox
            // 
            this.filterGUColdComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterGUColdComboBox.Location = new System.Drawing.Point(4, 252);
            this.filterGUColdComboBox.Name = "filterGUColdComboBox";
            this.filterGUColdComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterGUColdComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterGUColdComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterGUColdComboBox.TabIndex = 12;
            this.filterGUColdComboBox.SelectedIndexChanged += new System.EventHandler(this.filterGUColdComboBox_SelectedIndexChanged);
            // 
            // filterDCColdComboBox
            // 
            this.filterDCColdComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterDCColdComboBox.Location = new System.Drawing.Point(4, 298);
            this.filterDCColdComboBox.Name = "filterDCColdComboBox";
            this.filterDCColdComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterDCColdComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterDCColdComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterDCColdComboBox.TabIndex = 11;
            this.filterDCColdComboBox.SelectedIndexChanged += new System.EventHandler(this.filterDCColdComboBox_SelectedIndexChanged);
            // 
            // filterEmissionLabel
            // 
            this.filterEmissionLabel.Location = new System.Drawing.Point(4, 141);
            this.filterEmissionLabel.Name = "filterEmissionLabel";
            this.filterEmissionLabel.Size = new System.Drawing.Size(66, 13);
            this.filterEmissionLabel.TabIndex = 7;
            this.filterEmissionLabel.Text = "Heat emission";
            // 
            // filterSolarLabel
            // 
            this.filterSolarLabel.Location = new System.Drawing.Point(4, 96);
            this.filterSolarLabel.Name = "filterSolarLabel";
            this.filterSolarLabel.Size = new System.Drawing.Size(61, 13);
            this.filterSolarLabel.TabIndex = 6;
            this.filterSolarLabel.Text = "Solar system";
            // 
            // filterDHWLabel
            // 
            this.filterDHWLabel.Location = new System.Drawing.Point(4, 51);
            this.filterDHWLabel.Name = "filterDHWLabel";
            this.filterDHWLabel.Size = new System.Drawing.Size(76, 13);
            this.filterDHWLabel.TabIndex = 5;
            this.filterDHWLabel.Text = "Generator DHW";
            // 
            // filterEmissionComboBox
            // 
            this.filterEmissionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterEmissionComboBox.Location = new System.Drawing.Point(4, 160);
            this.filterEmissionComboBox.Name = "filterEmissionComboBox";
            this.filterEmissionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterEmissionComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterEmissionComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterEmissionComboBox.TabIndex = 4;
            this.filterEmissionComboBox.SelectedIndexChanged += new System.EventHandler(this.filterEmissionComboBox_SelectedIndexChanged);
            // 
            // filterSolarComboBox
            // 
            this.filterSolarComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterSolarComboBox.Location = new System.Drawing.Point(4, 115);
            this.filterSolarComboBox.Name = "filterSolarComboBox";
            this.filterSolarComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterSolarComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterSolarComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterSolarComboBox.TabIndex = 3;
            this.filterSolarComboBox.SelectedIndexChanged += new System.EventHandler(this.filterSolarComboBox_SelectedIndexChanged);
            // 
            // filterDHWComboBox
            // 
            this.filterDHWComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterDHWComboBox.Location = new System.Drawing.Point(4, 70);
            this.filterDHWComboBox.Name = "filterDHWComboBox";
            this.filterDHWComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterDHWComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterDHWComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterDHWComboBox.TabIndex = 2;
            this.filterDHWComboBox.SelectedIndexChanged += new System.EventHandler(this.filterDHWComboBox_SelectedIndexChanged);
            // 
            // filterHeatComboBox
            // 
            this.filterHeatComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterHeatComboBox.Location = new System.Drawing.Point(4, 24);
            this.filterHeatComboBox.Name = "filterHeatComboBox";
            this.filterHeatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.filterHeatComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.filterHeatComboBox.Size = new System.Drawing.Size(193, 20);
            this.filterHeatComboBox.TabIndex = 1;
            this.filterHeatComboBox.SelectedIndexChanged += new System.EventHandler(this.filterHeatComboBox_SelectedIndexChanged);
            // 
            // filterHeatLabel
            // 
            this.filterHeatLabel.Location = new System.Drawing.Point(4, 4);
            this.filterHeatLabel.Name = "filterHeatLabel";
            this.filterHeatLabel.Size = new System.Drawing.Size(75, 13);
            this.filterHeatLabel.TabIndex = 0;
            this.filterHeatLabel.Text = "Generator Heat";
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.popupContainerEdit1.EditValue = "Click here to change the filter...";
            this.popupContainerEdit1.Location = new System.Drawing.Point(3, 3);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Properties.CloseOnLostFocus = false;
            this.popupContainerEdit1.Properties.CloseOnOuterMouseClick = false;
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.popupContainerEdit1.Properties.PopupSizeable = false;
            this.popupContainerEdit1.Size = new System.Drawing.Size(146, 20);
            this.popupContainerEdit1.TabIndex = 1;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.xtraTabControl1);
            this.splitContainer.Panel1MinSize = 200;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer.Panel2MinSize = 120;
            this.splitContainer.Size = new System.Drawing.Size(577, 405);
            this.splitContainer.SplitterDistance = 413;
            this.splitContainer.TabIndex = 3;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.HeaderButtons = ((DevExpress.XtraTab.TabButtons)((DevExpress.XtraTab.TabButtons.Close | DevExpress.XtraTab.TabButtons.Default)));
            this.xtraTabControl1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.PaintStyleName = "WindowsXP";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(413, 405);
            this.xtraTabControl1.TabIndex = 4;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            this.xtraTabControl1.CloseButtonClick += new System.EventHandler(this.xtraTabControl1_CloseButtonClick);
            this.xtraTabControl1.Deselecting += new DevExpress.XtraTab.TabPageCancelEventHandler(this.xtraTabControl1_Deselecting);
            this.xtraTabControl1.Deselected += new DevExpress.XtraTab.TabPageEventHandler(this.xtraTabControl1_Deselected);
            this.xtraTabControl1.Selecting += new DevExpress.XtraTab.TabPageCancelEventHandler(this.xtraTabControl1_Selecting);
            this.xtraTabControl1.DoubleClick += new System.EventHandler(this.xtraTabControl1_DoubleClick);
            this.xtraTabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtraTabControl1_MouseDown);
            this.xtraTabControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtraTabControl1_MouseUp);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.view);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            this.xtraTabPage1.Size = new System.Drawing.Size(409, 380);
            this.xtraTabPage1.Text = "Gesamtansicht";
            // 
            // contextMenuGeneral
            // 
            this.contextMenuGeneral.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuAddZoneItem,
            this.contextMenuAddGUItem,
            this.contextMenuAddDCItem,
            this.contextMenuAddTCItem,
            this.toolStripSeparator1,
            this.contextMenuAddSubviewItem});
            this.contextMenuGeneral.Name = "contextMenuStrip1";
            this.contextMenuGeneral.Size = new System.Drawing.Size(191, 120);
            // 
            // contextMenuAddZoneItem
            // 
            this.contextMenuAddZoneItem.Name = "contextMenuAddZoneItem";
            this.contextMenuAddZoneItem.Size = new System.Drawing.Size(190, 22);
            this.contextMenuAddZoneItem.Text = "Neue Zone";
            this.contextMenuAddZoneItem.Click += new System.EventHandler(this.contextMenuAddZoneItem_Click);
            // 
            // contextMenuAddGUItem
            // 
            this.contextMenuAddGUItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuAddGUHeatItem,
            this.contextMenuAddGUColdItem,
            this.contextMenuAddGUDHWItem,
            this.contextMenuAddGUACItem,
            this.contextMenuAddGURVItem,
            this.contextMenuAddGUPVItem,
            this.contextMenuAddGUWindItem});
            this.contextMenuAddGUItem.Name = "contextMenuAddGUItem";
            this.contextMenuAddGUItem.Size = new System.Drawing.Size(190, 22);
            this.contextMenuAddGUItem.Text = "Neue Erzeugungseinheit";
            // 
            // contextMenuAddGUHeatItem
            // 
            this.contextMenuAddGUHeatItem.Name = "contextMenuAddGUHeatItem";
            this.contextMenuAddGUHeatItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGUHeatItem.Text = "Wärme";
            this.contextMenuAddGUHeatItem.Click += new System.EventHandler(this.contextMenuAddGUHeatItem_Click);
            // 
            // contextMenuAddGUColdItem
            // 
            this.contextMenuAddGUColdItem.Name = "contextMenuAddGUColdItem";
            this.contextMenuAddGUColdItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGUColdItem.Text = "Kälte";
            this.contextMenuAddGUColdItem.Click += new System.EventHandler(this.contextMenuAddGUColdItem_Click);
            // 
            // contextMenuAddGUDHWItem
            // 
            this.contextMenuAddGUDHWItem.Name = "contextMenuAddGUDHWItem";
            this.contextMenuAddGUDHWItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGUDHWItem.Text = "Trinkwarmwasser";
            this.contextMenuAddGUDHWItem.Click += new System.EventHandler(this.contextMenuAddGUDHWItem_Click);
            // 
            // contextMenuAddGUACItem
            // 
            this.contextMenuAddGUACItem.Name = "contextMenuAddGUACItem";
            this.contextMenuAddGUACItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGUACItem.Text = "RLT";
            this.contextMenuAddGUACItem.Click += new System.EventHandler(this.contextMenuAddGUACItem_Click);
            // 
            // contextMenuAddGURVItem
            // 
            this.contextMenuAddGURVItem.Name = "contextMenuAddGURVItem";
            this.contextMenuAddGURVItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGURVItem.Text = "Wohnungslüftung";
            this.contextMenuAddGURVItem.Click += new System.EventHandler(this.contextMenuAddGURVItem_Click);
            // 
            // contextMenuAddDCItem
            // 
            this.contextMenuAddDCItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuAddDCHeatItem,
            this.contextMenuAddDCColdItem,
            this.contextMenuAddDCResidentialCoolingItem,
            this.contextMenuAddDCDHWItem,
            this.contextMenuAddDCHeatAirItem,
            this.contextMenuAddDCColdAirItem,
            this.contextMenuAddDCRVItem});
            this.contextMenuAddDCItem.Name = "contextMenuAddDCItem";
            this.contextMenuAddDCItem.Size = new System.Drawing.Size(190, 22);
            this.contextMenuAddDCItem.Text = "Neuer Verteilkreis";
            // 
            // contextMenuAddDCHeatItem
            // 
            this.contextMenuAddDCHeatItem.Name = "contextMenuAddDCHeatItem";
            this.contextMenuAddDCHeatItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCHeatItem.Text = "Wärme";
            this.contextMenuAddDCHeatItem.Click += new System.EventHandler(this.contextMenuAddDCHeatItem_Click);
            // 
            // contextMenuAddDCColdItem
            // 
            this.contextMenuAddDCColdItem.Name = "contextMenuAddDCColdItem";
            this.contextMenuAddDCColdItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCColdItem.Text = "Kälte";
            this.contextMenuAddDCColdItem.Click += new System.EventHandler(this.contextMenuAddDCColdItem_Click);
            // 
            // contextMenuAddDCResidentialCoolingItem
            // 
            this.contextMenuAddDCResidentialCoolingItem.Name = "contextMenuAddDCResidentialCoolingItem";
            this.contextMenuAddDCResidentialCoolingItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCResidentialCoolingItem.Text = "Wohnungskühlung";
            this.contextMenuAddDCResidentialCoolingItem.Click += new System.EventHandler(this.contextMenuAddDCResidentialCoolingItem_Click);
            // 
            // contextMenuAddDCDHWItem
            // 
            this.contextMenuAddDCDHWItem.Name = "contextMenuAddDCDHWItem";
            this.contextMenuAddDCDHWItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCDHWItem.Text = "Trinkwarmwasser";
            this.contextMenuAddDCDHWItem.Click += new System.EventHandler(this.contextMenuAddDCDHWItem_Click);
            // 
            // contextMenuAddDCHeatAirItem
            // 
            this.contextMenuAddDCHeatAirItem.Name = "contextMenuAddDCHeatAirItem";
            this.contextMenuAddDCHeatAirItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCHeatAirItem.Text = "Warmluft";
            this.contextMenuAddDCHeatAirItem.Click += new System.EventHandler(this.contextMenuAddDCHeatAirItem_Click);
            // 
            // contextMenuAddDCColdAirItem
            // 
            this.contextMenuAddDCColdAirItem.Name = "contextMenuAddDCColdAirItem";
            this.contextMenuAddDCColdAirItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCColdAirItem.Text = "Kaltluft";
            this.contextMenuAddDCColdAirItem.Click += new System.EventHandler(this.contextMenuAddDCColdAirItem_Click);
            // 
            // contextMenuAddDCRVItem
            // 
            this.contextMenuAddDCRVItem.Name = "contextMenuAddDCRVItem";
            this.contextMenuAddDCRVItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddDCRVItem.Text = "Wohnungslüftungsanlage";
            this.contextMenuAddDCRVItem.Click += new System.EventHandler(this.contextMenuAddDCRVItem_Click);
            // 
            // contextMenuAddTCItem
            // 
            this.contextMenuAddTCItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuAddTCHeatingCoilItem,
            this.contextMenuAddTCCoolingItem,
            this.contextMenuAddTCCoolingMachineItem,
            this.contextMenuAddTCRVItem});
            this.contextMenuAddTCItem.Name = "contextMenuAddTCItem";
            this.contextMenuAddTCItem.Size = new System.Drawing.Size(190, 22);
            this.contextMenuAddTCItem.Text = "Neuer Technikkreis";
            // 
            // contextMenuAddTCHeatingCoilItem
            // 
            this.contextMenuAddTCHeatingCoilItem.Name = "contextMenuAddTCHeatingCoilItem";
            this.contextMenuAddTCHeatingCoilItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddTCHeatingCoilItem.Text = "Heizregister";
            this.contextMenuAddTCHeatingCoilItem.Click += new System.EventHandler(this.contextMenuAddTCHeatingCoilItem_Click);
            // 
            // contextMenuAddTCCoolingItem
            // 
            this.contextMenuAddTCCoolingItem.Name = "contextMenuAddTCCoolingItem";
            this.contextMenuAddTCCoolingItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddTCCoolingItem.Text = "Kühlregister";
            this.contextMenuAddTCCoolingItem.Click += new System.EventHandler(this.contextMenuAddTCCoolingItem_Click);
            // 
            // contextMenuAddTCCoolingMachineItem
            // 
            this.contextMenuAddTCCoolingMachineItem.Name = "contextMenuAddTCCoolingMachineItem";
            this.contextMenuAddTCCoolingMachineItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddTCCoolingMachineItem.Text = "Kältemaschine";
            this.contextMenuAddTCCoolingMachineItem.Click += new System.EventHandler(this.contextMenuAddTCCoolingMachineItem_Click);
            // 
            // contextMenuAddTCRVItem
            // 
            this.contextMenuAddTCRVItem.Name = "contextMenuAddTCRVItem";
            this.contextMenuAddTCRVItem.Size = new System.Drawing.Size(196, 22);
            this.contextMenuAddTCRVItem.Text = "Wohnungslüftungsanlage";
            this.contextMenuAddTCRVItem.Click += new System.EventHandler(this.contextMenuAddTCRVItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // contextMenuAddSubviewItem
            // 
            this.contextMenuAddSubviewItem.Name = "contextMenuAddSubviewItem";
            this.contextMenuAddSubviewItem.Size = new System.Drawing.Size(190, 22);
            this.contextMenuAddSubviewItem.Text = "Neue Teilansicht";
            this.contextMenuAddSubviewItem.Click += new System.EventHandler(this.contextMenuAddSubviewItem_Click);
            // 
            // contextMenuElement
            // 
            this.contextMenuElement.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuElementChangeNameItem,
            this.contextMenuElementDeleteItem,
            this.contextMenuElementChangeStaticConditioningItem,
            this.contextMenuElementACConditioningItem,
            this.contextMenuElementDHWItem,
            this.contextMenuElementDHWGotoItem,
            this.contextMenuElementDetailViewItem,
            this.contextMenuElementShowEditMaskItem});
            this.contextMenuElement.Name = "contextMenuElement";
            this.contextMenuElement.Size = new System.Drawing.Size(324, 180);
            // 
            // contextMenuElementChangeNameItem
            // 
            this.contextMenuElementChangeNameItem.Name = "contextMenuElementChangeNameItem";
            this.contextMenuElementChangeNameItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementChangeNameItem.Text = "Name ändern";
            this.contextMenuElementChangeNameItem.Click += new System.EventHandler(this.contextMenuElementChangeNameItem_Click);
            // 
            // contextMenuElementDeleteItem
            // 
            this.contextMenuElementDeleteItem.Name = "contextMenuElementDeleteItem";
            this.contextMenuElementDeleteItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementDeleteItem.Text = "Zone löschen";
            this.contextMenuElementDeleteItem.Click += new System.EventHandler(this.contextMenuElementDeleteItem_Click);
            // 
            // contextMenuElementChangeStaticConditioningItem
            // 
            this.contextMenuElementChangeStaticConditioningItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuElementStaticConditioningComboBox});
            this.contextMenuElementChangeStaticConditioningItem.Name = "contextMenuElementChangeStaticConditioningItem";
            this.contextMenuElementChangeStaticConditioningItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementChangeStaticConditioningItem.Text = "Konditionierung durch statische Systeme";
            // 
            // contextMenuElementStaticConditioningComboBox
            // 
            this.contextMenuElementStaticConditioningComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contextMenuElementStaticConditioningComboBox.DropDownWidth = 131;
            this.contextMenuElementStaticConditioningComboBox.Items.AddRange(new object[] {
            "Nicht beheizt oder gekühlt",
            "Nur beheizt",
            "Nur gekühlt",
            "Beheizt und gekühlt"});
            this.contextMenuElementStaticConditioningComboBox.Name = "contextMenuElementStaticConditioningComboBox";
            this.contextMenuElementStaticConditioningComboBox.Size = new System.Drawing.Size(131, 21);
            this.contextMenuElementStaticConditioningComboBox.SelectedIndexChanged += new System.EventHandler(this.contextMenuElementStaticConditioningComboBox_SelectedIndexChanged);
            // 
            // contextMenuElementACConditioningItem
            // 
            this.contextMenuElementACConditioningItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuElementACConditioningComboBox});
            this.contextMenuElementACConditioningItem.Name = "contextMenuElementACConditioningItem";
            this.contextMenuElementACConditioningItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementACConditioningItem.Text = "Konditionierung durch RLT-Systeme";
            // 
            // contextMenuElementACConditioningComboBox
            // 
            this.contextMenuElementACConditioningComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contextMenuElementACConditioningComboBox.Items.AddRange(new object[] {
            "Keine Luftaufbereitung",
            "Einfaches Lüftungssystem",
            "Lüftungsanlage mit Heizfunktion",
            "Lüftungsanlage mit Heiz- und Kühlfunktion"});
            this.contextMenuElementACConditioningComboBox.Name = "contextMenuElementACConditioningComboBox";
            this.contextMenuElementACConditioningComboBox.Size = new System.Drawing.Size(206, 21);
            this.contextMenuElementACConditioningComboBox.SelectedIndexChanged += new System.EventHandler(this.contextMenuElementACConditioningComboBox_SelectedIndexChanged);
            // 
            // contextMenuElementDHWItem
            // 
            this.contextMenuElementDHWItem.Checked = true;
            this.contextMenuElementDHWItem.CheckOnClick = true;
            this.contextMenuElementDHWItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.contextMenuElementDHWItem.Name = "contextMenuElementDHWItem";
            this.contextMenuElementDHWItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementDHWItem.Text = "Trinkwarmwasserbedarf vorhanden";
            this.contextMenuElementDHWItem.Visible = false;
            this.contextMenuElementDHWItem.CheckedChanged += new System.EventHandler(this.contextMenuElementDHWItem_CheckedChanged);
            // 
            // contextMenuElementDHWGotoItem
            // 
            this.contextMenuElementDHWGotoItem.Name = "contextMenuElementDHWGotoItem";
            this.contextMenuElementDHWGotoItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementDHWGotoItem.Text = "Trinkwarmwasserbedarf (Sprung zur Eingabemaske)";
            this.contextMenuElementDHWGotoItem.Click += new System.EventHandler(this.contextMenuElementDHWGotoItem_Click);
            // 
            // contextMenuElementDetailViewItem
            // 
            this.contextMenuElementDetailViewItem.Name = "contextMenuElementDetailViewItem";
            this.contextMenuElementDetailViewItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementDetailViewItem.Text = "Detailansicht";
            this.contextMenuElementDetailViewItem.Click += new System.EventHandler(this.contextMenuElementDetailViewItem_Click);
            // 
            // contextMenuElementShowEditMaskItem
            // 
            this.contextMenuElementShowEditMaskItem.Name = "contextMenuElementShowEditMaskItem";
            this.contextMenuElementShowEditMaskItem.Size = new System.Drawing.Size(323, 22);
            this.contextMenuElementShowEditMaskItem.Text = "Eingabemaske anzeigen";
            this.contextMenuElementShowEditMaskItem.Click += new System.EventHandler(this.contextMenuElementShowEditMaskItem_Click);
            // 
            // contextMenuConnection
            // 
            this.contextMenuConnection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuConnectionDeleteConnectionItem,
            this.contextMenuConnectionRoutingItem,
            this.contextMenuConnectionCoveragesItem,
            this.contextMenuConnectionAddSubConnectionItem});
            this.contextMenuConnection.Name = "contextMenuConnection";
            this.contextMenuConnection.Size = new System.Drawing.Size(219, 92);
            // 
            // contextMenuConnectionDeleteConnectionItem
            // 
            this.contextMenuConnectionDeleteConnectionItem.Name = "contextMenuConnectionDeleteConnectionItem";
            this.contextMenuConnectionDeleteConnectionItem.Size = new System.Drawing.Size(218, 22);
            this.contextMenuConnectionDeleteConnectionItem.Text = "Verbindung löschen";
            this.contextMenuConnectionDeleteConnectionItem.Click += new System.EventHandler(this.contextMenuConnectionDeleteConnectionItem_Click);
            // 
            // contextMenuConnectionRoutingItem
            // 
            this.contextMenuConnectionRoutingItem.Checked = true;
            this.contextMenuConnectionRoutingItem.CheckOnClick = true;
            this.contextMenuConnectionRoutingItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.contextMenuConnectionRoutingItem.Name = "contextMenuConnectionRoutingItem";
            this.contextMenuConnectionRoutingItem.Size = new System.Drawing.Size(218, 22);
            this.contextMenuConnectionRoutingItem.Text = "Automatisches Routing";
            this.contextMenuConnectionRoutingItem.CheckedChanged += new System.EventHandler(this.contextMenuConnectionRoutingItem_CheckedChanged);
            // 
            // contextMenuConnectionCoveragesItem
            // 
            this.contextMenuConnectionCoveragesItem.Name = "contextMenuConnectionCoveragesItem";
            this.contextMenuConnectionCoveragesItem.Size = new System.Drawing.Size(218, 22);
            this.contextMenuConnectionCoveragesItem.Text = "Deckungsanteil(e) ändern";
            this.contextMenuConnectionCoveragesItem.Click += new System.EventHandler(this.contextMenuConnectionCoveragesItem_Click);
            // 
            // contextMenuConnectionAddSubConnectionItem
            // 
            this.contextMenuConnectionAddSubConnectionItem.Name = "contextMenuConnectionAddSubConnectionItem";
            this.contextMenuConnectionAddSubConnectionItem.Size = new System.Drawing.Size(218, 22);
            this.contextMenuConnectionAddSubConnectionItem.Text = "Weitere Übergabe hinzufügen";
            this.contextMenuConnectionAddSubConnectionItem.Click += new System.EventHandler(this.contextMenuConnectionAddSubConnectionItem_Click);
            // 
            // contextMenuMultiSelection
            // 
            this.contextMenuMultiSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuMultiSelectionDeleteAllItem,
            this.contextMenuMultiSelectionAddToTemplatesItem});
            this.contextMenuMultiSelection.Name = "contextMenuMultiSelection";
            this.contextMenuMultiSelection.Size = new System.Drawing.Size(361, 48);
            // 
            // contextMenuMultiSelectionDeleteAllItem
            // 
            this.contextMenuMultiSelectionDeleteAllItem.Name = "contextMenuMultiSelectionDeleteAllItem";
            this.contextMenuMultiSelectionDeleteAllItem.Size = new System.Drawing.Size(360, 22);
            this.contextMenuMultiSelectionDeleteAllItem.Text = "Ausgewählte Elemente löschen";
            this.contextMenuMultiSelectionDeleteAllItem.Click += new System.EventHandler(this.contextMenuMultiSelectionDeleteAllItem_Click);
            // 
            // contextMenuMultiSelectionAddToTemplatesItem
            // 
            this.contextMenuMultiSelectionAddToTemplatesItem.Name = "contextMenuMultiSelectionAddToTemplatesItem";
            this.contextMenuMultiSelectionAddToTemplatesItem.Size = new System.Drawing.Size(360, 22);
            this.contextMenuMultiSelectionAddToTemplatesItem.Text = "Ausgewählte Elemente als Vorlage zur Bibliothek hinzufügen";
            this.contextMenuMultiSelectionAddToTemplatesItem.Click += new System.EventHandler(this.contextMenuMultiSelectionAddToTemplatesItem_Click);
            // 
            // contextMenuTree
            // 
            this.contextMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuTreeNewSubviewItem,
            this.contextMenuTreeDeleteSubviewItem});
            this.contextMenuTree.Name = "contextMenuTree";
            this.contextMenuTree.Size = new System.Drawing.Size(164, 48);
            // 
            // contextMenuTreeNewSubviewItem
            // 
            this.contextMenuTreeNewSubviewItem.Name = "contextMenuTreeNewSubviewItem";
            this.contextMenuTreeNewSubviewItem.Size = new System.Drawing.Size(163, 22);
            this.contextMenuTreeNewSubviewItem.Text = "Neue Teilansicht";
            this.contextMenuTreeNewSubviewItem.Click += new System.EventHandler(this.contextMenuTreeNewSubviewItem_Click);
            // 
            // contextMenuTreeDeleteSubviewItem
            // 
            this.contextMenuTreeDeleteSubviewItem.Name = "contextMenuTreeDeleteSubviewItem";
            this.contextMenuTreeDeleteSubviewItem.Size = new System.Drawing.Size(163, 22);
            this.contextMenuTreeDeleteSubviewItem.Text = "Teilansicht löschen";
            this.contextMenuTreeDeleteSubviewItem.Click += new System.EventHandler(this.contextMenuTreeDeleteSubviewItem_Click);
            // 
            // contextMenuLibrary
            // 
            this.contextMenuLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuLibraryDeleteTemplateItem,
            this.contextMenuLibraryAddFromTemplateItem});
            this.contextMenuLibrary.Name = "contextMenuLibrary";
            this.contextMenuLibrary.Size = new System.Drawing.Size(226, 48);
            // 
            // contextMenuLibraryDeleteTemplateItem
            // 
            this.contextMenuLibraryDeleteTemplateItem.Name = "contextMenuLibraryDeleteTemplateItem";
            this.contextMenuLibraryDeleteTemplateItem.Size = new System.Drawing.Size(225, 22);
            this.contextMenuLibraryDeleteTemplateItem.Text = "Vorlage löschen";
            this.contextMenuLibraryDeleteTemplateItem.Click += new System.EventHandler(this.contextMenuLibraryDeleteTemplateItem_Click);
            // 
            // contextMenuLibraryAddFromTemplateItem
            // 
            this.contextMenuLibraryAddFromTemplateItem.Name = "contextMenuLibraryAddFromTemplateItem";
            this.contextMenuLibraryAddFromTemplateItem.Size = new System.Drawing.Size(225, 22);
            this.contextMenuLibraryAddFromTemplateItem.Text = "Vorlage zum Projekt hinzufügen";
            this.contextMenuLibraryAddFromTemplateItem.Click += new System.EventHandler(this.contextMenuLibraryAddFromTemplateItem_Click);
            // 
            // contextMenuDetailView
            // 
            this.contextMenuDetailView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuLeaveDetailViewItem});
            this.contextMenuDetailView.Name = "contextMenuMultiSelection";
            this.contextMenuDetailView.Size = new System.Drawing.Size(185, 26);
            // 
            // contextMenuLeaveDetailViewItem
            // 
            this.contextMenuLeaveDetailViewItem.Name = "contextMenuLeaveDetailViewItem";
            this.contextMenuLeaveDetailViewItem.Size = new System.Drawing.Size(184, 22);
            this.contextMenuLeaveDetailViewItem.Text = "Detailansicht verlassen";
            this.contextMenuLeaveDetailViewItem.Click += new System.EventHandler(this.contextMenuLeaveDetailViewItem_Click);
            // 
            // contextMenuAddGUPVItem
            // 
            this.contextMenuAddGUPVItem.Name = "contextMenuAddGUPVItem";
            this.contextMenuAddGUPVItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGUPVItem.Text = "PV";
            this.contextMenuAddGUPVItem.Click += new System.EventHandler(this.contextMenuAddGUPVItem_Click);
            // 
            // contextMenuAddGUWindItem
            // 
            this.contextMenuAddGUWindItem.Name = "contextMenuAddGUWindItem";
            this.contextMenuAddGUWindItem.Size = new System.Drawing.Size(159, 22);
            this.contextMenuAddGUWindItem.Text = "Wind";
            this.contextMenuAddGUWindItem.Click += new System.EventHandler(this.contextMenuAddGUWindItem_Click);
            // 
            // BuildingModeller
            // 
            this.Actions.Clear();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer);
            this.Name = "BuildingModeller";
            this.Size = new System.Drawing.Size(577, 405);
            ((System.ComponentModel.ISupportInitialize)(this.libraryBrowser)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageView.ResumeLayout(false);
            this.tabPageObjectLibrary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            this.popupContainerControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterVentilationComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterGUColdComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDCColdComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterEmissionComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterSolarComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDHWComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterHeatComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.contextMenuGeneral.ResumeLayout(false);
            this.contextMenuElement.ResumeLayout(false);
            this.contextMenuConnection.ResumeLayout(false);
            this.contextMenuMultiSelection.ResumeLayout(false);
            this.contextMenuTree.ResumeLayout(false);
            this.contextMenuLibrary.ResumeLayout(false);
            this.contextMenuDetailView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
