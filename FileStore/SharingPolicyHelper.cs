/*
 * Keeps a tree of FileSharingPolicyModel entries whose folders hold their children in
 * subItemsJsonArray. LoadPolicies takes JSON from the caller or the policy file, parses it and
 * appends default customer and device folders when they are missing; MergePolicies folds a server
 * list into the top level, and IndexPolicies flattens the tree into the shared PoliciesByGuid map.
 * The default folders are recognised only by Base64 tokens built from MainWindow.DeviceSettings,
 * so those settings must be loaded before any policy call. ValidateClientConfig clears the data
 * folder when the stored identity differs from the current one; other helpers format sizes,
 * flatten XML replies and wrap logging.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using FileStore.Model;
using Utility.Settings;
using LoggerdotNET;
using Microsoft.Win32;
using System.Text;
using System.Net.NetworkInformation;
using App.Controls;
using Newtonsoft.Json;

public sealed class SharingPolicyHelper
{
    /// <summary>
    /// Shared across all calls and never cleared here: IndexPolicies only adds keys that are
    /// absent, so a GUID indexed earlier keeps pointing at its first object even after the tree is
    /// reloaded.
    /// </summary>
    public static Dictionary<string, FileSharingPolicyModel> PoliciesByGuid = new Dictionary<string, FileSharingPolicyModel>();
    /// <summary>
    /// Unit suffixes in ascending order; FormatBytes indexes this array by the number of times it
    /// divided by 1024, so the last entry caps the scale.
    /// </summary>
    static string[] SizeSuffixes =
            { StringTable.bp(465519219), StringTable.bp(465519227), StringTable.bp(465519106), StringTable.bp(465519117), StringTable.bp(465519124) };

    // file sharing policy helper functions
    public static ObservableCollection<FileSharingPolicyModel> DeserializePolicies(string input)
    {
        // Stays null for blank input or when parsing throws (the error is logged), so a caller
        // such as LoadPolicies may receive a null child list.
        ObservableCollection<FileSharingPolicyModel> coll = null;
        try
        {
            if(!string.IsNullOrWhiteSpace(input))
            {
                coll = JsonConvert.DeserializeObject<ObservableCollection<FileSharingPolicyModel>>(input);
                // Only top-level entries are searched; the one whose GUID equals the device token
                // gets the fixed display name that AddDefaultRootMachineNameItem also uses,
                // whatever name the server sent.
                string deviceGuid = SharingPolicyHelper.BuildDeviceToken();
                FileSharingPolicyModel model = (from subModel in coll where subModel.GUID == deviceGuid select subModel).FirstOrDefault();
                if (model != null)
                {
                    model.fileName = StringTable.bp(465519135);
                }
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }

        return coll;

    }

    /// <summary>
    /// A blank GUID returns the given root itself; otherwise the root's children are searched
    /// depth-first. Example: for root R with children A (a folder holding B) and C, looking up B's
    /// GUID checks A, descends into A and returns B before C is reached.
    /// </summary>
    public static FileSharingPolicyModel FindByGuid(string GUIDToFind, FileSharingPolicyModel data)
    {
        if (string.IsNullOrWhiteSpace(GUIDToFind))
            return data;
        else
            return FindByGuid(GUIDToFind, data.subItemsJsonArray);
    }

    /// <summary>
    /// Walks the list in order and returns the first match, so with duplicate GUIDs the one met
    /// earlier in the walk wins. File entries are never descended into, and a null list or no match
    /// returns null.
    /// </summary>
    static FileSharingPolicyModel FindByGuid(string GUIDToFind, ObservableCollection<FileSharingPolicyModel> data)
    {
        if (data != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                FileSharingPolicyModel currValue = data[i];
                if (string.Equals(GUIDToFind, currValue.GUID))
                    return currValue;
                else
                {
                    if (!currValue.isFile)
                    {
                        FileSharingPolicyModel result = FindByGuid(GUIDToFind, currValue.subItemsJsonArray);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            return null;
        }
        return null;
    }

    // read the policy meta data file
    public static FileSharingPolicyModel LoadPolicies(bool initializeDefaultValues, string inputJsonArray)
    {
        // The returned root is a fresh wrapper; the loaded entries become its children.
        FileSharingPolicyModel mainModel = new FileSharingPolicyModel();
        //1. if inputJsonArray is empty trying to restore from physical file
        string jsonToPopulate = inputJsonArray;
        // JSON passed in by the caller takes precedence; the policy file is read only when that
        // is blank, and a missing or blank file leaves an empty child list.
        if (string.IsNullOrWhiteSpace(jsonToPopulate))
        {
            string metaFileFullPath = GetPoliciesPath();
            if (File.Exists(metaFileFullPath))
            {
                jsonToPopulate = File.ReadAllText(metaFileFullPath);
            }
        }
        //2. populating the data
        if (string.IsNullOrWhiteSpace(jsonToPopulate))
        {
            mainModel.subItemsJsonArray = new ObservableCollection<FileSharingPolicyModel>();
        }
        else
        {
            mainModel.subItemsJsonArray = DeserializePolicies(jsonToPopulate);
        }

        //3. adding the defaut values
        if (initializeDefaultValues)
        {
            //add customer root only if not already added
            // JSON that did not parse leaves no child list; the default folders then start a new one.
            ObservableCollection<FileSharingPolicyModel> collection = mainModel.subItemsJsonArray ?? (mainModel.subItemsJsonArray = new ObservableCollection<FileSharingPolicyModel>());
            // Only top-level entries are checked, against tokens rebuilt from the current device
            // settings; if the customer or device-user ID changed, a new default folder is added
            // beside the old one.
            FileSharingPolicyModel customerItem = (from level1 in mainModel.subItemsJsonArray
                                           where level1.GUID == BuildCustomerToken()
                                           select level1).FirstOrDefault();

            //add maching name if not already added
            FileSharingPolicyModel deviceItem = (from level1 in mainModel.subItemsJsonArray
                                            where level1.GUID == BuildDeviceToken()
                                            select level1).FirstOrDefault();

            // collection is the same object as mainModel.subItemsJsonArray, so the Add inside
            // these helpers lands in the returned tree; the customer folder is appended before the
            // device folder.
            if (customerItem == null)
                AddDefaultRootCustomerItem(ref collection);

            if (deviceItem == null)
                AddDefaultRootMachineNameItem(ref collection);
        }

        return mainModel;
    }

    /// <summary>
    /// Returns null after logging when serialization throws; passed to WriteTextFile, that null is
    /// skipped and the previous file stays on disk.
    /// </summary>
    public static string SerializePolicies(ObservableCollection<FileSharingPolicyModel> coll)
    {
        string results = null;
        try
        {
            results = JsonConvert.SerializeObject(coll);
        }
        catch (Exception ex)
        {
            LogError(ex);
        }

        return results;
    }

    internal static void WriteTextFile(string content, string path)
    {

        try
        {
            // Blank or null content is not written, so an existing file is kept rather than
            // truncated; IO errors are logged and swallowed.
            if (!String.IsNullOrWhiteSpace(content))
            {
                File.WriteAllText(path, content);
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Flattens XML into values keyed by the names of the open elements joined with no separator;
    /// each key holds one entry per occurrence in document order, the text or null. Example:
    /// &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;b/&gt;&lt;/a&gt; gives key "ab" with ["x", null] and no key
    /// "a", because the text under b cleared the empty flag before &lt;/a&gt;.
    /// </summary>
    public static void ParseXmlValues(Dictionary<string, List<string>> values,MemoryStream stream)
    {
        try
        {
            // Streams of two bytes or fewer are skipped; the position is reset to 0 before
            // reading, so the stream can be passed straight after it was written.
            if (stream.Length > 2)
            { // if not then no string would be in there
                var settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                // A reply is sibling elements (IS_RESULT, ERR_MSG, FNC_METHOD), not one document.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
               

                stream.Position = 0;
                XmlReader reader = XmlReader.Create(stream, settings);

                string fullName=string.Empty;
                string elementName = string.Empty;
                bool nodeEmpty = false;
                // Stack of the name lengths of the open elements; an end tag cuts the last length
                // off fullName, restoring the parent's key.
                List<int> lengthElement = new List<int>();

                while (reader.Read())
                {
                    //chekc if node IsEmptyElement
                    if ((reader.NodeType == XmlNodeType.Element) && (reader.IsEmptyElement))
                    {

                        // A self-closing element records null under the parent path plus its name
                        // and is not pushed, since no end tag follows it.
                        elementName = reader.Name;
                        if (!values.ContainsKey(fullName + elementName))
                        {
                            values[fullName + elementName]=new List<string>();
                        }
                        values[fullName + elementName].Add(null);
                    }
                    else
                    {
                        
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // The element is assumed to have no text until a Text or CDATA node
                            // clears this flag; its end tag then records null.
                            nodeEmpty = true;
                            elementName = reader.Name;
                            fullName += elementName;
                            lengthElement.Add(elementName.Length);
                        }
                        if (reader.NodeType == XmlNodeType.Text)
                        {
                            nodeEmpty = false;
                            // ReadContentAsString leaves the reader on the following end tag, so
                            // the EndElement check below runs in this same pass and pops the
                            // element; turning these checks into else-ifs would leave the stack
                            // unbalanced.
                            string value = reader.ReadContentAsString();
                            if (!values.ContainsKey(fullName))
                            {
                                values[fullName]=new List<string>();
                            }
                                values[fullName].Add(value);
                        }
                        if (reader.NodeType == XmlNodeType.CDATA)
                        {
                            nodeEmpty = false;
                            string value = reader.ReadContentAsString();
                            if (!values.ContainsKey(fullName))
                            {
                                values[fullName]=new List<string>();
                            }
                            values[fullName].Add(value);
                        }
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            if (nodeEmpty)
                            {
                                if (!values.ContainsKey(fullName))
                                {
                                    values[fullName]=new List<string>();
                                }
                                values[fullName].Add(null);
                            }

                            // Example: fullName "ab" with lengths [1, 1] becomes "a" with [1].
                            fullName = fullName.Remove(fullName.Length - lengthElement[lengthElement.Count - 1], lengthElement[lengthElement.Count - 1]);
                            lengthElement.RemoveAt(lengthElement.Count - 1);
                        }

                    }
                }

            }

        }
        catch (Exception ex)
        {
            // A reply that does not parse gives no values, not the part read before the error.
            LogError(ex);
            values.Clear();
        }
    }

    /// <summary>
    /// Returns the occurrence at index for a path key built by ParseXmlValues, or null when the
    /// key is absent, the index is past the end or the stored value is an empty string; nulls
    /// recorded for empty elements also come back as null.
    /// </summary>
    internal static string GetXmlValue(Dictionary<string, List<string>> values, string key, int index)
    {
        if (values.ContainsKey(key))
        {
            if (values[key].Count>index && values[key][index]!=String.Empty)
            {
                return values[key][index];
            }
        }
        return null;
    }

   

    /// <summary>
    /// Built from the same fixed pieces around the data folder as the target path in
    /// IsFileDownloaded, with the GUID and extension in the two variable slots.
    /// </summary>
    internal static string BuildFilePath(string guid, string extension)
    {
        return AppPaths.DataFolder + StringTable.bp(465519144) + guid + StringTable.bp(465519152) + extension;
    }

    internal static string JoinRecursiveBaseUrls(ObservableCollection<FileSharingPolicyModel> observableCollection)
    {
        List<string> itemAddress = new List<string>();
        CollectRecursiveBaseUrls(observableCollection, ref itemAddress);
        // Joins the collected s3BaseUrl values with a fixed delimiter and trims trailing commas;
        // an empty tree gives an empty string.
        return string.Join(StringTable.bp(465519160), itemAddress.Select(i => i.ToString()).ToArray()).TrimEnd(',');
    }
    /// <summary>
    /// to get the relative path of a downloaded file
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="nixsetting"></param>
    /// <returns></returns>
    public static string GetRelativePath(string filePath, NixSettings nixsetting)
    {
        string FileName=filePath;
                // Input is returned unchanged when it is blank or the settings hold no
                // DeviceUserID.
                if (!string.IsNullOrWhiteSpace(FileName) && !string.IsNullOrWhiteSpace(nixsetting.DeviceUserID))
                {
                    string ENDPOINT_UID_PATH = nixsetting.DeviceUserID;
                    // Slashes become '>' and trailing ones are dropped; the device-user ID is then
                    // replaced by the device folder's display name, and the path is cut after the
                    // last occurrence of each of two markers in turn.
                    FileName = FileName.Replace('/', '>').TrimEnd('>');

                    FileName = FileName.Replace(ENDPOINT_UID_PATH, StringTable.bp(465519135));
                    FileName = FileName.Split(new string[] { StringTable.bp(465519296) }, StringSplitOptions.None).Last().TrimStart('>');
                    FileName = FileName.Split(new string[] { StringTable.bp(465519315) }, StringSplitOptions.None).Last().TrimStart('>');
                }
                return FileName;

    }
  
    public static NixSettings LoadNixSettings()
    {
        // A missing settings file next to the executing assembly yields default NixSettings, while
        // a load error, or Load returning null, is logged and leaves null as the result.
        NixSettings nixsetting=null;
        if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + StringTable.bp(465519327
                                               )))
        {
            try
            {
                nixsetting = ConfigSerializer<NixSettings>.Load(null, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + StringTable.bp(465519327
                                            ), null);

                // An empty DeviceUserID falls back to DeviceID, so the tokens and path rewriting
                // built from DeviceUserID still get a value.
                if(string.IsNullOrEmpty(nixsetting.DeviceUserID))
                {
                    nixsetting.DeviceUserID=nixsetting.DeviceID;
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }

        }
        else
        {
            nixsetting = new NixSettings();

        }

        return nixsetting;
    }

    public static void InitializeLogger()
    {
        try
        {
            string logPath = StringTable.bp(465519355);
            // The log file is created empty if absent and its handle closed at once so the logger
            // can open it; any failure leaves the logger path unset without a log entry.
            if (!File.Exists(logPath))
            {
                File.Create(logPath).Dispose();
            }
            Logger.SetFileStoreLogPath(logPath);
        }
        catch (Exception ex)
        {

        }
    }

    public static void LogInfo(string message)
    {
        Logger.LogMessage(StringTable.bp(465519262) + message);
    }

    public static void LogError(Exception ex)
    {
        Logger.LogMessage(StringTable.bp(465519282));
        Logger.LogException(ex);
    }

    public static string BuildDeviceToken()
    {
        // Base64 of the UTF-8 bytes of a string formatted from CustomerID and DeviceUserID;
        // AddDefaultRootMachineNameItem gives its folder the same value as GUID, so both must keep
        // the same format string to match.
        string folderUrl = String.Format(StringTable.bp(465519442), MainWindow.DeviceSettings.CustomerID, MainWindow.DeviceSettings.DeviceUserID);
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(folderUrl));
    }

    internal static void ShowNotice(string message)
    {
        MessagePopup popup = new MessagePopup(message);
        popup.Show();
    }

    public static string BuildCustomerToken()
    {
        // Same scheme with CustomerID only; matches the GUID given by AddDefaultRootCustomerItem.
        string folderUrl = String.Format(StringTable.bp(465519474), MainWindow.DeviceSettings.CustomerID);
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(folderUrl));
    }

    public static bool IsFileDownloaded(FileSharingPolicyModel item)
    {
        bool result = false;
        // A file counts as downloaded only when it exists at the GUID and extension path and its
        // byte length equals fileSize, so a partial file returns false.
        string targetPath = AppPaths.DataFolder + StringTable.bp(465519144) + item.GUID + StringTable.bp(465519152) + item.fileExtension;
        if (File.Exists(targetPath))
        {
            result = (new FileInfo(targetPath).Length == item.fileSize);
        }

        return result;
    }

    public static string GetPoliciesPath()
    {
        // LoadPolicies falls back to this file when no JSON is passed in.
        return Path.Combine(AppPaths.DataFolder, StringTable.bp(465519377));
    }

    public static void MergePolicies(ref ObservableCollection<FileSharingPolicyModel> data, ObservableCollection<FileSharingPolicyModel> newData)
    {
        try
        {
            // When newData holds neither root, data is rebuilt as the old customer item, the old
            // device item (each where data has it), then every new item, dropping other old top-level entries; that
            // reassignment is why data is passed by ref. Example: data [C, D, X] and newData [Y]
            // give [C, D, Y].
            string customerGUID = BuildCustomerToken();
            string deviceGUID = BuildDeviceToken();
            FileSharingPolicyModel rootItem = (from level1 in newData
                                               where level1.GUID == customerGUID || level1.GUID == deviceGUID
                                               select level1).FirstOrDefault();
            if (rootItem == null)
            {
                ObservableCollection<FileSharingPolicyModel> merged = new ObservableCollection<FileSharingPolicyModel>();
                FileSharingPolicyModel customerItem = (from level1 in data
                                                       where level1.GUID == customerGUID
                                                       select level1).FirstOrDefault();
                FileSharingPolicyModel deviceItem = (from level1 in data
                                                     where level1.GUID == deviceGUID
                                                     select level1).FirstOrDefault();
                if (customerItem != null)
                    merged.Add(customerItem);
                if (deviceItem != null)
                    merged.Add(deviceItem);
                foreach (FileSharingPolicyModel item in newData)
                {
                    merged.Add(item);
                }
                data = merged;
            }
            else
            {
                // Otherwise each new item replaces the old top-level entry with the same GUID or
                // is appended, and old entries absent from newData are kept. Example: data [C, D,
                // X] and newData [D', Z] give [C, D', X, Z].
                for (int i = 0; i < newData.Count; i++)
                {
                    FileSharingPolicyModel newItem = newData[i];
                    FileSharingPolicyModel existingItem = (from level1 in data
                                                           where level1.GUID.Equals(newItem.GUID)
                                                           select level1).FirstOrDefault();
                    if (existingItem == null)
                    {
                        data.Add(newItem);
                    }
                    else
                    {
                        // Assigning through the indexer keeps the entry's position and raises a
                        // replace notification for bound views.
                        data[data.IndexOf(existingItem)] = newItem;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    public static Dictionary<string, FileSharingPolicyModel> IndexPolicies(FileSharingPolicyModel data)
    {
        try
        {
            // Adds the node and every descendant depth-first, keyed by GUID; existing keys are
            // left alone, so the first object seen for a GUID stays indexed.
            if (!PoliciesByGuid.ContainsKey(data.GUID))
            {
                PoliciesByGuid.Add(data.GUID, data);
            }
            foreach (FileSharingPolicyModel item in data.subItemsJsonArray)
            {
                if (item.subItemsJsonArray != null)
                {
                    if (!PoliciesByGuid.ContainsKey(item.GUID))
                    {
                        PoliciesByGuid.Add(item.GUID, item);
                    }
                    // Entries with a child list are recursed into; the recursion checks their own
                    // GUID again, which the containment test makes harmless.
                    IndexPolicies(item);
                }
                else if (!PoliciesByGuid.ContainsKey(item.GUID))
                {
                    PoliciesByGuid.Add(item.GUID, item);
                }
            }
        }
        catch (Exception ex)
        {
            // The entries indexed so far stay; the map is shared by later calls.
            LogError(ex);
        }
        return PoliciesByGuid;
    }

    public static ClientConfig LoadClientConfig()
    {
        ClientConfig config = null;
        try
        {
            string contextFilePath = Path.Combine(AppPaths.DataFolder, StringTable.bp(465519396));
            if (File.Exists(contextFilePath))
            {
                // A missing file or a read error gives a new ClientConfig, but blank or malformed
                // content returns null, because DeserializeClientConfig catches its own
                // errors.
                config = DeserializeClientConfig(File.ReadAllText(contextFilePath));
            }
            else
            {
                config = new ClientConfig();
            }
        }
        catch (Exception)
        {
            config = new ClientConfig();
        }
        return config;
    }

    private static void AddDefaultRootCustomerItem(ref ObservableCollection<FileSharingPolicyModel> data)
    {
        string folderUrl = String.Format(StringTable.bp(465519474), MainWindow.DeviceSettings.CustomerID);
        // A recursive folder whose s3BaseUrl is the formatted customer string and whose GUID is
        // that string in Base64, the value BuildCustomerToken returns; the null child list makes
        // FindByGuid and CollectRecursiveBaseUrls treat it as childless.
        FileSharingPolicyModel level1 = new FileSharingPolicyModel()
        {
            isFile = false,
            isRecursive = true,
            fileExtension = StringTable.bp(465519507),
            s3BaseUrl = folderUrl,
            GUID = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(folderUrl)),
            fileSize = 0,
            fileName = StringTable.bp(465519523),
            id = String.Empty,
            subItemsJsonArray = null
        };

       data.Add(level1);
    }

    private static void AddDefaultRootMachineNameItem(ref ObservableCollection<FileSharingPolicyModel> data)
    {
        string folderUrl = String.Format(StringTable.bp(465519442), MainWindow.DeviceSettings.CustomerID, MainWindow.DeviceSettings.DeviceUserID);
        // Device folder built the same way from CustomerID and DeviceUserID, so its GUID equals
        // BuildDeviceToken and DeserializePolicies later renames it with the same display name.
        FileSharingPolicyModel level1 = new FileSharingPolicyModel()
        {
            isFile = false,
            isRecursive = true,
            fileExtension = StringTable.bp(465519507),
            s3BaseUrl = folderUrl,
            GUID = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(folderUrl)),
            fileSize = 0,
            fileName = StringTable.bp(465519135),
            id = String.Empty,
            subItemsJsonArray = null

        };

        data.Add(level1);
    }

    private static List<String> CollectRecursiveBaseUrls(ObservableCollection<FileSharingPolicyModel> data, ref List<String> list)
    {
        if (data != null && data.Count > 0)
        {
            foreach (FileSharingPolicyModel item in data)
            {
                // A parent's s3BaseUrl is added before its children are visited, so parents
                // precede descendants; children are visited even when the parent is not recursive.
                if(item.isRecursive)
                    list.Add(item.s3BaseUrl);

                if (item.subItemsJsonArray != null && item.subItemsJsonArray.Count > 0)
                {
                    CollectRecursiveBaseUrls(item.subItemsJsonArray, ref list);

                }

            }

        }
        return list;
    }
    // check if the stored device context changed
    public static void ValidateClientConfig()
    {
        // Compares the stored device, customer, device-user IDs and server path with
        // MainWindow.DeviceSettings; any difference or unreadable content clears the data folder
        // and rewrites the snapshot, while a missing file is just written without deleting
        // anything.
        string contextFilePath = Path.Combine(AppPaths.DataFolder, StringTable.bp(465519396));
        if (File.Exists(contextFilePath))
        {
            ClientConfig stored = DeserializeClientConfig(File.ReadAllText(contextFilePath));
            if (stored != null)
            {
                if (stored.DeviceID != MainWindow.DeviceSettings.DeviceID ||
                    stored.CustomerID != MainWindow.DeviceSettings.CustomerID ||
                stored.DeviceUserID != MainWindow.DeviceSettings.DeviceUserID ||
                stored.ServerPath != MainWindow.DeviceSettings.ServerPath)
                {
                    recreateContextFile();
                    return;
                }
            }
            else
            {
                recreateContextFile();
                return;
            }
        }
        else
        {

            string content = SerializeClientConfig();
            LogInfo(StringTable.bp(465519552) + content);
            File.WriteAllText(Path.Combine(AppPaths.DataFolder, StringTable.bp(465519396)), content);
        }
    }

    public static string FormatBytes(double value)
    {
        int i = 0;
        // Divides by 1024 until the value is below 1024 or the last suffix is reached. Example:
        // 1536 is divided once and shown as 1.5 with SizeSuffixes[1]; 500 stays at index 0.
        while (value >= 1024 && i < SizeSuffixes.Length - 1)
        {
            ++i;
            value /= 1024;
        }

        return string.Format(StringTable.bp(465519614), value, SizeSuffixes[i]);
       
    }

    public static string EncodeBase64(string value)
    {
        // Uses the same encoding as the token builders, so applying it to the formatted customer
        // string gives BuildCustomerToken's result.
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
    }

    private static ClientConfig DeserializeClientConfig(string value)
    {
        ClientConfig meta = null;
        try
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Returns null for blank text or malformed JSON after logging, which
                // ValidateClientConfig treats as a changed identity.
                meta = JsonConvert.DeserializeObject<ClientConfig>(value);
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
        return meta;
    }

    //get the device context to store for the next run
    private static string SerializeClientConfig()
    {

        try
        {
            // Snapshot of the four identity fields that ValidateClientConfig compares on the next
            // run; null is returned if building it throws.
            ClientConfig meta = new ClientConfig();
            meta.CustomerID = MainWindow.DeviceSettings.CustomerID;
            meta.DeviceID = MainWindow.DeviceSettings.DeviceID;
            meta.DeviceUserID = MainWindow.DeviceSettings.DeviceUserID;
            meta.ServerPath = MainWindow.DeviceSettings.ServerPath;
            return JsonConvert.SerializeObject(meta);
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
        return null;
    }
    //FUNCTION TO CLEAR THE DATA FOLDER AND CREATE THE CONTEXT FILE
    private static void recreateContextFile()
    {
        try
        {
            // Deletes every file and subdirectory in the data folder, the policy file
            // included, before writing the new snapshot; an error partway is logged and can leave
            // the folder partly cleared with no snapshot.
            DirectoryInfo di = new DirectoryInfo(AppPaths.DataFolder);
            foreach (var fi in di.GetFiles())
            {
                fi.Delete();
            }
            foreach (var dir in di.GetDirectories())
            {
                dir.Delete(true);
            }
            string content = SerializeClientConfig();
            LogInfo(StringTable.bp(465519534) + content);
            File.WriteAllText(Path.Combine(AppPaths.DataFolder, StringTable.bp(465519396)), content);
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }
}
