/*
 * Fence model that adds a SelectFence to the members inherited from BaseFenceModel.
 */
namespace Utility.Model
{
    public class TimeFenceModel : BaseFenceModel
    {
        public SelectFenceModel SelectFence { get; set; }
    }
}
