namespace BuildingModeller {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Language_enUS {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language_enUS() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BuildingModeller.Language_enUS", typeof(Language_enUS).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string btCancel {
            get {
                return ResourceManager.GetString("btCancel", resourceCulture);
            }
        }
        
        internal static string btNo {
            get {
                return ResourceManager.GetString("btNo", resourceCulture);
            }
        }
        
        internal static string btOK {
            get {
                return ResourceManager.GetString("btOK", resourceCulture);
            }
        }
        
        internal static string btYes {
            get {
                return ResourceManager.GetString("btYes", resourceCulture);
            }
        }
        
        internal static string ConnectionNameEmission {
            get {
                return ResourceManager.GetString("ConnectionNameEmission", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCColdAirItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCColdAirItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCColdItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCColdItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCDHWItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCDHWItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCHeatAirItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCHeatAirItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCHeatItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCHeatItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddDCRVItem {
            get {
                return ResourceManager.GetString("contextMenuAddDCRVItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddGUACItem {
            get {
                return ResourceManager.GetString("contextMenuAddGUACItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddGUColdItem {
            get {
                return ResourceManager.GetString("contextMenuAddGUColdItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddGUDHWItem {
            get {
                return ResourceManager.GetString("contextMenuAddGUDHWItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddGUHeatItem {
            get {
                return ResourceManager.GetString("contextMenuAddGUHeatItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddGUItem {
            get {
                return ResourceManager.GetString("contextMenuAddGUItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddGURVItem {
            get {
                return ResourceManager.GetString("contextMenuAddGURVItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddSubviewItem {
            get {
                return ResourceManager.GetString("contextMenuAddSubviewItem", resourceCulture);
            }
        }

        internal static string contextMenuAddTCCoolingItem {
            get {
                return ResourceManager.GetString("contextMenuAddTCCoolingItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddTCCoolingMachineItem {
            get {
                return ResourceManager.GetString("contextMenuAddTCCoolingMachineItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddTCHeatingCoilItem {
            get {
                return ResourceManager.GetString("contextMenuAddTCHeatingCoilItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddTCItem {
            get {
                return ResourceManager.GetString("contextMenuAddTCItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddTCRVItem {
            get {
                return ResourceManager.GetString("contextMenuAddTCRVItem", resourceCulture);
            }
        }
        
        internal static string contextMenuAddZoneItem {
            get {
                return ResourceManager.GetString("contextMenuAddZoneItem", resourceCulture);
            }
        }
        
        internal static string contextMenuConnectionAddSubConnectionItem {
            get {
                return ResourceManager.GetString("contextMenuConnectionAddSubConnectionItem", resourceCulture);
            }
        }
        
        internal static string contextMenuConnectionCoveragesItem {
            get {
                return ResourceManager.GetString("contextMenuConnectionCoveragesItem", resourceCulture);
            }
        }
        
        internal static string contextMenuConnectionDeleteConnectionItem {
            get {
                return ResourceManager.GetString("contextMenuConnectionDeleteConnectionItem", resourceCulture);
            }
        }
        
        internal static string contextMenuConnectionRoutingItem {
            get {
                return ResourceManager.GetString("contextMenuConnectionRoutingItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementACConditioningComboBox_0 {
            get {
                return ResourceManager.GetString("contextMenuElementACConditioningComboBox_0", resourceCulture);
            }
        }
        
        internal static string contextMenuElementACConditioningComboBox_1 {
            get {
                return ResourceManager.GetString("contextMenuElementACConditioningComboBox_1", resourceCulture);
            }
        }
        
        internal static string contextMenuElementACConditioningComboBox_2 {
            get {
                return ResourceManager.GetString("contextMenuElementACConditioningComboBox_2", resourceCulture);
            }
        }
        
        internal static string contextMenuElementACConditioningComboBox_3 {
            get {
                return ResourceManager.GetString("contextMenuElementACConditioningComboBox_3", resourceCulture);
            }
        }
        
        internal static string contextMenuElementACConditioningItem {
            get {
                return ResourceManager.GetString("contextMenuElementACConditioningItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementChangeNameItem {
            get {
                return ResourceManager.GetString("contextMenuElementChangeNameItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementChangeStaticConditioningItem {
            get {
                return ResourceManager.GetString("contextMenuElementChangeStaticConditioningItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_dc {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_dc", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_gu {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_gu", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_gencool {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_gencool", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_gendhw {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_gendhw", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_genheat {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_genheat", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_pumppri {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_pumppri", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_pumprec {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_pumprec", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_storagedhw {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_storagedhw", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_sub_storageheat {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_sub_storageheat", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_tc {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_tc", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDeleteItem_zone {
            get {
                return ResourceManager.GetString("contextMenuElementDeleteItem_zone", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDetailViewItem {
            get {
                return ResourceManager.GetString("contextMenuElementDetailViewItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDHWGotoItem {
            get {
                return ResourceManager.GetString("contextMenuElementDHWGotoItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementDHWItem {
            get {
                return ResourceManager.GetString("contextMenuElementDHWItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementShowEditMaskItem {
            get {
                return ResourceManager.GetString("contextMenuElementShowEditMaskItem", resourceCulture);
            }
        }
        
        internal static string contextMenuElementStaticConditioningComboBox_0 {
            get {
                return ResourceManager.GetString("contextMenuElementStaticConditioningComboBox_0", resourceCulture);
            }
        }
        
        internal static string contextMenuElementStaticConditioningComboBox_1 {
            get {
                return ResourceManager.GetString("contextMenuElementStaticConditioningComboBox_1", resourceCulture);
            }
        }
        
        internal static string contextMenuElementStaticConditioningComboBox_2 {
            get {
                return ResourceManager.GetString("contextMenuElementStaticConditioningComboBox_2", resourceCulture);
            }
        }
        
        internal static string contextMenuElementStaticConditioningComboBox_3 {
            get {
                return ResourceManager.GetString("contextMenuElementStaticConditioningComboBox_3", resourceCulture);
            }
        }
        
        internal static string contextMenuLeaveDetailViewItem {
            get {
                return ResourceManager.GetString("contextMenuLeaveDetailViewItem", resourceCulture);
            }
        }
        
        internal static string contextMenuLibraryAddFromTemplateItem {
            get {
                return ResourceManager.GetString("contextMenuLibraryAddFromTemplateItem", resourceCulture);
            }
        }
        
        internal static string contextMenuLibraryDeleteTemplateItem {
            get {
                return ResourceManager.GetString("contextMenuLibraryDeleteTemplateItem", resourceCulture);
            }
        }
        
        internal static string contextMenuMultiSelectionAddToTemplatesItem {
            get {
                return ResourceManager.GetString("contextMenuMultiSelectionAddToTemplatesItem", resourceCulture);
            }
        }
        
        internal static string contextMenuMultiSelectionDeleteAllItem {
            get {
                return ResourceManager.GetString("contextMenuMultiSelectionDeleteAllItem", resourceCulture);
            }
        }
        
        internal static string contextMenuTreeDeleteSubviewItem_DC {
            get {
                return ResourceManager.GetString("contextMenuTreeDeleteSubviewItem_DC", resourceCulture);
            }
        }
        
        internal static string contextMenuTreeDeleteSubviewItem_GU {
            get {
                return ResourceManager.GetString("contextMenuTreeDeleteSubviewItem_GU", resourceCulture);
            }
        }
        
        internal static string contextMenuTreeDeleteSubviewItem_Layer {
            get {
                return ResourceManager.GetString("contextMenuTreeDeleteSubviewItem_Layer", resourceCulture);
            }
        }
        
        internal static string contextMenuTreeDeleteSubviewItem_TC {
            get {
                return ResourceManager.GetString("contextMenuTreeDeleteSubviewItem_TC", resourceCulture);
            }
        }
        
        internal static string contextMenuTreeDeleteSubviewItem_Zone {
            get {
                return ResourceManager.GetString("contextMenuTreeDeleteSubviewItem_Zone", resourceCulture);
            }
        }
        
        internal static string contextMenuTreeNewSubviewItem {
            get {
                return ResourceManager.GetString("contextMenuTreeNewSubviewItem", resourceCulture);
            }
        }
        
        internal static string EnterCoverageHeader {
            get {
                return ResourceManager.GetString("EnterCoverageHeader", resourceCulture);
            }
        }
        
        internal static string EnterNamePopupHeader {
            get {
                return ResourceManager.GetString("EnterNamePopupHeader", resourceCulture);
            }
        }
        
        internal static string ErrorNoPrinterInstalled {
            get {
                return ResourceManager.GetString("ErrorNoPrinterInstalled", resourceCulture);
            }
        }
        
        internal static string filterAny {
            get {
                return ResourceManager.GetString("filterAny", resourceCulture);
            }
        }
        
        internal static string filterDCCold {
            get {
                return ResourceManager.GetString("filterDCCold", resourceCulture);
            }
        }
        
        internal static string filterDHW1 {
            get {
                return ResourceManager.GetString("filterDHW1", resourceCulture);
            }
        }
        
        internal static string filterDHW2 {
            get {
                return ResourceManager.GetString("filterDHW2", resourceCulture);
            }
        }
        
        internal static string filterDHW3 {
            get {
                return ResourceManager.GetString("filterDHW3", resourceCulture);
            }
        }
        
        internal static string filterDHW4 {
            get {
                return ResourceManager.GetString("filterDHW4", resourceCulture);
            }
        }
        
        internal static string filterDHWText {
            get {
                return ResourceManager.GetString("filterDHWText", resourceCulture);
            }
        }
        
        internal static string filterEmission1 {
            get {
                return ResourceManager.GetString("filterEmission1", resourceCulture);
            }
        }
        
        internal static string filterEmission2 {
            get {
                return ResourceManager.GetString("filterEmission2", resourceCulture);
            }
        }
        
        internal static string filterEmission3 {
            get {
                return ResourceManager.GetString("filterEmission3", resourceCulture);
            }
        }
        
        internal static string filterEmission4 {
            get {
                return ResourceManager.GetString("filterEmission4", resourceCulture);
            }
        }
        
        internal static string filterEmission5 {
            get {
                return ResourceManager.GetString("filterEmission5", resourceCulture);
            }
        }
        
        internal static string filterEmissionText {
            get {
                return ResourceManager.GetString("filterEmissionText", resourceCulture);
            }
        }
        
        internal static string filterGUCold {
            get {
                return ResourceManager.GetString("filterGUCold", resourceCulture);
            }
        }
        
        internal static string filterHeat1 {
            get {
                return ResourceManager.GetString("filterHeat1", resourceCulture);
            }
        }
        
        internal static string filterHeat2 {
            get {
                return ResourceManager.GetString("filterHeat2", resourceCulture);
            }
        }
        
        internal static string filterHeat3 {
            get {
                return ResourceManager.GetString("filterHeat3", resourceCulture);
            }
        }
        
        internal static string filterHeat4 {
            get {
                return ResourceManager.GetString("filterHeat4", resourceCulture);
            }
        }
        
        internal static string filterHeat5 {
            get {
                return ResourceManager.GetString("filterHeat5", resourceCulture);
            }
        }
        
        internal static string filterHeat6 {
            get {
                return ResourceManager.GetString("filterHeat6", resourceCulture);
            }
        }
        
        internal static string filterHeat7 {
            get {
                return ResourceManager.GetString("filterHeat7", resourceCulture);
            }
        }
        
        internal static string filterHeat8 {
            get {
                return ResourceManager.GetString("filterHeat8", resourceCulture);
            }
        }
        
        internal static string filterHeat9 {
            get {
                return ResourceManager.GetString("filterHeat9", resourceCulture);
            }
        }

        internal static string filterHeatText {
            get {
                return ResourceManager.GetString("filterHeatText", resourceCulture);
            }
        }
        
        internal static string filterPopupText {
            get {
                return ResourceManager.GetString("filterPopupText", resourceCulture);
            }
        }
        
        internal static string filterSolar1 {
            get {
                return ResourceManager.GetString("filterSolar1", resourceCulture);
            }
        }
        
        internal static string filterSolar2 {
            get {
                return ResourceManager.GetString("filterSolar2", resourceCulture);
            }
        }
        
        internal static string filterSolar3 {
            get {
                return ResourceManager.GetString("filterSolar3", resourceCulture);
            }
        }
        
        internal static string filterSolarText {
            get {
                return ResourceManager.GetString("filterSolarText", resourceCulture);
            }
        }

        internal static string filterVentilationText {
            get {
                return ResourceManager.GetString("filterVentilationText", resourceCulture);
            }
        }
        
        internal static string m_LibGrpColdGen {
            get {
                return ResourceManager.GetString("m_LibGrpColdGen", resourceCulture);
            }
        }
        
        internal static string m_LibGrpColdPrime {
            get {
                return ResourceManager.GetString("m_LibGrpColdPrime", resourceCulture);
            }
        }
        
        internal static string m_LibGrpColdRecool {
            get {
                return ResourceManager.GetString("m_LibGrpColdRecool", resourceCulture);
            }
        }
        
        internal static string m_LibGrpCustom {
            get {
                return ResourceManager.GetString("m_LibGrpCustom", resourceCulture);
            }
        }
        
        internal static string m_LibGrpDHWGen {
            get {
                return ResourceManager.GetString("m_LibGrpDHWGen", resourceCulture);
            }
        }
        
        internal static string m_LibGrpDHWStore {
            get {
                return ResourceManager.GetString("m_LibGrpDHWStore", resourceCulture);
            }
        }
        
        internal static string m_LibGrpDist {
            get {
                return ResourceManager.GetString("m_LibGrpDist", resourceCulture);
            }
        }
        
        internal static string m_LibGrpGen {
            get {
                return ResourceManager.GetString("m_LibGrpGen", resourceCulture);
            }
        }
        
        internal static string m_LibGrpHeatGen {
            get {
                return ResourceManager.GetString("m_LibGrpHeatGen", resourceCulture);
            }
        }
        
        internal static string m_LibGrpHeatStore {
            get {
                return ResourceManager.GetString("m_LibGrpHeatStore", resourceCulture);
            }
        }
        
        internal static string m_LibGrpTech {
            get {
                return ResourceManager.GetString("m_LibGrpTech", resourceCulture);
            }
        }
        
        internal static string m_LibGrpZones {
            get {
                return ResourceManager.GetString("m_LibGrpZones", resourceCulture);
            }
        }
        
        internal static string MBDeleteConnection {
            get {
                return ResourceManager.GetString("MBDeleteConnection", resourceCulture);
            }
        }
        
        internal static string MBDeleteElementsOverview {
            get {
                return ResourceManager.GetString("MBDeleteElementsOverview", resourceCulture);
            }
        }
        
        internal static string MBDeleteElementsSubview {
            get {
                return ResourceManager.GetString("MBDeleteElementsSubview", resourceCulture);
            }
        }
        
        internal static string MBDeleteHeader {
            get {
                return ResourceManager.GetString("MBDeleteHeader", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementOverviewDistributionCircuit {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementOverviewDistributionCircuit", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementOverviewGenerationUnit {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementOverviewGenerationUnit", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementOverviewTechnicCircuit {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementOverviewTechnicCircuit", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementOverviewZone {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementOverviewZone", resourceCulture);
            }
        }
        
        internal static string MBDeleteSingleElementSubviewDistributionCircuit {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementSubviewDistributionCircuit", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementSubviewGenerationUnit {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementSubviewGenerationUnit", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementSubviewTechnicCircuit {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementSubviewTechnicCircuit", resourceCulture);
            }
        }

        internal static string MBDeleteSingleElementSubviewZone {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementSubviewZone", resourceCulture);
            }
        }
        
        internal static string MBDeleteSingleElementSubviewZoneModeAnnex46 {
            get {
                return ResourceManager.GetString("MBDeleteSingleElementSubviewZoneModeAnnex46", resourceCulture);
            }
        }

        internal static string MBDeleteSingleSubElementGenerator {
            get {
                return ResourceManager.GetString("MBDeleteSingleSubElementGenerator", resourceCulture);
            }
        }

        internal static string MBDeleteSingleSubElementPump {
            get {
                return ResourceManager.GetString("MBDeleteSingleSubElementPump", resourceCulture);
            }
        }

        internal static string MBDeleteSingleSubElementStorage {
            get {
                return ResourceManager.GetString("MBDeleteSingleSubElementStorage", resourceCulture);
            }
        }
        
        internal static string MBEnterCoveragePopupHeader {
            get {
                return ResourceManager.GetString("MBEnterCoveragePopupHeader", resourceCulture);
            }
        }
        
        internal static string MBEnterCoveragePopupText {
            get {
                return ResourceManager.GetString("MBEnterCoveragePopupText", resourceCulture);
            }
        }
        
        internal static string MBEnterNameHeader {
            get {
                return ResourceManager.GetString("MBEnterNameHeader", resourceCulture);
            }
        }
        
        internal static string MBEnterNameText {
            get {
                return ResourceManager.GetString("MBEnterNameText", resourceCulture);
            }
        }
        
        internal static string MBRemoveCombinedSubElement {
            get {
                return ResourceManager.GetString("MBRemoveCombinedSubElement", resourceCulture);
            }
        }
        
        internal static string MBUniqueSubElement {
            get {
                return ResourceManager.GetString("MBUniqueSubElement", resourceCulture);
            }
        }
        
        internal static string MBUniqueSubElementCaption {
            get {
                return ResourceManager.GetString("MBUniqueSubElementCaption", resourceCulture);
            }
        }
        
        internal static string NewDCNameACCold {
            get {
                return ResourceManager.GetString("NewDCNameACCold", resourceCulture);
            }
        }
        
        internal static string NewDCNameACHeat {
            get {
                return ResourceManager.GetString("NewDCNameACHeat", resourceCulture);
            }
        }
        
        internal static string NewDCNameCold {
            get {
                return ResourceManager.GetString("NewDCNameCold", resourceCulture);
            }
        }
        
        internal static string NewDCNameDHW {
            get {
                return ResourceManager.GetString("NewDCNameDHW", resourceCulture);
            }
        }
        
        internal static string NewDCNameHeat {
            get {
                return ResourceManager.GetString("NewDCNameHeat", resourceCulture);
            }
        }
        
        internal static string NewDCNameResidentialCold {
            get {
                return ResourceManager.GetString("NewDCNameResidentialCold", resourceCulture);
            }
        }
        
        internal static string NewDCNameRV {
            get {
                return ResourceManager.GetString("NewDCNameRV", resourceCulture);
            }
        }
        
        internal static string NewElementDragText {
            get {
                return ResourceManager.GetString("NewElementDragText", resourceCulture);
            }
        }
        
        internal static string NewGUNameAC {
            get {
                return ResourceManager.GetString("NewGUNameAC", resourceCulture);
            }
        }
        
        internal static string NewGUNameCold {
            get {
                return ResourceManager.GetString("NewGUNameCold", resourceCulture);
            }
        }
        
        internal static string NewGUNameDHW {
            get {
                return ResourceManager.GetString("NewGUNameDHW", resourceCulture);
            }
        }
        
        internal static string NewGUNameHeat {
            get {
                return ResourceManager.GetString("NewGUNameHeat", resourceCulture);
            }
        }
        
        internal static string NewGUNamePV {
            get {
                return ResourceManager.GetString("NewGUNamePV", resourceCulture);
            }
        }
        
        internal static string NewGUNameRV {
            get {
                return ResourceManager.GetString("NewGUNameRV", resourceCulture);
            }
        }
        
        internal static string NewGUNameWind {
            get {
                return ResourceManager.GetString("NewGUNameWind", resourceCulture);
            }
        }
        
        internal static string NewTCNameCoolingBattery {
            get {
                return ResourceManager.GetString("NewTCNameCoolingBattery", resourceCulture);
            }
        }
        
        internal static string NewTCNameHeatingCoil {
            get {
                return ResourceManager.GetString("NewTCNameHeatingCoil", resourceCulture);
            }
        }
        
        internal static string NewTCNameRefrigeratingMachine {
            get {
                return ResourceManager.GetString("NewTCNameRefrigeratingMachine", resourceCulture);
            }
        }
        
        internal static string NewTCNameRV {
            get {
                return ResourceManager.GetString("NewTCNameRV", resourceCulture);
            }
        }
        
        internal static string NewZoneName {
            get {
                return ResourceManager.GetString("NewZoneName", resourceCulture);
            }
        }
        
        internal static string NGeometryPointTrackerTooltip {
            get {
                return ResourceManager.GetString("NGeometryPointTrackerTooltip", resourceCulture);
            }
        }
        
        internal static string NGeometrySegmentsTrackerTooltip {
            get {
                return ResourceManager.GetString("NGeometrySegmentsTrackerTooltip", resourceCulture);
            }
        }
        
        internal static string OverviewName {
            get {
                return ResourceManager.GetString("OverviewName", resourceCulture);
            }
        }
        
        internal static string PlausibilityDC_1 {
            get {
                return ResourceManager.GetString("PlausibilityDC_1", resourceCulture);
            }
        }
        
        internal static string PlausibilityDC_2 {
            get {
                return ResourceManager.GetString("PlausibilityDC_2", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_1 {
            get {
                return ResourceManager.GetString("PlausibilityGU_1", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_2 {
            get {
                return ResourceManager.GetString("PlausibilityGU_2", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_3 {
            get {
                return ResourceManager.GetString("PlausibilityGU_3", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_4 {
            get {
                return ResourceManager.GetString("PlausibilityGU_4", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_5 {
            get {
                return ResourceManager.GetString("PlausibilityGU_5", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_6 {
            get {
                return ResourceManager.GetString("PlausibilityGU_6", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_7 {
            get {
                return ResourceManager.GetString("PlausibilityGU_7", resourceCulture);
            }
        }
        
        internal static string PlausibilityGU_8 {
            get {
                return ResourceManager.GetString("PlausibilityGU_8", resourceCulture);
            }
        }
        
        internal static string PlausibilityTC_1 {
            get {
                return ResourceManager.GetString("PlausibilityTC_1", resourceCulture);
            }
        }
        
        internal static string PlausibilityTC_2 {
            get {
                return ResourceManager.GetString("PlausibilityTC_2", resourceCulture);
            }
        }
        
        internal static string PlausibilityZone_1 {
            get {
                return ResourceManager.GetString("PlausibilityZone_1", resourceCulture);
            }
        }
        
        internal static string PlausibilityZone_2 {
            get {
                return ResourceManager.GetString("PlausibilityZone_2", resourceCulture);
            }
        }
        
        internal static string PlausibilityZone_3 {
            get {
                return ResourceManager.GetString("PlausibilityZone_3", resourceCulture);
            }
        }
        
        internal static string PlausibilityZone_4 {
            get {
                return ResourceManager.GetString("PlausibilityZone_4", resourceCulture);
            }
        }
        
        internal static string PlausibilityZone_5 {
            get {
                return ResourceManager.GetString("PlausibilityZone_5", resourceCulture);
            }
        }
        
        internal static string SelectSubviewElementsAC {
            get {
                return ResourceManager.GetString("SelectSubviewElementsAC", resourceCulture);
            }
        }
        
        internal static string SelectSubviewElementsCold {
            get {
                return ResourceManager.GetString("SelectSubviewElementsCold", resourceCulture);
            }
        }
        
        internal static string SelectSubviewElementsDHW {
            get {
                return ResourceManager.GetString("SelectSubviewElementsDHW", resourceCulture);
            }
        }
        
        internal static string SelectSubviewElementsHeader {
            get {
                return ResourceManager.GetString("SelectSubviewElementsHeader", resourceCulture);
            }
        }
        
        internal static string SelectSubviewElementsHeat {
            get {
                return ResourceManager.GetString("SelectSubviewElementsHeat", resourceCulture);
            }
        }
        
        internal static string SubElementName_AbsorptionChiller {
            get {
                return ResourceManager.GetString("SubElementName_AbsorptionChiller", resourceCulture);
            }
        }
        
        internal static string SubElementName_Biomass {
            get {
                return ResourceManager.GetString("SubElementName_Biomass", resourceCulture);
            }
        }

        internal static string SubElementName_CombinedConventionalBoiler {
            get {
                return ResourceManager.GetString("SubElementName_CombinedConventionalBoiler", resourceCulture);
            }
        }

        internal static string SubElementName_CombinedHeatPump {
            get {
                return ResourceManager.GetString("SubElementName_CombinedHeatPump", resourceCulture);
            }
        }
        
        internal static string SubElementName_CompressionChiller {
            get {
                return ResourceManager.GetString("SubElementName_CompressionChiller", resourceCulture);
            }
        }
        
        internal static string SubElementName_ConventionalBoiler {
            get {
                return ResourceManager.GetString("SubElementName_ConventionalBoiler", resourceCulture);
            }
        }
        
        internal static string SubElementName_DecentralCHP {
            get {
                return ResourceManager.GetString("SubElementName_DecentralCHP", resourceCulture);
            }
        }

        internal static string SubElementName_DecentralCombinedCHP {
            get {
                return ResourceManager.GetString("SubElementName_DecentralCombinedCHP", resourceCulture);
            }
        }

        internal static string SubElementName_DecentralHall {
            get {
                return ResourceManager.GetString("SubElementName_DecentralHall", resourceCulture);
            }
        }
        
        internal static string SubElementName_DecentrallyFueled {
            get {
                return ResourceManager.GetString("SubElementName_DecentrallyFueled", resourceCulture);
            }
        }

        internal static string SubElementName_DHWDirectHeatingStorage {
            get {
                return ResourceManager.GetString("SubElementName_DHWDirectHeatingStorage", resourceCulture);
            }
        }

        internal static string SubElementName_DHWElectricalFlowHeating {
            get {
                return ResourceManager.GetString("SubElementName_DHWElectricalFlowHeating", resourceCulture);
            }
        }
        
        internal static string SubElementName_DHWSolarHeating {
            get {
                return ResourceManager.GetString("SubElementName_DHWSolarHeating", resourceCulture);
            }
        }
        
        internal static string SubElementName_DistrictHeating {
            get {
                return ResourceManager.GetString("SubElementName_DistrictHeating", resourceCulture);
            }
        }
        
        internal static string SubElementName_Electrical {
            get {
                return ResourceManager.GetString("SubElementName_Electrical", resourceCulture);
            }
        }
        
        internal static string SubElementName_HeatPump {
            get {
                return ResourceManager.GetString("SubElementName_HeatPump", resourceCulture);
            }
        }
        
        internal static string SubElementName_HeatPumpRV {
            get {
                return ResourceManager.GetString("SubElementName_HeatPumpRV", resourceCulture);
            }
        }
        
        internal static string SubElementName_HeatPumpRVCombined {
            get {
                return ResourceManager.GetString("SubElementName_HeatPumpRVCombined", resourceCulture);
            }
        }
        
        internal static string SubElementName_PumpPrimary {
            get {
                return ResourceManager.GetString("SubElementName_PumpPrimary", resourceCulture);
            }
        }
        
        internal static string SubElementName_PumpRecooling {
            get {
                return ResourceManager.GetString("SubElementName_PumpRecooling", resourceCulture);
            }
        }

        internal static string SubElementName_SolarCombined {
            get {
                return ResourceManager.GetString("SubElementName_SolarCombined", resourceCulture);
            }
        }
        
        internal static string SubElementName_StorageDHW {
            get {
                return ResourceManager.GetString("SubElementName_StorageDHW", resourceCulture);
            }
        }
        
        internal static string SubElementName_StorageHeat {
            get {
                return ResourceManager.GetString("SubElementName_StorageHeat", resourceCulture);
            }
        }
        
        internal static string SubviewName {
            get {
                return ResourceManager.GetString("SubviewName", resourceCulture);
            }
        }
        
        internal static string tabPage1 {
            get {
                return ResourceManager.GetString("tabPage1", resourceCulture);
            }
        }
        
        internal static string tabPage2 {
            get {
                return ResourceManager.GetString("tabPage2", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistACCold {
            get {
                return ResourceManager.GetString("TreeNodeDistACCold", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistACHeat {
            get {
                return ResourceManager.GetString("TreeNodeDistACHeat", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistCold {
            get {
                return ResourceManager.GetString("TreeNodeDistCold", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistDHW {
            get {
                return ResourceManager.GetString("TreeNodeDistDHW", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistHeat {
            get {
                return ResourceManager.GetString("TreeNodeDistHeat", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistHeatAirRV {
            get {
                return ResourceManager.GetString("TreeNodeDistHeatAirRV", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistResidentialCold {
            get {
                return ResourceManager.GetString("TreeNodeDistResidentialCold", resourceCulture);
            }
        }
        
        internal static string TreeNodeDistribution {
            get {
                return ResourceManager.GetString("TreeNodeDistribution", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenAC {
            get {
                return ResourceManager.GetString("TreeNodeGenAC", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenCold {
            get {
                return ResourceManager.GetString("TreeNodeGenCold", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenDHW {
            get {
                return ResourceManager.GetString("TreeNodeGenDHW", resourceCulture);
            }
        }
        
        internal static string TreeNodeGeneration {
            get {
                return ResourceManager.GetString("TreeNodeGeneration", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenHeat {
            get {
                return ResourceManager.GetString("TreeNodeGenHeat", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenPV {
            get {
                return ResourceManager.GetString("TreeNodeGenPV", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenRV {
            get {
                return ResourceManager.GetString("TreeNodeGenRV", resourceCulture);
            }
        }
        
        internal static string TreeNodeGenWind {
            get {
                return ResourceManager.GetString("TreeNodeGenWind", resourceCulture);
            }
        }
        
        internal static string TreeNodeTechCB {
            get {
                return ResourceManager.GetString("TreeNodeTechCB", resourceCulture);
            }
        }
        
        internal static string TreeNodeTechHC {
            get {
                return ResourceManager.GetString("TreeNodeTechHC", resourceCulture);
            }
        }
        
        internal static string TreeNodeTechnic {
            get {
                return ResourceManager.GetString("TreeNodeTechnic", resourceCulture);
            }
        }
        
        internal static string TreeNodeTechRM {
            get {
                return ResourceManager.GetString("TreeNodeTechRM", resourceCulture);
            }
        }
        
        internal static string TreeNodeTechRV {
            get {
                return ResourceManager.GetString("TreeNodeTechRV", resourceCulture);
            }
        }
        
        internal static string TreeNodeZones {
            get {
                return ResourceManager.GetString("TreeNodeZones", resourceCulture);
            }
        }
        
        internal static string UndoException {
            get {
                return ResourceManager.GetString("UndoException", resourceCulture);
            }
        }
        
        internal static string UndoExceptionHeader {
            get {
                return ResourceManager.GetString("UndoExceptionHeader", resourceCulture);
            }
        }
    }
}
