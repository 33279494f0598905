namespace Utility.Model
{
    /// <summary>
    /// Update identity details
    /// </summary>
    public class UpdateIdentityModel
    {
        private string m_UpdateGuid;
        private int m_RevisionNumber;

        /// <summary>
        /// Update guid
        /// </summary>
        public string UpdateGuid
        {
            get { return m_UpdateGuid; }
            set { m_UpdateGuid = value; }
        }

        /// <summary>
        /// Revision number
        /// </summary>
        public int RevisionNumber
        {
            get { return m_RevisionNumber; }
            set { m_RevisionNumber = value; }
        }
    }
}
