/// <summary>
/// Converts digit characters and numeric strings to ints for parsing saved or configured values.
/// </summary>
public static class TypeCasting
{
    public static int CharToInt(char _char)
    {
        // Any other character falls outside 0 to 9, so 'a' gives 49.
        return _char - '0';
    }

    public static int[] StrinArrayToIntArray(string[] _array)
    {
        int[] _ints = new int[_array.Length];
        for (int i = 0; i < _array.Length; i++)
        {
            // An entry that is not an integer makes int.Parse throw FormatException.
            _ints[i] = int.Parse(_array[i]);
        }
        return _ints;
    }

    // One digit an entry: "021" gives {0, 2, 1}.
    public static int[] StringToIntArray(string _str)
    {
        int[] _ints = new int[_str.Length];
        for (int i = 0; i < _str.Length; i++)
        {
            _ints[i] = CharToInt(_str[i]);
        }
        return _ints;
    }
}
