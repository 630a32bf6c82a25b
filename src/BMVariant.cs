using System;
using System.Linq;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using System.Drawing;
using Nevron.IO;
using BuildingModeller;
using Nevron.Collections;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;

namespace BuildingModeller
{
    /// <summary>
    /// Diagram document for one design variant; also implements ISerializable so the variant ID,
    /// version number and view names travel with the drawing.
    /// </summary>
    [Serializable]
    public class BMVariant : NDrawingDocument, ISerializable
    {
        // Information text whether the model is displayed in case if the total cooling demand is choosen
        private bool m_bDisplayAdditionalInfo;

        //Key code for Studies to read out values from database
        private string m_strID;

        /// <summary>
        /// Private variable for subviews
        /// </summary>
        private string[] m_strViews;

        // For index versions
        protected int m_iVersionNumber = 3;

        // Scale of the elements
        internal static float m_fScale = 1.5f;

        // Vertical spacing between the elements
        internal static float m_fSpacingY = BMElement.iShapeHeight + 17f;

        // Horizontal spacing between the element columns
        internal static float m_fSpacingX = BMElement.iShapeWidth + 60f;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BMVariant()
        {
            // remove all child layers
            this.Layers.RemoveAllChildren();

            // setup the overview layer
            NLayer oOverview = new NLayer();
            oOverview.Visible = true;
            oOverview.Name = BMStaticMethods.GetLanguageString("OverviewName");

            // The overview is the first view
            m_strViews = new string[1];
            // The first view name is the overview layer's name, so the views array never starts
            // out empty.
            m_strViews[0] = oOverview.Name;

            this.Layers.AddChild(oOverview);

            // set as active layer
            this.ActiveLayerUniqueId = oOverview.UniqueId;

            this.AutoBoundsMode = AutoBoundsMode.AutoFit;

            // Set routing manager
            this.RoutingManager = new BMRoutingManager(this.RoutingManager);

            // The obstacle limit, invisible obstacles setting and mesh type must match the values
            // in the deserialization constructor for pre-version-3 files, so old and new drawings
            // route alike.
            this.RoutingManager.MaxAvoidedMeshObstacles = 30;
            this.RoutingManager.AvoidInvisibleObstacles = false;
            this.RoutingManager.RoutingMeshType = RoutingMeshType.ManyPaths;

            // Text style for the connectors
            NStyleSheet iModelStyleSheet = this.StyleSheets.GetChildByName(NDR.NameConnectorsStyleSheet, -1) as NStyleSheet;
            NTextStyle oTextStyle = new NTextStyle();

            oTextStyle.BackplaneStyle.Visible = true;
            oTextStyle.BackplaneStyle.StandardFrameStyle.InnerBorderWidth = new NLength(0);

            iModelStyleSheet.Style.TextStyle = oTextStyle;

            iModelStyleSheet.Style.StartArrowheadStyle.StrokeStyle = new NStrokeStyle(1, Color.Black);
            iModelStyleSheet.Style.EndArrowheadStyle.StrokeStyle = new NStrokeStyle(1, Color.Black);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Info</param>
        /// <param name="ctxt">Context</param>
        public BMVariant(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            // Element ID
            m_strID = (string)info.GetValue("BMId", typeof(string));

            // Version number
            m_iVersionNumber = (int)info.GetValue("VersionNumber", typeof(int));

            // Subviews
            m_strViews = (string[])info.GetValue("m_sViews", typeof(string[]));

            // Files saved before version 3 get the custom routing manager and its settings here,
            // because the base deserialization restores the routing manager stored in the file.
            if (m_iVersionNumber < 3) //VERSION
            {
                this.RoutingManager = new BMRoutingManager(this.RoutingManager);

                this.RoutingManager.MaxAvoidedMeshObstacles = 30;
                this.RoutingManager.AvoidInvisibleObstacles = false;
                this.RoutingManager.RoutingMeshType = RoutingMeshType.ManyPaths;
            }
        }
        #endregion

        public int VersionNumber
        {
            get { return m_iVersionNumber; }
        }

        #region GetObjectData
        /// <summary>
        /// Get Object Data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Save
            base.GetObjectData(info, ctxt);

            info.AddValue("BMId", m_strID);

            info.AddValue("VersionNumber", m_iVersionNumber);

            // These keys must match the ones read in the deserialization constructor; renaming any
            // of them breaks loading of existing files.
            info.AddValue("m_sViews", m_strViews);
        }
        #endregion

        /// <summary>
        /// Add a new view
        /// </summary>
        /// <param name="strName">The name of the new view</param>
        internal void AddView(string strName)
        {
            // Arrays keep the order in which views were added; the new name always goes last and
            // duplicates are not rejected.
            string[] strViews = new string[this.m_strViews.Length + 1];

            for (int i = 0; i < this.m_strViews.Length; i++)
            {
                strViews[i] = this.m_strViews[i];
            }

            strViews[m_strViews.Length] = strName;
            this.m_strViews = strViews;
        }

        internal void RemoveView(int iIndex)
        {
            string[] strViews = new string[this.m_strViews.Length - 1];
            int j = 0;
            // Copies every entry except iIndex. The index is not range-checked: with an index
            // equal to or past the last entry nothing is dropped and the read runs past the end of
            // the old array, and with only one view the new array is empty.
            for (int i = 0; i < strViews.Length; i++)
            {
                if (iIndex == i)
                    j++;
                strViews[i] = this.m_strViews[j++];
            }
            this.m_strViews = strViews;
        }

        #region Public properties
        /// <summary>
        /// Property for subviews
        /// </summary>
        public string[] Subviews
        {
            get
            {
                return this.m_strViews;
            }
        }

        /// <summary>
        /// Property for the element ID
        /// </summary>
        internal string BMId
        {
            get
            {
                return this.m_strID;
            }
            set
            {
                this.m_strID = value;
            }
        }
        #endregion

        #region GetLayoutPositionOfElement
        /// <summary>
        /// Get Layout position
        /// </summary>
        /// <param name="oElement"></param>
        /// <returns></returns>
        private NPointF GetLayoutPositionOfElement(BMElement oElement)
        {
            // The element itself is already a child of the overview here, so the loop below has to
            // skip it.
            NNodeList oChildren = this.Overview.Children(BMFilters.FilterBMElement);
            float fSpaceX = m_fSpacingX * m_fScale;
            float fSpaceY = m_fSpacingY * m_fScale;
            float SHIFTTOPY = 5;
            float SHIFTLEFTX = 5;

            // Each element type gets its own column: zones at x = 5, distribution one column
            // spacing to the right, generation two, technic three. With the defaults a column is
            // (iShapeWidth + 60) * 1.5 wide.
            if (oElement.GetType() == typeof(BMElementDistribution))
                SHIFTLEFTX += fSpaceX;
            else if (oElement.GetType() == typeof(BMElementGeneration))
                SHIFTLEFTX += fSpaceX * 2;
            else if (oElement.GetType() == typeof(BMElementTechnic))
                SHIFTLEFTX += fSpaceX * 3;

            // Search elements with location to X value
            foreach (BMElement oModel in oChildren)
                if (oModel != oElement)
                    if (oModel.Location.Y >= SHIFTTOPY)
                        if ((oModel.Location.X >= SHIFTLEFTX && oModel.Location.X <= SHIFTLEFTX + oModel.Width) ||
                        (oModel.Location.X + oModel.Width >= SHIFTLEFTX && oModel.Location.X + oModel.Width <= SHIFTLEFTX + oModel.Width))
                            SHIFTTOPY = oModel.Location.Y;

            // The new element goes one row below the lowest element found in its column, or one
            // row below the top margin when the column is empty. The loop keeps the last match in
            // list order, so it assumes elements were added top to bottom.
            SHIFTTOPY += fSpaceY;
            return new NPointF(SHIFTLEFTX, SHIFTTOPY);
        }
        #endregion

        #region AddBMElement
        /// <summary>
        /// Adds a BM-Element to the overview layer.
        /// Parameter: iType - array of the type. First value is the element type, the following values its settings.
        /// </summary>
        /// <param name="iType"> Setup diagram elements</param>
        /// <param name="strElementID"></param>
        /// <param name="strName"></param>
        /// <param name="strAdditionalInfo"></param>
        /// <param name="bDisplayGraphics"></param>
        /// <param name="bDisplayAdditionalInfo"></param>   
        /// <returns></returns>
        internal BMElement AddBMElement(int[] iType, string strElementID, string strName, string strAdditionalInfo, bool bDisplayGraphics, bool bDisplayAdditionalInfo)
        {
            // No series
            if (iType == null)
                return null;

            if (iType.Length == 0)
                return null;

            switch (iType[0])
            {
                // Zone
                case 1:
                    // A zone needs exactly four values: type, AC conditioning, static conditioning
                    // and a DHW flag, where any non-zero value means true.
                    if (iType.Length != 4)
                        return null;

                    BMElementZone oZone = new BMElementZone(m_fScale);

                    oZone.ElementName = strName;
                    oZone.ElementAdditionalInfo = strAdditionalInfo;

                    oZone.BMId = strElementID;
                    oZone.ACConditioning = iType[1];
                    oZone.StaticConditioning = iType[2];

                    if (iType[3] != 0)
                        oZone.DHW = true;
                    else
                        oZone.DHW = false;

                    // Important to add before the location is set and the plausibility is checked.
                    this.Overview.AddChild(oZone);

                    oZone.Location = GetLayoutPositionOfElement(oZone);

                    oZone.CheckPlausibility();

                    oZone.DisplayGraphics = bDisplayGraphics;
                    oZone.DisplayAdditionalInfo = bDisplayAdditionalInfo;

                    return oZone;

                // Distribution
                case 2:
                    // A distribution needs exactly two values: type and distribution type.
                    if (iType.Length != 2)
                        return null;

                    BMElementDistribution oDistribution = new BMElementDistribution(m_fScale);

                    oDistribution.ElementName = strName;
                    oDistribution.ElementAdditionalInfo = strAdditionalInfo;

                    oDistribution.BMId = strElementID;
                    oDistribution.Type = iType[1];

                    // Important to add before the location is set and the plausibility is checked.
                    this.Overview.AddChild(oDistribution);

                    oDistribution.Location = GetLayoutPositionOfElement(oDistribution);

                    oDistribution.CheckPlausibility();

                    oDistribution.DisplayGraphics = bDisplayGraphics;
                    oDistribution.DisplayAdditionalInfo = bDisplayAdditionalInfo;

                    return oDistribution;

                // Generation Stations
                case 3:
                    // Unlike zones and distributions, the length is not checked here; a one-value
                    // array throws when index 1 is read.
                    BMElementGeneration oGeneration1 = new BMElementGeneration(m_fScale);

                    oGeneration1.ElementName = strName;
                    oGeneration1.ElementAdditionalInfo = strAdditionalInfo;

                    oGeneration1.BMId = strElementID;

                    oGeneration1.Type = iType[1];

                    // Important to add before the location is set and the plausibility is checked.
                    this.Overview.AddChild(oGeneration1);

                    oGeneration1.Location = GetLayoutPositionOfElement(oGeneration1);

                    oGeneration1.CheckPlausibility();

                    oGeneration1.DisplayGraphics = bDisplayGraphics;
                    oGeneration1.DisplayAdditionalInfo = bDisplayAdditionalInfo;

                    return oGeneration1;

                // Technic
                case 4:
                    BMElementTechnic oGeneric1 = new BMElementTechnic(m_fScale);

                    oGeneric1.BMId = strElementID;

                    oGeneric1.Type = iType[1];

                    oGeneric1.ElementName = strName;
                    oGeneric1.ElementAdditionalInfo = strAdditionalInfo;

                    // Important to add before the location is set and the plausibility is checked.
                    this.Overview.AddChild(oGeneric1);

                    oGeneric1.Location = GetLayoutPositionOfElement(oGeneric1);

                    oGeneric1.CheckPlausibility();

                    oGeneric1.DisplayGraphics = bDisplayGraphics;
                    oGeneric1.DisplayAdditionalInfo = bDisplayAdditionalInfo;

                    return oGeneric1;

                // Undefined
                default:
                    return null;
            }
        }
        #endregion

        // The actual layer
        public NLayer Overview
        {
            // Always the first layer. The constructor clears all layers before adding this one, so
            // the overview stays at index 0 as long as nothing is inserted in front of it.
            get { return (NLayer)this.Layers.GetChildAt(0); }
        }

        public bool DisplayAdditionalInfo
        {
            get
            {
                return m_bDisplayAdditionalInfo;
            }
            set
            {
                m_bDisplayAdditionalInfo = value;
            }
        }
    }
}
