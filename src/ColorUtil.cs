/*
 * Builds Unity Colors from integer channels on a 0..255 scale, capping each above 255 and dividing
 * by 255; e.g. (255, 128, 0) gives (1, 0.502, 0, 1), and alpha defaults to 255.
 */
using UnityEngine;

public class ColorUtil
{
    static int MAX_VALUE = 255;
    public static Color Create(int r, int g, int b)
    {
        return Create(r, g, b, MAX_VALUE);
    }

    public static Color Create(int r, int g, int b, int a)
    {
        r = r < MAX_VALUE ? r : MAX_VALUE;
        g = g < MAX_VALUE ? g : MAX_VALUE;
        b = b < MAX_VALUE ? b : MAX_VALUE;
        a = a < MAX_VALUE ? a : MAX_VALUE;

        return new Color((r * 1.0f) / MAX_VALUE, (g * 1.0f) / MAX_VALUE, (b * 1.0f) / MAX_VALUE, (a * 1.0f) / MAX_VALUE);
    }  

    public static Color Create(string color)
    {
        return new Color();
    }
}
