/*
 * Holds the identity returned for an OAuth user, with customer and device identifiers.
 */
namespace Utility.Model
{
    public class OAuthModel
    {
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string CustomerID { get; set; }
        public string DeviceID { get; set; }
    }
}
