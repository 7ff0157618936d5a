/*
 * Array Contains extension: returns true when Array.IndexOf finds the value using default
 * equality.
 */
using System;

namespace BrataRen.Bounzy
{
    public static class ArrayExtensions
    {
        public static bool Contains<T>(this T[] array, T val)
        {
            return (Array.IndexOf(array,val) >= 0);
        }
    }
}
