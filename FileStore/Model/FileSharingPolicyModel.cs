/*
 * One entry of the file-sharing policy tree, read from and written to the policy JSON: a folder
 * holds its children in subItemsJsonArray, a file (isFile) has a name, extension and size, and each
 * entry is found by GUID. The Update methods set the transfer state that the transfer panel shows
 * and raise PropertyChanged for it; only the download flag of that state is kept in the JSON.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace FileStore.Model
{
    /// <summary>
    /// State flags of a file's transfer; None is the state of a file with no transfer. The transfer
    /// code that sets other states is not part of these sources.
    /// </summary>
    [Flags]
    public enum FileUpdateFlags
    {
        None = 0
    }

    public sealed class FileSharingPolicyModel : NotifyingModel
    {
        public ObservableCollection<FileSharingPolicyModel> subItemsJsonArray { get; set; }
        public string GUID { get; set; }
        public string id { get; set; }
        public string fileName { get; set; }
        public string fileExtension { get; set; }
        public long fileSize { get; set; }
        public string s3BaseUrl { get; set; }
        public bool isFile { get; set; }
        public bool isRecursive { get; set; }
        public bool isFileDownloaded { get; set; }

        /// <summary>
        /// Set for a local file picked for upload, with its full path in fileSource; cleared for a
        /// server file queued to be downloaded.
        /// </summary>
        public bool ToUpload { get; set; }
        public string fileSource { get; set; }

        [JsonIgnore]
        public bool isUploading { get; private set; }
        [JsonIgnore]
        public bool isUploaded { get; private set; }
        [JsonIgnore]
        public FileUpdateFlags updateFlags { get; private set; }
        /// <summary>
        /// Bytes moved so far and bytes in all for the running transfer; -1 when none runs.
        /// </summary>
        [JsonIgnore]
        public double transferredSize { get; private set; } = -1d;
        [JsonIgnore]
        public double totalSize { get; private set; } = -1d;

        public void UpdateDownloadStatus(bool downloaded)
        {
            isFileDownloaded = downloaded;
            OnPropertyChanged(nameof(isFileDownloaded));
        }

        public void UpdateUploadStatus(bool uploading, bool uploaded)
        {
            isUploading = uploading;
            isUploaded = uploaded;
            OnPropertyChanged(nameof(isUploading));
            OnPropertyChanged(nameof(isUploaded));
        }

        public void Update(FileUpdateFlags flags)
        {
            updateFlags = flags;
            OnPropertyChanged(nameof(updateFlags));
        }

        public void UpdateFileSize(double transferred, double total)
        {
            transferredSize = transferred;
            totalSize = total;
            OnPropertyChanged(nameof(transferredSize));
            OnPropertyChanged(nameof(totalSize));
        }
    }
}
