/// <summary>
/// Config field settings.
/// </summary>
public static class CfgFields
{
    /// <summary>
    /// The occasion a config field is written and read for; Save is a saved game.
    /// </summary>
    public enum CfgContext
    {
        Save
    }
}
