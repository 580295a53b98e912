using System;
using System.Collections.Generic;
using System.IO;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.TORVEZA;

namespace MobileNotification.Tests
{
    /// <summary>The tool's data folder (SharedInstance.AppDataPath), which MainModel uses as it is.</summary>
    internal static class ToolDataFolder
    {
        /// <summary>
        /// Runs the action without the named files in the tool's data folder (and with a silent log); afterwards the
        /// read-only connection is closed and the files that were there are put back.
        /// </summary>
        public static void Without(string[] names, Action action)
        {
            Directory.CreateDirectory(SharedInstance.AppDataPath);
            var saved = new Dictionary<string, byte[]>();
            foreach (string name in names)
            {
                string file = Path.Combine(SharedInstance.AppDataPath, name);
                if (File.Exists(file))
                {
                    saved[name] = File.ReadAllBytes(file);
                    File.Delete(file);
                }
            }
            try
            {
                SharedInstance.AppLog = new AppLogCtrl(Path.GetTempPath(), false);
                action();
            }
            finally
            {
                SingletonHelper.Instance.ReadOnlyDbAccess?.innerDBClose();
                SingletonHelper.Instance.ReadOnlyDbAccess = null;
                SingletonHelper.Instance.CurrentBasicSetting = null;
                foreach (string name in names)
                {
                    string file = Path.Combine(SharedInstance.AppDataPath, name);
                    File.Delete(file);
                    if (saved.ContainsKey(name))
                    {
                        File.WriteAllBytes(file, saved[name]);
                    }
                }
            }
        }
    }
}
