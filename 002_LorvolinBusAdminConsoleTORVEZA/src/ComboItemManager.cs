/*
 * Builds, for each ItemID, a new list of ComboItemInfo entries for a combo box, each pairing an
 * integer value with a display label. Most IDs give a fixed list: the values come from
 * SystemDefine enums, the labels come from SharedInstance.Wording.GetWord, and the order of the
 * Add calls is the order shown. The network adapter IDs instead read adapters from a new
 * NetworkCardDataClass, using each adapter's list position as the value and its IPv4 address as
 * the label. GetComboItem_NIC does the same for the adapter IDs and also returns, through ref
 * parameters, adapter counts and the position of the adapter whose MAC string matches. The
 * constructor is private, so the class is used only through its static methods.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// コンボボックスの内容を取得するクラス
    /// </summary>
    public class ComboItemManager
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ComboItemManager()
        {
        }


        /// <summary>
        /// 表示しているコンボボックスの内容(Index:0から)をComboItemInfo型で取得する
        /// </summary>
        /// <param name="itemID">取得したいコンボボックスID</param>
        /// <returns>アイテム情報リスト</returns>
        public static List<ComboItemInfo> GetComboItem(ItemID itemID)
        {
            // A new list is built on every call, so a caller can sort or change the result without
            // affecting other callers.
            List<ComboItemInfo> comboInfoList = new List<ComboItemInfo>();

            //リストに指定したアイテムを取得し並び替え
            switch (itemID)
            {
                // Nine entries are added, from JAPANESE to INDIA. Each entry's Value is the enum
                // member cast to int, so a combo box's selected position and the stored Value are
                // separate numbers.
                case ItemID.Language:
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.JAPANESE, SharedInstance.Wording.GetWord(13115014)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.ENGLISH, SharedInstance.Wording.GetWord(13115015)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.CHINESE, SharedInstance.Wording.GetWord(13115016)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.CHINESE_S, SharedInstance.Wording.GetWord(13115017)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.KOREAN, SharedInstance.Wording.GetWord(13115018)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.ARABIA, SharedInstance.Wording.GetWord(13115019)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.FRANCE, SharedInstance.Wording.GetWord(13115020)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.RUSSIA, SharedInstance.Wording.GetWord(13115021)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.INDIA, SharedInstance.Wording.GetWord(13115022)));
                        break;
                    }
                // Gives the same first eight languages, in the same order and with the same word
                // IDs, as the Language case, but leaves out INDIA, so this list has eight entries
                // instead of nine.
                case ItemID.LanguageRec:   //OSD設定のLanguage-Setting設定画面のコンボボックス言語
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.JAPANESE, SharedInstance.Wording.GetWord(13115014)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.ENGLISH, SharedInstance.Wording.GetWord(13115015)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.CHINESE, SharedInstance.Wording.GetWord(13115016)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.CHINESE_S, SharedInstance.Wording.GetWord(13115017)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.KOREAN, SharedInstance.Wording.GetWord(13115018)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.ARABIA, SharedInstance.Wording.GetWord(13115019)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.FRANCE, SharedInstance.Wording.GetWord(13115020)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.OSD_LANGUAGE_TYPE.RUSSIA, SharedInstance.Wording.GetWord(13115021)));
                        break;
                    }
                // The Values come from the FontSize enum and are added in the order Small,
                // Standard, Large. The word IDs are not in ascending order, so each label stays
                // tied to its own enum member and not to its position.
                case ItemID.FontSize: //フォントサイズ
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.FontSize.Small, SharedInstance.Wording.GetWord(13260003)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.FontSize.Standard, SharedInstance.Wording.GetWord(13260002)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.FontSize.Large, SharedInstance.Wording.GetWord(13260001)));
                        break;
                    }
                // Two entries are added, InternetExplorer first and Edge second, so a combo box
                // that shows the first item by default starts on InternetExplorer.
                case ItemID.BrowserSelect:
                    {
                        //InternetExplorer (デフォルト)
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.BrowserSelect.InternetExplorer, SharedInstance.Wording.GetWord(13270001)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.BrowserSelect.Edge, SharedInstance.Wording.GetWord(13270002)));
                        break;
                    }
                // Two entries are added, Light first and then Dark.
                case ItemID.ThemeColor:
                    {
                        //テーマカラー Light ：明るい(デフォルト)
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.ThemeColor.Light, SharedInstance.Wording.GetWord(13280001)));
                        //Dark ：暗い
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.GlobalSetting.ThemeColor.Dark, SharedInstance.Wording.GetWord(13280002)));
                        break;
                    }
                // Lists every adapter in NicList with no filtering, and the Value of each entry is
                // the adapter's index in that list.
                case ItemID.NetWorkNic: //ネットワークアダプタ情報
                    {
                        // A new NetworkCardDataClass is made on each call, and this case reads its
                        // NicList, not the NicListTemp used by GetComboItem_NIC.
                        NetworkCardDataClass nwCard = new NetworkCardDataClass();

                        for (int i = 0; i < nwCard.NicList.Count; ++i)
                        {
                            // The label is the adapter's IPv4Address converted to text by
                            // ConvertIp.ToString. The Value is the loop index i, so it matches the
                            // combo position only because every adapter is added here.
                            comboInfoList.Add(new ComboItemInfo(i, ConvertIp.ToString(nwCard.NicList[i].IPv4Address)));
                        }

                        break;
                    }
                // Only adapters whose WiredNicFlg is set are added, but each Value is still the
                // index in the full NicList. For example, with three adapters of which only the
                // ones at indexes 0 and 2 are wired, the list holds Values 0 and 2 at combo
                // positions 0 and 1.
                case ItemID.NetWorkNic_WireOnly: //ネットワークアダプタ情報(有線のみ)
                    {
                        NetworkCardDataClass nwCard = new NetworkCardDataClass();

                        for (int i = 0; i < nwCard.NicList.Count; ++i)
                        {
                            if (nwCard.NicList[i].WiredNicFlg)
                            {
                                comboInfoList.Add(new ComboItemInfo(i, ConvertIp.ToString(nwCard.NicList[i].IPv4Address)));
                            }
                        }

                        break;
                    }
                // Each label is the shared word from 13210003, then a colon, then a per-option
                // word, formatted as "{0}:{1}". The Values are 1, 3, 5, 10, 30 and 60, in that
                // order.
                case ItemID.ImgUpdateSpan: //カメラ映像更新周期
                    {
                        // The prefix is looked up once, before the six Add calls, and reused in
                        // each formatted label.
                        string Str1 = SharedInstance.Wording.GetWord(13210003); //スナップショットの更新
                        comboInfoList.Add(new ComboItemInfo(1, string.Format("{0}:{1}", Str1, SharedInstance.Wording.GetWord(13230001))));
                        comboInfoList.Add(new ComboItemInfo(3, string.Format("{0}:{1}", Str1, SharedInstance.Wording.GetWord(13230002))));
                        comboInfoList.Add(new ComboItemInfo(5, string.Format("{0}:{1}", Str1, SharedInstance.Wording.GetWord(13230003))));
                        comboInfoList.Add(new ComboItemInfo(10, string.Format("{0}:{1}", Str1, SharedInstance.Wording.GetWord(13230004))));
                        comboInfoList.Add(new ComboItemInfo(30, string.Format("{0}:{1}", Str1, SharedInstance.Wording.GetWord(13230005))));
                        comboInfoList.Add(new ComboItemInfo(60, string.Format("{0}:{1}", Str1, SharedInstance.Wording.GetWord(13230006))));
                        break;
                    }
                // Two entries are added, GET first and POST second, with Values from
                // HttpMethodMode.
                case ItemID.HttpMethod: //HTTPメソッド設定
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpMethodMode.GET, SharedInstance.Wording.GetWord(13120006)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpMethodMode.POST, SharedInstance.Wording.GetWord(13120007)));
                        break;
                    }
                // ENABLE is added before DISABLE, so the enabled option is at combo position 0
                // whatever the enum values are.
                case ItemID.IEEE8021OnOff: //IEEE802.1xサポート機能
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.EthernetSetting.IEEE8021.ENABLE, SharedInstance.Wording.GetWord(11130014)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.EthernetSetting.IEEE8021.DISABLE, SharedInstance.Wording.GetWord(11130015)));
                        break;
                    }
                // Two EAP choices are offered, PEAP first and EAP_FAST second.
                case ItemID.IEEE8021xEAP: //IEEE802.1xサポート機能 EAP
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.EthernetSetting.IEEE8021xEAP.PEAP, SharedInstance.Wording.GetWord(13130007)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.EthernetSetting.IEEE8021xEAP.EAP_FAST, SharedInstance.Wording.GetWord(13130008)));
                        break;
                    }
                // Seven categories are added in the order TXT, CSV, XML, JSON, JPG, CLIP, VIDEO.
                case ItemID.UploadCategory: //送信先-アップロード種別
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.TXT, SharedInstance.Wording.GetWord(13140007)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CSV, SharedInstance.Wording.GetWord(13140010)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.XML, SharedInstance.Wording.GetWord(13140008)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.JSON, SharedInstance.Wording.GetWord(13150018)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.JPG, SharedInstance.Wording.GetWord(13140011)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CLIP, SharedInstance.Wording.GetWord(13140009)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.VIDEO, SharedInstance.Wording.GetWord(13140012)));

                        break;
                    }
                // Uses the same word IDs and Values as UploadCategory, but only TXT, XML, JSON and
                // CLIP, so four entries instead of seven.
                case ItemID.UploadCategory_v011: //送信先-アップロード種別
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.TXT, SharedInstance.Wording.GetWord(13140007)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.XML, SharedInstance.Wording.GetWord(13140008)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.JSON, SharedInstance.Wording.GetWord(13150018)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CLIP, SharedInstance.Wording.GetWord(13140009)));

                        break;
                    }
                // Eight categories are added. CSV_RECGRP is inserted between TXT and CSV, and the
                // rest follow the UploadCategory order.
                case ItemID.UploadCategory_RecGrp: //送信先-アップロード種別
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.TXT, SharedInstance.Wording.GetWord(13140007)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CSV_RECGRP, SharedInstance.Wording.GetWord(13140013)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CSV, SharedInstance.Wording.GetWord(13140010)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.XML, SharedInstance.Wording.GetWord(13140008)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.JSON, SharedInstance.Wording.GetWord(13150018)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.JPG, SharedInstance.Wording.GetWord(13140011)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CLIP, SharedInstance.Wording.GetWord(13140009)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.VIDEO, SharedInstance.Wording.GetWord(13140012)));
                        break;
                    }
                // Five categories are added: TXT, CSV_RECGRP, XML, JSON and CLIP. This is the
                // RecGrp list without CSV, JPG and VIDEO.
                case ItemID.UploadCategory_RecGrp_v011: //送信先-アップロード種別
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.TXT, SharedInstance.Wording.GetWord(13140007)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CSV_RECGRP, SharedInstance.Wording.GetWord(13140013)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.XML, SharedInstance.Wording.GetWord(13140008)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.JSON, SharedInstance.Wording.GetWord(13150018)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.HttpPostSetting.FILENAME_CATEGORY.CLIP, SharedInstance.Wording.GetWord(13140009)));

                        break;
                    }
                // Four connection modes are added, Auto, Camera, ClosedCamera and OtherQrdr. The
                // two following cases are this list cut down to three and to two entries.
                case ItemID.ConnectModeFull: //接続モード
                    {
                        //自動
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.Auto, SharedInstance.Wording.GetWord(13250001)));
                        //カメラ
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.Camera, SharedInstance.Wording.GetWord(13250002)));
                        //旧カメラ
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.ClosedCamera, SharedInstance.Wording.GetWord(13250003)));
                        //他社録画機
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.OtherQrdr, SharedInstance.Wording.GetWord(13250004)));
                        break;
                    }
                // Same as ConnectModeFull without OtherQrdr, so three entries.
                case ItemID.ConnectModeOldCam: //接続モード旧カメラ用
                    {
                        //自動
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.Auto, SharedInstance.Wording.GetWord(13250001)));
                        //カメラ
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.Camera, SharedInstance.Wording.GetWord(13250002)));
                        //旧カメラ
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.ClosedCamera, SharedInstance.Wording.GetWord(13250003)));
                        break;
                    }
                // Only Auto and Camera are offered, so two entries.
                case ItemID.ConnectModeOtherDev: //接続モード他社製機器用
                    {
                        //自動
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.Auto, SharedInstance.Wording.GetWord(13250001)));
                        //カメラ
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.ConnectedMode.Camera, SharedInstance.Wording.GetWord(13250002)));
                        break;
                    }
                // Two entries are added, None first and Input second, with Values from
                // DNSAddressMode.
                case ItemID.DNS: //プライマリ/セカンダリDNSサーバIPアドレス設定
                    {
                        //"なし"
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.DNSAddressMode.None, SharedInstance.Wording.GetWord(11130015)));
                        //"入力"
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.NavigatorSetting.DNSAddressMode.Input, SharedInstance.Wording.GetWord(13240002)));
                        break;
                    }
                // ON is added before OFF, with Values taken from ConfirmSetting.DayDisp.
                case ItemID.DayDisp: //カメラ設定-日付表示
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.ConfirmSetting.DayDisp.ON, SharedInstance.Wording.GetWord(13090009)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.ConfirmSetting.DayDisp.OFF, SharedInstance.Wording.GetWord(13090010)));
                        break;
                    }
                // Six entries are added, with Values from CstContract in the order None, Eco, SD,
                // HD, FHD, QHD.
                case ItemID.TransmissionPriority: //送信優先度制御設定
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CstContract.None, SharedInstance.Wording.GetWord(13080006)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CstContract.Eco, SharedInstance.Wording.GetWord(13080010)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CstContract.SD, SharedInstance.Wording.GetWord(13080007)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CstContract.HD, SharedInstance.Wording.GetWord(13080008)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CstContract.FHD, SharedInstance.Wording.GetWord(13080009)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CstContract.QHD, ""));
                        break;
                    }
                // Ascending is added first and descending second, with Values from
                // CameraStatusDisp.
                case ItemID.SortUpDown:
                    {
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CameraStatusDisp.AscendingOrder, SharedInstance.Wording.GetWord(11140010)));
                        comboInfoList.Add(new ComboItemInfo((int)SystemDefine.CameraStatusDisp.DescendingOrder, SharedInstance.Wording.GetWord(11140011)));
                        break;
                    }
                // Any ItemID without a case, such as Dummy, ExtSoftSetting_NumberCatch and
                // ExtSoftSetting, falls through here and gets an empty list, not null.
                default:
                    {
                        break;
                    }
            }
            // The returned list is never null; for an unhandled ID it is simply empty.
            return comboInfoList;
        }

        /// <summary>
        /// 表示しているコンボボックスの内容(Index:0から)をComboItemInfo型で取得する
        /// </summary>
        /// <param name="itemID">取得したいコンボボックスID</param>
        /// <param name="macAddr">MACアドレス</param>
        /// <param name="selID">選択ID</param>
        /// <param name="nicAllNum">ネットワークアダプタ数</param>
        /// <param name="nicWireNum">ネットワークアダプタ数(有線のみ)</param>
        /// <returns>アイテム情報リスト</returns>
        public static List<ComboItemInfo> GetComboItem_NIC(ItemID itemID, string macAddr,
            ref int selID, ref int nicAllNum, ref int nicWireNum)
        {
            // Like GetComboItem, this builds a new list on each call. Adapter data is read from
            // NicListTemp of a new NetworkCardDataClass.
            List<ComboItemInfo> comboInfoList = new List<ComboItemInfo>();

            //ネットワークアダプタ情報Temp
            NetworkCardDataClass nwCard = new NetworkCardDataClass();
            // The three ref outputs are assigned before the switch, so callers get valid counts
            // and a selID even when itemID matches neither case and the returned list is empty.
            nicAllNum = nwCard.NicListTemp.Count;
            // The wired count is reset to 0 before counting, because the caller's value comes in
            // by ref and would otherwise be added to.
            nicWireNum = 0;
            // Counts the adapters whose WiredNicFlg is set. This count can differ from the size of
            // the NetWorkNic_WireOnly list, which is filtered by MAC address, not by this flag.
            for (int i = 0; i < nwCard.NicListTemp.Count; ++i)
            {
                if (nwCard.NicListTemp[i].WiredNicFlg)
                {
                    nicWireNum += 1;
                }
            }

            // If no adapter matches macAddr, selID stays at 0, the first adapter's index.
            selID = 0;

            //リストに指定したアイテムを取得し並び替え
            switch (itemID)
            {
                // Every NicListTemp adapter is added, with its index as Value and its IPv4 text as
                // label.
                case ItemID.NetWorkNic: //ネットワークアダプタ情報
                    {
                        for (int i = 0; i < nwCard.NicListTemp.Count; ++i)
                        {
                            comboInfoList.Add(new ComboItemInfo(i, ConvertIp.ToString(nwCard.NicListTemp[i].IPv4Address)));
                            // The comparison is exact, case-sensitive string equality, so macAddr
                            // must be in exactly the format ConvertMAC.ToString gives with a "-"
                            // separator. If several adapters match, the last one's index is kept.
                            if (macAddr == ConvertMAC.ToString(nwCard.NicListTemp[i].MacAddr, "-"))
                            {
                                selID = i;
                            }
                        }
                        break;
                    }
                // Adapters are kept only if their MAC address appears in the string from
                // Utility.GetAllAddrNic. Each Value is still the adapter's index in NicListTemp.
                case ItemID.NetWorkNic_WireOnly: //ネットワークアダプタ情報(有線のみ)
                    {
                        for (int i = 0; i < nwCard.NicListTemp.Count; ++i)
                        {
                            // 管理PCのアドレスかをチェック
                            string allAdrList = Utility.GetAllAddrNic();
                            // BitConverter.ToString writes the bytes as uppercase hex pairs joined
                            // by "-", and Replace turns them into "AA:BB:CC:..." form. For
                            // example, bytes 0x0A,0x1B give "0A:1B".
                            string macAdr = System.BitConverter.ToString(nwCard.NicListTemp[i].MacAddr).Replace("-", ":");
                            // Contains is a case-sensitive substring test, so the address must
                            // appear in allAdrList in the same uppercase, colon-separated form.
                            if (allAdrList.Contains(macAdr))
                            {
                                // Only adapters that pass the MAC check are added, so Values can
                                // skip numbers. For example, if only indexes 1 and 3 pass, the
                                // list holds Values 1 and 3 at combo positions 0 and 1.
                                comboInfoList.Add(new ComboItemInfo(i, ConvertIp.ToString(nwCard.NicListTemp[i].IPv4Address)));
                            }
                            // This match check runs for every adapter, not only for those added
                            // above, so selID is a NicListTemp index that may not appear among the
                            // returned Values.
                            if (macAddr == ConvertMAC.ToString(nwCard.NicListTemp[i].MacAddr, "-"))
                            {
                                selID = i;
                            }
                        }
                        // For itemIDs other than the two handled above, the switch does nothing
                        // and the list stays empty.
                        break;
                    }
            }

            // The caller gets the item list through the return value and the counts and selection
            // through the ref parameters.
            return comboInfoList;
        }

        /// <summary>
        /// アイテムID定義
        /// </summary>
        public enum ItemID
        {
            /// <summary>
            /// Dummy has no case in either method, so it always produces an empty list.
            /// </summary>
            Dummy = 0,
            /// <summary>
            /// Each member has an explicit integer value, so adding or reordering members does not
            /// change the integer of existing ones.
            /// </summary>
            Language = 1, //言語
            LanguageRec = 2, //言語（Rec）
            FontSize = 3, //フォントサイズ
            BrowserSelect = 4, //ブラウザ設定
            ThemeColor = 5, //テーマカラー設定
            NetWorkNic = 6, //ネットワークアダプタ確認
            NetWorkNic_WireOnly = 7, //ネットワークアダプタ確認(有線のみ)
            ImgUpdateSpan = 8, //カメラ映像更新周期
            HttpMethod = 9, //送信設定-HTTPメソッド
            IEEE8021OnOff = 10, //IEEE802.1xサポート機能をON/OFFするか
            IEEE8021xEAP = 11, //IEEE802.1xサポート機能EAP設定
            UploadCategory = 12, //送信先-アップロード種別
            UploadCategory_v011 = 13, //送信先-アップロード種別
            UploadCategory_RecGrp = 14, //送信先-アップロード種別（録画グループ対応型用）
            UploadCategory_RecGrp_v011 = 15, //送信先-アップロード種別（録画グループ対応型用）
            ConnectModeFull = 16, //接続モード(解析設定)（オールカメラ対応）
            ConnectModeOldCam = 17, //接続モード(解析設定)（旧カメラ対応）
            ConnectModeOtherDev = 18, //接続モード(解析設定)（他社機器対応）
            DNS = 19, //プライマリ/セカンダリDNSサーバIPアドレス設定
            DayDisp = 20, //カメラ設定-日付表示
            TransmissionPriority = 21, //送信優先度制御設定
            SortUpDown = 22, //カメラ盤  昇順 or 降順
            /// <summary>
            /// ExtSoftSetting_NumberCatch and ExtSoftSetting have no case in GetComboItem, so it
            /// returns an empty list for them.
            /// </summary>
            ExtSoftSetting_NumberCatch = 23, //連動ソフト設定(番号取込み)
            ExtSoftSetting = 24, //連動ソフト設定
        }
    }
}
