/*
 * Implements the host side of the plug-in for a console demo: each callback prints its name and
 * arguments, and some also record state. Each Create callback makes an id from one shared counter,
 * stores a name (and conditioning, for zones), registers a restore action, then calls the client
 * back to add the element with true as its last argument. Undelete runs the stored action, which
 * passes false and reads names, coverage and conditioning from the dictionaries when it runs, so
 * changes reported later are replayed. Disconnected, ElementDeleted, RemoveTemplateFromDB and
 * Undelete always return true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BuildingModeller;

namespace BuildingModellerHost
{
    /// <summary>
    /// The host's side of the plug-in: prints every callback with its arguments, creates the
    /// elements the plug-in asks for under a new id, gives deleted ones back on Undelete, and
    /// agrees to everything it is asked.
    /// </summary>
    class ConsoleHost : IBuildingModellerHost
    {
        private readonly IBuildingModeller m_oClient;
        private readonly string m_strVariantId;
        /// <summary>
        /// One counter for every kind, so ids never repeat across kinds: CreateZone then CreateGU
        /// yields Z1 then GU2.
        /// </summary>
        private int m_iNextId = 0;
        // What the host keeps of each element and coverage, to give it back on Undelete.
        private readonly Dictionary<string, Action> m_oRestore = new Dictionary<string, Action>();
        /// <summary>
        /// Names keyed by id, set by the Create callbacks and ElementNameChanged and read by the
        /// element restore actions when they run.
        /// </summary>
        private readonly Dictionary<string, string> m_oNames = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by element id alone, not by circuit; a Connected restore action reads the latest
        /// value here.
        /// </summary>
        private readonly Dictionary<string, float> m_oCoverages = new Dictionary<string, float>();
        /// <summary>
        /// Each entry holds two values: [0] the static conditioning, [1] the air conditioning.
        /// </summary>
        private readonly Dictionary<string, int[]> m_oConditioning = new Dictionary<string, int[]>();

        public ConsoleHost(IBuildingModeller oClient, string strVariantId)
        {
            m_oClient = oClient;
            m_strVariantId = strVariantId;
        }

        /// <summary>
        /// Invariant culture keeps the output the same on every machine, so 0.5f prints as 0.5 and
        /// never as 0,5; a null argument prints as an empty string.
        /// </summary>
        private static void Print(string strName, params object[] aArgs)
        {
            string[] aText = new string[aArgs.Length];
            for (int i = 0; i < aArgs.Length; i++)
                aText[i] = Convert.ToString(aArgs[i], CultureInfo.InvariantCulture);
            Console.WriteLine(strName + "(" + string.Join(", ", aText) + ")");
        }

        private string NewId(string strKind)
        {
            // Incremented before use, so the first id ends in 1.
            m_iNextId++;
            return strKind + m_iNextId;
        }

        public void Connected(string strCircuitId, string strLinkId, bool bIsTechnicCircuit, bool bIsEmission,
            int iType, string strBMId, string strName, float fCoverage)
        {
            Print("Connected", strCircuitId, strLinkId, bIsTechnicCircuit, bIsEmission, iType, strBMId, strName, fCoverage);
            m_oCoverages[strBMId] = fCoverage;
            // The coverage is looked up when the action runs, so Undelete reconnects with the
            // value of the last CoverageChanged. The action replaces any earlier one stored under
            // the same id.
            m_oRestore[strBMId] = () => m_oClient.ClientConnectBMElements(m_strVariantId, strCircuitId, strLinkId, strBMId, strName, m_oCoverages[strBMId]);
        }

        public void CoverageChanged(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string strBMId, float fCoverage)
        {
            Print("CoverageChanged", strCircuitId, bIsTechnicCircuit, bIsEmission, strBMId, fCoverage);
            m_oCoverages[strBMId] = fCoverage;
        }

        public bool Disconnected(string strCircuitId, string strBMId, bool bIsTechnicCircuit, bool bIsEmission)
        {
            Print("Disconnected", strCircuitId, strBMId, bIsTechnicCircuit, bIsEmission);
            return true;
        }

        public bool ElementDeleted(int iType, string strBMId)
        {
            Print("ElementDeleted", iType, strBMId);
            return true;
        }

        public void ElementNameChanged(int iType, string strBMId, string strName)
        {
            Print("ElementNameChanged", iType, strBMId, strName);
            // Updating the dictionary is enough for Undelete to re-add a created element under its
            // new name.
            m_oNames[strBMId] = strName;
        }

        public void ZoneConditioningChanged(string strBMId, int iStaticConditioning, int iACConditioning)
        {
            Print("ZoneConditioningChanged", strBMId, iStaticConditioning, iACConditioning);
            // Replaces both values, which the zone restore action reads.
            m_oConditioning[strBMId] = new int[] { iStaticConditioning, iACConditioning };
        }

        public void JumpToDHWDemands(string strBMId)
        {
            Print("JumpToDHWDemands", strBMId);
        }

        public void JumpTo(string strBMId, int iType)
        {
            Print("JumpTo", strBMId, iType);
        }

        public void DetailView(string strBMId, int iType)
        {
            Print("DetailView", strBMId, iType);
        }

        public void CreateZone(int iStaticConditioning, int iACConditioning, bool bDHW)
        {
            Print("CreateZone", iStaticConditioning, iACConditioning, bDHW);
            string strId = NewId("Z");
            m_oNames[strId] = "Zone " + strId;
            m_oConditioning[strId] = new int[] { iStaticConditioning, iACConditioning };
            // The restore action reads the stored name and conditioning rather than the arguments,
            // so later renames and conditioning changes are replayed; bDHW stays as first given.
            // It passes false where the first add passes true.
            m_oRestore[strId] = () => m_oClient.ClientAddBMElementZone(m_oConditioning[strId][0], m_oConditioning[strId][1], "", bDHW, m_strVariantId, strId, m_oNames[strId], "", false);
            m_oClient.ClientAddBMElementZone(iStaticConditioning, iACConditioning, "", bDHW, m_strVariantId, strId, m_oNames[strId], "", true);
        }

        public void CreateGU(int iType)
        {
            Print("CreateGU", iType);
            string strId = NewId("GU");
            m_oNames[strId] = "Generation unit " + strId;
            // Same pattern as CreateZone, with the type kept as given.
            m_oRestore[strId] = () => m_oClient.ClientAddBMElementGeneration(iType, m_strVariantId, strId, m_oNames[strId], "", false);
            m_oClient.ClientAddBMElementGeneration(iType, m_strVariantId, strId, m_oNames[strId], "", true);
        }

        public void CreateDC(int iType)
        {
            Print("CreateDC", iType);
            string strId = NewId("DC");
            // Same pattern as CreateGU, for distribution circuits.
            m_oNames[strId] = "Distribution circuit " + strId;
            m_oRestore[strId] = () => m_oClient.ClientAddBMElementDistribution(iType, m_strVariantId, strId, m_oNames[strId], "", false);
            m_oClient.ClientAddBMElementDistribution(iType, m_strVariantId, strId, m_oNames[strId], "", true);
        }

        public void CreateTC(int iType)
        {
            Print("CreateTC", iType);
            string strId = NewId("TC");
            m_oNames[strId] = "Technic circuit " + strId;
            // Same pattern as CreateGU, for technic circuits.
            m_oRestore[strId] = () => m_oClient.ClientAddBMElementTechnic(iType, m_strVariantId, strId, m_oNames[strId], "", false);
            m_oClient.ClientAddBMElementTechnic(iType, m_strVariantId, strId, m_oNames[strId], "", true);
        }

        public void CreateSubElement(int iType, string strConfig)
        {
            Print("CreateSubElement", iType, strConfig);
        }

        public void TemplateInserted(string strTemplateId)
        {
            Print("TemplateInserted", strTemplateId);
        }

        public void BeginAddTemplateToDB(string strTemplateId, string strName, string strDescription, string strImage)
        {
            // The image is printed only as its length, or as "null", so the console line stays
            // short.
            Print("BeginAddTemplateToDB", strTemplateId, strName, strDescription, strImage == null ? "null" : strImage.Length + " characters");
        }

        public void AddTemplateItem(string strBMId, int iType)
        {
            Print("AddTemplateItem", strBMId, iType);
        }

        public void EndAddTemplateToDB()
        {
            Print("EndAddTemplateToDB");
        }

        public bool RemoveTemplateFromDB(string strBMId)
        {
            Print("RemoveTemplateFromDB", strBMId);
            return true;
        }

        public bool Undelete(string strBMId)
        {
            Print("Undelete", strBMId);
            // An id with no restore action, such as a sub-element or an id the plug-in made
            // itself, is not re-added, but the call still reports success.
            if (m_oRestore.ContainsKey(strBMId))
                m_oRestore[strBMId]();
            return true;
        }

        public void AddCombinedGenerator(string strBMId, string strGenerationUnitId)
        {
            Print("AddCombinedGenerator", strBMId, strGenerationUnitId);
        }

        public void RemoveCombinedGenerator(string strBMId, string strGenerationUnitId)
        {
            Print("RemoveCombinedGenerator", strBMId, strGenerationUnitId);
        }
    }
}
