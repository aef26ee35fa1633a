using System;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Enums;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class GraphicsUtil
    {
        #region [draw bitmap]
        public static System.Drawing.Bitmap CreateBitmap(byte[] data, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            try
            {
                Rectangle rect = new Rectangle(0, 0, width, height);
                BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);
                IntPtr iBitmapPtr = bitmapData.Scan0;

                System.Runtime.InteropServices.Marshal.Copy(data, 0, iBitmapPtr, width * height * 3);

                bitmap.UnlockBits(bitmapData);

                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);

                #region dispose
                bitmapData = null;
                data = null;
                GC.Collect();
                #endregion
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Ray.Moss@GraphicsUtil]", ex);
            }
            return bitmap;
        }
        #endregion

        #region [graphics]
        #region draw border
        public static void DrawBorder(Graphics graphics, EnhancedBorderStyle borderStyle, Rectangle rectangle)
        {
            switch (borderStyle)
            {
                case EnhancedBorderStyle.Adjust:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Adjust);
                    break;
                case EnhancedBorderStyle.Bump:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Bump);
                    break;
                case EnhancedBorderStyle.Etched:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Etched);
                    break;
                case EnhancedBorderStyle.Flat:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Flat);
                    break;
                case EnhancedBorderStyle.Raised:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Raised);
                    break;
                case EnhancedBorderStyle.RaisedInner:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.RaisedInner);
                    break;
                case EnhancedBorderStyle.RaisedOuter:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.RaisedOuter);
                    break;
                case EnhancedBorderStyle.Sunken:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.Sunken);
                    break;
                case EnhancedBorderStyle.SunkenInner:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.SunkenInner);
                    break;
                case EnhancedBorderStyle.SunkenOuter:
                    ControlPaint.DrawBorder3D(graphics, rectangle, Border3DStyle.SunkenOuter);
                    break;
                case EnhancedBorderStyle.None:
                    break;
                case EnhancedBorderStyle.Dashed:
                    break;
                case EnhancedBorderStyle.Dotted:
                    break;
                case EnhancedBorderStyle.Inset:
                    break;
                case EnhancedBorderStyle.Outset:
                    break;
                case EnhancedBorderStyle.Solid:
                    break;
            }
        }

        public static void DrawBorder(Graphics graphics, EnhancedBorderStyle borderStyle, Rectangle rectangle, Color borderColor)
        {
            switch (borderStyle)
            {
                case EnhancedBorderStyle.Dashed:
                    ControlPaint.DrawBorder(graphics, rectangle, borderColor, ButtonBorderStyle.Dashed);
                    break;
                case EnhancedBorderStyle.Dotted:
                    ControlPaint.DrawBorder(graphics, rectangle, borderColor, ButtonBorderStyle.Dotted);
                    break;
                case EnhancedBorderStyle.Inset:
                    ControlPaint.DrawBorder(graphics, rectangle, borderColor, ButtonBorderStyle.Inset);
                    break;
                case EnhancedBorderStyle.Outset:
                    ControlPaint.DrawBorder(graphics, rectangle, borderColor, ButtonBorderStyle.Outset);
                    break;
                case EnhancedBorderStyle.Solid:
                    ControlPaint.DrawBorder(graphics, rectangle, borderColor, ButtonBorderStyle.Solid);
                    break;
                default:
                    DrawBorder(graphics, borderStyle, rectangle);
                    break;
            }
        }

        public static void DrawBorder(Graphics graphics, EnhancedBorderStyle borderStyle, Rectangle rectangle, Color borderColor, int borderWidth)
        {
            switch (borderStyle)
            {
                case EnhancedBorderStyle.Dashed:
                    ControlPaint.DrawBorder(graphics, rectangle,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dashed,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dashed,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dashed,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dashed);
                    break;
                case EnhancedBorderStyle.Dotted:
                    ControlPaint.DrawBorder(graphics, rectangle,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dotted,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dotted,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dotted,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Dotted);
                    break;
                case EnhancedBorderStyle.Inset:
                    ControlPaint.DrawBorder(graphics, rectangle,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Inset,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Inset,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Inset,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Inset);
                    break;
                case EnhancedBorderStyle.Outset:
                    ControlPaint.DrawBorder(graphics, rectangle,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Outset,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Outset,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Outset,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Outset);
                    break;
                case EnhancedBorderStyle.Solid:
                    ControlPaint.DrawBorder(graphics, rectangle,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Solid,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Solid,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Solid,
                                                                                borderColor, borderWidth, ButtonBorderStyle.Solid);
                    break;
            }
        }
        #endregion

        #region offset point
        public static Point OffsetPoint(Point startPoint, int offsetX, int offsetY)
        {
            Size offset = new Size(offsetX, offsetY);
            return OffsetPoint(startPoint, offset);
        }

        public static Point OffsetPoint(Point startPoint, Size offset)
        {
            Point locationPoint;

            locationPoint = Point.Add(startPoint, offset);

            return locationPoint;
        }

        public static Size PointOffset(Point startPoint, Point stopPoint)
        {
            int offsetX = stopPoint.X - startPoint.X;
            int offsetY = stopPoint.Y - startPoint.Y;

            Size offset;

            offset = new Size(offsetX, offsetY);

            return offset;
        }
        #endregion
        #endregion
    }
}
