// Stand-in for NGUI's Localization: the game ships no localization file, so a key reads as itself, as NGUI does for a missing key.
public static class Localization
{
    public static string Get(string key)
    {
        return key;
    }
}
