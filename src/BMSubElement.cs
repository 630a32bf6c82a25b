/*
 * Shows one sub-element in a Nevron diagram as a coloured frame holding an image, as a subclass of
 * BMElement. Each constructor builds a hidden, non-interactive image rectangle scaled by a factor
 * and adds it as a child shape. Type then sets the outline colour, the translucent fill and the
 * Unique flag. Configuration picks the image's bitmap from a fixed set of strings, and Icon sets
 * it directly. The overrides report 0 from Connectable for any element, always keep the connector
 * and warning shapes hidden, and let the edit shape follow its flag.
 */
using System;
using System.Drawing;


using Nevron.Diagram;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
    #region Class BMSubElement

    [Serializable()]
	public class BMSubElement : BMElement
	{
		/// <summary>
		/// Raw integer behind Type; the Type setter turns it into colours and the Unique flag. The
		/// constructor replaces the default 0 with 1.
		/// </summary>
		private int m_iType = 0;
		private string m_strConfiguration;

        /// <summary>
        /// Only the Type setter writes this, so Unique is read-only from outside.
        /// </summary>
        private bool m_bUnique = false;
        private bool m_bCombined = false;

		/// <summary>
		/// The image child made in InitShape. Icon and Configuration cast its fill style to
		/// NImageFillStyle, so its fill must stay an image fill.
		/// </summary>
		private NRectangleShape m_oImgShape;

        #region Sub-element types
        /// <summary>
        /// Values of Type (enumBMSubElementTypes), as passed to the host's CreateSubElement.
        /// </summary>
        public enum BMSubElementType
        {
            HEATSTORE = 1,
            HEATGEN = 2,
            COLDGEN = 3,
            PRIMARY = 4,
            RECOOLING = 5,
            DHWGEN = 6,
            DHWSTORE = 7
        }
        #endregion


        /// <summary>
        /// Uses the shared scale BMVariant.m_fScale; the other constructor takes an explicit factor
        /// instead.
        /// </summary>
        public BMSubElement()
		{
            InitShape(BMVariant.m_fScale);
		}


		public BMSubElement(float fScale)
		{
            InitShape(fScale);
		}


		private void InitShape(float fScale)
		{
            m_bAllowShowDetailShape = false;

			// Setting Type first gives the element its colours and Unique flag before any shape
			// work; 1 means a black outline and Unique true.
			this.Type = 1; // Speisung

            // Bild für Erzeuger- und Speicher-Typen
			NRectangleShape oImgShape = new NRectangleShape(	15 * fScale,
                                                                (10 + BMElement.iShapeHeight * 0.1f) * fScale,
																0.7f * fScale * BMElement.iShapeWidth, 
                                                                (BMElement.iShapeHeight - (15 + BMElement.iShapeHeight * 0.1f)) * fScale);
			// The rectangle just built sits 15 units in from the left and is 70% of the element
			// width wide. For example, with iShapeHeight 100 and fScale 1 its top is 10 + 10 = 20
			// and its height is 100 - (15 + 10) = 75. Every term is multiplied by fScale, so
			// fScale 2 doubles all four values.
			oImgShape.DestroyShapeElements(ShapeElementsMask.All); // Schatten entfernen
			oImgShape.Protection = new NAbilities(0);
            // The image follows its parent aggregate when the element is moved or resized.
            oImgShape.ResizeInAggregate = ResizeInAggregate.RepositionAndResize;
			oImgShape.Style.StrokeStyle = new NStrokeStyle(0f, Color.Transparent);
			// The image starts as the nopic bitmap until Configuration or Icon replaces it.
			oImgShape.Style.FillStyle = new NImageFillStyle(Images.nopic);
            oImgShape.Style.InteractivityStyle = new NInteractivityStyle("");
            
            // GetGraphicsShape finds this child by position 5, not through m_oImgShape, so it
            // relies on the order in which children are added.
            this.Shapes.AddChild(oImgShape);
			// Hidden at creation; nothing in this class sets it visible again.
			oImgShape.Visible = false;
			m_oImgShape = oImgShape;
			oImgShape.RouteObstacleType = RouteObstacleType.ShapeCell;
			
		}


        ////////////////////////////////////////////////////////
        // GetGraphicsShape /////////////////////////////////////
        //
        // Gibt den Shape zurück, der einen Rahmen um das Objekt
        // bilden sol. Hier ist das der Bildshape.
        //
        ////////////////////////////////////////////////////////
        internal override NRectangleShape GetGraphicsShape()
        {
            // Because of the "as" cast, this returns null if the child at index 5 is not an
            // NRectangleShape. If there are fewer children, GetChildAt itself decides what
            // happens.
            return Shapes.GetChildAt(5) as NRectangleShape;
        }


		public bool Unique
		{
			get
			{
				return m_bUnique;
			}
		}


        /// <summary>
        /// Only stored and returned here; nothing in this class acts on the value.
        /// </summary>
        public bool Combined
        {
            get
            {
                return m_bCombined;
            }

            set
            {
                m_bCombined = value;
            }
        }


		public int Type
		{
			get
			{
				return m_iType;
			}
			set
			{	
				m_iType = value;
				// Values 1, 3, 4, 5 and 7 make the element unique; 2, 6 and any other value do
				// not. For example, Type = 3 gives a blue outline, a blue fill at alpha 50 and
				// Unique true.
				switch (m_iType)
				{
					case 1: //Speisung
						this.Color = Color.Black;
						// FromArgb(50, colour) keeps the colour's RGB but sets alpha to 50 out of
						// 255, so the fill is about 20% opaque.
						this.ColorFill = Color.FromArgb(50, Color.Black);
						this.m_bUnique = true;
						break;
					case 7: // Fluss
						this.Color = Color.Black;
						this.ColorFill = Color.FromArgb(50, Color.Black);
						this.m_bUnique = true;
						break;
					case 2: //Erzeuger
						this.Color = Color.Red;
						this.ColorFill = Color.FromArgb(50, Color.Red);
						this.m_bUnique = false;
						break;
					case 6: // Anforderung T
						this.Color = Color.Red;
						this.ColorFill = Color.FromArgb(50, Color.Red);
						this.m_bUnique = false;
						break;
					case 3: //Speicher
						this.Color = Color.Blue;
						this.ColorFill = Color.FromArgb(50, Color.Blue);
						this.m_bUnique = true;
						break;
					case 4: //Pumpe
						this.Color = Color.Gray;
						this.ColorFill = Color.FromArgb(50, Color.Gray);
						this.m_bUnique = true;
						break;
					case 5: //RL
						this.Color = Color.LightBlue;
						this.ColorFill = Color.FromArgb(50,Color.LightBlue);
						this.m_bUnique = true;
						break;
					default:
                        this.Color = Color.Black;
						this.ColorFill = Color.FromArgb(50,Color.Black);
						this.m_bUnique = false;
						break;

				}

			}
		}


		public Bitmap Icon
		{
			// Setting Icon replaces the bitmap directly without changing m_strConfiguration. A
			// later Configuration assignment overwrites it.
			set
			{
                ((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = value;

			}
			get
			{
                return ((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap;
			}
		}


		public string Configuration
		{
			get
			{
				return m_strConfiguration;
			}
			set
			{
				m_strConfiguration = value;
				// Strings must match exactly, including case. A null or unknown string falls to
				// default and shows nopic. Several configurations share one bitmap; for example,
				// HeatPump_1, HeatPumpRV_1 and DHWHeatPump_1 all use w_erz_wp.
				switch (m_strConfiguration)
				{
				    case "ConventionalBoiler_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_konv_kessel; 
 						break;
					case "HeatPump_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_wp;
 						break;
					case "DecentralCHP_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_kwk;
 						break;

					case "DistrictHeating_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_fern;
 						break;
					case "CombinedConventionalBoiler_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_konv_kessel_kombi;
 						break;

					case "CombinedHeatPump_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_wp_kombi;
 						break;

					case "DecentralCombinedCHP_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_kwk_kombi;
 						break;

					case "SolarCombined_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_solar_kombi;
 						break;
					case "Biomass_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_biom;
 						break;
					case "DecentrallyFuelled_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_dez_brenn;
 						break;
					case "Electrical_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_eletr;
 						break;

					case "DecentralHall_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_dezent_hallenhzg;
 						break;
					case "HeatPumpRV_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_wp;
 						break;
					case "HeatPumpRVCombined_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_wp_kombi;
 						break;
					case "DHWConventionalBoiler_1": //Warmwasserkreis
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_konv_kessel;
 						break;

					case "DHWHeatPump_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_wp;
 						break;

					case "DHWDecentralCHP_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_kwk;
 						break;

					case "DHWDistrictHeating_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_fern;
 						break;

					case "DHWSolarHeating_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_tww_solar;
 						break;

					case "DHWElectricalFlowHeating_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_tww_durchlauf;
 						break;

					case "DHWDirectedHeatingStorage_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.w_erz_tww_direkt;
 						break;

					case "StorageHeat_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.speicher;
 						break;

					case "StorageDHW_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.speicher;
 						break;

					case "CompressionChiller_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.k_erz_kompression;
 						break;

					case "AbsorptionChiller_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.k_erz_absorption;
 						break;

					case "PumpRecooling_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.pumpe_rueckkuehl;
 						break;

					case "PumpPrimary_1":
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.pumpe_primaer;
 						break;


					default:
						((NImageFillStyle)m_oImgShape.Style.FillStyle).Bitmap = Images.nopic;
						break;
				}
			}
		}

		
		/// <summary>
		/// Returns 0 whatever element is passed, including null.
		/// </summary>
		public override int Connectable(BMElement oConnectTo)
		{
			return 0;
		}


        ////////////////////////////////////////////////////////
        // ShowBMConnector ///////////////////////////////////////
        //
        // Anzuzeigen oder nicht.
        //
        ////////////////////////////////////////////////////////
        public override bool ShowConnector
        {
            get
            {
                return this.m_bShowBMConnector;
            }
            set
            {
                // The flag is stored and returned by the getter, but the connector shape is hidden
                // whichever value is set.
                this.m_bShowBMConnector = value;
                GetConnectorShape().Visible = false;
            }
        }


        ////////////////////////////////////////////////////////
        // ShowEdit ///////////////////////////////////////
        //
        // Anzuzeigen oder nicht.
        //
        ////////////////////////////////////////////////////////
        public override bool ShowEditShape
        {
            get
            {
                return this.m_bShowEditShape;
            }
            set
            {
                this.m_bShowEditShape = value;
                // The edit shape's visibility follows the stored flag directly.
                GetEditShape().Visible = this.m_bShowEditShape;
            }
        }


        ////////////////////////////////////////////////////////
        // ShowWarningShape ///////////////////////////////////////
        //
        // Anzuzeigen oder nicht.
        //
        ////////////////////////////////////////////////////////
        public override bool ShowWarningShape
        {
            get
            {
                return this.m_bShowWarningShape;
            }
            set
            {
                this.m_bShowWarningShape = value;
                // As with ShowConnector, the flag is kept, but the warning shape is hidden for
                // both true and false.
                GetWarningShape().Visible = false;
            }
        }
	}
    #endregion
}
