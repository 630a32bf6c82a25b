/*
 * Implements the host-facing side of the plug-in interface, through which the Excel or SOAP client
 * loads model data, saves it, switches the active variant, changes the UI language and edits
 * element or zone properties. Loading accepts two forms. A plain XML document is kept in
 * m_oLoadedXmlDoc, and its root children are appended again when saving. A Base64 string holding
 * Nevron binary persistence rebuilds m_oVariantList and makes its first entry m_oVariant. Saving
 * writes each variant's subview names, element positions and connection routes as XML. Variant
 * switching and saving both call UISaveCurrentViewState first, so the selected tab's state is
 * stored in a variant before m_oVariant changes or is serialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using DevExpress.XtraEditors.Controls;

using RemObjects.Hydra;

using Nevron.Presentation;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.Extensions;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Nevron.Serialization;
//--------------------
// Add Project Reference to the namespace 'BuildModellerInterface'
//--------------------

namespace BuildingModeller
{
	public partial class BuildingModeller : VisualPlugin, IBuildingModeller // class also serves for the plug-in interface
	{
		#region IBuildingModeller Members

		// load from process
		public bool ClientLoadFromXml(string strXML)
		{
			// strXML is encoded in UTF-8 BOM if read out from the model and transformed to a Base64 string
			// but do not transform from Base64 to UTF-8 since Nevron.LoadFromStream expects a MemoryStream parameter
			m_oLoadedXmlDoc = null;
			// The string is tried as plain XML first. Only if parsing throws is it treated as
			// Base64 binary data, so a string that parses as XML never reaches the binary loader.
			XmlDocument xmldoc;
			try
			{
				// try reading in XML string
				xmldoc = new XmlDocument();
				// Setting InnerXml parses the whole string and throws on malformed input, and that
				// exception is what selects the Base64 branch below.
				xmldoc.InnerXml = strXML;
				// Kept so that ClientSaveToXml can later append the children of this document's
				// root after the variants it writes itself. The field is reset to null on entry,
				// so a binary load leaves nothing to append.
				m_oLoadedXmlDoc = xmldoc;
			}
			catch (Exception)
			{
				// read in Base64 encoded string
				try
				{
					// Event listeners stay off while the persistent sections are cleared and the
					// variants are deserialized, so the rebuild does not fire the per-change
					// handlers.
					this.BeginInitBM(); // toggle off listeners to events
					// clear the field before deserialization
					m_oPersistencyManager.PersistentDocument.Sections.Clear();
					// call the 'Clear' method each time you call 'LoadFromStream'
					// decode from Base64
					MemoryStream theStream = new MemoryStream(System.Convert.FromBase64String(strXML));
					theStream.Position = 0;
					bool bResult = true;
					// FromBase64String throws FormatException on text that is neither valid XML
					// nor valid Base64, and that exception lands in the inner catch.
					// LoadFromStream reads the binary format into PersistentDocument.Sections and
					// reports success as a bool.
					bResult = m_oPersistencyManager.LoadFromStream(theStream, PersistencyFormat.Binary, null);
					theStream.Close();
					// On a failed load the listeners are switched back on and the view is
					// refreshed before false is returned, so the control does not stay in init
					// mode.
					if (!bResult)
					{
						this.EndInitBM(true); // toggle on listeners to events again
						// refresh drawing
						view.SmartRefresh();
						// change size of the document
						m_oVariant.SizeToContent();
						return bResult;
					}

					// Store the structure of the variants in a list
					foreach (NPersistentSection theSec in m_oPersistencyManager.PersistentDocument.Sections)
					{
						// Each deserialized section's object is appended to m_oVariantList in
						// section order. The first of them is the candidate for the current
						// variant.
						m_oVariantList.Add(theSec.Object);
					}
					// Set the first variant as current variant and visible variant
					if (bResult)
					{
						// An empty variant list counts as failure even when LoadFromStream
						// succeeded. Otherwise the first entry becomes m_oVariant, and the as cast
						// yields null if that object is not a BMVariant.
						if (m_oVariantList.Count > 0)
						{
							m_oVariant = m_oVariantList[0] as BMVariant;
						}
						else
							bResult = false;
					}
					// Listeners are re-enabled only after m_oVariant has been chosen.
					// SizeToContent then fits the document to the content of the variant just
					// selected.
					this.EndInitBM(true); // toggle on listeners to events again
					// refresh drawing
					view.SmartRefresh();
					// change size of the document
					m_oVariant.SizeToContent();
					return bResult;
				}
				catch (Exception)
				{
					this.BeginInitBM();
					// Any exception during decoding, deserialization or refresh ends here and is
					// reported as false.
					return false;
				}
			}
			// Reached only when the string parsed as XML. The current variant's data is then
			// reloaded by its BMId from the stored document, and that call's result becomes the
			// return value.
			return this.LoadVariantFromXml( m_oVariant.BMId );
		}

		// save to process
		public string ClientSaveToXml()
		{
			// Any exception while building the document makes the method return null instead of a
			// partial string.
			try
			{
				// save state of the variants in an view to the variant itself
				UISaveCurrentViewState(xtraTabControl1.SelectedTabPageIndex);
				// create XML document
				XmlDocument xmldoc = new XmlDocument();
				// create XML declaration
				XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
				// create root element "BMVariants"
				XmlElement xmlRoot = xmldoc.CreateElement("BMVariants");
				// count is the number of variant nodes this method writes. Content merged from
				// m_oLoadedXmlDoc at the end is not included in it.
				xmlRoot.SetAttribute("count", m_oVariantList.Count.ToString());
				// The declaration is inserted while the document has no element yet, so
				// InsertBefore with a null DocumentElement adds it as the first child, and the
				// root appended next follows it. The merge at the end depends on this
				// declaration-then-root order.
				xmlRoot.SetAttribute("version", "1");

				// add the XML declaration
				xmldoc.InsertBefore(xmldecl, xmldoc.DocumentElement);
				// add the root element
				xmldoc.AppendChild(xmlRoot);

				//iterate over variants
				System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");

				// A de-DE culture formats every coordinate, so the decimal separator is a comma:
				// for example X = 12.5 is written as "12,5". A reader of this XML has to parse the
				// values with the same culture.
				foreach (BMVariant var in m_oVariantList)
				{
					// create variant node
					XmlElement xmleVariant = xmldoc.CreateElement("variant");
					// Each variant becomes one variant node keyed by its BMId. Its views, elements
					// and connections follow as children in that order.
					xmleVariant.SetAttribute("bmid", var.BMId);
					xmlRoot.AppendChild(xmleVariant);

					// get elements and connections
					NNodeList cElements = var.Overview.Children(BMFilters.FilterBMElement);
					// Only overview children that pass the element and connection filters are
					// written. The foreach loops below cast each of them to BMElement or
					// BMConnection, so any other type would throw and the whole save would return
					// null.
					NNodeList cConnections = var.Overview.Children(BMFilters.FilterBMConnection);

					// saves the subviews
					XmlElement xmleSubviews = xmldoc.CreateElement("views");
					// Subviews are stored by name only, and count mirrors the length of the
					// Subviews array.
					xmleSubviews.SetAttribute("count", var.Subviews.Length.ToString());
					xmleVariant.AppendChild(xmleSubviews);
					foreach (string s in var.Subviews)
					{
						XmlElement xmleSubview = xmldoc.CreateElement("view");
						xmleSubview.SetAttribute("name", s);
						xmleSubviews.AppendChild(xmleSubview);
					}

					// elements node
					XmlElement xmleElements = xmldoc.CreateElement("elements");
					xmleElements.SetAttribute("count", cElements.Count.ToString());
					xmleVariant.AppendChild(xmleElements);

					// loop over elements
					foreach (BMElement e in cElements)
					{
						// element node
						XmlElement xmleElement = xmldoc.CreateElement("element");
						xmleElement.SetAttribute("bmid", e.BMId);
						// version records the element's VersionNumber. viewcount is the number of
						// data children that follow, one for each ElementViewData entry.
						xmleElement.SetAttribute("version", e.VersionNumber.ToString()); // UPDATE xml version
						xmleElement.SetAttribute("viewcount", e.ViewData.Length.ToString());
						xmleElements.AppendChild(xmleElement);

						// loop over view data
						foreach (ElementViewData elementViewData in e.ViewData)
						{
							// data node
							XmlElement xmleData = xmldoc.CreateElement("data");
							xmleData.SetAttribute("version", elementViewData.VersionNumber.ToString());
							// Visibility is written as "1" or "0" rather than as a boolean string.
							if (elementViewData.Visible)
							{
								xmleData.SetAttribute("visible", "1");
							}
							else
							{
								xmleData.SetAttribute("visible", "0");
							}

							// Location is taken from each view-data entry, so an element's
							// position is stored separately for each of its views.
							xmleData.SetAttribute("X", elementViewData.Location.X.ToString(ci));
							xmleData.SetAttribute("Y", elementViewData.Location.Y.ToString(ci));
							xmleElement.AppendChild(xmleData);
						}
					}

					// connections node
					XmlElement xmleConnections = xmldoc.CreateElement("connections");
					xmleConnections.SetAttribute("count", cConnections.Count.ToString());
					xmleVariant.AppendChild(xmleConnections);

					// loop over connections
					foreach (BMConnection c in cConnections)
					{
						// element node
						XmlElement xmlelement = xmldoc.CreateElement("connection");
						// The connection is identified by the BMId of its first coverage. A
						// connection without coverages makes this index throw, which turns the
						// whole save into a null result.
						xmlelement.SetAttribute("bmid", c.Coverages[0].strBMId);
						xmlelement.SetAttribute("version", c.VersionNumber.ToString()); // UPDATE xml version
						xmlelement.SetAttribute("viewcount", c.ViewData.Length.ToString());
						xmleConnections.AppendChild(xmlelement);

						// loop over view data
						foreach (ConnectionViewData connectionViewData in c.ViewData)
						{
							// data node
							XmlElement xmlData = xmldoc.CreateElement("data");
							xmlData.SetAttribute("version", connectionViewData.VersionNumber.ToString());
							if (connectionViewData.Visible)
							{
								xmlData.SetAttribute("visible", "1");
							}
							else
							{
								xmlData.SetAttribute("visible", "0");
							}
							// pointcount gives the number of point children that follow. They hold
							// this view's route of the connection in array order, formatted with
							// the same de-DE culture as element locations.
							xmlData.SetAttribute("pointcount", connectionViewData.Points.Length.ToString());

							// loop over points
							foreach (NPointF point in connectionViewData.Points)
							{
								// point node
								XmlElement xmlPoint = xmldoc.CreateElement("point");
								xmlPoint.SetAttribute("X", point.X.ToString(ci));
								xmlPoint.SetAttribute("Y", point.Y.ToString(ci));
								xmlData.AppendChild(xmlPoint);
							}
							xmlelement.AppendChild(xmlData);
						}
					}
				}

				// SERVER: join the XML of the part forwarded by the server

				if (m_oLoadedXmlDoc != null &&
						m_oLoadedXmlDoc.FirstChild != null && m_oLoadedXmlDoc.FirstChild.NextSibling != null)
				{
					// ok, first is declaration tag, second is node
					XmlElement p = (XmlElement)m_oLoadedXmlDoc.FirstChild.NextSibling;
					// Appending to InnerXml reparses the root's content with the loaded root's
					// children placed after the variants written above. Attributes of the loaded
					// root are not copied, because InnerXml holds only its content.
					xmlRoot.InnerXml += p.InnerXml;
				}

				// The document's InnerXml includes the declaration, so the returned string starts
				// with it.
				return xmldoc.InnerXml;
			}
			catch (Exception)
			{
				return null;
			}
		}

		// called when the user clicks on a new variant in the Excel or SOAP client
		public bool ClientSetActiveVariant(string strVariantId)
		{
			// A null lookup result means the id is unknown, and nothing is changed.
			BMVariant var = GetVariant(strVariantId);
			if (var == null)
			{
				return false;
			}
			// Reselecting the variant that is already current returns true without saving view
			// state or reloading.
			if (var == m_oVariant)
			{
				return true;
			}
			// Called while m_oVariant still refers to the variant being left, so the saved state
			// is stored in that variant before the switch.
			this.UISaveCurrentViewState(xtraTabControl1.SelectedTabPageIndex);
			m_oVariant = var;
			// The navigation tree is emptied before EndInitBM(false) and LoadVariantFromXml run
			// for the new variant id.
			navigationTree.Nodes.Clear();
			this.EndInitBM(false);
			this.LoadVariantFromXml(strVariantId);
			// True is returned whatever LoadVariantFromXml reports, once a different, existing
			// variant has been selected.
			return true;
		}

        // changes UI language
        public bool ClientSetLanguage(string strLanguage)
        {
            // set internal language
            bool bOk = BMStaticMethods.SetLanguage(strLanguage);
            // When SetLanguage rejects the language, nothing in the UI is touched and false is
            // returned.
            if (bOk)
            {
                // initialize detail view
                InitDetailViewLibraries();

                // update all controls
                tabPageObjectLibrary.Text = BMStaticMethods.GetLanguageString("tabPage1");
                tabPageView.Text = BMStaticMethods.GetLanguageString("tabPage2");
                contextMenuTreeNewSubviewItem.Text = BMStaticMethods.GetLanguageString("contextMenuTreeNewSubviewItem");
                contextMenuMultiSelectionDeleteAllItem.Text = BMStaticMethods.GetLanguageString("contextMenuMultiSelectionDeleteAllItem");
                contextMenuMultiSelectionAddToTemplatesItem.Text = BMStaticMethods.GetLanguageString("contextMenuMultiSelectionAddToTemplatesItem");
                contextMenuLibraryDeleteTemplateItem.Text = BMStaticMethods.GetLanguageString("contextMenuLibraryDeleteTemplateItem");
                contextMenuLibraryAddFromTemplateItem.Text = BMStaticMethods.GetLanguageString("contextMenuLibraryAddFromTemplateItem");
                contextMenuElementShowEditMaskItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementShowEditMaskItem");
                contextMenuElementDHWGotoItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDHWGotoItem");
                contextMenuElementDetailViewItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementDetailViewItem");
                contextMenuElementChangeStaticConditioningItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementChangeStaticConditioningItem");
                contextMenuElementACConditioningItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementACConditioningItem");
                contextMenuElementChangeNameItem.Text = BMStaticMethods.GetLanguageString("contextMenuElementChangeNameItem");
                contextMenuConnectionRoutingItem.Text = BMStaticMethods.GetLanguageString("contextMenuConnectionRoutingItem");
                contextMenuConnectionDeleteConnectionItem.Text = BMStaticMethods.GetLanguageString("contextMenuConnectionDeleteConnectionItem");
                contextMenuConnectionCoveragesItem.Text = BMStaticMethods.GetLanguageString("contextMenuConnectionCoveragesItem");
                contextMenuConnectionAddSubConnectionItem.Text = BMStaticMethods.GetLanguageString("contextMenuConnectionAddSubConnectionItem");
                contextMenuAddZoneItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddZoneItem");
                contextMenuAddTCItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddTCItem");
                contextMenuAddTCHeatingCoilItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddTCHeatingCoilItem");
                contextMenuAddTCCoolingMachineItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddTCCoolingMachineItem");
                contextMenuAddTCCoolingItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddTCCoolingItem");
                contextMenuAddSubviewItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddSubviewItem");
                contextMenuAddGUItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddGUItem");
                contextMenuAddGUHeatItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddGUHeatItem");
                contextMenuAddGUDHWItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddGUDHWItem");
                contextMenuAddGUColdItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddGUColdItem");
                contextMenuAddGUACItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddGUACItem");
                contextMenuAddDCItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCItem");
                contextMenuAddDCHeatItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCHeatItem");
                contextMenuAddDCHeatAirItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCHeatAirItem");
                contextMenuAddDCDHWItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCDHWItem");
                contextMenuAddDCColdItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCColdItem");
                contextMenuAddDCColdAirItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCColdAirItem");
                contextMenuAddDCRVItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddDCRVItem");
                contextMenuAddTCRVItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddTCRVItem");
                contextMenuAddGURVItem.Text = BMStaticMethods.GetLanguageString("contextMenuAddGURVItem");
                contextMenuLeaveDetailViewItem.Text = BMStaticMethods.GetLanguageString("contextMenuLeaveDetailViewItem");
                // Combo entries are localized in place by position: item i takes the string whose
                // key ends in _i. The keys therefore have to cover every existing index, for
                // example _0 to _2 for three items.
                for (int i = 0; i < contextMenuElementStaticConditioningComboBox.Items.Count; i++)
                {
                    contextMenuElementStaticConditioningComboBox.Items[i] = BMStaticMethods.GetLanguageString("contextMenuElementStaticConditioningComboBox_" + i);
                }
                for (int i = 0; i < contextMenuElementACConditioningComboBox.Items.Count; i++)
                {
                    contextMenuElementACConditioningComboBox.Items[i] = BMStaticMethods.GetLanguageString("contextMenuElementACConditioningComboBox_" + i);
                }
                // Library groups get the localized string as both Text and Name.
                m_oLibGrpZones.Text = m_oLibGrpZones.Name = BMStaticMethods.GetLanguageString("m_LibGrpZones");
                m_oLibGrpDist.Text = m_oLibGrpDist.Name = BMStaticMethods.GetLanguageString("m_LibGrpDist");
                m_oLibGrpGen.Text = m_oLibGrpGen.Name = BMStaticMethods.GetLanguageString("m_LibGrpGen");
                m_oLibGrpTech.Text = m_oLibGrpTech.Name = BMStaticMethods.GetLanguageString("m_LibGrpTech");
                // Only the first template group is renamed, and any further template groups keep
                // their names.
                if (m_oListLibGrpTemplates.Count > 0)
                {
                    (m_oListLibGrpTemplates[0] as NLibraryGroup).Text = (m_oListLibGrpTemplates[0] as NLibraryGroup).Name = BMStaticMethods.GetLanguageString("m_LibGrpCustom");
                }

                // update navigation tree
                if (navigationTree.Nodes.Count > 0)
                {
                    // Only the children and grandchildren of the first root node are relabeled,
                    // matched by the string Tag each node carries. Nodes with other tags or
                    // non-string tags keep their current text.
                    foreach (TreeNode tn in (navigationTree.Nodes[0] as TreeNode).Nodes)
                    {
                        if (tn.Tag is string)
                        {
                            switch (tn.Tag as string)
                            {
                                case "BMElementZone":
                                    tn.Text = tn.Name = BMStaticMethods.GetLanguageString("TreeNodeZones");
                                    break;
                                case "BMElementDistribution":
                                    tn.Text = tn.Name = BMStaticMethods.GetLanguageString("TreeNodeDistribution");
                                    break;
                                case "BMElementGeneration":
                                    tn.Text = tn.Name = BMStaticMethods.GetLanguageString("TreeNodeGeneration");
                                    break;
                                case "BMElementTechnic":
                                    tn.Text = tn.Name = BMStaticMethods.GetLanguageString("TreeNodeTechnic");
                                    break;
                            }
                        }
                        // Subnodes are checked whether or not their parent's tag matched, so a
                        // distribution or generation subtype is relabeled under any group.
                        foreach (TreeNode tnsub in tn.Nodes)
                        {
                            if (tnsub.Tag is string)
                            {
                                string str = tnsub.Tag as string;
                                switch (str)
                                {
                                    case "DistributionType.Heat":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistHeat");
                                        break;
                                    case "DistributionType.DHW":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistDHW");
                                        break;
                                    case "DistributionType.Cold":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistCold");
                                        break;
                                    case "DistributionType.ResidentialCold":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistResidentialCold");
                                        break;
                                    case "DistributionType.ACCold":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistACCold");
                                        break;
                                    case "DistributionType.ACHeat":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistACHeat");
                                        break;
                                    case "DistributionType.HeatAirRV":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeDistHeatAirRV");
                                        break;
                                    case "GenerationType.Heat":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenHeat");
                                        break;
                                    case "GenerationType.DHW":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenDHW");
                                        break;
                                    case "GenerationType.Cold":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenCold");
                                        break;
                                    case "GenerationType.AC":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenAC");
                                        break;
                                    case "GenerationType.RV":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenRV");
                                        break;
                                    case "GenerationType.PV":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenPV");
                                        break;
                                    case "GenerationType.Wind":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeGenWind");
                                        break;
                                    case "TechnicType.HeatingCoil":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeTechHC");
                                        break;
                                    case "TechnicType.CoolingBattery":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeTechCB");
                                        break;
                                    case "TechnicType.HeatWaterRV":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeTechRV");
                                        break;
                                    case "TechnicType.RefrigeratingMachine":
                                        tnsub.Text = tnsub.Name = BMStaticMethods.GetLanguageString("TreeNodeTechRM");
                                        break;
                                }
                            }
                        }
                    }
                }

                // update filter controls
                int selectedIndex;
                // Each filter combo remembers its SelectedIndex, is cleared and refilled with
                // localized entries, then gets that index back. An index of -1 (nothing selected)
                // falls back to 0, which is always the "any" entry.
                selectedIndex = filterDHWComboBox.SelectedIndex;
                filterDHWComboBox.Properties.Items.Clear();
                filterDHWComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny"),
                                                              BMStaticMethods.GetLanguageString("filterDHW1"),
                                                              BMStaticMethods.GetLanguageString("filterDHW2"),
                                                              BMStaticMethods.GetLanguageString("filterDHW3"),
                                                              BMStaticMethods.GetLanguageString("filterDHW4")});
                if (selectedIndex >= 0)
                {
                    filterDHWComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterDHWComboBox.SelectedIndex = 0;
                }
                selectedIndex = filterHeatComboBox.SelectedIndex;
                filterHeatComboBox.Properties.Items.Clear();
                // The heat filter has nine localized choices after "any", so with the "any" entry
                // at 0 the stored indices 1 to 9 map to the keys filterHeat1 to filterHeat9.
                filterHeatComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny"),
                                                              BMStaticMethods.GetLanguageString("filterHeat1"),
                                                              BMStaticMethods.GetLanguageString("filterHeat2"),
                                                              BMStaticMethods.GetLanguageString("filterHeat3"),
                                                              BMStaticMethods.GetLanguageString("filterHeat4"),
                                                              BMStaticMethods.GetLanguageString("filterHeat5"),
                                                              BMStaticMethods.GetLanguageString("filterHeat6"),
                                                              BMStaticMethods.GetLanguageString("filterHeat7"),
                                                              BMStaticMethods.GetLanguageString("filterHeat8"),
                                                              BMStaticMethods.GetLanguageString("filterHeat9")});
                if (selectedIndex >= 0)
                {
                    filterHeatComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterHeatComboBox.SelectedIndex = 0;
                }
                selectedIndex = filterSolarComboBox.SelectedIndex;
                filterSolarComboBox.Properties.Items.Clear();
                filterSolarComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny"),
                                                               BMStaticMethods.GetLanguageString("filterSolar1"),
                                                               BMStaticMethods.GetLanguageString("filterSolar2"),
                                                               BMStaticMethods.GetLanguageString("filterSolar3")});
                if (selectedIndex >= 0)
                {
                    filterSolarComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterSolarComboBox.SelectedIndex = 0;
                }
                selectedIndex = filterEmissionComboBox.SelectedIndex;
                filterEmissionComboBox.Properties.Items.Clear();
                filterEmissionComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny"),
                                                               BMStaticMethods.GetLanguageString("filterEmission1"),
                                                               BMStaticMethods.GetLanguageString("filterEmission2"),
                                                               BMStaticMethods.GetLanguageString("filterEmission3"),
                                                               BMStaticMethods.GetLanguageString("filterEmission4"),
                                                               BMStaticMethods.GetLanguageString("filterEmission5")});
                if (selectedIndex >= 0)
                {
                    filterEmissionComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterEmissionComboBox.SelectedIndex = 0;
                }
                selectedIndex = filterVentilationComboBox.SelectedIndex;
                filterVentilationComboBox.Properties.Items.Clear();
                // This filter and the next two are refilled with only the "any" entry.
                filterVentilationComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny") });
                if (selectedIndex >= 0)
                {
                    filterVentilationComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterVentilationComboBox.SelectedIndex = 0;
                }
                selectedIndex = filterGUColdComboBox.SelectedIndex;
                filterGUColdComboBox.Properties.Items.Clear();
                filterGUColdComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny") });
                if (selectedIndex >= 0)
                {
                    filterGUColdComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterGUColdComboBox.SelectedIndex = 0;
                }
                selectedIndex = filterDCColdComboBox.SelectedIndex;
                filterDCColdComboBox.Properties.Items.Clear();
                filterDCColdComboBox.Properties.Items.AddRange(new string[] { BMStaticMethods.GetLanguageString("filterAny") });
                if (selectedIndex >= 0)
                {
                    filterDCColdComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    filterDCColdComboBox.SelectedIndex = 0;
                }
                // Label keys differ from entry keys: for example filterHeatText names the label,
                // while filterHeat1 to filterHeat9 name the combo entries.
                filterVentilationLabel.Text = BMStaticMethods.GetLanguageString("filterVentilationText");
                filterDCColdLabel.Text = BMStaticMethods.GetLanguageString("filterDCCold");
                filterGUColdLabel.Text = BMStaticMethods.GetLanguageString("filterGUCold");
                filterHeatLabel.Text = BMStaticMethods.GetLanguageString("filterHeatText");
                filterSolarLabel.Text = BMStaticMethods.GetLanguageString("filterSolarText");
                filterEmissionLabel.Text = BMStaticMethods.GetLanguageString("filterEmissionText");
                filterDHWLabel.Text = BMStaticMethods.GetLanguageString("filterDHWText");
                popupContainerEdit1.Text = BMStaticMethods.GetLanguageString("filterPopupText");
            }
            // The result is only the SetLanguage outcome. The UI updates above do not change it.
            return bOk;
        }

        // will be called whenever the user changes the name or additional info of an arbitrary element, via the SOAP-Client or the Excel one
        public bool ClientChangeElement(string strVariantId, string strBMId, string strName, string strAdditionalInfo)
        {
            // get variant
            BMVariant var = GetVariant(strVariantId);
            // An unknown variant id returns false before any element is looked up.
            if (var == null)
            {
                return false;
            }

            // get element
            BMElement el = BMStaticMethods.GetElement(var.Overview, strBMId);
            // Elements are looked up by BMId in the variant's overview layer, and an id not found
            // there returns false without changes.
            if (el == null)
            {
                // element not found (is invalid)
                return false;
            }
            // A changed name is also passed to UIChangeElementName, so the UI side is updated by
            // id as well. The additional info below is only stored on the element.
            if (el.ElementName != strName)
            {
                el.ElementName = strName;
                UIChangeElementName(strBMId, strName);
            }
            if (el.ElementAdditionalInfo != strAdditionalInfo)
            {
                el.ElementAdditionalInfo = strAdditionalInfo;
            }
            // call these method also for all subviews
            // first overview again
            foreach (NLayer l in var.Layers)
            {
                // Comparing UniqueId against the overview skips the layer already handled above,
                // so only the other layers are visited.
                if (l.UniqueId != var.Overview.UniqueId)
                {
                    el = BMStaticMethods.GetElement(var.Overview, strBMId);
                    // possible not acutualized in the Excel or SOAP process syste
                    if (el.ElementName != strName)
                    {
                        el.ElementName = strName;
                    }
                    if (el.ElementAdditionalInfo != strAdditionalInfo)
                    {
                        el.ElementAdditionalInfo = strAdditionalInfo;
                    }
                }
            }
            // True means the variant and element were found. It does not tell whether any value
            // actually changed.
            return true;
        }

        // will be called whenever the user changes the conditioning of an zone, via the SOAP-Client or the Excel one
        public bool ClientChangeZoneConditioning(string strVariantId, string strBMId, int iStaticConditioning, int iACConditioning, string strUtilizationProfile, bool bDHW, string strName, string strAdditionalInfo)
        {
            // get variant
            BMVariant var = GetVariant(strVariantId);
            if (var == null)
            {
                return false;
            }

            // get element
            BMElementZone el = BMStaticMethods.GetElement(var.Overview, strBMId) as BMElementZone;
            // The as cast turns a found element that is not a zone into null, so such ids also
            // return false.
            if (el == null)
            {
                // element not found (is invalid)
                return false;
            }
            if (el.ElementName != strName)
            {
                el.ElementName = strName;
                UIChangeElementName(strBMId, strName);
            }
            // bSetFlag records whether static conditioning, AC conditioning or DHW changed. Name,
            // additional info and utilization profile never set it.
            bool bSetFlag = false;
            if (el.ElementAdditionalInfo != strAdditionalInfo)
            {
                el.ElementAdditionalInfo = strAdditionalInfo;
            }
            if (el.StaticConditioning != iStaticConditioning)
            {
                el.StaticConditioning = iStaticConditioning;
                bSetFlag = true;
            }
            if (el.ACConditioning != iACConditioning)
            {
                el.ACConditioning = iACConditioning;
                bSetFlag = true;
            }
            if (el.DHW != bDHW)
            {
                el.DHW = bDHW;
                bSetFlag = true;
            }
            // Connection cleanup runs once, after all three values have been updated, so it checks
            // the zone against its final state. For example, turning DHW off with unchanged
            // conditioning still triggers it.
            if (bSetFlag)
            {
                // Delete all wrong connections
                UIZoneRemoveWrongConnections(el);
            }
            // The utilization profile is set after the cleanup, so the cleanup still sees the
            // previous profile.
            if (el.UtilizationProfile != strUtilizationProfile)
            {
                el.UtilizationProfile = strUtilizationProfile;
            }
            // call these method also for all subviews
            // first overview again
            foreach (NLayer l in var.Layers)
            {
                // The other layers get the same values without a call to UIChangeElementName or a
                // connection cleanup. A lookup that yields no zone is skipped here rather than
                // failing the call.
                if (l.UniqueId != var.Overview.UniqueId)
                {
                    el = BMStaticMethods.GetElement(var.Overview, strBMId) as BMElementZone;
                    if (el != null)
                    {
                        // possible not acutualized in the Excel or SOAP process syste
                        if (el.ElementName != strName)
                        {
                            el.ElementName = strName;
                        }
                        if (el.ElementAdditionalInfo != strAdditionalInfo)
                        {
                            el.ElementAdditionalInfo = strAdditionalInfo;
                        }
                        if (el.StaticConditioning != iStaticConditioning)
                        {
                            el.StaticConditioning = iStaticConditioning;
                        }
                        if (el.ACConditioning != iACConditioning)
                        {
                            el.ACConditioning = iACConditioning;
                        }
                        if (el.DHW != bDHW)
                        {
                            el.DHW = bDHW;
                        }
                        if (el.UtilizationProfile != strUtilizationProfile)
                        {
                            el.UtilizationProfile = strUtilizationProfile;
                        }
                    }
                }
            }
            // True once the variant and zone were found, whether or not anything changed.
            return true;
        }

        #endregion
	}
}
