using UnityEngine;

namespace SyreVik.Util
{
    /// <summary>
    /// Shapes drawn with Gizmos lines.
    /// </summary>
    public static class GizmosHelper
    {
        // Lines making a circle.
        private const int CIRCLE_SEGMENTS = 32;

        /// <summary>
        /// Draws the circle of inRadius around inCenter, in the plane at right angles to inNormal.
        /// </summary>
        public static void DrawCircle(Vector3 inCenter, Vector3 inNormal, float inRadius, Color inColor)
        {
            Vector3 normal = inNormal.normalized;
            // Two axes of the circle's plane, each inRadius long.
            Vector3 side = Mathf.Abs(normal.x) < 0.9f ? Vector3.right : Vector3.up;
            Vector3 axisA = Vector3.Cross(normal, side).normalized * inRadius;
            Vector3 axisB = Vector3.Cross(normal, axisA);

            Gizmos.color = inColor;
            Vector3 previous = inCenter + axisA;
            for (int n = 1; n <= CIRCLE_SEGMENTS; n++)
            {
                float angle = n * 2.0f * Mathf.PI / CIRCLE_SEGMENTS;
                Vector3 point = inCenter + axisA * Mathf.Cos(angle) + axisB * Mathf.Sin(angle);
                Gizmos.DrawLine(previous, point);
                previous = point;
            }
        }
    }
}
