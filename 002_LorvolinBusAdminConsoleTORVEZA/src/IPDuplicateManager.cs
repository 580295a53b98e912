using System.Collections.Generic;
using System.Linq;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IPアドレス重複管理
    /// Holds, per device index, the device's IP address, its IP address plus HTTP port, and the
    /// recorder's PC-port IP address. A device has one entry of each kind: adding again replaces
    /// it. Null or empty addresses are not held.
    /// </summary>
    public class IPDuplicateManager
    {
        #region メンバ変数

        /// <summary>機器IPアドレス (key: 機器インデックス)</summary>
        private Dictionary<int, string> _ipData;

        /// <summary>機器IPアドレス + HTTPポート (key: 機器インデックス)</summary>
        private Dictionary<int, string> _ipAndPortData;

        /// <summary>PCポートIPアドレス (key: 機器インデックス)</summary>
        private Dictionary<int, string> _ipPcPortData;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IPDuplicateManager()
        {
            _ipData = new Dictionary<int, string>();
            _ipAndPortData = new Dictionary<int, string>();
            _ipPcPortData = new Dictionary<int, string>();
        }

        #endregion

        #region 登録・削除

        /// <summary>
        /// 機器IPアドレスの登録
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <param name="idx">機器インデックス</param>
        public void AddIPData(string ip, int idx)
        {
            SetEntry(_ipData, ip, idx);
        }

        /// <summary>
        /// 機器IPアドレスとHTTPポートの登録
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <param name="port">HTTPポート</param>
        /// <param name="idx">機器インデックス</param>
        public void AddIpAndPortData(string ip, string port, int idx)
        {
            SetEntry(_ipAndPortData, string.IsNullOrEmpty(ip) ? null : MakeIpAndPortKey(ip, port), idx);
        }

        /// <summary>
        /// PCポートIPアドレスの登録
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <param name="idx">機器インデックス</param>
        public void AddIPPCPprtData(string ip, int idx)
        {
            SetEntry(_ipPcPortData, ip, idx);
        }

        /// <summary>
        /// 機器IPアドレスの削除 (its IP-and-port entry goes with it)
        /// </summary>
        /// <param name="idx">機器インデックス</param>
        public void DeleteIPData(int idx)
        {
            _ipData.Remove(idx);
            _ipAndPortData.Remove(idx);
        }

        /// <summary>
        /// PCポートIPアドレスの削除
        /// </summary>
        /// <param name="idx">機器インデックス</param>
        public void DeleteIPPCPprtData(int idx)
        {
            _ipPcPortData.Remove(idx);
        }

        /// <summary>
        /// 全削除
        /// </summary>
        public void Clear()
        {
            _ipData.Clear();
            _ipAndPortData.Clear();
            _ipPcPortData.Clear();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>同じ登録内容の新しいインスタンス</returns>
        public IPDuplicateManager Clone()
        {
            IPDuplicateManager ret = new IPDuplicateManager();
            ret._ipData = new Dictionary<int, string>(_ipData);
            ret._ipAndPortData = new Dictionary<int, string>(_ipAndPortData);
            ret._ipPcPortData = new Dictionary<int, string>(_ipPcPortData);
            return ret;
        }

        #endregion

        #region 判定

        /// <summary>
        /// IPアドレス重複判定: the address is held more than once, counting device and PC-port addresses.
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <returns>true：重複あり</returns>
        public bool IsIPDupliData(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            int count = _ipData.Values.Count(v => v == ip) + _ipPcPortData.Values.Count(v => v == ip);
            return count > 1;
        }

        /// <summary>
        /// IPアドレス + HTTPポート重複判定: the pair is held by more than one device.
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <param name="port">HTTPポート</param>
        /// <returns>true：重複あり</returns>
        public bool IsIpAndPortDupliData(string ip, string port)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            string key = MakeIpAndPortKey(ip, port);
            return _ipAndPortData.Values.Count(v => v == key) > 1;
        }

        /// <summary>
        /// IPアドレス使用中判定: a device other than exceptIdx (-1: none excepted) uses the
        /// address as its own or as its PC-port address.
        /// </summary>
        /// <param name="ip">IPアドレス</param>
        /// <param name="exceptIdx">除外する機器インデックス</param>
        /// <returns>true：使用中</returns>
        public bool IsUserIPAddr(string ip, int exceptIdx)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return false;
            }
            return _ipData.Any(p => p.Key != exceptIdx && p.Value == ip)
                || _ipPcPortData.Any(p => p.Key != exceptIdx && p.Value == ip);
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// 登録 (replaces the device's entry; a null or empty value only removes it)
        /// </summary>
        private static void SetEntry(Dictionary<int, string> data, string value, int idx)
        {
            if (string.IsNullOrEmpty(value))
            {
                data.Remove(idx);
                return;
            }
            data[idx] = value;
        }

        /// <summary>
        /// IPアドレス + ポートのキー作成 ("ip:port")
        /// </summary>
        private static string MakeIpAndPortKey(string ip, string port)
        {
            return string.Format("{0}:{1}", ip, port);
        }

        #endregion
    }
}
