/*
 * Stores this executable's file version as UpdaterVersion in the watchdog record, then starts
 * UpdateSystem, whose StartUpdate blocks until a console line is read.
 */
using RVM.Rest.Services;
using System.Diagnostics;
using System.Reflection;

namespace RVM.RemoteUpdate
{
    class Program
    {
        static void Main(string[] args)
        {
            SetVersion();
            UpdateSystem system = new UpdateSystem();
            system.StartUpdate();
        }

        static void SetVersion()
        {
            string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            WatchdogService wdService = new WatchdogService();
            var wd = wdService.GetWatchdog();
            wd.UpdaterVersion = version;
            wdService.UpdateWatchdog(wd);
        }
    }
}
