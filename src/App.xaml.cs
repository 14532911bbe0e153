/*
 * Lets only one copy of the application run, then sets up the shared context and logger, logs the
 * product version and sends unhandled exceptions from the UI dispatcher and the app domain to one
 * handler that logs them and shuts down.
 */
using System;
using System.Reflection;
using System.Windows;

namespace NetRadioJukebox
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The count includes this process, so more than one match means another copy with the
            // same process name is already running.
            if (System.Diagnostics.Process.GetProcessesByName(
                System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // Returning here skips creating the context and logger, so a second copy exits
                // before any shared state exists.
                Shutdown();
                return;
            }

            Context.context = new Context();
            AppLog.logger = new AppLog();
            System.Diagnostics.FileVersionInfo fileVersionInfo =
                        System.Diagnostics.FileVersionInfo.GetVersionInfo(
            Assembly.GetExecutingAssembly().Location);

            AppLog.logger.Info("NetRadioJukebox Version " + fileVersionInfo.ProductVersion);

            // These handlers are attached only after the logger exists, because
            // ReportUnhandledException writes to it.
            DispatcherUnhandledException += Application_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            DispatcherUnhandledException -= Application_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException -=  CurrentDomain_UnhandledException;

            // The null-conditional covers the early single-instance shutdown, where no logger was
            // ever created.
            AppLog.logger?.Info("Application Exit");
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops the dispatcher from rethrowing it, and the
            // application then closes through ReportUnhandledException.
            e.Handled = true;
            ReportUnhandledException(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ReportUnhandledException(e.ExceptionObject as Exception);
        }

        private void ReportUnhandledException(Exception ex)
        {
            AppLog.logger.Error(ex.ToString());
            Shutdown();
        }
    }
}
