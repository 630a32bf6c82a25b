/*
 * Keeps the plugin's screen state in step with the model. It lays out the detail view in columns
 * and moves removed scheme elements into library groups as masters. It inserts, removes and
 * check-marks navigation tree nodes, and saves and restores per-subview positions, visibility and
 * connection routes. Every element and connection on the overview holds one ViewData slot per tab
 * page of xtraTabControl1, addressed by the same index, so adding or removing a subview must
 * change the slots, the variant's views and the tab pages together. m_bUpdateCheckMarks is cleared
 * while check marks are being rebuilt, so that a nested UIInitView skips its own rebuild.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

// Components
using RemObjects.Hydra;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Nevron.Dom;

// BM components
using BuildingModeller.Controls;
using BuildingModeller.Forms;


using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;


namespace BuildingModeller
{
	/// <summary>
	/// Summary description for Plugin.
	/// </summary>
	public partial class BuildingModeller : VisualPlugin, IBuildingModeller
	{
        #region IBuildingModeller Member

        //
        // Lay outs detail view by element type in columns with same spacing as container
        // unsed lib groups will be discarded
        //
        private void                UIPerformDetailViewLayout()
		{			
			// Every child of the active layer is cast to BMSubElement by both foreach loops, so
			// any other node type throws InvalidCastException.
			NNodeList oChildren = m_oDetailView.ActiveLayer.Children(null);
			float fSpacingY = BMVariant.m_fSpacingY * BMVariant.m_fScale;
			float fSpacingX = BMVariant.m_fSpacingX * BMVariant.m_fScale;
			float fLeftBorder = 5;
    
			float fMaxXDist = 0.0f;
			float fMaxXZones = 0.0f;
			float fMaxXGen = 0.0f;
			float fMaxXHWG = 0.0f;
			
			// The first pass only records which type groups occur: a group's column gets width
			// fSpacingX once and stays 0 if none of its types is present, so unused groups take no
			// horizontal space.
			foreach(BMSubElement oSubCon in oChildren)
			{
				switch (oSubCon.Type)
				{
				case 1:
				case 7:
					if( fMaxXDist == 0.0f)
						fMaxXDist = fSpacingX;

					break;

				case 2:
				case 6:
				case 3:
					if( fMaxXZones == 0.0f)
						fMaxXZones = fSpacingX;

					break;

				case 4:
					if( fMaxXGen == 0.0f)
						fMaxXGen = fSpacingX;

					break;

				case 5:
					if( fMaxXHWG == 0.0f)
						fMaxXHWG = fSpacingX;

					break;
				}
			}
            
			// The widths become left edges, each column starting after the columns to its left.
			// With scaled spacing 100 and only types 2 and 5 present: fMaxXZones=100, the others
			// 0, so the type 5 column sits at 5+100+0+0=105 and the type 2 column at 5. The
			// right-hand sides read the widths before the assignments overwrite them, so this
			// order must stay.
			fMaxXHWG = fLeftBorder + fMaxXZones + fMaxXDist + fMaxXGen;
			fMaxXGen = fLeftBorder + fMaxXZones + fMaxXDist;
			fMaxXDist = fLeftBorder + fMaxXZones;
			fMaxXZones = fLeftBorder;

			// Separate row counters per column, so each column stacks its own members from the
			// top.
			int iXDist = 0, iXZones = 0;
			int iXGen = 0;
			int iXHWG = 0;
      
			foreach(BMSubElement oSubCon in oChildren)
			{
				switch (oSubCon.Type)
				{
				case 1:
				case 7:
				{
					// Row y is the border plus the running index times fSpacingY. The third member
					// of a column lands at 5+2*fSpacingY.
					oSubCon.Location = new NPointF(fMaxXDist,  fLeftBorder + iXDist++ * fSpacingY);
					break;
				}
				case 2:
				case 6:
				case 3:
					{
						oSubCon.Location = new NPointF(fMaxXZones, fLeftBorder + iXZones++ * fSpacingY);
						break;
					}
				case 4:
				{
					oSubCon.Location = new NPointF(fMaxXGen,  fLeftBorder + iXGen++ * fSpacingY);
					break;
				}
				case 5:
				{
					oSubCon.Location = new NPointF(fMaxXHWG,  fLeftBorder + iXHWG++ * fSpacingY);
					break;
				}
				}
			}
			view.Refresh();
		}
        	
        /// <summary>
        /// removes graphical elment from scheme and adds its to library if it is not hot spot
        /// </summary>
        /// <param name="oElement"></param>
		private void        UIRemoveElementAndAddToLibrary(BMElement oElement)
		{
		
			if(oElement == null)
				return;
			// Sub-elements are not taken off the layer here. A combined copy with the same BMId is
			// built and placed in the DHW generator library group, and the method returns early.
			if(oElement is BMSubElement)
			{
				BMSubElement newDHWG = new BMSubElement(BMVariant.m_fScale);
				newDHWG.BMId = oElement.BMId;
				newDHWG.Type = 2;
				newDHWG.Configuration = (oElement as BMSubElement).Configuration;
				newDHWG.Combined = true;
				
				newDHWG.DisplayGraphics = oElement.DisplayGraphics;
				newDHWG.DisplayAdditionalInfo = oElement.DisplayAdditionalInfo;
				newDHWG.ElementName = oElement.ElementName;
			
				string strInfo = oElement.ElementAdditionalInfo;
				// Null or empty additional info is replaced by "-". The same string goes into the
				// master as well as the copy.
				if(oElement.ElementAdditionalInfo == null || oElement.ElementAdditionalInfo == "")
					strInfo = "-";
				
				
				newDHWG.ElementAdditionalInfo = strInfo;
				
				// The icon is chosen by exact configuration string, and any configuration not
				// listed gets the nopic image.
				switch(newDHWG.Configuration)
				{
					case "CombinedConventionalBoiler_1":
						newDHWG.Icon = Images.w_erz_konv_kessel_kombi;
						break;
					case "CombinedHeatPump_1":
						newDHWG.Icon = Images.w_erz_wp_kombi;
						break;
					case "DecentralCombinedCHP_1":
						newDHWG.Icon = Images.w_erz_kwk_kombi;
						break;
					case "SolarCombined_1":
						newDHWG.Icon = Images.w_erz_solar_kombi;
						break;
					case "HeatPumpRVCombined_1":
						newDHWG.Icon = Images.w_erz_wp_kombi;
						break;
					default:
						newDHWG.Icon = Images.nopic;
						break;
				};
				
				BMMaster oMaster = new BMMaster(newDHWG, BMConstants.cDHWGenerator, newDHWG.ElementName, strInfo);
				m_oLibGrpDHWGen.Document.AddChild(oMaster);
				return;
			}
			// Type is not hot spot
			// Remove from layer
			BMStaticMethods.RemoveElementFromLayer(m_oVariant.ActiveLayer, oElement);
			
			// if type is not hot spot
			if(m_oVariant.ActiveLayerUniqueId != m_oVariant.Overview.UniqueId)
			{
				
				// Masters are added only when the active layer is not the overview. Types are
				// matched with GetType, so a subclass of these element types is removed from the
				// layer but not added to any library group.
				if(oElement.GetType() == typeof(BMElementZone))
				{	// Add Zone to Library
					m_oLibGrpZones.Document.AddChild(new BMMaster(oElement, 2, oElement.ElementName, oElement.ElementAdditionalInfo));
				}
				else if (oElement.GetType() == typeof(BMElementDistribution))
				{	
					// Add Distribution to Library
					m_oLibGrpDist.Document.AddChild(new BMMaster(oElement, BMConstants.cDISTRIBUTION, oElement.ElementName, oElement.ElementAdditionalInfo));
				}
				else if(oElement.GetType() == typeof(BMElementGeneration))
				{	// Add Generation to Library
					m_oLibGrpGen.Document.AddChild(new BMMaster(oElement, 2, oElement.ElementName, oElement.ElementAdditionalInfo));
				}
				else if(oElement.GetType() == typeof(BMElementTechnic))
				{	// Add Technic to Library
					m_oLibGrpTech.Document.AddChild(new BMMaster(oElement, 2, oElement.ElementName, oElement.ElementAdditionalInfo));
				}
			}
		}
        
		/// <summary>
		/// Depth-first search that shares its result through oNodes[0] and the ref flag. A node
		/// counts as a hit only if its string Tag equals strTagName and it has at least one child,
		/// and that first child is what gets stored. After a hit, the remaining recursive calls
		/// return at once.
		/// </summary>
		private void        UITreeViewGetNode(TreeNode oNode, TreeNode[] oNodes, string strTagName, ref bool bFound)
		{
			if(!bFound)
			{
				if(oNode.Tag != null && oNode.Tag is String)
				{
					String strTag = oNode.Tag as String;
					
					if(strTag.Equals(strTagName))
					{
						if(oNode.Nodes.Count>0){
							oNodes[0] = oNode.Nodes[0];
							bFound = true;
							return;
	}
					}
					
				}
				
				foreach(TreeNode oNodeChild in oNode.Nodes)
				{
					UITreeViewGetNode(oNodeChild, oNodes, strTagName, ref bFound);
				}
			}
		}
		
        /// <summary>
        /// Check if a specific element type is already present in navigation tree
        /// </summary>
        /// <param name="strTagName"></param>
        /// <returns></returns>
        private bool        UITreeViewElementPresent(string strTagName)
		{
			// A one-element array acts as an out slot that the recursive search fills. The tree
			// must already have a root node for the Nodes[0] access to succeed.
			TreeNode[] oNodes = new TreeNode[1];
			bool bFound = false;

			// node 0 is always the root node
			UITreeViewGetNode(navigationTree.Nodes[0], oNodes, strTagName, ref bFound);

			// Presence means some node with this tag has a child. A tagged group node with no
			// children reports false.
			if(oNodes[0] == null)
				return false;
			else
				return true;
		}        
        
		// UIAddTreeViewElement
		// adds tree element to end of list
		// performs sorting at the same time
		private void        UIAddTreeViewElement(BMElement oElement, NLayer oLayer)
		{
			// Don't add treeview element if it is not in overview mode
			if(m_oVariant.Overview.UniqueId != oLayer.UniqueId)
				return;
			
			bool bInsert = true;
			int  iPos = 0;
			

			
			bInsert = true;
			iPos = 0;

			TreeNode oNodeRoot = navigationTree.Nodes[0];
			TreeNode oNodeParent = null;

			// insert zone to fist position always
			foreach(TreeNode oNode in oNodeRoot.Nodes)
			{
				// Reaching the zone group either ends the search for zones or skips it entirely,
				// so the zone group's children are never matched against other element kinds.
				if ((string)oNode.Tag == "BMElementZone")
				{
					if (!(oElement is BMElementZone)) 
                        continue;
					oNodeParent = oNode;
					break;
				}

				// handle sub branches by type
				foreach(TreeNode oChildNode in oNode.Nodes)
				{						
					// A distribution, generation or technic element finds its parent among the
					// child nodes of its kind's top-level group, matching both the child's tag
					// string and the element's Type value. The break leaves only this inner loop.
					// Later top-level nodes are still visited, but their Tag differs, so
					// oNodeParent stays set.
					if(oElement is BMElementDistribution && (string)oNode.Tag == "BMElementDistribution")
					{	
						if((string)oChildNode.Tag == "DistributionType.Heat" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.Heat)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "DistributionType.DHW" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.DHW)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "DistributionType.Cold" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.Cold)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "DistributionType.ResidentialCold" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.ResidentialCold)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "DistributionType.ACHeat" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.ACHeat)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "DistributionType.ACCold" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.ACCold)
						{
							oNodeParent = oChildNode;
							break;
						}
                        else if((string)oChildNode.Tag == "DistributionType.HeatAirRV" && (oElement as BMElementDistribution).Type == BMConstants.DistributionType.HeatAirRV)
                        {
                            oNodeParent = oChildNode;
                            break;
                        }
					}
					 
					if (oElement is BMElementGeneration && (string)oNode.Tag == "BMElementGeneration")
					{
						if((string)oChildNode.Tag == "GenerationType.Heat" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.Heat)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "GenerationType.DHW" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.DHW)
						{
							oNodeParent = oChildNode;
							break;
						}
                        else if((string)oChildNode.Tag == "GenerationType.Cold" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.Cold)
                        {
                            oNodeParent = oChildNode;
                            break;
                        }
                        else if((string)oChildNode.Tag == "GenerationType.AC" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.AC)
                        {
                            oNodeParent = oChildNode;
                            break;
                        }
						else if((string)oChildNode.Tag == "GenerationType.RV" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.RV)
						{
							oNodeParent = oChildNode;
							break;
						}
                        else if((string)oChildNode.Tag == "GenerationType.PV" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.PV)
                        {
                            oNodeParent = oChildNode;
                            break;
                        }
						else if((string)oChildNode.Tag == "GenerationType.Wind" && (oElement as BMElementGeneration).Type == BMConstants.GenerationType.Wind)
						{
							oNodeParent = oChildNode;
							break;
						}
					}
					 
					if (oElement is BMElementTechnic && (string)oNode.Tag == "BMElementTechnic")
					{
						if((string)oChildNode.Tag == "TechnicType.HeatingCoil" && (oElement as BMElementTechnic).Type == BMConstants.TechnicType.HeatingCoil)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "TechnicType.CoolingBattery" && (oElement as BMElementTechnic).Type == BMConstants.TechnicType.CoolingBattery)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "TechnicType.HeatWaterRV" && (oElement as BMElementTechnic).Type == BMConstants.TechnicType.HeatWaterRV)
						{
							oNodeParent = oChildNode;
							break;
						}
						else if((string)oChildNode.Tag == "TechnicType.RefrigeratingMachine" && (oElement as BMElementTechnic).Type == BMConstants.TechnicType.RefrigeratingMachine)
						{
							oNodeParent = oChildNode;
							break;
						}
					}
				}
			}
			
			// return if not found any place for the name tag
			if(oNodeParent == null)
				return;

			// Child nodes must be always sorted by element names
			foreach(TreeNode oNode in oNodeParent.Nodes)
			{
				// search if exist always already id
				if((oNode.Tag as BMElement).BMId == oElement.BMId)
				{
					bInsert = false;
					break;
				}

				// Nodes are kept in ascending order of name as decided by string.CompareTo. One
				// pass both stops on an existing node with the same BMId, which prevents a
				// duplicate, and inserts before the first name that sorts after the new one. With
				// children "Alpha","Gamma" and new "Beta", iPos reaches 1 and Beta goes between
				// them.
				if(oNode.Text.CompareTo(oElement.ElementName)>0)
				{
					TreeNode oNodeHit = new TreeNode();
					oNodeHit.Name = oNodeHit.Text = oElement.ElementName;
					oNodeHit.Tag = oElement;
					oNodeParent.Nodes.Insert(iPos, oNodeHit);
					// The new node takes the parent's check state, and the element's visibility is
					// set to match it, so tree and diagram agree.
					oNodeHit.Checked = oNodeParent.Checked;
					oElement.Visible = oNodeHit.Checked;
					bInsert = false;
					break;
	}

				iPos++;
			}

			// No later name was found, so the node is appended at the end.
			if(bInsert)
			{
				TreeNode oNodeHit = new TreeNode();
				oNodeHit.Name = oNodeHit.Text = oElement.ElementName;
				oNodeHit.Tag = oElement;
				oNodeParent.Nodes.Add(oNodeHit);
				oNodeHit.Checked = oNodeParent.Checked;
				oElement.Visible = oNodeHit.Checked;
            }
		}

		/// <summary>
        /// Removes element from navigation tree
        /// </summary>
		private void        UIRemoveTreeViewElement(string strBMId, NLayer oLayer)
		{
			
			if(navigationTree.Nodes.Count == 0)
				return;
			
			
			// Only two levels under the root's groups are searched: element nodes directly under a
			// group, or one level deeper under sub-group nodes whose Tag is not a BMElement. The
			// first node with the matching BMId is removed and the method returns at once, which
			// also avoids changing a collection that is still being enumerated.
			foreach(TreeNode oNode in navigationTree.Nodes[0].Nodes)
			{
				foreach(TreeNode oNodeChild in oNode.Nodes)
				{
					if(oNodeChild.Tag is BMElement)
					{
						if((oNodeChild.Tag as BMElement).BMId == strBMId)
						{
							oNode.Nodes.Remove(oNodeChild);
							return;
	}
					}else{
						foreach(TreeNode oNodeGrandChild in oNodeChild.Nodes)
						{
							if(oNodeGrandChild.Tag is BMElement && (oNodeGrandChild.Tag as BMElement).BMId == strBMId)
							{
								oNodeChild.Nodes.Remove(oNodeGrandChild);
								return;
							}
						}
					}
				}
			}
		}
        
        /// <summary>
        /// For Element Initializing ViewData
        /// </summary>
        /// <param name="oElement">Element Model</param>
        private void        UIInitViewData(BMElement oElement)
		{
			// Passes the current tab page count so the element can set up view data for every
			// existing subview.
			oElement.InitViewData(xtraTabControl1.TabPages.Count);
		}
		
		/// <summary>
        /// For Connection Initializing ViewData
        /// </summary>
        /// <param name="oCon"></param>
		private void		UIInitViewData(BMConnection oCon)
		{
			oCon.InitViewData(xtraTabControl1.TabPages.Count);
		}
        
		/// <summary>
        /// Saves the current view state to the given page index
        /// </summary>
		private void        UISaveCurrentViewState(int iIndex)
		{
			// Captures the overview's state into slot iIndex of each element and connection.
			// UIInitView later restores from the same slot.
			NNodeList oElements = m_oVariant.Overview.Children(BMFilters.FilterBMElement);
			NNodeList oConnections = m_oVariant.Overview.Children(BMFilters.FilterBMConnection);
			
			foreach(BMElement oElement in oElements)
			{
				oElement.ViewData[iIndex].Location = oElement.Location;
				oElement.ViewData[iIndex].Visible = oElement.Visible;
			}
			
			NPointF[] oPoints;
			foreach(BMConnection oConnection in oConnections)
			{				
				// Only manually routed connections store their interior bend points, dropping the
				// first and last point. With 5 points, indices 1 to 3 are saved. PointsCount must
				// be at least 2 or the array size is negative. Automatic routing saves an empty
				// array, which UIInitView reads back as automatic.
				if(oConnection.RerouteAutomatically == RerouteAutomatically.Never)
				{				
					oPoints = new NPointF[oConnection.PointsCount-2];
			
					for(int i=0; i<oPoints.Length; ++i)
						oPoints[i] = oConnection.Points[i+1];				
				}
				else
					oPoints = new NPointF[0];
			
				oConnection.ViewData[iIndex].Points = oPoints;
				oConnection.ViewData[iIndex].Visible = oConnection.Visible;
			}
		}
        
        /// <summary>
        /// Initializes subview
        /// </summary>
        /// <param name="iIndex"></param>
		private void        UIInitView(int iIndex)
		{
			NNodeList oElements = m_oVariant.Overview.Children(BMFilters.FilterBMElement);
			NNodeList oConnections = m_oVariant.Overview.Children(BMFilters.FilterBMConnection);
			
			
			// set Elements visibility and position
			foreach(BMElement oElement in oElements)
			{								
				oElement.Location = oElement.ViewData[iIndex].Location;
				oElement.Visible = oElement.ViewData[iIndex].Visible;
			}
			
			// set Connections visibility and routings
			foreach(BMConnection oConnection in oConnections)
			{				
				// set one way routing
				if(oConnection.ViewData[iIndex].Points.Length == 0)
				{
					oConnection.RerouteAutomatically = RerouteAutomatically.Always;
				}
				else
				{
					oConnection.RerouteAutomatically = RerouteAutomatically.Never;
					
					// Interior points are stripped until only the two end points remain, then the
					// saved points are inserted at index j+1, each one after the previous, between
					// those ends.
					while(oConnection.PointsCount > 2)
					{
						oConnection.RemovePointAt(1); 	
					}
						
					for(int j=0; j<oConnection.ViewData[iIndex].Points.Length; ++j)
					{						
						oConnection.InsertPoint(j+1, oConnection.ViewData[iIndex].Points[j]);					
					}						
				}
				
				oConnection.Visible = oConnection.ViewData[iIndex].Visible;
			}
			
			// Hidden shapes are first collected into a separate list and then deselected together,
			// so the selection is not changed while its nodes are being enumerated.
			NNodeList oNods = new NNodeList();
			
			foreach(NShape oShape in view.Selection.Nodes)
			{
                if(!oShape.Visible)
				    oNods.Add(oShape);
			}
			
		    view.Selection.Deselect(oNods);
            

			// The flag is cleared while check marks are rewritten and restored afterwards. A call
			// made while it is already false, as during UIAddNewSubView, skips this rebuild.
			if ((navigationTree.Nodes.Count > 0) && (m_bUpdateCheckMarks))
			{
				m_bUpdateCheckMarks = false;
				navigationTree.Nodes[0].Checked = UISetTreeCheckmarks(navigationTree.Nodes[0]);
				m_bUpdateCheckMarks = true;
			}
		}
        
		/// <summary>
		/// Removes a SubView with its informations
		/// </summary>
		/// <param name="iIndex">TabPage Index to remove</param>
		private void       UIRemoveSubView(int iIndex)
		{
			NNodeList oElements = m_oVariant.Overview.Children(BMFilters.FilterBMElement);
			NNodeList oConnections = m_oVariant.Overview.Children(BMFilters.FilterBMConnection);

			// While a "Delete_Subview" transaction is recording, the slot's view data is stored in
			// the history first. This must happen before RemoveView below discards it.
			if (BMHistory.TransactionRecording == "Delete_Subview")
			{
				foreach(BMElement oElement in oElements)
				{
					BMHistory.AddToTransaction("Delete_SubviewData", new BMDeletedViewData(oElement,oElement.ViewData[iIndex]));
				}

				foreach(BMConnection oConnection in oConnections)
				{
					BMHistory.AddToTransaction("Delete_SubviewData", new BMDeletedViewData(oConnection,oConnection.ViewData[iIndex]));
				}
			}

			// avoid grabage
			foreach(BMElement oElement in oElements)
			{
				oElement.RemoveView(iIndex);
			}
			
			foreach(BMConnection oConnection in oConnections)
			{
				oConnection.RemoveView(iIndex);
			}
			m_oVariant.RemoveView(iIndex);
			
        	// The shared view control is taken off the page before the page is removed, and it is
        	// added to the newly selected page afterwards.
        	if(xtraTabControl1.TabPages[iIndex].Controls.Contains(view))
            	xtraTabControl1.TabPages[iIndex].Controls.Remove(view);
            	
			xtraTabControl1.TabPages.RemoveAt(iIndex);

			// Initialize current Subview
			UIInitView(xtraTabControl1.SelectedTabPageIndex);
                                                                                
			// add view to current TabPage
			xtraTabControl1.SelectedTabPage.Controls.Add(view);
			view.SmartRefresh();
		}
        
		/// <summary>
		/// Adds a new SubView with ViewData
		/// </summary>
		private void       UIAddNewSubView()
		{
			// The whole subview creation, including the modal element selection dialog, is
			// recorded as one "Add_Subview" transaction. Layer-change recording is switched off
			// until just before the commit.
			BMHistory.StartTransaction("Add_Subview");
			m_bHistoryRecordLayerChange = false;
			m_bNewSubview = true;
			XtraTabPage oTabPage   = new XtraTabPage();
			BMHistory.AddToTransaction("Add_Subview",oTabPage);


			// init and set new tab page
			NNodeList oElements = m_oVariant.Overview.Children(BMFilters.FilterBMElement);
			NNodeList oConnections = m_oVariant.Overview.Children(BMFilters.FilterBMConnection);

			// initalize new ViewData
			foreach(BMElement oElement in oElements)
			{
				// Each element and connection gets a new view slot, and m_oVariant gets a new
				// view, before the tab page is added, so the new page's index has data behind it.
				oElement.AddView();
			}

			foreach(BMConnection oConnection in oConnections)
			{
				oConnection.AddView();
			}

			oTabPage.Text = BMStaticMethods.GetLanguageString("SubviewName");
			m_oVariant.AddView(oTabPage.Text);
            // Check-mark updates stay off while the tab is added and selected and the dialog runs.
            // They are rebuilt once here and then switched back on.
            m_bUpdateCheckMarks = false;

            xtraTabControl1.TabPages.Add(oTabPage);
        	xtraTabControl1.SelectedTabPage = oTabPage;
			BMSelectSubviewElements oSub = new BMSelectSubviewElements(m_oVariant);
			oSub.ShowDialog();
			oSub.Dispose();
			view.SmartRefresh();
            navigationTree.Nodes[0].Checked = UISetTreeCheckmarks(navigationTree.Nodes[0]);
            m_bUpdateCheckMarks = true;
			m_bNewSubview = false;
			m_bHistoryRecordLayerChange = true;
			BMHistory.CommitTransaction();
		}
		
		/// <summary>
		/// Recursive search for current navigation nodes and set checked
		/// </summary>
		/// <param name="oRootNode">Iterated root node</param>
		private bool        UISetTreeCheckmarks(TreeNode oRootNode)
		{
            // Returns whether any descendant ends up checked and sets each node's Checked on the
            // way. Element nodes follow their element's Visible flag, and group nodes are checked
            // if any of their children is. A node with no children returns true, so an empty group
            // shows as checked.
            bool bAnyChecked = false;
			if(oRootNode.Nodes.Count == 0)
			    return true;
		 
            
			foreach (TreeNode oNode in oRootNode.Nodes)
			{
				if ( oNode.Tag is BMElement )
				{
				    oNode.Checked = (oNode.Tag as BMElement).Visible;
				    bAnyChecked |= oNode.Checked;
				}
				else
				{
				     // Recursive check of children
					oNode.Checked = UISetTreeCheckmarks(oNode);
					bAnyChecked |= oNode.Checked;
				}
           	}
            return bAnyChecked;
		}

		#endregion


		#region Nested types

		/// <summary>
		/// Comparer to sort Tree View Element by element name
		/// </summary>
		private class SortElementsByName :IComparer
		{
			/// <summary>
			/// Both arguments must be BMElement instances with a non-null ElementName, or a
			/// NullReferenceException is thrown. The order is that of string.CompareTo, the same
			/// one used for sorted insertion in UIAddTreeViewElement.
			/// </summary>
			int IComparer.Compare(Object o1, Object o2)
			{
				
				string strElement1 = (o1 as BMElement).ElementName;
				string strElement2 = (o2 as BMElement).ElementName;
				return strElement1.CompareTo(strElement2);
            }
		}
        #endregion
    }
}
