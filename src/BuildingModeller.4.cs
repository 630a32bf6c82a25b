/*
 * Handles events from the library panel, the undo history and the diagram, and builds the editor
 * state whenever a document is loaded. BeginInitBM clears the current variant, the navigation tree
 * and the view's document. m_oVariant must then be assigned before EndInitBM runs, because
 * EndInitBM throws if it is still null. EndInitBM rebuilds the subview tabs and the navigation
 * tree from the overview layer, resets the history, and restores the layer, libraries, zoom bounds
 * and display mode. The undo handler maps each transaction type string to its Undo method, and the
 * selection handlers show or hide the helper shapes on elements and connections.
 */
using System;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using RemObjects.Hydra;

using Nevron.Collections;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.Diagram;
using Nevron.Diagram.Data;
using Nevron.Diagram.Tools;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.WinForm;

using BuildingModeller.Forms;

namespace BuildingModeller {
	/// <summary>
	/// BuildingModeller plugin
	/// </summary>
	public partial class BuildingModeller : VisualPlugin, IBuildingModeller {

		#region Libraryevents

		/// <summary>
		/// At most one library tooltip is open at a time. A null master, or a master without a
		/// tooltip image, closes and clears the current tooltip. Otherwise a tooltip is created
		/// only when none is open, so an existing tooltip stays as it is whatever master it was
		/// made for; its Tag records the BMId of the master it was created from.
		/// </summary>
		private void BuildingModeller_libraryTooltip(BMMaster oMaster) {
			if (oMaster==null) {
				if (m_oLibTooltip!=null) {
					m_oLibTooltip.Close();
					m_oLibTooltip = null;
				}
				return;
			}
			if (oMaster.TooltipImage == null) {
				if (m_oLibTooltip != null) {
					m_oLibTooltip.Close();
					m_oLibTooltip = null;
				}
				return;
			}
			if (m_oLibTooltip == null) {
				m_oLibTooltip = new BMTooltip(oMaster.TooltipImage);
				m_oLibTooltip.Tag = oMaster.BMId;
				m_oLibTooltip.Show();
			}
		}

		/// <summary>
		/// The master is stored in m_oLibraryContextMenuMaster so the menu's item handlers can find
		/// it. The delete-template item is shown only while the expanded library group's Tag is
		/// "m_LibGrpCustom".
		/// </summary>
		private void BuildingModeller_libraryContextMenu(BMMaster oMaster) {
			// Control.MousePosition is in screen coordinates and is read at the moment of the
			// event, which is why it can be passed straight to Show.
			int iPlaceX = System.Windows.Forms.Control.MousePosition.X;
			int iPlaceY = System.Windows.Forms.Control.MousePosition.Y;
			m_oLibraryContextMenuMaster = oMaster;
			if ((libraryBrowser.ExpandedGroup as Control).Tag as string == "m_LibGrpCustom") {
				contextMenuLibraryDeleteTemplateItem.Visible = true;
			}
			else {
				contextMenuLibraryDeleteTemplateItem.Visible = false;
			}
			contextMenuLibrary.Show(iPlaceX, iPlaceY);
		}


		#endregion

		#region BuildingModeller UEvents

		/// <summary>
		/// Auto-reset of the history is switched off while an undo runs and switched back on in
		/// every path: after a handled type, for a null transaction, before the unknown-type throw,
		/// and in the catch.
		/// </summary>
		private void BMHistory_undoTransaction(BMTransaction oUndo) {
			try {
				BMHistory.AllowAutoReset = false;
				// A null transaction (nothing to undo) turns it back on before returning.
				if (oUndo == null) { BMHistory.AllowAutoReset = true; return; }
				// These strings must match the names given to BMHistory.StartTransaction when the
				// action was recorded. For example, the transaction "Drag_New_Element" opened in
				// BuildingModeller_newSubElementDragged is undone here by UndoDragNew.
				switch (oUndo.Type) {
					case "Move":
						UndoMove(oUndo);
						break;
					case "Change_Name":
						UndoChangeName(oUndo);
						break;
					case "Change_Coverage":
						UndoChangeCoverage(oUndo);
						break;
					case "Delete":
						UndoDelete(oUndo);
						break;
					case "Remove":
						UndoRemove(oUndo);
						break;
					case "New_Connection":
						UndoConnection(oUndo);
						break;
					case "Drag_Existing_Element":
						UndoDragExisting(oUndo);
						break;
					case "Drag_CombinedSubElement":
						UndoDragCombinedSubElement(oUndo);
						break;
					case "Drag_New_Element":
						UndoDragNew(oUndo);
						break;
					case "Drag_Template":
						UndoDragTemplate(oUndo);
						break;
					case "Change_Conditioning":
						UndoConditioning(oUndo);
						break;
					case "Change_View":
						UndoChangeView(oUndo);
						break;
					case "Delete_Subview":
						UndoDeleteSubview(oUndo);
						break;
					case "Add_Subview":
						UndoCreateSubview(oUndo);
						break;
					default:
						BMHistory.AllowAutoReset = true;
						// This throw lands in the catch below, so an unknown type reaches the user
						// as the undo message box and does not propagate out of the handler.
						throw new Exception("BMHistory_undoTransaction: Unknown Transaction");					
				}
				BMHistory.AllowAutoReset = true;
			}
			catch (Exception) {
				// Any exception from an Undo method is swallowed here. The history is auto-reset
				// and the user sees the localized undo error message.
				BMHistory.AllowAutoReset = true;
				BMHistory.AutoReset();
				BMMessageBox.Show("Building Modeller", BMStaticMethods.GetLanguageString("UndoExceptionHeader"), BMStaticMethods.GetLanguageString("UndoException"), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Creation and the detail-view layout both run inside one "Drag_New_Element" transaction,
		/// so a single undo reverses them. Without a host nothing happens and no transaction is
		/// opened.
		/// </summary>
		private void BuildingModeller_newSubElementDragged(int iSubElementType, string strConfiguration) {
			if (m_oBMHost != null) {
				BMHistory.StartTransaction("Drag_New_Element");
				m_oBMHost.CreateSubElement(iSubElementType, strConfiguration);
				UIPerformDetailViewLayout();
				BMHistory.CommitTransaction();
			}
		}

		private void EventSinkService_NodeSelecting(NNodeCancelEventArgs args) {
			// In mode 2 every node selection is cancelled; in all other modes selection proceeds.
			if (m_iMode==2) {
				// Cancel selection in this mode
				args.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Point handles created by geometry trackers on BMConnection shapes get a localized
		/// tooltip that depends on the tracker type. Handles on other shapes, and handles of other
		/// tracker types, are left unchanged.
		/// </summary>
		private void EventSinkService_NodeInserted(NChildNodeEventArgs args) {
			// Geometry trackers
			if (args.Child is NPointHandle) {
				NPointHandle oThisHandle = args.Child as NPointHandle;
				if (oThisHandle.Tracker != null && oThisHandle.Tracker.Shape is BMConnection) {
					if (oThisHandle.Tracker is NGeometryPointTracker) {
						oThisHandle.Tooltip = BMStaticMethods.GetLanguageString("NGeometryPointTrackerTooltip");
					}
					else if (oThisHandle.Tracker is NGeometrySegmentsTracker) {
						oThisHandle.Tooltip = BMStaticMethods.GetLanguageString("NGeometrySegmentsTrackerTooltip");
					}
				}
			}
		}

		internal IBuildingModellerHost BMHost {
			get {
				return m_oBMHost;
			}
		}

		/// <summary>
		/// This is the first half of loading a document. After it, the caller must assign
		/// m_oVariant before calling EndInitBM.
		/// </summary>
		private void BeginInitBM() {
			// Delete m_oVariant and Variant list
			m_oVariant = null;
			m_oVariantList.Clear();
			navigationTree.Nodes.Clear();

			// delete the old Document
			view.Document = null;
		}

		/// <summary>
		/// This is the second half of loading. m_bHistoryRecordLayerChange stays false while the
		/// view, history, tabs, tree, active layer, libraries, zoom bounds and display mode are
		/// set, and becomes true only before the checkmarks and refresh. bInitEvents is not read
		/// here.
		/// </summary>
		private void EndInitBM(bool bInitEvents) {
			// check m_oVariant
			if (m_oVariant == null) {
				throw new Exception("EndInitException_NoDrawingDocument");
			}

			// Undo / Redo
			m_bHistoryRecordLayerChange = false;

			// Set the tree view back to the root node
			m_oCurrentNode = null;

			// Set Document for the view
			view.Document = m_oVariant;

			// Reset the History
			BMHistory.AutoReset();


			// Get the overview layer
			NLayer oOverviewLayer = m_oVariant.Overview;

			// Add Tabpages for the subviews
			xtraTabControl1.TabPages.Clear();
			// One tab is added for each subview name, in document order. Tab 0 acts as the
			// overview: it gets no close button and supplies the root node's Tag and Text. This
			// requires at least one subview name, or TabPages[0] throws.
			foreach (string strSubviewName in m_oVariant.Subviews) {
				xtraTabControl1.TabPages.Add(strSubviewName);
			}
			xtraTabControl1.TabPages[0].ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;


			// Building Level tree view
			TreeNode oRoot = new TreeNode();
			// Node Tags differ by level: the root holds a tab page, category and type nodes hold a
			// string, and element nodes hold their BMElement.
			oRoot.Tag = xtraTabControl1.TabPages[0];
			oRoot.Text = oRoot.Name = xtraTabControl1.TabPages[0].Text;
			navigationTree.Nodes.Add(oRoot);

				// All four category nodes are added directly under the root; the deeper
				// indentation below does not reflect tree depth.
				TreeNode oZones = new TreeNode();
				oZones.Tag = "BMElementZone";
				oZones.Text = oZones.Name = BMStaticMethods.GetLanguageString("TreeNodeZones");
				oRoot.Nodes.Add(oZones);

					TreeNode oDistribution = new TreeNode();
					oDistribution.Tag = "BMElementDistribution";
					oDistribution.Text = oDistribution.Name = BMStaticMethods.GetLanguageString("TreeNodeDistribution");
					oRoot.Nodes.Add(oDistribution);

						TreeNode oGeneration = new TreeNode();
						oGeneration.Tag = "BMElementGeneration";
						oGeneration.Text = oGeneration.Name = BMStaticMethods.GetLanguageString("TreeNodeGeneration");
						oRoot.Nodes.Add(oGeneration);

							TreeNode oTechnic = new TreeNode();
							oTechnic.Tag = "BMElementTechnic";
							oTechnic.Text = oTechnic.Name = BMStaticMethods.GetLanguageString("TreeNodeTechnic");
							oRoot.Nodes.Add(oTechnic);

								// Each type node's Tag is a string that names a DistributionType,
								// GenerationType or TechnicType value, and its Text is a language
								// string. Element nodes are attached to these type nodes further
								// down.
								TreeNode oDistHeat = new TreeNode();
								oDistHeat.Tag = "DistributionType.Heat";
								oDistHeat.Text = BMStaticMethods.GetLanguageString("TreeNodeDistHeat");
								oDistribution.Nodes.Add(oDistHeat);

								TreeNode oDistDHW = new TreeNode();
								oDistDHW.Tag = "DistributionType.DHW";
								oDistDHW.Text = BMStaticMethods.GetLanguageString("TreeNodeDistDHW");
								oDistribution.Nodes.Add(oDistDHW);

								TreeNode oDistCold = new TreeNode();
								oDistCold.Tag = "DistributionType.Cold";
								oDistCold.Text = BMStaticMethods.GetLanguageString("TreeNodeDistCold");
								oDistribution.Nodes.Add(oDistCold);

								// The variable oDistACCold holds the ResidentialCold node, and
								// oDistAC holds the ACCold node. The switch below refers to these
								// variable names.
								TreeNode oDistACCold = new TreeNode();
								oDistACCold.Tag = "DistributionType.ResidentialCold";
								oDistACCold.Text = BMStaticMethods.GetLanguageString("TreeNodeDistResidentialCold");
								oDistribution.Nodes.Add(oDistACCold);

								TreeNode oDistAC = new TreeNode();
								oDistAC.Tag = "DistributionType.ACCold";
								oDistAC.Text = BMStaticMethods.GetLanguageString("TreeNodeDistACCold");
								oDistribution.Nodes.Add(oDistAC);

								TreeNode oDistACHeat = new TreeNode();
								oDistACHeat.Tag = "DistributionType.ACHeat";
								oDistACHeat.Text = BMStaticMethods.GetLanguageString("TreeNodeDistACHeat");
								oDistribution.Nodes.Add(oDistACHeat);

								TreeNode oDistRV = new TreeNode();
								oDistRV.Tag = "DistributionType.HeatAirRV";
								oDistRV.Text = BMStaticMethods.GetLanguageString("TreeNodeDistHeatAirRV");
								oDistribution.Nodes.Add(oDistRV);

							TreeNode oGenHeat = new TreeNode();
							oGenHeat.Tag = "GenerationType.Heat";
							oGenHeat.Text = BMStaticMethods.GetLanguageString("TreeNodeGenHeat");
							oGeneration.Nodes.Add(oGenHeat);

							TreeNode oGenDHW = new TreeNode();
							oGenDHW.Tag = "GenerationType.DHW";
							oGenDHW.Text = BMStaticMethods.GetLanguageString("TreeNodeGenDHW");
							oGeneration.Nodes.Add(oGenDHW);

							TreeNode oGenCold = new TreeNode();
							oGenCold.Tag = "GenerationType.Cold";
							oGenCold.Text = BMStaticMethods.GetLanguageString("TreeNodeGenCold");
							oGeneration.Nodes.Add(oGenCold);

							TreeNode oGenAC = new TreeNode();
							oGenAC.Tag = "GenerationType.AC";
							oGenAC.Text = BMStaticMethods.GetLanguageString("TreeNodeGenAC");
							oGeneration.Nodes.Add(oGenAC);

							TreeNode oGenRV = new TreeNode();
							oGenRV.Tag = "GenerationType.RV";
							oGenRV.Text = BMStaticMethods.GetLanguageString("TreeNodeGenRV");
							oGeneration.Nodes.Add(oGenRV);

							TreeNode oGenPV = new TreeNode();
							oGenPV.Tag = "GenerationType.PV";
							oGenPV.Text = BMStaticMethods.GetLanguageString("TreeNodeGenPV");
							oGeneration.Nodes.Add(oGenPV);

							TreeNode oGenWind = new TreeNode();
							oGenWind.Tag = "GenerationType.Wind";
							oGenWind.Text = BMStaticMethods.GetLanguageString("TreeNodeGenWind");
							oGeneration.Nodes.Add(oGenWind);

							TreeNode oTechHC = new TreeNode();
							oTechHC.Tag = "TechnicType.HeatingCoil";
							oTechHC.Text = BMStaticMethods.GetLanguageString("TreeNodeTechHC");
							oTechnic.Nodes.Add(oTechHC);

							TreeNode oTechCB = new TreeNode();
							oTechCB.Tag = "TechnicType.CoolingBattery";
							oTechCB.Text = BMStaticMethods.GetLanguageString("TreeNodeTechCB");
							oTechnic.Nodes.Add(oTechCB);

							TreeNode oTechRV = new TreeNode();
							oTechRV.Tag = "TechnicType.HeatWaterRV";
							oTechRV.Text = BMStaticMethods.GetLanguageString("TreeNodeTechRV");
							oTechnic.Nodes.Add(oTechRV);

							TreeNode oTechRM = new TreeNode();
							oTechRM.Tag = "TechnicType.RefrigeratingMachine";
							oTechRM.Text = BMStaticMethods.GetLanguageString("TreeNodeTechRM");
							oTechnic.Nodes.Add(oTechRM);


			// Add shapes to Building Modeller tree view
			NNodeList oElements = oOverviewLayer.Children(BMFilters.FilterBMElement);
			oElements.Sort(new SortElementsByName());
			foreach (BMElement oElement in oElements) {
				TreeNode newNode = new TreeNode();
				newNode.Tag = oElement;
				newNode.Text = newNode.Name = oElement.ElementName;

				if (oElement.GetType() == typeof(BMElementZone)) {
					oZones.Nodes.Add(newNode);
				}
				else if (oElement.GetType() == typeof(BMElementDistribution)) {
					// Distribution Type codes map as follows: 0 Heat, 1 DHW, 2 Cold, 3 ACCold, 4
					// ACHeat, 5 HeatAirRV, 6 ResidentialCold. Any other value leaves the element
					// out of the tree.
					switch ((oElement as BMElementDistribution).Type) {
						case 0:
							oDistHeat.Nodes.Add(newNode);
							break;
						case 1:
							oDistDHW.Nodes.Add(newNode);
							break;
						case 2:
							oDistCold.Nodes.Add(newNode);
							break;
						case 4:
							oDistACHeat.Nodes.Add(newNode);
							break;
						case 3:
							oDistAC.Nodes.Add(newNode);
							break;
						case 5:
							oDistRV.Nodes.Add(newNode);
							break;
						case 6:
							oDistACCold.Nodes.Add(newNode);
							break;
						default:
							break;
					}
				}
				else if (oElement.GetType() == typeof(BMElementGeneration)) {
					// Generation Type codes map as follows: 0 Heat, 1 DHW, 2 Cold, 3 AC, 4 RV, 5
					// Wind, 6 PV. Any other value leaves the element out of the tree.
					switch ((oElement as BMElementGeneration).Type) {
						case 0:
							oGenHeat.Nodes.Add(newNode);
							break;
						case 1:
							oGenDHW.Nodes.Add(newNode);
							break;
						case 2:
							oGenCold.Nodes.Add(newNode);
							break;
						case 3:
							oGenAC.Nodes.Add(newNode);
							break;
						case 4:
							oGenRV.Nodes.Add(newNode);
							break;
						case 6:
							oGenPV.Nodes.Add(newNode);
							break;
						case 5:
							oGenWind.Nodes.Add(newNode);
							break;
						default:
							break;
					}
				}
				else if (oElement.GetType() == typeof(BMElementTechnic)) {
					// Technic Type codes map as follows: 0 CoolingBattery, 1 HeatingCoil, 2
					// RefrigeratingMachine, 3 HeatWaterRV. The tree shows these nodes in a
					// different order (HC, CB, RV, RM).
					switch ((oElement as BMElementTechnic).Type) {
						case 0:
							oTechCB.Nodes.Add(newNode);
							break;
						case 1:
							oTechHC.Nodes.Add(newNode);
							break;
						case 3:
							oTechRV.Nodes.Add(newNode);
							break;
						case 2:
							oTechRM.Nodes.Add(newNode);
							break;
						default:
							break;
					}
				}
			}


			// Set the root tree view node selected and expand the tree view node
			navigationTree.SelectedNode = navigationTree.Nodes[0];
			// The tree is fully expanded before the checkmarks are computed from the root.
			navigationTree.ExpandAll();

			// Set initial layer
			m_oVariant.ActiveLayerUniqueId = m_oVariant.Overview.UniqueId;

			// Set Layer visible
			m_oVariant.ActiveLayer.Visible = true;

			// Set the libraries visible and invisible
			InitLibraries(m_oVariant.Overview, null);


			// Set zoom for the draw page to minimum DrawingView size
			m_oVariant.AutoBoundsMinSize = new NSizeF(view.Width / m_fZoom, view.Height / m_fZoom);
			// Both the variant and the detail view get the same minimum auto bounds: the view size
			// divided by the zoom. For example, an 800 by 600 view with m_fZoom 2 gives a minimum
			// of 400 by 300.
			m_oDetailView.AutoBoundsMinSize = new NSizeF(view.Width / m_fZoom, view.Height / m_fZoom);

			// Set inintial Display Mode
			ClientSetDisplayMode(m_iDisplayMode);

			// Undo / Redo
			m_bHistoryRecordLayerChange = true;

			// Update tree view checkmarks
			navigationTree.Nodes[0].Checked = UISetTreeCheckmarks(navigationTree.Nodes[0]);

			// Refresh
			m_oVariant.RefreshAllViews();
		}

		internal BMVariant BMVariant {
			get { return m_oVariant; }
		}

		/// <summary>
		/// A selected element's shape, or a BMConnection, gets stroke pattern 65280, and
		/// deselection restores 65535. Connections are matched by exact type, elements with is.
		/// With a single selection the element shows its connector, edit shape and detail shape.
		/// When a further node is selected, both that node and FirstNode hide all three. FirstNode
		/// is the node that showed them when it was selected alone.
		/// </summary>
		private void EventSinkService_NodeSelected(NNodeEventArgs args) {
			// change line pattern when selected
			if (args.Node is BMElement) {
				(args.Node as BMElement).GetElementShape().Style.StrokeStyle.Pattern = (LinePattern)65280;
				// Show connector, drag symbol and edit symbol from a single selected BMElement
				if (view.Selection.NodesCount == 1) {
					(args.Node as BMElement).ShowConnector = true;
					(args.Node as BMElement).ShowEditShape = true;
					(args.Node as BMElement).ShowDetailShape = true;
				}
				else {
					// Selected more than one shape then deselect connectors
					(args.Node as BMElement).ShowConnector = false;
					(args.Node as BMElement).ShowEditShape = false;
					(args.Node as BMElement).ShowDetailShape = false;
					// The connector and the drag symbol are diactivated
					if (view.Selection.FirstNode is BMElement) {
						// Each flag is written only when it is currently set.
						if ((view.Selection.FirstNode as BMElement).ShowConnector) {
						(view.Selection.FirstNode as BMElement).ShowConnector = false;
						}
						if ((view.Selection.FirstNode as BMElement).ShowEditShape) {
							(view.Selection.FirstNode as BMElement).ShowEditShape = false;
						}
						if ((view.Selection.FirstNode as BMElement).ShowDetailShape) {
							(view.Selection.FirstNode as BMElement).ShowDetailShape = false;
						}
					}
				}
			}
			else if (args.Node.GetType() == typeof(BMConnection)) {
				(args.Node as BMConnection).Style.StrokeStyle.Pattern = (LinePattern)65280;
			}
		}

		/// <summary>
		/// This reverses NodeSelected: it restores the stroke pattern and hides all three helper
		/// shapes on the element.
		/// </summary>
		private void EventSinkService_NodeDeselected(NNodeEventArgs args) {
			// reset line pattern when deselected
			if (args.Node is BMElement) {
				(args.Node as BMElement).GetElementShape().Style.StrokeStyle.Pattern = (LinePattern)65535;
				(args.Node as BMElement).ShowConnector = false;
				(args.Node as BMElement).ShowEditShape = false;
				(args.Node as BMElement).ShowDetailShape = false;
			}
			else if (args.Node.GetType() == typeof(BMConnection)) {
				(args.Node as BMConnection).Style.StrokeStyle.Pattern = (LinePattern)65535;
			}
		}
		#endregion

		#region BuildingModeller Methods

		/// <summary>
		/// Only detail view types 1 (heat), 2 (DHW) and 3 (cold) are accepted, and any other value
		/// throws. For every accepted type, the zone, distribution, generation, technic and
		/// template groups are hidden after the switch.
		/// </summary>
		private void SetDetailViewLibraries(int iDetailViewType) {
			switch (iDetailViewType) {
				case 1:
					m_oLibGrpHeatGen.IsVisible = true;
					m_oLibGrpHeatStore.IsVisible = true;
					m_oLibGrpColdGen.IsVisible = false;
					m_oLibGrpColdPrime.IsVisible = false;
					m_oLibGrpColdRecool.IsVisible = false;
					m_oLibGrpDHWGen.IsVisible = false;
					m_oLibGrpDHWStore.IsVisible = false;
					break;
				case 2:
					// remove the tanks with internal coils
					m_oLibGrpDHWGen.IsVisible = true;
					m_oLibGrpDHWStore.IsVisible = true;
					// For type 2, masters with MasterType 5 are removed from the DHW generation
					// group's document. The removal is permanent for that document, so later calls
					// find none. They are collected first and removed afterwards so the child
					// collection is not changed while it is being enumerated.
					NNodeList oToDeleteList = new NNodeList();
					foreach (BMMaster oMaster in m_oLibGrpDHWGen.Document.Children(null)) {
						if (oMaster.MasterType == 5) {
							oToDeleteList.Add(oMaster);
						}
					}
					for (int i = 0; i < oToDeleteList.Count; i++) {
						m_oLibGrpDHWGen.Document.RemoveChild(oToDeleteList[i]);
					}
					m_oLibGrpColdGen.IsVisible = false;
					m_oLibGrpColdPrime.IsVisible = false;
					m_oLibGrpColdRecool.IsVisible = false;
					m_oLibGrpHeatGen.IsVisible = false;
					m_oLibGrpHeatStore.IsVisible = false;
					break;
				case 3:
					m_oLibGrpColdGen.IsVisible = true;
					m_oLibGrpColdPrime.IsVisible = true;
					m_oLibGrpColdRecool.IsVisible = true;
					m_oLibGrpDHWGen.IsVisible = false;
					m_oLibGrpDHWStore.IsVisible = false;
					m_oLibGrpHeatGen.IsVisible = false;
					m_oLibGrpHeatStore.IsVisible = false;
					break;
				default:
					throw new Exception("BuildingModeller.SetDetailViewLibraries(int iDetailViewType)");
			}
			m_oLibGrpZones.IsVisible = false;
			m_oLibGrpDist.IsVisible = false;
			m_oLibGrpGen.IsVisible = false;
			m_oLibGrpTech.IsVisible = false;
			foreach (NLibraryGroup oLibGrp in m_oListLibGrpTemplates) {
				oLibGrp.IsVisible = false;
			}
		}

		#endregion
	}
}
