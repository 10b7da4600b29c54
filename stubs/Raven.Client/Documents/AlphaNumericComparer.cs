/*
 * Stand-in for the server's alphanumeric ordering: runs of digits compare by their number, the
 * rest character by character.
 */
namespace Raven.Client.Documents;

internal class AlphaNumericComparer : IComparer<string>
{
    public int Compare(string? x, string? y)
    {
        if (x is null || y is null) return string.CompareOrdinal(x, y);

        int i = 0, j = 0;
        while (i < x.Length && j < y.Length)
        {
            int result;
            if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
            {
                var xNumber = DigitRun(x, ref i);
                var yNumber = DigitRun(y, ref j);
                result = xNumber.Length != yNumber.Length
                    ? xNumber.Length.CompareTo(yNumber.Length)
                    : string.CompareOrdinal(xNumber, yNumber);
            }
            else
            {
                result = x[i++].CompareTo(y[j++]);
            }

            if (result != 0) return result;
        }

        return (x.Length - i).CompareTo(y.Length - j);
    }

    /// <summary>
    /// Reads the digits from index on, without leading zeros, so that the longer run is the larger
    /// number.
    /// </summary>
    private static string DigitRun(string text, ref int index)
    {
        var start = index;
        while (index < text.Length && char.IsDigit(text[index])) index++;
        return text[start..index].TrimStart('0');
    }
}
