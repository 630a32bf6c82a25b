/*
 * Event handlers for the building modeller plugin: context-menu items, diagram events (connecting,
 * dragging, templates), library filter controls and subview tabs. Most handlers that change the
 * model wrap their work in a BMHistory transaction. Inside it they notify the host through a Host*
 * or Client* call, then update the diagram or tree through UI* methods. The shape under the
 * right-click is kept in m_oContextMenuShape, which BuildingModeller_showContextMenu sets and the
 * element and connection menu handlers read. Those handlers return early when that field or
 * m_oBMHost is null.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Nevron.Collections;
using Nevron.GraphicsCore;
using Nevron.Dom;
using Nevron.Diagram.WinForm;
using Nevron.Diagram;

using DevExpress.XtraLayout;
using DevExpress.XtraTab;

using RemObjects.Hydra;

using BuildingModeller.Forms;
using BuildingModeller;

namespace BuildingModeller
{
	public partial class BuildingModeller : VisualPlugin, IBuildingModeller
	{
		private void contextMenuTreeNewSubviewItem_Click(object sender, System.EventArgs e)
		{
			this.UIAddNewSubView();
		}

		/// <summary>
		/// Changes only the AC conditioning of the right-clicked zone. The other zone values are
		/// passed through unchanged from the shape. The cast to BMElementZone relies on this combo
		/// box being shown only for zones, which BuildingModeller_showContextMenu arranges.
		/// </summary>
		private void contextMenuElementACConditioningComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Change_Conditioning");
			// Stores a snapshot of the zone's values as they stand before the change, so the
			// transaction holds the prior state alongside the new one.
			BMHistory.AddToTransaction(((BMElementZone)this.m_oContextMenuShape).BMId, new BMConditioningData(((BMElementZone)this.m_oContextMenuShape).StaticConditioning, ((BMElementZone)this.m_oContextMenuShape).ACConditioning, ((BMElementZone)this.m_oContextMenuShape).UtilizationProfile, ((BMElementZone)this.m_oContextMenuShape).DHW, ((BMElementZone)this.m_oContextMenuShape).ElementName, ((BMElementZone)this.m_oContextMenuShape).ElementAdditionalInfo));
			// The new AC value comes from the combo box index. Static conditioning, profile, DHW,
			// name and additional info are repeated from the zone so that only one value differs.
			this.ClientChangeZoneConditioning(this.m_oVariant.BMId, ((BMElementZone)this.m_oContextMenuShape).BMId, ((BMElementZone)this.m_oContextMenuShape).StaticConditioning, this.contextMenuElementACConditioningComboBox.SelectedIndex, ((BMElementZone)this.m_oContextMenuShape).UtilizationProfile, ((BMElementZone)this.m_oContextMenuShape).DHW, ((BMElementZone)this.m_oContextMenuShape).ElementName, ((BMElementZone)this.m_oContextMenuShape).ElementAdditionalInfo);
			this.HostZoneConditioningChanged(((BMElementZone)this.m_oContextMenuShape).BMId, ((BMElementZone)this.m_oContextMenuShape).StaticConditioning, this.contextMenuElementACConditioningComboBox.SelectedIndex);
			BMHistory.CommitTransaction();

			// Closes the menu once the change is committed, so the shape stays referenced until
			// after the host has been told.
			this.contextMenuElement.Close();
		}

		/// <summary>
		/// Mirror of the AC handler. Here the combo box index replaces StaticConditioning and
		/// ACConditioning is carried over from the zone.
		/// </summary>
		private void contextMenuElementStaticConditioningComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Change_Conditioning");
			BMHistory.AddToTransaction(((BMElementZone)this.m_oContextMenuShape).BMId, new BMConditioningData(((BMElementZone)this.m_oContextMenuShape).StaticConditioning, ((BMElementZone)this.m_oContextMenuShape).ACConditioning, ((BMElementZone)this.m_oContextMenuShape).UtilizationProfile, ((BMElementZone)this.m_oContextMenuShape).DHW, ((BMElementZone)this.m_oContextMenuShape).ElementName, ((BMElementZone)this.m_oContextMenuShape).ElementAdditionalInfo));
			this.ClientChangeZoneConditioning(this.m_oVariant.BMId, ((BMElementZone)this.m_oContextMenuShape).BMId, this.contextMenuElementStaticConditioningComboBox.SelectedIndex, ((BMElementZone)this.m_oContextMenuShape).ACConditioning, ((BMElementZone)this.m_oContextMenuShape).UtilizationProfile, ((BMElementZone)this.m_oContextMenuShape).DHW, ((BMElementZone)this.m_oContextMenuShape).ElementName, ((BMElementZone)this.m_oContextMenuShape).ElementAdditionalInfo);
			this.HostZoneConditioningChanged(((BMElementZone)this.m_oContextMenuShape).BMId, this.contextMenuElementStaticConditioningComboBox.SelectedIndex, ((BMElementZone)this.m_oContextMenuShape).ACConditioning);
			BMHistory.CommitTransaction();

			this.contextMenuElement.Close();
		}

		private void contextMenuElementDHWGotoItem_Click(object sender, System.EventArgs e)
		{
			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			// Hands navigation to the host, keyed by the zone's id.
			this.m_oBMHost.JumpToDHWDemands(((BMElementZone)this.m_oContextMenuShape).BMId);
		}

		private void contextMenuElementDHWItem_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		
		private void contextMenuElementDeleteItem_Click(object sender, System.EventArgs e)
		{
			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			this.UIDeleteSelection();
		}

		/// <summary>
		/// Finds the tree node whose tagged element has the same BMId as the right-clicked shape
		/// and selects it.
		/// </summary>
		private void contextMenuElementDetailViewItem_Click(object sender, System.EventArgs e)
		{
			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			// Walks the children of the first root node. Element nodes are matched at the second
			// level; any other node is searched one level further down. The loops do not stop on a
			// match, so if several nodes carry the same id, the last one visited ends up selected.
			foreach(TreeNode oNode in this.navigationTree.Nodes[0].Nodes)
			{
				foreach(TreeNode oNode2 in oNode.Nodes)
				{
					if(oNode2.Tag is BMElement)
					{
						if((oNode2.Tag as BMElement).BMId == (this.m_oContextMenuShape as BMElement).BMId)
							this.navigationTree.SelectedNode = oNode2;
					}
					else
					{
						foreach(TreeNode oNode3 in oNode2.Nodes)
						{
							if(oNode3.Tag is BMElement)
							{
								if((oNode3.Tag as BMElement).BMId == (this.m_oContextMenuShape as BMElement).BMId)
									this.navigationTree.SelectedNode = oNode3;
							}
						}
					}
					
				}
			}
		}
		
		private void contextMenuElementShowEditMaskItem_Click(object sender, System.EventArgs e)
		{
			int iType;

			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			// Matches on the exact runtime type, so a subclass of one of these element types falls
			// through to the final else and nothing happens.
			if(this.m_oContextMenuShape.GetType() == typeof(BMElementZone))
				iType = (int)BMItemType.BM_ZONE;
			else if(this.m_oContextMenuShape.GetType() == typeof(BMElementDistribution))
				iType = (int)BMItemType.BM_DC;
			else if(this.m_oContextMenuShape.GetType() == typeof(BMElementGeneration))
				iType = (int)BMItemType.BM_GU;
			else if(this.m_oContextMenuShape.GetType() == typeof(BMElementTechnic))
				iType = (int)BMItemType.BM_TC;
			else if(this.m_oContextMenuShape.GetType() == typeof(BMSubElement))
				iType = (int)BMItemType.BM_SUB + (((BMSubElement)this.m_oContextMenuShape).Type << (int)BMItemType.BM_ITEMTYPE_BITS);
			else
				return;

			this.m_oBMHost.JumpTo(((BMElement)this.m_oContextMenuShape).BMId, iType);
		}

		private void contextMenuElementChangeNameItem_Click(object sender, System.EventArgs e)
		{
			if (this.m_oContextMenuShape == null || this.m_oBMHost == null)
				return;

			// The popup gets the element itself and reports a rename through elementNameChanged,
			// which forwards to the host and the UI.
			BMEnterNamePopup oPopup = new BMEnterNamePopup((BMElement)this.m_oContextMenuShape);
			oPopup.elementNameChanged += new BMEnterNamePopup.ElementNameChanged(this.BuildingModeller_elementNameChanged);			
			oPopup.ShowDialog();
			// ShowDialog does not dispose a form when it closes, so the popup is disposed
			// explicitly here.
			oPopup.Dispose();
		}

		/// <summary>
		/// A new element added to a subview takes the modeller's current graphics and
		/// additional-info display flags before it is listed under the active layer in the tree.
		/// </summary>
		private void BuildingModeller_subviewElementAdded(BMElement oElement)
		{
			oElement.DisplayGraphics = this.m_bDisplayGraphics;
			oElement.DisplayAdditionalInfo = this.m_bDisplayAdditionalInfo;

			this.UIAddTreeViewElement(oElement, this.m_oVariant.ActiveLayer);
		}

		private void BuildingModeller_elementNameChanged(int iType, string strBMId, string strName)
		{
			// The host is updated first, then the diagram and tree labels for the same id.
			this.HostChangeElementName(iType, strBMId, strName);
			this.UIChangeElementName(strBMId, strName);
		}

		/// <summary>
		/// Links the dragged sub-element's id to the element tagged on the selected tree node. The
		/// three guards drop the drag when no node is selected or the node does not carry an
		/// element.
		/// </summary>
		private void BuildingModeller_combinedSubElementDragged(string strBMId)
		{
			if(this.navigationTree.SelectedNode == null)
				return;

			if(this.navigationTree.SelectedNode.Tag == null)
				return;

			if(!(this.navigationTree.SelectedNode.Tag is BMElement))
				return;

			BMHistory.StartTransaction("Drag_CombinedSubElement");
			BMHistory.AddToTransaction(strBMId, (this.navigationTree.SelectedNode.Tag as BMElement).BMId);
			this.HostAddCombinedGenerator(strBMId, (this.navigationTree.SelectedNode.Tag as BMElement).BMId);
			BMHistory.CommitTransaction();

			// The detail view is laid out again so the newly linked sub-element is placed.
			this.UIPerformDetailViewLayout();
		}

		private void BuildingModeller_existingElementDragged(BMElement oElement, NLayer oLayer)
		{
			BMHistory.StartTransaction("Drag_Existing_Element");
			// Only the element id is recorded, with null as the data for this transaction.
			BMHistory.AddToTransaction(oElement.BMId, null);

			this.UIAddTreeViewElement(oElement, oLayer);

			// If any of the heat, DHW, cold, ACS or ACS-technic filters is off, visibility is
			// recomputed for the copy in the active layer, so the added element obeys the active
			// filters.
			if(!this.m_bHeat || !this.m_bDHW || !this.m_bCold || !this.m_bACS || !this.m_bACSTech)
				this.UISetElementVisible(BMStaticMethods.GetElement(this.m_oVariant.ActiveLayer, oElement.BMId), this.m_oVariant.ActiveLayer);
				
			BMHistory.CommitTransaction();
		}

		private void BuildingModeller_showContextMenu(NShape oShape)
		{
			int iX, iY, iACCS;
			// Menus open at the current screen position of the mouse, not at the shape's position.
			Point pLocation = Control.MousePosition;
			iX = pLocation.X;
			iY = System.Windows.Forms.Control.MousePosition.Y;
			
			// A click on empty space opens the detail-view menu when the detail document is shown,
			// and the general menu otherwise.
			if (oShape == null)
			{
				this.m_oContextMenuShape = null;
				if (this.view.Document == this.m_oDetailView)
					this.contextMenuDetailView.Show(iX, iY);
				else
					this.contextMenuGeneral.Show(iX, iY);
			}
			else if (this.view.Selection.NodesCount > 1)
			{
				this.m_oContextMenuShape = null;
				if (this.m_iMode == (int)BMClientMode.MODE_DEMANDS_HEAT || this.m_iMode == (int)BMClientMode.MODE_DEMANDS_DHW || this.m_iMode == (int)BMClientMode.MODE_WIND)
				{
					this.contextMenuMultiSelectionAddToTemplatesItem.Visible = false;
				}
				else if (this.m_iMode == (int)BMClientMode.MODE_ONLINE)
				{
					this.contextMenuMultiSelectionAddToTemplatesItem.Visible = true;
				}
				else
					return;
				this.contextMenuMultiSelection.Show(iX, iY);
			}
			else if (oShape is BMElement)
			{
				// The field is cleared before the combo boxes are set further down. Setting
				// SelectedIndex raises SelectedIndexChanged, and with the field null the
				// conditioning handlers return without recording a change. The shape is assigned
				// only after all items are prepared.
				this.m_oContextMenuShape = null;
				if(oShape.GetType() == typeof(BMElementZone))
				{
					this.contextMenuElementACConditioningItem.Visible = true;
					this.contextMenuElementChangeStaticConditioningItem.Visible = true;
					this.contextMenuElementDHWGotoItem.Visible = true;
					this.contextMenuElementDetailViewItem.Visible = false;
					this.contextMenuElementStaticConditioningComboBox.SelectedIndex = ((BMElementZone)oShape).StaticConditioning;
					this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_zone");
					// In heat-demand mode a zone cannot be deleted from this menu.
					if(this.m_iMode == (int)BMClientMode.MODE_DEMANDS_HEAT)
						this.contextMenuElementDeleteItem.Visible = false;
					else
						this.contextMenuElementDeleteItem.Visible = true;

					// The AC combo box holds either three or four entries. Residential profiles
					// drop the fourth entry, and other profiles add it back if it is missing. The
					// zone's AC value is selected only after the list has been adjusted.
					iACCS = this.contextMenuElementACConditioningComboBox.Items.Count;
					if(((BMElementZone)oShape).UtilizationProfile == "w01_ResidentialBuilding_EFH" || ((BMElementZone)oShape).UtilizationProfile == "w02_ResidentialBuilding_MFH")
					{
						if(iACCS == 4)
							this.contextMenuElementACConditioningComboBox.Items.RemoveAt(3);
					}
					else
					{
						if(iACCS == 3)
							this.contextMenuElementACConditioningComboBox.Items.Add(BMStaticMethods.GetLanguageString("contextMenuElementACConditioningComboBox_3"));
					}
					this.contextMenuElementACConditioningComboBox.SelectedIndex = ((BMElementZone)oShape).ACConditioning;

				}
				else if(oShape.GetType() == typeof(BMElementDistribution))
				{
					this.contextMenuElementACConditioningItem.Visible = false;
					this.contextMenuElementChangeStaticConditioningItem.Visible = false;
					this.contextMenuElementDHWGotoItem.Visible = false;
					this.contextMenuElementDetailViewItem.Visible = false;
					this.contextMenuElementDeleteItem.Visible = true;
					this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_dc");
				}
				else if(oShape.GetType() == typeof(BMElementGeneration))
				{
					this.contextMenuElementACConditioningItem.Visible = false;
					this.contextMenuElementChangeStaticConditioningItem.Visible = false;
					this.contextMenuElementDHWGotoItem.Visible = false;
					// Wind and photovoltaic generators get no detail-view item. Every other
					// generation type does.
					if(((BMElementGeneration)oShape).Type == (int)BMGenerationTypes.EL_WIND || ((BMElementGeneration)oShape).Type == (int)BMGenerationTypes.EL_PHOTOVOLTAIC)
						this.contextMenuElementDetailViewItem.Visible = false;
					else
						this.contextMenuElementDetailViewItem.Visible = true;
					this.contextMenuElementDeleteItem.Visible = true;
					this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_gu");
				}
				else if(oShape.GetType() == typeof(BMElementTechnic))
				{
					this.contextMenuElementACConditioningItem.Visible = false;
					this.contextMenuElementChangeStaticConditioningItem.Visible = false;
					this.contextMenuElementDHWGotoItem.Visible = false;
					this.contextMenuElementDetailViewItem.Visible = false;
					this.contextMenuElementDeleteItem.Visible = true;
					this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_tc");
				}
				else if(oShape.GetType() == typeof(BMSubElement))
				{
					this.contextMenuElementACConditioningItem.Visible = false;
					this.contextMenuElementChangeStaticConditioningItem.Visible = false;
					this.contextMenuElementDHWGotoItem.Visible = false;
					this.contextMenuElementDetailViewItem.Visible = false;
					this.contextMenuElementDeleteItem.Visible = true;
					// Each known sub-element type gets its own delete caption. An unknown type
					// throws instead of opening the menu.
					switch(((BMSubElement)oShape).Type)
					{
						case (int)BMSubElementTypes.SUB_STORAGE_HEAT:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_storageheat");
							break;
						case (int)BMSubElementTypes.SUB_STORAGE_DHW:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_storagedhw");
							break;
						case (int)BMSubElementTypes.SUB_GENERATION_HEAT:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_genheat");
							break;
						case (int)BMSubElementTypes.SUB_GENERATION_DHW:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_gendhw");
							break;
						case (int)BMSubElementTypes.SUB_GENERATION_COOL:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_gencool");
							break;
						case (int)BMSubElementTypes.SUB_PUMP_PRIMARY:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_pumppri");
							break;
						case (int)BMSubElementTypes.SUB_PUMP_SECONDARY:
							this.contextMenuElementDeleteItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDeleteItem_sub_pumprec");
							break;
						default:
							throw new Exception("BuildingModeller_showContextMenu(NShape pShape)");
					}
				}
				else
					return;

				this.m_oContextMenuShape = oShape;
				this.contextMenuElement.Show(iX, iY);
			}
			else if (oShape is BMConnection)
			{
				this.m_oContextMenuShape = null;
				// The routing item is checked for any nonzero RerouteAutomatically value.
				if (((BMConnection)oShape).RerouteAutomatically == 0)
				{
					this.contextMenuConnectionRoutingItem.Checked = false;
				}
				else
				{
					this.contextMenuConnectionRoutingItem.Checked = true;
				}

				this.m_oContextMenuShape = oShape;
				this.contextMenuConnection.Show(iX, iY);
			}
		}

		private void BuildingModeller_showInputMask(string strBMId, int iType)
		{
			this.HostShowInputMaskOfElement(iType, strBMId);
		}

		private void BuildingModeller_detailView(string strBMId)
		{
			this.UISelectCorrespondingTreeNodeOfElement(strBMId);
		}

		/// <summary>
		/// Adds a coverage with id strBMId between two elements and returns the connection that
		/// carries it. If no connection exists between them in the active layer, one is created.
		/// Otherwise the coverage is appended to the existing one. In both cases every other layer
		/// of the variant gets the same update.
		/// </summary>
		private BMConnection UIConnectElements(BMElement oFromElement, BMElement oToElement, string strBMId)
		{
			BMConnection pNewConnection;
			BMConnection pExistingConnection;
			string strName = "";

			pExistingConnection = BMStaticMethods.GetConnection(this.m_oVariant.ActiveLayer, oFromElement.BMId, oToElement.BMId);

			if (pExistingConnection == null)
			{
				// Connectable decides the direction. For C_FROM_TO the connection runs from
				// oFromElement to oToElement; for any other result the ends are swapped.
				if(oFromElement.Connectable(oToElement) == (int)BMConnectable.C_FROM_TO)
				{
					// A connection starting at a generation unit is named after it. Otherwise it
					// gets the emission name with the number 1, since it is the first coverage.
					if(oFromElement is BMElementGeneration)
					{
						strName = oFromElement.ElementName;
					}
					else
					{
						strName = BMStaticMethods.GetLanguageString("ConnectionNameEmission") + " 1";
					}

					// Every coverage starts with the value 100.
					pNewConnection	= new BMConnection(strName, 100f, strBMId);
					// The connection is added to the active layer before its ends are attached.
					this.m_oVariant.ActiveLayer.AddChild(pNewConnection);
					pNewConnection.FromShape = oFromElement;
					pNewConnection.ToShape = oToElement;
				}
				else
				{
					if(oToElement.GetType() == typeof(BMElementGeneration))
					{
						strName = oToElement.ElementName;
					}
					else
					{
						strName = BMStaticMethods.GetLanguageString("ConnectionNameEmission") + " 1";
					}

					pNewConnection	= new BMConnection(strName, 100f, strBMId);
					this.m_oVariant.ActiveLayer.AddChild(pNewConnection);
					pNewConnection.FromShape = oToElement;
					pNewConnection.ToShape = oFromElement;
				}

				BMStaticMethods.SetConnectionColor(pNewConnection);

				pNewConnection.Reroute();
				pExistingConnection = pNewConnection;
			}
			else
			{
				// The number in the name follows the current coverage count. For example, with two
				// coverages present the new one is named with 3.
				int iCon = pExistingConnection.Coverages.Length + 1;
				// This branch uses the element order given by the caller, not the stored direction
				// of the existing connection.
				if(oFromElement.GetType() == typeof(BMElementGeneration))
				{
					strName = oFromElement.ElementName;
				}
				else
				{
					strName = BMStaticMethods.GetLanguageString("ConnectionNameEmission") + " " + iCon.ToString();
				}

				BMStaticMethods.UpdateConnection(this.m_oVariant.ActiveLayer, pExistingConnection.FromElement.BMId, pExistingConnection.ToElement.BMId, strBMId, strName, 100f);
			}

			// Both ends re-check their plausibility after the change.
			oToElement.CheckPlausibility();
			oFromElement.CheckPlausibility();

			//update existing connections
			foreach(NLayer oLayer in this.m_oVariant.Layers)
			{
				// The active layer was already handled above, so it is skipped here to avoid
				// adding the coverage twice.
				if (!(oLayer.UniqueId == this.m_oVariant.ActiveLayerUniqueId))
				{
					BMStaticMethods.UpdateConnection(oLayer, pExistingConnection.FromElement.BMId, pExistingConnection.ToElement.BMId, strBMId, strName, 100f);
				}
			}

			return pExistingConnection;
		}

		/// <summary>
		/// Handles a user-drawn connection. It creates a coverage id, builds or extends the
		/// connection, works out which end is the circuit, and reports it to the host inside one
		/// history transaction.
		/// </summary>
		private void BuildingModeller_connected(BMElement oFromElement, BMElement oToElement)
		{
			BMConnection oExistingConnection;
			string strBMId, strName;
			string strElementId;
			double dCoverageF;
			float fValue;
			bool bIsTechnicCircuit;
			bool bIsEmission;
			string strCircuitId;
			int iType;

			// A fresh GUID identifies the new coverage, both in the diagram and for the host.
			strBMId = System.Guid.NewGuid().ToString();

			oExistingConnection = this.UIConnectElements(oFromElement, oToElement, strBMId);
			if(oExistingConnection == null)
				return;

			// The new coverage is read from the last entry, which is where UIConnectElements has
			// just added it.
			strName = oExistingConnection.Coverages[oExistingConnection.Coverages.Length-1].strName;

			dCoverageF = oExistingConnection.Coverages[oExistingConnection.Coverages.Length-1].fCoverage;
			fValue = (float)dCoverageF;

			// Distribution circuits are checked before technic circuits, so a connection between a
			// distribution and a technic element is reported as a distribution circuit.
			// bIsEmission is true when the circuit is the From end of the connection.
			if(oExistingConnection.FromShape.GetType() == typeof(BMElementDistribution))
			{
				strCircuitId = (oExistingConnection.FromShape as BMElement).BMId;
				strElementId = (oExistingConnection.ToShape as BMElement).BMId;
				bIsTechnicCircuit = false;
				bIsEmission = true;
				iType = (oExistingConnection.FromShape as BMElementDistribution).Type;
			}
			else if(oExistingConnection.ToShape.GetType() == typeof(BMElementDistribution))
			{
				strCircuitId = (oExistingConnection.ToShape as BMElement).BMId;
				strElementId = (oExistingConnection.FromShape as BMElement).BMId;
				bIsTechnicCircuit = false;
				bIsEmission = false;
				iType = (oExistingConnection.ToShape as BMElementDistribution).Type;
			}
			else if(oExistingConnection.FromShape.GetType() == typeof(BMElementTechnic))
			{
				strCircuitId = (oExistingConnection.FromShape as BMElement).BMId;
				strElementId = (oExistingConnection.ToShape as BMElement).BMId;
				bIsTechnicCircuit	= true;
				bIsEmission			= true;
				iType				= (oExistingConnection.FromShape as BMElementTechnic).Type;
			}
			else if(oExistingConnection.ToShape.GetType() == typeof(BMElementTechnic))
			{
				strCircuitId = (oExistingConnection.ToShape as BMElement).BMId;
				strElementId = (oExistingConnection.FromShape as BMElement).BMId;
				bIsTechnicCircuit = true;
				bIsEmission = false;
				iType = (oExistingConnection.ToShape as BMElementTechnic).Type;
			}
			else
			{
				// A connection with neither a distribution nor a technic end cannot be reported,
				// so it throws.
				throw new Exception("Cannot raise Event for connection: " + strBMId);
			}

			BMHistory.StartTransaction("New_Connection");
			BMHistory.AddToTransaction(strBMId, null);

			this.HostConnect(strCircuitId, strElementId, bIsTechnicCircuit, bIsEmission, iType, strBMId, strName, fValue);

			BMHistory.CommitTransaction();

			// View data is refreshed only after the host has been told about the connection.
			this.UIInitViewData(oExistingConnection);
		}

		private void BuildingModeller_newElementDragged(int iElementType, int iType, NPointF oLocation)
		{
			// Only the host creates the element. Any diagram change it causes happens inside this
			// transaction.
			BMHistory.StartTransaction("Drag_New_Element");
			this.HostCreateElement(iElementType, iType, oLocation);
			BMHistory.CommitTransaction();
		}

		private void BuildingModeller_templateInserted(string strTemplateId)
		{
			if(this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Drag_Template");
			this.HostTemplateInserted(strTemplateId);
			BMHistory.CommitTransaction();
		}

		/// <summary>
		/// Opens the custom template dialog. The template itself is built when the dialog raises
		/// customTemplateFormClosed.
		/// </summary>
		private void BuildingModeller_templateAdded()
		{
			if(this.m_oBMHost == null)
				return;
				
			BMCustomTemplateForm oPopup = new BMCustomTemplateForm();
			oPopup.customTemplateFormClosed += new BMCustomTemplateForm.CustomTemplateFormClosed(this.BuildingModeller_customTemplateFormClosed);
			oPopup.ShowDialog(this);
			oPopup.Dispose();
		}

		/// <summary>
		/// Builds a template from the selected diagram elements. It stores the template in the
		/// database through the host and adds a master shape for it to the expanded library group.
		/// </summary>
		private void BuildingModeller_customTemplateFormClosed(string strName, string strDescription, Image oImg)
		{
			int iType;

			NNodeList pNNodeList = this.view.Selection.Nodes.Filter(BMFilters.FilterBMElement);
			// A selection without any BMElement produces no template.
			if (pNNodeList.Count == 0) return;

			string strId = Guid.NewGuid().ToString();

			// The master's shape is a rectangle the size of the image, filled with the image.
			NRectangleShape pRect		= new NRectangleShape(0f, 0f, (float)oImg.Width, (float)oImg.Height);
			pRect.Style.FillStyle		= new NImageFillStyle(oImg as Bitmap);
			BMMaster pMaster = new BMMaster(pRect, strId, (int)BMMasterTypes.M_MANUAL, strName, strDescription, oImg);

			string bitmapString = null;
			// The image is stored as Base64-encoded BMP. If encoding fails, null is passed on as
			// the bitmap string.
			try
			{
				MemoryStream ms = new MemoryStream();
				oImg.Save(ms, ImageFormat.Bmp);
				bitmapString = Convert.ToBase64String(ms.ToArray());
				ms.Close();
				ms.Dispose();
			}
			catch (Exception exc) 
			{
				bitmapString = null;
			}

			// BeginAddTemplateToDB, the AddTemplateItem calls and EndAddTemplateToDB run in that
			// order around the item loop.
			this.m_oBMHost.BeginAddTemplateToDB(strId, strName, strDescription, bitmapString);

			foreach(BMElement oElement in pNNodeList)
			{
				if(oElement.GetType() == typeof(BMElementZone))
				{
					iType = (int)BMElement.elementTypes.ZONE;
				}
				else if(oElement.GetType() == typeof(BMElementDistribution))
				{
					iType = (int)BMElement.elementTypes.DC;
				}
				else if(oElement.GetType() == typeof(BMElementGeneration))
				{
					iType = (int)BMElement.elementTypes.GU;
				}
				else if(oElement.GetType() == typeof(BMElementTechnic))
				{
					iType = (int)BMElement.elementTypes.TC;
				}
				else
				{
					// Any selected element that is not one of the four element types aborts with
					// an exception after the template has been started.
					throw new Exception("BuildingModeller.BuildingModeller_customTemplateFormClosed(string sName, string sDescription, Image img)");
				}

				// Zones are classified but never added as template items. Only distribution,
				// generation and technic elements are added.
				if(iType != (int)BMElement.elementTypes.ZONE)
				{
					this.m_oBMHost.AddTemplateItem(oElement.BMId, iType);
				}
			}

			this.m_oBMHost.EndAddTemplateToDB();

			// The group document's Tag list is updated only when it is an ArrayList. The master is
			// added to the document either way.
			ArrayList oMasterList = this.libraryBrowser.ExpandedGroup.Document.Tag as ArrayList;
			if (oMasterList != null) oMasterList.Add(pMaster);

			this.libraryBrowser.ExpandedGroup.Document.AddChild(pMaster);
		}

		private void BuildingModeller_coverageChanged(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string strBMId, string strName, float fCoverage)
		{
			// The host is updated first, then the connection's label and value in the diagram.
			this.HostChangeCoverage(strCircuitId, bIsTechnicCircuit, bIsEmission, strBMId, fCoverage);
			this.UIChangeCoverage(strBMId, strName, fCoverage);
		}

		private void BuildingModeller_deleteSelection()
		{
			this.UIDeleteSelection();
		}

		/// <summary>
		/// Moves the library browser 23 pixels to show or hide the filter popup above it, keeping
		/// its bottom edge fixed. For example, a browser at Y 26 with height 400 becomes Y 3 with
		/// height 423; both end at 426. The position checks keep repeated band changes from
		/// shifting it twice.
		/// </summary>
		private void libraryBrowser_SelectedBandChanged(object sender, System.EventArgs e)
		{
			// Groups with no Tag hide the filter popup. Tagged groups show it.
			if(this.libraryBrowser.ExpandedGroup.Tag == null)
			{
				if(this.libraryBrowser.Location.Y == 26)
				{
					this.popupContainerEdit1.Visible = false;
					int width	= this.libraryBrowser.Width;
					int height	= this.libraryBrowser.Height;
					this.libraryBrowser.Location		= new Point(3, 3);
					this.libraryBrowser.Size			= new Size(width, height + 23);
				}
			}
			else
			{
				if(this.libraryBrowser.Location.Y == 3)
				{
					this.popupContainerEdit1.Visible	= true;
					int width	= this.libraryBrowser.Width;
					int height	= this.libraryBrowser.Height;
					this.libraryBrowser.Location		= new Point(3, 26);
					this.libraryBrowser.Size			= new Size(width, height - 23);
				}
			}
		}

		/// <summary>
		/// Every filter control re-runs the same library filtering, which presumably reads all
		/// filter controls together.
		/// </summary>
		private void filterDCColdCheckEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterGUColdCheckEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterVentilationCheckEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterEmissionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterSolarComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterDHWComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterHeatComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterVentilationComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterGUColdComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		private void filterDCColdComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UIFilterLibrary();
		}

		/// <summary>
		/// Each add item creates an element of a fixed type through the host. It uses the same
		/// transaction name as dragging a new element from the library.
		/// </summary>
		private void contextMenuAddGURVItem_Click(object sender, System.EventArgs e)
		{
			if(this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Drag_New_Element");
			this.m_oBMHost.CreateGU((int)BMGenerationTypes.EL_RV_VALUE);
			BMHistory.CommitTransaction();
		}

		private void contextMenuAddTCRVItem_Click(object sender, System.EventArgs e)
		{
			if(this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Drag_New_Element");
			this.m_oBMHost.CreateTC((int)BMTechnicTypes.RV_VALUE);
			BMHistory.CommitTransaction();
		}

		private void contextMenuAddDCRVItem_Click(object sender, System.EventArgs e)
		{
			if(this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Drag_New_Element");
			this.m_oBMHost.CreateDC((int)BMDistributionTypes.RV_CIRCUIT);
			BMHistory.CommitTransaction();
		}

		private void contextMenuAddGUPVItem_Click(object sender, System.EventArgs e)
		{
			if(this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Drag_New_Element");
			this.m_oBMHost.CreateGU((int)BMGenerationTypes.EL_PHOTOVOLTAIC);
			BMHistory.CommitTransaction();
		}

		private void contextMenuAddGUWindItem_Click(object sender, System.EventArgs e)
		{
			if(this.m_oBMHost == null)
				return;

			BMHistory.StartTransaction("Drag_New_Element");
			this.m_oBMHost.CreateGU((int)BMGenerationTypes.EL_WIND);
			BMHistory.CommitTransaction();
		}

		/// <summary>
		/// Only one diagram view control exists. Selecting a tab reinitialises it for that page's
		/// index and moves it into the page.
		/// </summary>
		private void xtraTabControl1_Selecting(object sender, DevExpress.XtraTab.TabPageCancelEventArgs e)
		{
			if(e.Page != null)
			{
				this.UIInitView(e.PageIndex);

				e.Page.Controls.Add(this.view);
				this.view.SmartRefresh();

				if(this.navigationTree.Nodes.Count > 0)
				{
					// The root tree node is renamed to the subview's name at the same index, and
					// its Tag now holds the page.
					this.navigationTree.Nodes[0].Text = this.navigationTree.Nodes[0].Name = this.m_oVariant.Subviews[e.PageIndex];
					this.navigationTree.Nodes[0].Tag = e.Page;
				}
			}
		}

		private void xtraTabControl1_Deselected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
		{
			// Acts only on the page that currently holds the view.
			if(e.Page.Controls.Contains(this.view))
			{
				e.Page.Controls.Remove(this.view);

				// The view state is saved under the index of the page being left.
				this.UISaveCurrentViewState(e.PageIndex);

				// A Change_View history entry is recorded only while m_bHistoryRecordLayerChange
				// is set.
				if(this.m_bHistoryRecordLayerChange)
				{
					BMHistory.StartTransaction("Change_View");
					BMHistory.AddToTransaction("View", e.Page);
					BMHistory.CommitTransaction();
				}

				// When the detail view is open, the selection moves up to the parent of the
				// selected tree node.
				if(this.view.Document == this.m_oDetailView)
					this.navigationTree.SelectedNode = this.navigationTree.SelectedNode.Parent;
			}
		}
	}
}
