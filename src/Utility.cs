/// <summary>
/// Tells whether value occurs in array by a linear IndexOf search.
/// </summary>
public static class Utility
{
    public static bool IsContainInArray(int[] array, int value)
    {
        return System.Array.IndexOf(array, value) >= 0;
    }
}
