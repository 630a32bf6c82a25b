/*
 * Code-behind for the building modeller's tab strip, navigation tree, element visibility, template
 * library filter and delete commands. Tree events select, rename, show or hide the diagram
 * elements stored in node tags, and hand detail-view requests and name changes to the host.
 * Visibility and library filtering read the flags and combo boxes set elsewhere on the form.
 * Deletes and subview removals are wrapped in BMHistory transactions: each one is started, filled,
 * and committed, in that order, so the steps between can be undone as one. Renames and coverage
 * changes are applied to the tree, the detail view or every layer of the variant.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Nevron;
using Nevron.Dom;
using Nevron.Collections;
using Nevron.Filters;
using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.WinForm;

using BMViewHost;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

using RemObjects.Hydra;

namespace BuildingModeller
{
	public partial class BuildingModeller : VisualPlugin, IBuildingModeller
	{
		#region UI-Manipulation

		/// <summary>
		/// Closes the selected subview tab as one undoable "Delete_Subview" step.
		/// </summary>
		private void xtraTabControl1_CloseButtonClick(object sender, EventArgs e)
		{
			// The tab page is added to the transaction before it is removed, while SelectedTabPage
			// still refers to it.
			BMHistory.StartTransaction("Delete_Subview");
			
			BMHistory.AddToTransaction("Delete_Subview", this.xtraTabControl1.SelectedTabPage);

			// Layer-change recording is switched off while the view state is saved and the subview
			// is removed, and switched back on before the commit. The state must be saved first
			// because both calls use the same selected index.
			this.m_bHistoryRecordLayerChange = false;
			this.UISaveCurrentViewState(this.xtraTabControl1.SelectedTabPageIndex);
			this.UIRemoveSubView(this.xtraTabControl1.SelectedTabPageIndex);
			this.m_bHistoryRecordLayerChange = true;

			BMHistory.CommitTransaction();
		}

		private void xtraTabControl1_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void xtraTabControl1_Deselecting(object sender, TabPageCancelEventArgs e)
		{
		}

		private void xtraTabControl1_MouseUp(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Double-clicking the empty part of the tab header strip adds a new subview.
		/// Double-clicking an existing tab does nothing.
		/// </summary>
		void xtraTabControl1_DoubleClick(object sender, EventArgs e)
		{
			// The EventArgs is cast to MouseEventArgs to get the click location for the hit test.
			XtraTabHitInfo oHitInfo = xtraTabControl1.CalcHitInfo((e as MouseEventArgs).Location);
			if (oHitInfo.Page == null)
			{
				this.UIAddNewSubView();
			}
		}

		/// <summary>
		/// Applies a finished label edit to the object in the node's tag. Tab pages and elements
		/// are renamed; other tags keep only the new tree text.
		/// </summary>
		private void navigationTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.Node.Tag == null)
			{
				return;
			}

			// A null label means the user left the edit without a change, so the edit is cancelled
			// and nothing is renamed.
			if (e.Label == null)
			{
				e.CancelEdit = true;
				return;
			}

			
			if (e.Node.Tag.GetType() == typeof(XtraTabPage))
			{
				(e.Node.Tag as XtraTabPage).Text = e.Label;

				// Subviews is indexed in step with the tab pages, so the renamed page's position
				// in TabPages picks the entry to overwrite.
				this.m_oVariant.Subviews[this.xtraTabControl1.TabPages.IndexOf(e.Node.Tag as XtraTabPage)] = e.Label;
			}
			else if (e.Node.Tag is BMElement)
			{
				(e.Node.Tag as BMElement).ElementName = e.Label;

				if (m_oBMHost != null)
				{
					// The host receives a type code: 1 for zone, 2 for distribution, 3 for
					// generation and 4 for technic. Any other element type returns here, after the
					// rename but before the refresh.
					int iType;
					if ((e.Node.Tag as BMElement).GetType() == typeof(BMElementZone))
					{
						iType = 1;
					}
					else if ((e.Node.Tag as BMElement).GetType() == typeof(BMElementDistribution))
					{
						iType = 2;
					}
					else if ((e.Node.Tag as BMElement).GetType() == typeof(BMElementGeneration))
					{
						iType = 3;
					}
					else if ((e.Node.Tag as BMElement).GetType() == typeof(BMElementTechnic))
					{
						iType = 4;
					}
					else
					{
						return;
					}

					if (m_oBMHost != null)
					{
						m_oBMHost.ElementNameChanged(iType, (e.Node.Tag as BMElement).BMId, e.Label);
					}
				}

				this.view.SmartRefresh();
			}
		}

		/// <summary>
		/// Reacts to a tree selection unless m_bTreeEventEnabled is false. A tab-page node returns
		/// to the overview. An element either selects its shape or opens the host's detail view.
		/// Any other node selects every element beneath it.
		/// </summary>
		private void navigationTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.m_bTreeEventEnabled)
			{
				if (e.Node.Tag == null)
				{
					return;
				}
				else if (e.Node.Tag.GetType() == typeof(XtraTabPage))
				{
					// If the detail view is showing, it is closed and the overview's libraries are
					// rebuilt for the active layer before the views refresh.
					if (this.view.Document == this.m_oDetailView)
					{
						this.ClientEndDetailView();
						this.InitLibraries(this.m_oVariant.Overview, this.m_oVariant.ActiveLayer);					
					}

					this.m_oVariant.RefreshAllViews();
				}
				else if (e.Node.Tag is BMElement)
				{
					// Elements that do not allow a detail shape are single-selected in the
					// overview. The others are passed to the host as a detail-view request, using
					// the same 1–4 type codes as the rename path.
					if ((e.Node.Tag as BMElement).AllowShowDetailShape == false)
					{
						if (this.view.Document == this.m_oDetailView)
						{
							this.ClientEndDetailView();
							this.InitLibraries(this.m_oVariant.Overview, this.m_oVariant.ActiveLayer);					
						}

						this.view.Selection.SingleSelect(e.Node.Tag as BMElement);
						this.m_oVariant.RefreshAllViews();
					}
					else
					{
						int iType;
						if (e.Node.Tag.GetType() == typeof(BMElementZone))
						{
							iType = 1;
						}
						else if (e.Node.Tag.GetType() == typeof(BMElementDistribution))
						{
							iType = 2;
						}
						else if (e.Node.Tag.GetType() == typeof(BMElementGeneration))
						{
							iType = 3;
						}
						else if (e.Node.Tag.GetType() == typeof(BMElementTechnic))
						{
							iType = 4;
						}
						else
						{
							return;
						}

						this.m_oBMHost.DetailView((e.Node.Tag as BMElement).BMId, iType);
					}
				}
				else
				{
					if (this.view.Document == this.m_oDetailView)
					{
						this.ClientEndDetailView();
						this.InitLibraries(this.m_oVariant.Overview, this.m_oVariant.ActiveLayer);					
					}

					// A group node selects its child elements and the elements one level further
					// down, so two nesting levels are covered. Deeper nodes are ignored.
					this.view.Selection.DeselectAll();
					foreach (TreeNode oNode in e.Node.Nodes)
					{
						if (oNode.Tag is BMElement)
						{
							this.view.Selection.MultiSelect(oNode.Tag as BMElement);
						}
						else
						{
							foreach (TreeNode oSubNode in oNode.Nodes)
							{
								if (oSubNode.Tag is BMElement)
								{
									this.view.Selection.MultiSelect(oSubNode.Tag as BMElement);
								}
							}
						}
					}

					this.m_oVariant.RefreshAllViews();
				}

				// The current node is stored only when no early return was taken, so nodes with a
				// null tag or an unknown element type leave it unchanged.
				this.m_oCurrentNode = e.Node;
			}
		}

		/// <summary>
		/// Nodes without a tag, or with a string tag, cannot be renamed.
		/// </summary>
		private void navigationTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.Node.Tag == null)
			{
				e.CancelEdit = true;
				return;
			}
			else if (e.Node.Tag.GetType() == typeof(string))
			{
				e.CancelEdit = true;
			}
		}

		private void navigationTree_MouseDown(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Turns an element's visibility on or off from its check box. For a group node, the new
		/// state is pushed down to the child nodes.
		/// </summary>
		private void navigationTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// m_bUpdateCheckMarks lets code change check marks without touching element
			// visibility.
			if (e.Node.Tag == null || m_bUpdateCheckMarks == false)
			{
				return;
			}

			if (e.Node.Tag is BMElement)
			{
				// Nothing is changed or refreshed when the element already matches the check
				// state.
				if ((e.Node.Tag as BMElement).Visible == e.Node.Checked)
				{
					return;
				}

				(e.Node.Tag as BMElement).Visible = e.Node.Checked;

				NNodeList oConnList = this.m_oVariant.Overview.Children(new FilterBMConnectionAttachedTo((e.Node.Tag as BMElement).BMId));
				foreach (BMConnection oConn in oConnList)
				{
					// A connection attached to the element is shown only when both of its ends are
					// visible. Showing one end of a connection whose other end is hidden keeps the
					// connection hidden.
					oConn.Visible = oConn.FromElement.Visible && oConn.ToElement.Visible;
				}

				this.view.SmartRefresh();
			}
			else
			{
				// Setting Checked on each child raises AfterCheck for that child, so the change
				// spreads down the tree through this handler.
				foreach (TreeNode oSubNode in e.Node.Nodes)
				{
					oSubNode.Checked = e.Node.Checked;
				}
			}
		}

		private void contextMenuLeaveDetailViewItem_Click(object sender, EventArgs e)
		{
			// Selecting the parent node goes through AfterSelect, which leaves the detail view.
			this.navigationTree.SelectedNode = this.navigationTree.SelectedNode.Parent;
		}

		#endregion

		#region Set correct visibility for elements

		/// <summary>
		/// Sets an element's visibility from the discipline flags m_bHeat, m_bDHW, m_bCold, m_bACS
		/// and m_bACSTech. Then every connection attached to the element in oLayer takes the same
		/// visibility. Distribution types not listed in the switch keep their current visibility.
		/// </summary>
		private void UISetElementVisible(BMElement oElement, NLayer oLayer)
		{
			if (oElement.GetType() == typeof(BMElementDistribution))
			{
				switch ((oElement as BMElementDistribution).Type)
				{
					case KeysStandard.Standard_Distribution_Heat:
						oElement.Visible = m_bHeat;
						break;

					case KeysStandard.Standard_Distribution_WW:
						oElement.Visible = m_bDHW;
						break;

					case KeysStandard.Standard_Distribution_CoolWater:
						oElement.Visible = m_bCold;
						break;

					case 6:
						oElement.Visible = m_bCold;
						break;

					case 4:
						oElement.Visible = m_bACS;
						break;

					case 3:
						oElement.Visible = m_bACS;
						break;
				}
			}
			else if (oElement.GetType() == typeof(BMElementTechnic))
			{
				oElement.Visible = m_bACSTech;
			}
			else if (oElement.GetType() == typeof(BMElementZone))
			{
				// The starting value is replaced with true below. A zone with no DHW, no static
				// conditioning and no cooling therefore always ends up visible.
				bool bTurnVisibilityOn = oElement.Visible;

				bool bHasWW = (oElement as BMElementZone).DHW;
				bool bIsCoolingZone;
				if ((oElement as BMElementZone).ACConditioning == KeysStandard.Conditioning_None || (oElement as BMElementZone).ACConditioning == KeysStandard.Conditioning_ByZone)
				{
					bIsCoolingZone = false;
				}
				else
				{
					bIsCoolingZone = true;
				}
				bool bForceVentilation;
				if ((oElement as BMElementZone).StaticConditioning == KeysStandard.Conditioning_None)
				{
					bForceVentilation = false;
				}
				else
				{
					bForceVentilation = true;
				}

				// first switch on
				bTurnVisibilityOn = true;

				// check dhw
				if (bHasWW)
				{
					bTurnVisibilityOn = this.m_bDHW;
				}

				// check static conditioning (only if the zone has static conditioning)
				if (bForceVentilation)
				{
					// A later check runs only when the earlier checks left the zone hidden, or did
					// not apply to it. Example: DHW is true, m_bDHW is false, static conditioning
					// is Heating and m_bHeat is true. The DHW step gives false, and this step then
					// gives true.
					if (bTurnVisibilityOn == false || bHasWW == false)
					{
						switch ((oElement as BMElementZone).StaticConditioning)
						{
							case KeysStandard.Conditioning_Heating:
								bTurnVisibilityOn = this.m_bHeat;
								break;

							case KeysStandard.Conditioning_Cooling:
								bTurnVisibilityOn = this.m_bCold;
								break;

							case KeysStandard.Conditioning_BothConditioning:
								bTurnVisibilityOn = this.m_bCold | this.m_bHeat;
								break;
						}
					}
				}


				// check ac (only if the zone need ac - hdw - static conditioning)
				if (bIsCoolingZone)
				{
					// Air conditioning decides only when the zone is still hidden, or when neither
					// DHW nor static conditioning applied. AC values other than Ventilation and
					// Humidification leave the result unchanged.
					if (bTurnVisibilityOn == false || (bHasWW == false && bForceVentilation == false))
					{
						switch ((oElement as BMElementZone).ACConditioning)
						{
							case KeysStandard.Conditioning_Ventilation:
								bTurnVisibilityOn = this.m_bACS;
								break;

							case KeysStandard.Conditioning_Humidification:
								bTurnVisibilityOn = this.m_bACS;
								break;
						}

					}
				}

				oElement.Visible = bTurnVisibilityOn;
			}
			else if (oElement.GetType() == typeof(BMElementGeneration))
			{
				// A generator whose type flag is on is shown. Otherwise it is shown only if at
				// least one of its connections in this layer leads to or from a visible element. A
				// generator with no connections stays hidden. A generator type not in the switch
				// keeps its current visibility.
				bool bGenTurnVisibilityOn = oElement.Visible;
				bool bOnlyGenerator = oElement.Visible;

				switch ((oElement as BMElementGeneration).Type)
				{
					case KeysStandard.Standard_Generator_Heat:
						bOnlyGenerator = m_bHeat;
						break;

					case KeysStandard.Standard_Generator_WW:
						bOnlyGenerator = m_bDHW;
						break;

					case KeysStandard.Standard_Generator_Cool:
						bOnlyGenerator = m_bCold;
						break;

					case KeysStandard.Standard_Generator_AC:
						bOnlyGenerator = m_bACS;
						break;
				}

				if (bOnlyGenerator == true)
				{
					oElement.Visible = bOnlyGenerator;
				}
				else
				{
					
					// check if the generator is part of a combined layer
					NNodeList oAttachedConn = oLayer.Children(new FilterBMConnectionAttachedTo(oElement.BMId));
					if (oAttachedConn.Count > 0)
					{
						bGenTurnVisibilityOn = false;

						foreach (BMConnection oConn in oAttachedConn)
						{
							// When the generator is the source, the target end decides. When it is
							// the target, the source end decides. The first visible partner found
							// settles the result.
							if (oConn.FromElement == oElement)
							{								
								// connections to an invisible element are skipped
								if (oConn.ToElement.Visible == false)
								{
									continue;
								}
								bGenTurnVisibilityOn = true;
								break;
							}
							else
							{
								if (oConn.FromElement.Visible == true)
								{
									bGenTurnVisibilityOn = true;
									break;
								}
							}
						}

						oElement.Visible = bGenTurnVisibilityOn;
					}
					else
					{
						oElement.Visible = bOnlyGenerator;
					}
				}
			}

			NNodeList oAttachedConnList = oLayer.Children(new FilterBMConnectionAttachedTo(oElement.BMId));
			foreach (BMConnection oConn in oAttachedConnList)
			{
				oConn.Visible = oElement.Visible;
			}
			
			this.view.SmartRefresh();
		}

		#endregion

		#region Set correct elements in the different libs and deactivate special force systems

		/// <summary>
		/// Rebuilds each template library group from the full template list stored in its
		/// document's Tag. Only templates that pass all seven combo-box filters are kept.
		/// </summary>
		private void UIFilterLibrary()
		{
			// Combo index 0 means no filter. Index n tests bit n-1, so index 3 gives 1 << 2 = 4,
			// and a template passes if bit 2 is set in TemplateFilterHeat. The mask built for
			// index 0 is never used, because index 0 passes first.
			int iHeatFilter = 1 << (this.filterHeatComboBox.SelectedIndex - 1);
			int iDHWFilter = 1 << (this.filterDHWComboBox.SelectedIndex - 1);
			int iSolarFilter = 1 << (this.filterSolarComboBox.SelectedIndex - 1);
			int iEmissionFilter = 1 << (this.filterEmissionComboBox.SelectedIndex - 1);
			int iVentilationFilter = 1 << (this.filterVentilationComboBox.SelectedIndex - 1);
			int iColdGeneratorFilter = 1 << (this.filterGUColdComboBox.SelectedIndex - 1);
			int iColdDistributionFilter = 1 << (this.filterDCColdComboBox.SelectedIndex - 1);

			foreach (NLibraryGroup oGrp in this.m_oListLibGrpTemplates)
			{
				ArrayList oTemplateList = oGrp.Document.Tag as ArrayList;
				if (oTemplateList == null)
				{
					return;
				}

				// The group is cleared and refilled from the stored list, so filters that were
				// dropped earlier bring their templates back.
				oGrp.Document.RemoveAllChildren();
				foreach (BMMaster oTemplate in oTemplateList)
				{
					if (this.filterHeatComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterHeat & iHeatFilter) != 0)
					{
						if (this.filterDHWComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterDHW & iDHWFilter) != 0)
						{
							if (this.filterSolarComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterSolar & iSolarFilter) != 0)
							{
								if (this.filterEmissionComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterEmission & iEmissionFilter) != 0)
								{
									if (this.filterVentilationComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterVentilation & iVentilationFilter) != 0)
									{
										if (this.filterGUColdComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterColdGenerator & iColdGeneratorFilter) != 0)
										{
											if (this.filterDCColdComboBox.SelectedIndex == 0 || (oTemplate.TemplateFilterColdDistribution & iColdDistributionFilter) != 0)
											{
												oGrp.Document.AddChild(oTemplate);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion
	
		#region Undo and Redo Methods and Image Exporting

		/// <summary>
		/// Deletes the current selection after asking the user, and records the change in
		/// BMHistory. On a subview, answering No removes elements from that subview only and
		/// returns them to the library. Yes deletes them through the host.
		/// </summary>
		private void UIDeleteSelection()
		{
			// true if it is the overview
			bool bOverview = true;
			if (m_oVariant.ActiveLayerUniqueId != m_oVariant.Overview.UniqueId)
			{
				bOverview = false;
			}

			// a single element is selected
			if (this.view.Selection.NodesCount == 1)
			{				
				if (this.view.Selection.Nodes[0].GetType() == typeof(BMConnection))
				{
					// undo
					if (BMStaticMethods.MBDeleteConnection() == DialogResult.Yes)
					{
						BMConnection oConn = this.view.Selection.Nodes[0] as BMConnection;

						// strCorrectID is the BMId of the distribution or technic end of the
						// connection. bA is true when that end is the From element. bB is true for
						// technic, and also for the fallback To end. Note that the two flags are
						// passed to HostDisconnect in the order bB, bA.
						string strCorrectID;
						bool bA, bB;
						if (oConn.FromElement.GetType() == typeof(BMElementDistribution))
						{
							strCorrectID = oConn.FromElement.BMId;
							bA = true;
							bB = false;
						}
						else if (oConn.ToElement.GetType() == typeof(BMElementDistribution))
						{
							strCorrectID = oConn.ToElement.BMId;
							bA = false;
							bB = false;
						}
						else if (oConn.FromElement.GetType() == typeof(BMElementTechnic))
						{
							strCorrectID = oConn.FromElement.BMId;
							bA = true;
							bB = true;
						}
						else
						{
							strCorrectID = oConn.ToElement.BMId;
							bA = false;
							bB = true;
						}

						Coverage[] oCoverages = oConn.Coverages;

						// remove all subconnection from the host and from the layer						
						BMHistory.StartTransaction("Delete");
						foreach (Coverage oCov in oCoverages)
						{
							// Only coverages that the host disconnects are recorded and removed
							// from every layer. Failed ones stay in place.
							if (this.HostDisconnect(strCorrectID, oCov.strBMId, bB, bA))
							{

								BMHistory.AddToTransaction(oCov.strBMId, "BMConnection");

								foreach (NLayer oLayer in this.m_oVariant.Layers)
								{
									BMStaticMethods.RemoveSubConnectionFromLayer(oLayer, oCov.strBMId);
								}
							}
						}
						BMHistory.CommitTransaction();

						return;
					}
				}
				else
				{
					BMElement oElement = this.view.Selection.Nodes[0] as BMElement;

					// sub element
					if (oElement.GetType() == typeof(BMSubElement))
					{
						if ((oElement as BMSubElement).Combined)
						{
							// undo
							if (BMStaticMethods.MBRemoveCombinedSubElement() == DialogResult.Yes)
							{								
								BMHistory.StartTransaction("Remove");
								// The second id is taken from the element in the selected tree
								// node's tag, not from the selection in the view.
								BMHistory.AddToTransaction(oElement.BMId, (this.navigationTree.SelectedNode.Tag as BMElement).BMId);
								this.UIRemoveElementAndAddToLibrary(oElement);
								this.HostRemoveCombinedGenerator(oElement.BMId, (this.navigationTree.SelectedNode.Tag as BMElement).BMId);
								BMHistory.CommitTransaction();
								return;
							}
						}
						else
						{
							// undo
							if (BMStaticMethods.MBDeleteSingleSubElement((oElement as BMSubElement).Type) == DialogResult.Yes)
							{
								BMHistory.StartTransaction("Delete");
								this.HostRaiseDeleteEvents(this.view.Selection.Nodes[0] as BMSubElement);
								BMHistory.CommitTransaction();
							}

							return;
						}
					}
					// single element
					else
					{
						if (bOverview == true)
						{
							// In mode 3, deleting a zone from the overview is silently ignored.
							if (m_iMode == 3 && oElement.GetType() == typeof(BMElementZone))
							{
								return;
							}
							else
							{
								// undo
								if (BMStaticMethods.MBDeleteSingleElementOverview(oElement.GetType()) == DialogResult.Yes)
								{
									BMHistory.StartTransaction("Delete");
									this.HostRaiseDeleteEvents(this.view.Selection.Nodes[0] as BMElement, true);
									BMHistory.CommitTransaction();
								}
							}
						}
						else
						{
							DialogResult m_oMBResult;
							m_oMBResult = BMStaticMethods.MBDeleteSingleElementSubview(oElement.GetType(), m_iMode);
							if (m_oMBResult == DialogResult.Yes)
							{
								// undo-redo
								BMHistory.StartTransaction("Delete");
								this.HostRaiseDeleteEvents(oElement, true);
								BMHistory.CommitTransaction();
							}
							else if (m_oMBResult == DialogResult.No)
							{
								// undo-redo (UIRemoveTreeViewElement must be called in advance, because of the histoy stuff)
								this.UIRemoveTreeViewElement(oElement.BMId, m_oVariant.ActiveLayer);
								BMHistory.StartTransaction("Remove");
								BMHistory.AddToTransaction(oElement.BMId, oElement.Location);
									
								this.UIRemoveElementAndAddToLibrary(oElement);

								BMHistory.CommitTransaction();
							}
						}
					}
				}
			}
			// more than one element is selected
			else
			{
				// The loops below iterate a cloned copy of the selection, not the live selection.
				NNodeList oNodeList = this.view.Selection.Nodes.Clone() as NNodeList;

				if (bOverview == true)
				{
					if (BMStaticMethods.MBDeleteElementsOverview() == DialogResult.Yes)
					{
						BMHistory.StartTransaction("Delete");
							
						// Each qualifying element first gets HostRaiseDeleteEvents with false.
						// Only after that pass does each one get it with true. Connections and
						// other node types in the selection are skipped, and zones are skipped in
						// mode 3.
						foreach (INNode oNode in oNodeList)
						{
							if (oNode.GetType() == typeof(BMElementZone))
							{
								if (m_iMode != 3)
								{
									this.HostRaiseDeleteEvents(oNode as BMElement, false);
								}
							}
							else if (oNode.GetType() == typeof(BMElementDistribution) || oNode.GetType() == typeof(BMElementGeneration) || oNode.GetType() == typeof(BMElementTechnic))
							{
								this.HostRaiseDeleteEvents(oNode as BMElement, false);
							}
						}

						// redo - delete elements from overview
						foreach (INNode oNode in oNodeList)
						{
							if (oNode.GetType() == typeof(BMElementZone))
							{
								if (m_iMode != 3)
								{
									this.HostRaiseDeleteEvents(oNode as BMElement, true);
								}
							}
							else if (oNode.GetType() == typeof(BMElementDistribution) || oNode.GetType() == typeof(BMElementGeneration) || oNode.GetType() == typeof(BMElementTechnic))
							{
								this.HostRaiseDeleteEvents(oNode as BMElement, true);
							}
						}

						BMHistory.CommitTransaction();
					}
				}
				else
				{
					DialogResult oMBResult = BMStaticMethods.MBDeleteElementsSubview();

					if (oMBResult == DialogResult.Yes)
					{
						BMHistory.StartTransaction("Delete");							
						foreach (INNode oNode in oNodeList)
						{
							if (oNode.GetType() == typeof(BMElementZone))
							{
								if (m_iMode != 3)
								{
									this.HostRaiseDeleteEvents(oNode as BMElement, false);
								}
							}
							else if (oNode.GetType() == typeof(BMElementDistribution) || oNode.GetType() == typeof(BMElementGeneration) || oNode.GetType() == typeof(BMElementTechnic))
							{
								this.HostRaiseDeleteEvents(oNode as BMElement, false);
							}
						}

						// redo - delete elements
						foreach (INNode oNode in oNodeList)
						{
							if (oNode.GetType() == typeof(BMElementZone))
							{
								if (m_iMode != 3)
								{
									this.HostRaiseDeleteEvents(oNode as BMElement, true);
								}
							}
							else if (oNode.GetType() == typeof(BMElementDistribution) || oNode.GetType() == typeof(BMElementGeneration) || oNode.GetType() == typeof(BMElementTechnic))
							{
								this.HostRaiseDeleteEvents(oNode as BMElement, true);
							}
						}

						BMHistory.CommitTransaction();
					}
					else if (oMBResult == DialogResult.No)
					{
						BMHistory.StartTransaction("Remove");
						// Removing from a subview ignores mode 3, so zones are removed there too.
						// Each element's location is recorded for undo before it goes back to the
						// library.
						foreach (INNode oNode in oNodeList)
						{
							if (oNode.GetType() == typeof(BMElementZone) || oNode.GetType() == typeof(BMElementDistribution) || oNode.GetType() == typeof(BMElementGeneration) || oNode.GetType() == typeof(BMElementTechnic))
							{
								this.UIRemoveTreeViewElement((oNode as BMElement).BMId, this.m_oVariant.ActiveLayer);
								BMHistory.AddToTransaction((oNode as BMElement).BMId, (oNode as BMElement).Location);
								this.UIRemoveElementAndAddToLibrary(oNode as BMElement);
							}
						}
						BMHistory.CommitTransaction();
					}
				}				
			}
		}

		/// <summary>
		/// Removes overview connections into the zone whose source distribution type no longer fits
		/// the zone's settings. Example: a heat distribution feeding a zone whose static
		/// conditioning is Cooling or None loses that connection. Each connection's source is read
		/// as a BMElementDistribution.
		/// </summary>
		private void UIZoneRemoveWrongConnections(BMElementZone oZone)
		{
			NNodeList oLinesToZone = this.m_oVariant.Overview.Children(new FilterBMConnectionByToID(oZone.BMId));
			foreach (BMConnection oConn in oLinesToZone)
			{
				if ((oConn.FromElement as BMElementDistribution).Type == KeysStandard.Standard_Distribution_Heat)
				{
					if (oZone.StaticConditioning == KeysStandard.Conditioning_None || oZone.StaticConditioning == KeysStandard.Conditioning_Cooling)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
				else if ((oConn.FromElement as BMElementDistribution).Type == KeysStandard.Standard_Distribution_CoolWater)
				{
					if (oZone.StaticConditioning == KeysStandard.Conditioning_None || oZone.StaticConditioning == KeysStandard.Conditioning_Heating)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
				else if ((oConn.FromElement as BMElementDistribution).Type == 6)
				{
					if (oZone.StaticConditioning == KeysStandard.Conditioning_None || oZone.StaticConditioning == KeysStandard.Conditioning_Heating)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
				else if ((oConn.FromElement as BMElementDistribution).Type == KeysStandard.Standard_Distribution_WW)
				{
					if (oZone.DHW == false)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
				else if ((oConn.FromElement as BMElementDistribution).Type == 5)
				{
					if (oZone.ACConditioning == KeysStandard.Conditioning_None)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
				else if ((oConn.FromElement as BMElementDistribution).Type == 4)
				{
					if (oZone.ACConditioning == KeysStandard.Conditioning_None || oZone.ACConditioning == KeysStandard.Conditioning_ByZone)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
				else if ((oConn.FromElement as BMElementDistribution).Type == 3)
				{
					if (oZone.ACConditioning == KeysStandard.Conditioning_None || oZone.ACConditioning == KeysStandard.Conditioning_ByZone || oZone.ACConditioning == 2)
					{
						this.m_oVariant.Overview.RemoveChild(oConn);
					}
				}
			}
		}

		/// <summary>
		/// In the detail view, only the matching element in its active layer is renamed, and the
		/// tree is left alone. Otherwise the first matching tree node, two or three levels below
		/// the root, gets the new name, text and element name.
		/// </summary>
		private void UIChangeElementName(string strBMId, string strName)
		{
			if (this.view.Document == m_oDetailView)
			{
				BMElement oElement = BMStaticMethods.GetElement(m_oDetailView.ActiveLayer, strBMId);
				if (oElement != null)
				{
					oElement.ElementName = strName;
				}

				return;
			}

			foreach (TreeNode oNode in this.navigationTree.Nodes[0].Nodes)
			{
				foreach (TreeNode oSubNode in oNode.Nodes)
				{
					if (oSubNode.Tag is BMElement)
					{
						if ((oSubNode.Tag as BMElement).BMId == strBMId)
						{
							oSubNode.Name = oSubNode.Text = strName;
							(oSubNode.Tag as BMElement).ElementName = strName;
							return;
						}
					}
					else
					{
						foreach (TreeNode oSubSubNode in oSubNode.Nodes)
						{
							if (oSubSubNode.Tag is BMElement && (oSubSubNode.Tag as BMElement).BMId == strBMId)
							{
								oSubSubNode.Name = oSubSubNode.Text = strName;
								(oSubSubNode.Tag as BMElement).ElementName = strName;
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Setting SelectedNode raises AfterSelect, so the matching element is also selected or
		/// opened in the diagram. The search covers the same two nesting levels as the rename and
		/// stops at the first match.
		/// </summary>
		private void UISelectCorrespondingTreeNodeOfElement(string strBMId)
		{
			foreach (TreeNode oNode in this.navigationTree.Nodes[0].Nodes)
			{
				foreach (TreeNode oSubNode in oNode.Nodes)
				{
					if (oSubNode.Tag is BMElement)
					{
						if ((oSubNode.Tag as BMElement).BMId == strBMId)
						{
							this.navigationTree.SelectedNode = oSubNode;
							return;
						}
					}
					else
					{
						foreach (TreeNode oSubSubNode in oSubNode.Nodes)
						{
							if (oSubSubNode.Tag is BMElement && (oSubSubNode.Tag as BMElement).BMId == strBMId)
							{
								this.navigationTree.SelectedNode = oSubSubNode;
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each layer of the variant is updated, so the connection's name and coverage stay the
		/// same across the overview and every subview.
		/// </summary>
		private void UIChangeCoverage(string strBMId, string strName, float fCoverage)
		{
			foreach (NLayer oLayer in this.m_oVariant.Layers)
			{
				BMStaticMethods.UpdateConnection(oLayer, strBMId, strName, fCoverage);
			}
		}

		#endregion
	}
}
