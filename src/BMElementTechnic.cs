/*
 * Defines a diagram element whose type number picks the picture shown in an extra image rectangle
 * and decides which generation elements it may link to. The constructors add that hidden image
 * shape first and only then call SetType, because SetType reaches the shape through
 * GetGraphicsShape. CheckPlausibility sums the shares on every BMConnection pointing into the
 * element. It sets a warning when they do not round to 100 or when nothing leaves the element;
 * BMConnection.UpdateCoverage triggers this check on both ends after each change.
 */
using System;
using System.Drawing;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using System.Data.OleDb;

namespace BuildingModeller
{ 
    [Serializable]
    public class BMElementTechnic : BMElement 
    {
        /// <summary>
        /// Applied by SetType in the constructors; the Type setter reapplies the picture on each
        /// change.
        /// </summary>
        private int m_iType = 2;
        

        public BMElementTechnic() : base()
        {
            InitImageShape(1);
            Color = Color.Purple;        
            ColorFill = Color.FromArgb(50, Color.Purple);
            SetType();
            m_bAllowShowDetailShape = false;
        }

        public BMElementTechnic(float fScale) : base(fScale)
        {
            InitImageShape(fScale);            
            Color = Color.Purple;        
            ColorFill = Color.FromArgb(50, Color.Purple);
            SetType();
            m_bAllowShowDetailShape = false;
        }

        #region "only for technics"
        /// <summary>
        /// Sizes the rectangle from iShapeWidth and iShapeHeight times fScale. With fScale 1 and a
        /// height of 100 it starts at x 15, y 20, is 75 high and is 0.7 of the width wide. Only its
        /// text element is kept, the picture replaces the stroke, and the shape is added hidden.
        /// </summary>
        private void InitImageShape(float fScale)
        {
            Bitmap oImage = Images.nopic;
            NRectangleShape oShape = new NRectangleShape((15) * fScale, (10 + (iShapeHeight * 0.1f)) * fScale, 0.7f * fScale * iShapeWidth, (iShapeHeight - (15 + iShapeHeight * 0.1f)) * fScale);
            oShape.DestroyShapeElements(ShapeElementsMask.AllElements & ~ShapeElementsMask.TextElement);
            oShape.Protection = new Nevron.Diagram.NAbilities();
            oShape.ResizeInAggregate = ResizeInAggregate.LeftRight | ResizeInAggregate.TopBottom;
            oShape.Style.StrokeStyle = new NStrokeStyle(0, Color.Transparent);
            oShape.Style.FillStyle = new NImageFillStyle(oImage);
            oShape.Style.InteractivityStyle = new Nevron.GraphicsCore.NInteractivityStyle("");
            this.Shapes.AddChild(oShape);
            oShape.Visible = false;
            oShape.RouteObstacleType = RouteObstacleType.Arbitrary;
        }

        /// <summary>
        /// Relies on the picture rectangle being child 5 of Shapes, so any change to how many
        /// shapes precede it changes what this returns.
        /// </summary>
        internal override NRectangleShape GetGraphicsShape()
        {
            return this.Shapes.GetChildAt(5) as NRectangleShape;
        }
        #endregion

        /// <summary>
        /// Builds a fresh element at the variant-wide scale and copies id, type, info, name and
        /// position. Setting Type reruns SetType, so the copy shows the same picture; connections
        /// are not copied.
        /// </summary>
        public override BMElement ClonedElement()
        {           
            BMElementTechnic oNew;
            oNew = new BMElementTechnic(BMVariant.m_fScale);            
            oNew.BMId = BMId;            
            oNew.Type = Type;
            oNew.ElementAdditionalInfo = ElementAdditionalInfo;
            oNew.ElementName = ElementName;
            oNew.Location = new Nevron.GraphicsCore.NPointF(Location.X, Location.Y);
            return oNew;
        }

        /// <summary>
        /// Warns if there is no outgoing connection, or if incoming shares do not add up to 100.
        /// The sum is rounded to the one decimal the shares are entered with.
        /// </summary>
        public override bool CheckPlausibility()
        {
            if (ParentNode is NLayer)
            {
                NLayer oLayer = ParentNode as NLayer;
                // Incoming links are those whose target id is this element's BMId. A link can
                // carry several shares, and a link whose list InitResync nulled adds nothing.
                NNodeList oNodes = oLayer.Children(new FilterBMConnectionByToID(BMId));
                float fCoverage = 0.0f;
                foreach (BMConnection item in oNodes)
                {
                    if (item.Coverages != null)
                    {
                        foreach (Coverage cov in item.Coverages)
                        {
                            fCoverage += cov.fCoverage;
                        }
                    }
                }
                
                string strMsg = "";
                if (oLayer.Children(new FilterBMConnectionByFromID(BMId)).Count == 0)
                    strMsg += BMStaticMethods.GetLanguageString("PlausibilityTC_1"); ;
                // Shares 33.3, 33.3 and 33.4 can add up in float to 99.99999 or 100.00001; both
                // round to 100 and pass, while a total of 99.9 still warns.
                if (Math.Round(fCoverage, 1) != 100)
                    strMsg += BMStaticMethods.GetLanguageString("PlausibilityTC_2");
                // Both messages can be appended; an empty message clears the critical warning.
                if (strMsg == "")                                
                    InternalCriticalWarning = false;
                else                
                    InternalCriticalWarning = true;                
                // The tooltip is overwritten on every check and is emptied when both checks pass.
                InternalWarningToolTip = strMsg;
                return ShowWarningShape;
            }
            else
            {
                // An element not placed directly on a layer reports no warning and leaves its
                // warning state untouched.
                return false;
            }
        }
                
        public int Type
        {
            get { return m_iType; }
            set
            {
                m_iType = value;
                SetType();
            }
        }


        /// <summary>
        /// Waermerichter reuses the Heizregister picture. A type number outside these four cases
        /// keeps the current fill, at first the placeholder picture.
        /// </summary>
        private void SetType()
        {
            switch (m_iType)
            {
                case (int)TCType.Heizregister:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.tech_kr_heizregister);
                    break;
                case (int)TCType.Kuehlregister:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.tech_kr_kuehlregister);
                    break;
                case (int)TCType.Kaeltemaschine:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.tech_kr_kaeltemaschine);
                    break;
                case (int)TCType.Waermerichter:
                    GetGraphicsShape().Style.FillStyle = new NImageFillStyle(Images.tech_kr_heizregister);
                    break;
            }
        }

        /// <summary>
        /// A zero from the base check is returned unchanged before any type rule applies. Only
        /// targets whose exact runtime type is BMElementGeneration are checked, and any pair not
        /// listed falls through to 0.
        /// </summary>
        public override int Connectable(BMElement oConnectTo)
        {
            if (base.Connectable(oConnectTo) == 0)
                return 0;
            // diese Methode soll zurueckgeben, ob die connection von der technigken komponente 
            // zum oConnectTo objekt erlaubt ist.
            // -1 = verbidenen, 1 = nicht erlaubt
            if (oConnectTo.GetType() == typeof(BMElementGeneration))
            {
                BMElementGeneration oGen = (BMElementGeneration)oConnectTo;
                switch (this.Type)
                {
                    case (int)TCType.Heizregister:
                        if (oGen.Type == (int)ETYPE.Strom)
                            return -1;
                        if (oGen.Type == (int)ETYPE.Fernwaerme)
                            return 1;                        
                        break;
                    case (int)TCType.Kuehlregister:
                        if (oGen.Type == (int)ETYPE.Gas)
                            return -1;
                        if (oGen.Type == (int)ETYPE.Fernwaerme)
                            return 1;
                        break;
                    case (int)TCType.Kaeltemaschine:
                        if (oGen.Type == (int)ETYPE.Strom)
                            return -1;
                        if (oGen.Type == (int)ETYPE.Gas)
                            return 1;
                        break;
                    case (int)TCType.Waermerichter:
                        if (oGen.Type == (int)ETYPE.Strom)
                            return -1;
                        if (oGen.Type == (int)ETYPE.Solarenergie)
                            return 1;
                        break;
                }
            }
            return 0;
        }
    }
}
