using System;
using System.IO;

namespace Views
{
    /// <summary>
    /// Texts shown by the agent window.
    /// </summary>
    public static class DispConstants
    {
        public const string You = "You have ";
        public const string unreadMessages = " unread message(s)";
        public const string zeroUnreadMessage = "No unread messages";
        public const string ImportFileText = "Import from File";
        public const string ExportFileText = "Export to File";
        public const string Everyone = "Everyone";
        public const string OnlyMe = "Only me";
        public const string Nobody = "Nobody";
        public static readonly string DefaultImportExportPath = Path.Combine(AppConstants.DefaultImportExportFolder, "NixSettings.xml");
    }

    /// <summary>
    /// File filter and folder of the settings import and export.
    /// </summary>
    public static class AppConstants
    {
        public const string ImportExportSupportedFiles = "Settings files (*.xml)|*.xml";
        public static readonly string DefaultImportExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    public static class VersionClass
    {
        public static string Version => typeof(VersionClass).Assembly.GetName().Version.ToString();
    }
}
