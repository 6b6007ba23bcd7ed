using System.Collections.Generic;

public static class CollectionsUtility
{
    /// <summary>
    /// One shared generator, so calls close together do not repeat the same seed.
    /// </summary>
    static System.Random rng = new System.Random();

    /// <summary>
    /// Copies this list and shuffles the copy.
    /// </summary>
    /// <returns>Shuffled copy of the source list</returns>
    public static List<T> CopyAndShuffle<T>(this List<T> source)
    {
        // The source list is never modified; only the copy is shuffled.
        var copiedList = new List<T>(source);
        copiedList.Shuffle();

        return copiedList;
    }

    /// <summary>
    /// Shuffles this list using the Fisher-Yates algorithm.
    /// </summary>
    public static void Shuffle<T>(this List<T> list)
    {
        // Walks from the end and swaps each slot with a random index at or below it. Lists of zero
        // or one item stay unchanged.
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
