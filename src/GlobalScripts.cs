public class GlobalScripts
{
    // The level chosen in the menu, read by the level.
    public static int CurrLevelIndex;
}
