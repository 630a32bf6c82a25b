using System;
using System.Globalization;
using BuildingModeller;

namespace BuildingModellerHost
{
    /// <summary>
    /// The host's side of the plug-in: prints every callback with its arguments, creates the
    /// elements the plug-in asks for under a new id, and agrees to everything it is asked.
    /// </summary>
    class ConsoleHost : IBuildingModellerHost
    {
        private readonly IBuildingModeller m_oClient;
        private readonly string m_strVariantId;
        private int m_iNextId = 0;

        public ConsoleHost(IBuildingModeller oClient, string strVariantId)
        {
            m_oClient = oClient;
            m_strVariantId = strVariantId;
        }

        private static void Print(string strName, params object[] aArgs)
        {
            string[] aText = new string[aArgs.Length];
            for (int i = 0; i < aArgs.Length; i++)
                aText[i] = Convert.ToString(aArgs[i], CultureInfo.InvariantCulture);
            Console.WriteLine(strName + "(" + string.Join(", ", aText) + ")");
        }

        private string NewId(string strKind)
        {
            m_iNextId++;
            return strKind + m_iNextId;
        }

        public void Connected(string strCircuitId, string strLinkId, bool bIsTechnicCircuit, bool bIsEmission,
            int iType, string strBMId, string strName, float fCoverage)
        {
            Print("Connected", strCircuitId, strLinkId, bIsTechnicCircuit, bIsEmission, iType, strBMId, strName, fCoverage);
        }

        public void CoverageChanged(string strCircuitId, bool bIsTechnicCircuit, bool bIsEmission, string strBMId, float fCoverage)
        {
            Print("CoverageChanged", strCircuitId, bIsTechnicCircuit, bIsEmission, strBMId, fCoverage);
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
        }

        public void ZoneConditioningChanged(string strBMId, int iStaticConditioning, int iACConditioning)
        {
            Print("ZoneConditioningChanged", strBMId, iStaticConditioning, iACConditioning);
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
            m_oClient.ClientAddBMElementZone(iStaticConditioning, iACConditioning, "", bDHW, m_strVariantId, strId, "Zone " + strId, "", true);
        }

        public void CreateGU(int iType)
        {
            Print("CreateGU", iType);
            string strId = NewId("GU");
            m_oClient.ClientAddBMElementGeneration(iType, m_strVariantId, strId, "Generation unit " + strId, "", true);
        }

        public void CreateDC(int iType)
        {
            Print("CreateDC", iType);
            string strId = NewId("DC");
            m_oClient.ClientAddBMElementDistribution(iType, m_strVariantId, strId, "Distribution circuit " + strId, "", true);
        }

        public void CreateTC(int iType)
        {
            Print("CreateTC", iType);
            string strId = NewId("TC");
            m_oClient.ClientAddBMElementTechnic(iType, m_strVariantId, strId, "Technic circuit " + strId, "", true);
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
