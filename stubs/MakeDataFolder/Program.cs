// Sample data for the receiving service (not part of the product): makes a data folder with MNT.db,
// MNT_Option.xml and service.dat through the program's own DBAccess, OptionDataClass and
// AESCryptographyManager, and writes MobileNotification.exe.Config beside the service's exe.
//
//   mono MakeDataFolder.exe <dataFolder> <serviceExeFolder> [toolPort=1818] [cameraPort=18080]
//
// The devices and the thumbnail server of the sample rows are the stand-ins on 127.0.0.1.
using System;
using System.IO;
using System.Xml.Linq;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Lorvolin.Bus.AdminConsole.TORVEZA;

namespace Lorvolin.Bus.AdminConsole.MakeDataFolder
{
    public static class Program
    {
        /// <summary>MAC of the sample camera (as the camera stand-in sends it; without dashes, as the admin console stores it).</summary>
        public const string CameraMac = "008045112233";

        /// <summary>MAC of the sample recorder.</summary>
        public const string RecorderMac = "008045445566";

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: MakeDataFolder <dataFolder> <serviceExeFolder> [toolPort] [cameraPort]");
                return 2;
            }
            Make(Path.GetFullPath(args[0]), Path.GetFullPath(args[1]),
                args.Length > 2 ? int.Parse(args[2]) : 1818, args.Length > 3 ? int.Parse(args[3]) : 18080);
            Console.WriteLine("data folder: " + Path.GetFullPath(args[0]));
            return 0;
        }

        /// <summary>
        /// Makes the data folder and the service's config file.
        /// </summary>
        public static void Make(string dataFolder, string serviceExeFolder, int toolPort, int cameraPort)
        {
            Directory.CreateDirectory(dataFolder);
            string dbFile = Path.Combine(dataFolder, MobileNotificationRecv.DBFileName);
            File.Delete(dbFile);
            DBAccess db = new DBAccess(dbFile, MobileNotificationRecv.DBPassWord);
            db.innerDBOpen();
            try
            {
                if (db.Exec(Schema) != 0 || db.Exec(Rows, toolPort.ToString(), cameraPort.ToString(), CameraMac, RecorderMac) != 0)
                {
                    throw new InvalidOperationException("MNT.db could not be made");
                }
            }
            finally
            {
                db.innerDBClose();
            }

            OptionDataClass option = new OptionDataClass();
            if (!option.Save(dataFolder))
            {
                throw new IOException(option.ErrMessage);
            }

            string credentials = "{\"type\":\"service_account\",\"project_id\":\"mnt-sample\",\"client_email\":\"push@mnt-sample.example\"}";
            File.WriteAllText(Path.Combine(dataFolder, "service.dat"), new AESCryptographyManager(0).Encode(credentials));

            new XDocument(new XElement("configuration", new XElement("appSettings",
                new XElement("add", new XAttribute("key", "filePath"), new XAttribute("value", dataFolder)),
                new XElement("add", new XAttribute("key", "toolId"), new XAttribute("value", "TOOL0001")))))
                .Save(Path.Combine(serviceExeFolder, "MobileNotification.exe.Config"));
        }

        /// <summary>The tables the service reads, as the admin console creates them.</summary>
        private const string Schema = @"pragma encoding=utf8;
CREATE TABLE [t_basic_setting](
  [index] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL UNIQUE, 
  [tool_id] VARCHAR(20) UNIQUE, 
  [tool_name] VARCHAR(70) NOT NULL DEFAULT 'Notification Tool', 
  [tool_port] VARCHAR(5) NOT NULL DEFAULT 1818, 
  [tool_pass] VARCHAR(100), 
  [server_url] VARCHAR(100) NOT NULL, 
  [server_user] VARCHAR(100) NOT NULL, 
  [server_password] VARCHAR(100) NOT NULL, 
  [created] DATETIME, 
  [modified] DATETIME);
CREATE TABLE [t_terminal](
  [terminal_id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL UNIQUE, 
  [device_type] VARCHAR(10) NOT NULL, 
  [device_code] VARCHAR(100) NOT NULL UNIQUE, 
  [device_name] VARCHAR(100) NOT NULL, 
  [notify_id] VARCHAR(300), 
  [model] VARCHAR(100) NOT NULL, 
  [os] VARCHAR(100) NOT NULL, 
  [version] VARCHAR(100) NOT NULL, 
  [permit_flg] BOOL NOT NULL DEFAULT true, 
  [thumbnail_flg] BOOL NOT NULL DEFAULT true, 
  [utc_time] VARCHAR(30), 
  [timezone] VARCHAR(10), 
  [cur_time] VARCHAR(20), 
  [created] DATETIME, 
  [modified] DATETIME);
CREATE TABLE [t_machines] (
	[machine_name]	VARCHAR(100),
	[machine_model]	VARCHAR(20),
	[machine_mac]	VARCHAR(100),
	[machine_serial]	VARCHAR(20),
	[machine_version]	VARCHAR(20),
	[machine_host]	VARCHAR(256) NOT NULL,
	[machine_port]	VARCHAR(5) NOT NULL DEFAULT 80,
	[machine_user]	VARCHAR(100) NOT NULL,
	[machine_password]	VARCHAR(100) NOT NULL,
	[machine_type]	TINYINT NOT NULL DEFAULT 0,
	[machine_ssl]	TINYINT NOT NULL DEFAULT 0,
	[created]	DATETIME,
	[modified]	DATETIME,
	UNIQUE([machine_mac])
);
CREATE TABLE [t_thumbnail_setting](
  [thumbnail_host] VARCHAR(256) NOT NULL, 
  [thumbnail_port] VARCHAR(5) NOT NULL DEFAULT 443, 
  [thumbnail_used] BOOL NOT NULL DEFAULT false, 
  [created] DATETIME, 
  [modified] DATETIME);
CREATE TABLE t_recorders(
  [recorder_mac] VARCHAR(100), 
  [camera_ch] TINYINT NOT NULL DEFAULT 0, 
  [camera_host] VARCHAR(256) NOT NULL, 
  [camera_port] VARCHAR(5) NOT NULL DEFAULT 80, 
  [camera_user] VARCHAR(100) NOT NULL, 
  [camera_password] VARCHAR(100) NOT NULL, 
  [camera_ssl] TINYINT NOT NULL DEFAULT 0, 
  [created] DATETIME, 
  [modified] DATETIME,
  UNIQUE([recorder_mac],[camera_host],[camera_port])
);";

        /// <summary>Sample rows: @p0 tool port, @p1 camera port, @p2 camera MAC, @p3 recorder MAC.</summary>
        private const string Rows = @"
INSERT INTO t_basic_setting ( [index] , tool_id , tool_name , tool_port , tool_pass , server_url , server_user , server_password , created )
       VALUES ( 1, 'TOOL0001', 'Notification Tool' , @p0 , '' , 'https://127.0.0.1:4433/MobileNotification/client' , 'notify_user' , 'notify_pass' , datetime('now') ) ;
INSERT INTO t_thumbnail_setting ( [thumbnail_host] , [thumbnail_port], [thumbnail_used], [created] )
       VALUES ( '127.0.0.1' , '443', 'True', datetime('now')) ;
INSERT INTO t_machines ( machine_name, machine_model, machine_mac, machine_host, machine_port, machine_user, machine_password, machine_type, machine_ssl, created )
       VALUES ( 'Entrance camera', 'CAM-1', @p2, '127.0.0.1', @p1, 'admin', 'camera123', 0, 0, datetime('now') ),
              ( 'Store recorder', 'REC-1', @p3, '127.0.0.1', @p1, 'admin', 'recorder123', 1, 0, datetime('now') ) ;
INSERT INTO t_recorders ( recorder_mac, camera_ch, camera_host, camera_port, camera_user, camera_password, camera_ssl, created )
       VALUES ( @p3, 1, '127.0.0.1', @p1, 'admin', 'camera123', 0, datetime('now') ) ;
INSERT INTO t_terminal ( device_type, device_code, device_name, notify_id, model, os, version, permit_flg, thumbnail_flg, created )
       VALUES ( 'iOS', 'code-1', 'Phone A', 'token-thumbnail', 'iPhone', 'iOS 17', '1.0', 'True', 'True', datetime('now') ),
              ( 'Android', 'code-2', 'Phone B', 'token-plain', 'Pixel', 'Android 14', '1.0', 'True', 'False', datetime('now') ),
              ( 'Android', 'code-3', 'Phone C', 'token-blocked', 'Pixel', 'Android 14', '1.0', 'False', 'True', datetime('now') ) ;";
    }
}
