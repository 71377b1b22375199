using System.Windows;

namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// 計算用ヘルパー
    /// </summary>
    public static class CalculateHelper
    {
        /// <summary>
        /// Distance between two points.
        /// </summary>
        public static double CalculateDistance(Point point1, Point point2)
        {
            return (point2 - point1).Length;
        }

        /// <summary>
        /// Distance between the ends of two vectors.
        /// </summary>
        public static double CalculateDistance(Vector vector1, Vector vector2)
        {
            return (vector2 - vector1).Length;
        }
    }
}
