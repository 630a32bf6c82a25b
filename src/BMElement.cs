/*
 * Defines the abstract base for building-model diagram elements as a Nevron group whose five child
 * shapes are added in a fixed order: the main body, the connector extension, the edit button, the
 * detail button and the warning marker. The Get…Shape accessors find these children by position,
 * so the show/hide, colour, highlight and enable properties all depend on the order set up in
 * InitElement. Name, additional info and the graphics flag together decide the displayed text and
 * the tooltips. The two warning tooltip strings decide whether the warning marker shows, and the
 * two critical flags decide its colour. Per-view location and visibility are kept in an array that
 * is grown and shrunk by copying.
 */
using System;
using Nevron;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.Collections;
using Nevron.GraphicsCore;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml;
using System.Collections;
using RemObjects.Hydra;

namespace BuildingModeller
{
    [Serializable]
    public abstract class BMElement : NGroup
    {
        #region Constants
        /// <summary>
        /// Sub-element type codes of the detail view (enumBMSubElementTypes); the names are older
        /// than the types they now stand for.
        /// </summary>
        public const int BM_TYPE_ZONE = 1;
        public const int BM_TYPE_GEN_EXISTING = 2;
        public const int BM_TYPE_DIST = 3;
        public const int BM_TYPE_GENERATION = 4;
        public const int BM_TYPE_TECHNIQUE = 5;
        public const int BM_TYPE_VEHICLE_CONSUMPTION = 6;
        public const int BM_TYPE_FSU = 7;

        /// <summary>
        /// Results of Connectable: 0 refuses the pair, a positive value lets the connection run
        /// from this element to the other, a negative one from the other element to this one.
        /// </summary>
        public const int NOT_CONNECTABLE = 0;
        public const int CONNECTABLE_NO_MESSAGE = 1;
        public const int IS_INPUT = -1;

        /// <summary>
        /// Element kinds as the host numbers them (enumBMElementTypes).
        /// </summary>
        public enum elementTypes
        {
            ZONE = 1,
            DC = 2,
            GU = 3,
            TC = 4
        }
        #endregion

        /// <summary>
        /// Default body size at a scale of 1; InitElement multiplies the height by the scale to
        /// place the detail button at the bottom edge.
        /// </summary>
        public static int iShapeWidth = 96;
        public static int iShapeHeight = 91;

        protected bool m_bConnecting;
        protected bool m_bShowBMConnector;
        protected bool m_bShowEditShape;
        protected bool m_bShowDetailShape;
        protected bool m_bShowWarningShape;
        protected bool m_bAllowShowDetailShape = true;
        protected bool m_bDisplayAdditionalInfo = true;
        protected bool m_bPlausibility;
        protected bool m_bInternalCriticalWarning = true;
        protected bool m_bExternalCriticalWarning;
        protected string m_strExternalWarningTooltip = "";
        protected string m_strInternalWarningTooltip = "";
        protected bool m_bDisplayGraphics;
        protected string m_strAdditionalInfo = "";
        protected string m_strName = "";
        protected string m_strID;
        protected int m_iVersionNumber = 1;

        protected System.Collections.ArrayList m_oWarningList;



        /// <summary>
        /// One entry per view of the model, each holding a location and a visibility; InitElement
        /// starts it with one entry, and AddView and RemoveView replace the whole array.
        /// </summary>
        private ElementViewData[] m_oViewData;
        
        #region Constructor
        
        /// <summary>
        /// Uses the shared scale in BMVariant.m_fScale; the other constructor takes the scale
        /// explicitly.
        /// </summary>
        public BMElement()
        {
            InitElement(BMVariant.m_fScale);
        }
        

        public BMElement(float fScale)
        {
            InitElement(fScale);
        }


        public int VersionNumber
        {
            get {return m_iVersionNumber; }
        }
        
        /// <summary>
        /// Builds the child shapes, port and label; the Get…Shape accessors read children 0 to 4 by
        /// index, so the AddChild calls here must keep their order.
        /// </summary>
        private void InitElement(float fScale)
        {
            RouteObstacleType = RouteObstacleType.WrappedBounds;
 
            // Initial protection mask; the Enabled setter later replaces it with masks that leave
            // out Ability_Delete.
            Protection = new NAbilities(AbilitiesMask.Ability_Delete | 
                                        AbilitiesMask.Ability_Report | 
                                        AbilitiesMask.Ability_Move);
            
            m_oWarningList = new System.Collections.ArrayList();
            
            // Child 0, the body, returned by GetElementShape and used by most properties below.
            BMElementShape oElementShape = new BMElementShape(fScale);
            Shapes.AddChild(oElementShape);

            // Connector extension
            BMConnectorShape oConnectorShape = new BMConnectorShape(fScale);
            // Becomes child 1, read by GetConnectorShape.
            Shapes.AddChild(oConnectorShape);


            // Edit

            Nevron.Diagram.Shapes.NBrainstormingShapesFactory oFactory = new Nevron.Diagram.Shapes.NBrainstormingShapesFactory();
            // All three buttons come from this factory at 20 by 15, which is why the buttons
            // placed at x = -20 end just at the body's left edge.
            oFactory.DefaultSize = new NSizeF(20, 15);

            // Child 2, the edit button, returned by GetEditShape; RouteObstacleType Disabled keeps
            // it out of connector routing.
            NShape oButton = oFactory.CreateShape(Nevron.Diagram.Shapes.NBrainstormingFactoryShape.QuickTipLabel);
            oButton.RouteObstacleType = RouteObstacleType.Disabled;
            oButton.Style.InteractivityStyle = new NInteractivityStyle("Edit Element");
            oButton.Name = "Notepad";

            Shapes.AddChild(oButton);
            oButton.Location = new NPointF(-20, 0);

            // Child 3, the detail button, returned by GetDetailShape.
            oButton = oFactory.CreateShape(Nevron.Diagram.Shapes.NBrainstormingFactoryShape.Mindmap4_Subtopic6);
            oButton.RouteObstacleType = RouteObstacleType.Disabled;
            oButton.Style.InteractivityStyle = new NInteractivityStyle("Detailed view");
            oButton.Name = "Examine";
            
            Shapes.AddChild(oButton);
            // Puts the detail button's top at the body height minus the button height; with fScale
            // 1 that is -15 + 91 = 76, so it sits at the body's lower left.
            oButton.Location = new NPointF(-20, -15 + iShapeHeight * fScale);

            // Child 4, the warning marker, returned by GetWarningShape; the critical-warning
            // setters cast this fill to NColorFillStyle and recolour it, so it must stay a colour
            // fill.
            oButton = oFactory.CreateShape(Nevron.Diagram.Shapes.NBrainstormingFactoryShape.Barchart_Widget);
            oButton.RouteObstacleType = RouteObstacleType.Disabled;
            oButton.Style.FillStyle = new NColorFillStyle(Color.Red);
            oButton.Style.InteractivityStyle = new NInteractivityStyle("");
            Shapes.AddChild(oButton);
            oButton.Location = new NPointF(5, 10);


            


            // Sets the group's model bounds from the body's transformed bounds rather than from
            // all of the children.
            UpdateModelBounds(oElementShape.Transform.TransformBounds(oElementShape.ModelBounds));

            CreateShapeElements(ShapeElementsMask.Ports);
            // A single dynamic port glued to the body's contour serves as both the default inward
            // and the default outward port, so connectors attach at the outline in either
            // direction.
            NDynamicPort oPort1 = new NDynamicPort(oElementShape.UniqueId, ContentAlignment.MiddleCenter, DynamicPortGlueMode.GlueToContour);

            Ports.AddChild(oPort1);

            Ports.DefaultInwardPortUniqueId = oPort1.UniqueId;
            Ports.DefaultOutwardPortUniqueId = oPort1.UniqueId;
            
            
            CreateShapeElements(ShapeElementsMask.Labels);
            // Bound to the body with a 10 unit margin and made the default label below, so the
            // group's Text is drawn in it.
            NRotatedBoundsLabel iLabel = new NRotatedBoundsLabel("", oElementShape.UniqueId, new NMargins(10));
            Labels.AddChild(iLabel);

            Labels.DefaultLabelUniqueId = iLabel.UniqueId;

            // These setters index Shapes, so they can only run after all five children exist; the
            // element starts with the connector and the buttons hidden.
            ShowConnector = false;
            ShowEditShape = false;
            ShowDetailShape = false;
            ShowWarningShape = false;

            Font oFont = new Font("Arial", 8.0f);
            Style.TextStyle = new NTextStyle(oFont, Color.Black);

            // Runs last, so the first view entry records the location and visibility the group has
            // at this point.
            InitViewData(1);
        }

        public ElementViewData[] ViewData
        {
            get { return m_oViewData; }
        }

        /// <summary>
        /// Discards any existing view data and fills iCount fresh entries, each holding the current
        /// Location and Visible.
        /// </summary>
        internal void InitViewData(int iCount)
        {
            m_oViewData = new ElementViewData[iCount];
            for (int i = 0; i < iCount; i++)
            {
                m_oViewData[i] = new ElementViewData(Location, Visible);
            }
        }

        /// <summary>
        /// Appends one entry for the current location and visibility by copying into an array one
        /// longer; earlier entries keep their indices.
        /// </summary>
        internal void AddView()
        {
            ElementViewData[] oViewData = new ElementViewData[m_oViewData.Length + 1];

            for (int i = 0; i < m_oViewData.Length; i++)
            {
                oViewData[i] = m_oViewData[i];
            }
            oViewData[m_oViewData.Length] = new ElementViewData(Location, Visible);
            m_oViewData = oViewData;
        }
       
        /// <summary>
        /// Same as AddView() but appends the supplied entry as given.
        /// </summary>
        internal void AddView(ElementViewData oData)
        {
            ElementViewData[] oViewData = new ElementViewData[m_oViewData.Length + 1];

            for (int i = 0; i < m_oViewData.Length; i++)
            {
                oViewData[i] = m_oViewData[i];
            }
            oViewData[m_oViewData.Length] = oData;
            m_oViewData = oViewData;
        }

        /// <summary>
        /// Builds an array one shorter and copies every entry except iIndex, with iIndex2 as the
        /// read position that jumps over the removed slot. Example: with three entries and iIndex
        /// 1, i=0 reads entry 0, then i=1 skips to read entry 2. For the last index the loop ends
        /// before reaching it, so the last entry is simply not copied. The array must hold at least
        /// one entry.
        /// </summary>
        internal void RemoveView(int iIndex)
        {
            ElementViewData[] oViewData = new ElementViewData[m_oViewData.Length - 1];

            int iIndex2 = 0;
            for (int i = 0; i < oViewData.Length; i++)
            {
                if (i == iIndex)
                    iIndex2++;
                oViewData[i] = m_oViewData[iIndex2++];
            }
            m_oViewData = oViewData;
        }

        #endregion

        #region Queries
        
  

		/// <summary>
		/// Base version returns null; it is virtual so that a subclass can supply its own copy.
		/// </summary>
		public virtual BMElement ClonedElement()
		{
			return null;
		}


		/// <summary>
		/// A copy made this way starts with the connector, detail, edit and warning shapes hidden,
		/// whatever the source element showed.
		/// </summary>
		public override object Clone()
		{
			object o = base.Clone();

			(o as BMElement).ShowConnector = false;
			(o as BMElement).ShowDetailShape = false;
			(o as BMElement).ShowEditShape = false;
			(o as BMElement).ShowWarningShape = false;

			return o;
		}


		/// <summary>
		/// The variable named original holds the new copy from the base call, which assigns fresh
		/// ids through mapUIds; it gets the same hiding as Clone.
		/// </summary>
		public override INElement CloneWithNewUniqueId(Hashtable mapUIds)
		{
			INElement original = base.CloneWithNewUniqueId(mapUIds);

			(original as BMElement).ShowConnector = false;
			(original as BMElement).ShowDetailShape = false;
			(original as BMElement).ShowEditShape = false;
			(original as BMElement).ShowWarningShape = false;

			return original;
		}

		/// <summary>
		/// Base version always reports false.
		/// </summary>
		public virtual bool CheckPlausibility()
		{
			return false;
		}


        public string BMId
		{
			get
			{
				return m_strID;
			}

			set
			{
				m_strID = value;
			}
		}
		
        /// <summary>
        /// Reads and writes the body shape's highlight, so it needs child 0 in place.
        /// </summary>
        public bool Highlight
        {
            get { return GetElementShape().Highlighted; }
            set { GetElementShape().Highlighted = value; } 

        }


        /// <summary>
        /// Text shows the name and the additional info on two lines only when this flag is set and
        /// graphics are off, otherwise only the name; for example name "Z1" and info "10 kW" give
        /// "Z1\n10 kW".
        /// </summary>
        public bool DisplayAdditionalInfo
        {
            get { return m_bDisplayAdditionalInfo; }
            set 
            {
                m_bDisplayAdditionalInfo = value;
                if (m_bDisplayAdditionalInfo && !m_bDisplayGraphics)
                {
                    Text = m_strName + "\n" + m_strAdditionalInfo;
                }
                else
                {
                    Text = m_strName;
                }
            }
        }

        /// <summary>
        /// With graphics on, the body is filled white and Text is the name alone, centred
        /// vertically. With graphics off, the text is top-aligned and follows the same name and
        /// info rule as DisplayAdditionalInfo. A graphics shape is only shown or hidden when
        /// GetGraphicsShape returns one.
        /// </summary>
        public bool DisplayGraphics
        {
            get { return m_bDisplayGraphics; }
            set
            {
                m_bDisplayGraphics = value;
                GetElementShape().FillWhite = m_bDisplayGraphics;

                if (m_bDisplayGraphics)
                {
                    Text = m_strName;
                    Style.TextStyle.StringFormatStyle.VertAlign = VertAlign.Center;
                }
                else
                {
                    if (m_bDisplayAdditionalInfo)
                    {
                        Text = m_strName + "\n" + m_strAdditionalInfo;
                    }
                    else
                    {
                        Text = m_strName;
                    }
                    Style.TextStyle.StringFormatStyle.VertAlign = VertAlign.Top;
                }

                if (GetGraphicsShape() != null)
                {
                    GetGraphicsShape().Visible = m_bDisplayGraphics;
                }
            }
        }


        /// <summary>
        /// Setting the same name returns early. Otherwise Text follows the name and info rule,
        /// while both tooltips always get the name and the info on two lines, whatever the display
        /// flags are.
        /// </summary>
        public string ElementName
        {
            get { return m_strName; }
            set
            {
                if (m_strName == value)
                    return;

                m_strName = value;
                if (m_bDisplayAdditionalInfo && !m_bDisplayGraphics )
                {
                    Text = m_strName + "\n" + m_strAdditionalInfo;
                }
                else
                {
                    Text = m_strName;
                }

                if (GetElementShape() != null)
                {
                    GetElementShape().Tooltip = m_strName + "\n" + m_strAdditionalInfo;
                }

                if (GetGraphicsShape() != null)
                {
                    GetGraphicsShape().Style.InteractivityStyle.Tooltip.Text = m_strName + "\n" + m_strAdditionalInfo;
                }
            }
        }


        /// <summary>
        /// Unlike ElementName, Text is rewritten only while the info is displayed; otherwise the
        /// current Text, which then holds the name alone, is left as it is.
        /// </summary>
        public string ElementAdditionalInfo
        {
            get { return m_strAdditionalInfo; }
            set
            {
                if (m_strAdditionalInfo == value)
                    return;
                m_strAdditionalInfo = value;
                if (m_bDisplayAdditionalInfo && !m_bDisplayGraphics)
                {
                    Text = m_strName + "\n" + m_strAdditionalInfo;
                }

                if (GetElementShape() != null)
                {
                    GetElementShape().Tooltip = m_strName + "\n" + m_strAdditionalInfo;
                }
                if (GetGraphicsShape() != null)
                {
                    GetGraphicsShape().Style.InteractivityStyle.Tooltip.Text = m_strName + "\n" + m_strAdditionalInfo;
                }
            
            }
        }

        /// <summary>
        /// Returns NOT_CONNECTABLE (0) for the element itself and CONNECTABLE_NO_MESSAGE (1) for
        /// any other element, so by default this element is the source of the connection.
        /// </summary>
        public virtual int Connectable(BMElement oConnectTo)
        {
            if (oConnectTo == this)
                return 0;
            return 1;
        }


        public virtual bool ShowConnector
        {
            get { return m_bShowBMConnector; }
            set
            {
                m_bShowBMConnector = value;
                GetConnectorShape().Visible = m_bShowBMConnector;
            }
        }

        public virtual bool ShowEditShape
        {
            get { return m_bShowEditShape; }
            set
            {
                m_bShowEditShape = value;
                GetEditShape().Visible = m_bShowEditShape;
            }
        }

        /// <summary>
        /// Stores the requested state even while detail display is disallowed, but then keeps the
        /// button hidden.
        /// </summary>
        public virtual bool ShowDetailShape
        {
            get { return m_bShowDetailShape; }
            set
            {
                m_bShowDetailShape = value;
                if (m_bAllowShowDetailShape)
                {
                    GetDetailShape().Visible = m_bShowDetailShape;
                }
                else
                {
                    GetDetailShape().Visible = false;
                }
            }
        }

        /// <summary>
        /// Always hides the detail button, even when allowing it again; the button only reappears
        /// on the next ShowDetailShape = true.
        /// </summary>
        public bool AllowShowDetailShape
        {
            get { return m_bAllowShowDetailShape; }
            set
            {
                m_bAllowShowDetailShape = value;
                GetDetailShape().Visible = false;
            }
        }

        public virtual bool ShowWarningShape
        {
            get { return m_bShowWarningShape; }
            set
            {
                m_bShowWarningShape = value;
                GetWarningShape().Visible = m_bShowWarningShape;
            }
        }
     

        /// <summary>
        /// True sets a mask of Move and Report; false adds Ability_Unmovable and hides the
        /// connector, edit and detail buttons, leaving the warning marker alone. Neither mask
        /// includes the Ability_Delete bit set in InitElement.
        /// </summary>
        public bool Enabled
        {
            get { return GetElementShape().Enabled; }
            set
            {
                GetElementShape().Enabled = value;
                if (value)
                {
                    Protection = new NAbilities(AbilitiesMask.Ability_Move |
                                                AbilitiesMask.Ability_Report);
                }
                else
                {
                    Protection = new NAbilities(AbilitiesMask.Ability_Report |
                                                AbilitiesMask.Ability_Move |
                                                AbilitiesMask.Ability_Unmovable);
                    ShowConnector = false;
                    ShowEditShape = false;
                    ShowDetailShape = false;
                }
            }
        }

        public System.Drawing.Color Color
        {
            get
            {
                return GetElementShape().Color;
            }
            set
            {
                GetElementShape().Color = value;
            }
        }

        public System.Drawing.Color ColorFill
        {
            get
            {
                return GetElementShape().ColorFill;
            }
            set
            {
                GetElementShape().ColorFill = value;
            }
        }

        public System.Drawing.Color ColorHighlight
        {
            get
            {
                return GetElementShape().ColorHighlight;
            }
            set
            {
                GetElementShape().ColorHighlight = value;
            }
        }
        /// <summary>
        /// The five accessors below depend on the child order set up in InitElement; each as-cast
        /// gives null if a shape of another type sits at that index.
        /// </summary>
        internal BMConnectorShape GetConnectorShape()
        {
            return Shapes.GetChildAt(1) as BMConnectorShape;
        }

        internal BMElementShape GetElementShape()
        {
            return Shapes.GetChildAt(0) as BMElementShape;
        }

        internal NShape GetEditShape()
        {
            return Shapes.GetChildAt(2) as NShape;
        }

        internal NShape GetDetailShape()
        {
            return Shapes.GetChildAt(3) as NShape;
        }

        internal NShape GetWarningShape()
        {
            return Shapes.GetChildAt(4) as NShape;
        }
        
        /// <summary>
        /// Setting either warning tooltip rebuilds the combined tooltip, which also shows or hides
        /// the warning marker.
        /// </summary>
        public string InternalWarningToolTip
        {
            get { return m_strInternalWarningTooltip; }
            set 
            {
                m_strInternalWarningTooltip = value;
                SetWarningTooltip();
            }
        }

        public string ExternalWarningToolTip
        {
            get { return m_strExternalWarningTooltip; }
            set
            {
                m_strExternalWarningTooltip = value;
                SetWarningTooltip();
            }
        }

        /// <summary>
        /// The marker turns red when either the internal or the external flag is set, and yellow
        /// only when both are clear; the internal flag starts true.
        /// </summary>
        public bool InternalCriticalWarning
        {
            get { return m_bInternalCriticalWarning; }
            set 
            {
               
                m_bInternalCriticalWarning = value;
                if (m_bExternalCriticalWarning || m_bInternalCriticalWarning)
                {
                    (GetWarningShape().Style.FillStyle as NColorFillStyle).Color = Color.Red;
                   
                }
                else
                {
                    (GetWarningShape().Style.FillStyle as NColorFillStyle).Color = Color.Yellow; 
                }
            }
        }

        /// <summary>
        /// Same colour rule as InternalCriticalWarning, evaluated with the new external flag.
        /// </summary>
        public bool ExternalCriticalWarning
        {
            get { return m_bExternalCriticalWarning; }
            set 
            {
                m_bExternalCriticalWarning = value;
                if (m_bExternalCriticalWarning || m_bInternalCriticalWarning)
                {
                    (GetWarningShape().Style.FillStyle as NColorFillStyle).Color = Color.Red;

                }
                else
                {
                    (GetWarningShape().Style.FillStyle as NColorFillStyle).Color = Color.Yellow; 
                }
            }
        }

        /// <summary>
        /// Joins the internal and external tooltips, internal first and separated by a newline,
        /// leaving out an empty one: "A" and "B" give "A\nB", while "" and "B" give "B". An empty
        /// result hides the marker and any other result shows it, whatever ShowWarningShape was set
        /// to.
        /// </summary>
        private void SetWarningTooltip()
        {
            string strTooltip = "";

            if (InternalWarningToolTip != "" )
            {
                strTooltip += InternalWarningToolTip;
                if (ExternalWarningToolTip != "")
                {
                    strTooltip += ("\n" + ExternalWarningToolTip);
                }
            }
            else
            {
                strTooltip = ExternalWarningToolTip;
            }

            if (strTooltip == "")
            {
                GetWarningShape().Visible = false;
            }
            else
            {
                GetWarningShape().Visible = true;
            }
            GetWarningShape().Style.InteractivityStyle.Tooltip.Text = strTooltip;
        }

        /// <summary>
        /// The base has no graphics shape, which is why callers check for null before using it.
        /// </summary>
        internal virtual NRectangleShape GetGraphicsShape()
        {
            return null;
        }
        #endregion
    }
}
