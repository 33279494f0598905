/*
 * The folder that holds the policy JSON, the services file and the downloaded files. It sits below
 * the agent's data folder, not in it, because a changed identity clears it whole.
 */
using System.IO;
using Utility;

public static class AppPaths
{
    public static readonly string DataFolder = Path.Combine(UtilityClass.GetProgramDataFolder(), "FileStore");
}
