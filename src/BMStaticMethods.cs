using System;
using System.Linq;
using System.Text;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.Collections;
using BuildingModeller.Forms;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Nevron.Filters;
using Nevron.Lights;

namespace BuildingModeller
{
    public static class BMStaticMethods
    {
        #region Static Members
        /// <summary>
        /// German is the default language until SetLanguage is called.
        /// </summary>
        static ResourceManager oRm = Language_deDE.ResourceManager;
        static string strCurrentLanguage = "de-DE";

        /// <summary>
        /// Connections and elements waiting for a batched reroute and plausibility check. They are
        /// filled by AddConnectionToLayer when postponing and emptied by PerformRerouteAndCheck.
        /// </summary>
        static NNodeList oReroutes = new NNodeList();
        static NNodeList oChecks = new NNodeList();

        internal static bool bInit = false;
        #endregion

        #region Constants
        /// <summary>
        /// Types passed to the host's CreateDC, CreateGU and CreateTC (enumDistributionType,
        /// enumGenerationType, enumTechnicType).
        /// </summary>
        internal const int DIST_HEAT = 0;
        internal const int DIST_DHW = 1;
        internal const int DIST_COLD = 2;
        internal const int DIST_AIR = 3;
        internal const int DIST_AIR_HEAT = 4;
        internal const int DIST_RV = 5;
        internal const int DIST_RESIDENTIAL_COLD = 6;

        internal const int GEN_HEAT = 0;
        internal const int GEN_DHW = 1;
        internal const int GEN_COLD = 2;
        internal const int GEN_AC = 3;
        internal const int GEN_RV = 4;
        internal const int GEN_WIND = 5;
        internal const int GEN_PV = 6;

        internal const int TECH_COIL_COOL = 0;
        internal const int TECH_COIL_HEAT = 1;
        internal const int TECH_COOLING_MACHINE = 2;
        internal const int TECH_RV = 3;

        /// <summary>
        /// Master type of the element masters in the libraries (enumMasterType.NewBMElement).
        /// </summary>
        internal const int LIBRARY_TEMPLATE = 3;

        /// <summary>
        /// Static and AC conditioning of a new zone: heated, not air-conditioned, as the host is
        /// asked for it when a zone master is dropped.
        /// </summary>
        internal const int ZONE_AREA = 1;
        internal const int LOAD_CONSTANT_TEMPERATURE = 0;

        /// <summary>
        /// Modes that hide the custom template library and the RV masters: Edit (1) and
        /// EditVariant (5), the modes whose context menus hide the RV items. The simple mode, in
        /// which the add-zone item is hidden as well, also hides the zone master.
        /// </summary>
        internal const int MODE_SIMPLE = 1;
        internal const int MODE_ADVANCED = 5;
        #endregion

        #region Language-Methods
        #region Internal

        /// <summary>
        /// Sets the language
        /// </summary>
        /// <param name="strLanguage">the new language to set</param>
        /// <returns>a boolean-value if the set-operation was successful</returns>
        internal static bool SetLanguage(string strLanguage)
        {
            // Only these exact culture names are accepted. Any other value leaves the current
            // language unchanged and returns false.
            switch (strLanguage)
            {
                case "en-US":
                    oRm = Language_enUS.ResourceManager;
                    strCurrentLanguage = "en-US";
                    return true;

                case "de-DE":
                    oRm = Language_deDE.ResourceManager;
                    strCurrentLanguage = "de-DE";
                    return true;

                default:
                    return false;
            }

        }

        /// <summary>
        /// Gets the current Language
        /// </summary>
        /// <returns>the current language as string (e.g. de-DE)</returns>
        internal static string GetCurrentLanguage()
        {
            return strCurrentLanguage;
        }

        /// <summary>
        /// Translates a string into the current language
        /// </summary>
        /// <param name="strName">the string to tranlate</param>
        /// <returns>the translated string</returns>
        internal static string GetLanguageString(string strName)
        {
            // ResourceManager.GetString returns null for an unknown key.
            return oRm.GetString(strName);
        }

        #endregion
        #endregion

        #region Update-Methods
        #region Element-Methods

        /// <summary>
        /// Removes and Element from the Layer with all its connections
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="strBMId">the BMId of the element</param>
        internal static void RemoveElementFromLayer(NLayer oLayer, string strBMId)
        {
            BMElement oElement = GetElement(oLayer, strBMId);
            RemoveElementFromLayer(oLayer, oElement);
        }

        /// <summary>
        /// Removes an Element from the layer with all its connections
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="oElement">the element</param>
        internal static void RemoveElementFromLayer(NLayer oLayer, BMElement oElement)
        {
            if (oElement == null)
                return;

            // Removing the element detaches it from its connections, which leaves each of those
            // connections with a null end. The loop below finds them by that null end.
            oLayer.RemoveChild(oElement);

            NNodeList oConnectionList = oLayer.Children(BMFilters.FilterBMConnection);
            NNodeList oCheckList = new NNodeList();
            foreach (BMConnection oConnection in oConnectionList)
            {
                // A connection with a null end is removed. Its remaining endpoint, if any, is
                // collected once so it can be re-checked after losing a link. If both ends are
                // null, the connection is removed without any check.
                if (oConnection.FromShape == null || oConnection.ToShape == null)
                {
                    if (oConnection.ToShape != null)
                    {
                        oCheckList.AddNoDuplicates(oConnection.ToShape);
                    }
                    else if (oConnection.FromShape != null)
                    {
                        oCheckList.AddNoDuplicates(oConnection.FromShape);
                    }

                    oLayer.RemoveChild(oConnection);
                }
            }
            // Checks run only after all dangling connections are gone, so every element sees its
            // final set of links.
            CheckPlausibilities(oCheckList, oLayer);
        }
        #endregion

        #region Connection-Methods

        /// <summary>
        /// Removes a Connection from the Layer with the given BMId or with the given From and ToShape
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="strFromId">BMId of the Fromshape</param>
        /// <param name="strToId">BMId of the ToShape</param>
        internal static void RemoveConnectionFromLayer(NLayer oLayer, string strFromId, string strToId)
        {
            BMConnection oConnection = GetConnection(oLayer, strFromId, strToId);
            if (oConnection != null)
            {
                BMElement oFromElement = oConnection.FromShape as BMElement;
                BMElement oToElement = oConnection.ToShape as BMElement;
          
                // Both endpoints are read before removal, so they can still be re-checked once the
                // link is gone.
                oLayer.RemoveChild(oConnection);
              
                oFromElement.CheckPlausibility();
                oToElement.CheckPlausibility();
            }
        }


        /// <summary>
        /// Removes a SubConnection from the Layer with the given BMId
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="strBMId">the BMId of the subconnection</param>
        internal static void RemoveSubConnectionFromLayer(NLayer oLayer, string strBMId)
        {
            BMConnection oConnection = GetConnection(oLayer, strBMId);
            if (oConnection != null)
            {
                // A coverage of -100 with no name is passed to UpdateCoverage to take the
                // subconnection with this BMId off its connection.
                oConnection.UpdateCoverage(null, -100f, strBMId);
            }
        }
        #endregion
        #region General-Methods

        /// <summary>
        /// Calls the Plausibility-Check Method for each given BMElement in the list
        /// </summary>
        /// <param name="oList">the list of BMElements</param>
        /// <param name="oLayer">the layer</param>
        internal static void CheckPlausibilities(NNodeList oList, NLayer oLayer)
        {
            foreach (object oNode in oList)
            {
                if (oNode is BMElement)
                {
                    (oNode as BMElement).CheckPlausibility();
                }
            }
        }

        /// <summary>
        /// Updates a BMConnection in a given Layer
        /// </summary>
        /// <param name="oLayer">the Layer</param>
        /// <param name="strFromId">BMId of the fromshape</param>
        /// <param name="strToId">BMId of the toshape</param>
        /// <param name="strBMId">the BMId of the Subconnection to update</param>
        /// <param name="strName">the name of the subconnection</param>
        /// <param name="fCoverage">the coverage of the subconnection</param>
        internal static void UpdateConnection(NLayer oLayer, string strFromId, string strToId, string strBMId, string strName, float fCoverage)
        {
            BMConnection oConnection = GetConnection(oLayer, strBMId);
            if (oConnection == null)
            {
                // The 0 to 100 range is enforced only when a new connection would be created.
                // Values for an existing subconnection go to UpdateCoverage unchecked, which
                // includes the -100 removal value.
                if (fCoverage < 0 || fCoverage > 100)
                {
                    return;
                }
                // The reroute and check happen immediately here, not batched.
                AddConnectionToLayer(oLayer, strFromId, strToId, strBMId, strName, fCoverage, false);
            }
            else
                oConnection.UpdateCoverage(strName, fCoverage, strBMId);
        }

        /// <summary>
        /// Updates a BMConnection in a given Layer
        /// </summary>
        /// <param name="oLayer">the Layer</param>
        /// <param name="strBMId">the BMId of the subconnection to update</param>
        /// <param name="strName">the name of the subconnection</param>
        /// <param name="fCoverage">the coverage of the subconnection</param>
        internal static void UpdateConnection(NLayer oLayer, string strBMId, string strName, float fCoverage)
        {
            BMConnection oConnection = GetConnection(oLayer, strBMId);
            if (oConnection == null)
            {
                return;
            }
            oConnection.UpdateCoverage(strName, fCoverage, strBMId);
        }

        /// <summary>
        /// Updates a BMConnection in a given Layer
        /// </summary>
        /// <param name="oLayer">the Layer</param>
        /// <param name="strFromId">BMId of the fromshape</param>
        /// <param name="strToId">BMId of the toshape</param>
        /// <param name="oCoverages">the list of coverages for the subconnections</param>
        internal static void UpdateConnection(NLayer oLayer, string strFromId, string strToId, Coverage[] oCoverages)
        {
            BMConnection oConnection = GetConnection(oLayer, strFromId, strToId);
            if (oConnection == null)
            {
                // The first coverage creates the connection and the remaining ones are added to it
                // starting at index 1. If the endpoints are missing or not connectable, nothing is
                // added.
                oConnection = AddConnectionToLayer(oLayer, strFromId, strToId, oCoverages[0].strBMId, oCoverages[0].strName, oCoverages[0].fCoverage, false);
                if (oConnection != null)
                {
                    for (int i = 1; i < oCoverages.Length; i++)
                    {
                        oConnection.UpdateCoverage(oCoverages[i].strName, oCoverages[i].fCoverage, oCoverages[i].strBMId);
                    }
                }
            }
            else
            {
                // Every coverage is applied to an existing connection, including index 0.
                for (int i = 0; i < oCoverages.Length; i++)
                {
                    oConnection.UpdateCoverage(oCoverages[i].strName, oCoverages[i].fCoverage, oCoverages[i].strBMId);
                }
            }
        }

        /// <summary>
        /// Automatically adds all Overview-Connections of the given element to the new scale
        /// </summary>
        /// <param name="oLayer">the Layer of the new scale</param>
        /// <param name="oOverview">the Layer of the Overview scale</param>
        /// <param name="strBMId">the BMId of the element</param>
        internal static void AutoAddElementConnections(NLayer oLayer, NLayer oOverview, string strBMId)
        {
            // Only connections attached to the given element are taken from the overview layer.
            FilterBMConnectionAttachedTo oFilter = new FilterBMConnectionAttachedTo(strBMId);
            NNodeList oConnections = oOverview.Children(oFilter);
            foreach (BMConnection oConnection in oConnections)
            {
                Coverage[] oCoverages = oConnection.Coverages;
                for (int j = 0; j < oCoverages.Length; j++)
                {
                    // Each subconnection is recreated in the target layer by endpoint BMIds. If an
                    // endpoint element is not present in that layer, AddConnectionToLayer returns
                    // null and that subconnection is skipped. A subconnection whose BMId already
                    // exists there is only updated.
                    UpdateConnection(oLayer, 
                        (oConnection.FromShape as BMElement).BMId, (oConnection.ToShape as BMElement).BMId, 
                        oCoverages[j].strBMId, oCoverages[j].strName, oCoverages[j].fCoverage);
                }
            }
        }
        #endregion
        #endregion

        #region Add-Methods
        #region General-Methods

        /// <summary>
        /// Reroutes all postponed BMConnections and checks plausibilities for each postponed BMElement
        /// </summary>
        internal static void PerformRerouteAndCheck()
        {
            // Plausibility checks run before rerouting. Both lists are cleared afterwards, so
            // calling this twice in a row does the work only once.
            foreach (BMElement oShape in oChecks)
            {
                oShape.CheckPlausibility();
            }
            foreach (BMConnection oConnection in oReroutes)
            {
                oConnection.Reroute();
            }

            oReroutes.Clear();
            oChecks.Clear();
        }
        #endregion

        #region Connection-Methods

        /// <summary>
        /// Adds a BMConnection to a Layer with a given BMId or updates a given BMConnection with new coverages
        /// </summary>
        /// <param name="oLayer">the Layer</param>
        /// <param name="strFromId">BMId of the fromshape</param>
        /// <param name="strToId">BMId of the toshape</param>
        /// <param name="strBMId">BMId of the subconnection</param>
        /// <param name="strName">the name of the subconnection</param>
        /// <param name="fCoverage">the coverage of the subconnection</param>
        /// <param name="bRerouteAndCheckLater">should the check and reroute operation be postponed</param>
        /// <returns>the new/updated connection</returns>
        internal static BMConnection AddConnectionToLayer(NLayer oLayer, string strFromId, string strToId, string strBMId, string strName, float fCoverage, bool bRerouteAndCheckLater)
        {
            BMElement oFromElement = GetElement(oLayer, strFromId);
            BMElement oToElement = GetElement(oLayer, strToId);

            if (oFromElement == null || oToElement == null)
            {
                return null;
            }

            int itype = oFromElement.Connectable(oToElement);

            if (itype == 0)
            {
                return null;
            }

            // Connectable reports direction by sign. Zero means the pair cannot be linked, and a
            // negative value means the link must run from the second element to the first. The two
            // are swapped so that FromShape always holds the source side.
            if (!(itype > 0))
            {
                BMElement oTemp = oFromElement;
                oFromElement = oToElement;
                oToElement = oTemp;
            }

            // The pair is matched in either direction, so passing the ids in the reverse order
            // still finds the existing connection and updates it instead of adding a second one.
            BMConnection oConnection = GetConnection(oLayer, strFromId, strToId);
            if (oConnection == null)
            {
                // The endpoints are assigned after the connection is added to the layer.
                // SetConnectionColor must run after that, because it reads FromShape to pick the
                // stroke colour.
                oConnection = new BMConnection(strName, fCoverage, strBMId);
                oLayer.AddChild(oConnection);
                oConnection.FromShape = oFromElement;
                oConnection.ToShape = oToElement;

                SetConnectionColor(oConnection);

                // When postponed, the connection stays unrouted and the elements stay unchecked
                // until PerformRerouteAndCheck runs. Those pending lists are static and shared by
                // every layer.
                if (bRerouteAndCheckLater)
                    oReroutes.Add(oConnection);
                else
                    oConnection.Reroute();
            }
            else
            {
                oConnection.UpdateCoverage(strName, fCoverage, strBMId);
            }

            // Both endpoints are checked even when only a coverage changed, because a coverage
            // change can alter plausibility on either side.
            if (bRerouteAndCheckLater)
            {
                oChecks.AddNoDuplicates(oToElement);
                oChecks.AddNoDuplicates(oFromElement);
            }
            else
            {
                oToElement.CheckPlausibility();
                oFromElement.CheckPlausibility();
            }
            return oConnection;
        }

        /// <summary>
        /// Adds a BMConnection to a Layer with a given BMId or updates a given BMConnection with new coverages
        /// </summary>
        /// <param name="oLayer">the Layer</param>
        /// <param name="strFromId">BMId of the fromshape</param>
        /// <param name="strToId">BMId of the toshape</param>
        /// <param name="oCoverages">the list of coverages for the subconnections</param>
        /// <param name="bRerouteAndCheckLater">should the check and reroute operation be postponed</param>
        /// <returns>the new/updated connection</returns>
        internal static BMConnection AddConnectionToLayer(NLayer oLayer, string strFromId, string strToId, Coverage[] oCoverages, bool bRerouteAndCheckLater)
        {
            BMElement oFromElement = GetElement(oLayer, strFromId);
            BMElement oToElement = GetElement(oLayer, strToId);

            if (oFromElement == null || oToElement == null)
            {
                return null;
            }

            int itype = oFromElement.Connectable(oToElement);

            if (itype == 0)
            {
                return null;
            }

            if (!(itype > 0))
            {
                BMElement oTemp = oFromElement;
                oFromElement = oToElement;
                oToElement = oTemp;
            }


            // Unlike the single-coverage overload, this looks up an existing connection by the
            // BMId of the first coverage, not by the two endpoints. An existing link between the
            // same elements under a different subconnection id is therefore not found here.
            BMConnection oConnection = GetConnection(oLayer, oCoverages[0].strBMId);
            if (oConnection == null)
            {
                oConnection = new BMConnection(oCoverages[0].strName, oCoverages[0].fCoverage, oCoverages[0].strBMId);
                oLayer.AddChild(oConnection);
                oConnection.FromShape = oFromElement;
                oConnection.ToShape = oToElement;
                
                for (int i = 1; i < oCoverages.Length; i++)
                {
                    oConnection.UpdateCoverage(oCoverages[i].strName, oCoverages[i].fCoverage, oCoverages[i].strBMId);
                }

                SetConnectionColor(oConnection);

                if (!bRerouteAndCheckLater)
                    oConnection.Reroute();
                else
                    oReroutes.Add(oConnection);

            }
            else
            {
                for (int i = 0; i < oCoverages.Length; i++)
                {
                    oConnection.UpdateCoverage(oCoverages[i].strName, oCoverages[i].fCoverage, oCoverages[i].strBMId);
                }
            }

            if (!bRerouteAndCheckLater)
            {
                oToElement.CheckPlausibility();
                oFromElement.CheckPlausibility();
            }
            else
            {
                oChecks.AddNoDuplicates(oToElement);
                oChecks.AddNoDuplicates(oFromElement);
            }
            return oConnection;
        }


        /// <summary>
        /// Sets the color for a given Connection
        /// </summary>
        /// <param name="oConnection">the connection for setting the color</param>
        internal static void SetConnectionColor(BMConnection oConnection)
        {
            // Generation units pass their Color on directly. Technic and distribution circuits use
            // their fill colour rebuilt from R, G and B only, so the stroke is fully opaque
            // whatever the fill's alpha is. Other source types keep the default stroke colour.
            if (oConnection.FromShape is BMElementGeneration)
            {
                oConnection.Style.StrokeStyle.Color = (oConnection.FromShape as BMElement).Color;
            }
            else if (oConnection.FromShape is BMElementTechnic || oConnection.FromShape is BMElementDistribution)
            {
                oConnection.Style.StrokeStyle.Color =
                    Color.FromArgb(
                    (int)(oConnection.FromShape as BMElement).ColorFill.R,
                    (int)(oConnection.FromShape as BMElement).ColorFill.G,
                    (int)(oConnection.FromShape as BMElement).ColorFill.B
                    );
            }
        }
        #endregion
        #endregion

        #region Get-Methods

        /// <summary>
        /// Gets an Element with the given BMId
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="strBMId">the BMId of the Element</param>
        /// <returns>the element or null if it wasn't found</returns>
        internal static BMElement GetElement(NLayer oLayer, string strBMId)
        {
            // The first element with a matching BMId is returned.
            NNodeList oList = oLayer.Children(BMFilters.FilterBMElement);
            foreach (BMElement oElement in oList)
            {
                if (oElement.BMId == strBMId)
                {
                    return oElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a Subconnection with the given BMId
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="strBMId">the BMId of the subconnection</param>
        /// <returns>the connection or null if it wasn't found</returns>
        internal static BMConnection GetConnection(NLayer oLayer, string strBMId)
        {
            // Subconnection BMIds must be unique within a layer. A duplicate raises an exception
            // instead of silently picking one of them.
            NNodeList oList = oLayer.Children(new FilterBMConnectionByID(strBMId));

            if(oList.Count == 1)
                return oList[0] as BMConnection;
            else if(oList.Count > 1)
                throw new Exception("Multiple Connections with same ID detected!");

            return null;
        }

        /// <summary>
        /// Gets a Connection
        /// </summary>
        /// <param name="oLayer">the layer</param>
        /// <param name="strFromId">BMId of the fromshape</param>
        /// <param name="strToId">BMId of the toshape</param>
        /// <returns>the connection or null if it wasn't found</returns>
        internal static BMConnection GetConnection(NLayer oLayer, string strFromId, string strToId)
        {   
            NNodeList oList = oLayer.Children(BMFilters.FilterBMConnection);
            foreach (BMConnection oConnection in oList)
            {
                // Both directions are tested, so the argument order does not matter for lookup.
                if (((oConnection.FromShape as BMElement).BMId == strFromId && ((oConnection.ToShape as BMElement).BMId == strToId)))
                {
                    return oConnection;
                }
                if (((oConnection.ToShape as BMElement).BMId == strFromId && ((oConnection.FromShape as BMElement).BMId == strToId)))
                {
                    return oConnection;
                }
            }

            return null;
        }
        #endregion

        #region Messagebox-Methods

        internal static DialogResult MBDeleteConnection()
        {
            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                  GetLanguageString("MBDeleteConnection"), MessageBoxButtons.YesNo);
        }

        internal static DialogResult MBDeleteSingleElementOverview(Type type)
        {
            // A type outside the four element kinds shows no dialog and answers No.
            string strTranslatedText = null;
            if (type == typeof(BMElementZone))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementOverviewZone");
            else if (type == typeof(BMElementDistribution))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementOverviewDistributionCircuit");
            else if (type == typeof(BMElementGeneration))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementOverviewGenerationUnit");
            else if (type == typeof(BMElementTechnic))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementOverviewTechnicCircuit");

            if (strTranslatedText == null)
                return DialogResult.No;

            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                  strTranslatedText, MessageBoxButtons.YesNo);
        }

        internal static DialogResult MBRemoveCombinedSubElement()
        {
            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                        GetLanguageString("MBRemoveCombinedSubElement"),
                        MessageBoxButtons.YesNo);
        }

        internal static DialogResult MBDeleteSingleSubElement(int iType)
        {
            string strTranslatedText = null;
            // Each listed type code maps to one of three messages. Any other code shows no dialog
            // and answers No.
            if (iType == 2 || iType == 6 || iType == 3)
                strTranslatedText = GetLanguageString("MBDeleteSingleSubElementGenerator");
            else if (iType == 7 || iType == 1)
                strTranslatedText = GetLanguageString("MBDeleteSingleSubElementStorage");
            else if (iType == 4 || iType == 5)
                strTranslatedText = GetLanguageString("MBDeleteSingleSubElementPump");

            if (strTranslatedText == null)
                return DialogResult.No;

            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                        strTranslatedText,
                        MessageBoxButtons.YesNo);
        }

        internal static DialogResult MBDeleteSingleElementSubview(Type type, int iMode)
        {
            string strTranslatedText = null;
            if (type == typeof(BMElementZone))
            {
                // Zones in mode 3 get their own message, and that dialog offers only Yes and No,
                // not Cancel.
                if (iMode == 3)
                {
                    return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                    GetLanguageString("MBDeleteSingleElementSubviewZoneModeAnnex46"),
                    MessageBoxButtons.YesNo);
                }

                strTranslatedText = GetLanguageString("MBDeleteSingleElementSubviewZone");
            }
            else if (type == typeof(BMElementDistribution))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementSubviewDistributionCircuit");
            else if (type == typeof(BMElementGeneration))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementSubviewGenerationUnit");
            else if (type == typeof(BMElementTechnic))
                strTranslatedText = GetLanguageString("MBDeleteSingleElementSubviewTechnicCircuit");

            // An unknown type here answers Cancel rather than No, matching the Yes/No/Cancel
            // choice this dialog otherwise offers.
            if (strTranslatedText == null)
                return DialogResult.Cancel;

            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                        strTranslatedText, 
                        MessageBoxButtons.YesNoCancel);
        }

        internal static DialogResult MBDeleteElementsOverview()
        {
            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                    GetLanguageString("MBDeleteElementsOverview"), MessageBoxButtons.YesNo);
        }

        internal static DialogResult MBDeleteElementsSubview()
        {
            return BMMessageBox.Show("Building Modeller", GetLanguageString("MBDeleteHeader"),
                    GetLanguageString("MBDeleteElementsSubview"), MessageBoxButtons.YesNoCancel);
        }
        #endregion
    }
}
