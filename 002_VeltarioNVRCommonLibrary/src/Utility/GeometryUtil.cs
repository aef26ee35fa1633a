/*
 * Builds WPF shapes (polygons, lines, rectangles and ellipses) with solid-colour brushes already
 * set, ready to be placed on a canvas. The stroked polygon and rectangle overloads first call
 * their fill-only versions and then add the stroke, so each shape's transparent-fill rule lives in
 * one place. CreateLine also tags each line with 1 or 0 according to whether the number in its
 * name appears in a supplied index list. GetPointWidthHeight turns two corner points into a
 * whole-number width and height.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public static class GeometryUtil
    {
        public static Polygon CreatePolygon(List<Point> points, System.Windows.Media.Color fillColor)
        {
            Polygon polygon = new Polygon();
            polygon.Points = new PointCollection(points);
            // A Transparent fill leaves Fill null instead of setting a brush. In WPF a null Fill
            // is not hit-tested, so clicks on the interior pass through to whatever lies beneath.
            if (fillColor != System.Windows.Media.Colors.Transparent)
                polygon.Fill = new SolidColorBrush(fillColor);
            return polygon;
        }

        public static Polygon CreatePolygon(List<Point> points, System.Windows.Media.Color fillColor, System.Windows.Media.Color strokeColor, double strokeThickness)
        {
            Polygon polygon = CreatePolygon(points,fillColor);
            polygon.Stroke = new SolidColorBrush(strokeColor);
            polygon.StrokeThickness = strokeThickness;

            return polygon;
        }

        public static Line CreateLine(List<Point> points, System.Windows.Media.Color strokeColor, double strokeThickness, string lineName, List<int> lineIndexList)
        {
            Line line = new Line();
            line.Stroke = new SolidColorBrush(strokeColor);            
            line.StrokeThickness = strokeThickness;
            line.Name = lineName;
            // The name must be four characters followed by an integer: "line3" gives Substring(4)
            // = "3" and index 3. A shorter name or a non-numeric tail makes this throw before any
            // coordinate is set.
            int lineIndex = Convert.ToInt32(line.Name.Substring(4));
            // Tag records whether the line's index is in the list. With lineIndexList {1, 3},
            // "line3" gets Tag 1 and "line2" gets Tag 0.
            if (lineIndexList.Contains(lineIndex))
            {
                line.Tag = 1;           
            }
            else
            {
                line.Tag = 0;
            }
            // Only the first two points are read. Index 0 sets the start, and every later
            // iteration sets the end from points[1]. With a single point, X2 and Y2 stay at 0.
            for (int i = 0; i < points.Count; i++)
            {
                if (i == 0)
                {                    
                    line.X1 = points[0].X;
                    line.Y1 = points[0].Y;
                }
                else
                {
                    line.X2 = points[1].X;
                    line.Y2 = points[1].Y;
                }  

            }

            return line;
        }

        public static Rectangle CreateRectangle(int width, int height, System.Windows.Media.Color fillColor, System.Windows.Media.Color strokeColor, double strokeThickness)
        {
            Rectangle rectangle = CreateRectangle(width, height, fillColor);
            rectangle.Stroke = new SolidColorBrush(strokeColor);
            rectangle.StrokeThickness = strokeThickness;

            return rectangle;
        }

        public static Ellipse CreateCircle(System.Windows.Media.Color fillColor, System.Windows.Media.Color strokeColor, double strokeThickness, double dia)
        {
            Ellipse rectangle = new Ellipse();
            rectangle.Fill = new SolidColorBrush(fillColor);
            rectangle.Stroke = new SolidColorBrush(strokeColor);
            rectangle.StrokeThickness = strokeThickness;
            rectangle.Width = dia;
            rectangle.Height = dia;

            return rectangle;
        }

        public static Ellipse CreateEllipse(System.Windows.Media.Color fillColor, System.Windows.Media.Color strokeColor, double strokeThickness, double width, double height)
        {
            Ellipse rectangle = new Ellipse();
            rectangle.Fill = new SolidColorBrush(fillColor);
            rectangle.Stroke = new SolidColorBrush(strokeColor);
            rectangle.StrokeThickness = strokeThickness;
            rectangle.Width = width;
            rectangle.Height = height;

            return rectangle;
        }

        public static Rectangle CreateRectangle(int width, int height, System.Windows.Media.Color fillColor)
        {
            Rectangle rectangle = new Rectangle();
            rectangle.Width = width;
            rectangle.Height = height;
            if(fillColor != System.Windows.Media.Colors.Transparent)
                rectangle.Fill = new SolidColorBrush(fillColor);
            return rectangle;
        }

        public static void GetPointWidthHeight(Point point1, Point point2, out int width, out int height)
        {
            // Absolute differences make the order of the points irrelevant, and the cast
            // truncates: (10,20) and (4,25.7) give width 6 and height 5.
            width = (int)Math.Abs(point2.X - point1.X);
            height = (int)Math.Abs(point2.Y - point1.Y);
        }
    }
}
