// Stand-in for Farseer Physics' Triangulate: splits a simple polygon into convex pieces.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common.Decomposition
{
    /// <summary>
    /// The requested algorithm; every value runs the same ear clipping and merging.
    /// </summary>
    public enum TriangulationAlgorithm
    {
        Bayazit,
    }

    public static class Triangulate
    {
        private const int MaxPieceVertices = 8;

        /// <summary>
        /// Splits a simple polygon into convex pieces of at most 8 points that cover it: ear
        /// clipping into triangles, then merging neighbours while the union stays convex
        /// (Hertel-Mehlhorn). Points whose turn is below tolerance (sine of the angle) are dropped
        /// first; with discardAndFixInvalid, degenerate pieces are dropped and a polygon with no
        /// valid ear left is cut at its most convex point.
        /// </summary>
        public static List<Vertices> ConvexPartition(Vertices vertices, TriangulationAlgorithm algorithm, bool discardAndFixInvalid, float tolerance)
        {
            List<Vector2> pts = Clean(vertices, tolerance);
            List<Vertices> result = new List<Vertices>();
            if (pts.Count < 3)
            {
                return result;
            }
            List<List<int>> polys = EarClip(pts, discardAndFixInvalid);
            Merge(pts, polys);
            foreach (List<int> poly in polys)
            {
                if (poly == null)
                {
                    continue;
                }
                Vertices v = new Vertices(poly.Count);
                foreach (int i in poly)
                {
                    v.Add(pts[i]);
                }
                v = new Vertices(Clean(v, 1e-5f));
                if (v.Count >= 3 && (!discardAndFixInvalid || v.SignedArea2() > 1e-6f))
                {
                    result.Add(v);
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the points in positive winding, without repeats or points on a straight line.
        /// </summary>
        private static List<Vector2> Clean(Vertices vertices, float tolerance)
        {
            List<Vector2> p = new List<Vector2>(vertices);
            if (new Vertices(p).SignedArea2() < 0f)
            {
                p.Reverse();
            }
            bool removed = true;
            while (removed && p.Count >= 3)
            {
                removed = false;
                for (int i = 0; i < p.Count && p.Count >= 3; i++)
                {
                    Vector2 prev = p[(i + p.Count - 1) % p.Count], next = p[(i + 1) % p.Count];
                    Vector2 e1 = p[i] - prev, e2 = next - p[i];
                    float l = e1.Length() * e2.Length();
                    if (l < 1e-12f || Math.Abs(Cross(e1, e2)) <= tolerance * l)
                    {
                        p.RemoveAt(i);
                        removed = true;
                        i--;
                    }
                }
            }
            return p;
        }

        private static List<List<int>> EarClip(List<Vector2> pts, bool fixInvalid)
        {
            List<List<int>> tris = new List<List<int>>();
            List<int> ring = new List<int>();
            for (int i = 0; i < pts.Count; i++)
            {
                ring.Add(i);
            }
            while (ring.Count > 3)
            {
                int ear = -1, fallback = -1;
                float best = float.MinValue;
                for (int i = 0; i < ring.Count && ear < 0; i++)
                {
                    int a = ring[(i + ring.Count - 1) % ring.Count], b = ring[i], c = ring[(i + 1) % ring.Count];
                    float turn = Cross(pts[b] - pts[a], pts[c] - pts[b]);
                    if (turn <= 0f)
                    {
                        continue;
                    }
                    if (turn > best)
                    {
                        best = turn;
                        fallback = i;
                    }
                    bool empty = true;
                    foreach (int k in ring)
                    {
                        if (k != a && k != b && k != c && pts[k] != pts[a] && pts[k] != pts[b] && pts[k] != pts[c]
                            && InTriangle(pts[k], pts[a], pts[b], pts[c]))
                        {
                            empty = false;
                            break;
                        }
                    }
                    if (empty)
                    {
                        ear = i;
                    }
                }
                if (ear < 0)
                {
                    // Not a simple polygon (or rounding trouble): cut the most convex point anyway.
                    if (!fixInvalid || fallback < 0)
                    {
                        break;
                    }
                    ear = fallback;
                }
                tris.Add(new List<int> { ring[(ear + ring.Count - 1) % ring.Count], ring[ear], ring[(ear + 1) % ring.Count] });
                ring.RemoveAt(ear);
            }
            if (ring.Count == 3)
            {
                tris.Add(ring);
            }
            return tris;
        }

        /// <summary>
        /// Merges pieces across shared edges while the union is convex and small enough.
        /// </summary>
        private static void Merge(List<Vector2> pts, List<List<int>> polys)
        {
            bool merged = true;
            while (merged)
            {
                merged = false;
                Dictionary<long, int> edges = new Dictionary<long, int>();
                for (int i = 0; i < polys.Count; i++)
                {
                    List<int> p = polys[i];
                    for (int k = 0; p != null && k < p.Count; k++)
                    {
                        edges[Key(p[k], p[(k + 1) % p.Count])] = i;
                    }
                }
                for (int i = 0; i < polys.Count && !merged; i++)
                {
                    List<int> p = polys[i];
                    for (int k = 0; p != null && k < p.Count && !merged; k++)
                    {
                        int a = p[k], b = p[(k + 1) % p.Count];
                        if (!edges.TryGetValue(Key(b, a), out int j) || j == i || polys[j].Count + p.Count - 2 > MaxPieceVertices)
                        {
                            continue;
                        }
                        List<int> q = polys[j];
                        // p runs a->b and q runs b->a: walk p from b round to a, then q past a up to b.
                        List<int> union = new List<int>();
                        for (int m = 0; m < p.Count; m++)
                        {
                            union.Add(p[(k + 1 + m) % p.Count]);
                        }
                        int qa = q.IndexOf(a);
                        for (int m = 1; m < q.Count - 1; m++)
                        {
                            union.Add(q[(qa + m) % q.Count]);
                        }
                        if (IsConvex(pts, union))
                        {
                            polys[i] = union;
                            polys[j] = null;
                            merged = true;
                        }
                    }
                }
            }
        }

        private static bool IsConvex(List<Vector2> pts, List<int> poly)
        {
            for (int i = 0; i < poly.Count; i++)
            {
                Vector2 a = pts[poly[(i + poly.Count - 1) % poly.Count]], b = pts[poly[i]], c = pts[poly[(i + 1) % poly.Count]];
                Vector2 e1 = b - a, e2 = c - b;
                if (Cross(e1, e2) < -1e-6f * e1.Length() * e2.Length())
                {
                    return false;
                }
            }
            return true;
        }

        private static bool InTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
        {
            return Cross(b - a, p - a) >= 0f && Cross(c - b, p - b) >= 0f && Cross(a - c, p - c) >= 0f;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        private static long Key(int a, int b)
        {
            return ((long)a << 32) | (uint)b;
        }
    }
}
