using System;
using System.Drawing;

namespace Veltario.NVR.CommonLibrary.Utility
{
    public class MathUtil
    {
        /// <summary>
        /// get distance
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double EvaluationDistance(Point a,Point b)
        {
            double distance = Math.Sqrt(Math.Pow(a.X-b.X,2)+Math.Pow(a.Y-b.Y,2));
            return distance;
        }

        /// <summary>
        /// get old value for new proportion
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="actualValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static int GetOldValueByProportion(int baseValue, int actualValue, int newValue)
        {
            return (baseValue * newValue) / actualValue;
        }

        /// <summary>
        /// get new value for old proportion
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="actualValue"></param>
        /// <param name="oldValue"></param>
        /// <returns></returns>
        public static int GetNewValueByProportion(int baseValue, int actualValue, int oldValue)
        {
            return (actualValue * oldValue) / baseValue;
        }

        /// <summary>
        /// get old value for new proportion
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="actualValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static float GetOldValueByProportion(float baseValue, float actualValue, float newValue)
        {
            return (baseValue * newValue) / actualValue;
        }

        /// <summary>
        /// get new value for old proportion
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="actualValue"></param>
        /// <param name="oldValue"></param>
        /// <returns></returns>
        public static float GetNewValueByProportion(float baseValue, float actualValue, float oldValue)
        {
            return (actualValue * oldValue) / baseValue;
        }
    }
}
