// Stand-in for Nevron Diagram for .NET: the plain painting of a document (used by the drawing
// view, the image exporter and the print document). Not a type of the real library's API.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
//
// Everything is drawn in world (document) coordinates; the caller sets the Graphics transform
// for zoom, scrolling or page placement. Shapes: their paths (composite shapes) or bounds
// (rectangles) with fill colour or picture and stroke; groups: their shapes, then their text;
// connectors: a polyline with its label at the middle. No grid, rulers, shadows or animation.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    internal static class NPainter
    {
        /// <summary>Draws the visible content of the document (all visible layers, or the children of a library document).</summary>
        internal static void PaintDocument(Graphics g, NDocument oDocument)
        {
            if (oDocument == null)
                return;
            SmoothingMode mode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            NDrawingDocument drawing = oDocument as NDrawingDocument;
            if (drawing != null)
            {
                foreach (INNode node in drawing.Layers.ChildNodes)
                {
                    NLayer layer = node as NLayer;
                    if (layer == null || !layer.Visible)
                        continue;
                    foreach (INNode child in layer.ChildNodes)
                        PaintNode(g, child);
                }
            }
            else
            {
                foreach (INNode child in oDocument.ChildNodes)
                    PaintNode(g, child);
            }
            g.SmoothingMode = mode;
        }

        /// <summary>Draws node (a shape, a group or a connector) and what lies in it, if visible.</summary>
        internal static void PaintNode(Graphics g, INNode node)
        {
            NModel model = node as NModel;
            if (model == null)
            {
                // Masters and other plain composites: their children.
                NDiagramElementComposite composite = node as NDiagramElementComposite;
                if (composite != null)
                {
                    foreach (INNode child in composite.ChildNodes)
                        PaintNode(g, child);
                }
                return;
            }
            if (!model.Visible)
                return;

            NRoutableConnector connector = model as NRoutableConnector;
            if (connector != null)
            {
                PaintConnector(g, connector);
                return;
            }
            NGroup group = model as NGroup;
            if (group != null)
            {
                foreach (INNode child in group.Shapes.ChildNodes)
                    PaintNode(g, child);
                PaintText(g, group);
                return;
            }
            NCompositeShape composite2 = model as NCompositeShape;
            if (composite2 != null)
            {
                foreach (KeyValuePair<GraphicsPath, PathType> entry in composite2.GetWorldPaths())
                {
                    using (GraphicsPath path = entry.Key)
                    {
                        if (entry.Value != PathType.Open)
                            Fill(g, composite2, path, path.GetBounds());
                        if (entry.Value != PathType.Fill || composite2.Style.StrokeStyle != null)
                            Stroke(g, composite2, path);
                    }
                }
                PaintText(g, composite2);
                return;
            }
            NShape shape = model as NShape;
            if (shape != null)
            {
                RectangleF bounds = shape.Bounds.ToRectangleF();
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle(bounds);
                    Fill(g, shape, path, bounds);
                    if (GetStroke(shape) != null)
                        Stroke(g, shape, path);
                }
                PaintText(g, shape);
            }
        }

        /// <summary>Draws a connector: its polyline with the stroke and its label at the middle.</summary>
        internal static void PaintConnector(Graphics g, NRoutableConnector connector)
        {
            NPointF[] points = connector.GetPolyline();
            if (points.Length < 2)
                return;
            PointF[] line = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                line[i] = points[i].ToPointF();
            using (Pen pen = CreatePen(GetStroke(connector)))
                g.DrawLines(pen, line);

            string text = connector.Text;
            if (string.IsNullOrEmpty(text))
                return;
            NLabel label = connector.Labels == null ? null : connector.Labels.DefaultLabel;
            NTextStyle textStyle = GetTextStyle(connector, label);
            PointF middle = Middle(line);
            Font font = textStyle != null && textStyle.Font != null ? textStyle.Font : SystemFonts.DefaultFont;
            SizeF size = g.MeasureString(text, font);
            RectangleF box = new RectangleF(middle.X - size.Width / 2, middle.Y - size.Height / 2, size.Width, size.Height);
            if (textStyle != null && textStyle.BackplaneStyle.Visible)
            {
                g.FillRectangle(Brushes.White, box);
                if (textStyle.BackplaneStyle.StandardFrameStyle.InnerBorderWidth.Value > 0)
                    g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
            }
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                using (Brush brush = new SolidBrush(textStyle != null ? textStyle.Color : Color.Black))
                    g.DrawString(text, font, brush, box, format);
            }
        }

        /// <summary>A small square handle of size (world units) centred on point.</summary>
        internal static void PaintHandle(Graphics g, NPointF point, float size)
        {
            RectangleF rect = new RectangleF(point.X - size / 2, point.Y - size / 2, size, size);
            g.FillRectangle(Brushes.White, rect);
            using (Pen pen = new Pen(Color.Blue, 0))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        #region Helpers

        /// <summary>The point halfway along the polyline.</summary>
        static PointF Middle(PointF[] line)
        {
            float total = 0;
            for (int i = 0; i + 1 < line.Length; i++)
                total += Distance(line[i], line[i + 1]);
            float half = total / 2;
            for (int i = 0; i + 1 < line.Length; i++)
            {
                float length = Distance(line[i], line[i + 1]);
                if (length >= half && length > 0)
                {
                    float t = half / length;
                    return new PointF(line[i].X + (line[i + 1].X - line[i].X) * t, line[i].Y + (line[i + 1].Y - line[i].Y) * t);
                }
                half -= length;
            }
            return line[0];
        }

        static float Distance(PointF a, PointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        static NStyle StyleSheetStyle(NModel model)
        {
            NStyleSheet sheet = model.StyleSheet;
            return sheet == null ? null : sheet.Style;
        }

        /// <summary>The shape's stroke, else its style sheet's, else null (a thin black line).</summary>
        static NStrokeStyle GetStroke(NModel model)
        {
            if (model.Style.StrokeStyle != null)
                return model.Style.StrokeStyle;
            NStyle sheet = StyleSheetStyle(model);
            return sheet == null ? null : sheet.StrokeStyle;
        }

        static NFillStyle GetFill(NModel model)
        {
            if (model.Style.FillStyle != null)
                return model.Style.FillStyle;
            NStyle sheet = StyleSheetStyle(model);
            return sheet == null ? null : sheet.FillStyle;
        }

        /// <summary>The text style of the label's style sheet, the shape's own, its style sheet's, or its group's.</summary>
        static NTextStyle GetTextStyle(NShape shape, NLabel label)
        {
            if (label != null && label.StyleSheetName != null)
            {
                NDrawingDocument document = shape.OwnerDocument as NDrawingDocument;
                NStyleSheet sheet = document == null ? null : document.FindStyleSheet(label.StyleSheetName);
                if (sheet != null && sheet.Style.TextStyle != null)
                    return sheet.Style.TextStyle;
            }
            if (shape.Style.TextStyle != null)
                return shape.Style.TextStyle;
            NStyle sheetStyle = StyleSheetStyle(shape);
            return sheetStyle == null ? null : sheetStyle.TextStyle;
        }

        static void Fill(Graphics g, NModel model, GraphicsPath path, RectangleF bounds)
        {
            NFillStyle fill = GetFill(model);
            NImageFillStyle image = fill as NImageFillStyle;
            if (image != null)
            {
                if (image.Bitmap != null)
                    g.DrawImage(image.Bitmap, bounds);
                return;
            }
            NColorFillStyle color = fill as NColorFillStyle;
            using (Brush brush = new SolidBrush(color != null ? color.Color : Color.White))
                g.FillPath(brush, path);
        }

        static void Stroke(Graphics g, NModel model, GraphicsPath path)
        {
            using (Pen pen = CreatePen(GetStroke(model)))
                g.DrawPath(pen, path);
        }

        /// <summary>A pen for the stroke (a 1 wide black line for null), dashed after its 16-bit pattern.</summary>
        internal static Pen CreatePen(NStrokeStyle stroke)
        {
            Pen pen = stroke == null ? new Pen(Color.Black, 1) : new Pen(stroke.Color, stroke.Width);
            if (stroke != null)
            {
                float[] dashes = DashPattern((int)stroke.Pattern & 0xFFFF);
                if (dashes != null)
                    pen.DashPattern = dashes;
            }
            return pen;
        }

        /// <summary>The runs of on and off bits of the pattern (high bit first), or null for a solid line.</summary>
        static float[] DashPattern(int pattern)
        {
            if (pattern == 0xFFFF || pattern == 0)
                return null;
            // Rotate so the pattern starts with an on bit.
            while ((pattern & 0x8000) == 0)
                pattern = ((pattern << 1) | (pattern >> 15)) & 0xFFFF;
            List<float> runs = new List<float>();
            bool on = true;
            int run = 0;
            for (int bit = 15; bit >= 0; bit--)
            {
                bool set = (pattern & (1 << bit)) != 0;
                if (set != on)
                {
                    runs.Add(run);
                    run = 0;
                    on = set;
                }
                run++;
            }
            runs.Add(run);
            if (runs.Count % 2 == 1)
                runs.Add(1);
            return runs.ToArray();
        }

        /// <summary>Draws the text of the shape: in its default label's anchor bounds (inside the margins), or in its own bounds.</summary>
        static void PaintText(Graphics g, NShape shape)
        {
            string text = shape.Text;
            if (string.IsNullOrEmpty(text))
                return;
            NLabel label = shape.Labels == null ? null : shape.Labels.DefaultLabel;
            RectangleF rect = shape.Bounds.ToRectangleF();
            NRotatedBoundsLabel bounded = label as NRotatedBoundsLabel;
            if (bounded != null)
            {
                NShape anchor = bounded.AnchorShape;
                if (anchor != null)
                    rect = anchor.Bounds.ToRectangleF();
                NMargins margins = bounded.Margins;
                rect = new RectangleF(rect.X + margins.Left, rect.Y + margins.Top,
                    Math.Max(1, rect.Width - margins.Left - margins.Right), Math.Max(1, rect.Height - margins.Top - margins.Bottom));
            }
            NTextStyle textStyle = GetTextStyle(shape, label);
            Font font = textStyle != null && textStyle.Font != null ? textStyle.Font : SystemFonts.DefaultFont;
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = textStyle != null && textStyle.StringFormatStyle.VertAlign == VertAlign.Top ? StringAlignment.Near : StringAlignment.Center;
                using (Brush brush = new SolidBrush(textStyle != null ? textStyle.Color : Color.Black))
                    g.DrawString(text, font, brush, rect, format);
            }
        }

        #endregion
    }
}
