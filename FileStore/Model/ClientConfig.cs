/*
 * The services file of the data folder, read and written as JSON: the identity snapshot that
 * SharingPolicyHelper compares with the device settings on each sync, and the upload and delete
 * permissions that MainWindow checks before acting. A new one grants neither permission.
 */
namespace FileStore.Model
{
    public sealed class ClientConfig
    {
        public string CustomerID { get; set; }
        public string DeviceID { get; set; }
        public string DeviceUserID { get; set; }
        public string ServerPath { get; set; }
        public bool UploadPermission { get; set; }
        public bool DeletePermission { get; set; }
    }
}
