using System.Collections.Generic;

namespace Utility.Model
{
    /// <summary>
    /// Update metadata model
    /// </summary>
    public class UpdateMetaDataModel
    {
        private List<MetadataInfoModel> m_UpdateMetadataList;

        /// <summary>
        /// Update metadata list model
        /// </summary>
        public List<MetadataInfoModel> UpdateMetadataList
        {
            get { return m_UpdateMetadataList; }
            set { m_UpdateMetadataList = value; }
        }
    }
}
