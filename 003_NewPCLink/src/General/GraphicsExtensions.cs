// Graphics helper: a circle of radius r around (cx, cy).
using System.Drawing;

public static class GraphicsExtensions
{
    public static void DrawCircle(this Graphics g, Pen pen, float cx, float cy, float r)
    {
        g.DrawEllipse(pen, cx - r, cy - r, r + r, r + r);
    }
}
