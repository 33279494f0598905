/*
 * Holds the rows that make up a selected time fence.
 */
namespace Utility.Model
{
    public class SelectFenceModel
    {
        public TimeFenceRow[] TimeFenceRows { get; set; }
    }
}
