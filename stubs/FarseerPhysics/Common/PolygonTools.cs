// Stand-in for Farseer Physics' PolygonTools: rectangles and outlines traced from texture pixels.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public static class PolygonTools
    {
        /// <summary>
        /// A rectangle centred on the origin, from its half-extents.
        /// </summary>
        public static Vertices CreateRectangle(float halfWidth, float halfHeight)
        {
            return new Vertices(4)
            {
                new Vector2(-halfWidth, -halfHeight),
                new Vector2(halfWidth, -halfHeight),
                new Vector2(halfWidth, halfHeight),
                new Vector2(-halfWidth, halfHeight),
            };
        }

        /// <summary>
        /// Traces the outer outline of the opaque pixels (alpha, the top byte, above zero) of the
        /// first shape found scanning rows from the top, in pixel coordinates with corners at pixel
        /// edges. Pixels touching only at a corner count as separate. Holes are not traced.
        /// </summary>
        public static Vertices CreatePolygon(uint[] pixels, int width, bool holeDetection)
        {
            int height = pixels.Length / width;
            int start = 0;
            while (start < width * height && (pixels[start] >> 24) == 0)
            {
                start++;
            }
            Vertices result = new Vertices();
            if (start == width * height)
            {
                return result;
            }
            bool Solid(int x, int y)
            {
                return x >= 0 && y >= 0 && x < width && y < height && (pixels[y * width + x] >> 24) != 0;
            }

            // Walk the pixel edges with the solid side on the right (y down); the start corner is
            // the top-left corner of the first solid pixel, left and above of which all is clear.
            int sx = start % width, sy = start / width;
            int cx = sx, cy = sy, dx = 1, dy = 0;
            result.Add(new Vector2(cx, cy));
            while (true)
            {
                cx += dx;
                cy += dy;
                if (cx == sx && cy == sy)
                {
                    break;
                }
                int rx = -dy, ry = dx;   // right of the walking direction
                bool aheadRight = Solid(cx + Offset(dx + rx), cy + Offset(dy + ry));
                bool aheadLeft = Solid(cx + Offset(dx - rx), cy + Offset(dy - ry));
                int ndx = dx, ndy = dy;
                if (!aheadRight)
                {
                    ndx = rx;
                    ndy = ry;
                }
                else if (aheadLeft)
                {
                    ndx = -rx;
                    ndy = -ry;
                }
                if (ndx != dx || ndy != dy)
                {
                    result.Add(new Vector2(cx, cy));
                    dx = ndx;
                    dy = ndy;
                }
            }
            return result;
        }

        /// <summary>
        /// Pixel offset from a corner toward a diagonal direction component (+1 or -1).
        /// </summary>
        private static int Offset(int twice)
        {
            return twice > 0 ? 0 : -1;
        }
    }
}
