/*
 * Computes the axis-aligned bounding rectangle of a set of 2D points and returns its four corners.
 */
using UnityEngine;

/**************************************
 * 
 * 几何计算工具类
 * 
 **************************************/ 

public static class GeoUtil
{
    // 边框最大最小坐标
    public static Vector2[] CalculateBounds(Vector2[] points)
    {
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        float minY = float.MaxValue;
        float maxY = float.MinValue;

        foreach (Vector2 point in points)
        {
            if (minX > point.x)
                minX = point.x;
            if (maxX < point.x)
                maxX = point.x;
            if (minY > point.y)
                minY = point.y;
            if (maxY < point.y)
                maxY = point.y;
        }

        // Corners run min-min, max-min, max-max, min-max. For example, points (1,5) and (3,2) give
        // (1,2), (3,2), (3,5), (1,5). An empty array leaves the starting extreme values in place.
        return new Vector2[] {
            new Vector2(minX, minY),
            new Vector2(maxX, minY),
            new Vector2(maxX, maxY),
            new Vector2(minX, maxY) };
    }
}
