/*
 * Builds a randomized 100-point curve in the XY plane from a start position to an end position,
 * for moving an object along an arc. A random control point is chosen near the midpoint of the
 * segment. A quadratic Bézier curve is then sampled by repeated Lerp, and the points are smoothed
 * by averaging neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetMovePath
{ 
    //获得移动到Center坐标的曲线carryDown的type=1向左上角   type=2 椭圆
	public static List<Vector3> GetDiamondMovePath(Vector3 startPos, Vector3 endPos, ParticleMoveType type = ParticleMoveType.LeftUp)
    {
        // The z components are dropped, so every returned point has a z of zero.
        Vector3 begin = new Vector3(startPos.x, startPos.y);

        Vector3 end = new Vector3(endPos.x, endPos.y);

        float range = Vector3.Distance(begin, end) / 2;

        float centerX = (begin.x + end.x) / 2;
        float centerY = (begin.y + end.y) / 2;

        float coordinatesX = 0;
        float coordinatesY = 0;

        switch (type)
        {
            case ParticleMoveType.LeftUp:
                {
                    // Offsets scale with half the start–end distance. For example, from (0,0) to
                    // (4,0) the range is 2, and the control point lands with x in 0..1.5 and y in
                    // 0.5..2, up and to the left of the midpoint (2,0).
                    coordinatesX = centerX + UnityEngine.Random.Range(-range, -range / 4);
                    coordinatesY = centerY + UnityEngine.Random.Range(range, range / 4);
                }
                break;

            case ParticleMoveType.Circle:
                {
                    coordinatesX = centerX + UnityEngine.Random.Range(-range / 2, range / 2);
                    coordinatesY = centerY + UnityEngine.Random.Range(-range / 2, range / 2);
                }
                break;

            default:
                {
                    coordinatesX = centerX + UnityEngine.Random.Range(-range, -range / 4);
                    coordinatesY = centerY + UnityEngine.Random.Range(range, range / 4);
                }
                break;
        }
     

		Vector2 c = new Vector2(coordinatesX, coordinatesY);
		
		List<Vector3> results = new List<Vector3>();

        // steps sets the parameter scale, with t = i/steps: a larger value places the sampled
        // points closer together, and t reaches 1 when i equals steps.
        float steps = UnityEngine.Random.Range(25f, 50f);

		for (int i = 0; i < 100; i++)
        {
            Vector3 trans_point1 = Vector3.Lerp(begin, c, i / steps);
            Vector3 trans_point2 = Vector3.Lerp(c, end, i / steps);
            // Lerping between the two intermediate points is de Casteljau's construction of the
            // quadratic Bézier curve with control point c.
            Vector3 lastoutput = Vector3.Lerp(trans_point1, trans_point2, i / steps);
            results.Add(lastoutput);

		}
        // Each point becomes the midpoint of itself and its still-unmodified successor. The last
        // point is left as is, and the count stays 100.
        for (int i = 1; i < results.Count; i++) { 
            results[i - 1] = Vector3.Lerp(results[i - 1], results[i], 0.5f);
		}
		return results;
	}

   
}
