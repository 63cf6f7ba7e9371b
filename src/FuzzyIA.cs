/*
 * Static fuzzy-logic helpers: membership functions map a crisp value to a grade between 0 and 1,
 * and hedges and operators reshape or combine those grades.
 */
using UnityEngine;

public class FuzzyIA
{
    public FuzzyIA()
    {
    }

    /// <summary>
    /// Rising ramp; the middle branch equals (x - x0) / (x1 - x0), so with x0 = 2 and x1 = 6 a
    /// value of 3 grades 0.25.
    /// </summary>
    public static float FuzzyGrade(float value, float x0, float x1)
    {
        float result = 0.0f;
        float x = value;

        if (x <= x0)
            result = 0.0f;
        else if (x >= x1)
            result = 1.0f;
        else
            result = x / (x1 - x0) - x0 / (x1 - x0);

        return result;
    }

    /// <summary>
    /// Falling ramp equal to (x1 - x) / (x1 - x0); with the same bounds, 3 grades 0.75.
    /// </summary>
    public static float FuzzyReverseGrade(float value, float x0, float x1)
    {
        float result = 0.0f;
        float x = value;

        if (x <= x0)
            result = 1.0f;
        else if (x >= x1)
            result = 0.0f;
        else
            result = -x / (x1 - x0) + x1 / (x1 - x0);

        return result;
    }

    /// <summary>
    /// Peaks at x1, and values at or past x2 match no branch and stay 0. With 0, 4, 8, a value of 6
    /// grades (8 - 6) / 4 = 0.5.
    /// </summary>
    public static float FuzzyTriangle(float value, float x0, float x1, float x2)
    {
        float result = 0.0f;
        float x = value;

        if (x <= x0)
            result = 0.0f;
        else if (x == x1)
            result = 1.0f;
        else if ((x > x0) && (x < x1))
            result = x / (x1 - x0) - x0 / (x1 - x0);
        else if (x < x2)
            result = -x / (x2 - x1) + x2 / (x2 - x1);

        return result;
    }

    public static float FuzzyTrapezoid(float value, float x0, float x1, float x2, float x3)
    {
        float result = 0.0f;
        float x = value;

        // Flat at 1 from x1 to x2 inclusive, ramps on each side, and 0 at or past x3.
        if (x <= x0)
            result = 0.0f;
        else if ((x >= x1) && (x <= x2))
            result = 1.0f;
        else if ((x > x0) && (x < x1))
            result = x / (x1 - x0) - x0 / (x1 - x0);
        else if ((x > x2) && (x < x3))
            result = -x / (x3 - x2) + x3 / (x3 - x2);

        return result;
    }

    /// <summary>
    /// Squaring sharpens a grade, so 0.5 becomes 0.25; the square root below reverses that.
    /// </summary>
    public static float FuzzyHedgeVery(float value)
    {
        return (value * value);
    }

    public static float FuzzyHedgeNotVery(float value)
    {
        return Mathf.Sqrt(value);
    }

    /// <summary>
    /// AND keeps the weaker grade and OR the stronger.
    /// </summary>
    public static float FuzzyAND(float a, float b)
    {
        return Mathf.Min(a, b);
    }

    public static float FuzzyOR(float a, float b)
    {
        return Mathf.Max(a, b);
    }

    public static float FuzzyNOT(float a)
    {
        return 1.0f - a;
    }

    /// <summary>
    /// Probabilistic sum, so 0.5 and 0.5 give 0.75; the clamp keeps inputs outside 0..1 from
    /// leaving the range.
    /// </summary>
    public static float FuzzyProbOR(float a, float b)
    {
        return Mathf.Clamp01(a + b - a * b);
    }
}
