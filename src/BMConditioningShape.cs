/*
 * Builds a small filled circle, six units across times the scale, and places it near the right
 * edge of a BMElement-sized area, in one of six rows chosen by index. Both constructors run the
 * same setup and then set the routing obstacle type to None.
 */
using System;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Diagram;
using Nevron.Dom;

namespace BuildingModeller
{
    [Serializable]
    public class BMConditioningShape : NCompositeShape
    {
        protected int m_iVersionNumber = 1;	// Code version of this file

        public BMConditioningShape()
		{

            // Defaults are a black border, red fill, hidden, the shared BMVariant scale and row 1.
            this.InitConditioningShape(
				System.Drawing.Color.Black, 
				System.Drawing.Color.Red, 
				false,
				BMVariant.m_fScale,
                1);
            this.RouteObstacleType = RouteObstacleType.None;
		}

        public BMConditioningShape( System.Drawing.Color pBorderColor,
                                    System.Drawing.Color pFillColor,
                                    bool pbVisible, float fScale, int iIndex)
		{

            this.InitConditioningShape(pBorderColor, pFillColor, pbVisible, fScale, iIndex);
            RouteObstacleType = RouteObstacleType.None;
		}

        public int VersionNumber
        {
            get { return m_iVersionNumber; }
        }


        private void InitConditioningShape(
            System.Drawing.Color oBorderColor, 
            System.Drawing.Color oFillColor,
            bool bVisible, float fScale, int iIndex)
        {
            // Make the path
            System.Drawing.Drawing2D.GraphicsPath oGP = new System.Drawing.Drawing2D.GraphicsPath();
            // A 0 to 360 degree arc in a square of side 6 * fScale is a full circle, so at scale 1
            // its diameter is 6.
            oGP.AddArc( 0,
                        0,
                        6 * fScale,
                        6 * fScale,
                        0,
                        360);
            this.Primitives.AddChild(new NCustomPath(oGP, PathType.Fill));
            // Bounds are refreshed after the circle is added, then all shape elements are
            // destroyed, leaving only the drawn circle.
            this.UpdateModelBounds();
            this.DestroyShapeElements(ShapeElementsMask.All);


            // Row height is one sixth of the element height. For example, with a height of 60,
            // scale 1 and index 2, y = -3 + 2 * 10 = 17.
            float fShapeSegment = BMElement.iShapeHeight / 6.0f;

            this.Location = new NPointF( -6.0f     + fScale * (BMElement.iShapeWidth - 6.0f),
                                      -3.0f    + fScale * (iIndex * fShapeSegment));


            this.Protection = new NAbilities();
            // The marker keeps its own bounds and is not snapped when its group is resized.
            this.ResizeInAggregate = ResizeInAggregate.AlwaysKeepMyBounds | ResizeInAggregate.DoNotSnapBounds;

            Style.StrokeStyle = new NStrokeStyle(1, oBorderColor);
            Style.FillStyle = new NColorFillStyle(oFillColor); 
            this.Visible = bVisible;
        }
    }
}
