using System.Collections.Generic;

namespace Utility.Model
{
    /// <summary>
    /// Time fence ui row model
    /// </summary>
    public class TimeFenceRow
    {
        private int m_TimeZoneType;
        private string m_StartTime;
        private string m_EndTime;
        private List<string> m_Days;

        /// <summary>
        /// Time fence type
        /// </summary>
        public int TimeZoneType
        {
            get { return m_TimeZoneType; }
            set { m_TimeZoneType = value; }
        }
        /// <summary>
        /// Start time
        /// </summary>
        public string StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }
        /// <summary>
        /// End time
        /// </summary>
        public string EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }
        /// <summary>
        /// Days list selected
        /// </summary>
        public List<string> Days
        {
            get { return m_Days; }
            set { m_Days = value; }
        }
    }
}
