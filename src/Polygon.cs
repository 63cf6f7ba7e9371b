/*
 * Polygon is a navigation node holding vertices, a centroid, a normal, neighbours with their
 * shared edges, a traversal cost, and A* search state kept on the node itself. PolygonAdj pairs
 * two polygon ids with the edge between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Polygon
{
    public int id;
    public Vector3[] verts;
    public Vector3 center;
    public Vector3 normal;
    public List<Polygon> Adj = new List<Polygon>();
    public Dictionary<int, Vector3[]> AdjEdge = new Dictionary<int, Vector3[]>();

    public float custo = 1;


    //for A* search
    public int parent = -1;
    public float f, g, h;
    public bool isInClosed, isInOpen;

    public Polygon(int id, Vector3[] v, Vector3 n, float custo = 1)
    {
        this.id = id;
        verts = v;
        normal = n;
        this.custo = custo;

        //find center
        Vector3 c = Vector3.zero;
        foreach (Vector3 vec in v)
            c += vec;

        // The centroid is the vertex mean, so an empty array divides by zero and gives NaN
        // components.
        c /= (float)v.Length;
        center = c;
    }

    /// <summary>
    /// Call this on every polygon before a new search, because the scores and open/closed flags
    /// persist on the node between searches.
    /// </summary>
    public void ResetAStarData()
    {
        parent = -1;
        f = g = h = 0;
        isInClosed = false;
        isInOpen = false;
    }

    /// <summary>
    /// Barycentric test on the triangle of the first three vertices only, with u and v as weights
    /// along verts[2] and verts[1] from verts[0]. The strict u + v &lt; 1 excludes the edge
    /// opposite verts[0], while the other two edges count as inside.
    /// </summary>
    public bool containsPoint(Vector3 p)
    {
        Vector3 v0 = verts[2] - verts[0];
        Vector3 v1 = verts[1] - verts[0];
        Vector3 v2 = p - verts[0];

        float dot00 = Vector3.Dot(v0, v0);
        float dot01 = Vector3.Dot(v0, v1);
        float dot02 = Vector3.Dot(v0, v2);
        float dot11 = Vector3.Dot(v1, v1);
        float dot12 = Vector3.Dot(v1, v2);

        float invDenom = 1.0f / (dot00 * dot11 - dot01 * dot01);
        float u = (dot11 * dot02 - dot01 * dot12) * invDenom;
        float v = (dot00 * dot12 - dot01 * dot02) * invDenom;
        return ((u >= 0) && (v >= 0) && ((u + v) < 1));
    }
}

public class PolygonAdj {
    public int p0,p1;
    public Vector3[] edge;

    public PolygonAdj(int a,int b, Vector3 edge1, Vector3 edge2) {
        p0 = a;
        p1 = b;
        edge = new Vector3[2];
        edge[0] = edge1;
        edge[1] = edge2;
    }
}
