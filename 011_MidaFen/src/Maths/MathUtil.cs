/*
 * Computes the floor of the base-2 logarithm of a positive integer by counting the digits of its
 * binary form.
 */
using System;

namespace GeneralLib.Maths
{
    public class MathUtil
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetRootBase2(int val)
        {
            var result = 0;
            var binaryStr = string.Empty;
            if (val > 0)
            {
                binaryStr = Convert.ToString(val, 2);
                // For example, 10 gives "1010", so the result is 3; zero and negative values skip
                // this and return 0.
                result = binaryStr.Length - 1;
            }
            return result;
        }
    }
}
