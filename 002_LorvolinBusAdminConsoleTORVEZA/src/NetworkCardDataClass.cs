/*
 * Asks AcProtocol.Network for the machine's network cards and keeps two lists: NicListTemp with
 * every card reported, and NicList with only the cards that pass a filter. The filter reads a flag
 * from SingletonHelper and, when that flag is not "1", the addresses Utility.GetAllAddrNic
 * returns. The constructor builds both lists once. GetComboItem and both GetNicInfo overloads
 * search NicList only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ネットワークカードデータクラス
    /// </summary>
    public class NetworkCardDataClass
    {
        /// <summary>
        /// ネットワークカードリスト
        /// </summary>
        private List<AcProtocol.NetworkInterfaceInfo> _nicList;
        /// <summary>
        /// ネットワークカードリスト（OS取得データ）
        /// </summary>
        private List<AcProtocol.NetworkInterfaceInfo> _nicListTemp;
        /// <summary>
        /// ネットワークカードリスト
        /// </summary>
        public List<AcProtocol.NetworkInterfaceInfo> NicList { get { return _nicList; } }
        /// <summary>
        /// ネットワークカードリスト（OS取得データ）
        /// </summary>
        public List<AcProtocol.NetworkInterfaceInfo> NicListTemp { get { return _nicListTemp; } }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NetworkCardDataClass()
        {
            CreateNicList();
        }

        /// <summary>
        /// ネットワークカード情報を取得し表示する
        /// </summary>
        public void CreateNicList()
        {
            // The flag is converted to a string and compared with "1", so any other value turns
            // the filtering below on.
            string flg = TORVEZA.SingletonHelper.Instance.Virtual.ToString();
            // New lists are assigned on every call. References taken from NicList or NicListTemp
            // before a rebuild keep pointing at the old contents.
            _nicList = new List<AcProtocol.NetworkInterfaceInfo>();
            _nicListTemp = new List<AcProtocol.NetworkInterfaceInfo>();

            AcProtocol.NetworkInterfaceInfo[] tmpNicInfo = null;
            int retCode = AcProtocol.Network.GetNetworkCardInfo(ref tmpNicInfo);
            // Any return code other than 200 leaves both lists empty rather than null.
            if (200 == retCode)
            {
                for (int i = 0; i < tmpNicInfo.Length; i++)
                {
                    if ("1".Equals(flg))
                    {
                        NicList.Add(tmpNicInfo[i]);
                    }
                    else
                    {
                        // BitConverter writes uppercase hex pairs joined by dashes, and the dashes
                        // are then replaced. For example, the bytes 00 1A 2B 3C 4D 5E become
                        // "00:1A:2B:3C:4D:5E".
                        string sss = BitConverter.ToString(tmpNicInfo[i].MacAddr).Replace("-", ":");

                        if (Utility.GetAllAddrNic().Contains(sss))
                        {
                            NicList.Add(tmpNicInfo[i]);
                        }
                    }

                    // Every reported card is added here, whether or not it passed the filter.
                    NicListTemp.Add(tmpNicInfo[i]);
                }
            }
        }

        /// <summary>
        /// コンボ用データに変換
        /// </summary>
        /// <returns>ネットワークカードのコンボ用データ</returns>
        public List<AcWpfControl.ComboItemInfo> GetComboItem()
        {
            List<AcWpfControl.ComboItemInfo> nicComboList = new List<AcWpfControl.ComboItemInfo>();

            foreach (AcProtocol.NetworkInterfaceInfo nic in _nicList)
            {
                // Each item pairs the card's NicNo with its NicName, in the same order as NicList.
                nicComboList.Add(new AcWpfControl.ComboItemInfo(nic.NicNo, nic.NicName));
            }
            return nicComboList;
        }

        /// <summary>
        /// 指定したIndexと同じネットワークカードデータを返す
        /// </summary>
        /// <param name="nicNo">Index値</param>
        /// <returns>検索結果（該当無し時はnullを返す）</returns>
        public AcProtocol.NetworkInterfaceInfo GetNicInfo(int nicNo)
        {
            AcProtocol.NetworkInterfaceInfo ret = null;

            // The first card with a matching NicNo is returned. A card that appears only in
            // NicListTemp is never found.
            foreach (AcProtocol.NetworkInterfaceInfo nic in NicList)
            {
                if (nic.NicNo == nicNo)
                {
                    ret = nic;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 指定したMacアドレスと同じネットワークカードデータを返す
        /// </summary>
        /// <param name="macAddr">Mac番号（XX:XX:XX:XX:XX:XX）</param>
        /// <returns>検索結果（該当無し時はnullを返す）</returns>
        public AcProtocol.NetworkInterfaceInfo GetNicInfo(string macAddr)
        {
            AcProtocol.NetworkInterfaceInfo ret = null;
            byte[] addr = AcCommon.ConvertMAC.ToByteArry(macAddr);

            foreach (AcProtocol.NetworkInterfaceInfo nic in NicList)
            {
                // A card is only compared byte by byte when its address has the same length as the
                // converted input. The first card whose every byte matches is returned.
                if (addr.Length == nic.MacAddr.Length)
                {
                    bool same = true;
                    for (int i = 0; i < addr.Length; i++)
                    {
                        if (addr[i] != nic.MacAddr[i])
                        {
                            same = false;
                        }
                    }
                    if (same)
                    {
                        ret = nic;
                        break;
                    }
                }
            }

            return ret;
        }
    }
}
