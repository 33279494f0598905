/*
 * JobAppliedType has explicit values; None is 0, the default for unset fields.
 */
using Utility.Enums;

namespace Utility.Model
{
    public enum JobAppliedType
    {
        None = 0,
        FenceEntered = 1,
        FenceExited = 2
    }
}
