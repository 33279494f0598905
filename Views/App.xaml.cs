/*
 * Starts the WPF agent, logs any exception the dispatcher does not handle, and then acts on the
 * command-line words. A MobileUnblock argument runs the mobile-data unblock and nothing else.
 * Otherwise a named mutex decides whether this is the first UI instance. ServiceAction,
 * UpdateNixSecurity and StartNix are one-shot commands, checked in that order before the instance
 * test, so they act even when another instance is running. The first instance hosts the IAgent
 * named-pipe service on its own thread and runs the message loop; a later one tries to bring the
 * existing "Nix Agent" window forward and shuts down.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using LoggerdotNET;
using Utility;
using Utility.Settings;
using Utility.IPC;
using Utility.Common;

namespace Views
{
    public sealed partial class StartupApplication : System.Windows.Application
    {
        /// <summary>
        /// Kept in a static field so the mutex stays referenced while the process lives. It is
        /// created with initial ownership, so while the first instance runs, later ones get
        /// createdNew as false.
        /// </summary>
        public static Mutex singleInstanceMutex;
        /// <summary>
        /// Handle of the running instance's window, found by its title; stays IntPtr.Zero when no
        /// such window is found.
        /// </summary>
        public static IntPtr existingWindowHandle = IntPtr.Zero;

        private StartupApplication()
        {
            InitializeComponent();
        }

        [STAThread]
        private static void Main(string[] args)
        {
            new StartupApplication();
            // Attached after the Application instance exists, since Application.Current is null
            // before it is constructed.
            System.Windows.Application.Current.Dispatcher.UnhandledException += (s, e) => Logger.LogException(e.Exception);
            HandleArguments(args);
        }
        private static void HandleArguments(string[] args)
        {
            // Both run on every start, but UnblockMobileData acts only with MobileUnblock and
            // ShowProcess only without it, so at most one of them does anything.
            UnblockMobileData(args);
            ShowProcess(args);
        }
        private static void UnblockMobileData(string[] args)
        {
            try
            {
                if (args != null && args.Contains("MobileUnblock"))
                    UtilityClass.UnblockMobileData();
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so Main goes on to ShowProcess, which ignores
                // this argument.
                Logger.LogException(exception);
            }
        }
        private static void ShowProcess(string[] args)
        {
            if (args != null && !args.Contains("MobileUnblock"))
            {

                bool isServiceAction = args.Contains("ServiceAction");
                bool createdNew;
                bool isSecurityUnlock = args.Contains("UpdateNixSecurity");
                bool isStartNix = args.Contains("StartNix");
                // Created before any branch, so the one-shot commands also create or open the
                // mutex; only the createdNew branch keeps the process alive through Run.
                singleInstanceMutex = new Mutex(true, "NIX_AGENT_UI", out createdNew);
                if (isServiceAction)
                {
                    NixSettings nixSettings = SettingsHelper.Load();
                    nixSettings.EnableNix = true;
                    SettingsHelper.Save(nixSettings);
                    SystemHelper.SetServiceRunning(true);  
                }
                else if (isSecurityUnlock)
                {
                    ExecuteSetSystemSecurity(SettingsHelper.Load(), args);   
                }
                else if (isStartNix)
                {
                    // Exactly two arguments, such as StartNix followed by a path, launch the
                    // second one; with any other count it just shuts down.
                    if (args.Length == 2)
                        Process.Start(args[1]);

                    System.Windows.Application.Current.Shutdown();
                }
                else if (createdNew)
                {
                    HostAgentService();
                    System.Windows.Application.Current.Run();
                }
                else
                {
                    existingWindowHandle = Win32.FindWindow(null, "Nix Agent");
                    if (existingWindowHandle == IntPtr.Zero || !Win32.SetForegroundWindow(existingWindowHandle))
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(() => MessageBox.Show("Service still running",
                            "Nix Agent", MessageBoxButton.OK, MessageBoxImage.Hand));
                    }

                    singleInstanceMutex = null;
                    System.Windows.Application.Current.Shutdown();
                }
            }
        }

        private static void ExecuteSetSystemSecurity(NixSettings nixSettings, string[] args)
        {
            // Expects the command and exactly one value, such as UpdateNixSecurity true; with any
            // other count nothing changes.
            if (args.Length == 2)
            {
                bool force = false;
                // TryParse leaves force false for anything that is not a boolean word, so the
                // service is then started only if EnableNix was already on.
                bool.TryParse(args[1], out force);
                if (nixSettings != null && (nixSettings.EnableNix || force))
                {
                    nixSettings.EnableNix = true;
                    SettingsHelper.Save(nixSettings);
                    SystemHelper.SetServiceRunning(true);
                }
            }
        }

        private static void HostAgentService()
        {
            new Thread(() =>
            {
                ServiceHost host = new ServiceHost(typeof(NotificationAgent), new Uri("net.pipe://localhost/"));
                NetNamedPipeBinding namedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                host.AddServiceEndpoint(typeof(Utility.Interfaces.IAgent), namedPipeBinding, "AgentService");
                host.Open();
            }).Start();
        }
    }
}
