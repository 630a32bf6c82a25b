/*
 * Builds the drag-and-drop component libraries, looks up variants, keeps the diagram's minimum
 * bounds matched to the view size, restores or removes a variant's saved layout in a loaded XML
 * document, and handles the context-menu commands of the modeller. InitLibraries first sets group
 * visibility by mode, then clears and refills the four main groups with fixed masters, and last
 * adds overview elements missing from the given subview as extra masters. LoadVariantFromXml finds
 * the in-memory variant through GetVariant, rebuilds its subviews and tab pages, writes per-view
 * positions, visibility and connection points from the XML, then deletes the consumed XML node.
 * Most add-element menu handlers run one host call inside a BMHistory transaction and do nothing
 * when m_oBMHost is null.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using RemObjects.Hydra;
using RemObjects.Hydra.System;
using RemObjects.Hydra.UserInterface;
using System.Runtime.InteropServices;
using System.Xml;

using Nevron.Dom;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;


namespace BuildingModeller
{
  public partial class BuildingModeller : VisualPlugin, IBuildingModeller
  {

    #region Implementation of IBuildingModeller

    #region auxiliary functions

    /// <summary>
    /// Rebuilds the library groups from scratch on every call: visibility first, then clearing,
    /// then fixed masters, then templates taken from oOverview. Because the four main groups are
    /// cleared before refilling, calling it again replaces their masters rather than duplicating
    /// them.
    /// </summary>
    private void InitLibraries(NLayer oOverview, NLayer oSubview)
    {
      // A null overview throws before any group is touched; a null or identical subview is
      // tolerated and only skips the template step at the end.
      if(null == oOverview)
      {
        throw new Exception("BuildingModeller.InitLibraries(NLayer pOverview, NLayer pSubview)");
      }
      // initialize library structure, must be adapted each time library structure changes

      // always show master element group of zones, distribution, generation and technics
      	m_oLibGrpZones.IsVisible = true;
  	    m_oLibGrpDist.IsVisible = true;
  	    m_oLibGrpGen.IsVisible = true;
  	    m_oLibGrpTech.IsVisible = true;

      // control master element visibility of group custom by mode , templates always visible instead
  	    foreach(NLibraryGroup oGroup in m_oListLibGrpTemplates)
        {
          // Every template group whose Tag is not the custom marker is shown; only the custom
          // group depends on the mode.
          if(((Control)oGroup).Tag != "m_LibGrpCustom")
  	        oGroup.IsVisible = true;
  	      else
  	      {
  	        // The custom group is visible in every mode except simple and advanced; for example,
  	        // in simple mode it is hidden.
  	        if(m_iMode != BMStaticMethods.MODE_SIMPLE &&
  		         m_iMode != BMStaticMethods.MODE_ADVANCED)
  		        oGroup.IsVisible = true;
  	        else
  		        oGroup.IsVisible = false;
  	      }
  	    }

  	// hide all not yet implemented elements for now
  	    m_oLibGrpHeatGen.IsVisible = false;
  	    m_oLibGrpHeatStore.IsVisible = false;
  	    m_oLibGrpColdGen.IsVisible = false;
  	    m_oLibGrpColdPrime.IsVisible = false;
  	    m_oLibGrpColdRecool.IsVisible = false;
  	    m_oLibGrpDHWGen.IsVisible = false;
  	    m_oLibGrpDHWStore.IsVisible = false;

      // clear all library nodes
  	    m_oLibGrpZones.Document.RemoveAllChildren();
  	    m_oLibGrpDist.Document.RemoveAllChildren();
  	    m_oLibGrpGen.Document.RemoveAllChildren();
  	    m_oLibGrpTech.Document.RemoveAllChildren();

      // fill in master elements
        // COMPONENTS ZONES
  	    BMMaster pMaster;
        // In simple mode no fixed zone master is added, so the zones group, still visible, can
        // only hold zones added by the template step below.
        if(m_iMode != BMStaticMethods.MODE_SIMPLE)
        {
  	      // Each master wraps a newly built element with a fresh GUID as BMId, so fixed masters
  	      // get new ids on every call.
  	      BMElementZone pZone = new BMElementZone(BMVariant.m_fScale);
  	      pZone.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
  	      pZone.DisplayGraphics = m_bDisplayGraphics;
          pZone.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pZone, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewZoneName"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpZones.Document.AddChild(pMaster);
        }
        // COMPONENTS DISTRIBUTION
        {
          // Seven distribution elements are built; the first six are added in every mode and the
          // seventh only outside simple and advanced modes.
          BMElementDistribution pDist = new BMElementDistribution(BMVariant.m_fScale);
	        pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pDist.DisplayGraphics = m_bDisplayGraphics;
        	pDist.Type = BMStaticMethods.DIST_HEAT;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameHeat"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpDist.Document.AddChild(pMaster);

        	// The same variable is reused for each master; every master receives its own new
        	// element, so no element is shared between masters.
        	pDist = new BMElementDistribution(BMVariant.m_fScale);
	        pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pDist.DisplayGraphics = m_bDisplayGraphics;
        	pDist.Type = BMStaticMethods.DIST_COLD;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameCold"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpDist.Document.AddChild(pMaster);

        	pDist = new BMElementDistribution(BMVariant.m_fScale);
	        pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
        	pDist.DisplayGraphics = m_bDisplayGraphics;
	        pDist.Type = BMStaticMethods.DIST_RESIDENTIAL_COLD;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameResidentialCold"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpDist.Document.AddChild(pMaster);

        	pDist = new BMElementDistribution(BMVariant.m_fScale);
	        pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
        	pDist.DisplayGraphics = m_bDisplayGraphics;
	        pDist.Type = BMStaticMethods.DIST_DHW;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameDHW"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpDist.Document.AddChild(pMaster);

		      pDist = new BMElementDistribution(BMVariant.m_fScale);
		      pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
		      pDist.DisplayGraphics = m_bDisplayGraphics;
		      pDist.Type = BMStaticMethods.DIST_AIR_HEAT;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameACHeat"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpDist.Document.AddChild(pMaster);

		      pDist = new BMElementDistribution(BMVariant.m_fScale);
		      pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
		      pDist.DisplayGraphics = m_bDisplayGraphics;
		      pDist.Type = BMStaticMethods.DIST_AIR;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameACCold"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpDist.Document.AddChild(pMaster);

		      pDist = new BMElementDistribution(BMVariant.m_fScale);
		      pDist.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
		      pDist.DisplayGraphics = m_bDisplayGraphics;
		      pDist.Type = BMStaticMethods.DIST_RV;
          pDist.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pDist, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewDCNameRV"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          // The RV master is always built but only added when the mode is neither simple nor
          // advanced; otherwise it is discarded.
          if(m_iMode != BMStaticMethods.MODE_SIMPLE && m_iMode != BMStaticMethods.MODE_ADVANCED)
            m_oLibGrpDist.Document.AddChild(pMaster);
        }

        // COMPONENTS GENERATION
        {
          // All seven generation masters (heat, cold, DHW, AC, RV, PV, wind) are added regardless
          // of mode.
          BMElementGeneration pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo; 
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_HEAT;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNameHeat"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);

        	pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_COLD;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNameCold"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);

        	pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_DHW;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNameDHW"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);

        	pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_AC;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNameAC"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);

        	pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_RV;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNameRV"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);

        	pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_PV;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNamePV"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);

        	pGen = new BMElementGeneration(BMVariant.m_fScale);
	        pGen.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pGen.DisplayGraphics = m_bDisplayGraphics;
        	pGen.Type = BMStaticMethods.GEN_WIND;
          pGen.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pGen, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewGUNameWind"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpGen.Document.AddChild(pMaster);
        }

        // COMPONENTS TECHNIC
        {
          // Heating coil, cooling coil and cooling machine masters are added in every mode; the RV
          // master below follows the same mode rule as the distribution RV.
          BMElementTechnic pTech = new BMElementTechnic(BMVariant.m_fScale);
	        pTech.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pTech.DisplayGraphics = m_bDisplayGraphics;
	        pTech.Type = BMStaticMethods.TECH_COIL_HEAT;
          pTech.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pTech, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewTCNameHeatingCoil"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpTech.Document.AddChild(pMaster);

        	pTech = new BMElementTechnic(BMVariant.m_fScale);
	        pTech.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pTech.DisplayGraphics = m_bDisplayGraphics;
	        pTech.Type = BMStaticMethods.TECH_COIL_COOL;
          pTech.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pTech, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewTCNameCoolingBattery"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpTech.Document.AddChild(pMaster);

        	pTech = new BMElementTechnic(BMVariant.m_fScale);
	        pTech.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
	        pTech.DisplayGraphics = m_bDisplayGraphics;
	        pTech.Type = BMStaticMethods.TECH_COOLING_MACHINE;
          pTech.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pTech, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewTCNameRefrigeratingMachine"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          m_oLibGrpTech.Document.AddChild(pMaster);

          pTech = new BMElementTechnic(BMVariant.m_fScale);
          pTech.DisplayAdditionalInfo = m_bDisplayAdditionalInfo;
          pTech.DisplayGraphics = m_bDisplayGraphics;
               pTech.Type = BMStaticMethods.TECH_RV;
          pTech.BMId = System.Guid.NewGuid().ToString();
          pMaster = new BMMaster(pTech, BMStaticMethods.LIBRARY_TEMPLATE, BMStaticMethods.GetLanguageString("NewTCNameRV"),BMStaticMethods.GetLanguageString("NewElementDragText"));
          if(m_iMode != BMStaticMethods.MODE_SIMPLE && m_iMode != BMStaticMethods.MODE_ADVANCED)
            m_oLibGrpTech.Document.AddChild(pMaster);
        }

        // fill in common template libraries
        if(null == oOverview || null == oSubview || oOverview == oSubview)
        {
          // Template masters need two distinct layers; without them only the fixed masters built
          // above remain.
          return;
        }
        // Both lists are restricted by BMFilters.FilterBMElement, so only those nodes are compared
        // and copied.
        NNodeList oOverviewList = oOverview.Children(BMFilters.FilterBMElement);
	      NNodeList oSubviewList = oSubview.Children(BMFilters.FilterBMElement);

	      // Each overview element whose BMId appears nowhere in the subview becomes a master.
	      // Example: overview ids {A, B, C} and subview ids {B} give masters for A and C. The
	      // nested scan costs overview count times subview count comparisons.
	      foreach(BMElement element1 in oOverviewList)
	      {
		      bool found = false;
		      foreach(BMElement element2 in oSubviewList)
		      {
			      if(element1.BMId == element2.BMId)
			      {
			      	found = true;
				      break;
			      }
		      }

		      if(!found)
		      {
				    // The master holds the result of ClonedElement, and its name and drag text
				    // come from the overview element's name and additional info; elements of any
				    // type other than the four checked are skipped.
				    BMElement element = element1.ClonedElement();
			    	if(element1 is BMElementZone)
			    	  m_oLibGrpZones.Document.AddChild(new BMMaster(element, 2,element1.ElementName, element1.ElementAdditionalInfo));
        		else if(element1 is BMElementDistribution)
			        m_oLibGrpDist.Document.AddChild(new BMMaster(element, 2,element1.ElementName, element1.ElementAdditionalInfo));
	        	else if(element1 is BMElementGeneration)
          	  m_oLibGrpGen.Document.AddChild(new BMMaster(element, 2,element1.ElementName, element1.ElementAdditionalInfo));
        		else if(element1 is BMElementTechnic)
			        m_oLibGrpTech.Document.AddChild(new BMMaster(element, 2,element1.ElementName, element1.ElementAdditionalInfo));
		      }
	      }

    }

    /// <summary>
    /// Returns null whenever there is no current variant, even if m_oVariantList holds a match.
    /// Otherwise the current variant is checked first, then the list in order, and the first match
    /// wins; null if no BMId equals strVariantId.
    /// </summary>
    private BMVariant GetVariant(string strVariantId)
    {
      if(null == m_oVariant)
      {
        return null;
      }
      if(m_oVariant.BMId == strVariantId)
      {
        return m_oVariant;
      }
      foreach(BMVariant oVariant in m_oVariantList)
      {
        if(strVariantId == oVariant.BMId)
        {
          return oVariant;
        }
      }
      return null;
    }

    /// <summary>
    /// Keeps the minimum auto-bounds of both the variant and the detail view equal to the visible
    /// area in diagram units. Example: an 800 x 600 view at zoom 2 gives 400 x 300. Nothing happens
    /// while no variant is loaded.
    /// </summary>
    private void view_SizeChanged(object sender, System.EventArgs e)
    {
      if(null != m_oVariant)
      {
        m_oVariant.AutoBoundsMinSize = new NSizeF(view.Width / m_fZoom, view.Height / m_fZoom);
        m_oDetailView.AutoBoundsMinSize = new NSizeF(view.Width / m_fZoom, view.Height / m_fZoom);
      }
    }

    /// <summary>
    /// Deletes one variant's node from the loaded document. Returns false when the document, its
    /// first child or that child's next sibling is missing, or when no child carries a matching
    /// bmid; true only after removal.
    /// </summary>
    private bool RemoveVariantFromXml(string strVariantId)
    {
      if(null == m_oLoadedXmlDoc)
      {
        return false;
      }
      if(null == m_oLoadedXmlDoc.FirstChild)
      {
        return false;
      }
      if(null == m_oLoadedXmlDoc.FirstChild.NextSibling)
      {
        return false;
      }
      // The variants container is taken to be the second top-level node; every child in it must be
      // an element with a bmid attribute for the loop to work.
      XmlElement variants = (XmlElement)m_oLoadedXmlDoc.FirstChild.NextSibling;
      XmlElement variant = null;
      string strId = null;
      foreach(XmlElement xe in variants.ChildNodes)
      {
        strId = xe.Attributes["bmid"].Value;
        if(strId == strVariantId)
        {
          variant = xe;
          break;
        }
      }
      if(null == variant)
      {
        return false;
      }
      variants.RemoveChild(variant);
      return true;
    }

    /// <summary>
    /// Restores the layout of a variant that already exists in memory from its XML node, then
    /// removes that node, so a second call with the same id finds nothing and returns false. Any
    /// exception on the way ends in the catch blocks and a false result.
    /// </summary>
    private bool LoadVariantFromXml(string strVariantId)
    {
      if(null == m_oLoadedXmlDoc)
      {
        return false;
      }
      try
      {
        // Unlike RemoveVariantFromXml, missing nodes are not checked here; a missing container
        // throws and is handled by the catch below.
        XmlElement variants = (XmlElement) m_oLoadedXmlDoc.FirstChild.NextSibling,
        variant = null;
        BMVariant bmvariant = null;
        BMElement element;
        BMConnection connection;
        string strId;
        int iView;

        // german culture (here used for floating point decimal point representation)
        CultureInfo ci = CultureInfo.CreateSpecificCulture("de-DE");

        //first extract variant specified by strVariantId from document -> variant
        foreach(XmlElement xe in variants.ChildNodes)
        {
          strId = xe.Attributes["bmid"].Value;
          if(strId == strVariantId)
          {
            // The XML node alone is not enough: without a matching in-memory variant (or with no
            // current variant at all) the method returns false before changing anything.
            bmvariant = GetVariant(strId);
            variant = xe;
            break;
          }
        }
        if(null == bmvariant)
        {
          return false;
        }

        // delete all existing subviews
        for(int i = bmvariant.Subviews.Length - 1; i >= 0; i--)
        {
          // Subviews are removed from the last index down so each removal leaves the indices still
          // to visit unchanged.
          bmvariant.RemoveView(i);
        }

        // create the new subviews
        foreach(XmlElement xe in variant.GetElementsByTagName("views")[0].ChildNodes)
        {
          // Subviews are recreated in document order, so XML position i becomes subview index i,
          // matching the per-view data indices read below.
          bmvariant.AddView(xe.Attributes["name"].Value);
        }

        // Tab 0 is never removed, only renamed below. All tabs but the first are dropped and the
        // next block re-adds them. Example: 3 tabs and 2 subviews leave 1 tab, then Subviews[1]
        // is added, giving 2 tabs.
        if(xtraTabControl1.TabPages.Count > 1)
        {
          for(int i = xtraTabControl1.TabPages.Count-1; i > 0; i--)
          {
            xtraTabControl1.TabPages.RemoveAt(i);
          }
        }
        // Subviews are added from index 1 because Subviews[0] belongs to the tab kept at index 0.
        if(xtraTabControl1.TabPages.Count < bmvariant.Subviews.Length)
        {
          for(int i = 1; i < bmvariant.Subviews.Length; i++)
          {
            xtraTabControl1.TabPages.Add(bmvariant.Subviews[i]);
          }
        }
        // The first views entry must exist; with an empty views list this index throws and the
        // catch path runs.
        xtraTabControl1.TabPages[0].Text = bmvariant.Subviews[0];

        // create elements and connections
        foreach(XmlElement xe in variant.GetElementsByTagName("elements")[0].ChildNodes)
        {
          // Elements whose bmid is not found in the overview are skipped. For found ones,
          // viewcount sizes ViewData and each child fills the next index in document order, so the
          // number of children must not exceed viewcount.
          element = BMStaticMethods.GetElement(bmvariant.Overview, xe.Attributes["bmid"].Value);
          if(element != null)
          {
            element.InitViewData(int.Parse(xe.Attributes["viewcount"].Value));
            iView = 0;
            foreach(XmlElement vdata in xe.ChildNodes)
            {
              // Coordinates are parsed with the German culture, where a comma is the decimal
              // separator: "12,5" becomes 12.5.
              element.ViewData[iView].Location = new NPointF(
                float.Parse(vdata.Attributes["X"].Value, ci),
                float.Parse(vdata.Attributes["Y"].Value, ci)                );
              // Only the exact value "1" makes a view visible; any other value hides it.
              if(vdata.Attributes["visible"].Value == "1")
                element.ViewData[iView].Visible = true;
              else
                element.ViewData[iView].Visible = false;
              iView++;
            }
          }
        }
        foreach(XmlElement xc in variant.GetElementsByTagName("connections")[0].ChildNodes)
        {
          // Connections are restored like elements; for each view, pointcount sizes the point
          // array and the child points fill it in order, so there must be no more points than
          // pointcount.
          connection = BMStaticMethods.GetConnection(bmvariant.Overview, xc.Attributes["bmid"].Value);
          if(connection != null)
          {
            connection.InitViewData(int.Parse(xc.Attributes["viewcount"].Value));
            iView = 0;
            foreach(XmlElement cdata in xc.ChildNodes)
            {
              if(cdata.Attributes["visible"].Value == "1")
                connection.ViewData[iView].Visible = true;
              else
                connection.ViewData[iView].Visible = false;
              connection.ViewData[iView].Points = new NPointF[int.Parse(cdata.Attributes["pointcount"].Value)];
              int i=0;
              foreach(XmlElement cp in cdata.ChildNodes)
              {
                connection.ViewData[iView].Points[i] = new NPointF(
                  float.Parse(cp.Attributes["X"].Value, ci),
                  float.Parse(cp.Attributes["Y"].Value, ci));
                i++;
              }
              iView++;
            }
          }
        }

        // configure current tabs
        UIInitView(xtraTabControl1.SelectedTabPageIndex);

        // refresh nevron view control
        view.SmartRefresh();

        // initialize navigation nodes for loaded variante
        if(navigationTree.Nodes.Count > 0)
        {
          // The root navigation node is renamed to the current variant's subview name at the
          // selected tab index and linked to that tab page through its Tag.
          navigationTree.Nodes[0].Text = navigationTree.Nodes[0].Name = m_oVariant.Subviews[xtraTabControl1.SelectedTabPageIndex];
          navigationTree.Nodes[0].Tag = xtraTabControl1.SelectedTabPage;
        }

        // delete loaded variant from document
        variants.RemoveChild(variant);
        // The variant's node has already been removed from the document at this point, so success
        // also consumes the saved data.
        return true;
      }
      catch (Exception)
      {
        //try to reinitialize and exit on failure
        try
        {
          // First recovery attempt: restart initialisation fully with BeginInitBM and
          // EndInitBM(true); the result is still false.
          BeginInitBM();
          EndInitBM(true);
          view.SmartRefresh();
          return false;
        }
        catch (Exception)
        {
          // create empty document and exit
          BeginInitBM();
          // If the first recovery also throws, only BeginInitBM is called before refreshing; both
          // paths report false.
          view.SmartRefresh();
          return false;
        }
      }
    }
    #endregion

    #region EVENTS
    #region menu and toolbar event methods

    /// <summary>
    /// Unlike the add-element handlers below, this one does not check m_oBMHost.
    /// </summary>
    private void contextMenuAddSubviewItem_Click(object sender, System.EventArgs e)
    {
      UIAddNewSubView();
    }

    /// <summary>
    /// Each add-element handler in this group follows one pattern: skip when there is no host,
    /// otherwise wrap a single host creation call in a history transaction named "Drag_New_Element"
    /// so it can be undone as one step.
    /// </summary>
    private void contextMenuAddTCHeatingCoilItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateTC(BMStaticMethods.TECH_COIL_HEAT);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddTCCoolingItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateTC(BMStaticMethods.TECH_COIL_COOL);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddTCCoolingMachineItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateTC(BMStaticMethods.TECH_COOLING_MACHINE);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddDCHeatItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateDC(BMStaticMethods.DIST_HEAT);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddDCColdItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateDC(BMStaticMethods.DIST_COLD);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddDCResidentialCoolingItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateDC(BMStaticMethods.DIST_RESIDENTIAL_COLD);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddDCDHWItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateDC(BMStaticMethods.DIST_DHW);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddDCHeatAirItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateDC(BMStaticMethods.DIST_AIR_HEAT);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddDCColdAirItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateDC(BMStaticMethods.DIST_AIR);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddGUHeatItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateGU(BMStaticMethods.GEN_HEAT);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddGUColdItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateGU(BMStaticMethods.GEN_COLD);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddGUDHWItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateGU(BMStaticMethods.GEN_DHW);
        BMHistory.CommitTransaction();
      }
    }

    private void contextMenuAddGUACItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateGU(BMStaticMethods.GEN_AC);
        BMHistory.CommitTransaction();
      }
    }

    /// <summary>
    /// Zones created from the menu always use ZONE_AREA with LOAD_CONSTANT_TEMPERATURE and false as
    /// the third argument.
    /// </summary>
    private void contextMenuAddZoneItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BMHistory.StartTransaction("Drag_New_Element");
        m_oBMHost.CreateZone(BMStaticMethods.ZONE_AREA, BMStaticMethods.LOAD_CONSTANT_TEMPERATURE, false);
        BMHistory.CommitTransaction();
      }
    }
    
    /// <summary>
    /// Adding the multi-selection to the templates requires a host; without one the click is
    /// ignored.
    /// </summary>
    private void contextMenuMultiSelectionAddToTemplatesItem_Click(object sender, System.EventArgs e)
    {
      if(m_oBMHost != null)
      {
        BuildingModeller_templateAdded();
      }
    }

    private void contextMenuMultiSelectionDeleteAllItem_Click(object sender, System.EventArgs e)
    {
      UIDeleteSelection();
    }

    /// <summary>
    /// Needs both the master remembered for the library context menu and a host; the template is
    /// inserted by its BMId.
    /// </summary>
    private void contextMenuLibraryAddFromTemplateItem_Click(object sender, System.EventArgs e)
    {
      if(m_oLibraryContextMenuMaster == null || m_oBMHost == null) return;
      
      BuildingModeller_templateInserted(m_oLibraryContextMenuMaster.BMId);
    }

    /// <summary>
    /// Removal happens in three places in order: the ArrayList kept in the expanded group's
    /// Document.Tag, the library document itself, and the host's template database. The Tag must
    /// hold an ArrayList for the first step to work.
    /// </summary>
    private void contextMenuLibraryDeleteTemplateItem_Click(object sender, System.EventArgs e)
    {
      if(m_oLibraryContextMenuMaster == null || m_oBMHost == null) return;

      (libraryBrowser.ExpandedGroup.Document.Tag as ArrayList).Remove(m_oLibraryContextMenuMaster);
      libraryBrowser.ExpandedGroup.Document.RemoveChild(m_oLibraryContextMenuMaster);
      m_oBMHost.RemoveTemplateFromDB(m_oLibraryContextMenuMaster.BMId);
    }

    /// <summary>
    /// Requests a further connection between the same two elements as the connection under the
    /// context menu; the shape is cast to BMConnection, so it must be one.
    /// </summary>
    private void contextMenuConnectionAddSubConnectionItem_Click(object sender, System.EventArgs e)
    {
      if(null == m_oContextMenuShape || m_oBMHost == null) return;

      BuildingModeller_connected(((BMConnection)m_oContextMenuShape).FromElement, ((BMConnection)m_oContextMenuShape).ToElement);
    }

    private void contextMenuConnectionCoveragesItem_Click(object sender, System.EventArgs e)
    {
      if(null == m_oContextMenuShape || m_oBMHost == null) return;
      
      // The coverage dialog is modal; coverage changes reach BuildingModeller_coverageChanged
      // through the event, and the popup is disposed once the dialog closes.
      BMEnterCoveragePopup popup = new BMEnterCoveragePopup(m_oContextMenuShape as BMConnection,m_oVariant);
      popup.coverageChanged += new BMEnterCoveragePopup.CoverageChanged(BuildingModeller_coverageChanged);
	      	popup.ShowDialog();
	      	popup.Dispose();
    }

    /// <summary>
    /// Needs no host. Checking switches routing to Always and reroutes at once only when it was not
    /// already Always; unchecking sets Never without rerouting, so the current path is kept.
    /// </summary>
    private void contextMenuConnectionRoutingItem_CheckedChanged(object sender, System.EventArgs e)
    {
      if(null == m_oContextMenuShape) return;
      
      if(contextMenuConnectionRoutingItem.Checked)
      {
        if(((BMConnection)m_oContextMenuShape).RerouteAutomatically != RerouteAutomatically.Always)
        {
          ((BMConnection)m_oContextMenuShape).RerouteAutomatically = RerouteAutomatically.Always;
          ((BMConnection)m_oContextMenuShape).Reroute();
        }
      }
      else
        ((BMConnection)m_oContextMenuShape).RerouteAutomatically = RerouteAutomatically.Never;
    }

    /// <summary>
    /// Deleting a connection goes through the same selection-deletion path as the multi-selection
    /// delete command.
    /// </summary>
    private void contextMenuConnectionDeleteConnectionItem_Click(object sender, System.EventArgs e)
    {
      UIDeleteSelection();
    }

    private void contextMenuTreeDeleteSubviewItem_Click(object sender, System.EventArgs e)
    {
    }

    #endregion
    #endregion
    #endregion

  }
}
