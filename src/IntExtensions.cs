public static class IntExtensions
{
    /// <summary>
    /// Remainder that is never negative: -1.Mod(4) is 3.
    /// </summary>
    public static int Mod(this int x, int n)
    {
        int r = x % n;
        return r < 0 ? r + n : r;
    }
}
