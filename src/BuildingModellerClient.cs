/*
 * Reverses recorded edits of the building diagram and forwards diagram events to the host object
 * m_oBMHost. Each Undo handler receives a BMTransaction whose BMTransactionItem entries carry a
 * BMId plus a Value whose kind depends on the edit: a tab page, a location, a conditioning record,
 * an ArrayList of per-layer positions, or a marker string such as "BMSubElement" or
 * "BMConnection". Most handlers walk the items from last to first, so later edits are reversed
 * before earlier ones. The Host wrappers do nothing, or return false, when no host is set. The
 * delete path records into BMHistory what UndoDelete later reads back, and the public Client
 * methods restyle the context menus and the library browser.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using RemObjects.Hydra;
using Nevron.GraphicsCore;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.Collections;
using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.WinForm;
using System.Xml;

namespace BuildingModeller
{
    public partial class BuildingModeller : VisualPlugin, IBuildingModeller
	{
        /// <summary>
        /// Item 0 holds the tab page that was created; its current index is looked up and the page
        /// is removed with m_bHistoryRecordLayerChange cleared for the duration and set back
        /// afterwards.
        /// </summary>
        private void UndoCreateSubview(BMTransaction oUndo)
		{
			DevExpress.XtraTab.XtraTabPage oPage = (oUndo[0] as BMTransactionItem).Value as DevExpress.XtraTab.XtraTabPage;
			m_bHistoryRecordLayerChange = false;
			UIRemoveSubView(xtraTabControl1.TabPages.IndexOf(oPage));
			m_bHistoryRecordLayerChange = true;
		}

		/// <summary>
		/// Item 0 holds the deleted tab page and items 1 onward hold BMDeletedViewData, undone in
		/// forward order before the view is registered again under the page's text. TabPages.Add
		/// appends, so the page comes back as the last tab rather than at its former index.
		/// </summary>
		private void UndoDeleteSubview(BMTransaction oUndo)
		{
			DevExpress.XtraTab.XtraTabPage oPage = (oUndo[0] as BMTransactionItem).Value as DevExpress.XtraTab.XtraTabPage;

			for(int i = 1; i<oUndo.Count; ++i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;
				(oData.Value as BMDeletedViewData).PerformUndo();
			}
	
			m_oVariant.AddView(oPage.Text);
			xtraTabControl1.TabPages.Add(oPage);
		}

		/// <summary>
		/// Consecutive "Change_View" transactions on top of the history are popped and folded into
		/// one step, and then the first other transaction below them is undone with the matching
		/// page selected. Example: with X and then CV1 left on the history when CV2 is passed in,
		/// CV1 is popped and kept in oLastUndo, X is popped and stops the loop, CV1's page is
		/// selected and X is undone. If only view changes remain, they are consumed and nothing
		/// else is undone.
		/// </summary>
		private void UndoChangeView(BMTransaction oUndo)
		{
			m_bHistoryRecordLayerChange = false;
			BMTransaction oLastUndo = oUndo;

			// The passed transaction only serves as the page source when the very first pop is not
			// a view change; each further view change popped replaces it.
			oUndo = BMHistory.PopLastTransaction();
			while(oUndo != null)
			{
				if(oUndo.Type == "Change_View")
					oLastUndo = oUndo;
				else
					break;

				oUndo = BMHistory.PopLastTransaction();
			}

            if (oUndo == null)
            {
                m_bHistoryRecordLayerChange = true;
                return;
            }

            // The page comes from the oldest view change in the run, the one popped last before
            // the loop stopped.
            xtraTabControl1.SelectedTabPage = (oLastUndo[0] as BMTransactionItem).Value as DevExpress.XtraTab.XtraTabPage;

			BMHistory_undoTransaction(oUndo);
			m_bHistoryRecordLayerChange = true;
		}

        /// <summary>
        /// Each item restores a zone's saved conditioning: all six values go to
        /// ClientChangeZoneConditioning under the variant's BMId, then only the static and AC
        /// values are reported to the host, which is skipped when no host is set.
        /// </summary>
        private void UndoConditioning(BMTransaction oUndo)
        {
            for(int i=oUndo.Count-1; i>=0; --i)
            {
                BMTransactionItem oData = oUndo[i] as BMTransactionItem;

                ClientChangeZoneConditioning(m_oVariant.BMId, oData.BMId, (oData.Value as BMConditioningData).StaticConditioning, 
                    (oData.Value as BMConditioningData).ACConditioning, (oData.Value as BMConditioningData).UtilizationProfile,
                    (oData.Value as BMConditioningData).DHW, (oData.Value as BMConditioningData).Name,
                    (oData.Value as BMConditioningData).AdditionalInfo);

                HostZoneConditioningChanged(oData.BMId, (oData.Value as BMConditioningData).StaticConditioning, 
                    (oData.Value as BMConditioningData).ACConditioning);
            }
        }

		/// <summary>
		/// Each item's BMId names a connection on the active layer. A missing connection throws,
		/// and so does a refused host disconnect, which leaves the items already handled
		/// disconnected.
		/// </summary>
		private void UndoConnection(BMTransaction oUndo)
		{
			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;

                BMConnection oConn = BMStaticMethods.GetConnection(m_oVariant.ActiveLayer, oData.BMId);
                if (oConn == null)
                    throw new Exception("UndoConnection: Connection doesn't exist");

                string strCircuitId;
                bool bEmission, bFrom;

                // The circuit side is chosen by exact type, not subclass: a distribution on the
                // From end wins, then one on the To end, then a technic element on the From end;
                // anything else falls to the To end as emission. Example: From is BMElementTechnic
                // and To is BMElementZone, so the circuit is From's id with bFrom and bEmission
                // both true.
                if (oConn.FromElement.GetType() == typeof(BMElementDistribution))
                {
                    strCircuitId = oConn.FromElement.BMId;
                    bFrom = true;
                    bEmission = false;
                }
                else if (oConn.ToElement.GetType() == typeof(BMElementDistribution))
                {
                    strCircuitId = oConn.ToElement.BMId;
                    bFrom = false;
                    bEmission = false;
                }
                else if (oConn.FromElement.GetType() == typeof(BMElementTechnic))
                {
                    strCircuitId = oConn.FromElement.BMId;
                    bFrom = true;
                    bEmission = true;
                }
                else
                {
                    strCircuitId = oConn.ToElement.BMId;
                    bFrom = false;
                    bEmission = true;
                }
                    
                // The flags go to HostDisconnect in the order bEmission, bFrom, as in
                // HostRaiseDeleteEvents; only when the host agrees is the sub-connection stripped
                // from every layer of the variant.
                if (HostDisconnect(strCircuitId, oData.BMId, bEmission, bFrom))
				{
					foreach(NLayer oLayer in m_oVariant.Layers)
						BMStaticMethods.RemoveSubConnectionFromLayer(oLayer, oData.BMId);
				}
                else
                    throw new Exception("UndoConnection: Couldn't delete connection");
			}
		}

		/// <summary>
		/// Undoing a template drop deletes each dropped element through the host, its connections
		/// first, instead of returning it to a library.
		/// </summary>
		private void UndoDragTemplate(BMTransaction oUndo)
		{
			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;

				BMElement oElement = BMStaticMethods.GetElement(m_oVariant.ActiveLayer, oData.BMId);
				if(oElement == null)
					throw new Exception("UndoDragTemplate: Element doesn't exist");

				HostRaiseDeleteEvents(oElement, true);
			}
		}

		/// <summary>
		/// Items tagged with the string "BMSubElement" are looked up on the detail view and deleted
		/// through the sub-element overload; all others are looked up on the variant's active layer
		/// and deleted together with their connections. A missing element throws.
		/// </summary>
		private void UndoDragNew(BMTransaction oUndo)
		{
			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;
				
				// See if the deleted element is a subElement
				if((oData.Value as string) == "BMSubElement")
				{
					BMSubElement oSub = BMStaticMethods.GetElement(m_oDetailView.ActiveLayer, oData.BMId) as BMSubElement;
					if(oSub == null)
						throw new Exception("UndoDragExisting: Element doesn't exist");

					HostRaiseDeleteEvents(oSub);
				}
				else
				{
					BMElement oElement = BMStaticMethods.GetElement(m_oVariant.ActiveLayer, oData.BMId);
					if(oElement == null)
						throw new Exception("UndoDragExisting: Element doesn't exist");

					HostRaiseDeleteEvents(oElement, true);
				}
			}
		}

		/// <summary>
		/// Undoing a drag of an existing element does not delete it in the host: the element leaves
		/// the tree view and goes back to its library group.
		/// </summary>
		private void UndoDragExisting(BMTransaction oUndo)
		{
			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;

				BMElement oElement = BMStaticMethods.GetElement(m_oVariant.ActiveLayer, oData.BMId);
				if(oElement == null)
					throw new Exception("UndoDragExisting: Element doesn't exist");

				UIRemoveTreeViewElement(oElement.BMId, m_oVariant.ActiveLayer);
				UIRemoveElementAndAddToLibrary(oElement);
			}
		}

		/// <summary>
		/// Only item 0 is read; its Value is the generation unit id the generator was combined
		/// with, which the host is told to drop after the element returns to the library.
		/// </summary>
		private void UndoDragCombinedSubElement(BMTransaction oUndo)
		{
			BMTransactionItem oData = oUndo[0] as BMTransactionItem;

			BMElement oElement = BMStaticMethods.GetElement(m_oDetailView.ActiveLayer, oData.BMId);
			if(oElement == null)
				throw new Exception("UndoDragExisting: Element doesn't exist");

			UIRemoveElementAndAddToLibrary(oElement);
			HostRemoveCombinedGenerator(oData.BMId, (string)oData.Value);
		}

		/// <summary>
		/// Connections are looked up on the Overview layer. One that no longer exists is brought
		/// back with HostUndelete, throwing if that fails; an existing one gets its saved coverage
		/// value sent to both host and UI, with the circuit side picked by the same exact-type
		/// rules as UndoConnection.
		/// </summary>
		private void UndoChangeCoverage(BMTransaction oUndo)
		{
			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;
                BMConnection oConn = BMStaticMethods.GetConnection(m_oVariant.Overview, oData.BMId);
                if (oConn == null)
                {
                    //undelete connection
                    if (!HostUndelete(oData.BMId))
                        throw new Exception("UndoChangeCoverage: Connection cannot be undeleted");
                }
                else
                {
                    string strCircuitId;
                    bool bEmission, bFrom;

                    if (oConn.FromElement.GetType() == typeof(BMElementDistribution))
                    {
                        strCircuitId = oConn.FromElement.BMId;
                        bFrom = true;
                        bEmission = false;
                    }
                    else if (oConn.ToElement.GetType() == typeof(BMElementDistribution))
                    {
                        strCircuitId = oConn.ToElement.BMId;
                        bFrom = false;
                        bEmission = false;
                    }
                    else if (oConn.FromElement.GetType() == typeof(BMElementTechnic))
                    {
                        strCircuitId = oConn.FromElement.BMId;
                        bFrom = true;
                        bEmission = true;
                    }
                    else
                    {
                        strCircuitId = oConn.ToElement.BMId;
                        bFrom = false;
                        bEmission = true;
                    }

                    HostChangeCoverage(strCircuitId, bEmission, bFrom, oData.BMId, (oData.Value as BMDeletedConnectionData).Value);
                    UIChangeCoverage(oData.BMId, (oData.Value as BMDeletedConnectionData).Name, (oData.Value as BMDeletedConnectionData).Value);
                }
			}
		}

        private void UndoRemove(BMTransaction oUndo)
        {
            // In the detail view only the first item counts: its generator is taken out of the
            // hot water generator library and put back on the detail layer. If no library entry
            // matches, nothing is done.
            if (view.Document == m_oDetailView)
            {
                // Item 0's Value is the generation unit id, handed back through
                // HostAddCombinedGenerator as the reverse of UndoDragCombinedSubElement; the first
                // matching master ends the call.
                foreach (BMMaster oMaster in ((NDocument)m_oLibGrpDHWGen.Document).Children(null))
                {
                    BMTransactionItem oItem = oUndo[0] as BMTransactionItem;
                    if (oMaster.BMElement.BMId == oItem.BMId)
                    {
                        // Get the master element (not a reference)
                        BMElement oGenerator = oMaster.BMElement;
                        // Remove the master from the collection 
                        m_oLibGrpDHWGen.Document.RemoveChild(oMaster);
                        // Re-add it to the layer
                        m_oDetailView.ActiveLayer.AddChild(oGenerator);
                        UIPerformDetailViewLayout();
                        HostAddCombinedGenerator(oGenerator.BMId, (string)oItem.Value);
                        return;
                    }
                }
                return;
            }
            // Outside the detail view each item's element, found on the Overview, is taken out of
            // its library group and a clone is placed on the active layer at the saved NPointF,
            // then its tree entry and connections are added again.
            for (int i = oUndo.Count - 1; i >= 0; --i)
            {
                // Get the master element (not a reference)
                BMTransactionItem oData = oUndo[ i] as BMTransactionItem;
                BMElement oElement = BMStaticMethods.GetElement(m_oVariant.Overview, oData.BMId);
                if(oElement == null)
                    throw new Exception("UndoRemove: Element == null");

				NLibraryGroup oGrp = null;
				// The library group is chosen by exact type; any other type, a subclass of these
				// four included, throws.
				if(oElement.GetType() == typeof(BMElementZone))
					oGrp = m_oLibGrpZones;
				else if(oElement.GetType() == typeof(BMElementDistribution))
					oGrp = m_oLibGrpDist;
				else if(oElement.GetType() == typeof(BMElementGeneration))
					oGrp = m_oLibGrpGen;
				else if(oElement.GetType() == typeof(BMElementTechnic))
					oGrp = m_oLibGrpTech;
				else 
					throw new Exception("UndoRemove: Unknown type");

                // Only the first master with the matching BMId is removed; if none matches, the
                // clone is still placed.
                foreach (BMMaster oMaster in ((NDocument)oGrp.Document).Children(null))
                {
                    if (oMaster.BMElement.BMId == oData.BMId)
                    {
                        // Remove the master element from the collection
                        oGrp.Document.RemoveChild(oMaster);
                        break;
                    }
                }

                // Move the master element to the overview layer and move to the correct location
                BMElement oClone = oElement.ClonedElement();
                m_oVariant.ActiveLayer.AddChild(oClone);
                oClone.Location = (NPointF)oData.Value;

                UIAddTreeViewElement(oClone, m_oVariant.ActiveLayer);
                BMStaticMethods.AutoAddElementConnections(m_oVariant.ActiveLayer, m_oVariant.Overview, oClone.BMId);
            }
        }

		/// <summary>
		/// Every item is tried even after a failure, and one exception at the end reports any item
		/// the host could not restore; with no host set, every item fails. Value tells the kind:
		/// "BMSubElement" only lays out the detail view again, "BMConnection" needs nothing more,
		/// and anything else is the ArrayList of layer positions that HostRaiseDeleteEvents
		/// recorded.
		/// </summary>
		private void UndoDelete(BMTransaction oUndo)
		{
			bool bAllSucceeded = true;

			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;
				if(HostUndelete(oData.BMId))
				{
					if((oData.Value as string == "BMSubElement"))
					{
						UIPerformDetailViewLayout();
					}
					else if((oData.Value as string != "BMConnection"))
					{
						// After a successful undelete the element is expected on the Overview; its
						// absence throws and the remaining items are not processed.
						BMElement oElement = BMStaticMethods.GetElement(m_oVariant.Overview, oData.BMId);
						if(oElement == null)
							throw new Exception("UndoDelete: Element == null");

                        // An entry for the Overview moves the element back in place; every other
                        // entry adds a clone to the layer with that UniqueId at the recorded
                        // location, plus a tree view entry. Entries whose layer no longer exists
                        // add nothing.
                        foreach (BMDeletedElementData oDeletedElementData in (oData.Value as ArrayList))
                        {
                            if (oDeletedElementData.LayerId != m_oVariant.Overview.UniqueId)
                            {
                                foreach (NLayer oLayer in m_oVariant.Layers)
                                {
                                    if (oLayer.UniqueId == oDeletedElementData.LayerId)
                                    {
                                        BMElement oClone = oElement.ClonedElement();
                                        oLayer.AddChild(oClone);
                                        oClone.Location = oDeletedElementData.Location;

                                        UIAddTreeViewElement(oClone, oLayer);
                                    }
                                }
                            }
                            else
                                oElement.Location = oDeletedElementData.Location;
                        }
					}
				}
				else
					bAllSucceeded = false;
			}

			if(!bAllSucceeded)
				throw new Exception("UndoDelete: Not all elements restored");
		}

		/// <summary>
		/// Only item 0 is used, and its Value is the earlier name. An element missing from the
		/// current view's active layer is skipped without error.
		/// </summary>
		private void UndoChangeName(BMTransaction oUndo)
		{
			BMTransactionItem oData = oUndo[0] as BMTransactionItem;
			string strBMId = oData.BMId;
			string strName = (string)oData.Value;

			BMElement oElement = BMStaticMethods.GetElement(view.Document.ActiveLayer, oData.BMId);
			if(oElement == null)
                return;

			int iType;
			// Type codes: zone 1, distribution 2, generation 3, technic 4, and a sub-element 5
			// with its own Type shifted into the upper 16 bits. Example: a sub-element of Type 2
			// gives 5 + (2 << 16) = 131077.
			if(oElement.GetType() == typeof(BMElementZone))
				iType = 1;
			else if(oElement.GetType() == typeof(BMElementGeneration))
				iType = 3;
			else if(oElement.GetType() == typeof(BMElementDistribution))
				iType = 2;
			else if(oElement.GetType() == typeof(BMElementTechnic))
				iType = 4;
			else if(oElement.GetType() == typeof(BMSubElement))
				iType = 5 + ((oElement as BMSubElement).Type << 16);
			else
			{
				throw new Exception("UndoChangeName: Unknown type");
			}
            BuildingModeller_elementNameChanged(iType, strBMId, strName);
		}

		/// <summary>
		/// Each item's Value is the saved NPointF; elements no longer on the current view's active
		/// layer are skipped.
		/// </summary>
		private void UndoMove(BMTransaction oUndo)
		{
			for(int i=oUndo.Count-1; i>=0; --i)
			{
				BMTransactionItem oData = oUndo[i] as BMTransactionItem;

				BMElement oElement = BMStaticMethods.GetElement(view.Document.ActiveLayer, oData.BMId);
				if(oElement == null)
					continue;

				oElement.Location = (NPointF)oData.Value;
			}
		}

		/// <summary>
		/// Like the other Host wrappers below, returns false when no host is set, which UndoDelete
		/// counts as a failure.
		/// </summary>
		private bool HostUndelete(string strBMId)
		{
			if(m_oBMHost == null)
				return false;

			return m_oBMHost.Undelete(strBMId);
		}

		private void HostTemplateInserted(string strTemplateId)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.TemplateInserted(strTemplateId);
		}

		/// <summary>
		/// The host is asked first, with the same code as UndoChangeName: 5 plus the sub-element's
		/// Type in the upper 16 bits. Only if it agrees is the element recorded as "BMSubElement"
		/// in any open transaction, which lets UndoDelete tell it apart, and removed from the
		/// detail layer.
		/// </summary>
		private void HostRaiseDeleteEvents(BMSubElement oElement)
		{
			if(m_oBMHost == null)
				return;

			int iType = 5 + (oElement.Type << 16);
			bool bSucceeded = HostDeleteElement(iType, oElement.BMId);

			if(bSucceeded)
			{
				// Add also to transaction if one is recording
				if(BMHistory.TransactionRecording != null)
					BMHistory.AddToTransaction(oElement.BMId, "BMSubElement");

				m_oDetailView.ActiveLayer.RemoveChild(oElement);
				UIPerformDetailViewLayout();
			}
		}

		/// <summary>
		/// Disconnects through the host every coverage of every Overview connection attached to the
		/// element, then, if bConnectionsAndElement is true, deletes the element itself. Nothing at
		/// all is done when no host is set.
		/// </summary>
		private void HostRaiseDeleteEvents(BMElement oElement, bool bConnectionsAndElement)
		{
			if(m_oBMHost == null)
				return;

			NNodeList oAffCons = m_oVariant.Overview.Children(new FilterBMConnectionAttachedTo(oElement.BMId));

			foreach(BMConnection oConn in oAffCons)
			{
                string strCircuitId;
                bool bEmission, bFrom;
				// Same side rules as UndoConnection, but with "is", so subclasses of
				// BMElementDistribution or BMElementTechnic also match here.
				if(oConn.FromElement is BMElementDistribution)
				{
					strCircuitId = oConn.FromElement.BMId;
					bFrom = true;
					bEmission = false;
				}
				else if(oConn.ToElement is BMElementDistribution)
				{
                    strCircuitId = oConn.ToElement.BMId;
					bFrom = false;
					bEmission = false;
				}
				else if(oConn.FromElement is BMElementTechnic)
				{
					strCircuitId = oConn.FromElement.BMId;
					bFrom = true;
					bEmission = true;
				}
				else
				{
                    strCircuitId = oConn.ToElement.BMId;
					bFrom = false;
					bEmission = true;
				}

                Coverage[] oCov = oConn.Coverages;
                for (int i = 0; i < oCov.Length; i++)
				{
                    // Each coverage is disconnected on its own; a refused one is skipped and stays
                    // on the layers, while each accepted one is recorded as "BMConnection" and
                    // removed from every layer.
                    if(HostDisconnect(strCircuitId, oCov[i].strBMId, bEmission, bFrom))
					{
						if(BMHistory.TransactionRecording != null)
						{
							BMHistory.AddToTransaction(oCov[i].strBMId, "BMConnection");
						}

						foreach(NLayer oLayer in m_oVariant.Layers)
							BMStaticMethods.RemoveSubConnectionFromLayer(oLayer, oCov[i].strBMId);
					}
				}
			}

			if(!bConnectionsAndElement)
				return;

			// Raise the element delete event too
			bool bSucceeded = false;
			// Codes match UndoChangeName for zone, distribution and generation; every other type
			// is reported as 4.
			if(oElement.GetType() == typeof(BMElementZone))
				bSucceeded = HostDeleteElement(1, oElement.BMId);
			else if(oElement.GetType() == typeof(BMElementDistribution))
				bSucceeded = HostDeleteElement(2, oElement.BMId);
			else if(oElement.GetType() == typeof(BMElementGeneration))
				bSucceeded = HostDeleteElement(3, oElement.BMId);
			else
				bSucceeded = HostDeleteElement(4, oElement.BMId);

			if(bSucceeded)
			{
				// The list is added to the open transaction before it is filled; the loop below
				// adds one BMDeletedElementData per layer holding the element, which UndoDelete
				// reads back to place each copy again.
				ArrayList oList = null;
				if(BMHistory.TransactionRecording != null)
				{
					oList = new ArrayList();
					BMHistory.AddToTransaction(oElement.BMId, oList);
				}

				// If so, remove it also client-side
				UIRemoveTreeViewElement(oElement.BMId, m_oVariant.Overview);				
				foreach(NLayer oLayer in m_oVariant.Layers)
				{
					BMElement oBM = BMStaticMethods.GetElement(oLayer, oElement.BMId);
					if(oBM != null)
					{
						if(BMHistory.TransactionRecording != null)
						{
							oList.Add(new BMDeletedElementData(oLayer.UniqueId, oBM.Location));
						}
						BMStaticMethods.RemoveElementFromLayer(oLayer, oBM);
					}
				}
			}
		}

		private void HostZoneConditioningChanged(string strBMId, int iStaticConditioning, int iACConditioning)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.ZoneConditioningChanged(strBMId, iStaticConditioning, iACConditioning);
		}

		// BM Tool acknowledges a change of element name send by the client
		// also used by undo/redo to reset an element to it's original name
		private void HostChangeElementName(int iType, string strBMId, string strName)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.ElementNameChanged(iType, strBMId, strName);
		}

		// Host shows an input mask for the given element
		private void HostShowInputMaskOfElement(int iType, string strBMId)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.JumpTo(strBMId, iType);
		}

		private void HostShowDetailViewOfElement(int iType, string strBMId)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.DetailView(strBMId, iType);
		}

		/// <summary>
		/// The target location is stored in m_oPoint, with m_bUsePoint set only for the duration of
		/// the host call. Codes follow the same 1 to 4 scheme; zones ignore iType and always go
		/// through CreateZone(1, 0, false), and any other code does nothing.
		/// </summary>
		private void HostCreateElement(int iElementType, int iType, NPointF oLocation)
		{
			if(m_oBMHost == null)
				return;

			m_oPoint = oLocation;
			m_bUsePoint = true;

			switch(iElementType)
			{
				case 1:
					m_oBMHost.CreateZone(1, 0, false);
					break;
				case 2:
					m_oBMHost.CreateDC(iType);
					break;
				case 3:
					m_oBMHost.CreateGU(iType);
					break;
				case 4:
					m_oBMHost.CreateTC(iType);
					break;
				default:
					break;
			}

			m_bUsePoint = false;
		}

		private void HostConnect(string strCircuitId, string strLinkId, bool bIsTechnicCircuit, 
			bool bIsEmission, int iType, string strBMId, string strName, float fCoverage)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.Connected(strCircuitId, strLinkId, bIsTechnicCircuit, bIsEmission, iType, strBMId, strName, fCoverage);
		}

		/// <summary>
		/// Its result decides whether callers strip the sub-connection from the layers; false
		/// without a host.
		/// </summary>
		private bool HostDisconnect(string strCircuitId, string strBMId, 
                        bool bIsTechnicCircuit, bool bIsEmission)
		{
			if(m_oBMHost == null)
				return false;

			return m_oBMHost.Disconnected(strCircuitId, strBMId, bIsTechnicCircuit, bIsEmission);
		}

		private void HostChangeCoverage(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, 
							string strBMId, float fCoverage)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.CoverageChanged(strCircuitId, bIsTechnicCircuit, bIsEmission, strBMId, fCoverage);
		}

		/// <summary>
		/// Returns the host's answer, false without a host; callers remove the element client-side
		/// only on true.
		/// </summary>
		private bool HostDeleteElement(int iType, string strBMId)
		{
			if(m_oBMHost == null)
				return false;

			return m_oBMHost.ElementDeleted(iType, strBMId);
		}

		private void HostRemoveCombinedGenerator(string strBMId, string strGenerationUnitId)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.RemoveCombinedGenerator(strBMId, strGenerationUnitId);
		}

		private void HostAddCombinedGenerator(string strBMId, string strGenerationUnitId)
		{
			if(m_oBMHost == null)
				return;

			m_oBMHost.AddCombinedGenerator(strBMId, strGenerationUnitId);		
		}

		/// <summary>
		/// Each of the six context menus gets its own ToolStripProfessionalRenderer over a new
		/// BMColorTable built from the same integers, passed in the order received, so all of them
		/// share one skin.
		/// </summary>
		public void ClientSetUISkin(int iButtonPressedBorder, int iMenuItemBorder, int iMenuItemBorderMouseOver, int iMenuItemSelected,
			int iCheckBackground, int iCheckBackgroundMouseOver, int iGripDark, int iGripLight, int iMenuStripGradientBegin,
			int iMenuStripGradientEnd, int iImageMarginRevealedGradientBegin, int iImageMarginRevealedGradientEnd,
			int iMenuItemPressedGradientBegin, int iMenuItemPressedGradientEnd, int iButtonPressedGradientBegin,
			int iButtonPressedGradientEnd, int iButtonSelectedGradientBegin, int iButtonSelectedGradientEnd,
			int iOverflowButtonGradientBegin, int iOverflowButtonGradientEnd, int iButtonCheckedGradientBegin,
			int iButtonCheckedGradientEnd, int iImageMarginGradientBegin, int iImageMarginGradientEnd, 
            int iMenuBorder, int iToolStripDropDownBackground, int iToolStripBorder, int iSeparatorDark, int iSeparatorLight)
		{
			contextMenuGeneral.Renderer = new ToolStripProfessionalRenderer(new BMColorTable (iButtonPressedBorder, iMenuItemBorder, iMenuItemBorderMouseOver,
				iMenuItemSelected, iCheckBackground, iCheckBackgroundMouseOver, iGripDark, iGripLight, iMenuStripGradientBegin,
				iMenuStripGradientEnd, iImageMarginRevealedGradientBegin, iImageMarginRevealedGradientEnd,
				iMenuItemPressedGradientBegin, iMenuItemPressedGradientEnd, iButtonPressedGradientBegin,
				iButtonPressedGradientEnd, iButtonSelectedGradientBegin, iButtonSelectedGradientEnd,
				iOverflowButtonGradientBegin, iOverflowButtonGradientEnd, iButtonCheckedGradientBegin,
				iButtonCheckedGradientEnd, iImageMarginGradientBegin, iImageMarginGradientEnd, iMenuBorder, iToolStripDropDownBackground,
				iToolStripBorder, iSeparatorDark, iSeparatorLight));

			contextMenuConnection.Renderer = new ToolStripProfessionalRenderer(new BMColorTable(iButtonPressedBorder, iMenuItemBorder, iMenuItemBorderMouseOver,
				iMenuItemSelected, iCheckBackground, iCheckBackgroundMouseOver, iGripDark, iGripLight, iMenuStripGradientBegin,
				iMenuStripGradientEnd, iImageMarginRevealedGradientBegin, iImageMarginRevealedGradientEnd,
				iMenuItemPressedGradientBegin, iMenuItemPressedGradientEnd, iButtonPressedGradientBegin,
				iButtonPressedGradientEnd, iButtonSelectedGradientBegin, iButtonSelectedGradientEnd,
				iOverflowButtonGradientBegin, iOverflowButtonGradientEnd, iButtonCheckedGradientBegin,
				iButtonCheckedGradientEnd, iImageMarginGradientBegin, iImageMarginGradientEnd, iMenuBorder, iToolStripDropDownBackground,
				iToolStripBorder, iSeparatorDark, iSeparatorLight));

			contextMenuElement.Renderer = new ToolStripProfessionalRenderer(new BMColorTable(iButtonPressedBorder, iMenuItemBorder, iMenuItemBorderMouseOver,
				iMenuItemSelected, iCheckBackground, iCheckBackgroundMouseOver, iGripDark, iGripLight, iMenuStripGradientBegin,
				iMenuStripGradientEnd, iImageMarginRevealedGradientBegin, iImageMarginRevealedGradientEnd,
				iMenuItemPressedGradientBegin, iMenuItemPressedGradientEnd, iButtonPressedGradientBegin,
				iButtonPressedGradientEnd, iButtonSelectedGradientBegin, iButtonSelectedGradientEnd,
				iOverflowButtonGradientBegin, iOverflowButtonGradientEnd, iButtonCheckedGradientBegin,
				iButtonCheckedGradientEnd, iImageMarginGradientBegin, iImageMarginGradientEnd, iMenuBorder, iToolStripDropDownBackground,
				iToolStripBorder, iSeparatorDark, iSeparatorLight));

			contextMenuMultiSelection.Renderer = new ToolStripProfessionalRenderer(new BMColorTable(iButtonPressedBorder, iMenuItemBorder, iMenuItemBorderMouseOver,
				iMenuItemSelected, iCheckBackground, iCheckBackgroundMouseOver, iGripDark, iGripLight, iMenuStripGradientBegin,
				iMenuStripGradientEnd, iImageMarginRevealedGradientBegin, iImageMarginRevealedGradientEnd,
				iMenuItemPressedGradientBegin, iMenuItemPressedGradientEnd, iButtonPressedGradientBegin,
				iButtonPressedGradientEnd, iButtonSelectedGradientBegin, iButtonSelectedGradientEnd,
				iOverflowButtonGradientBegin, iOverflowButtonGradientEnd, iButtonCheckedGradientBegin,
				iButtonCheckedGradientEnd, iImageMarginGradientBegin, iImageMarginGradientEnd, iMenuBorder, iToolStripDropDownBackground,
				iToolStripBorder, iSeparatorDark, iSeparatorLight));

			contextMenuLibrary.Renderer = new ToolStripProfessionalRenderer(new BMColorTable(iButtonPressedBorder, iMenuItemBorder, iMenuItemBorderMouseOver,
				iMenuItemSelected, iCheckBackground, iCheckBackgroundMouseOver, iGripDark, iGripLight, iMenuStripGradientBegin,
				iMenuStripGradientEnd, iImageMarginRevealedGradientBegin, iImageMarginRevealedGradientEnd,
				iMenuItemPressedGradientBegin, iMenuItemPressedGradientEnd, iButtonPressedGradientBegin,
				iButtonPressedGradientEnd, iButtonSelectedGradientBegin, iButtonSelectedGradientEnd,
				iOverflowButtonGradientBegin, iOverflowButtonGradientEnd, iButtonCheckedGradientBegin,
				iButtonCheckedGradientEnd, iImageMarginGradientBegin, iImageMarginGradientEnd, iMenuBorder, iToolStripDropDownBackground,
				iToolStripBorder, iSeparatorDark, iSeparatorLight));

			contextMenuTree.Renderer = new ToolStripProfessionalRenderer(new BMColorTable(iButtonPressedBorder, iMenuItemBorder, iMenuItemBorderMouseOver,
				iMenuItemSelected, iCheckBackground, iCheckBackgroundMouseOver, iGripDark, iGripLight, iMenuStripGradientBegin,
				iMenuStripGradientEnd, iImageMarginRevealedGradientBegin, iImageMarginRevealedGradientEnd,
				iMenuItemPressedGradientBegin, iMenuItemPressedGradientEnd, iButtonPressedGradientBegin,
				iButtonPressedGradientEnd, iButtonSelectedGradientBegin, iButtonSelectedGradientEnd,
				iOverflowButtonGradientBegin, iOverflowButtonGradientEnd, iButtonCheckedGradientBegin,
				iButtonCheckedGradientEnd, iImageMarginGradientBegin, iImageMarginGradientEnd, iMenuBorder, iToolStripDropDownBackground,
				iToolStripBorder, iSeparatorDark, iSeparatorLight));
		}

		/// <summary>
		/// Codes 1 to 5 pick Thumbnail, Strip, Details, List and ThumbnailFast; any other value
		/// falls back to Thumbnail, as code 1 does.
		/// </summary>
		public void ClientSetDisplayModeLibrary(int iDisplayMode)
		{
			switch(iDisplayMode)
			{
				case 1:
					libraryBrowser.ViewStyle = LibraryViewStyle.Thumbnail;
					break;
				case 2:
					libraryBrowser.ViewStyle = LibraryViewStyle.Strip;
					break;
				case 3:
					libraryBrowser.ViewStyle = LibraryViewStyle.Details;
					break;
				case 4:
					libraryBrowser.ViewStyle = LibraryViewStyle.List;
					break;
				case 5:
					libraryBrowser.ViewStyle = LibraryViewStyle.ThumbnailFast;
					break;
				default:
					libraryBrowser.ViewStyle = LibraryViewStyle.Thumbnail;
					break;
			}
		}
	}
}
