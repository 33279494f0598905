using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LoggerdotNET;
using Utility.Common;
using Utility.Enums;
using Utility.Model;
using Utility.Settings;
using Microsoft.Win32;
using NetFwTypeLib;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Globalization;


namespace Utility
{
    public class UtilityClass
    {
        /// <summary>
        /// This method returns the required screen size for Streaming
        /// as per the screen aspect ratio
        /// </summary>
        /// <param name="maxScreenSize"></param>
        /// <returns></returns>
        public static int[] GetStreamingScreenSize(int maxScreenSize)
        {
            int oldwidth = Screen.PrimaryScreen.Bounds.Width;
            int oldheight = Screen.PrimaryScreen.Bounds.Height;
            int height = Convert.ToInt32(Math.Round((double)(maxScreenSize * oldheight) / oldwidth));
            int[] screenSize = new int[] { maxScreenSize, height };
            return screenSize;
        }

        /// <summary>
        /// Method to return the suitable screen size based on the screen quallity
        /// Available screen size options are Low, Medium and High
        /// </summary>
        /// <param name="RSQuality"></param>
        public static int[] GetPreferredDefaultScreenSize(ScreenQuality RSQuality)
        {
            int resWidth = Screen.PrimaryScreen.Bounds.Width;
            int resHeight = Screen.PrimaryScreen.Bounds.Height;
            int[] screenSize = new int[] { resWidth, resHeight };
            switch (RSQuality)
            {
                case ScreenQuality.LOW: //Low Resolution
                    screenSize[0] = (int)(screenSize[0] * 0.5);
                    screenSize[1] = (int)(screenSize[1] * 0.5);
                    break;
                case ScreenQuality.MEDIUM: //Medium resolution
                    screenSize[0] = (int)(screenSize[0] * 0.75);
                    screenSize[1] = (int)(screenSize[1] * 0.75);
                    break;
                case ScreenQuality.HIGH:
                default: //NATIVE
                    screenSize[0] = (int)(screenSize[0] * 1);
                    screenSize[1] = (int)(screenSize[1] * 1);
                    break;
            }

            return screenSize;
        }

        /// <summary>
        /// Method to rename the PC name
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns>bool</returns>
        public static bool RenamePC(string deviceName, out uint returnVal)
        {
            bool renamed = false;
            returnVal = 0;

            try
            {
                ManagementObject mo = new ManagementObject(@"\\" + Environment.MachineName);
                ManagementBaseObject inParams = null, outParams = null;

                inParams = mo.GetMethodParameters("Rename");              
                inParams.SetPropertyValue("Name", deviceName);

                outParams = mo.InvokeMethod("Rename", inParams, null);

                if (outParams != null)
                {
                    returnVal = (uint)Convert.ChangeType(outParams.Properties["returnValue"].Value, typeof(uint));

                    if (returnVal == 0)
                    {
                        renamed = true;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return renamed;
        }


        public static bool DomainJoinedPC()
        {
            bool isDomainJoined = false;

            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher(new SelectQuery("Win32_ComputerSystem")))
                {
                    foreach (ManagementObject mo in mos.Get())
                    {
                        isDomainJoined = (bool)mo.GetPropertyValue("PartOfDomain");
                    }
                }
            }
            catch(Exception e)
            {
                Logger.LogException(e);
            }
            
            return isDomainJoined;
        }

        public static long ConvertToBytes(double value, DataUnit type)
        {
            long totalBytes = 0;
            switch (type)
            {
                case DataUnit.MB:
                    totalBytes = (long)(value * 1024 * 1024);
                    break;
                case DataUnit.GB:
                    totalBytes = (long)(value * 1024 * 1024 * 1024);
                    break;
            }

            return totalBytes;
        }

        public static string GetDataUnitType(int DataUnitType)
        {
            string dataUnitType = string.Empty;
            if (DataUnitType == 2)
                dataUnitType = "MB";
            else if (DataUnitType == 3)
                dataUnitType = "GB";

            return dataUnitType;
        }

        public static OAuthModel ParseToken(string token)
        {
            OAuthModel credentials = null;
            string[] cred = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(token))
                {
                    cred = Base64Decode(token).Split(':');

                    // Parse the base64 encoded token
                    if (cred != null)
                    {
                        if (cred.Length == 5)
                        {
                            credentials = new OAuthModel();
                            credentials.Username = cred[0];
                            credentials.DisplayName = cred[1];
                            credentials.Email = cred[2];
                            credentials.CustomerID = cred[3];
                            credentials.DeviceID = cred[4];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return credentials;
        }



        /// <summary>
        /// This method used to get all the volume key protectors along with the respective drive letter from the device
        /// </summary>
        /// <returns></returns>
        public static List<RecoveryKeyModel> GetRecoveryKeys()
        {
            List<RecoveryKeyModel> lstRecoveryKeys = new List<RecoveryKeyModel>();

            ManagementPath path = new ManagementPath(@"Root\CIMv2\Security\MicrosoftVolumeEncryption");

            path.ClassName = "Win32_EncryptableVolume";
            ManagementScope wmiScope = new ManagementScope(path);
            path.Server = Environment.MachineName;

            var searcher = new ManagementClass(wmiScope, path, new ObjectGetOptions());
            foreach (ManagementObject queryObj in searcher.GetInstances())
            {
                var driveLetter = queryObj["DriveLetter"].ToString();
                var volumeKeyProtectors = GetVolumeKeyProtectors(queryObj);
                lstRecoveryKeys.Add(new RecoveryKeyModel
                {
                    DriveLetter = driveLetter,
                    VolumeKeyProtectors = volumeKeyProtectors
                });
            }
            return lstRecoveryKeys;
        }

        private static List<VolumeKeyProtectorModel> GetVolumeKeyProtectors(ManagementObject queryObj)
        {
            var volumeProtectorIDs = GetProtectorIDs(queryObj);
            var volumeKeyProtectors = new List<VolumeKeyProtectorModel>();
            for (int i = 0; i < volumeProtectorIDs.Length; i++)
            {
                var protectorIndex = volumeProtectorIDs.ElementAt(i).Replace("{", string.Empty).Replace("}", string.Empty);

                var inParams = queryObj.GetMethodParameters("GetKeyProtectorNumericalPassword");
                inParams["VolumeKeyProtectorID"] = volumeProtectorIDs.ElementAt(i);

                var result = Convert.ToString(queryObj.InvokeMethod("GetKeyProtectorNumericalPassword", inParams, null)
                    .Properties["NumericalPassword"].Value);
                if (!string.IsNullOrWhiteSpace(result))
                {
                    volumeKeyProtectors
                        .Add(new VolumeKeyProtectorModel { ProtectorID = protectorIndex, NumericalPassword = result });
                }
            }
            return volumeKeyProtectors;
        }

        private static string[] GetProtectorIDs(ManagementObject queryObj)
        {
            ManagementBaseObject methodParameters = queryObj.GetMethodParameters("GetKeyProtectors");
            methodParameters["KeyProtectorType"] = (uint)0;
            return (string[])queryObj.InvokeMethod("GetKeyProtectors", methodParameters, null).Properties["VolumeKeyProtectorID"].Value;
        }

        public static int GetWin10Version()
        { 
            int majorVersion = -1;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    if (key != null)
                    {
                        object majorVersionNumber = key.GetValue("CurrentMajorVersionNumber");
                        if (majorVersionNumber != null)
                            int.TryParse(majorVersionNumber.ToString(), out majorVersion);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }

            return majorVersion;
        }

        /// <summary>
        /// Method to check whether the current device is "vPro" Supported.
        /// </summary>
        /// <returns></returns>
        public static bool CanSupportAMTDevice()
        {
            bool canSupportAMT = false;
            double screenInches = GetScreenSizeInInches();
            if (screenInches == -1)
            {
                canSupportAMT = true;
            }
            else if (screenInches > 43 && IsFutureDOBTime(DateTime.Now, "28-10-2018"))
            {
                string firmwareVersion = GetSMBiosData();
                canSupportAMT = string.Equals("2.2", firmwareVersion, StringComparison.InvariantCultureIgnoreCase);
            }
            else
            {
                canSupportAMT = true;
            }


            return canSupportAMT;
        }

        public static string GetIntelMEVersion()
        {
            string intel_me_ver = null;


            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\cimv2", "SELECT * FROM Win32_PnPEntity"))
                {
                    foreach (ManagementObject mo in mos.Get())
                    {
                        intel_me_ver = (string)mo.GetPropertyValue("Revision");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return intel_me_ver;
        }

        public static bool IsAMTDevice()
        {
            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\cimv2", "SELECT * FROM Win32_PnPSignedDriver WHERE Description = \'Intel(R) Management Engine Interface\'"))
                {
                    mos.Get();

                    return true;
                }
            }
            catch (Exception)
            {
                
            }

            return false;
            
        }

        /// <summary>
        /// Method to check whether the device is having framework 4.5 installed or not
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsFramework45Installed()
        {
            bool is45Installed = false;

            try
            {
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
                        OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (ndpKey != null && Convert.ToInt32(ndpKey.GetValue("Release")) >= 378389)
                    {
                        is45Installed = true;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }


            return is45Installed;
        }

        public static bool GetProcessUsername(IntPtr processHandle, out string userName)
        {
            bool success = false;
            IntPtr tokenUser = Marshal.AllocHGlobal(256);
            userName = string.Empty;

            try
            {
                IntPtr tokenHandle = IntPtr.Zero;
                int tokenSize = 256;

                //Get the main token
                if (Win32.OpenProcessToken(processHandle, (uint)TokenAccessFlag.Query, ref tokenHandle))
                {
                    //Get the token userinformation
                    if (Win32.GetTokenInformation(tokenHandle, Win32.TOKEN_INFORMATION_CLASS.TokenUser, tokenUser, tokenSize, ref tokenSize))
                    {
                        //Get the Logon username from the token userinformation
                        Win32.TOKEN_USER ttUser = (Win32.TOKEN_USER)Marshal.PtrToStructure(tokenUser, typeof(Win32.TOKEN_USER));
                        string domainName = string.Empty;
                        success = GetUsernameFromSid(ttUser.User.Sid, out userName, out domainName);
                    }

                    Win32.CloseHandle(tokenHandle);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                //Free all the memory
                Marshal.FreeHGlobal(tokenUser);
            }

            return success;
        }

        private static bool IsFutureDOBTime(DateTime currentDateTime, string limitDate)
        {
            bool isFutureDob = false;

            try
            {
                if (DateTime.Compare(DateTime.ParseExact(limitDate, "dd-MM-yyyy", CultureInfo.InvariantCulture), currentDateTime) >= 0)
                {
                    isFutureDob = true;
                }
                else
                {
                    isFutureDob = false;
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return isFutureDob;

        }

        private static string GetSMBiosData()
        {
            ManagementClass mPC = null;
            string SMBIOSData = null;
            try
            {
                mPC = new ManagementClass("Win32_ComputerSystemProduct");
                if (mPC.GetInstances().Count > 0)
                {
                    foreach (ManagementObject mO in mPC.GetInstances())
                    {
                        SMBIOSData = mO["Version"].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            return SMBIOSData;
        }

        /// <summary>
        /// Calculates the size of the screen in inches.
        /// </summary>
        /// <returns></returns>
        private static double GetScreenSizeInInches()
        {

            Collection<double> screenSizes = new Collection<double>();
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher("root\\WMI", "SELECT * FROM WmiMonitorBasicDisplayParams");
                foreach (ManagementObject mo in mos.Get())
                {
                    double width = (byte)mo["MaxHorizontalImageSize"] / 2.54;
                    double height = (byte)mo["MaxVerticalImageSize"] / 2.54;
                    double screenInches = Math.Round(Math.Sqrt((width * width) + (height * height)), 1);
                    screenSizes.Add(screenInches);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            if (screenSizes.Count != 0)
            {
                return screenSizes.Max();
            }

            return -1;

        }

        private static bool GetUsernameFromSid(IntPtr pSid, out string userName, out string accountDomain)
        {
            StringBuilder name = new StringBuilder();
            StringBuilder domainName = new StringBuilder();
            userName = string.Empty;
            accountDomain = string.Empty;
            int cchName = 100, cchDomainName = 100, eUse = 0;



            bool success = Win32.LookupAccountSid(null, pSid, name, ref cchName, domainName,
                                        ref cchDomainName, ref eUse);
            if (success == true)
            {
                userName = name.ToString();
                accountDomain = domainName.ToString();
            }

            return success;
        }

        public static string GetCurrentUserStringSid()
        {
            IntPtr userToken = IntPtr.Zero;
            IntPtr tokenUser = IntPtr.Zero;
            string sid = string.Empty;

            try
            {
                uint SessionID = GetActiveSessionId();

                if (Win32.WTSQueryUserToken(SessionID, out userToken))
                {
                    Win32.SECURITY_ATTRIBUTES sa;
                    sa = new Win32.SECURITY_ATTRIBUTES();

                    if (Win32.DuplicateTokenEx(userToken, (uint)Win32.TOKEN_ACCESS_MASK.MAXIMUM_ALLOWED, ref sa,
                        Win32.SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation, Win32.TOKEN_TYPE.TokenPrimary, out userToken))
                    {
                        tokenUser = Marshal.AllocHGlobal(256);
                        int tokenSize = 256;
                        if (Win32.GetTokenInformation(userToken, Win32.TOKEN_INFORMATION_CLASS.TokenUser, tokenUser, tokenSize, ref tokenSize))
                        {
                            Win32.TOKEN_USER ttUser = (Win32.TOKEN_USER)Marshal.PtrToStructure(tokenUser, typeof(Win32.TOKEN_USER));


                            Win32.ConvertSidToStringSid(ttUser.User.Sid, out sid);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return sid;

        }

        public static byte[] CompressData(byte[] inputData)
        {
            byte[] compressedData = null;
            try
            {
                using (var compressIntoMs = new MemoryStream())
                {
                    using (var gzs = new BufferedStream(
                        new GZipStream(compressIntoMs, CompressionMode.Compress), 64 * 1024))
                    {
                        gzs.Write(inputData, 0, inputData.Length);
                    }
                    compressedData = compressIntoMs.ToArray();
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return compressedData;
        }

        public static string ComputeHash(string contents)
        {
            byte[] textToHash = Encoding.ASCII.GetBytes(contents);


            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(textToHash);

            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                stringBuilder.Append(hash[i].ToString("x2"));
            }


            return stringBuilder.ToString();
        }

        public static string GetServerPath(NixSettings settings, bool verifyServer = false)
        {
            string NixServerPath = string.Format((settings.ServerPath.EndsWith(@"/")) ? @"{0}{1}" : @"{0}{1}/", GetPrefix(settings), settings.ServerPath);
            if (verifyServer)
                NixServerPath += @"keos";

            return NixServerPath;
        }

        public static string GetPrefix(NixSettings settings)
        {
            string prefix = "http://";
            if (settings.UseHttps)
                prefix = "https://";

            return prefix;
        }

        public static string GetSureVideoPath()
        {
            string username = string.Empty;
            uint currentSessionId = 0;
            string sureVideoPath = null;
            try
            {
                currentSessionId = GetActiveSessionId();

                IntPtr userBuffer;
                uint cbret;

                Win32.WTSQuerySessionInformation(IntPtr.Zero, currentSessionId, Win32.WTS_INFO_CLASS.WTSUserName, out userBuffer, out cbret);
                username = Marshal.PtrToStringAnsi(userBuffer);
                Win32.WTSFreeMemory(userBuffer);

                if (!string.IsNullOrWhiteSpace(username))
                {
                    sureVideoPath = string.Format(@"{0}\AppData\Roaming\{1}", username, Constants.SureVideoFolder);
                }


            }
            catch (Exception)
            {

            }
            

            return sureVideoPath;
        }

        public static List<string> GetKeyValue(Dictionary<string, List<string>> DOMArray, string key)
        {
            List<string> val = null;
            try
            {
                if (DOMArray.ContainsKey(key) && DOMArray[key] != null)
                {
                    val = DOMArray[key];
                    return val;
                }
                else
                {
                    var msg = "No '" + key + "' value found in the DOM Array.";
                    Logger.LogMessage(msg);
                }
            }
            catch (Exception) { return val; }
            return val;
        }

        public static string GetKeyValue(Dictionary<string, List<string>> DOMArray, string key, int index)
        {
            try
            {
                if (DOMArray.ContainsKey(key) && DOMArray[key].Count > index && DOMArray[key][index] != string.Empty)
                {
                    var val = DOMArray[key][index];
                    return val;
                }
                else
                {
                    var msg = "No '" + key + "' value found in the DOM Array.";
                    Logger.LogMessage(msg);
                }
            }
            catch (Exception) { }
            return string.Empty;
        }

        public static void DomView(Dictionary<string, List<string>> ValueArray, string xmlData)
        {

            if (string.IsNullOrWhiteSpace(xmlData))
                return;

            xmlData = xmlData.Substring(xmlData.IndexOf("<"));
            Byte[] byteArray = Encoding.UTF8.GetBytes(xmlData);
            using (MemoryStream ms = new MemoryStream(byteArray))
            {
                ms.Position = 0;
                UtilityClass.DomView(ValueArray, ms);
            }
        }

        public static void DomView(Dictionary<string, List<string>> ValueArray, MemoryStream ms)
        {

            try
            {
                string stack = String.Empty;
                string name = String.Empty;
                bool text = false;

                if (ms.Length <= 2)
                    return;

                XmlReader xmlReader = XmlCreate(ms);

                List<int> lengths = new List<int>();

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.IsEmptyElement)
                    {
                        name = xmlReader.Name;
                        if (!ValueArray.ContainsKey(stack + name))
                            ValueArray[stack + name] = new List<string>();
                        ValueArray[stack + name].Add(null);
                        continue;
                    }
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        text = true;
                        name = xmlReader.Name;
                        stack += name;
                        lengths.Add(name.Length);
                    }
                    if (xmlReader.NodeType == XmlNodeType.Text)
                    {
                        text = false;
                        string xmlValue = xmlReader.ReadContentAsString();
                        if (!ValueArray.ContainsKey(stack))
                            ValueArray[stack] = new List<string>();
                        ValueArray[stack].Add(xmlValue);
                    }
                    if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        if (text)
                        {
                            if (!ValueArray.ContainsKey(stack))
                                ValueArray[stack] = new List<string>();

                            ValueArray[stack].Add(null);
                        }

                        stack = stack.Remove(stack.Length - lengths[lengths.Count - 1], lengths[lengths.Count - 1]);
                        lengths.RemoveAt(lengths.Count - 1);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        public static string GetProgramDataFolder()
        {
            var commonAppFolder = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            commonAppFolder = Path.Combine(commonAppFolder, Constants.KEOSFolderName);

            if (!Directory.Exists(commonAppFolder))
            {
                Directory.CreateDirectory(commonAppFolder);
            }

            return commonAppFolder;
        }

        private static XmlReader XmlCreate(MemoryStream ms)
        {

            XmlReaderSettings xmlReaderSetting = new XmlReaderSettings();
            xmlReaderSetting.IgnoreWhitespace = true;

            ms.Position = 0;
            return XmlReader.Create(ms);

        }

        public static void BlockMobileData()
        {
            BlockDefaultOutboundTraffic();
            ToggleInterfaceRule(true);
            ToggleFirewallRule(false, Constants.MobileRuleName);
        }

        public static void UnblockMobileData()
        {
            AllowDefaultOutboundTraffic();
            ToggleInterfaceRule(false);
            ToggleFirewallRule(true, Constants.MobileRuleName);
        }

        public static void ToggleFirewallRule(bool enable, string ruleName)
        {
            try
            {
                INetFwPolicy2 firewallPolicy = GetFirewallPolicyInstance();
                if (firewallPolicy != null)
                {
                    if (ruleName == Constants.MobileRuleName)
                    {
                        IEnumerable<INetFwRule> mobileRules = from rule in firewallPolicy.Rules.OfType<INetFwRule>()
                                                              where rule.Name.Contains(ruleName)
                                                              select rule;

                        if (mobileRules != null)
                        {
                            mobileRules.ToList().ForEach(x => x.Enabled = enable);

                        }
                    }
                    else
                    {
                        INetFwRule outboundRule = (from rule in firewallPolicy.Rules.OfType<INetFwRule>()
                        where rule.Name == ruleName
                        select rule).FirstOrDefault();
                        if (outboundRule != null)
                        {
                            outboundRule.Enabled = enable;

                            //An allow rule only takes effect when outbound traffic is blocked by default,
                            //so block the default outbound traffic.
                            if (enable && (outboundRule.Action == NET_FW_ACTION_.NET_FW_ACTION_ALLOW))
                            {
                                BlockDefaultOutboundTraffic();
                            }
                        }
                    }
                }


            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        private static void ToggleInterfaceRule(bool addRule)
        {
            AddOrRemoveFirewallRule(addRule, Constants.InterfaceRuleName, NET_FW_ACTION_.NET_FW_ACTION_ALLOW,
                Constants.MobileRuleDescription, Constants.FirewallInterfaceName, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, null);
        }

        public static bool IsMobileFirewallEnabled()
        {
            bool IsMobileBlocked = false;
            try
            {
                INetFwPolicy2 firewallPolicy = GetFirewallPolicyInstance();
                //Return true if the default outbound traffic is blocked
                if (firewallPolicy != null)
                {
                    NET_FW_ACTION_ action1 = firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN];
                    NET_FW_ACTION_ action2 = firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE];
                    IsMobileBlocked = action1 == NET_FW_ACTION_.NET_FW_ACTION_BLOCK || action2 == NET_FW_ACTION_.NET_FW_ACTION_BLOCK
                        || action2 == NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
                }



            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
            return IsMobileBlocked;
        }

        public static T EnumValueOf<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();

            foreach (var field in type.GetFields())
            {
                var attribute = System.Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException("Not found.", nameof(description));
        }

        public static string Base64Decode(string base64String)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64String);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

        public static string Base64Encode(string text)
        {
            return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
        }

        public static bool IsWindows10()
        {
            bool isWin10 = false;

            try
            {
                isWin10 = ((string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion").GetValue("ProductName")).StartsWith("Windows 10");
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return isWin10;
        }

        public static bool IsWindows8()
        {
            int majorVersion = Environment.OSVersion.Version.Major;
            int minorVersion = Environment.OSVersion.Version.Minor;

            return (majorVersion == 6 && minorVersion == 2) || (majorVersion == 6 && minorVersion == 3);
        }

        public static bool IsWindows7()
        {
            int majorVersion = Environment.OSVersion.Version.Major;
            int minorVersion = Environment.OSVersion.Version.Minor;

            return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                       majorVersion == 6 && minorVersion == 1;

        }

        public static uint GetActiveSessionId()
        {
            uint SessionID = 0;

            IntPtr pSessionInfo = IntPtr.Zero;
            uint sessionCount = 0;
            IntPtr WTS_CURRENT_SERVER_HANDLE = IntPtr.Zero;

            //Get all the sessions on the server
            if (Win32.WTSEnumerateSessions(WTS_CURRENT_SERVER_HANDLE, 0, 1, ref pSessionInfo, ref sessionCount))
            {
                for (int i = 0; i < sessionCount; i++)
                {
                    var sessionInfo = (Win32.WTS_SESSION_INFO)Marshal.PtrToStructure(
                                pSessionInfo + i * Marshal.SizeOf(typeof(Win32.WTS_SESSION_INFO)),
                                typeof(Win32.WTS_SESSION_INFO));

                    //Check if the session state is active and get the session ID
                    if (sessionInfo.State == Win32.WTS_CONNECTSTATE_CLASS.WTSActive)
                    {
                        SessionID = sessionInfo.SessionID;

                        break;
                    }
                }
            }
            return SessionID;
        }

        public static void WhitelistDomains(string IpAddresses)
        {
            // Block all outbound traffic so that only the whitelisted domains are allowed
            BlockDefaultOutboundTraffic();

            // Create a rule for whitelist domain as it whitelists only if there is a specific allow rule and block takes precedence over allow.
            AddOrRemoveFirewallRule(true, Constants.WhitelistRuleName, NET_FW_ACTION_.NET_FW_ACTION_ALLOW,
                Constants.RestrictWebRuleDescription, Constants.AllFirewallInterfaces, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, IpAddresses);

            ToggleFirewallRule(false, Constants.MobileRuleName);
        }

        public static void BlacklistDomains(string IpAddresses)
        {
            // Allow the default outbound traffic unless all traffic is blocked,
            // the domains mentioned in the block rule will be blocked
            if (!IsAllTrafficBlocked())
            {
                AllowDefaultOutboundTraffic();
            }
              
            AddOrRemoveFirewallRule(true, Constants.WhitelistRuleName, NET_FW_ACTION_.NET_FW_ACTION_BLOCK,
                Constants.BlacklistRuleDescription, Constants.AllFirewallInterfaces, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, IpAddresses);

            ToggleFirewallRule(true, Constants.MobileRuleName);
            
        }

        private static void AllowDefaultOutboundTraffic()
        {
            INetFwPolicy2 firewallPolicy = GetFirewallPolicyInstance();
            if (firewallPolicy != null)
            {
                firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN] = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE] = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC] = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            }
        }

        private static void BlockDefaultOutboundTraffic()
        {
            INetFwPolicy2 firewallPolicy = GetFirewallPolicyInstance();
            if (firewallPolicy != null)
            {
                firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN] = NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
                firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE] = NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
                firewallPolicy[NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC] = NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
            }
        }

        public static void RemoveFirewallPolicy()
        {
            RemoveFirewallRule(Constants.WhitelistRuleName);
            if (!IsAllTrafficBlocked())
            {
                AllowDefaultOutboundTraffic();
            }
            ToggleFirewallRule(true, Constants.MobileRuleName);
        }

        private static void AddOrRemoveFirewallRule(bool addRule, string ruleName, NET_FW_ACTION_ action, string description,
            string interfaceTypes, NET_FW_RULE_DIRECTION_ direction, string remoteAddresses)
        {
            try
            {
                INetFwPolicy2 firewallPolicy = GetFirewallPolicyInstance();
                if (firewallPolicy != null)
                {
                    INetFwRule firewallRule = (from rule in firewallPolicy.Rules.OfType<INetFwRule>()
                                               where rule.Name == ruleName
                                               select rule).FirstOrDefault();
                    bool isNewRule = false;
                    if (firewallRule == null)
                    {
                        firewallRule = (INetFwRule)Activator.CreateInstance(
                            Type.GetTypeFromProgID(Constants.FirewallProgIdRule));
                        isNewRule = true;
                    }

                    firewallRule.Enabled = true;
                    firewallRule.Action = action;
                    firewallRule.Description = description;
                    firewallRule.Direction = direction;
                    firewallRule.InterfaceTypes = interfaceTypes;
                    firewallRule.Name = ruleName;
                    if (!string.IsNullOrWhiteSpace(remoteAddresses))
                    {
                        firewallRule.RemoteAddresses = remoteAddresses;
                    }

                    if (addRule)
                    {
                        if (isNewRule)
                        {
                            firewallPolicy.Rules.Add(firewallRule);
                        }
                    }
                    else if (!isNewRule)
                    {
                        firewallPolicy.Rules.Remove(firewallRule.Name);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        private static void RemoveFirewallRule(string ruleName)
        {
            INetFwPolicy2 firewallPolicy = null;
            try
            {
                //Remove the whitelist domain rule if it already exists
                firewallPolicy = GetFirewallPolicyInstance();
                if (firewallPolicy != null)
                {
                    firewallPolicy.Rules.Remove(Constants.WhitelistRuleName);
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        private static INetFwPolicy2 GetFirewallPolicyInstance()
        {
            INetFwPolicy2 firewallPolicy = null;
            try
            {
                firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(
                        Type.GetTypeFromProgID(Constants.FirewallProgIdPolicy));
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }

            return firewallPolicy;
        }

        private static bool IsAllTrafficBlocked()
        {
            bool isallBlocked = false;
            INetFwPolicy2 firewallPolicy = GetFirewallPolicyInstance();
            if (firewallPolicy != null)
            {
                IEnumerable<INetFwRule> blockRuleEnumerator = from rule in firewallPolicy.Rules.OfType<INetFwRule>()
                                                              where rule.Name.Equals(Constants.InterfaceRuleName)
                                                              select rule;
                isallBlocked = blockRuleEnumerator.FirstOrDefault() != null;
            }

            return isallBlocked;
        }

        public static void CheckFirewallRule(bool isEnabled)
        {
           
            try
            {
                if (isEnabled)
                {
                    ToggleFirewallRule(isEnabled, Constants.WhitelistRuleName);
                    ToggleFirewallRule(!isEnabled, Constants.MobileRuleName);
                }
                else
                {
                    RemoveFirewallRule(Constants.WhitelistRuleName);
                    ToggleFirewallRule(isEnabled, Constants.MobileRuleName);
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        public static void ChangeServiceMode(bool serviceEnable)
        {
            RegistryKey key = null;
            int svalue = 0;
            try
            {
                key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\dot3svc", true);
                if (key != null)
                {
                    svalue = serviceEnable ? 2 : 3;
                    key.SetValue("Start", svalue, RegistryValueKind.DWord);
                    key.Close();
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        public static void InstallCertificate(string Data, string Password, StoreLocation storeLocation)
        {
            X509Certificate2 x509cert = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(Data))
                {
                    x509cert = new X509Certificate2(Convert.FromBase64String(Data), Password, X509KeyStorageFlags.PersistKeySet);
                    if (x509cert != null)
                    {
                        X509Store st = new X509Store(StoreName.My, storeLocation);
                        if (st != null)
                        {
                            st.Open(OpenFlags.ReadWrite);
                            st.Add(x509cert);
                            st.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }
        }

        public static bool DeleteCertificate(string SerialNumber, StoreLocation storeLocation)
        {
            X509Store st = null;
            X509Certificate2Collection x509cert = null;
            bool isCertDeleted = false;
            try
            {
                if (!string.IsNullOrWhiteSpace(SerialNumber))
                {
                    st = new X509Store(StoreName.My, storeLocation);
                    if (st != null)
                    {
                        st.Open(OpenFlags.ReadWrite);
                        x509cert = st.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);
                        isCertDeleted = x509cert.Count > 0;
                        st.RemoveRange(x509cert);
                        st.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogException(exc);
            }

            return isCertDeleted;
        }
    }
}
