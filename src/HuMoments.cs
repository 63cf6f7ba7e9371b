/*
 * Computes shape descriptors of a PixelMask. m sums x^p times y^q times each pixel's value over
 * the whole mask. CalculateHumoments combines those raw moments into the centroid, then into
 * scale-normalized central moments, and from them into the seven Hu invariants plus an eighth
 * value. CalculateHistogram counts pixels per value. Each raw moment is a full pass over the mask,
 * so one CalculateHumoments call walks it ten times.
 */
using System;

public class HuMoments
{
    public HuMoments()
    {
    }

    static double m(int p, int q, PixelMask img)
    {
        double result = 0.0;

        for (int y = 0; y < img.height; y++)
        {
            for (int x = 0; x < img.width; x++)
            {
                result += Math.Pow(x, p) * Math.Pow(y, q) * img.GetPixel(x, y);
            }
        }
        return result;
    }

    /// <summary>
    /// Central moment taken about the point (xg, yg) rather than the origin, computed by direct
    /// summation.
    /// </summary>
    static double n(int p, int q, double xg, double yg, PixelMask img)
    {
        double result = 0.0;

        for (int y = 0; y < img.height; y++)
        {
            for (int x = 0; x < img.width; x++)
            {
                result += Math.Pow(x - xg, p) * Math.Pow(y - yg, q) * img.GetPixel(x, y);
            }
        }
        return result;
    }



    static public double[] CalculateHistogram(PixelMask img)
    {
        // Two bins indexed by the pixel value itself, so GetPixel must return 0 or 1 here; any
        // other value throws IndexOutOfRangeException.
        double[] histogram = new double[2];
        histogram[0] = histogram[1] = 0.0;

        for (int y = 0; y < img.height; y++)
            for (int x = 0; x < img.width; x++)
                histogram[img.GetPixel(x, y)]++;

        return histogram;
    }

    static public double[] CalculateHumoments(PixelMask img)
    {
        // Eight slots: indices 0 to 6 hold the Hu invariants and 7 an extra invariant.
        double[] humoments = new double[8];

        // CLASSICAL MOMENTS
        double m00 = m(0, 0, img);
        double m10 = m(1, 0, img);
        double m01 = m(0, 1, img);
        // A mask whose values sum to zero has no centroid; returning null avoids dividing by zero
        // below, so callers must check the result.
        if (m00 == 0)
            return null;

        // BASE MOMENTS
        double xg = m10 / m00;
        double yg = m01 / m00;
        double m11 = m(1, 1, img);
        double m21 = m(2, 1, img);
        double m12 = m(1, 2, img);
        double m02 = m(0, 2, img);
        double m20 = m(2, 0, img);
        double m30 = m(3, 0, img);
        double m03 = m(0, 3, img);

        // NORMALIZED CENTRAL MOMENTS
        double n11 = (m11 - xg * m01) / Math.Pow(m00, 2);
        double n20 = (m20 - xg * m10) / Math.Pow(m00, 2);
        double n02 = (m02 - yg * m01) / Math.Pow(m00, 2);
        double n21 = (m21 - 2 * xg * m11 - yg * m20 + 2 * xg * xg * m01) / Math.Pow(m00, 2.5);
        double n12 = (m12 - 2 * yg * m11 - xg * m02 + 2 * yg * yg * m10) / Math.Pow(m00, 2.5);
        double n30 = (m30 - 3 * xg * m20 + 2 * xg * xg * m10) / Math.Pow(m00, 2.5);
        double n03 = (m03 - 3 * yg * m02 + 2 * yg * yg * m01) / Math.Pow(m00, 2.5);

        // FIRST HU MOMENT
        humoments[0] = n20 + n02;

        // SECOND HU MOMENT
        humoments[1] = Math.Pow(n20 - n02, 2) + 4 * Math.Pow(n11, 2);

        // THIRD HU MOMENT
        humoments[2] = Math.Pow(n30 - 3 * n12, 2) + Math.Pow(3 * n21 - n03, 2);

        // FOURTH HU MOMENT
        humoments[3] = Math.Pow(n30 + n12, 2) + Math.Pow(n21 + n03, 2);

        // FIFTH HU MOMENT
        humoments[4] = (n30 - 3 * n12) * (n30 + n12) * (Math.Pow(n30 + n12, 2) - 3 * Math.Pow(n21 + n03, 2)) +
                        (3 * n21 - n03) * (n21 + n03) * (3 * Math.Pow(n30 + n12, 2) - Math.Pow(n21 + n03, 2));

        // SIXTH HU MOMENT
        humoments[5] = (n20 - n02) * (Math.Pow(n30 + n12, 2) - Math.Pow(n21 + n03, 2)) + 4 * n11 * (n30 + n12) * (n21 + n03);

        // SEVENTH HU MOMENT
        humoments[6] = (3 * n21 - n03) * (n30 + n12) * (Math.Pow(n30 + n12, 2) - 3 * Math.Pow(n21 + n03, 2)) -
                        (n30 - 3 * n12) * (n21 + n03) * (3 * Math.Pow(n30 + n12, 2) - Math.Pow(n21 + n03, 2));

        // Extra invariant beyond the seven, built from n11 and the second- and third-order terms.
        humoments[7] = n11 * (Math.Pow(n30 + n12, 2) - Math.Pow(n03 + n21, 2)) - (n20 - n02) * (n30 + n12) * (n03 + n21);

        return humoments;
    }
}
