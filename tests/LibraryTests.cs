/*
 * Tests for the game's FuzzyIA membership functions and operators, Hu moments and histograms of a
 * PixelMask, the PriorityQueue ordering and Polygon's centre and point test. Each test checks a
 * few worked values.
 */
using UnityEngine;
using Xunit;

// The game's own libraries (FuzzyIA, HuMoments, PriorityQueue, Polygon), called as their callers call them.
public class LibraryTests
{
    [Fact]
    public void FuzzyShapesGradeTheirValues()
    {
        // FuzzyGrade rises linearly from 2 to 6: (3 - 2) / (6 - 2) = 0.25, and past 6 it stays 1.
        // The reverse grade gives 1 - 0.25 = 0.75.
        Assert.Equal(0.25f, FuzzyIA.FuzzyGrade(3, 2, 6));
        Assert.Equal(1f, FuzzyIA.FuzzyGrade(7, 2, 6));
        Assert.Equal(0.75f, FuzzyIA.FuzzyReverseGrade(3, 2, 6));
        Assert.Equal(0f, FuzzyIA.FuzzyReverseGrade(6, 2, 6));
        // The triangle peaks at 4: (3 - 2) / 2 = 0.5 on the way up and (6 - 5) / 2 = 0.5 on the
        // way down.
        Assert.Equal(0.5f, FuzzyIA.FuzzyTriangle(3, 2, 4, 6));
        Assert.Equal(1f, FuzzyIA.FuzzyTriangle(4, 2, 4, 6));
        Assert.Equal(0.5f, FuzzyIA.FuzzyTriangle(5, 2, 4, 6));
        // The trapezoid rises from 2 to 4, stays at 1 from 4 to 6 and falls to 0 at 8.
        Assert.Equal(0.5f, FuzzyIA.FuzzyTrapezoid(3, 2, 4, 6, 8));
        Assert.Equal(1f, FuzzyIA.FuzzyTrapezoid(5, 2, 4, 6, 8));
        Assert.Equal(0f, FuzzyIA.FuzzyTrapezoid(9, 2, 4, 6, 8));
        // Very squares the grade (0.5² = 0.25), and NotVery takes its square root.
        Assert.Equal(0.25f, FuzzyIA.FuzzyHedgeVery(0.5f));
        Assert.Equal(0.5f, FuzzyIA.FuzzyHedgeNotVery(0.25f));
        Assert.Equal(0.2f, FuzzyIA.FuzzyAND(0.2f, 0.7f));
        Assert.Equal(0.7f, FuzzyIA.FuzzyOR(0.2f, 0.7f));
        Assert.Equal(0.75f, FuzzyIA.FuzzyNOT(0.25f));
        // Probabilistic OR is a + b - ab: 0.5 + 0.5 - 0.25 = 0.75. For 1.2 and 0.5 it gives 1.1,
        // which is capped at 1.
        Assert.Equal(0.75f, FuzzyIA.FuzzyProbOR(0.5f, 0.5f));
        Assert.Equal(1f, FuzzyIA.FuzzyProbOR(1.2f, 0.5f));
    }

    [Fact]
    public void FuzzyTriangleIsZeroPastItsEnd()
    {
        // At either end of the triangle and outside it, the grade is 0.
        Assert.Equal(0f, FuzzyIA.FuzzyTriangle(6, 2, 4, 6));
        Assert.Equal(0f, FuzzyIA.FuzzyTriangle(9, 2, 4, 6));
        Assert.Equal(0f, FuzzyIA.FuzzyTriangle(1, 2, 4, 6));
    }

    /// <summary>
    /// Sets pixels from `from` up to, but not including, `to` on both axes. All other pixels keep
    /// alpha 0.
    /// </summary>
    static PixelMask Square(int size, int from, int to)
    {
        var tex = new Texture2D(size, size);
        var pixels = new Color32[size * size];
        for (int y = from; y < to; y++)
            for (int x = from; x < to; x++)
                pixels[y * size + x] = new Color32(255, 255, 255, 255);
        tex.SetPixels32(pixels);
        tex.Apply();
        return new PixelMask(tex, 0, 0);
    }

    [Fact]
    public void HuMomentsOfASquareAndOfAnEmptyMask()
    {
        Host.NewScene();
        PixelMask square = Square(8, 2, 6);
        double[] hu = HuMoments.CalculateHumoments(square);
        Assert.Equal(8, hu.Length);
        Assert.Equal(0.15625, hu[0], 6);   // (20 + 20) / 16^2: four columns and rows about 3.5
        Assert.Equal(0, hu[1], 9);         // the square is as wide as it is tall
        Assert.Equal(0, hu[2], 9);         // and symmetric about its centre
        // In the 8 by 8 mask, 48 pixels are unset and the 4 by 4 square sets 16.
        Assert.Equal(new double[] { 48, 16 }, HuMoments.CalculateHistogram(square));
        // A mask with no set pixels gives null instead of moments.
        Assert.Null(HuMoments.CalculateHumoments(Square(8, 0, 0)));
    }

    [Fact]
    public void PriorityQueueDequeuesLowestFirstInInsertionOrder()
    {
        var queue = new PriorityQueue<float, string>();
        queue.Enqueue("c", 3);
        queue.Enqueue("a1", 1);
        queue.Enqueue("b", 2);
        queue.Enqueue("a2", 1);
        // Replace moves c from priority 3 to 0.5, ahead of everything else. a1 and a2 share
        // priority 1 and come out in the order they went in.
        queue.Replace("c", 3, 0.5f);
        Assert.Equal("c, a1, a2, b, ", queue.ToString());
        Assert.Equal("c", queue.Dequeue());
        Assert.Equal("a1", queue.Dequeue());
        Assert.Equal("a2", queue.Dequeue());
        Assert.Equal("b", queue.Dequeue());
        Assert.True(queue.IsEmpty);
    }

    [Fact]
    public void PolygonCentreAndContainedPoints()
    {
        var poly = new Polygon(0, new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 4, 0) }, Vector3.forward);
        // The centre is the mean of the three vertices: (0 + 4 + 0) / 3 = 4/3 on both x and y.
        Assert.Equal(new Vector3(4 / 3f, 4 / 3f, 0), poly.center);
        Assert.True(poly.containsPoint(new Vector3(1, 1, 0)));
        // A vertex counts as inside, and (3, 3) lies beyond the hypotenuse.
        Assert.True(poly.containsPoint(new Vector3(0, 0, 0)));
        Assert.False(poly.containsPoint(new Vector3(3, 3, 0)));
        Assert.False(poly.containsPoint(new Vector3(2, 2, 0)));   // on the edge from verts[1] to verts[2]
    }
}
