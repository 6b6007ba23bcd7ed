/*
 * Copies a list of any IRollable type into a new List<IRollable>, one element at a time and in
 * order, because List<T> is invariant.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixreria.BOD
{
    public static class Converter
    {
        public static List<IRollable> Convert<T>(List<T> source) where T : IRollable
        {
            List<IRollable> converted = new List<IRollable>();

            for (int i = 0; i < source.Count; i++)
            {
                converted.Add(source[i]);
            }

            return converted;
        }
    }
}
