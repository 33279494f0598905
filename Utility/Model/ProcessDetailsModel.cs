/*
 * Serializable record describing one process: its name, package, type, numeric pid and string uid.
 */
using System;

namespace Utility.Model
{
    [Serializable]
    public class ProcessDetailsModel
    {
        /// <summary>
        /// All five values are set only here, because the class has no parameterless constructor,
        /// though every property stays settable afterwards.
        /// </summary>
        public ProcessDetailsModel(string _name, string _packageName, string _type, int _pid, string _uid)
        {
            this.pid = _pid;
            this.uid = _uid;
            this.name = _name;
            this.packageName = _packageName;
            this.type = _type;
        }

        public int pid { get; set; }

        public string uid { get; set; }

        public string name { get; set; }

        public string packageName { get; set; }

        public string type { get; set; }
    }
}
