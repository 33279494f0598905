/*
 * Pairs an RSPermission value with a display name and a selection flag; Name is assigned here but
 * declared on IDModel.
 */
using Utility.Enums;

namespace Utility.Model
{
    public class RSPermissionModel : IDModel
    {
        public RSPermissionModel(string name, RSPermission _rsPermission)
        {
            this.Name = name;
            this.RSPermission = _rsPermission;
        }
        public RSPermission RSPermission { get; set; }
        /// <summary>
        /// Not set by the constructor, so a new instance starts unselected.
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
