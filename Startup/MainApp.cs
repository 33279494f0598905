/*
 * Runs as a windowless command-line helper: Main picks one action from the first argument and
 * ignores missing or unknown commands. The package commands query installed Appx packages whose
 * name contains Microsoft through an in-process PowerShell instance, and GetApplication turns each
 * result into an ApplicationInfoModel. RestoreAllApplication hands that list to Pipe, while
 * RemoveAllApplication removes the packages named in a comma-separated second argument and then
 * passes a success flag to Pipe. The -configap command reads a file of registry settings, writes
 * them into the machine or user section of the local group policy object, saves it and deletes the
 * file.
 */
namespace Startup
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Collections.Generic;
    using Utility;
    using Utility.IPC;
    using Utility.Model;
    using Utility.Common;
    using Utility.Enums;
    using Microsoft.Win32;
    using System.Text.RegularExpressions;
    using System.Management.Automation;
    using LocalPolicy;

    ///<summary>Parses the arguments and does the work accordingly. No window is shown and the
    ///application exits once the work is done.</summary>
    public sealed partial class MainApp : Application
    {
        #region Main

        [STAThread]
        private static void Main(string[] args)
        {
            // With no arguments Main returns at once and the process exits without doing anything.
            if (args != null && args.Length > 0)
            {
                // The argument is lowered before it is compared with lowercase literals, so
                // -RemoveAP and -removeap select the same command.
                string command = args[0].ToLower();
                if (command == "-restoreprocesear")
                {
                    RefreshInternetSettings();
                }
                else if (command == "-restoreap")
                {
                    // Passing true leaves out the UniversalStore filter in GetApplication; the
                    // -restoreapuser variant passes false, so packages whose full name contains
                    // UniversalStore are left out.
                    RestoreAllApplication(true);
                }
                else if (command == "-removeap")
                {
                    RemoveAllApplication(args, true);
                }
                else if (command == "-restoreapuser")
                {
                    RestoreAllApplication(false);
                }
                else if (command == "-removeapuser")
                {
                    RemoveAllApplication(args, false);
                }
                else if (command == "-configap")
                {
                    // config UWP
                    ConfigUWPApplications(args);
                }
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Each id in args[1] is looked up separately, so -removeap A,B makes two lookups; an id
        /// that matches one package gets its own PowerShell removal script, and an id with no match
        /// is skipped without a message.
        /// </summary>
        private static void RemoveAllApplication(string[] args, bool forceignorelist)
        {
            bool success = false;
            try
            {
                // Any other argument count skips all removal but still reaches the finally block,
                // which reports false.
                if (args != null && args.Length == 2)
                {
                    List<ApplicationInfoModel> matches;
                    foreach (string appId in args[1].Split(','))
                    {
                        matches = GetApplication(forceignorelist, appId);
                        // GetApplication stops at the first match, so Count is 0 or 1 here; 0
                        // means no package has that AppID.
                        if (matches != null && matches.Count == 1)
                        {
                            ApplicationInfoModel application = matches.First();
                            // Single quotes are doubled because the name goes inside a
                            // single-quoted PowerShell string, where '' stands for one quote; a
                            // null name becomes an empty string.
                            string packageFullName = (application.packageFullName ?? string.Empty).Replace("'", "''");
                            // With forceignorelist the package is removed for all users; otherwise
                            // the script reads the user name from Win32_ComputerSystem, lists that
                            // user's packages, keeps the one with this PackageFullName and pipes
                            // it to Remove-AppXPackage.
                            string script = string.Format(forceignorelist
                                ? "Remove-AppxPackage -Package '{0}' -AllUsers"
                                : "Get-AppXPackage -User (Get-WmiObject -Class:Win32_ComputerSystem | Select-Object Username).Username | Where-Object PackageFullName -EQ '{0}' | Remove-AppXPackage", packageFullName);
                            using (PowerShell powerShellInstance = PowerShell.Create())
                            {
                                powerShellInstance.AddScript(script);
                                // The result of Invoke is not read; success only becomes false
                                // when an exception is thrown.
                                powerShellInstance.Invoke();
                            }
                        }
                    }
                    // This line is reached only after every id has been handled; an exception on
                    // any id jumps to catch and skips the remaining ids.
                    success = true;
                }
            }
            catch (Exception ex)
            {
                success = false;
            }
            finally
            {
                // Runs on every path, including a wrong argument count, so Pipe.RemoveUWPApps
                // receives the outcome once per call.
                Pipe.RemoveUWPApps(success);
            }
        }

        private static void RestoreAllApplication(bool forceignorelist)
        {
            try
            {
                // GetApplication catches its own exceptions, so a failed query still sends a list,
                // possibly empty; this catch only covers the send.
                Pipe.SendUWPApps(GetApplication(forceignorelist, null));
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A null or blank appID returns every package; otherwise the loop stops at the first
        /// package whose AppID equals appID, compared ordinally and case-sensitively.
        /// </summary>
        private static List<ApplicationInfoModel> GetApplication(bool forceignorelist = false, string appID = null)
        {
            List<ApplicationInfoModel> listuwp = new List<ApplicationInfoModel>();
            try
            {
                using (PowerShell powerShellInstance = PowerShell.Create())
                {
                    // AppID is a computed copy of Name and IsNonRemovable a copy of NonRemovable,
                    // so the fixed property names read below always exist.
                    if (forceignorelist)
                        powerShellInstance.AddScript("Get-AppxPackage -Name *Microsoft* | Select Name, PackageFullName,IsFramework,@{Name='IsNonRemovable';Expression={$_.NonRemovable}},PackageFamilyName,@{Name='AppID';Expression={$_.Name}}");
                    else
                        powerShellInstance.AddScript("Get-AppxPackage -Name *Microsoft* | Select Name, PackageFullName,IsFramework,@{Name='IsNonRemovable';Expression={$_.NonRemovable}},PackageFamilyName,@{Name='AppID';Expression={$_.Name}} | where { $_.PackageFullName -notlike '*UniversalStore*' }");
                    // TryParse sets this on each item and gives false when the text is not a
                    // boolean.
                    bool nonRemovable = false;
                    foreach (PSObject power in powerShellInstance.Invoke())
                    {
                        // A null property value throws here; the catch below swallows it, and only
                        // the packages added so far are returned.
                        string name = power.Members["Name"].Value.ToString();
                        string packageFullName = power.Members["PackageFullName"].Value.ToString();
                        string nameletter = power.Members["AppID"].Value.ToString();
                        string IsFramework = power.Members["IsFramework"].Value.ToString();
                        string IsNonRemovable = power.Members["IsNonRemovable"].Value.ToString();
                        string packageFamilyName = power.Members["PackageFamilyName"].Value.ToString();
                        bool.TryParse(IsNonRemovable, out nonRemovable);

                        // A package listed in ApplicationConstants.SystemApps, marked
                        // non-removable, or having the listed family name gets
                        // HasNofocrceignoreRemoved; any other package gets hasNonIgnoreRemoved.
                        int stateUWP = (ApplicationConstants.SystemApps.Any(x => x.Equals(nameletter))) ||
                           nonRemovable || (packageFamilyName == "MicrosoftCorporationII.Win10LPSetCustomDefaults_1.0.0.2_x64__8wekyb3d8bbwe") ? (int)State.HasNofocrceignoreRemoved : (int)State.hasNonIgnoreRemoved;


                        ApplicationInfoModel application = new ApplicationInfoModel(name, packageFullName, nameletter, IsFramework, stateUWP);
                        if (string.IsNullOrWhiteSpace(appID))
                        {
                            listuwp.Add(application);
                        }
                        else if (appID.Equals(nameletter))
                        {
                            listuwp.Add(application);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return listuwp;
        }


        /// <summary>
        /// Each line must split on single spaces into exactly four parts (key path, value name,
        /// value, type), for example Software\X Y 1 REG_DWORD; any other line is skipped.
        /// </summary>
        private static void ConfigUWPApplications(string[] args)
        {
            try
            {
                if (args.Length == 2)
                {
                    // The same policy object serves every line and is saved once after the loop.
                    GroupPolicyObject gpo = new ComputerGroupPolicyObject();
                    string file = args[1];
                    if (File.Exists(file))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(file))
                        {
                            string[] split = line.Split(new Char[] { ' ' });

                            if (split.Length == 4)
                            {
                                string keyPath = split[0];
                                string valueName = split[1];
                                string value = split[2];
                                RegistryValueKind kind = GetRegistryValueKind(split[3]);

                                // Keys default to the machine section; a HKEY_CURRENT_USER prefix
                                // in any case selects the user section and is stripped with one
                                // following backslash, so HKEY_CURRENT_USER\Software\X becomes
                                // Software\X.
                                GroupPolicySection scope = GroupPolicySection.Machine;
                                if (keyPath.StartsWith("HKEY_CURRENT_USER", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    scope = GroupPolicySection.User;
                                    keyPath = Regex.Replace(keyPath, @"HKEY_CURRENT_USER\\?", string.Empty, RegexOptions.IgnoreCase);
                                }
                                using (RegistryKey root = gpo.GetRootRegistryKey(scope))
                                {
                                    // CreateSubKey opens the key or creates the missing path, so
                                    // even a DELETE line leaves the key in place.
                                    using (RegistryKey key = root.CreateSubKey(keyPath))
                                    {
                                        // The literal value DELETE removes valueName; the false
                                        // argument keeps a missing value from throwing.
                                        if (value == "DELETE")
                                        {
                                            key.DeleteValue(valueName, false);
                                        }
                                        else
                                        {
                                            // If the string cannot be stored as kind, for example
                                            // abc with REG_DWORD, SetValue throws, which skips the
                                            // remaining lines, Save and the file deletion.
                                            key.SetValue(valueName, value, kind);
                                        }
                                    }
                                }
                            }
                        }
                        gpo.Save();
                        // The file is deleted only after Save succeeds; any earlier exception
                        // leaves it on disk.
                        File.Delete(file);
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Type names are matched case-insensitively; blank or unknown names fall back to DWord, so
        /// REG_SZ gives String but REG_STRING gives DWord.
        /// </summary>
        private static RegistryValueKind GetRegistryValueKind(string regvalue)
        {
            RegistryValueKind res = RegistryValueKind.DWord;
            if (!string.IsNullOrWhiteSpace(regvalue))
            {
                switch (regvalue.ToUpper())
                {
                    case "REG_DWORD":
                        res = RegistryValueKind.DWord;
                        break;

                    case "REG_SZ":
                        res = RegistryValueKind.String;
                        break;

                    case "REG_EXPAND_SZ":
                        res = RegistryValueKind.ExpandString;
                        break;

                    case "REG_MULTI_SZ":
                        res = RegistryValueKind.MultiString;
                        break;

                    case "REG_QWORD":
                        res = RegistryValueKind.QWord;
                        break;

                    case "REG_BINARY":
                        res = RegistryValueKind.Binary;
                        break;

                    case "REG_NONE":
                        res = RegistryValueKind.None;
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// Calls Win32.InternetSetOption with option 39 and then option 37, each with a zero handle
        /// and no buffer, and ignores both return values.
        /// </summary>
        private static void RefreshInternetSettings()
        {
            Win32.InternetSetOption(IntPtr.Zero, 39, IntPtr.Zero, 0);
            Win32.InternetSetOption(IntPtr.Zero, 37, IntPtr.Zero, 0);
        }

        #endregion

    }
}
