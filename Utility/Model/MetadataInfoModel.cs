using System;

namespace Utility.Model
{
    [Serializable]
    public class MetadataInfoModel
    {
    }
}
