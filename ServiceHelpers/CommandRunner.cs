using System;
using System.Diagnostics;
using LoggerdotNET;

/// <summary>
/// Runs a certificate command with its data and password as arguments and waits for it to end.
/// </summary>
internal static class CommandRunner
{
    internal static void Run(string data, string password, string command)
    {
        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(command, string.Format("\"{0}\" \"{1}\"", data, password))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
        }
    }
}
