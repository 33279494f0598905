namespace Utility.Model
{
    /// <summary>
    /// A certificate sent by the server (Base64 data and password) or recorded in the database.
    /// </summary>
    public class CertificateModel
    {
        public string SerialNumber { get; set; }
        public string StoreLocation { get; set; }
        public string Data { get; set; }
        public string Password { get; set; }
        public bool scep { get; set; }
        public string GUID { get; set; }
    }
}
