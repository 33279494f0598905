namespace Utility.Enums
{
    /// <summary>
    /// How often the data usage count starts over.
    /// </summary>
    public enum DataUsageCycle
    {
        Monthly,
        Weekly,
        Custom
    }
}
