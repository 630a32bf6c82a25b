/*
 * A diagram element for one kind of energy distribution circuit, whose integer Type picks both the
 * picture drawn inside it and the rules for what it may be wired to. Construction adds an image
 * rectangle and then applies the picture for the current Type, and later Type changes repaint
 * through the same path. Connectable decides links to zones by the zone's conditioning, hot water
 * flag and utilization profile, and links to generation units by the unit's Type code.
 * CheckPlausibility sums the coverage shares on incoming connections and raises a warning when
 * they don't reach 100 or when nothing leaves the element.
 */
using System;

using System.Drawing;

using Nevron.GraphicsCore;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.Presentation;

namespace BuildingModeller
{
	#region Energy Medium Class
	/// <summary>Shape of a type of energy distribution</summary>
	[Serializable]
	public class BMElementDistribution : BMElement
	{
        #region Members
        /// <summary>
        /// Backing value for Type. It starts at 0, so a new element behaves as HEAT_SUPPLY until
        /// Type is set.
        /// </summary>
        private int m_iType;
        #endregion

        #region Distribution types
        /// <summary>
        /// Values of Type (enumDistributionType).
        /// </summary>
        public const int HEAT_SUPPLY = 0;
        public const int DHW_SUPPLY = 1;
        public const int COLD_SUPPLY = 2;
        public const int AIR_CONDITIONING_COLD_SUPPLY = 3;
        public const int AIR_CONDITIONING_HEAT_SUPPLY = 4;
        public const int AIR_CONDITIONING_HEAT_EXTRACT_SUPPLY = 5;
        /// <summary>
        /// HOUSE_COLD shares COLD_SUPPLY's picture and generation code, but only residential zones
        /// accept it.
        /// </summary>
        public const int HOUSE_COLD = 6;
        #endregion

        #region Constructor
        public BMElementDistribution() : base()
        {
            // SetType must run after InitImageShape because it paints the shape that
            // GetGraphicsShape finds among the children. With Type still 0, the placeholder
            // picture is replaced at once by the heat supply picture.
            InitImageShape(1f);
            Color = System.Drawing.Color.DarkGray;
            ColorFill = System.Drawing.Color.FromArgb(50, System.Drawing.Color.DarkGray);
            SetType();

            m_bAllowShowDetailShape = false;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but the image rectangle is laid out at the
        /// given scale.
        /// </summary>
        public BMElementDistribution(float fScale) : base(fScale)
        {
            InitImageShape(fScale);
            Color = System.Drawing.Color.DarkGray;
            ColorFill = System.Drawing.Color.FromArgb(50, System.Drawing.Color.DarkGray);
            SetType();

            m_bAllowShowDetailShape = false;
        }

        /// <summary>
        /// With H and W as the base shape height and width, the rectangle starts 15·scale from the
        /// left and (10 + 0.1·H)·scale from the top, and is 0.7·W·scale wide. Its bottom edge lands
        /// at (10 + 0.1·H + H − 15 − 0.1·H)·scale = (H − 5)·scale.
        /// </summary>
        private void InitImageShape(float fScale)
        {
            System.Drawing.Bitmap oPic = Images.nopic;
            NRectangleShape oDetailShape = new NRectangleShape(15*fScale, 
                                (10 + BMElement.iShapeHeight * 0.1f) * fScale, 
                                0.7f*fScale*BMElement.iShapeWidth,
                                (BMElement.iShapeHeight - (15 + BMElement.iShapeHeight * 0.1f))*fScale);
            // Removing the label, highlight, connection and handle elements keeps the picture from
            // carrying text, glue points or resize handles of its own.
            oDetailShape.DestroyShapeElements(ShapeElementsMask.Label | ShapeElementsMask.Highlight | ShapeElementsMask.ShapeConnection | ShapeElementsMask.Handle);
            oDetailShape.Protection = new NAbilities();
            oDetailShape.ResizeInAggregate = ResizeInAggregate.None;
            oDetailShape.Style.StrokeStyle = new NStrokeStyle(0, Color.Transparent);
            // Placeholder picture until SetType assigns the fill of the shape returned by
            // GetGraphicsShape.
            oDetailShape.Style.FillStyle = new NImageFillStyle(oPic);
            oDetailShape.Style.InteractivityStyle = new NInteractivityStyle("");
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
            // Finds the picture by position, so SetType, and through it both constructors, depend
            // on the child at index 5 of Shapes being a rectangle shape. Any other child there
            // makes this return null.
            return this.Shapes.GetChildAt(5) as Nevron.Diagram.NRectangleShape;
        }

        /// <summary>
		/// Gets a cloned version of the element.
		/// </summary>
		/// <returns>Cloned node.</returns>
		public override BMElement ClonedElement()
		{
            // The clone is built at the variant-wide scale BMVariant.m_fScale. Setting Type
            // afterwards reruns SetType, so the clone shows the same picture as the source.
            BMElement oNewNode = new BMElementDistribution(BMVariant.m_fScale);
            oNewNode.BMId = this.BMId;
            (oNewNode as BMElementDistribution).Type = (this as BMElementDistribution).Type;
            oNewNode.ElementAdditionalInfo = this.ElementAdditionalInfo;
            oNewNode.ElementName = this.ElementName;
            oNewNode.Location = new NPointF(Location.X, Location.Y);

			return oNewNode;
		}
        #endregion

        #region Public members
        /// <summary>
        /// Indicator for consisting type of distribution.
        /// </summary>
        public int Type
        {
            get { return m_iType; }
            set 
            {
                // Every assignment repaints the picture, even when the value does not change.
                m_iType = value;
                SetType();
            }
        }

        /// <summary>
        /// Sets the image pane to the right pic.
        /// </summary>
        private void SetType()
        {
            // Each known type maps to one picture. HOUSE_COLD reuses the cold supply picture, and
            // both air conditioning heat types share one picture. A value outside 0 to 6 matches
            // no case and leaves the current fill as it is.
            switch (m_iType)
            {
                case HEAT_SUPPLY:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_waerme2);
                    return;

                case DHW_SUPPLY:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_tww2);
                    return;

                case COLD_SUPPLY:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_kaelte2);
                    return;

                case HOUSE_COLD:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_kaelte2);
                    return;

                case AIR_CONDITIONING_COLD_SUPPLY:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_luft_k2);
                    return;

                case AIR_CONDITIONING_HEAT_EXTRACT_SUPPLY:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_luft_w2);
                    return;

                case AIR_CONDITIONING_HEAT_SUPPLY:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.vert_kr_luft_w2);
                    break;
            }
        }
	
        /// <summary>
        /// Checks, if heating of cooling can be provided from this element.
        /// </summary>
        /// <returns>Yes, if demand is covered.</returns>
        public override bool CheckPlausibility()
        {
            // Only elements placed directly on a layer are checked. Otherwise the warning state
            // and tooltip stay untouched and false is returned.
            if (this.ParentNode is NLayer)
            {
                NLayer oParent = this.ParentNode as NLayer;
                // Incoming connections are found by their target ID and carry the coverage shares
                // this element receives.
                NNodeList aConn = oParent.Children(new FilterBMConnectionByToID(BMId));

                float fCoverage = 0;
                // Example: two incoming connections with shares 60 and 40 sum to 100 and pass,
                // while a single share of 60 adds the second message. A connection with null
                // Coverages adds nothing.
                foreach (BMConnection oConn in aConn)
                {
                    if (oConn.Coverages != null)
                    {
                        foreach (Coverage sCoverage in oConn.Coverages)
                        {
                            fCoverage += sCoverage.fCoverage;
                        }
                    }
                }

                string sMessage = "";
                // Having no outgoing connection is reported too. Both messages can be appended,
                // and either one alone makes the warning critical.
                if (oParent.Children(new FilterBMConnectionByFromID(BMId)).Count == 0)
                {
                    sMessage += BMStaticMethods.GetLanguageString("PlausibilityDC_1");
                }
                // The sum is rounded to the one decimal the shares are entered with, so 99.99999
                // counts as 100.
                if (Math.Round(fCoverage, 1) != 100)
                {
                    sMessage += BMStaticMethods.GetLanguageString("PlausibilityDC_2");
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
                // The warning state and tooltip are updated before the base ShowWarningShape value
                // is returned.
                return ShowWarningShape;
            }

            return false;
        }
        #endregion

        #region Connection rules
        /// <summary>
        /// Checks connectabilty to number of elements.
        /// </summary>
        /// <param name="oConnectTo">Object to be evaluated.</param>
        /// <returns>Number of connectable elements.</returns>
        public override int Connectable(BMElement oConnectTo)
        {
            // Validity of base connection
            if (base.Connectable(oConnectTo) == NOT_CONNECTABLE)
                return NOT_CONNECTABLE;

            // Connectability to a zone
            if (oConnectTo.GetType() == typeof(BMElementZone))
            {
                // For a zone the answer is only ever CONNECTABLE_NO_MESSAGE or NOT_CONNECTABLE.
                // Each Type has its own test, and a failed test falls through to the final
                // NOT_CONNECTABLE. The two literal profile strings separate residential zones from
                // all others.
                BMElementZone oZone = (BMElementZone)oConnectTo;

                // Validity of DHW
                if (oZone.DHW && Type == DHW_SUPPLY)
                {
                    return CONNECTABLE_NO_MESSAGE;
                }

                // Validity of heat supply
                if (Type == HEAT_SUPPLY)
                {
                    // Heat supply also accepts zones whose static conditioning is not defined at
                    // all.
                    if (oZone.StaticConditioning == BMElementZone.HEAT_COOL
                        || oZone.StaticConditioning == BMElementZone.NONE_DEFINED)
                    {
                        return CONNECTABLE_NO_MESSAGE;
                    }
                }

                // Validity of cold supply
                if (Type == COLD_SUPPLY)
                {
                    if (oZone.StaticConditioning == BMElementZone.HEAT_COOL
                        || oZone.StaticConditioning == BMElementZone.COOL_ONLY)
                    {
                        // Residential zones are refused here and left to HOUSE_COLD. A null
                        // profile counts as non-residential because the string inequality is true
                        // for null. Example: a HEAT_COOL zone with the w01 profile fails this test
                        // but passes the HOUSE_COLD one.
                        if (oZone.UtilizationProfile != "w01_ResidentialBuilding_EFH"
                            && oZone.UtilizationProfile != "w02_ResidentialBuilding_MFH")
                        {
                            return CONNECTABLE_NO_MESSAGE;
                        }
                    }
                }

                // Residence Cold supply
                if (Type == HOUSE_COLD && oZone.UtilizationProfile != null)
                {
                    // The null check in the condition above is needed here, because Equals is
                    // called on the profile itself.
                    if (oZone.UtilizationProfile.Equals("w01_ResidentialBuilding_EFH")
                        || oZone.UtilizationProfile.Equals("w02_ResidentialBuilding_MFH"))
                    {
                        if (oZone.StaticConditioning == BMElementZone.HEAT_COOL
                            || oZone.StaticConditioning == BMElementZone.COOL_ONLY)
                        {
                            return CONNECTABLE_NO_MESSAGE;
                        }
                    }
                }

                // Cold supply AC
                if (Type == AIR_CONDITIONING_COLD_SUPPLY)
                {
                    // Air conditioning cold supply needs a non-residential zone with AC_AND_MIXED.
                    // The heat supply test below also accepts AC_ONLY.
                    if (oZone.UtilizationProfile != "w01_ResidentialBuilding_EFH"
                        && oZone.UtilizationProfile != "w02_ResidentialBuilding_MFH"
                        && oZone.ACConditioning == BMElementZone.AC_AND_MIXED)
                    {
                        return CONNECTABLE_NO_MESSAGE;
                    }
                }

                // Heat supply AC
                if (Type == AIR_CONDITIONING_HEAT_SUPPLY)
                {
                    if (oZone.UtilizationProfile != "w01_ResidentialBuilding_EFH"
                        && oZone.UtilizationProfile != "w02_ResidentialBuilding_MFH"
                        && (oZone.ACConditioning == BMElementZone.AC_ONLY
                        || oZone.ACConditioning == BMElementZone.AC_AND_MIXED))
                    {
                        return CONNECTABLE_NO_MESSAGE;
                    }
                }

                // AC recovery heat supply
                if (Type == AIR_CONDITIONING_HEAT_EXTRACT_SUPPLY)
                {
                    // Unlike the other air conditioning types, heat extract supply is accepted
                    // only by residential zones, and only with AC_ONLY or no AC conditioning
                    // defined.
                    if (oZone.UtilizationProfile == "w01_ResidentialBuilding_EFH"
                        || oZone.UtilizationProfile == "w02_ResidentialBuilding_MFH")
                    {
                        if (oZone.ACConditioning == BMElementZone.AC_ONLY
                            || oZone.ACConditioning == BMElementZone.NONE_DEFINED)
                        {
                            return CONNECTABLE_NO_MESSAGE;
                        }
                    }
                }



                return NOT_CONNECTABLE;
            }

            // Connectability to a central unit
            if (oConnectTo.GetType() == typeof(BMElementGeneration))
            {
                // A generation unit is accepted as this element's input when its Type equals the
                // fixed code paired with this distribution type. COLD_SUPPLY and HOUSE_COLD share
                // one code, and so do the two air conditioning types that test against 3.
                BMElementGeneration oUnit = (BMElementGeneration)oConnectTo;

                switch (Type)
                {
                    case AIR_CONDITIONING_HEAT_SUPPLY:
                        {
                            if (oUnit.Type == 3)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    case AIR_CONDITIONING_HEAT_EXTRACT_SUPPLY:
                        {
                            if (oUnit.Type == 4)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    case COLD_SUPPLY:
                        {
                            if (oUnit.Type == 2)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    case HOUSE_COLD:
                        {
                            if (oUnit.Type == 2)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    case HEAT_SUPPLY:
                        {
                            if (oUnit.Type == 0)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    case DHW_SUPPLY:
                        {
                            if (oUnit.Type == 1)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    case AIR_CONDITIONING_COLD_SUPPLY:
                        {
                            if (oUnit.Type == 3)
                            {
                                return IS_INPUT;
                            }
                            break;
                        }

                    default:
                        // Reached only for a Type outside the seven defined values.
                        return NOT_CONNECTABLE;
                }

                return NOT_CONNECTABLE;
            }

            // Any element that is neither a zone nor a generation unit is refused. Because the
            // checks compare exact runtime types, subclasses of those two types are refused as
            // well.
            return NOT_CONNECTABLE;
        }
        #endregion
	}
	#endregion
}
