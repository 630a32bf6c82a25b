/*
 * Plays the host side of the plug-in interface for the tests. Each callback is first written to
 * Calls as text, in the order the plug-in makes them. The four Create callbacks then call straight
 * back into Client with a fresh id, so a new element reaches the plug-in while its own request is
 * still running. The bool callbacks return Answer. Client must be set before any Create callback
 * arrives, and the fixture does that before it wires the host in.
 */
using System.Collections.Generic;
using System.Globalization;
using BuildingModeller;

namespace BuildingModeller.Tests
{
    /// <summary>
    /// A host as the tests need it: records every callback as "Name(arg, arg, ...)", creates the
    /// elements the plug-in asks for under new ids, and answers the bool callbacks with Answer.
    /// </summary>
    class RecordingHost : IBuildingModellerHost
    {
        /// <summary>
        /// Oldest entry first; tests read the last entry or the whole list, and clear it between
        /// steps to check only what follows.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        public IBuildingModeller Client;
        /// <summary>
        /// The same variant id the fixture opens its new model with, so created elements are added
        /// to that model.
        /// </summary>
        public string VariantId = "V1";
        /// <summary>
        /// Returned by Disconnected, ElementDeleted, RemoveTemplateFromDB and Undelete alike;
        /// setting it false answers every one of them with a refusal.
        /// </summary>
        public bool Answer = true;
        /// <summary>What the host does when asked for a sub-element, if anything.</summary>
        public System.Action<int, string> OnCreateSubElement;
        /// <summary>
        /// One counter for all kinds, so ids never repeat across kinds: CreateZone then CreateGU
        /// gives "Z1" then "GU2".
        /// </summary>
        private int m_iNextId = 0;

        /// <summary>
        /// The invariant culture keeps numbers readable the same way under any test culture: a
        /// coverage of 0.5f is written as "0.5", never "0,5". A bool is written as "True" or
        /// "False", and a null argument as an empty string.
        /// </summary>
        private void Record(string strName, params object[] aArgs)
        {
            string[] aText = new string[aArgs.Length];
            for (int i = 0; i < aArgs.Length; i++)
                aText[i] = System.Convert.ToString(aArgs[i], CultureInfo.InvariantCulture);
            Calls.Add(strName + "(" + string.Join(", ", aText) + ")");
        }

        /// <summary>
        /// Increments before use, so the first id of a run ends in 1.
        /// </summary>
        private string NewId(string strKind)
        {
            m_iNextId++;
            return strKind + m_iNextId;
        }

        public void Connected(string strCircuitId, string strLinkId, bool bIsTechnicCircuit, bool bIsEmission, int iType, string strBMId, string strName, float fCoverage) { Record("Connected", strCircuitId, strLinkId, bIsTechnicCircuit, bIsEmission, iType, strBMId, strName, fCoverage); }
        public void CoverageChanged(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string strBMId, float fCoverage) { Record("CoverageChanged", strCircuitId, bIsTechnicCircuit, bIsEmission, strBMId, fCoverage); }
        public bool Disconnected(string strCircuitId, string strBMId, bool bIsTechnicCircuit, bool bIsEmission) { Record("Disconnected", strCircuitId, strBMId, bIsTechnicCircuit, bIsEmission); return Answer; }
        public bool ElementDeleted(int iType, string strBMId) { Record("ElementDeleted", iType, strBMId); return Answer; }
        public void ElementNameChanged(int iType, string strBMId, string strName) { Record("ElementNameChanged", iType, strBMId, strName); }
        public void ZoneConditioningChanged(string strBMId, int iStaticConditioning, int iACConditioning) { Record("ZoneConditioningChanged", strBMId, iStaticConditioning, iACConditioning); }
        public void JumpToDHWDemands(string strBMId) { Record("JumpToDHWDemands", strBMId); }
        public void JumpTo(string strBMId, int iType) { Record("JumpTo", strBMId, iType); }
        public void DetailView(string strBMId, int iType) { Record("DetailView", strBMId, iType); }
        /// <summary>
        /// The call is recorded before the element is added, so in Calls it comes before any
        /// callback the add itself triggers; the new zone is named after its id, for example "Zone
        /// Z1".
        /// </summary>
        public void CreateZone(int iStaticConditioning, int iACConditioning, bool bDHW) { Record("CreateZone", iStaticConditioning, iACConditioning, bDHW); string strId = NewId("Z"); Client.ClientAddBMElementZone(iStaticConditioning, iACConditioning, "", bDHW, VariantId, strId, "Zone " + strId, "", true); }
        public void CreateGU(int iType) { Record("CreateGU", iType); string strId = NewId("GU"); Client.ClientAddBMElementGeneration(iType, VariantId, strId, "GU " + strId, "", true); }
        public void CreateDC(int iType) { Record("CreateDC", iType); string strId = NewId("DC"); Client.ClientAddBMElementDistribution(iType, VariantId, strId, "DC " + strId, "", true); }
        public void CreateTC(int iType) { Record("CreateTC", iType); string strId = NewId("TC"); Client.ClientAddBMElementTechnic(iType, VariantId, strId, "TC " + strId, "", true); }
        /// <summary>
        /// Without a handler the request is only recorded and nothing is created.
        /// </summary>
        public void CreateSubElement(int iType, string strConfig) { Record("CreateSubElement", iType, strConfig); if (OnCreateSubElement != null) OnCreateSubElement(iType, strConfig); }
        public void TemplateInserted(string strTemplateId) { Record("TemplateInserted", strTemplateId); }
        public void BeginAddTemplateToDB(string strTemplateId, string strName, string strDescription, string strImage) { Record("BeginAddTemplateToDB", strTemplateId, strName, strDescription); }
        public void AddTemplateItem(string strBMId, int iType) { Record("AddTemplateItem", strBMId, iType); }
        public void EndAddTemplateToDB() { Record("EndAddTemplateToDB"); }
        public bool RemoveTemplateFromDB(string strBMId) { Record("RemoveTemplateFromDB", strBMId); return Answer; }
        public bool Undelete(string strBMId) { Record("Undelete", strBMId); return Answer; }
        public void AddCombinedGenerator(string strBMId, string strGenerationUnitId) { Record("AddCombinedGenerator", strBMId, strGenerationUnitId); }
        public void RemoveCombinedGenerator(string strBMId, string strGenerationUnitId) { Record("RemoveCombinedGenerator", strBMId, strGenerationUnitId); }
    }
}
