/*
 * Draws an element as a rounded rectangle and keeps its stroke and fill colours in step with the
 * enabled, highlighted and fill white flags. Each setter stores its value first and repaints only
 * if that value is the one currently on screen. A colour set while the shape is disabled or
 * highlighted therefore appears later, when that state ends. Disabled wins over everything and
 * shows light grey; otherwise the highlight flag decides the stroke and FillWhite decides the
 * fill.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
	[Serializable] 
    public class BMElementShape : NCompositeShape 
    {
    	protected bool m_bFillWhite;
        private bool m_bHighlighted;
        
        /// <summary>
        /// Field initialisers run before the constructor body, so InitShape paints with a black
        /// stroke and an opaque white fill.
        /// </summary>
        protected Color m_oColor = Color.Black;
        protected Color m_oColorFill = Color.FromArgb(255,Color.White);
        protected Color m_oColorHighlight = Color.Gold;
        protected bool m_bEnabled = true;
        protected int  m_iVersionNumber = 1;

        #region Constructor

        public BMElementShape()
        {
            InitShape(BMVariant.m_fScale);
            RouteObstacleType = RouteObstacleType.AutoSize;
        }
        
        public BMElementShape(float fScale)
        {
            InitShape(fScale);
            RouteObstacleType = RouteObstacleType.AutoSize;
        }

        #endregion

        #region Properties


        public int VersionNumber
        {
            get{ return m_iVersionNumber; }
        }

        public BMElement Element
        {
            get
            {
                if(ParentNode != null && ParentNode.ParentNode != null)
                {
                    return (BMElement)ParentNode.ParentNode;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The path traces an iShapeWidth by iShapeHeight rectangle with corners rounded by Bézier
        /// curves of radius 5. It starts at the lower right and goes along the bottom, left, top
        /// and right edges before CloseFigure joins it.
        /// </summary>
        private void InitShape(float fScale)
        {
            System.Drawing.Drawing2D.GraphicsPath myPath = new System.Drawing.Drawing2D.GraphicsPath();
            myPath.StartFigure();
            myPath.AddBezier(BMElement.iShapeWidth,BMElement.iShapeHeight-5,BMElement.iShapeWidth,BMElement.iShapeHeight-2,BMElement.iShapeWidth-2,BMElement.iShapeHeight,BMElement.iShapeWidth-5,BMElement.iShapeHeight);
            myPath.AddLine(BMElement.iShapeWidth-5,BMElement.iShapeHeight,5,BMElement.iShapeHeight);
            myPath.AddBezier(5,BMElement.iShapeHeight,2,BMElement.iShapeHeight,0,BMElement.iShapeHeight-2,0,BMElement.iShapeHeight-5);
            myPath.AddLine(0,BMElement.iShapeHeight-5,0,5);
            myPath.AddBezier(0,5,0,2,2,0,5,0);
            myPath.AddLine(5,0,BMElement.iShapeWidth-5,0);
            myPath.AddBezier(BMElement.iShapeWidth-5,0,BMElement.iShapeWidth-2,0,BMElement.iShapeWidth,2,BMElement.iShapeWidth,5);
            myPath.AddLine(BMElement.iShapeWidth,5,BMElement.iShapeWidth,BMElement.iShapeHeight-5);
            myPath.CloseFigure();
            Primitives.AddChild(new NCustomPath(myPath, PathType.Closed));
            // Bounds are taken from the path first so the scaling below multiplies the real size;
            // at scale 1.5 a width w becomes 1.5w.
            UpdateModelBounds();
            Width *= fScale;
            Height *= fScale;
            DestroyShapeElements(ShapeElementsMask.All);
            Protection = new NAbilities(AbilitiesMask.Move | AbilitiesMask.Delete |
                                        AbilitiesMask.Rotate);
            Style.StrokeStyle = new NStrokeStyle(2, m_oColor);
            Style.FillStyle = new NColorFillStyle(m_oColorFill);
            // An interactivity style with an empty tooltip is created here so the Tooltip setter
            // can later change just its text.
            Style.InteractivityStyle = new NInteractivityStyle("");
            

        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// The getter returns null when there is no style or no interactivity style. The setter
        /// does nothing without a style and creates the interactivity style when it is missing.
        /// </summary>
        internal string Tooltip
        {
            get
            {
                if (Style == null)
                {
                    return null;
                }
                if (Style.InteractivityStyle == null)
                {
                    return null;
                }
                return Style.InteractivityStyle.Tooltip.Text;
            }
            set
            {
                if (Style == null)
                {
                    return;
                }
                if(Style.InteractivityStyle == null)
                {
                    Style.InteractivityStyle = new NInteractivityStyle(value);
                }
                else
                {
                    Style.InteractivityStyle.Tooltip.Text = value;
                }
            }
        }

        internal Color Color
        {
            get { return m_oColor; }
            set 
            { 
                m_oColor = value; 
                // The stroke shows m_oColor only while the shape is enabled and not highlighted;
                // otherwise the colour waits until Highlighted or Enabled reapplies it.
                if (!m_bHighlighted && m_bEnabled)
                {
                    Style.StrokeStyle.Color = m_oColor;
                }
            }
        }

        /// <summary>
        /// The fill setters cast FillStyle to NColorFillStyle, the type InitShape assigns.
        /// </summary>
        internal Color ColorFill
        {
            get { return m_oColorFill; }
            set 
            { 
                m_oColorFill = value; 
                // While FillWhite is on or the shape is disabled, the new colour is stored but not
                // shown.
                if(!m_bFillWhite && m_bEnabled)
                {
                    ((NColorFillStyle)Style.FillStyle).Color = m_oColorFill;
                }
            }
        }

        internal bool FillWhite
        {
            get{ return m_bFillWhite; }
            set 
            {
            	m_bFillWhite = value;
            	// A disabled shape keeps its grey fill until it is enabled again.
            	if(m_bFillWhite && m_bEnabled)
            	{
            		((NColorFillStyle)Style.FillStyle).Color = Color.White;
            	}
            	else if(m_bEnabled)
            	{
            		((NColorFillStyle)Style.FillStyle).Color = m_oColorFill;
            	}
            }
        }


        internal Color ColorHighlight
        {
            get { return m_oColorHighlight; }
            set 
            { 
                m_oColorHighlight = value; 
                // A new highlight colour only shows while the shape is both highlighted and
                // enabled.
                if (m_bHighlighted && m_bEnabled)
                {
                    Style.StrokeStyle.Color = m_oColorHighlight;
                }
            }
        }

        internal bool Highlighted
        {
            get { return m_bHighlighted; }
            set
            {
                m_bHighlighted = value;
                // A disabled shape keeps its grey stroke, but the flag is still stored so Enabled
                // can pick the right colour later.
                if (m_bEnabled)
                {
                    if (m_bHighlighted)
                    {
                        Style.StrokeStyle.Color = m_oColorHighlight;
                    }
                    else
                    {
                        Style.StrokeStyle.Color = m_oColor;
                    }
                }
            }
        }

        internal bool Enabled
        {
            get{ return m_bEnabled; }
            set
            {
                m_bEnabled = value;
                // Re-enabling rebuilds both colours from stored state: the fill is white if
                // FillWhite is set and m_oColorFill otherwise, and the stroke is the highlight
                // colour if highlighted and m_oColor otherwise.
                if (m_bEnabled)
                {
                    if (m_bFillWhite)
                    {
                        ((NColorFillStyle)Style.FillStyle).Color = Color.White;
                    }
                    else
                    {
                        ((NColorFillStyle)Style.FillStyle).Color = m_oColorFill;
                    }
                    if (m_bHighlighted)
                    {
                        Style.StrokeStyle.Color = m_oColorHighlight;
                    }
                    else
                    {
                        Style.StrokeStyle.Color = m_oColor;
                    }
                }
                else
                {
                    // In the disabled look the fill is light grey with alpha 50 of 255, so the
                    // shape is mostly see-through.
                    Style.StrokeStyle.Color = Color.LightGray;
                    ((NColorFillStyle)Style.FillStyle).Color = Color.FromArgb(50, Color.LightGray);
                }
            }
        }
            
        #endregion
    }
}
