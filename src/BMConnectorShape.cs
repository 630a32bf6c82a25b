/*
 * Builds a small diagram shape that sits beside an element shape and draws a connector symbol from
 * nine separate open strokes. Both constructors run InitConnector with a scale, the default one
 * taking BMVariant.m_fScale, and then set the routing obstacle mode. Element walks two levels up
 * the node tree to reach the owning BMElement.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace BuildingModeller
{
    [Serializable]
	public class BMConnectorShape : NCompositeShape
	{
        private Color m_oColor = Color.Black;
        protected int m_iVersionNumber = 1;
        
        #region Constructor

        public BMConnectorShape()
        {
            InitConnector(BMVariant.m_fScale);
            RouteObstacleType = RouteObstacleType.AutoSize;
        }

        public BMConnectorShape(float fScale)
        {
            InitConnector(fScale);
            RouteObstacleType = RouteObstacleType.AutoSize;
        }

        #endregion

        #region Properties
        public int VersionNumber
        {
            get{ return m_iVersionNumber; }
        }

        /// <summary>
        /// Returns the grandparent node cast to BMElement, or null when either the parent or the
        /// grandparent is missing; the explicit cast throws if the grandparent is of another type.
        /// </summary>
        public BMElement Element
        {
            get
            {
                if (ParentNode != null && ParentNode.ParentNode != null)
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
        /// Each StartFigure begins a new subpath, so the strokes are drawn apart instead of joined.
        /// The first three are vertical lines at x -1, 0 and 1, with the middle one reaching y 8.
        /// Then come three diagonals on each side, slanting in toward the bottom.
        /// </summary>
        private void InitConnector(float fScale)
        {
            GraphicsPath myPath = new GraphicsPath();
            myPath.AddLine(-1, -7, -1, 7);
            myPath.StartFigure();
            myPath.AddLine(0, -7, 0, 8);
            myPath.StartFigure();
            myPath.AddLine(1, -7, 1, 7);
            
            myPath.StartFigure();
            myPath.AddLine(-5, 1, -1, 5);
            myPath.StartFigure();
            myPath.AddLine(-5, 2, -1, 6);
            myPath.StartFigure();
            myPath.AddLine(-5, 3, -1, 7);
            
            
            myPath.StartFigure();
            myPath.AddLine(5, 1, 1, 5);
            myPath.StartFigure();
            myPath.AddLine(5, 2, 1, 6);
            myPath.StartFigure();
            myPath.AddLine(5, 3, 1, 7);

            Primitives.AddChild(new NCustomPath(myPath, PathType.Open));
            // Bounds are recomputed from the new primitive before the style and location are set.
            UpdateModelBounds();
            DestroyShapeElements(ShapeElementsMask.All);
            Style.InteractivityStyle = new NInteractivityStyle("Click and drag to connect", CursorType.Hand);
		 	Style.StrokeStyle = new NStrokeStyle(1, Color.Black);
		 	// The connector is placed right of the element's scaled width with a 10 unit gap; at
		 	// scale 2 it sits at x = 10 + 2 * iShapeWidth, y 0.
		 	Location = new NPointF(10f+ fScale*BMElement.iShapeWidth, 0);
            Protection = new NAbilities(AbilitiesMask.Move | AbilitiesMask.Delete |
                                        AbilitiesMask.Rotate);
            this.ResizeInAggregate = ResizeInAggregate.Flip;

        }
        #endregion
	}
}
