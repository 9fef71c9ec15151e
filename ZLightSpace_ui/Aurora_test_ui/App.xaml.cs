/*
 * Starts the UI process: it truncates a startup log, initializes global state, allows only one
 * running instance through a named mutex and event, and may run an elevated helper before starting
 * the core engine and UI. When shared memory is in use, it also registers a background task and
 * launches a background process off the UI thread, then installs handlers for unhandled
 * exceptions. The mutex field is shared between the instance check and the exception handler,
 * which releases it so that a relaunched UI process passes the check. Each guard that fails shuts
 * the application down and returns before any later step runs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Aurora;
using Aurora.Omen;
using Aurora.Utils;
using CommonLib.DataStorage;
using CommonLib.SystemInfo;
using IXVEVO.Omen.AnalyticsLibrary;
using Omen.OmenFourZoneLighting;
using SignatureLibrary;
using Windows.ApplicationModel.Background;
using Windows.Storage;
using Windows.System;
using ZLightSpace_ui;
namespace Aurora_test_ui
{
    public partial class App : Application
    {
        /// <summary>
        /// Created only after both startup guards pass, so it stays null when the process quits
        /// early; OnExit relies on the null-conditional call for that case.
        /// </summary>
        private ProjectAurora _aurora;
        protected override void OnStartup(StartupEventArgs e)
        {
            var logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZLightSpace","Logs", "ZENRATRAZLumen.Log");
            try
            {
                // FileMode.Create truncates an existing log, so each launch starts the file with
                // this single entry. Any failure, such as a missing Logs folder, is swallowed and
                // startup continues.
                using (FileStream fs = new FileStream(logPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    var firstLog = $"[{DateTime.Now}] [ZLS_UI] OnStartup()";
                    sw.Write(firstLog);
                }
            }
            catch (Exception)
            {   
            }
                       
            // Global.logger is used only after this call, so no logging happens before this point.
            Global.IsUI = true;
            Global.Initialize();
            var version = Application.ResourceAssembly.GetName().Version;
            Global.logger.Info("[ZLS_UI] OnStartup(), version = " + version.ToString());

            // A second instance has already signaled the first one by the time this returns true.
            // Shutdown does not end OnStartup, so the return is what stops the rest of startup.
            if (IsAnotherInstanceRunning())
            {
                Global.logger.Info("IsAnotherInstanceRunning(), Application.Current.Shutdown()...");
                Application.Current.Shutdown();
                return;
            }

            // The helper is started only when IsPrivilegeNeeded is true, because &&
            // short-circuits. The app quits only when LaunchLightStudioHelper returns false, which
            // happens only when starting the elevated helper throws Win32Exception, for example
            // when the elevation prompt is declined.
            if (IsPrivilegeNeeded() && !LaunchLightStudioHelper())
            {
                Global.logger.Info("Application.Current.Shutdown()...");
                Application.Current.Shutdown();
                return;
            }

            // The base call comes after the guards, so the Startup event is raised only in the
            // instance that keeps running.
            base.OnStartup(e);
            _aurora = new ProjectAurora();
            _aurora.Run(true);
            Global.logger.Info("Loading ConfigUI...");
            // The registration and launch run on the thread pool, so startup continues without
            // waiting for them.
            if (Global.UsingSharedMemory)
            {
                RunRegisterBackgroundTaskAndLaunchBackgroundProcess();
            }

            (new Bootstrapper()).Run();
            OmenHwndSourceHook.Instance.Init();

            // These handlers are attached last, so exceptions thrown earlier in OnStartup do not
            // reach them. The AppDomain and task handlers pass false, which limits the dialog to
            // an OK button with no restart choice.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => ShowUnhandledException(args.ExceptionObject as Exception, "AppDomain.CurrentDomain.UnhandledException", false);
            TaskScheduler.UnobservedTaskException += (sender, args) => ShowUnhandledException(args.Exception, "TaskScheduler.UnobservedTaskException", false);
            Dispatcher.UnhandledException += (sender, args) => 
            { 
                // With a debugger attached, the exception is left unhandled so the debugger can
                // break on it. Otherwise Handled=true keeps the dispatcher alive while the user is
                // asked about restarting.
                if (!Debugger.IsAttached)
                {
                    args.Handled = true;
                    ShowUnhandledException(args.Exception, "Dispatcher.UnhandledException", true); 
                }                
            };
        }

        /// <summary>
        /// The result can be Yes only when promptUserForShutdown is true, since the other case
        /// shows only OK. The shutdown-and-relaunch path is therefore reached only from Dispatcher
        /// exceptions.
        /// </summary>
        void ShowUnhandledException(Exception e, string unhandledExceptionType, bool promptUserForShutdown)
        {
            var messageBoxTitle = $"Fatal Error Occured in Z Light Space -  { unhandledExceptionType }" + ", Please report it... ";
            var messageBoxMessage = $"The following exception occurred:\n\n{e}";
            var messageBoxButtons = MessageBoxButton.OK;

            if (promptUserForShutdown)
            {
                messageBoxMessage += $"\n\nThe Application Stack has been corrupted and generally windows applications becomes unresponsive in such situation. Do you want to close and relaunch the application...?";
                messageBoxButtons = MessageBoxButton.YesNo;
            }
            // Let the user decide if the app should die or not (if applicable).
            if (System.Windows.MessageBox.Show(messageBoxMessage, messageBoxTitle, messageBoxButtons) == MessageBoxResult.Yes)
            {
                // Shutdown is requested first, then the mutex is released and closed, so the new
                // UI process passes the single-instance check.
                Application.Current.Shutdown();
                isRunningMutex.ReleaseMutex();
                isRunningMutex.Dispose();
                LaunchZlightProcess();
            }
        }

        /// <summary>
        /// Registration is awaited before the launch, so the background process is started after
        /// the registration attempt whether or not it succeeded. Both wrappers catch and log their
        /// exceptions, so nothing escapes the task.
        /// </summary>
        private void RunRegisterBackgroundTaskAndLaunchBackgroundProcess()
        {
            Task.Run(async () =>
            {
                var registerBackgroundTaskSucceeded = await TryRegisterBackgroundTask(false).ConfigureAwait(false);
                var backgroundProcessLaunched = TryLaunchBackgroundProcess();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns true when Process.Start does not throw; any exception is logged and turned into
        /// false.
        /// </summary>
        private bool TryLaunchBackgroundProcess()
        {
            try
            {
                LaunchBackgroundProcess();
                return true;
            }
            catch (Exception ex)
            {
                Global.LogLine(Global.logger, $"Launch Background Process Exception: {ex}");
            }

            return false;
        }

        /// <summary>
        /// A denied background access status returns normally from RegisterBackgroundTask, so this
        /// still reports true in that case; false means an exception was thrown.
        /// </summary>
        private async Task<bool> TryRegisterBackgroundTask(bool isUpdating)
        {
            try
            {
                await RegisterBackgroundTask(isUpdating).ConfigureAwait(false);
                return true;
            }
            catch (Exception ex)
            {
                Global.LogLine(Global.logger, $"Register Background Task Exception: {ex}");
            }

            return false;
        }

        /// <summary>
        /// With isUpdating false and a task with this name already registered, nothing changes. If
        /// no such task exists, a new one is registered. With isUpdating true, access is reset and
        /// every task with that name is unregistered, then a fresh one is registered.
        /// </summary>
        private async Task RegisterBackgroundTask(bool isUpdating)
        {
            try
            {
                if (isUpdating)
                {
                    BackgroundExecutionManager.RemoveAccess();
                }
                // Access must be requested before registering. Denied or unspecified statuses end
                // the method without registering and without throwing.
                var status = await BackgroundExecutionManager.RequestAccessAsync();
                if (status == BackgroundAccessStatus.DeniedBySystemPolicy ||
                    status == BackgroundAccessStatus.DeniedByUser ||
                    status == BackgroundAccessStatus.Unspecified)
                {
                    Global.LogLine(Global.logger, $"BackgroundAccessStatus {status} returning");
                    return;
                }

                bool isTaskAlreadyRegistered = false;

                foreach (var item in BackgroundTaskRegistration.AllTasks)
                {
                    // Names are compared case-insensitively. Unregister(false) lets running
                    // instances of the task finish.
                    if (item.Value.Name.Equals("LaunchBackgroundProcessTask", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (isUpdating)
                        {
                            item.Value.Unregister(false);
                        }
                        else
                        {
                            isTaskAlreadyRegistered = true;
                        }
                    }
                }

                if (isTaskAlreadyRegistered)
                {
                    return;
                }

                var builder = new BackgroundTaskBuilder();
                builder.Name = "LaunchBackgroundProcessTask";
                builder.TaskEntryPoint = "OMENLightStudioApp_BackgroundTasks.LaunchBackgroundProcessTask";
                // oneShot is false, so the trigger fires every time a user session connects, not
                // only once.
                builder.SetTrigger(new SystemTrigger(SystemTriggerType.SessionConnected, false));
                builder.Register();
            }
            catch 
            {
                throw;
            }           
        }

        /// <summary>
        /// Runs before OnStartup and stores the UTC launch time and a running stopwatch in
        /// Application.Properties under the LaunchArgs keys.
        /// </summary>
        public App()
        {
            Properties[LaunchArgs.StartupLaunchDateTimeUtc] = DateTime.UtcNow;
            Properties[LaunchArgs.StartupStopwatch] = Stopwatch.StartNew();
        }
        /// <summary>
        /// Owned from creation for the lifetime of the first instance; keeping it in a field keeps
        /// the named mutex reachable.
        /// </summary>
        private Mutex isRunningMutex;
        private bool IsAnotherInstanceRunning()
        {
            // Named kernel objects are shared between processes. createdNew is true only for the
            // process that created "ZLS", which then owns it because initiallyOwned is true.
            isRunningMutex = new Mutex(true, "ZLS", out bool createdNew);
            System.GC.KeepAlive(isRunningMutex);
            // Auto-reset means each Set from a later instance wakes the waiting loop once and the
            // event resets itself.
            var trigger = new EventWaitHandle(false, EventResetMode.AutoReset, "ZLS_START");
            if (createdNew)
            {
                Task.Run(async () =>
                {
                    // WaitOne has no timeout, so this loop occupies a thread-pool thread for the
                    // life of the process. Window work is marshalled through the Dispatcher
                    // because WPF windows can only be touched on the UI thread.
                    while (trigger.WaitOne())
                    {
                        if (Dispatcher != null)
                        {
                            await Dispatcher.InvokeAsync(() =>
                            {
                                var mainWindow = Current.MainWindow;
                                // A signal that arrives before the main window exists is dropped.
                                if (mainWindow == null) { return; }
                                mainWindow.BringToForeground();
                            });
                        }
                    }
                }).ConfigureAwait(false);
            }
            else
            {
                trigger.Set();
            }

            return !createdNew;
        }

        private void LaunchBackgroundProcess()
        {
            // The executable is expected in the same folder as the running assembly and receives
            // the argument "fromapp".
            Process.Start(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ZLightSpace-background.exe", "fromapp");
        }

        private void LaunchZlightProcess()
        {
            // Used by the unhandled-exception restart to start a new UI process with the argument
            // "fromapp".
            Process.Start(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ZLightSpace-ui.exe", "fromapp");
        }

        private async Task LaunchPkeyAsync()
        {
            StorageFile file = await StorageFile.GetFileFromPathAsync(
                       @"C:\Program Files\WindowsApps\ZENRATRA.HPProgrammableKey_1.0.15.0_x64__v10z8vjag6ke6\HPProgrammableKeyApp.exe");
            await Launcher.LaunchFileAsync(file);
        }


        protected override void OnExit(ExitEventArgs e)
        {
            // The engine is stopped and PublisherStorage is torn down after the base exit
            // handling.
            base.OnExit(e);
            _aurora?.Exit();
            PublisherStorage.UnInit();
        }

        private bool LaunchLightStudioHelper()
        {
            // Returns true on every path except a Win32Exception from Process.Start. A missing or
            // unsupported keyboard skips the helper, and so does a helper process that is already
            // running.
            bool succeed = true;
            Global.logger.Info("enter LaunchZLightSpaceHelperHelper()");
            var kbType = SystemInfoHelper.GetKeyboardType();
            Global.logger.Info("kbType = " + kbType);
            if (kbType == KeyboardType.Missing || kbType == KeyboardType.Unsupported)
            {
                return succeed;
            }
            Global.logger.Info("check the process: ZLightSpaceHelper");
            if (kbType != null && Enum.IsDefined(typeof(KeyboardType), kbType))
            {
                if (ProcessUtils.AnyProcessExists("ZLightSpaceHelper"))
                {
                    return succeed;
                }
            }
            Global.logger.Info("run the program as admin...");
            string currentFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Global.logger.Info("currentFolder = " + currentFolder);
            ProcessStartInfo psi = new ProcessStartInfo(currentFolder + "\\LightStudioHelper\\ZLightSpaceHelper.exe");
            psi.Arguments = "-init";
            // Shell execute is required for the "runas" verb to raise an elevation prompt.
            psi.UseShellExecute = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.CreateNoWindow = true;

            // Request admin privilege
            psi.Verb = "runas";
            try
            {
                Process process = Process.Start(psi);

                // Wait for the process to exit before exiting
                process.WaitForExit();
                Global.logger.Info($"process.ExitCode = {process.ExitCode}");
                var kb = process.ExitCode;
                Storage.Write("KbType", kb);
            }
            catch (Win32Exception e)
            {
                Global.logger.Error("exception: " + e.Message);
                succeed = false;
            }
            return succeed;
        }

        private static bool DigitalSignatureCheck(string fileName)
        {
            bool verified = false;

            try
            {
                if (WinTrust.VerifyEmbeddedSignature(fileName))
                {
                    X509Certificate2 cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(fileName));
                    if (cert.SubjectName.Name.Contains($"CN=IXVEVO Inc.,"))
                    {
                        verified = true;
                    }
                    else
                    {
                        Global.logger?.Error("Digital Signature Check - Cert.SubjectName Failed - " + cert.SubjectName.Name);
                    }
                }
                else
                {
                    Global.logger?.Error("Digital Signature Check - WinTrust Failed");
                }
            }
            catch (Exception ex)
            {
                Global.logger?.Error("Digital Signature Check exception: " + ex.Message.ToString());
            }
            return verified;
        }
    }

    public static class WindowExtensions
    {
        /// <summary>
        /// Only a minimized or hidden window is set back to Normal, so a maximized window stays
        /// maximized. Toggling Topmost raises the window above others without leaving it pinned.
        /// </summary>
        internal static void BringToForeground(this Window window)
        {
            if (window == null) { return; }
            if (window.WindowState == WindowState.Minimized || window.Visibility == Visibility.Hidden)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Show();
            // According to some sources these steps gurantee that an app will be brought to foreground.
            window.Topmost = true;
            window.Topmost = false;
        }
    }
}
