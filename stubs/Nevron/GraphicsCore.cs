// Stand-in for Nevron Diagram for .NET: Nevron.GraphicsCore, the value types (points, sizes,
// rectangles), the styles shapes are drawn with, and the graphics enums the plug-in names.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    #region Value types

    /// <summary>A point in model (or device) units. A value type, so copies never alias.</summary>
    [Serializable]
    public struct NPointF
    {
        float m_fX;
        float m_fY;

        public NPointF(float x, float y)
        {
            m_fX = x;
            m_fY = y;
        }

        public float X
        {
            get { return m_fX; }
            set { m_fX = value; }
        }

        public float Y
        {
            get { return m_fY; }
            set { m_fY = value; }
        }

        internal PointF ToPointF()
        {
            return new PointF(m_fX, m_fY);
        }

        public override string ToString()
        {
            return "{X=" + m_fX + ", Y=" + m_fY + "}";
        }
    }

    [Serializable]
    public struct NSizeF
    {
        internal float Width;
        internal float Height;

        public NSizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }

    /// <summary>An axis-aligned rectangle in model units.</summary>
    [Serializable]
    public struct NRectangleF
    {
        internal float X;
        internal float Y;
        internal float Width;
        internal float Height;

        internal NRectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        internal float Right
        {
            get { return X + Width; }
        }

        internal float Bottom
        {
            get { return Y + Height; }
        }

        internal NPointF Center
        {
            get { return new NPointF(X + Width / 2, Y + Height / 2); }
        }

        internal bool Contains(NRectangleF rect)
        {
            return rect.X >= X && rect.Right <= Right && rect.Y >= Y && rect.Bottom <= Bottom;
        }

        internal static NRectangleF Union(NRectangleF a, NRectangleF b)
        {
            float left = Math.Min(a.X, b.X);
            float top = Math.Min(a.Y, b.Y);
            float right = Math.Max(a.Right, b.Right);
            float bottom = Math.Max(a.Bottom, b.Bottom);
            return new NRectangleF(left, top, right - left, bottom - top);
        }

        internal static NRectangleF FromPoints(NPointF a, NPointF b)
        {
            return new NRectangleF(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y));
        }

        internal RectangleF ToRectangleF()
        {
            return new RectangleF(X, Y, Width, Height);
        }

        internal static NRectangleF FromRectangleF(RectangleF rect)
        {
            return new NRectangleF(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public override string ToString()
        {
            return "{X=" + X + ", Y=" + Y + ", Width=" + Width + ", Height=" + Height + "}";
        }
    }

    /// <summary>A length in model units.</summary>
    [Serializable]
    public struct NLength
    {
        internal float Value;

        public NLength(float value)
        {
            Value = value;
        }
    }

    /// <summary>Equal margins on all four sides.</summary>
    [Serializable]
    public struct NMargins
    {
        internal float Left;
        internal float Top;
        internal float Right;
        internal float Bottom;

        public NMargins(float all)
        {
            Left = all;
            Top = all;
            Right = all;
            Bottom = all;
        }
    }

    #endregion

    #region Enums

    public enum CursorType
    {
        Default,
        Hand
    }

    /// <summary>
    /// A 16-bit on/off dash mask (0xFFFF solid). The plug-in only casts numbers to it, so no
    /// member is named.
    /// </summary>
    public enum LinePattern
    {
    }

    public enum NGraphicsUnit
    {
        Pixel
    }

    /// <summary>How an NCustomPath is drawn: filled, outlined open, or closed and filled.</summary>
    public enum PathType
    {
        Fill,
        Open,
        Closed
    }

    public enum VertAlign
    {
        Top,
        Center
    }

    #endregion

    #region Styles

    /// <summary>
    /// The appearance of a shape. Every slot may be null, which means "use the style sheet's
    /// or the default value".
    /// </summary>
    [Serializable]
    public class NStyle
    {
        NStrokeStyle m_oStrokeStyle;
        NFillStyle m_oFillStyle;
        NInteractivityStyle m_oInteractivityStyle;
        NTextStyle m_oTextStyle;
        NArrowheadStyle m_oStartArrowheadStyle;
        NArrowheadStyle m_oEndArrowheadStyle;

        internal NStyle()
        {
        }

        public NStrokeStyle StrokeStyle
        {
            get { return m_oStrokeStyle; }
            set { m_oStrokeStyle = value; }
        }

        public NFillStyle FillStyle
        {
            get { return m_oFillStyle; }
            set { m_oFillStyle = value; }
        }

        public NInteractivityStyle InteractivityStyle
        {
            get { return m_oInteractivityStyle; }
            set { m_oInteractivityStyle = value; }
        }

        public NTextStyle TextStyle
        {
            get { return m_oTextStyle; }
            set { m_oTextStyle = value; }
        }

        public NArrowheadStyle StartArrowheadStyle
        {
            get { return m_oStartArrowheadStyle; }
            internal set { m_oStartArrowheadStyle = value; }
        }

        public NArrowheadStyle EndArrowheadStyle
        {
            get { return m_oEndArrowheadStyle; }
            internal set { m_oEndArrowheadStyle = value; }
        }
    }

    /// <summary>Outline pen: width, colour and dash pattern.</summary>
    [Serializable]
    public class NStrokeStyle
    {
        internal float Width;
        Color m_oColor;
        LinePattern m_ePattern = (LinePattern)0xFFFF;

        public NStrokeStyle(float width, Color color)
        {
            Width = width;
            m_oColor = color;
        }

        public Color Color
        {
            get { return m_oColor; }
            set { m_oColor = value; }
        }

        public LinePattern Pattern
        {
            get { return m_ePattern; }
            set { m_ePattern = value; }
        }
    }

    /// <summary>Base of the fills.</summary>
    [Serializable]
    public abstract class NFillStyle
    {
        internal NFillStyle()
        {
        }
    }

    [Serializable]
    public class NColorFillStyle : NFillStyle
    {
        Color m_oColor;

        public NColorFillStyle(Color color)
        {
            m_oColor = color;
        }

        public Color Color
        {
            get { return m_oColor; }
            set { m_oColor = value; }
        }
    }

    /// <summary>A fill with a picture stretched over the shape.</summary>
    [Serializable]
    public class NImageFillStyle : NFillStyle
    {
        Bitmap m_oBitmap;

        public NImageFillStyle(Bitmap bitmap)
        {
            m_oBitmap = bitmap;
        }

        public Bitmap Bitmap
        {
            get { return m_oBitmap; }
            set { m_oBitmap = value; }
        }
    }

    /// <summary>Tooltip and cursor shown when the mouse is over a shape.</summary>
    [Serializable]
    public class NInteractivityStyle
    {
        readonly NTooltipAttribute m_oTooltip;
        internal CursorType Cursor;

        public NInteractivityStyle(string tooltip)
            : this(tooltip, CursorType.Default)
        {
        }

        public NInteractivityStyle(string tooltip, CursorType cursor)
        {
            m_oTooltip = new NTooltipAttribute(tooltip);
            Cursor = cursor;
        }

        public NTooltipAttribute Tooltip
        {
            get { return m_oTooltip; }
        }
    }

    [Serializable]
    public class NTooltipAttribute
    {
        string m_strText;

        internal NTooltipAttribute(string text)
        {
            m_strText = text;
        }

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value; }
        }
    }

    /// <summary>Text font and colour, with its string format and backplane.</summary>
    [Serializable]
    public class NTextStyle
    {
        internal Font Font;
        internal Color Color;
        readonly NStringFormatStyle m_oStringFormatStyle = new NStringFormatStyle();
        readonly NBackplaneStyle m_oBackplaneStyle = new NBackplaneStyle();

        public NTextStyle()
            : this(new Font("Arial", 9f), Color.Black)
        {
        }

        public NTextStyle(Font font, Color color)
        {
            Font = font;
            Color = color;
        }

        public NStringFormatStyle StringFormatStyle
        {
            get { return m_oStringFormatStyle; }
        }

        public NBackplaneStyle BackplaneStyle
        {
            get { return m_oBackplaneStyle; }
        }
    }

    [Serializable]
    public class NStringFormatStyle
    {
        VertAlign m_eVertAlign = VertAlign.Center;

        internal NStringFormatStyle()
        {
        }

        public VertAlign VertAlign
        {
            get { return m_eVertAlign; }
            set { m_eVertAlign = value; }
        }
    }

    /// <summary>The box drawn behind a text.</summary>
    [Serializable]
    public class NBackplaneStyle
    {
        bool m_bVisible;
        readonly NStandardFrameStyle m_oStandardFrameStyle = new NStandardFrameStyle();

        internal NBackplaneStyle()
        {
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public NStandardFrameStyle StandardFrameStyle
        {
            get { return m_oStandardFrameStyle; }
        }
    }

    [Serializable]
    public class NStandardFrameStyle
    {
        NLength m_oInnerBorderWidth = new NLength(1);

        internal NStandardFrameStyle()
        {
        }

        public NLength InnerBorderWidth
        {
            get { return m_oInnerBorderWidth; }
            set { m_oInnerBorderWidth = value; }
        }
    }

    /// <summary>Arrowhead at one end of a connector.</summary>
    [Serializable]
    public class NArrowheadStyle
    {
        NStrokeStyle m_oStrokeStyle;
        internal float Size = 8f;

        internal NArrowheadStyle()
        {
        }

        public NStrokeStyle StrokeStyle
        {
            get { return m_oStrokeStyle; }
            set { m_oStrokeStyle = value; }
        }
    }

    #endregion
}
