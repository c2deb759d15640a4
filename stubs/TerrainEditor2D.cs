// Stand-in for the 2D terrain editor asset, a small working replacement: it shapes the surface, builds its
// points and writes them into the collider. Heights run from the terrain's bottom, 0 to Height. No mesh is drawn.
using System;
using UnityEngine;

public class TerrainEditor2D : MonoBehaviour
{
    public float Width = 10, Height = 10, RndHeight = 5, RndAmplitude = 1;
    public int RndHillsCount = 3;
    public bool FixSides;
    public float LeftFixedPoint, RightFixedPoint;
    public Material MainMaterial, CapMaterial;
    public float TextureSize = 1, CapTextureTiling = 1;
    public float[] heights = new float[0];
    public Vector2[] points = new Vector2[0];

    public void RandomizeTerrain()
    {
        heights = new float[RndHillsCount + 1];
        for (int i = 0; i < heights.Length; i++)
            heights[i] = Math.Min(Height, Math.Max(0, RndHeight + UnityEngine.Random.Range(-RndAmplitude, RndAmplitude)));
        if (FixSides) heights[0] = LeftFixedPoint;
        RightFixedPoint = heights[RndHillsCount];
    }

    public void CreateTerrain()
    {
        points = new Vector2[heights.Length];
        for (int i = 0; i < points.Length; i++) points[i] = new Vector2(Width * i / RndHillsCount, heights[i]);
    }

    public void UpdateCollider()
    {
        GetComponent<EdgeCollider2D>().points = points;
    }
}
