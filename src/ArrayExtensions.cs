/*
 * Extension method that returns a uniformly random element; Random.Range with int arguments
 * excludes the upper bound.
 */
using UnityEngine;

public static class ArrayExtensions
{
    public static T RandomItem<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }
}
