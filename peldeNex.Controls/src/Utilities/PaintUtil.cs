using System.Drawing;
using System.Drawing.Drawing2D;

namespace peldeNex.Controls.Utilities
{
    /// <summary>
    /// PaintUtil 的摘要说明
    /// </summary>
    public static class PaintUtil
    {
        /// <summary>
        /// 绘制字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="fontFamily">字体</param>
        /// <param name="fontSize">字号</param>
        /// <param name="originPoint">旋转轴心</param>
        /// <param name="angle">旋转角度</param>
        /// <param name="color1">主颜色</param>
        /// <param name="color2">辅颜色</param>
        /// <param name="rotate">是否旋转</param>
        /// <param name="useShade">是否有渐变</param>
        /// <param name="g">画布</param>
        public static void PaintString(string str, string fontFamily, float fontSize, PointF originPoint, float angle, Color color1, Color color2, bool rotate, bool useShade, Graphics g)
        {

            #region 测试
            // _fontFamily falls back to this face only when fontFamily is null.
            string _fontFamily = "宋体";
            Brush _brush = null;
            #endregion

            if (fontFamily != null) _fontFamily = fontFamily;

            // The font is sized in the Font default unit, so fontSize 9 gives 9-point text
            // whatever the Graphics page unit is.
            Font _font = new Font(_fontFamily, fontSize);
            SizeF _size = g.MeasureString(str, _font);
            // The text box is centred on the origin point. For a 40x14 measured box around
            // (19,60), the text is drawn at (-1,53).
            float _x = originPoint.X - _size.Width / 2;
            float _y = originPoint.Y - _size.Height / 2;

            // The vertical blend runs over the text box, top to bottom.
            if (useShade)
                _brush = new LinearGradientBrush(new RectangleF(_x, _y, _size.Width, _size.Height), color1, color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            else
                _brush = new SolidBrush(color1);
            if (rotate)
            {
                // RotateAt turns the drawing around originPoint rather than the canvas origin. A
                // positive angle is clockwise in screen coordinates. The rotation comes before any
                // transform the caller had already set on g, which is put back afterwards.
                Matrix _oldMatrix = g.Transform;
                Matrix _myMatrix = g.Transform;
                _myMatrix.RotateAt(angle, originPoint, MatrixOrder.Prepend);
                g.Transform = _myMatrix;
                g.DrawString(str, _font, _brush, _x, _y);
                g.Transform = _oldMatrix;//还原状态
                _myMatrix.Dispose();
                _oldMatrix.Dispose();
            }
            else
                g.DrawString(str, _font, _brush, _x, _y);
            _brush.Dispose();
            _font.Dispose();
        }
        /// <summary>
        /// 绘制字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="g">画布</param>
        public static void PaintString(string str, Graphics g)
        {
            // This overload draws plain black 9pt text from the canvas origin: the text is centred
            // on half its measured size.
            SizeF size;
            using (Font font = new Font("宋体", 9F))
                size = g.MeasureString(str, font);
            PaintString(str, null, 9F, new PointF(size.Width / 2, size.Height / 2), 0F, Color.Black, Color.White, false, false, g);
        }


        /// <summary>
        /// 绘制有渐变色和倾斜的字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="originPoint">旋转轴心</param>
        /// <param name="angle">旋转角度</param>
        /// <param name="color1">主颜色</param>
        /// <param name="color2">辅颜色</param>
        /// <param name="g">画布</param>
        public static void PaintString(string str,PointF originPoint,float angle,Color color1,Color color2, Graphics g)
        {
            PaintString(str, null, 9F, originPoint, angle, color1, color2, true, true, g);
        }

        /// <summary>
        /// 绘制有倾斜的字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="originPoint">旋转轴心</param>
        /// <param name="angle">旋转角度</param>
        /// <param name="color">颜色</param>
        /// <param name="g">画布</param>
        public static void PaintString(string str, PointF originPoint, float angle, Color color, Graphics g)
        {
            // Color.White is passed only to fill the parameter; with useShade false, color2 is
            // never read.
            PaintString(str, null, 9F, originPoint, angle, color, Color.White, true, false, g);
        }

        /// <summary>
        /// 绘制阴影框
        /// </summary>
        /// <param name="location">左上角点</param>
        /// <param name="size">大小</param>
        /// <param name="color1">起始色</param>
        /// <param name="color2">终止色</param>
        /// <param name="mode">渐变模式</param>
        /// <param name="g">画布</param>
        public static void PaintShade(Point location, Size size, Color color1, Color color2, LinearGradientMode mode, Graphics g)
        {
            PaintShade(location, size, color1, color2, Color.White, mode, false, g);
        }


        /// <summary>
        /// 绘制阴影框
        /// </summary>
        /// <param name="location">左上角点</param>
        /// <param name="size">大小</param>
        /// <param name="color1">起始色</param>
        /// <param name="color2">终止色</param>
        /// <param name="frameColor">边框颜色</param>
        /// <param name="mode">渐变模式</param>
        /// <param name="drawFrame">是否有边框</param>
        /// <param name="g">画布</param>
        public static void PaintShade(Point location, Size size, Color color1, Color color2, Color frameColor, LinearGradientMode mode, bool drawFrame, Graphics g)
        {
            // The gradient runs color1 to color2 across this rectangle in the given mode. A zero
            // width or height makes the brush constructor throw.
            Rectangle _rect = new Rectangle(location,size);
            LinearGradientBrush _brush = new LinearGradientBrush(_rect, color1, color2, mode);
            g.FillRectangle(_brush,_rect);
            _brush.Dispose();
            if (drawFrame)
            {
                // The frame is shifted up and left by one pixel. Its right and bottom edges land
                // at X+Width-1 and Y+Height-1, inside the filled area.
                location = new Point(location.X-1,location.Y-1);
                Point _startPointX1r1c1 = new Point(location.X, location.Y);
                Point _endPointX1r1c1 = new Point(_rect.Width + location.X, location.Y);
                Point _startPointX1r1c2 = new Point(location.X, location.Y);
                Point _endPointX1r1c2 = new Point(location.X, _rect.Height + location.Y);
                Point _startPointX1r2c2 = new Point(_rect.Width + location.X, location.Y);
                Point _endPointX1r2c2 = new Point(_rect.Width + location.X, _rect.Height + location.Y);
                Point _startPointX1r2c1 = new Point(location.X, _rect.Height + location.Y);
                Point _endPointX1r2c1 = new Point(_rect.Width + location.X, _rect.Height + location.Y);

                // One Pen in frameColor draws every edge.
                using (Pen _pen = new Pen(frameColor))
                {
                    g.DrawLine(_pen, _startPointX1r1c1, _endPointX1r1c1);
                    g.DrawLine(_pen, _startPointX1r1c2, _endPointX1r1c2);
                    g.DrawLine(_pen, _startPointX1r2c2, _endPointX1r2c2);
                    g.DrawLine(_pen, _startPointX1r2c1, _endPointX1r2c1);
                }
            }
        }
    }
}
