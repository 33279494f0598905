/*
 * Holds one device's settings as plain get/set properties over private fields, with defaults set
 * in the constructor. Because the class is [Serializable] and has a public parameterless
 * constructor, it can pass through both XML and binary serialization. On XML load the constructor
 * runs first, so any property missing from the file keeps its default. On binary load the fields
 * come straight from the stream. Beyond the plain properties, the DeviceName getter reports the
 * current machine name when NameType says so, CheckSettings fills in a missing NameType, and
 * ShallowCopy duplicates the object.
 */
using System;
using System.Xml.Serialization;
using Model = Utility.Model;

namespace Utility.Settings
{
    /// <summary>
    /// Binary serialization writes every instance field listed here, so the two model types must
    /// also be serializable for a binary save to succeed.
    /// </summary>
    [Serializable]
    public class NixSettings
    {
        private bool _enableNix;
        private string _serverPath;
        private int _deviceInfoInterval;
        private string _password;
        private string _deviceEntityStatus;
        private string _deviceID;
        private string _customerID;
        private string _newIDType;
        private Int32 _heartBeatInterval;
        private Int32 _longPollTimeout;
        /// <summary>
        /// Nullable, and the constructor leaves it null; it stays null until a loaded file, a
        /// caller or CheckNameType sets it.
        /// </summary>
        private Enums.DeviceNameType? _nameType;
        private string _idType;
        private string _deviceName;
        private bool _useHttps;
        private bool _enableMailbox;
        private bool _enableUDID;
        private bool _enableLogging;
        private bool _isApproved;
        private bool _useAdvancedPolling;
        private bool _locationTracking;
        private Int32 _screenRotation;
        private Utility.Enums.RSPermission _rsPermission;
        private Enums.ScreenQuality _quality;
        private Int32 _scaleScreen;
        private Int32 _locationInterval;
        private bool _grayscale;
        private string _lastDataUsageSyncTime;
        private int _warningLimitAlertSent;
        private int _thresholdLimitAlertSent;
        private Model.DataUsagePolicyModel _dataUsagePolicy;
        private Model.AMTConfigurationModel _aMTConfiguration;
        private bool _enableFirewallPolicy;

        /// <summary>
        /// DeviceName is set while NameType is still null, so the stored value is the machine name
        /// at construction. CheckNameType on a fresh instance would therefore classify it as
        /// MachineName.
        /// </summary>
        public NixSettings()
        {
            ServerPath = string.Empty;
            Password = string.Empty;
            CustomerID = string.Empty;
            DeviceID = string.Empty;
            NewIDType = string.Empty;
            DeviceName = System.Environment.MachineName;
            // IDType is held as the enum member's name string, so XML stores the name text rather
            // than a number.
            IDType = Enums.IDType.SYSTEMID.ToString();
            LastDataUsageSyncTime = "1900/01/01";
            WarningLimitAlertSent = -1;
            ThresholdLimitAlertSent = -1;
            HeartBeatInterval = 65000;
            LongPollTimeout = 300000;
            DeviceInfoInterval = 10800000;
            LocationInterval = 300;
            // Both models are created here, so a new instance never holds them as null, and an XML
            // file that omits them leaves these empty instances in place.
            DataUsagePolicy = new Model.DataUsagePolicyModel();
            AMTConfiguration = new Model.AMTConfigurationModel();

            UseHttps = true;
            EnableLogging = true;
            EnableMailbox = true;
            LocationTracking = false;
            EnableNix = false;
            EnableUDID = false;
            ScreenRotation = 0;
            ScaleScreen = 0;
            Quality = Enums.ScreenQuality.MEDIUM;
            RSPermission = Enums.RSPermission.Allow;
            EnableFirewallPolicy = false;
        }
        public bool EnableNix
        {
            get
            {
                return this._enableNix;
            }
            set
            {
                this._enableNix = value;
            }
        }
        public string ServerPath
        {
            get
            {
                return this._serverPath;
            }
            set
            {
                this._serverPath = value;
            }
        }
        public int DeviceInfoInterval
        {
            get
            {
                return this._deviceInfoInterval;
            }
            set
            {
                this._deviceInfoInterval = value;
            }
        }
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }
        public string DeviceEntityStatus
        {
            get
            {
                return this._deviceEntityStatus;
            }
            set
            {
                this._deviceEntityStatus = value;
            }
        }
        public string DeviceID
        {
            get
            {
                return this._deviceID;
            }
            set
            {
                this._deviceID = value;
            }
        }
        public string CustomerID {
            get {
                return _customerID;
            }
            set {
                this._customerID = value;
            }
        }
        public string NewIDType
        {
            get
            {
                return this._newIDType;
            }
            set
            {
                this._newIDType = value;
            }
        }
        public Int32 HeartBeatInterval
        {
            get
            {
                return this._heartBeatInterval;
            }
            set
            {
                this._heartBeatInterval = value;
            }
        }
        public Int32 LongPollTimeout
        {
            get
            {
                return this._longPollTimeout;
            }
            set
            {
                this._longPollTimeout = value;
            }
        }
        public Enums.DeviceNameType? NameType
        {
            get
            {
                return this._nameType;
            }
            set
            {
                this._nameType = value;
            }
        }
        public string IDType
        {
            get
            {
                return this._idType;
            }
            set
            {
                this._idType = value;
            }
        }
        /// <summary>
        /// The getter ignores the stored value when NameType is MachineName. Example: settings
        /// saved with MachineName on a machine called A write A to the file, but loaded on machine
        /// B the getter returns B. For any other NameType, including null, the stored value is
        /// returned.
        /// </summary>
        public string DeviceName
        {
            get
            {
                if (this.NameType == Enums.DeviceNameType.MachineName)
                {
                    return System.Environment.MachineName;
                }
                return this._deviceName;
            }
            set
            {
                this._deviceName = value;
            }
        }
        public bool UseHttps
        {
            get
            {
                return this._useHttps;
            }
            set
            {
                this._useHttps = value;
            }
        }
        public bool EnableMailbox
        {
            get
            {
                return this._enableMailbox;
            }
            set
            {
                this._enableMailbox = value;
            }
        }
        public bool EnableUDID
        {
            get {
                return this._enableUDID;
            }
            set {
                this._enableUDID = value;
            }
        }
        /// <summary>
        /// Never written to or read from XML, so after an XML load it is always the constructor's
        /// true. A binary save still keeps _enableLogging, since the field is serialized.
        /// </summary>
        [XmlIgnore]
        public bool EnableLogging
        {
            get
            {
                return this._enableLogging;
            }
            set
            {
                this._enableLogging = value;
            }
        }
        public bool IsApproved
        {
            get
            {
                return this._isApproved;
            }
            set
            {
                this._isApproved = value;
            }
        }
        public bool UseAdvancedPolling
        {
            get
            {
                return this._useAdvancedPolling;
            }
            set
            {
                this._useAdvancedPolling = value;
            }
        }
        public bool LocationTracking
        {
            get
            {
                return this._locationTracking;
            }
            set
            {
                this._locationTracking = value;
            }
        }
        public int ScreenRotation
        {
            get
            {
                return this._screenRotation;
            }
            set
            {
                this._screenRotation = value;
            }
        }
        public Utility.Enums.RSPermission RSPermission
        {
            get
            {
                return this._rsPermission;
            }
            set
            {
                this._rsPermission = value;
            }
        }
        public Enums.ScreenQuality Quality
        {
            get
            {
                return this._quality;
            }
            set
            {
                this._quality = value;
            }
        }
        public int ScaleScreen
        {
            get
            {
                return this._scaleScreen;
            }
            set
            {
                this._scaleScreen = value;
            }
        }
        public int LocationInterval
        {
            get
            {
                return this._locationInterval;
            }
            set
            {
                this._locationInterval = value;
            }
        }
        public bool Grayscale
        {
            get
            {
                return this._grayscale;
            }
            set
            {
                this._grayscale = value;
            }
        }
        public string LastDataUsageSyncTime {
            get {
                return this._lastDataUsageSyncTime;
            }
            set {
                this._lastDataUsageSyncTime = value;
            }
        }
        public int WarningLimitAlertSent {
            get {
                return this._warningLimitAlertSent;
            }
            set {
                this._warningLimitAlertSent = value;
            }
        }
        public int ThresholdLimitAlertSent {
            get {
                return this._thresholdLimitAlertSent;
            }
            set {
                this._thresholdLimitAlertSent = value;
            }
        }
        public Model.DataUsagePolicyModel DataUsagePolicy {
            get {
                return this._dataUsagePolicy;
            }
            set {
                this._dataUsagePolicy = value;
            }
        }
        public Model.AMTConfigurationModel AMTConfiguration {
            get {
                return this._aMTConfiguration;
            }
            set {
                this._aMTConfiguration = value;
            }
        }
        public bool EnableFirewallPolicy
        {
            get
            {
                return this._enableFirewallPolicy;
            }
            set
            {
                this._enableFirewallPolicy = value;
            }
        }

        /// <summary>
        /// Only the name type is checked, and only when it is null, so a NameType loaded from a
        /// file is never overwritten.
        /// </summary>
        public void CheckSettings()
        {
            this.CheckNameType();
        }

        /// <summary>
        /// NameType is null whenever the body runs, so the DeviceName getter here returns the
        /// stored _deviceName rather than the live machine name.
        /// </summary>
        private void CheckNameType()
        {
            if (NameType == null)
            {
                String strMachineName = Environment.MachineName;

                // macDetails may be null, in which case the MAC comparison below is made against
                // an empty string.
                var macDetails = ModelDeserializer.ToModel<Model.MacDetailsModel>(Common.AssetTrackingInfo.GetMacAddresses());

                var strMacAddress = string.Empty;

                if (macDetails != null)
                { strMacAddress = macDetails.MacAddress; }

                // The machine name is tested before the MAC address, so a name equal to both
                // becomes MachineName. Example: DeviceName PC-01 on a machine named PC-01 becomes
                // MachineName, and from then on DeviceName follows the machine's name if it
                // changes. A name matching neither becomes Manual.
                if (string.Equals(this.DeviceName, strMachineName))
                {
                    this.NameType = Enums.DeviceNameType.MachineName;
                }
                else if (string.Equals(this.DeviceName, strMacAddress))
                {
                    this.NameType = Enums.DeviceNameType.MacAddress;
                }
                else
                {
                    this.NameType = Enums.DeviceNameType.Manual;
                }
            }
        }
        /// <summary>
        /// MemberwiseClone copies field values, so the copy shares the same DataUsagePolicy and
        /// AMTConfiguration instances, and changes made through one are seen by the other. String
        /// and value fields are independent. The result is typed object, so callers must cast it
        /// back.
        /// </summary>
        public object ShallowCopy()
        {
            return this.MemberwiseClone();
        }
        /// <summary>
        /// Not set in the constructor, so it is null on a new instance and after an XML load of a
        /// file that lacks it.
        /// </summary>
        private string _deviceUserID;
        public string DeviceUserID
        {
            get
            {
                return this._deviceUserID;
            }
            set
            {
                this._deviceUserID = value;
            }
        }
    }
}
