// Stand-in for Farseer Physics' SimplifyTools: thins out polygon points.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common.PolygonManipulation
{
    public static class SimplifyTools
    {
        /// <summary>
        /// Drops each point that lies closer than distance to the last point kept (the closing
        /// edge included), keeping at least three points.
        /// </summary>
        public static Vertices ReduceByDistance(Vertices vertices, float distance)
        {
            if (vertices.Count <= 3)
            {
                return new Vertices(vertices);
            }
            float limit = distance * distance;
            Vertices result = new Vertices(vertices.Count);
            foreach (Vector2 v in vertices)
            {
                if (result.Count == 0 || Vector2.DistanceSquared(result[result.Count - 1], v) >= limit)
                {
                    result.Add(v);
                }
            }
            while (result.Count > 3 && Vector2.DistanceSquared(result[result.Count - 1], result[0]) < limit)
            {
                result.RemoveAt(result.Count - 1);
            }
            return result.Count >= 3 ? result : new Vertices(vertices);
        }
    }
}
