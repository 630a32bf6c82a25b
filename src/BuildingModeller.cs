/*
 * Serves the host's calls into the building-model plugin. The host uses these methods to switch
 * display modes, fill template libraries, create and delete variants, and add, change, connect and
 * remove elements. It also uses them to resynchronise a variant with the host's own data. Element
 * and connection changes are found or made on the current variant's overview layer first and then
 * carried to the variant's other layers, where copies of elements can live. A resync runs in three
 * steps: begin snapshots the overview's elements into m_oUnsyncedElements, the per-kind resync
 * calls add missing items or update and strike existing ones from that snapshot, and end deletes
 * whatever was not struck. Building a new model also runs in order: init, add variants and
 * content, then end init, which clears m_bInit and reroutes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Nevron;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Nevron.Diagram.Shapes;
using Nevron.Presentation;
using Nevron.Collections;
using Nevron.Diagram.WinForm;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using RemObjects.Hydra;

namespace BuildingModeller
{
    public partial class BuildingModeller : VisualPlugin, IBuildingModeller
    {
        /// <summary>
        /// Applies one of three display modes to every BM element in the shown document and in the
        /// current variant, then refreshes. Mode 1 shows additional info without graphics, and mode
        /// 2 hides both. Mode 3 turns graphics on but keeps whatever additional-info setting the
        /// previous mode left. Any other value returns before m_iDisplayMode or any element
        /// changes, and nothing happens while the view has no document.
        /// </summary>
        public void ClientSetDisplayMode(int iDisplayMode)
        {
            if (view.Document == null)
                return;
            // Display and construct modes

            switch (iDisplayMode)
            {
                case 1:
                    // Display 
                    m_bDisplayAdditionalInfo = true;
                    m_bDisplayGraphics = false;
                    break;

                case 2:
                    // Construct
                    m_bDisplayAdditionalInfo = false;
                    m_bDisplayGraphics = false;
                    break;

                case 3:
                    // Model
                    m_bDisplayGraphics = true;
                    // Additional info is left untouched here, so mode 1 followed by mode 3 shows
                    // both graphics and info, while mode 2 followed by mode 3 shows graphics only.
                    break;

                default:
                    return;
            }

            m_iDisplayMode = iDisplayMode;

            foreach (NLayer oLayer in view.Document.Layers)
            {
                NNodeList oList = oLayer.Children(BMFilters.FilterBMElement);
                foreach (BMElement wde in oList)
                {
                    wde.DisplayGraphics = m_bDisplayGraphics;
                    wde.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
                }
            }

            // The current variant need not be the document in the view, so its elements get the
            // same flags too; when it is the same object this second pass is skipped.
            if (view.Document != m_oVariant)
            {
                foreach (NLayer oLayer in m_oVariant.Layers)
                {
                    NNodeList oList = oLayer.Children(BMFilters.FilterBMElement);
                    foreach (BMElement wde in oList)
                    {
                        wde.DisplayGraphics = m_bDisplayGraphics;
                        wde.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
                    }
                }
            }
            view.SmartRefresh();
        }

        /// <summary>
        /// Creates an empty library group for a host-defined library and tags it with the host id
        /// so ClientAddCustomLibraryEntry can find it. Its document gets an ArrayList in Tag that
        /// collects the masters added later.
        /// </summary>
        public void ClientAddCustomLibrary(string strBMId, string strName)
        {
            NLibraryGroup oLibGrp = libraryBrowser.NewEmptyLibraryGroup(strName);
            oLibGrp.Document.BackgroundStyle.FillStyle = new NColorFillStyle(Color.FromArgb(244, 243, 238));
            oLibGrp.Tag = strBMId;
            oLibGrp.Document.Tag = new ArrayList();
            m_oListLibGrpTemplates.Add(oLibGrp);

            // The group's default tools are cleared so only the BM selector, with its context-menu
            // and tooltip callbacks, and the BM move tool remain, added in that order.
            oLibGrp.View.Controller.Tools.Clear();

            // Selection Mouse tool
            NTool oTool = new BMLibrarySelectorTool();
            (oTool as BMLibrarySelectorTool).libraryContextMenu += new BMLibrarySelectorTool.LibraryContextMenu(BuildingModeller_libraryContextMenu);
            (oTool as BMLibrarySelectorTool).libraryTooltip += new BMLibrarySelectorTool.LibraryTooltip(BuildingModeller_libraryTooltip);
            oLibGrp.View.Controller.Tools.Add(oTool);

            // Move Mouse tool
            oTool = new BMLibraryMoveTool();
            oLibGrp.View.Controller.Tools.Add(oTool);
        }

        /// <summary>
        /// Builds a combined generator sub-element from a configuration name and adds it as a
        /// master to the DHW generator library group, not to a custom library. A null or empty
        /// description becomes "-" both on the element and on the master.
        /// </summary>
        public void ClientAddDetailViewCombinedGeneratorToLibrary(string strBMId, string strName, string strDescription, string strConfig)
        {
            BMSubElement oElement = new BMSubElement(BMVariant.m_fScale)
            {
                BMId = strBMId,
                Type = 2,
                Configuration = strConfig,
                Combined = true,

                DisplayGraphics = m_bDisplayGraphics,
                DisplayAdditionalInfo = m_bDisplayAdditionalInfo,

                ElementName = strName,
                ElementAdditionalInfo = (strDescription == null || strDescription == "") ? "-" : strDescription
            };

            // Two configuration names share the same heat pump icon; any other string, including
            // null, falls to the placeholder picture.
            switch (strConfig)
            {
                case "CombinedConventionalBoiler_1":
                    oElement.Icon = Images.w_erz_konv_kessel_kombi;
                    break;
                case "CombinedHeatPump_1":
                    oElement.Icon = Images.w_erz_wp_kombi;
                    break;
                case "DecentralCombinedCHP_1":
                    oElement.Icon = Images.w_erz_kwk_kombi;
                    break;
                case "SolarCombined_1":
                    oElement.Icon = Images.w_erz_solar_kombi;
                    break;
                case "HeatPumpRVCombined_1":
                    oElement.Icon = Images.w_erz_wp_kombi;
                    break;
                default:
                    oElement.Icon = Images.nopic;
                    break;
            }

            // This master is created with kind 5, whereas entries added through
            // ClientAddCustomLibraryEntry use kind 1.
            BMMaster oMaster = new BMMaster(oElement, 5, strName, (strDescription == null || strDescription == "") ? "-" : strDescription);
            m_oLibGrpDHWGen.Document.AddChild(oMaster);
        }

        public void ClientAddCustomLibraryEntry(string strLibraryId,  string strBMId, string strName, 
            string strDescription, String strImage)
        {
            // Shorthand for adding an entry with all seven template filters set to zero.
            ClientAddCustomLibraryEntry(strLibraryId, strBMId, strName, strDescription, strImage,
                0,0,0,0,0,0,0);
        }

        /// <summary>
        /// Adds a template master, drawn as a rectangle filled with the given base64 image, to the
        /// custom library whose Tag equals strLibraryId. A null or empty name or description
        /// becomes "-". The seven integers are stored unchanged as the master's template filters.
        /// </summary>
        public void ClientAddCustomLibraryEntry(string strLibraryId, string strBMId, string strName,
            string strDescription, String strImage, int iEnumHeat, int iEnumDHW, int iEnumSolar,
            int iEnumEmission, int iEnumVentilation, int iEnumColdGenerator, int iEnumColdDistribution)
        {
            if (strName == null || strName == "")
                strName = "-";

            if (strDescription == null || strDescription == "")
                strDescription = "-";

            // Without any registered library the call throws; an unknown library id does not throw
            // but falls back to the first library registered.
            if (m_oListLibGrpTemplates.Count == 0)
                throw new Exception("ClientAddCustomLibraryEntry: No Libraries");

            NLibraryGroup oLibGrp = m_oListLibGrpTemplates[0] as NLibraryGroup;
            foreach (NLibraryGroup libGrp in m_oListLibGrpTemplates)
            {
                if ((libGrp.Tag as string) == strLibraryId)
                {
                    oLibGrp = libGrp as NLibraryGroup;
                    break;
                }
            }

            Bitmap oBitmap = null;

            // Without an image a blank 150 by 75 bitmap is used; otherwise the string must be
            // valid base64 image data, or Convert or FromStream throws.
            if (strImage == null || strImage == "")
            {
                oBitmap = new Bitmap(150, 75);
            }
            else
            {
                System.IO.MemoryStream ms =
                new System.IO.MemoryStream(System.Convert.FromBase64String(strImage));
                oBitmap = (Bitmap)Bitmap.FromStream(ms);
            }

            int iWidth = oBitmap.Width;
            int iHeight = oBitmap.Height;

            // The ratio comes from the original size, so scaling below keeps the proportions.
            float fRatio = (float)oBitmap.Width / (float)oBitmap.Height;

            // Only images larger than m_iMaxTemplateImageSize in either direction are reduced,
            // with the longer side set to that limit. With a limit of 100, a 300 by 150 bitmap has
            // ratio 2 and gives a 100 by 50 rectangle, and a 150 by 300 one gives 50 by 100. A
            // square image takes the width branch and ends at 100 by 100. Only the rectangle's
            // size changes; the bitmap keeps its pixels.
            if (oBitmap.Width > m_iMaxTemplateImageSize || oBitmap.Height > m_iMaxTemplateImageSize)
            {
                if (oBitmap.Height > oBitmap.Width)
                {
                    iHeight = m_iMaxTemplateImageSize;
                    iWidth = (int)(m_iMaxTemplateImageSize * fRatio);
                }
                else
                {
                    iWidth = m_iMaxTemplateImageSize;
                    iHeight = (int)(m_iMaxTemplateImageSize / fRatio);
                }
            }

            NRectangleShape oShape = new NRectangleShape(0, 0, iWidth, iHeight);
            oShape.Style.FillStyle = new NImageFillStyle(oBitmap);
            BMMaster oMaster = new BMMaster(oShape, strBMId, 1, strName, strDescription, oBitmap);
            
            oMaster.TemplateFilterColdDistribution = iEnumColdDistribution;
            oMaster.TemplateFilterColdGenerator = iEnumColdGenerator;
            oMaster.TemplateFilterDHW = iEnumDHW;
            oMaster.TemplateFilterEmission = iEnumEmission;
            oMaster.TemplateFilterHeat = iEnumHeat;
            oMaster.TemplateFilterSolar = iEnumSolar;
            oMaster.TemplateFilterVentilation = iEnumVentilation;
          
            // The Tag list is created by ClientAddCustomLibrary; the null check skips it for a
            // group whose Tag is not an ArrayList, while the master is still added to the
            // document.
            ArrayList array = oLibGrp.Document.Tag as ArrayList;
            if(array != null)
                array.Add(oMaster);
            oLibGrp.Document.AddChild(oMaster);
        }

        /// <summary>
        /// Starts a resync by remembering the overview's current elements as unsynced and preparing
        /// each connection on every layer. It must precede the ClientResync* calls, which throw
        /// while m_oUnsyncedElements is null.
        /// </summary>
        public void ClientBeginResyncWithHost()
        {
            m_oUnsyncedElements = m_oVariant.Overview.Children(BMFilters.FilterBMElement);

            foreach (NLayer currLayer in m_oVariant.Layers)
            {
                NNodeList list = currLayer.Children(BMFilters.FilterBMConnection);
                foreach (BMConnection wcd in list)
                {
                    // Siginalize resync
                    wcd.InitResync();
                    // Connections that have lost an endpoint are dropped from their layer at once.
                    if (wcd.FromElement == null || wcd.ToElement == null)
                        currLayer.RemoveChild(wcd);
                }
            }
        }

        /// <summary>
        /// Resyncs a generation unit. An unknown id is added to the overview only, without a
        /// sub-layer copy. A known generation element gets its name and info updated and is struck
        /// from the unsynced list so ClientEndResyncWithHost keeps it. A known id of another kind
        /// throws.
        /// </summary>
        public void ClientResyncGU(string strBMId, string strName, string strAdditionalInfo, int iType)
        {
            if (m_oUnsyncedElements == null)
                throw new Exception("BuildingModeller.ClientResyncGU : No resync in progress");

            BMElement me = BMStaticMethods.GetElement(m_oVariant.Overview,
                strBMId);

            // Add element?
            if (me == null)
            {
                // A newly added element was never in the snapshot, so returning here leaves
                // nothing to strike, and it survives the end of the resync.
                ClientAddBMElementGeneration(iType, m_oVariant.BMId,
                    strBMId, strName, strAdditionalInfo, false);
                return;
            }

            if (me is BMElementGeneration)
            {
                ClientChangeElement(m_oVariant.BMId, strBMId, strName,
                    strAdditionalInfo);

                // Delete from list
                if (m_oUnsyncedElements.Contains(me))
                    m_oUnsyncedElements.Remove(me);
            }
            else
                throw new Exception("BuildingModeller.ClientResyncGU : Not a generation unit");
        }

        /// <summary>
        /// Same pattern as ClientResyncGU for distribution circuits, with the kind checked against
        /// BMElementDistribution.
        /// </summary>
        public void ClientResyncDC(string strBMId, string strName, string strAdditionalInfo, int iType)
        {
            if (m_oUnsyncedElements == null)
                throw new Exception("BuildingModeller.ClientResyncDC : No resync in progress");

            BMElement me = BMStaticMethods.GetElement(m_oVariant.Overview,
                strBMId);

            // Add element?
            if (me == null)
            {
                ClientAddBMElementDistribution(iType, m_oVariant.BMId,
                    strBMId, strName, strAdditionalInfo, false);
                return;
            }

            if (me is BMElementDistribution)
            {
                ClientChangeElement(m_oVariant.BMId, strBMId, strName,
                    strAdditionalInfo);

                // Delete from list
                if (m_oUnsyncedElements.Contains(me))
                    m_oUnsyncedElements.Remove(me);
            }
            else
                throw new Exception("BuildingModeller.ClientResyncDC : Not a distribution circuit");
        }

        /// <summary>
        /// Same pattern as ClientResyncGU for technic circuits, with the kind checked against
        /// BMElementTechnic.
        /// </summary>
        public void ClientResyncTC(string strBMId, string strName, string strAdditionalInfo, int iType)
        {
            if (m_oUnsyncedElements == null)
                throw new Exception("BuildingModeller.ClientResyncTC : No resync in progress");

            BMElement me = BMStaticMethods.GetElement(m_oVariant.Overview,
                strBMId);

            // Add element?
            if (me == null)
            {
                ClientAddBMElementTechnic(iType, m_oVariant.BMId,
                    strBMId, strName, strAdditionalInfo, false);
                return;
            }

            if (me is BMElementTechnic)
            {
                ClientChangeElement(m_oVariant.BMId, strBMId, strName,
                    strAdditionalInfo);

                // Delete from list
                if (m_oUnsyncedElements.Contains(me))
                    m_oUnsyncedElements.Remove(me);
            }
            else
                throw new Exception("BuildingModeller.ClientResyncTC : Not a technic circuit");
        }

        /// <summary>
        /// Zone version of the resync step: a missing zone is added with its conditioning, profile
        /// and DHW flag, and an existing one has these updated through
        /// ClientChangeZoneConditioning. In mode 3, adding a zone to an overview that already has
        /// one throws inside ClientAddBMElementZone.
        /// </summary>
        public void ClientResyncZone(string strBMId, string strName, string strAdditionalInfo, int iStaticCond,
            int iACCond, string strUtilizationProfile, bool bDHW )
        {
            if (m_oUnsyncedElements == null)
                throw new Exception("BuildingModeller.ClientResyncZone : No resync in progress");

            BMElement me = BMStaticMethods.GetElement(m_oVariant.Overview,
                strBMId);

            // Add element?
            if (me == null)
            {
                ClientAddBMElementZone(iStaticCond, iACCond, strUtilizationProfile, bDHW,
                    m_oVariant.BMId, strBMId, strName, strAdditionalInfo, false);
                return;
            }

            if (me is BMElementZone)
            {
                ClientChangeZoneConditioning(m_oVariant.BMId, strBMId, iStaticCond, iACCond, 
                    strUtilizationProfile, bDHW, strName, strAdditionalInfo);
           
                // Delete from list
                if (m_oUnsyncedElements.Contains(me))
                    m_oUnsyncedElements.Remove(me);
            }
            else
                throw new Exception("BuildingModeller.ClientResyncZone : Not a zone");
        }

        /// <summary>
        /// Connections can only be added during a resync. An id not yet on the overview is
        /// connected between the two element ids, and an id already present throws, so each
        /// connection id can be sent only once per resync.
        /// </summary>
        public void ClientResyncConnection(string strBMId, string strFromId,
            string strToId, string strName, float fCoverage)
        {
            if (m_oUnsyncedElements == null)
                throw new Exception("BuildingModeller.ClientResyncConnection : No resync in progress");

            BMConnection me = BMStaticMethods.GetConnection(m_oVariant.Overview,
                strBMId);

            // Add connection?
            if (me == null)
            {
                ClientConnectBMElements(m_oVariant.BMId, strFromId,
                    strToId, strBMId, strName, fCoverage);
                return;
            }
            else
                throw new Exception("ClientResyncConnection : Connection already resynced");
                    
        }

        /// <summary>
        /// Finishes a resync in three passes. First, overview connections with null Coverages are
        /// disconnected by endpoint ids, which removes them from every layer. Next, connections on
        /// other layers with null Coverages are removed and their endpoints re-check plausibility.
        /// Last, every element left in the snapshot is deleted from all layers. Clearing
        /// m_oUnsyncedElements ends the resync, so later ClientResync* calls throw again.
        /// </summary>
        public void ClientEndResyncWithHost()
        {
            NNodeList list = m_oVariant.Overview.Children(BMFilters.FilterBMConnection);
            foreach (BMConnection wcd in list)
            {
                if (wcd.Coverages == null)
                {
                    ClientDisconnectBMElements(m_oVariant.BMId,
                        wcd.FromElement.BMId, wcd.ToElement.BMId);
                }
            }

            foreach (NLayer currLayer in m_oVariant.Layers)
            {
                // The overview was handled in the first pass through ClientDisconnectBMElements.
                if (currLayer.UniqueId == m_oVariant.Overview.UniqueId)
                    continue;

                list = currLayer.Children(BMFilters.FilterBMConnection);
                foreach (BMConnection wcd in list)
                {
                    if (wcd.Coverages == null)
                    {
                        // The endpoints are read before removal so both can re-check plausibility
                        // once the connection is gone.
                        BMElement from = wcd.FromElement;
                        BMElement to = wcd.ToElement;
                        currLayer.RemoveChild(wcd);
                        if (from != null)
                            from.CheckPlausibility();
                        if (to != null)
                            to.CheckPlausibility();
                    }
                }
            }

            // Remove all elements from overview that are not synced
            foreach (BMElement me in m_oUnsyncedElements)
                ClientDeleteBMElement(m_oVariant.BMId, me.BMId);

            m_oUnsyncedElements = null;
            view.SmartRefresh();
        }

        /// <summary>
        /// Starts building a new model: drops any loaded XML, begins initialisation and creates the
        /// first variant under the given id. m_bInit stays true, and is handed to every new
        /// connection, until ClientEndInitNewBM is called.
        /// </summary>
        public void ClientInitNewBM(string strVariantID, string strVariantName)
        {
            m_bInit = true;

            // Reset
            m_oLoadedXmlDoc = null;
            m_bInit = true;
            BeginInitBM();

            // Create Variant
            ClientAddVariant(strVariantName, strVariantID);
        }

        /// <summary>
        /// Ends initialisation and runs one reroute and check over everything added since
        /// ClientInitNewBM.
        /// </summary>
        public void ClientEndInitNewBM()
        {
            m_bInit = false;
            BMStaticMethods.PerformRerouteAndCheck();
        }

        public void ClientSetBMHost(IBuildingModellerHost oBM)
        {
            m_oBMHost = oBM;
        }

        /// <summary>
        /// Puts a warning supplied by the host on every copy of an element across the variant's
        /// layers. An unknown variant, or an id absent from the overview, is ignored, and layers
        /// without the element are skipped.
        /// </summary>
        public void ClientSetPlausibility(string strVariantId, string strBMId, 
            bool bIsCritical, string strMessage)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return;

            BMElement me = BMStaticMethods.GetElement(oV.Overview, strBMId);
            if (me == null)
                return;

            foreach (NLayer layer in oV.Layers)
            {
                me = BMStaticMethods.GetElement(layer, strBMId);
                if (me != null)
                {
                    me.ExternalCriticalWarning = bIsCritical;
                    me.ExternalWarningToolTip = strMessage;
                }
            }
        }

        /// <summary>
        /// Registers a variant. The first one becomes current and is set up through EndInitBM and
        /// LoadVariantFromXml. Later variants are only added to m_oVariantList.
        /// </summary>
        public void ClientAddVariant(string strName, string strBMId)
        {
            BMVariant oVariant = new BMVariant();
            oVariant.BMId = strBMId;
            oVariant.Name = strName;
            m_oVariantList.Add(oVariant);

            if (m_oVariant == null || m_oVariantList.Count == 1)
            {
                m_oVariant = oVariant;
                EndInitBM(false);
                LoadVariantFromXml(strBMId);
            }
        }

        /// <summary>
        /// Deletes a variant and reports whether anything was removed; a current variant must
        /// exist. The last remaining variant can't be deleted. Deleting the current one switches to
        /// the first in the list, clears the navigation tree and re-inits. Deleting another removes
        /// its XML first, and if no variant with that id is in memory, the XML result decides the
        /// return value.
        /// </summary>
        public bool ClientDeleteVariant(string strBMId)
        {
            // Current Variant
            if (m_oVariant.BMId == strBMId)
            {
                // Only one Variant
                if (m_oVariantList.Count == 1)
                    return false;

                m_oVariantList.Remove(m_oVariant);
                m_oVariant = m_oVariantList[0] as BMVariant;
                RemoveVariantFromXml(strBMId);
                navigationTree.Nodes.Clear();
                EndInitBM(false);
            }
            else
            {
                bool bValueReturned = RemoveVariantFromXml(strBMId);
                BMVariant oVariant = GetVariant(strBMId);
                if (oVariant == null)
                {
                    if (bValueReturned)
                        return true;
                    else
                        return false;
                }
                m_oVariantList.Remove(oVariant);
            }
            return true;
        }

        #region Zone Methods

        /// <summary>
        /// Adds a zone to the variant's overview and, when asked, a copy to the active sub-layer.
        /// The filter set holds 1, then AC conditioning, static conditioning and 1 or 0 for DHW; AC
        /// 2 and static 3 with DHW give {1, 2, 3, 1}. It returns false for an unknown variant, and
        /// in mode 3 it throws if the variant already has a zone.
        /// </summary>
        public bool ClientAddBMElementZone(int iStaticConditioning, int iACConditioning, 
            string strUtilizationProfile, bool bDHW, string strVariantId, string strElementId,
            string strName, string strAdditionalInfo, bool bAddSubView)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            if (m_iMode == 3 && oV.Overview.Children(BMFilters.FilterBMElementZone).Count != 0)
                throw new Exception("ClientAddBMElementZone(int iStaticConditioning, int iACConditioning, bool bDHW, string sVariantId, string sElementId, string sName, string sAdditionalInfo, bool bAddSubView)");

            int[] aFilterSet = { 1, iACConditioning, iStaticConditioning, 0 };
            if (bDHW)
                aFilterSet[3] = 1;
            
            BMElement me = oV.AddBMElement(aFilterSet, strElementId, strName, strAdditionalInfo, m_bDisplayGraphics, m_bDisplayAdditionalInfo);
            (me as BMElementZone).UtilizationProfile = strUtilizationProfile;

            UIAddTreeViewElement(me, oV.Overview);

            // While a new element is being dragged in and any of the five display filters is off,
            // the element is explicitly made visible on this layer.
            if (BMHistory.TransactionRecording == "Drag_New_Element")
            {
                if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                    UISetElementVisible(me, oV.Overview);
            }

            // Variant has no subviews
            if (bAddSubView && oV.Overview != oV.ActiveLayer)
            {
                me = me.ClonedElement();
                me.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
                me.DisplayGraphics = m_bDisplayGraphics;
                oV.ActiveLayer.AddChild(me);
                UIAddTreeViewElement(me, oV.ActiveLayer);
                if (BMHistory.TransactionRecording == "Drag_New_Element")
                {
                    if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                        UISetElementVisible(me, oV.ActiveLayer);
                }
            }

            // With m_bUsePoint set, the element that me now refers to is placed at m_oPoint.
            if (m_bUsePoint)
                me.Location = m_oPoint;

            // Both drag transactions record the same element id; any other transaction, or none,
            // records nothing.
            if (BMHistory.TransactionRecording == "Drag_New_Element")
                BMHistory.AddToTransaction(me.BMId, null);
            else if (BMHistory.TransactionRecording == "Drag_Template")
                BMHistory.AddToTransaction(me.BMId, null);

            UIInitViewData(me);

            return true;
        }

        #endregion

        #region Distribution Methods

        /// <summary>
        /// Same flow as ClientAddBMElementZone for distribution circuits, with filter set {2,
        /// iType} and no single-zone check.
        /// </summary>
        public bool ClientAddBMElementDistribution(int iType, string strVariantId,
            string strElementId, string strName, string strAdditionalInfo, bool bAddSubView)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            int[] aFilterSet = { 2, iType };
            BMElement me = oV.AddBMElement(aFilterSet, strElementId, strName, strAdditionalInfo, m_bDisplayGraphics, m_bDisplayAdditionalInfo);

            UIAddTreeViewElement(me, oV.Overview);
            if (BMHistory.TransactionRecording == "Drag_New_Element")
            {
                if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                    UISetElementVisible(me, oV.Overview);
            }

            // Variant has no subviews
            if (bAddSubView && oV.Overview != oV.ActiveLayer)
            {
                me = me.ClonedElement();
                me.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
                me.DisplayGraphics = m_bDisplayGraphics;
                oV.ActiveLayer.AddChild(me);
                UIAddTreeViewElement(me, oV.ActiveLayer);
                if (BMHistory.TransactionRecording == "Drag_New_Element")
                {
                    if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                        UISetElementVisible(me, oV.ActiveLayer);
                }
            }

            if (m_bUsePoint)
                me.Location = m_oPoint;

            if (BMHistory.TransactionRecording == "Drag_New_Element")
                BMHistory.AddToTransaction(me.BMId, null);
            else if (BMHistory.TransactionRecording == "Drag_Template")
                BMHistory.AddToTransaction(me.BMId, null);

            UIInitViewData(me);

            return true;
        }
        #endregion

        #region Generation Methods
        /// <summary>
        /// Returns true when an element of a single-instance type already exists: type 6 looks for
        /// a "GenerationType.PV" tree entry and type 5 for "GenerationType.Wind". Any other type
        /// never counts as present.
        /// </summary>
        private bool CheckForSingleton(int iType)
        {
            bool ret = false;
            switch (iType)
            {
                case 6:
                    ret = UITreeViewElementPresent("GenerationType.PV");
                    break;
                case 5:
                    ret = UITreeViewElementPresent("GenerationType.Wind");
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Same flow as ClientAddBMElementZone for generation units, with filter set {3, iType}. It
        /// returns false, before adding anything, when CheckForSingleton finds an existing element
        /// of a single-instance type.
        /// </summary>
        public bool ClientAddBMElementGeneration(int iType, string strVariantId, string strElementId, 
            string strName, string strAdditionalInfo, bool bAddSubView)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            if (CheckForSingleton(iType))
                return false;

            int[] aFilterSet = { 3, 
                                       iType};
            BMElement me = oV.AddBMElement(aFilterSet, strElementId, strName, strAdditionalInfo, m_bDisplayGraphics, m_bDisplayAdditionalInfo);

            UIAddTreeViewElement(me, oV.Overview);
            if (BMHistory.TransactionRecording == "Drag_New_Element")
            {
                if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                    UISetElementVisible(me, oV.Overview);
            }

            // Variant has no subviews
            if (bAddSubView && oV.Overview != oV.ActiveLayer)
            {
                me = me.ClonedElement();
                me.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
                me.DisplayGraphics = m_bDisplayGraphics;
                oV.ActiveLayer.AddChild(me);
                UIAddTreeViewElement(me, oV.ActiveLayer);
                if (BMHistory.TransactionRecording == "Drag_New_Element")
                {
                    if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                        UISetElementVisible(me, oV.ActiveLayer);
                }
            }

            if (m_bUsePoint)
                me.Location = m_oPoint;

            if (BMHistory.TransactionRecording == "Drag_New_Element")
                BMHistory.AddToTransaction(me.BMId, null);
            else if (BMHistory.TransactionRecording == "Drag_Template")
                BMHistory.AddToTransaction(me.BMId, null);

            UIInitViewData(me);

            return true;
        }
        #endregion

        #region Technic Methods

        /// <summary>
        /// Same flow as ClientAddBMElementZone for technic circuits, with filter set {4, iType}.
        /// </summary>
        public bool ClientAddBMElementTechnic(int iType, string strVariantId,
            string strElementId, string strName, string strAdditionalInfo, bool bAddSubView)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            int[] aFilterSet = { 4, iType };
            BMElement me = oV.AddBMElement(aFilterSet, strElementId, strName, strAdditionalInfo, m_bDisplayGraphics, m_bDisplayAdditionalInfo);

            UIAddTreeViewElement(me, oV.Overview);
            if (BMHistory.TransactionRecording == "Drag_New_Element")
            {
                if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                    UISetElementVisible(me, oV.Overview);
            }

            // Variant has no subviews
            if (bAddSubView && oV.Overview != oV.ActiveLayer)
            {
                me = me.ClonedElement();
                me.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
                me.DisplayGraphics = m_bDisplayGraphics;
                oV.ActiveLayer.AddChild(me);
                UIAddTreeViewElement(me, oV.ActiveLayer);
                if (BMHistory.TransactionRecording == "Drag_New_Element")
                {
                    if (!m_bHeat || !m_bDHW || !m_bCold || !m_bACS || !m_bACSTech)
                        UISetElementVisible(me, oV.ActiveLayer);
                }
            }

            if (m_bUsePoint)
                me.Location = m_oPoint;

            if (BMHistory.TransactionRecording == "Drag_New_Element")
                BMHistory.AddToTransaction(me.BMId, null);
            else if (BMHistory.TransactionRecording == "Drag_Template")
                BMHistory.AddToTransaction(me.BMId, null);

            UIInitViewData(me);

            return true;
        }
        #endregion

        #region Generic Element Methods
        /// <summary>
        /// Renames the in-memory variant only; an unknown id returns false.
        /// </summary>
        public bool ClientChangeVariantName(string strBMId, string strName)
        {
            BMVariant oV = GetVariant(strBMId);
            if (oV == null)
                return false;

            oV.Name = strName;

            return true;
        }

        /// <summary>
        /// The element is looked up on the overview, its tree entry there is removed, and then it
        /// is removed from every layer. An element present only on sub-layers is not found, so the
        /// call returns false.
        /// </summary>
        public bool ClientDeleteBMElement(string strVariantId, string strElementId)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            BMElement me = BMStaticMethods.GetElement(oV.Overview, strElementId);
            if (me == null)
                return false;
            
            UIRemoveTreeViewElement(strElementId, oV.Overview);

            foreach (NLayer currLayer in oV.Layers)
                BMStaticMethods.RemoveElementFromLayer(currLayer, strElementId);

            return true;
        }

        /// <summary>
        /// New connections are made on the overview layer only. The call returns false for an
        /// unknown variant or when AddConnectionToLayer returns null, and records the id during a
        /// "New_Connection" transaction.
        /// </summary>
        public bool ClientConnectBMElements(string strVariantId, string strFromId,
            string strToId, string strBMId,
            string strName, float fCoverage)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            // Only BM Overview Layer can make new connections
            NLayer oLayer = oV.Overview;

            BMConnection newConnection = BMStaticMethods.AddConnectionToLayer(
                oLayer, strFromId, strToId, strBMId, strName, fCoverage, m_bInit);
            if (newConnection == null)
                return false;

            if (BMHistory.TransactionRecording == "New_Connection")
                BMHistory.AddToTransaction(strBMId, null);

            UIInitViewData(newConnection);
            
            return true;
        }

        /// <summary>
        /// Disconnects by connection id: if the id exists on the overview, every layer's copy is
        /// updated with a null name and coverage -100 rather than removed.
        /// </summary>
        public bool ClientDisconnectBMElements(string strVariantId, string strBMId)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            NLayer oLayer = oV.Overview;
            BMConnection wcd = BMStaticMethods.GetConnection(oLayer,
                strBMId);

            if (wcd == null)
                return false;

            foreach (NLayer currLayer in oV.Layers)
                BMStaticMethods.UpdateConnection(currLayer, strBMId, null, -100);

            return true;
        }

        /// <summary>
        /// Disconnects by endpoints: if the overview has a connection between the two ids, it is
        /// removed from every layer.
        /// </summary>
        public bool ClientDisconnectBMElements(string strVariantId, string strFromId, string strToId)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            NLayer oLayer = oV.Overview;
            BMConnection wcd = BMStaticMethods.GetConnection(oLayer,
                strFromId, strToId);

            if (wcd == null)
                return false;

            foreach (NLayer currLayer in oV.Layers)
                BMStaticMethods.RemoveConnectionFromLayer(currLayer, strFromId, strToId);

            return true;
        }

        /// <summary>
        /// Updates or creates a connection by id. A missing id is created. With the same endpoints
        /// in either direction, only the name and coverage change on every layer, so an existing A
        /// to B called as B to A is updated in place. New endpoints, such as A to C, disconnect the
        /// old id and connect it again.
        /// </summary>
        public bool ClientChangeCoverage(string strVariantId, string strBMId, string strFromId,
            string strToId, string strName, float fCoverage)
        {
            BMVariant oV = GetVariant(strVariantId);
            if (oV == null)
                return false;

            NLayer oLayer = oV.Overview;
            BMConnection wcd = BMStaticMethods.GetConnection(oLayer,
                strBMId);

            // Connection does not exit, so add it
            if (wcd == null)
                return ClientConnectBMElements(strVariantId, strFromId, strToId, strBMId,
                     strName, fCoverage);

            // Only change connection properties, elements have stay the same
            if (((wcd.FromElement.BMId == strFromId) && (wcd.ToElement.BMId == strToId)) ||
                ((wcd.FromElement.BMId == strToId) && (wcd.ToElement.BMId == strFromId)))
            {
                foreach (NLayer currLayer in oV.Layers)
                    BMStaticMethods.UpdateConnection(currLayer, strBMId, strName, fCoverage);

                return true;
            }

            // Change of mind whilst adding element
            ClientDisconnectBMElements(strVariantId, strBMId);
            return ClientConnectBMElements(strVariantId, strFromId, strToId, strBMId, strName, fCoverage);
        }
        #endregion
    }
}
