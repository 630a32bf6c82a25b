/*
 * Models a building zone as a diagram element. It holds a hidden image shape whose picture follows
 * the utilization profile key, and five coloured indicator shapes that show the static
 * conditioning level, the AC level and the DHW flag. Each of the three conditioning setters
 * re-runs SetConditioning, which finds the indicators by fixed child index, so the child order
 * built in InitShape must match the accessors. CheckPlausibility adds up the coverage shares of
 * incoming distribution connections per distribution type and raises a warning for each total that
 * misses 100. Connectable uses the same levels, profile and DHW flag to decide which distribution
 * types may be attached.
 */
using System;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using System.Drawing;
using Nevron.Collections;
using Nevron.Drawing;
using System.Windows.Forms;
using Nevron.Diagram.Shapes;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Nevron.Diagram.WinForm;
using System.Windows.Forms.VisualStyles;
using Nevron.Filters;
using Nevron.Diagram.Filters;
using System.Drawing.Drawing2D;


namespace BuildingModeller
{
    [Serializable]
    public class BMElementZone : BMElement
    {
        /// <summary>
        /// Child index of the first conditioning indicator. It equals the literal 6 used by
        /// SetConditioning and StaticHeatingShape, so the two must change together.
        /// </summary>
        private const int m_iFirstConditioningShape = 6;
        /// <summary>
        /// AC level; SetConditioning reads 0 to 3. Stays 0 until the setter runs, so a fresh zone
        /// shows no AC indicator.
        /// </summary>
        private int m_iACConditioning;
        /// <summary>
        /// Static level, 0 to 3 in SetConditioning and Connectable. Level 0 also hides the
        /// connector in ShowConnector when the AC level is 0 too.
        /// </summary>
        private int m_iStaticConditioning;
        /// <summary>
        /// When true, the orange DHW indicator shows, hot-water distributions may connect, and
        /// CheckPlausibility requires the hot-water coverage (fVC) to reach 100.
        /// </summary>
        private bool m_bDHW;
        /// <summary>
        /// Profile key that picks the zone image. A key equal to one of the two residential keys
        /// changes which coverages CheckPlausibility and Connectable require.
        /// </summary>
        private string m_strUtilizationProfile;
        /// <summary>
        /// Kept so the UtilizationProfile setter can swap its bitmap. While it is still null
        /// (before InitShape has run), the setter stores the key but changes no image.
        /// </summary>
        private NRectangleShape m_oImgShape;

        #region Conditioning levels
        /// <summary>
        /// Levels of StaticConditioning (enumConditioningByStaticSystems) and ACConditioning
        /// (enumAirConditioning). NONE_DEFINED is level 1 in both: a static level of 1 counts as
        /// heated, and an AC level of 1 (simple ventilation) takes the heat-recovery air supply.
        /// </summary>
        public const int NONE_DEFINED = 1;
        /// <summary>
        /// AC_ONLY and COOL_ONLY share the value 2, and AC_AND_MIXED and HEAT_COOL share 3, so the
        /// names alone cannot tell which property a number belongs to.
        /// </summary>
        public const int COOL_ONLY = 2;
        public const int HEAT_COOL = 3;
        public const int AC_ONLY = 2;
        public const int AC_AND_MIXED = 3;
        #endregion

        /// <summary>
        /// Builds the zone at scale 1.0 and turns off the detail shape.
        /// </summary>
        public BMElementZone()
        {
            this.InitShape( 1.0f );

            this.m_bAllowShowDetailShape = false;
        }

        /// <summary>
        /// Builds the zone at the given scale. The same factor scales the image rectangle and each
        /// indicator.
        /// </summary>
        public BMElementZone( float fScale) : base(fScale)
        {
            this.InitShape( fScale );

            this.m_bAllowShowDetailShape = false;
        }

        /// <summary>
        /// Builds a new zone at the current variant scale and copies the identifying and
        /// conditioning settings. The clone keeps the same BMId as this zone.
        /// </summary>
        public override BMElement ClonedElement()
        {
            BMElementZone oTemp = new BMElementZone(BMVariant.m_fScale);
            oTemp.BMId = this.BMId;
            oTemp.DHW = this.DHW;
            oTemp.ElementAdditionalInfo = this.ElementAdditionalInfo;
            oTemp.ElementName = this.ElementName;
            // Each conditioning setter calls SetConditioning, so after these three lines the
            // clone's indicators match the copied levels.
            oTemp.StaticConditioning = this.StaticConditioning;
            oTemp.ACConditioning = this.ACConditioning;
            // A new point is built from the coordinates, so later moves of the clone don't change
            // this zone's location value.
            oTemp.Location = new NPointF(this.Location.X, this.Location.Y);
            oTemp.UtilizationProfile = this.UtilizationProfile;
            return oTemp;
        }
         

        #region Private Methods

        /// <summary>
        /// Creates the Basis shapes.
        /// </summary>
        private void InitShape( float fScale )
        {
            // Default picture, also used by the setter's default case for any key it does not
            // know.
            Bitmap imgZone = Images._00_eigenes_nutzungsprofil;
          

            // Rectangle left at 15 and top at 10 plus a tenth of the shape height, with 70 percent
            // of the width. For example, with a height of 100 at scale 1, the top is 20 and the
            // height is 100 − (15 + 10) = 75.
            NRectangleShape zoneShape = new NRectangleShape(
               15 * fScale,
               (10 + BMElement.iShapeHeight * 0.10f) * fScale,
               0.7f * fScale * BMElement.iShapeWidth,
               (BMElement.iShapeHeight - (15 + BMElement.iShapeHeight * 0.10f)) * fScale);


            // Removes every shape element (such as ports) from the image rectangle.
            zoneShape.DestroyShapeElements(ShapeElementsMask.All);

            zoneShape.Protection = NAbilities.None;
            zoneShape.ResizeInAggregate = ResizeInAggregate.PropagateTransform;
            zoneShape.Style.StrokeStyle = new NStrokeStyle(0, Color.Transparent);
            zoneShape.Style.FillStyle = new NImageFillStyle(imgZone);
            // An interactivity style with an empty tooltip, so hovering the image shows no tooltip
            // text.
            zoneShape.Style.InteractivityStyle = new NInteractivityStyle("");
            zoneShape.RouteObstacleType = RouteObstacleType.BehindOnly;
            // Stored before it is added as a child so that the UtilizationProfile setter can reach
            // it.
            this.m_oImgShape = zoneShape;
            this.Shapes.AddChild(zoneShape);
            // The image starts hidden. The profile setter only swaps its bitmap and does not show
            // it.
            zoneShape.Visible = false;

            // Outline black, fill black at alpha 50 out of 255, roughly 20 percent opaque.
            this.Color = Color.Black;
            this.ColorFill = Color.FromArgb(50, Color.Black);

            // Indicators are added in a fixed order: red = static heating (index 6), orange = DHW
            // (7), blue = static cooling (8), green/red = AC heating (9), green/blue = AC cooling
            // (10). The accessors rely on this order.
            this.Shapes.AddChild(new BMConditioningShape(Color.Black, Color.Red, false, fScale, 1));    
            this.Shapes.AddChild(new BMConditioningShape(Color.Black, Color.Orange, false, fScale, 2)); 
            this.Shapes.AddChild(new BMConditioningShape(Color.Black, Color.Blue, false, fScale, 3));   
            this.Shapes.AddChild(new BMConditioningShape(Color.Green, Color.Red, false, fScale, 4));    
            this.Shapes.AddChild(new BMConditioningShape(Color.Green, Color.Blue, false, fScale, 5));   

            // The field is still null here, so the setter returns at its equality check and the
            // default bitmap set above stays in place.
            this.UtilizationProfile = null;
        }

        #endregion

        #region Public Properties
      
  
        /// <summary>
        /// Stores the profile key and shows the matching picture in the image shape.
        /// </summary>
        public string UtilizationProfile
        {
            get { return this.m_strUtilizationProfile; }
            set 
            {
                // Setting the same key again does nothing, so the bitmap is only swapped on a real
                // change.
                if (this.m_strUtilizationProfile == value)
                    return;
                this.m_strUtilizationProfile = value;

                if (this.m_oImgShape == null)
                    return;

                // Maps each known profile key to its picture. Any other value, null included,
                // falls to the default picture. The cast assumes the fill is still the
                // NImageFillStyle assigned in InitShape.
                switch (this.m_strUtilizationProfile)
                {
                    case "u01_Single_Office":                           (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._01g_einzelb             ;break;
                    case "u02_office_small":                            (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._02g_gruppenb            ;break;
                    case "u03_office_big":                              (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._03g_grossb              ;break;
                    case "u04_meeting_room":                            (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._04g_sitzung             ;break;
                    case "u05_counter_area":                            (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._05g_schalter            ;break;
                    case "u06_retail_store_no_cooling":                 (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._06g_kaufhaus            ;break;
                    case "u07_retail_store_with_cooling":               (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._07g_handel              ;break;
                    case "u08_classroom_school":                        (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._08g_klassenzi           ;break;
                    case "u09_auditorium":                              (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._09g_hoersaal            ;break;
                    case "u10_bed_room":                                (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._10g_bettenzi            ;break;
                    case "u11_hotel_room":                              (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._11g_hotelzi             ;break;
                    case "u12_canteen":                                 (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._12g_kantine             ;break;
                    case "u13_restaurant":                              (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._13g_restaurant          ;break;
                    case "u14_kitchen_in_nonresidental_buildings":      (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._14g_kueche              ;break;
                    case "u15_kitchen_prearrangement_storage":          (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._15g_vorbereitung        ;break;
                    case "u16_toilet_sanitary_facilities":              (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._16g_wc                  ;break;
                    case "u17_miscellaneous_lounge":                    (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._17g_aufenthalt          ;break;
                    case "u18_auxiliary_spaces":                        (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._18g_nebenfl             ;break;
                    case "u19_circulation_area":                        (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._19g_verkehrsfl          ;break;
                    case "u20_storage_plant_archive":                   (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._20g_lager               ;break;
                    case "u21_computer_centre":                         (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._21g_rechenzentrum       ;break;
                    case "u22_workshop_assembly_production":            (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._22g_werkstatt           ;break;
                    case "u23_spectator_area":                          (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._23g_zuschauer           ;break;
                    case "u24_foyer":                                   (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._24g_foyer               ;break;
                    case "u25_stage":                                   (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._25g_buehne              ;break;
                    case "u26_fair_congress":                           (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._26g_messe               ;break;
                    case "u27_exhibition_room_museum":                  (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._27g_ausstellung          ;break;
                    case "u28_library_reading_room":                    (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._28g_lesesaal             ;break;
                    case "u29_library_freehand":                        (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._29g_freihand             ;break;
                    case "u30_library_repository":                      (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._30g_magazin              ;break;
                    case "u31_sports_hall":                             (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._31g_turnhalle            ;break;
                    case "u32_parking_garage_private_office_use":       (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._32g_parkhaus1            ;break;
                    case "u33_parking_garage_public_use":               (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._33g_parkhaus2            ;break;
                    case "w01_ResidentialBuilding_EFH":                 (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images.w01g_efh          ;break;
                    case "w02_ResidentialBuilding_MFH":                 (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images.w02g_mfh            ;break;
                    case "u22_1_CommercialAndIndustrialHall_RoughWork": (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._22_1g_halle_grob   ;break;
                    case "u22_2_CommercialAndIndustrialHall_FineWork":  (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._22_2g_halle_fein   ;break;
                    case "u34_Sauna":                                   (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._34g_sauna              ;break;
                    case "u35_FitnessRoom":                             (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._35g_fitness            ;break;
                    case "u36_Laboratory":                              (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._36g_labor              ;break;
                    case "u37_ExaminationAndTreatmentRooms":            (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._37g_untersuchung       ;break;
                    case "u38_SpecialCare":                             (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._38g_spezialpflege       ;break;
                    case "u39_CorridorsOfGeneralCareAreas":             (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._39g_flur_pflege         ;break;
                    case "u40_DoctorsSurgeriesAndTreatmentInstitutions":(this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._40g_arztpraxis         ;break;
                    case "u41_StorehousesAndLogisticsBuildings":        (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._41g_logistik           ;break;
                    // Unknown keys and null get the generic picture, which matches the one set at
                    // construction.
                    default:                                            (this.m_oImgShape.Style.FillStyle as NImageFillStyle).Bitmap = Images._00_eigenes_nutzungsprofil ;break;
                    
                }
            }
        }
        /// <summary>
        /// AC level, 0 to 3. Every set refreshes the indicators, even when the value is unchanged.
        /// </summary>
        public int ACConditioning
        {
            get { return this.m_iACConditioning; }
            set 
            { 
                // The field is set before the refresh because SetConditioning reads the fields,
                // not the properties.
                this.m_iACConditioning = value;
                this.SetConditioning();
            }
        }
        /// <summary>
        /// Static level, 0 to 3. As with the AC level, each set re-runs SetConditioning.
        /// </summary>
        public int StaticConditioning
        {
            get { return this.m_iStaticConditioning; }
            set 
            { 
                this.m_iStaticConditioning = value;
                this.SetConditioning();
            }
        }

        /// <summary>
        /// Domestic hot water flag. Setting it refreshes the indicators, so the orange shape
        /// follows the flag at once.
        /// </summary>
        public bool DHW
        {
            get { return this.m_bDHW; }
            set
            {
                this.m_bDHW = value;
                this.SetConditioning();
            }
        }

        /// <summary>
        /// Checks that the coverage shares connected to this zone add up to 100 for each category
        /// the zone needs. It updates the warning state and tooltip, then returns ShowWarningShape.
        /// A zone whose parent is not an NLayer returns false and its warning state is left
        /// unchanged.
        /// </summary>
        public override bool CheckPlausibility()
        {
            #region ConnectionCheck
           
           
            if (this.ParentNode is NLayer)
            {
                NLayer EnergyLayer = this.ParentNode as NLayer;
                // Collects the connections in the same layer selected by this zone's BMId.
                NNodeList NAllBMConnections = EnergyLayer.Children((INFilter)new FilterBMConnectionByToID(this.BMId));
                float fDC = 0;
                float fHC = 0;
                float fVC = 0;
                float fLC = 0;
                float fGC = 0;
                float fSGC = 0;

                // Each matching connection must start at a distribution element. Anything else
                // throws rather than being skipped, so one bad connection stops the whole check.
                foreach (BMConnection tempConnection in NAllBMConnections)
                {
                    if (tempConnection.FromShape == null)
                        throw new System.Exception("CheckPlausibility : Connection endpoint = null");
                    if (!(tempConnection.FromShape is BMElementDistribution))
                        throw new System.Exception("CheckPlausibility : Zone connected to Element != Distribution");

                    // A connection without a coverage list adds nothing, so its category total
                    // stays short unless it is forced to 100 later.
                    if (tempConnection.Coverages != null)
                    {
                        // Sums the coverage shares of each connection into a bucket chosen by the
                        // distribution's Type. Types 2 and 6 both add to fHC, and types outside
                        // 0–6 are ignored. Example: two warm-air (type 0) connections with shares
                        // 60 and 40 give fDC = 100.
                        switch ((tempConnection.FromShape as BMElementDistribution).Type)
                        {
                            case 3: // ceiling cooling
                                foreach (Coverage tempCover in tempConnection.Coverages) fGC += tempCover.fCoverage;
                                break;
                            case 4: // Flushing system
                                foreach (Coverage tempCover in tempConnection.Coverages) fLC += tempCover.fCoverage;
                                break;
                            case 1: // Hot water
                                foreach (Coverage tempCover in tempConnection.Coverages) fVC += tempCover.fCoverage;
                                break;
                            case 2: // chilled ceilings
                                foreach (Coverage tempCover in tempConnection.Coverages) fHC += tempCover.fCoverage;
                                break;
                            // Type 6 has no label but adds to the same bucket as type 2.
                            case 6:
                                foreach (Coverage tempCover in tempConnection.Coverages) fHC += tempCover.fCoverage;
                                break;
                            case 0: // Warm air
                                foreach (Coverage tempCover in tempConnection.Coverages) fDC += tempCover.fCoverage;
                                break;
                            case 5: // Floor heating
                                foreach (Coverage tempCover in tempConnection.Coverages) fSGC += tempCover.fCoverage;
                                break;
                        }
                    }
                }

                // After summing, each category the zone doesn't need is forced to 100 so it can't
                // warn. Static level 0 needs neither fDC nor fHC. Level 1 leaves only fDC to
                // check, level 2 only fHC, and level 3 checks both.
                if (this.StaticConditioning == 0)
                {
                    fDC = 100;
                    fHC = 100;
                }

                // HC is a synonym for C => connected to heating
                if (this.StaticConditioning == 1)
                {
                    fHC = 100;
                }
                // HC is a synonym for C => connected to cooling
                if (this.StaticConditioning == 2)
                {
                    fDC = 100;
                }

                // AC level 2 leaves fLC and fSGC to check (fSGC is forced again below for
                // non-residential zones). Level 3 forces nothing here.
                if (this.ACConditioning == 2)
                {
                    fGC = 100;
                }

                // ac to nothing means that all equal 100
                if (this.ACConditioning == 0 || this.ACConditioning == 1)
                {
                    // AC levels 0 and 1 need none of the AC-side coverages.
                    fGC = 100;
                    fLC = 100;
                    fSGC = 100;
                }

                // residental buildings do not have this coverages.
                if (this.UtilizationProfile == "w01_ResidentialBuilding_EFH" || this.UtilizationProfile == "w02_ResidentialBuilding_MFH")
                {
                    // For residential profiles the ceiling and flushing buckets are not checked,
                    // so floor heating (fSGC) is the only AC-side total left when the AC level is
                    // 2 or 3.
                    fGC = 100;
                    fLC = 100;
                }
                else
                {
                    // For any other profile the floor-heating bucket is not checked, so fGC and
                    // fLC remain when the AC level is 3.
                    fSGC = 100;
                }

                // Without DHW, the hot-water total doesn't need to reach 100.
                if (!this.DHW)
                {                    
                    fVC = 100;                    
                }


                #region Warning

                // The checks compare with 100 after rounding to the one decimal the shares are
                // entered with, so totals above 100 warn too. Example: 60 + 50 = 110 fails the check.
                string ttip = "";
                // Each failed category appends its own localized message. fLC and fSGC share one
                // message. Example: static level 3 with fDC = 100 and fHC = 70 adds only
                // PlausibilityZone_5.
                if(Math.Round(fVC, 1) != 100)
                    ttip+= BMStaticMethods.GetLanguageString("PlausibilityZone_1");
                if(Math.Round(fGC, 1) !=100)
                    ttip += BMStaticMethods.GetLanguageString("PlausibilityZone_2");
                if (Math.Round(fLC, 1) != 100 || Math.Round(fSGC, 1) != 100)
                    ttip += BMStaticMethods.GetLanguageString("PlausibilityZone_3");
                if (Math.Round(fDC, 1) != 100)
                    ttip += BMStaticMethods.GetLanguageString("PlausibilityZone_4");
                if (Math.Round(fHC, 1) != 100)
                    ttip += BMStaticMethods.GetLanguageString("PlausibilityZone_5");

                // Any message at all marks the warning as critical. An empty tooltip clears it.
                if (ttip == "")
                    this.InternalCriticalWarning = false;
                else
                {
                    this.InternalCriticalWarning = true;                    
                }
                // The tooltip is written even when it is empty, so an earlier warning's text is
                // cleared once every total reaches 100.
                this.InternalWarningToolTip = ttip;



               #endregion
                // Returns the base ShowWarningShape value, read after the warning state above has
                // been set.
                return this.ShowWarningShape;
            }

            else
                return false;
            #endregion
        }
        #endregion
        #region Support Methods
   
        /// <summary>
        /// Rebuilds the indicators from the three fields. It first hides every child from index 6
        /// onward, then shows only what the current levels call for, so the result never depends on
        /// earlier calls.
        /// </summary>
        private void SetConditioning()
        {
           
            // ChildrenCount(null) counts all children, so this also hides any child added after
            // the five indicators.
            for (int iCount = 6; iCount < this.Shapes.ChildrenCount(null); iCount++)
            {
                (this.Shapes.GetChildAt(iCount) as NShape).Visible = false;
            }
            // AC level 3 shows both AC indicators. Level 2 shows only the green/red one. Levels 0,
            // 1 and any other value show none.
            switch (this.m_iACConditioning)
            {
                case 3:
                    this.ACHeatingShape.Visible = true;
                    this.ACCoolingShape.Visible = true;
                    break;

                case 2:
                    this.ACHeatingShape.Visible = true;
                    break;
                
                case 1:
                    
                    break;
                case 0:
                    break;
                
            }

            // Static level 3 shows heating and cooling, 2 shows only cooling, and 1 shows only
            // heating. Level 0 or any other value shows neither.
            switch (this.m_iStaticConditioning)
            {
                case 3:
                    this.StaticHeatingShape.Visible = true;
                    this.StaticCoolingShape.Visible = true;
                    break;

                case 2:
                    this.StaticCoolingShape.Visible = true;
                    break;

                case 1:
                    this.StaticHeatingShape.Visible = true;
                    break;
                case 0:
                    break;

            }
            // The DHW indicator is shown independently of both levels.
            if (this.m_bDHW == true)
                this.DHWShape.Visible = true;
        }
        #endregion

        #region Shape Accessors
        /// <summary>
        /// Index 5 is the position the image rectangle is expected to take among the element's
        /// children.
        /// </summary>
        internal override NRectangleShape GetGraphicsShape()
        {
            return this.Shapes.GetChildAt(5) as NRectangleShape;
        }

        /// <summary>
        /// Red indicator, the first one added in InitShape. The `as` cast returns null if the child
        /// at this index is not a BMConditioningShape.
        /// </summary>
        internal BMConditioningShape StaticHeatingShape
        {
            get { return this.Shapes.GetChildAt(6) as BMConditioningShape; }
        }
        internal BMConditioningShape StaticCoolingShape
        {
            get { return this.Shapes.GetChildAt(8) as BMConditioningShape; }
        }
        /// <summary>
        /// The orange DHW indicator sits at index 7, between the two static indicators, because it
        /// is added second.
        /// </summary>
        internal BMConditioningShape DHWShape
        {
            get { return this.Shapes.GetChildAt(7) as BMConditioningShape; }
        }
        /// <summary>
        /// The AC indicators come last: index 9 is green/red, index 10 is green/blue.
        /// </summary>
        internal BMConditioningShape ACHeatingShape
        {
            get { return this.Shapes.GetChildAt(9) as BMConditioningShape; }
        }
        internal BMConditioningShape ACCoolingShape
        {
            get { return this.Shapes.GetChildAt(10) as BMConditioningShape; }
        }

        #endregion Shape Accessors
        /// <summary>
        /// The connector is forced off for a zone with no static and no AC conditioning. In every
        /// other case the request goes to the base class.
        /// </summary>
        public override bool ShowConnector
        {
            get
            {
                return this.m_bShowBMConnector;
            }
            set
            {
                // Both levels at 0 hide the connector shape and clear the flag, whatever value was
                // requested.
                if (this.ACConditioning == 0 && this.StaticConditioning == 0)
                {
                    this.m_bShowBMConnector = false;
                    GetConnectorShape().Visible = false;
                    return;
                }
                    base.ShowConnector = value;
            }  
        }

        /// <summary>
        /// Returns 0 whenever the base check returns 0. Otherwise only a BMElementDistribution of
        /// exactly that type can get −1, decided by the DHW flag, then the static level, then the
        /// AC level and profile. Every other case returns 0.
        /// </summary>
        public override int Connectable(BMElement oConnectTo)
        {
            // The base verdict comes first, so a 0 from it can't be overridden here.
            if(base.Connectable(oConnectTo) == 0)
                return 0;
            // all element except the distribution type like generators, stores or connectors and zones are not connectable.

            if (oConnectTo.GetType() == typeof(BMElementDistribution))
            {
                // The check compares exact types, so an element of a class derived from
                // BMElementDistribution falls through to 0.
                BMElementDistribution CheckMe = (BMElementDistribution)(BMElement)oConnectTo;
                // With DHW on, a hot-water distribution returns −1 before any level is read.
                if (this.m_bDHW == true && CheckMe.Type == (int)eBMDistributionTypes.HotWater)
                    return -1;
                // A static level of 0 goes on to the AC rules, like any level outside 1–3.
                switch (this.StaticConditioning)
                {
                    
                    // Static levels 1 to 3 return inside their case, so the AC rules below are
                    // only reached when the static level is 0 or out of range.
                    case 0:
                        goto default;
                    case 1: // heating
                        if (CheckMe.Type == (int)eBMDistributionTypes.WarmAir)
                            return -1;
                        return 0;
                    case 2: // cooling
                        if(CheckMe.Type == (int)eBMDistributionTypes.ChilledCeilings)
                            return -1;
                        return 0;
                    case 3: // both
                        if (CheckMe.Type == (int)eBMDistributionTypes.ChilledCeilings || CheckMe.Type == (int)eBMDistributionTypes.WarmAir)
                            return -1;
                        return 0;
                    // Example: static 0, AC 2, profile "u01_Single_Office". A flushing-system
                    // distribution returns −1, while a floor distribution returns 0.
                    default:
                        switch(this.ACConditioning)
                        {
                            // Non-residential zones accept flushing-system and ceiling-cooling
                            // distributions. Residential zones accept only floor distributions.
                            case 3: //heating & cooling
                                if (UtilizationProfile != "w01_ResidentialBuilding_EFH" && UtilizationProfile != "w02_ResidentialBuilding_MFH")
                                {
                                    if (CheckMe.Type == (int)eBMDistributionTypes.FlushingSystem || CheckMe.Type == (int)eBMDistributionTypes.CeilingCooling)
                                        return -1;
                                    return 0;
                                }
                                else
                                {
                                    if (CheckMe.Type == (int)eBMDistributionTypes.Floor)
                                        return -1;
                                    return 0;
                                
                                }

                            // Like level 3, except that non-residential zones accept only the
                            // flushing system.
                            case 2: // cooling
                                if (UtilizationProfile != "w01_ResidentialBuilding_EFH" && UtilizationProfile != "w02_ResidentialBuilding_MFH")
                                {
                                    
                                    if (CheckMe.Type == (int)eBMDistributionTypes.FlushingSystem)
                                        return -1;
                                    return 0;
                                }
                                else
                                {
                                    if (CheckMe.Type == (int)eBMDistributionTypes.Floor)
                                        return -1;
                                    return 0;

                                }
                                
                            // Only residential zones accept a distribution here (floor). Every
                            // other profile returns 0.
                            case 1: // heating
                                if (UtilizationProfile == "w01_ResidentialBuilding_EFH" || UtilizationProfile == "w02_ResidentialBuilding_MFH")
                                {
                                    if (CheckMe.Type == (int)eBMDistributionTypes.Floor)
                                        return -1;
                                    return 0;
                                }
                                return 0;
                        }
                        // Reached for AC level 0 or any level without a case. It leads to the
                        // final return of 0.
                        break;
                }
                
            }
            // Also the result for elements that are not distributions.
            return 0;
        }
    }
}
