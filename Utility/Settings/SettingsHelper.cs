using System;
using System.IO;
using LoggerdotNET;
using Utility.Serializer;

namespace Utility.Settings
{
    /// <summary>
    /// Loads and saves the agent's NixSettings as XML, by default in the program data folder.
    /// </summary>
    public static class SettingsHelper
    {
        private const string SettingsFileName = "NixSettings.xml";

        private static string DefaultPath
        {
            get { return Path.Combine(UtilityClass.GetProgramDataFolder(), SettingsFileName); }
        }

        /// <summary>
        /// Loads the settings from path, or from the default file when path is null. A missing
        /// default file gives the default settings; a missing or unreadable given file gives null.
        /// </summary>
        public static NixSettings Load(string path = null)
        {
            NixSettings settings = null;
            try
            {
                string file = path ?? DefaultPath;
                if (File.Exists(file))
                {
                    settings = ObjectXMLSerializer<NixSettings>.Load(file);
                }
                else if (path == null)
                {
                    settings = new NixSettings();
                }
                settings?.CheckSettings();
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return settings;
        }

        /// <summary>
        /// Saves the settings to path, or to the default file when path is null.
        /// </summary>
        public static void Save(NixSettings settings, string path = null)
        {
            try
            {
                ObjectXMLSerializer<NixSettings>.Save(settings, path ?? DefaultPath);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }
    }
}
