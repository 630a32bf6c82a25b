using System;

using System.Drawing;

using Nevron.GraphicsCore;
using Nevron.Diagram;
using Nevron.Dom;

namespace BuildingModeller
{
    #region Generation Unit Class
    /// <summary>
    /// Generation unit. Its Type (enumGenerationType: 0 heat, 1 DHW, 2 cold, 3 AC, 4 RV, 5 wind,
    /// 6 PV) decides which distribution and technic circuits it may connect to, and whether it
    /// has a detail view.
    /// </summary>
    [Serializable]
    public class BMElementGeneration : BMElement
    {
        #region Members
        private int m_iType;
        #endregion

        #region Constructor
        public BMElementGeneration() : base()
        {
            // The picture shape must be added before SetType runs, because SetType reaches it
            // through GetGraphicsShape.
            InitImageShape(1f);
            Color = System.Drawing.Color.DarkOrange;
            ColorFill = System.Drawing.Color.FromArgb(50, System.Drawing.Color.DarkOrange);
            SetType();
        }

        public BMElementGeneration(float fScale) : base(fScale)
        {
            InitImageShape(fScale);
            Color = System.Drawing.Color.DarkOrange;
            ColorFill = System.Drawing.Color.FromArgb(50, System.Drawing.Color.DarkOrange);
            SetType();
        }

        private void InitImageShape(float fScale)
        {
            System.Drawing.Bitmap oPic = Images.nopic;
            NRectangleShape oDetailShape = new NRectangleShape(15*fScale, 
                                (10 + BMElement.iShapeHeight * 0.1f) * fScale, 
                                0.7f*fScale*BMElement.iShapeWidth,
                                (BMElement.iShapeHeight - (15 + BMElement.iShapeHeight * 0.1f))*fScale);
            oDetailShape.DestroyShapeElements(ShapeElementsMask.Label | ShapeElementsMask.Highlight | ShapeElementsMask.ShapeConnection | ShapeElementsMask.Handle);
            oDetailShape.Protection = new NAbilities();
            oDetailShape.ResizeInAggregate = ResizeInAggregate.None;
            oDetailShape.Style.StrokeStyle = new NStrokeStyle(0, Color.Transparent);
            oDetailShape.Style.FillStyle = new NImageFillStyle(oPic);
            oDetailShape.Style.InteractivityStyle = new NInteractivityStyle("");
            // Child index 5, after the five shapes of the base, as GetGraphicsShape expects.
            this.Shapes.AddChild(oDetailShape);
            oDetailShape.Visible = false;
            oDetailShape.RouteObstacleType = RouteObstacleType.Default;
        }
        #endregion

        #region Overridden functions
        /// <summary>
        /// Get picture shape.
        /// </summary>
        /// <returns>Image shape.</returns>
        internal override Nevron.Diagram.NRectangleShape GetGraphicsShape()
        {
            return this.Shapes.GetChildAt(5) as Nevron.Diagram.NRectangleShape;
        }

        /// <summary>
        /// Copies id, type, info, name and position but no connections.
        /// </summary>
        public override BMElement ClonedElement()
        {
            BMElementGeneration oNew = new BMElementGeneration(BMVariant.m_fScale);
            oNew.BMId = this.BMId;
            oNew.Type = this.Type;
            oNew.ElementAdditionalInfo = this.ElementAdditionalInfo;
            oNew.ElementName = this.ElementName;
            oNew.Location = new NPointF(Location.X, Location.Y);

            return oNew;
        }
        #endregion

        #region Public members
        /// <summary>
        /// Type of generation (enumGenerationType).
        /// </summary>
        public int Type
        {
            get { return m_iType; }
            // Setting Type also updates the picture and the detail view permission.
            set
            {
                m_iType = value;
                SetType();
            }
        }

        /// <summary>
        /// No picture exists for generation units, so every type shows the placeholder. Wind and
        /// PV units have no detail view; all other types open one.
        /// </summary>
        private void SetType()
        {
            GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.nopic);

            switch (m_iType)
            {
                case BMConstants.GenerationType.Wind:
                case BMConstants.GenerationType.PV:
                    AllowShowDetailShape = false;
                    break;

                default:
                    AllowShowDetailShape = true;
                    break;
            }
        }

        /// <summary>
        /// Checks that the unit supplies a circuit of its kind, that an AC unit is fed by a coil,
        /// and that there is only one wind and one PV unit.
        /// </summary>
        /// <returns>Yes, if the warning shape is shown.</returns>
        public override bool CheckPlausibility()
        {
            // An element not placed directly on a layer is not checked and reports no warning.
            if (this.ParentNode is NLayer)
            {
                NLayer oParent = this.ParentNode as NLayer;
                // Connectable lets a unit be the source only towards circuits of its own kind, so
                // any outgoing connection supplies such a circuit.
                int iSupplied = oParent.Children(new FilterBMConnectionByFromID(BMId)).Count;
                int iFed = oParent.Children(new FilterBMConnectionByToID(BMId)).Count;

                int iSameType = 0;
                foreach (BMElementGeneration oUnit in oParent.Children(BMFilters.FilterBMElementGeneration))
                {
                    if (oUnit.Type == m_iType)
                    {
                        iSameType++;
                    }
                }

                string sMessage = "";
                switch (m_iType)
                {
                    // 1: a heat unit supplies neither a heat distribution circuit nor a technic
                    // circuit (heating coil, refrigerating machine, heat recovery).
                    case BMConstants.GenerationType.Heat:
                        if (iSupplied == 0)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_1");
                        break;

                    // 2: a DHW unit supplies no DHW distribution circuit.
                    case BMConstants.GenerationType.DHW:
                        if (iSupplied == 0)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_2");
                        break;

                    // 3: a cold unit supplies neither a cold nor a residential cold distribution
                    // circuit nor a cooling coil.
                    case BMConstants.GenerationType.Cold:
                        if (iSupplied == 0)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_3");
                        break;

                    // 4: an AC unit supplies neither an AC heat nor an AC cold distribution
                    // circuit.
                    // 8: an AC unit is fed by no technic circuit (heating or cooling coil), so it
                    // has nothing to heat or cool the air with.
                    case BMConstants.GenerationType.AC:
                        if (iSupplied == 0)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_4");
                        if (iFed == 0)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_8");
                        break;

                    // 5: an RV unit supplies no heat-recovery air distribution circuit.
                    case BMConstants.GenerationType.RV:
                        if (iSupplied == 0)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_5");
                        break;

                    // 6: there is more than one wind unit. Wind and PV units connect to nothing;
                    // a variant has at most one of each (see CheckForSingleton).
                    case BMConstants.GenerationType.Wind:
                        if (iSameType > 1)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_6");
                        break;

                    // 7: there is more than one PV unit.
                    case BMConstants.GenerationType.PV:
                        if (iSameType > 1)
                            sMessage += BMStaticMethods.GetLanguageString("PlausibilityGU_7");
                        break;
                }

                if (sMessage == "")
                {
                    InternalCriticalWarning = false;
                }
                else
                {
                    InternalCriticalWarning = true;
                }
                InternalWarningToolTip = sMessage;
                return ShowWarningShape;
            }

            return false;
        }
        #endregion

        #region Connection rules
        /// <summary>
        /// The mirror of the circuits' rules: a positive result lets the connection run from this
        /// unit to the circuit, a negative one from the circuit to this unit.
        /// </summary>
        /// <param name="oConnectTo">Object to be evaluated.</param>
        /// <returns>Connection direction, or NOT_CONNECTABLE.</returns>
        public override int Connectable(BMElement oConnectTo)
        {
            // Validity of base connection
            if (base.Connectable(oConnectTo) == NOT_CONNECTABLE)
                return NOT_CONNECTABLE;

            // Connectability to a distribution circuit: the unit supplies circuits of its own
            // kind, the pairs of BMElementDistribution.Connectable.
            if (oConnectTo.GetType() == typeof(BMElementDistribution))
            {
                BMElementDistribution oCircuit = (BMElementDistribution)oConnectTo;

                switch (Type)
                {
                    case BMConstants.GenerationType.Heat:
                        if (oCircuit.Type == BMElementDistribution.HEAT_SUPPLY)
                            return CONNECTABLE_NO_MESSAGE;
                        break;

                    case BMConstants.GenerationType.DHW:
                        if (oCircuit.Type == BMElementDistribution.DHW_SUPPLY)
                            return CONNECTABLE_NO_MESSAGE;
                        break;

                    case BMConstants.GenerationType.Cold:
                        if (oCircuit.Type == BMElementDistribution.COLD_SUPPLY
                            || oCircuit.Type == BMElementDistribution.HOUSE_COLD)
                            return CONNECTABLE_NO_MESSAGE;
                        break;

                    case BMConstants.GenerationType.AC:
                        if (oCircuit.Type == BMElementDistribution.AIR_CONDITIONING_COLD_SUPPLY
                            || oCircuit.Type == BMElementDistribution.AIR_CONDITIONING_HEAT_SUPPLY)
                            return CONNECTABLE_NO_MESSAGE;
                        break;

                    case BMConstants.GenerationType.RV:
                        if (oCircuit.Type == BMElementDistribution.AIR_CONDITIONING_HEAT_EXTRACT_SUPPLY)
                            return CONNECTABLE_NO_MESSAGE;
                        break;
                }

                return NOT_CONNECTABLE;
            }

            // Connectability to a technic circuit: the circuit's own rules decide, with the
            // direction turned round.
            if (oConnectTo.GetType() == typeof(BMElementTechnic))
            {
                return -oConnectTo.Connectable(this);
            }

            return NOT_CONNECTABLE;
        }
        #endregion
    }
    #endregion
}
