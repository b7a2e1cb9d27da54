using System.Collections.Generic;

public static class ListExtensions
{
    /// <summary>
    /// A new list with the same items, so the copy can change without touching the source.
    /// </summary>
    public static List<T> Clone<T>(this List<T> list)
    {
        return new List<T>(list);
    }
}
