namespace UIUtility.Models
{
    /// <summary>
    /// A stored flag: a message's Unread is Yes (1) until it is read.
    /// </summary>
    public enum YesNo
    {
        No,
        Yes
    }
}
