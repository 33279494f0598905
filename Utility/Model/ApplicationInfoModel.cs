using System;

namespace Utility.Model
{
    /// <summary>
    /// An installed Store (UWP) application.
    /// </summary>
    [Serializable]
    public class ApplicationInfoModel
    {
        public ApplicationInfoModel(string _name, string _packageFullName, string _nameletter, string _isFramework, int _stateUWP)
        {
            this.name = _name;
            this.packageFullName = _packageFullName;
            this.nameletter = _nameletter;
            this.IsFramework = _isFramework;
            this.stateUWP = _stateUWP;
        }

        public string name { get; set; }
        public string packageFullName { get; set; }
        public string nameletter { get; set; }
        public string IsFramework { get; set; }
        public int stateUWP { get; set; }
    }
}
