/*
 * Queries the local machine's network state. Two overloads report whether any active listener uses
 * a given port. GetProcessNameFromPortNo runs netstat through a hidden cmd.exe, takes the PID from
 * the row bound to the port, and looks up the Windows service with that PID through WMI. Every
 * method catches exceptions and returns false or an empty string, the same values it returns when
 * nothing matches.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Management;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Service Helper
    /// </summary>
    public class ServiceHelper
    {
        public ServiceHelper()
        {

        }

        /// <summary>
        /// 指定ポートが利用中かチェックする
        /// 利用中でない -> false
        /// 利用中である -> true
        /// 
        /// Tcpポートをチェック
        /// </summary>
        /// <param name="port">ポート番号</param>
        public bool PortIsInUsing( int port )
        {
            bool bRet = false;

            try
            {
                // Only listening TCP endpoints are checked, not established connections; the first
                // endpoint whose port matches ends the loop.
                IPGlobalProperties ipgp = IPGlobalProperties.GetIPGlobalProperties();
                IPEndPoint[] iEP = ipgp.GetActiveTcpListeners();

                foreach( IPEndPoint p in iEP )
                {
                    //指定ポートが利用されているか調べる
                    if( p.Port == port )
                    {
                        //使用状態
                        bRet = true;
                        break;
                    }
                }
            }
            catch( Exception )
            {
                // If the listener table cannot be read, the port is reported as free.
                return false;
            }

            return bRet;
        }

        /// <summary>
        /// 指定ポートが利用中かチェックする(Tcp / Udp)
        /// 利用中でない -> false
        /// 利用中である -> true
        /// </summary>
        /// <param name="port">ポート番号</param>
        /// <param name="type">プロトコル種類</param>
        public bool PortIsInUsing( int port, Define.PortType type )
        {
            bool bRet = false;

            try
            {
                IPGlobalProperties ipgp = IPGlobalProperties.GetIPGlobalProperties();
                // iEP starts null and is set by the branch below; any PortType other than Tcp
                // selects the UDP listeners.
                IPEndPoint[] iEP = null;

                //-- ポートの指定
                if (type == Define.PortType.Tcp)
                {
                    iEP = ipgp.GetActiveTcpListeners();
                }
                else
                {
                    iEP = ipgp.GetActiveUdpListeners();
                }


                foreach (IPEndPoint p in iEP)
                {
                    //指定ポートが利用されているか調べる
                    if (p.Port == port)
                    {
                        //使用状態
                        bRet = true;
                        break;
                    }
                }

                ipgp = null;
                iEP = null;
            }
            catch (Exception)
            {
                return false;
            }

            return bRet;
        }

        /// <summary>
        /// netstatコマンド、tasklistコマンドから指定ポートを使っているプロセス名を取得する
        /// </summary>
        /// <param name="port">ポート番号</param>
        /// <returns>使用しているプロセス名</returns>
        public string GetProcessNameFromPortNo( int port )
        {
            string ret = string.Empty;
            try
            {
                Process plocal = new Process();
                //--コマンドプロンプト(cmd.exe)を起動
                plocal.StartInfo.FileName = "cmd.exe";
                //--「シェルの機能」を使うかどうか(コマンドプロンプト起動で[falseを推奨])
                plocal.StartInfo.UseShellExecute = false;
                //--「標準入力」をリダイレクトするかどうか
                plocal.StartInfo.RedirectStandardInput = true;
                //--「標準出力」をリダイレクトするかどうか
                plocal.StartInfo.RedirectStandardOutput = true;
                //--「標準エラー出力」をリダイレクトするかどうか
                plocal.StartInfo.RedirectStandardError = true;
                //--Console窗体を表示するかどうか
                plocal.StartInfo.CreateNoWindow = true;
                //--プロセスを起動
                plocal.Start();
                //--netstat -a -n -o コマンドを実行し
                plocal.StandardInput.WriteLine("netstat -ano");
                //--入力ストリームを閉じる
                plocal.StandardInput.WriteLine("exit");
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("//s+", System.Text.RegularExpressions.RegexOptions.Compiled);
                string line = null;
                // Writing exit before reading lets cmd.exe end after netstat, so ReadLine reaches
                // the end of the stream and the loop finishes instead of waiting.
                while ((line = plocal.StandardOutput.ReadLine()) != null)
                {
                    line = line.Trim();
                    // Only rows starting with TCP are examined; UDP rows and header lines are
                    // skipped.
                    if (line.StartsWith("TCP", StringComparison.OrdinalIgnoreCase))
                    {
                        line = reg.Replace(line, ",");
                        // Splitting on single spaces leaves empty tokens between padded columns;
                        // the last token of the trimmed row is taken as the PID.
                        string[] arrs = line.Split(new char[] { ' ' });
                        for (int i = 0; i < arrs.Length; i++)
                        {
                            if (arrs[i].Trim().EndsWith(string.Format(":{0}", port)))
                            {
                                // A non-numeric last token makes int.Parse throw, which ends the
                                // whole search with an empty result.
                                int pid = int.Parse(arrs[arrs.Length - 1]);
                                // Only Win32_Service entries are searched, so a PID that belongs
                                // to no service leaves ret unchanged.
                                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Service where ProcessId = " + pid);
                                foreach (ManagementObject obj in searcher.Get())
                                {
                                    // If several services share the PID, the name of the last one
                                    // returned is kept.
                                    ret = obj["Name"].ToString();
                                }
                                // This break leaves only the token loop; later matching TCP rows
                                // are still read and can overwrite ret.
                                break;
                            }
                        }
                    }
                }
                plocal.Close();
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return ret;
        }
    }
}
