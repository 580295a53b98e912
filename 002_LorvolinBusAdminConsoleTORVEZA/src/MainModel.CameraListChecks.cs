/*
 * Validates settings read from a camera list file and decrypts stored user codes and shared keys.
 * WordIds holds the ids passed to WordCtrl.GetWord for labels and error texts. The header checks
 * look up required column names from DevSettingData.DeviceProperty. Each value check takes the raw
 * string and returns true when it is acceptable. The numeric checks accept an empty value and turn
 * any parse failure from Convert.ToInt32 into false. The IP checks require CheckParam.IpFormat to
 * return 5 before asking CheckParam for a validity result, and IPorDomain accepts either a dotted
 * IPv4 value or a domain name whose labels pass ChkDomainLabel.
 */
using System;
using System.Text.RegularExpressions;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        #region　ファイル入力ﾁｪｯｸ
        /// <summary>
        /// WordId
        /// </summary>
        public enum WordIds : int
        {
            /// <summary>
            /// Dummy
            /// </summary>
            Dummy = 0,
            /// <summary>
            ///アプリケーション名称
            /// </summary>
            AppName = 11100001,
            /// <summary>
            ///Download
            /// </summary>
            Download = 11130012,
            /// <summary>
            ///使い方Webへ
            /// </summary>
            GoWebSite = 139000012,
            /// <summary>
            ///非表示
            /// </summary>
            UnMessageShow = 139000013,
            /// <summary>
            ///ﾌｫﾛｰ(検知後の付与作業)
            /// </summary>
            DetectFollow = 13060006,
            /// <summary>
            ///ﾌｫﾛｰ（ﾕｰｻﾞｰ名・共有鍵設定後の説明）
            /// </summary>
            UserPassFollow = 13400002,
            /// <summary>
            ///再検知（AES対応情報付与後）
            /// </summary>
            DetectReChllenge = 13192005,
            /// <summary>
            ///フォロー
            /// </summary>
            AdminInitialSetFollow = 13080002,
            /// <summary>
            ///HD-X400
            /// </summary>
            NX400 = 13115010,
            /// <summary>
            ///HD-X300
            /// </summary>
            NX300 = 13115012,
            /// <summary>
            ///HD-X200
            /// </summary>
            NX200 = 13115011,
            /// <summary>
            ///HD-X100
            /// </summary>
            NX100 = 13115013,
            /// <summary>
            ///NV300
            /// </summary>
            NV300 = 13115008,
            /// <summary>
            ///NV250
            /// </summary>
            NV250 = 13115007,
            /// <summary>
            ///HD-Z400
            /// </summary>
            ND400 = 13115005,
            /// <summary>
            ///HD-Z700
            /// </summary>
            HD700 = 13115002,
            /// <summary>
            ///HD-Z600
            /// </summary>
            HD600 = 13115001,
            /// <summary>
            ///日本語
            /// </summary>
            LangJA = 13115015,
            /// <summary>
            ///英語
            /// </summary>
            LangEN = 13115014,
            /// <summary>
            ///ﾌﾗﾝｽ語
            /// </summary>
            LangFR = 13115017,
            /// <summary>
            ///ｽﾍﾟｲﾝ語
            /// </summary>
            LangES = 13115019,
            /// <summary>
            ///ﾄﾞｲﾂ語
            /// </summary>
            LangDE = 13115018,
            /// <summary>
            ///ｲﾀﾘｱ語
            /// </summary>
            LangIT = 13115016,
            /// <summary>
            ///ﾛｼｱ語
            /// </summary>
            LangRU = 13115021,
            /// <summary>
            ///中国語
            /// </summary>
            LangZH = 13115020,
            /// <summary>
            ///ﾏﾙﾁｶﾒﾗ
            /// </summary>
            ThumbnailMaltiCam = 11130005,
            /// <summary>
            /// ﾌｧｲﾙ更新日時
            /// </summary>
            UpdateTime = 13210004,
            /// <summary>
            ///他メッセージの有無
            /// </summary>
            CamCollectiveSendMeg = 13100003,
            /// <summary>
            ///IP再設定表示Tooltip
            /// </summary>
            IpSettingStartTooltip = 13070021,
            /// <summary>
            ///IP再設定リンク先メッセージ内容
            /// </summary>
            IpSettingSendMeg = 13070002,
            /// <summary>
            /// CSVファイルに、MACアドレスとIPアドレスの記載がない(Nullまたは空)
            /// </summary>
            IpSetting_MacIpNoCsvData = 13070030,
            /// <summary>
            /// 入力されたIPアドレスが数値以外、またはFormat不正
            /// </summary>
            IpSetting_MacIpElegalValue = 13070031,
            /// <summary>
            /// 入力されたIPアドレスが、PCのゲートウエイと衝突する
            /// </summary>
            IpSetting_MacIpDuplWithGw = 13070032,
            /// <summary>
            /// 入力されたIPアドレスが、PCが所属するセグメントと衝突する
            /// </summary>
            IpSetting_MacIpDuplWithPc = 13070033,
            /// <summary>
            /// 入力されたIPアドレスが、同一セグメントに存在する、他装置のIPアドレスと衝突
            /// </summary>
            IpSetting_MacIpDuplWithOtherDev = 13070034,
            /// <summary>
            ///IP_再度付与を行う
            /// </summary>
            IpSetting_MacIpOver20min = 11150110,
            /// <summary>
            ///IP_予約済みのﾎﾟｰﾄ
            /// </summary>
            IpSetting_MAcIpReservedPort = 11150054,
            /// <summary>
            ///ﾌｧｲﾙ読み込みｴﾗｰ
            /// </summary>
            Upload_ErrNotFound = 900118152,
            /// <summary>
            ///ﾌｫｰﾏｯﾄｴﾗｰ
            /// </summary>
            Upload_ErrFormatErr = 11150061,
            /// <summary>
            ///NVSB未ｻﾎﾟｰﾄｴﾗｰ
            /// </summary>
            Upload_ErrNotSupportNsb = 900306102,
            /// <summary>
            ///ｸﾞﾙｰﾌ未ｻﾎﾟｰﾄｴﾗｰ
            /// </summary>
            Upload_ErrNotSupportGrp = 900306104,
            /// <summary>
            ///ファイル転送元機種　取得ｴﾗｰ
            /// </summary>
            Upload_ErrUnsupportedModel = 11150007,
            /// <summary>
            /// [DLのみ]メッセージ出力（ファームは最新になっています）
            /// </summary>
            Firmware_LatestDL = 13150008,
            /// <summary>
            /// [DLのみ]メッセージ出力（未ファームです、DL表示は必須）
            /// </summary>
            Firmware_NotFW = 11150022,
            /// <summary>
            /// [DL + Lイベント開始メッセージ]
            /// </summary>
            Firmware_NotMiddleFW = 13150009,
            /// <summary>
            ///firmVer_ｴﾗｰ
            /// </summary>
            Firmware_VerGetErr = 13160014,
            /// <summary>
            ///ファームウエア更新Link文言
            /// </summary>
            Firmware_DescriptionMsg = 13160004,
            /// <summary>
            ///ファームウエアバージョン
            /// </summary>
            Firmware_Update = 13160001,
            /// <summary>
            ///ファームウエア更新ネットワーク手順書Link文言
            /// </summary>
            Firmware_DLStartTooltip = 13160018,
            /// <summary>
            ///ファームウエア更新ラズパイ手順書Link文言
            /// </summary>
            Firmware_StartTooltip = 13160019,
            /// <summary>
            /// [イベントビューワ] ファイルを開くのに失敗ｴﾗｰ
            /// </summary>
            CGIList_ErrFailOpenFile = 11150065,
            /// <summary>
            /// [イベントビューワ] ファイルフォーマットエラー
            /// </summary>
            CGIList_ErrFileFormat = 11150099,
            /// <summary>
            /// [イベントビューワ] 空ファイルエラー
            /// </summary>
            CGIList_ErrEmptyFile = 11150100,
            /// <summary>
            ///未登録
            /// </summary>
            Status_Waiting = 11150032,
            /// <summary>
            /// [取り込み実行] 実行中ﾀｲﾄﾙ
            /// </summary>
            FileLoad_Title = 13290002,
            /// <summary>
            /// [取り込み実行] 保存失敗エラー
            /// </summary>
            FileLoad_ErrFileSave = 11150093,
            /// <summary>
            /// [取り込み実行] ファイル取得失敗エラー
            /// </summary>
            FileLoad_ErrFailReadFile = 11150097,
            /// <summary>
            /// [取り込み実行] 完了
            /// </summary>
            FileLoad_Completed = 11150001,
            /// <summary>
            /// [取り込み実行] ファイルを開くのに失敗ｴﾗｰ
            /// </summary>
            FileLoad_ErrOpenFile = 11150065,
            /// <summary>
            /// [取り込み実行] 非サポートエラー
            /// </summary>
            FileLoad_ErrNotSupported = 11150101,
            /// <summary>
            /// [取り込み実行] 結果　機器エラー
            /// </summary>
            FileLoad_ErrRegist = 11150102,
            /// <summary>
            /// [取り込み実行] 項目
            /// </summary>
            Item_Item = 11150103,
            /// <summary>
            /// [取り込み実行] 設定
            /// </summary>
            Item_Setting = 11150104,
            /// <summary>
            /// [履歴情報ウィンドウ] 機器IPｱﾄﾞﾚｽ
            /// </summary>
            Item_IPAddr = 11130031,
            /// <summary>
            /// [履歴情報ウィンドウ] 機種名
            /// </summary>
            Item_Model = 11140025,
            /// <summary>
            /// [履歴情報ウィンドウ] カメラ番号
            /// </summary>
            Item_Camera = 11130005,
            /// <summary>
            /// 'On'ﾜｰﾄﾞ
            /// </summary>
            On = 11130014,
            /// <summary>
            /// 'Off'ﾜｰﾄﾞ
            /// </summary>
            Off = 11130015,
            /// <summary>
            /// H264帯域量の自由入力値（"帯域指定なし" 以外）
            /// </summary>
            H264BandwidthFreeInput = 77000867,
            /// <summary>
            /// 「画引きを優先」
            /// </summary>
            W_ID_J_IQ_TOP_QUALITY = 11130060,
            /// <summary>
            /// 「高画質」
            /// </summary>
            W_ID_J_IQ_HIGH_QUALITY = 13210005,
            /// <summary>
            /// 「標準画質」
            /// </summary>
            W_ID_J_IQ_NORMAL_QUALITY = 13210006,
            /// <summary>
            /// 「低画質」
            /// </summary>
            W_ID_J_IQ_LOW_QUALITY = 13210007,
            /// <summary>
            ///履歴情報ｳｨﾝﾄﾞｳ_IPｱﾄﾞﾚｽ重複ｴﾗｰ
            /// </summary>
            Msg_IpDouble = 11150014,
            /// <summary>
            ///履歴情報ｳｨﾝﾄﾞｳ_IPｱﾄﾞﾚｽとﾎﾟｰﾄNo重複ｴﾗｰ
            /// </summary>
            Msg_IpAndPortDouble = 11150136,
            /// <summary>
            ///履歴情報ｳｨﾝﾄﾞｳ_詳細情報右クリックメニュー_非推奨カメラの推奨カメラへの置換え可否問い合わせ
            /// </summary>
            Msg_ModelUnsettled = 13290003,
            /// <summary>
            /// 変更失敗
            /// </summary>
            Msg_FailChangeSet = 11150025,
            /// <summary>
            /// 変更自動切り替え
            /// </summary>
            Msg_SettingAutoChanged = 11150026,
            /// <summary>
            /// 入力されたIPアドレスが未登録の機器のアドレスと衝突しました
            /// </summary>
            Msg_Unregistered = 11150015,
            /// <summary>
            ///検知後_ダウンロード
            /// </summary>
            Msg_DownloadToolForWeb = 13160009,
            /// <summary>
            ///ｶﾒﾗ更新失敗メッセージ_転送失敗
            /// </summary>
            Msg_FailTrans = 11150106,
            /// <summary>
            ///ｶﾒﾗ更新失敗メッセージ_CU980への書込み
            /// </summary>
            Msg_FailWriteCu980 = 11150107,
            /// <summary>
            ///ｶﾒﾗ更新失敗メッセージ_CU980からｶﾒﾗへの転送
            /// </summary>
            Msg_FailTransToDev = 11150108,
            /// <summary>
            ///ｶﾒﾗ更新失敗メッセージ_ｶﾒﾗ接続失敗
            /// </summary>
            Msg_FailConnect = 11150105,
            /// <summary>
            ///新しいﾌｧｰﾑﾊﾞｰｼﾞｮﾝ発売_全カメラ　ꞏ　メッセージ「ファームウエアの新バージョンが発売されました」
            /// </summary>
            Msg_NewFirmRelease = 13160006,
            /// <summary>
            ///新しいﾌｧｰﾑﾊﾞｰｼﾞｮﾝ_メッセージ「ファームウエアの更新をお勧めいたします」
            /// </summary>
            Msg_NewFirmUpdate = 13160013,
            /// <summary>
            ///ﾌｧｰﾑﾊﾞｰｼﾞｮﾝ選択ﾀﾞｲｱﾛｸﾞ_ダウンロードで参照先フォルダが遷移を促すメッセージ
            /// </summary>
            Msg_ConfirmDownloadTool = 11150056,
            /// <summary>
            ///ﾌｧｰﾑﾊﾞｰｼﾞｮﾝ選択ﾀﾞｲｱﾛｸﾞ_空き容量不足
            /// </summary>
            Msg_FewDisk = 11150057,
            /// <summary>
            /// EOL掲載告知メッセージ
            /// </summary>
            Msg_Maintenance = 139000011,
            /// <summary>
            /// 広告表示メッセージ
            /// </summary>
            Msg_AdvertiseMessage = 11150127,
            /// <summary>
            /// ブラウザ表示確認メッセージ
            /// </summary>
            Msg_OpenBrowser = 11150128,
            /// <summary>
            /// 次の画面に遷移する際のメッセージ
            /// </summary>
            Msg_NextDisp = 11150129,
            /// <summary>
            /// ﾕｰｻﾞｰﾏﾆｭｱﾙ日本語 [ﾏﾆｭｱﾙ]
            /// </summary>
            defManualPdfFile_ja = 140000008,
            /// <summary>
            /// ﾕｰｻﾞｰﾏﾆｭｱﾙ英語 [ﾏﾆｭｱﾙ]
            /// </summary>
            defManualPdfFile_en = 140000009,
            /// <summary>
            /// ﾕｰｻﾞｰﾏﾆｭｱﾙ中国語 [ﾏﾆｭｱﾙ]
            /// </summary>
            defManualPdfFile_zh = 140000010,
            /// <summary>
            /// 機能一覧日本語 [機能一覧]
            /// </summary>
            defFuncListPdfFile_ja = 13300004,
            /// <summary>
            /// 機能一覧英語 [機能一覧]
            /// </summary>
            defFuncListPdfFile_en = 13300005,
            /// <summary>
            /// 機能一覧中国語 [機能一覧]
            /// </summary>
            defFuncListPdfFile_zh = 13300006,
            /// <summary>
            /// 画質調整ガイド日本語 [画質調整ガイド]
            /// </summary>
            defImgAdjustPdfFile_ja = 13300009,
            /// <summary>
            /// 画質調整ガイド英語 [画質調整ガイド]
            /// </summary>
            defImgAdjustPdfFile_en = 13300010,
            /// <summary>
            /// 画質調整ガイド中国語 [画質調整ガイド]
            /// </summary>
            defImgAdjustPdfFile_zh = 13300011,
            //拡張ﾌｧｰﾑ
            /// <summary>
            /// 拡張ソフトウエア 説明メッセージ
            /// </summary>
            ExtSoftWareMsg = 13600003,
            /// <summary>
            /// 拡張ソフトウエア エラー 同一バージョン
            /// </summary>
            ExtSearch_ErrSameVer = 13600353,
            /// <summary>
            /// 拡張ソフトウエア エラー 該当プログラムなし
            /// </summary>
            ExtSearch_ErrNotFind = 13600354,
            /// <summary>
            /// 拡張ソフトウエア 非サポートカメラ
            /// </summary>
            ExtSearch_NotSupport = 13600355,
            /// <summary>
            /// 拡張ソフトウエア エラー 最大接続数
            /// </summary>
            ExtSearch_AplMaxErr = 13600304,
            /// <summary>
            /// 拡張ソフトウエア 説明リンク文言
            /// </summary>
            ExtSearch_DescriptionMsg = 13600351,
            /// <summary>
            /// 拡張ソフトウエア DLフォルダ文言
            /// </summary>
            ExtSearch_FolderTitle = 13600352,
            /// <summary>
            /// 拡張ソフトウエア 逆引き表示Tooltip
            /// </summary>
            ExtSearch_StartTooltip = 13600356,
        };

        /// <summary>
        /// 必須項目の存在チェック
        /// </summary>
        /// <param name="csvDevProp">CSVの項目</param>
        /// <returns>true：存在 false：なし</returns>
        /// <remarks>DeviceProperty の変更は注意</remarks>
        private bool IsFileRequiredItem(string[] csvDevProp)
        {
            // Enum.GetNames orders names by their underlying value, so indexing it with
            // (int)IpAddr gives the right name only while DeviceProperty values run 0, 1, 2…
            // without gaps. All three columns, IpAddr, TypeNr and PortCameraImage, must appear;
            // their position does not matter, and the match is exact and case-sensitive.
            string[] devProp = Enum.GetNames(typeof(DevSettingData.DeviceProperty));
            if (Array.IndexOf(csvDevProp, devProp[(int)(DevSettingData.DeviceProperty.IpAddr)]) == -1)
            {
                return false;
            }
            if (Array.IndexOf(csvDevProp, devProp[(int)(DevSettingData.DeviceProperty.TypeNr)]) == -1)
            {
                return false;
            }
            if (Array.IndexOf(csvDevProp, devProp[(int)(DevSettingData.DeviceProperty.PortCameraImage)]) == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 必須項目の存在チェック(カメラ識別ID)
        /// </summary>
        /// <param name="csvDevProp">CSVの項目</param>
        /// <returns>true：存在 false：なし</returns>
        /// <remarks>DeviceProperty の変更は注意</remarks>
        private bool ExitsFileIDColumn(string[] csvDevProp)
        {
            // Uses the same name lookup as IsFileRequiredItem, checking only the DevId column; it
            // returns false when the header lacks that column.
            string[] devProp = Enum.GetNames(typeof(DevSettingData.DeviceProperty));
            if (Array.IndexOf(csvDevProp, devProp[(int)(DevSettingData.DeviceProperty.DevId)]) == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 必須項目の存在チェック(ﾁｬﾈﾙNo.指定)
        /// </summary>
        /// <param name="csvDevProp">CSVの項目</param>
        /// <returns>true：存在 false：なし</returns>
        /// <remarks>DeviceProperty の変更は注意</remarks>
        private bool ExitsFileChNoColumn(string[] csvDevProp)
        {
            // Uses the same name lookup, checking only the ChNo column.
            string[] devProp = Enum.GetNames(typeof(DevSettingData.DeviceProperty));
            if (Array.IndexOf(csvDevProp, devProp[(int)(DevSettingData.DeviceProperty.ChNo)]) == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// UserCoed 複合化処理
        /// </summary>
        /// <param name="code">暗号化文字列</param>
        /// <param name="decode">復号文字列</param>
        /// <returns>true：正常終了 false：異常終了</returns>
        public bool GetDecryptionUserCode(string code, ref string decode)
        {
            // A null or empty code returns false and leaves decode as the caller passed it.
            bool bRet = true;
            if (!String.IsNullOrEmpty(code))
            {
                // The key selector is ENC_KEY_USERCODE; GetDecryptionCode is the same except that
                // it uses ENC_KEY_CAMKEY.
                AcCommon.AESCryptographyManager aesCrypt = new AcCommon.AESCryptographyManager((int)AcCommon.AESCryptographyManager.eEncryptionKey.ENC_KEY_USERCODE);
                try
                {
                    decode = aesCrypt.DecodeHash(code);
                }
                catch (Exception)
                {
                    // If decoding throws, the input is returned unchanged and the method still
                    // returns true, so the return value does not show whether decoding took place.
                    decode = code;
                }
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 共有鍵 複合化処理
        /// </summary>
        /// <param name="code">暗号化文字列</param>
        /// <param name="decode">復号文字列</param>
        /// <returns>true：正常終了 false：異常終了</returns>
        public bool GetDecryptionCode(string code, ref string decode)
        {
            // A null or empty code returns false with decode untouched; otherwise the result is
            // true.
            bool bRet = true;
            if (!String.IsNullOrEmpty(code))
            {
                AcCommon.AESCryptographyManager aesCrypt = new AcCommon.AESCryptographyManager((int)AcCommon.AESCryptographyManager.eEncryptionKey.ENC_KEY_CAMKEY);
                try
                {
                    decode = aesCrypt.DecodeHash(code);
                }
                catch (Exception)
                {
                    // A value that fails to decode is passed through as given, as in
                    // GetDecryptionUserCode.
                    decode = code;
                }
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// ファイル入力時のエラーログ作成
        /// </summary>
        /// <param name="item">項目</param>
        /// <param name="value">設定Value</param>
        /// <param name="errWordID">エラー理由</param>
        /// <returns>エラーログ</returns>
        private string MakeFileLoadErrLog(
                   string item,
                   string value,
                   int errWordID)
        {
            // For example, item "IpAddr", value "1.2.3" and an error id give "<Item
            // word>:IpAddr\t<Setting word>:1.2.3\n<error text>\n\n". The trailing blank line
            // separates entries when several logs are joined.
            return (String.Format("{0}:{1}\t{2}:{3}\n{4}\n\n",
                                              WordCtrl.GetWord((int)WordIds.Item_Item),
                                              item,
                                              WordCtrl.GetWord((int)WordIds.Item_Setting),
                                              value,
                                              WordCtrl.GetWord(errWordID)));
        }



        /// <summary>
        /// IPアドレス参照
        /// </summary>
        /// <param name="ipAddr">IPアドレス</param>
        /// <param name="subnet">サブネットマスク</param>
        /// <param name="gateway">デフォルトゲートウェイ</param>
        /// <param name="type">1:IPアドレス 2:サブネットマスク 4:デフォルトゲートウェイ</param>
        /// <returns>true:OK false:NG</returns>
        private bool IPAddrCheck(
                   string ipAddr,
                   string subnet,
                   string gateway,
                   int type)
        {
            // Type selects which single argument is checked, and the other two are ignored. A type
            // that matches none of the three constants falls through and returns true.
            int result = 0;

            // type毎にチェックする
            if (type == IpAddress.DEF_TYPE_IPADDR)
            {
                if (String.IsNullOrEmpty(ipAddr))
                {
                    return false;
                }

                // The format must pass, with IpFormat returning 5, before ConvertIp.ToInt is
                // applied; any other result rejects the value.
                result = CheckParam.IpFormat(ipAddr);
                if (5 != result)
                {
                    return false;
                }

                // IpValid gets the address in the first slot, zeros for mask and gateway, and type
                // to say which slot to judge.
                result = CheckParam.IpValid(ConvertIp.ToInt(ipAddr), 0, 0, type);
                if (result != CheckParam.DEF_RET_CODE_0)
                {
                    // Besides DEF_RET_CODE_0, these two other return codes are tolerated for an
                    // address; any other non-zero code rejects it.
                    if ((result != CheckParam.DEF_RET_CODE_1000001) &&   // G/W(先頭部BIT4=0)
                        (result != 0x1000800))
                    {
                        return false;
                    }
                }
            }
            else if (type == IpAddress.DEF_TYPE_SUBNET)
            {
                if (String.IsNullOrEmpty(subnet))
                {
                    return false;
                }

                result = CheckParam.IpFormat(subnet);
                if (5 != result)
                {
                    return false;
                }

                // For a subnet mask only DEF_RET_CODE_0 passes, with no alternate codes.
                result = CheckParam.IpValid(0, ConvertIp.ToInt(subnet), 0, type);
                if (result != CheckParam.DEF_RET_CODE_0)
                {
                    return false;
                }
            }
            else if (type == IpAddress.DEF_TYPE_GATEWAY)
            {
                if (String.IsNullOrEmpty(gateway))
                {
                    return false;
                }

                result = CheckParam.IpFormat(gateway);
                if (5 != result)
                {
                    return false;
                }

                // The gateway goes in the third slot of IpValid, with the address and mask set to
                // zero.
                result = CheckParam.IpValid(0, 0, ConvertIp.ToInt(gateway), type);
                if (result != CheckParam.DEF_RET_CODE_0)
                {
                    if (result != CheckParam.DEF_RET_CODE_8000001)   // IP(先頭部BIT4=0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// ｻﾌﾞﾈｯﾄﾏｽｸ(PC Port)参照
        /// </summary>
        /// <param name="subNetMask">サブネットマスク</param>
        /// <returns>true:OK false:NG</returns>
        private bool SubnetMaskPcPortCheck(string subNetMask)
        {
            // Three checks run in order, and each must return DEF_RET_CODE_0: format, then
            // IpAllOne, then IpMaskBits. The first failure returns false, and unlike IPAddrCheck
            // no alternate codes are accepted.
            int result;
            //サブネットマスク
            if (String.IsNullOrEmpty(subNetMask))
            {
                return false;
            }

            result = CheckParam.IpFormat(subNetMask);
            if (5 != result)
            {
                return false;
            }

            result = CheckParam.IpAllOne(ConvertIp.ToInt(subNetMask));
            if (result != CheckParam.DEF_RET_CODE_0)
            {
                return false;
            }

            result = CheckParam.IpMaskBits(ConvertIp.ToInt(subNetMask));
            if (result != CheckParam.DEF_RET_CODE_0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// IPアドレス参照
        /// </summary>
        /// <param name="ipAddr">IPアドレス</param>
        /// <returns>true:OK false:NG</returns>
        private bool IPAddrAllCheck(string ipAddr)
        {
            int result;

            // There is no empty check here; the string goes straight to IpFormat. Only
            // DEF_RET_CODE_0 from IpValid passes, which is stricter than the address branch of
            // IPAddrCheck.
            result = CheckParam.IpFormat(ipAddr);
            if (5 != result)
            {
                return false;
            }

            result = CheckParam.IpValid(ConvertIp.ToInt(ipAddr), 0, 0, IpAddress.DEF_TYPE_IPADDR);
            if (result != CheckParam.DEF_RET_CODE_0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ﾎﾟｰﾄNo参照
        /// </summary>
        /// <param name="port">Port</param>
        /// <returns>true:OK false:NG</returns>
        public bool PortNoCheck2(string port)
        {
            // An empty value counts as not set and returns true. A non-numeric value, or one
            // beyond Int32, makes Convert.ToInt32 throw and gives false. For example, "8080"
            // returns true and "70000" returns false.
            if (!String.IsNullOrEmpty(port))
            {
                try
                {
                    int num = Convert.ToInt32(port);
                    if (UInt16.MaxValue < num)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// H264ﾋﾞｯﾄﾚｰﾄ自由入力参照
        /// </summary>
        /// <param name="bandwidth">H264帯域量</param>
        /// <returns>true:OK false:NG</returns>
        public bool H264BandwidthFreeInputCheck(String bandwidth)
        {
            if (!String.IsNullOrEmpty(bandwidth))
            {
                // Every occurrence of the localized free-input word is removed first, so only the
                // remaining text has to be an integer.
                bandwidth = bandwidth.Replace(WordCtrl.GetWord((int)WordIds.H264BandwidthFreeInput), String.Empty);
                int i;
                if (!int.TryParse(bandwidth, out i))
                {
                    return false;
                }
                // The length is measured after the word is removed, and up to five characters
                // pass. For example, "12000" passes and "120000" fails even though both parse.
                if (bandwidth.Length > 5)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Multicastｱﾄﾞﾚｽ 参照
        /// </summary>
        /// <param name="multiAddr">multiAddr</param>
        /// <returns>true:OK false:NG</returns>
        private bool MultiAddrCheck(string multiAddr)
        {
            int result;

            // The value must pass the format check before the class test, and IpClassD must then
            // return exactly 16; any other result gives false.
            result = CheckParam.IpFormat(multiAddr);
            if (5 != result)
            {
                return false;
            }

            if (16 == CheckParam.IpClassD(ConvertIp.ToInt(multiAddr)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Multicast/Unicast ﾎﾟｰﾄNo参照
        /// </summary>
        /// <param name="port">ﾎﾟｰﾄNo</param>
        /// <returns>true:OK false:NG</returns>
        public bool MultiUnicastPortCheck(string port)
        {
            // An empty value passes. Otherwise the port must lie in 1024..50000 inclusive, be
            // even, and not hit the reserved list. For example, 1025 is rejected as odd, 50002 as
            // out of range, and 2000 passes unless it is reserved.
            if (!String.IsNullOrEmpty(port))
            {
                try
                {
                    int num = Convert.ToInt32(port);
                    if ((num < 1024) || (50000 < num))
                    {
                        return false;
                    }

                    //　奇数かをチェックする
                    if (num % 2 != 0)
                    {
                        return false;
                    }

                    // The port is compared with SaCommonDefine.GetReservedPort_UniMulchCast(); any
                    // non-zero result from ProtocolPortNum rejects it.
                    if (CheckParam.ProtocolPortNum(num, SaCommonDefine.GetReservedPort_UniMulchCast()) != 0)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// H264ﾏﾙﾁｷｬｽﾄTTL参照
        /// </summary>
        /// <param name="port">ﾎﾟｰﾄNo</param>
        /// <returns>true:OK false:NG</returns>
        public bool H264MulticastTtlCheck(string port)
        {
            if (!String.IsNullOrEmpty(port))
            {
                try
                {
                    // The range is 1..254 inclusive, so 0 and 255 fail; an empty value passes.
                    int num = Convert.ToInt32(port);
                    if ((num < 1) || (254 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 画質調整の黒伸長参照
        /// </summary>
        /// <param name="abs">黒伸長値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageAdaptiveBlackStretchCheck(string abs)
        {
            if (!String.IsNullOrEmpty(abs))
            {
                try
                {
                    // The following image-adjustment checks share one pattern: empty passes, a
                    // parse failure or overflow fails, and otherwise the value must lie in an
                    // inclusive range. Black stretch here allows 0..255.
                    int num = Convert.ToInt32(abs);
                    if ((num < 0) || (255 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 画質調整のAGC参照
        /// </summary>
        /// <param name="agc">AGC値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageAGCCheck(string agc)
        {
            if (!String.IsNullOrEmpty(agc))
            {
                try
                {
                    // AGC allows 0..11, so 12 fails.
                    int num = Convert.ToInt32(agc);
                    if ((num < 0) || (11 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 画質調整のDNR参照
        /// </summary>
        /// <param name="dnr">dnr値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageDNRCheck(string dnr)
        {
            if (!String.IsNullOrEmpty(dnr))
            {
                try
                {
                    int num = Convert.ToInt32(dnr);
                    if ((num < 0) || (255 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 画質調整のAperture参照
        /// </summary>
        /// <param name="aperture">aperture値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageApertureLevelCheck(string aperture)
        {
            if (!String.IsNullOrEmpty(aperture))
            {
                try
                {
                    // Aperture allows 0..31, the same as HLC below.
                    int num = Convert.ToInt32(aperture);
                    if ((num < 0) || (31 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 画質調整のPedestal参照
        /// </summary>
        /// <param name="pedestal">pedestal値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImagePedestalLevelCheck(string pedestal)
        {
            if (!String.IsNullOrEmpty(pedestal))
            {
                try
                {
                    int num = Convert.ToInt32(pedestal);
                    if ((num < 0) || (255 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// 画質調整のHLC参照
        /// </summary>
        /// <param name="hlc">hlc値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageHLCLevelCheck(string hlc)
        {
            if (!String.IsNullOrEmpty(hlc))
            {
                try
                {
                    int num = Convert.ToInt32(hlc);
                    if ((num < 0) || (31 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// 画質調整のﾌｫｸﾞ補正参照
        /// </summary>
        /// <param name="fogcompensation">fog値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageFogCompensationLevelCheck(string fogcompensation)
        {
            if (!String.IsNullOrEmpty(fogcompensation))
            {
                try
                {
                    // Fog compensation allows 0..127, narrower than the 0..255 used for black
                    // stretch, DNR, pedestal and chroma.
                    int num = Convert.ToInt32(fogcompensation);
                    if ((num < 0) || (127 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 画質調整のｸﾛﾏｹﾞｲﾝ参照
        /// </summary>
        /// <param name="chroma">chroma値</param>
        /// <returns>true:OK false:NG</returns>
        public bool ImageChromaGainLevelCheck(string chroma)
        {
            if (!String.IsNullOrEmpty(chroma))
            {
                try
                {
                    int num = Convert.ToInt32(chroma);
                    if ((num < 0) || (255 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 通知設定変更 通知先ﾎﾟｰﾄ参照
        /// </summary>
        /// <param name="type">端子設定区分(186：警報通知 (283：NTP)</param>
        /// <param name="port">ﾎﾟｰﾄ番号</param>
        /// <returns>true:OK false:NG(範囲外、または予約済みﾎﾟｰﾄ)</returns>
        /// <remarks>
        /// 端子設定区分(186：警報通知 (283：NTP)
        /// </remarks>
        public bool NoticePortNoCheck(DevSettingData.DeviceProperty type, string port)
        {
            if (!String.IsNullOrEmpty(port))
            {
                try
                {
                    // Any port in 1..65535 passes the range check. The reserved-port test runs
                    // only for Reg_EthNoticeAlarmPort and Reg_EthNtpPort, each against its own
                    // list; any other type value skips it.
                    int num = Convert.ToInt32(port);
                    if ((num < 1) || (65535 < num))
                    {
                        return false;
                    }

                    //以下、予約済みチェック
                    if (type == DevSettingData.DeviceProperty.Reg_EthNoticeAlarmPort)
                    {
                        if (CheckParam.ProtocolPortNum(num, SaCommonDefine.GetReservedPort_Notice()) != 0)
                        {
                            return false;
                        }
                    }
                    else 
                    {
                        if (type == DevSettingData.DeviceProperty.Reg_EthNtpPort)
                        {
                            if (CheckParam.ProtocolPortNum(num, SaCommonDefine.GetReservedPort_NTP()) != 0)
                            {
                                return false;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 通知設定変更 ｱﾗｰﾑﾏｽｸ時間参照
        /// </summary>
        /// <param name="alarm">alarm値</param>
        /// <returns>true:OK false:NG</returns>
        public bool AlarmMaskCheck(string alarm)
        {
            if (!String.IsNullOrEmpty(alarm))
            {
                try
                {
                    // The range is 5..600 inclusive, so 4 or 601 is rejected and an empty value
                    // passes.
                    int num = Convert.ToInt32(alarm);
                    if ((num < 5) || (600 < num))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ﾒｰﾙ,API送受信設定参照
        /// </summary>
        /// <param name="address">IP(ﾊﾟﾈワッチ,サーバ)</param>
        /// <returns>true:OK false:NG</returns>
        public bool NoticeAddressCheck(string address)
        {
            // An empty value passes. A non-empty value must pass IPorDomain, and any exception
            // raised during the check becomes false.
            if (!String.IsNullOrEmpty(address))
            {
                try
                {
                    // IPor[ﾄﾞﾒｲﾝ]
                    if (!IPorDomain(address))
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ﾄﾞﾒｲﾝ参照
        /// </summary>
        /// <param name="strAddr">Txt</param>
        /// <returns>true:OK false:NG</returns>
        /// <remarks>
        /// IP形式の値の場合は、IP形式として扱う
        /// IP形式以外の場合は、ドメイン名
        /// </remarks>
        public bool IPorDomain(string strAddr)
        {
            if (String.IsNullOrEmpty(strAddr))
            {
                return false;
            }

            // The tabs added at both ends act as anchors, so each regex must match the whole
            // value. For example, "1.2.3.4.5" does not match the IP pattern and is checked as a
            // domain name, where it fails because every label is numeric.
            string strIpCheck = "\t" + strAddr + "\t";

            // ① IP形式
            //IPアドレス？
            if (Regex.IsMatch(strIpCheck, @"\t[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\t"))
            {
                string[] strIpdiv = strAddr.Split('.');
                int intIP = 0;
                int intIPTMP;
                for (int index = 0; index < 4; index++)
                {
                    //値は0～255の範囲にしなければならない
                    if ((0 <= Convert.ToInt32(strIpdiv[index]))
                        && (256 > Convert.ToInt32(strIpdiv[index])))
                    {
                        intIPTMP = Convert.ToInt32(strIpdiv[index]) << (8 * index);
                        intIP += intIPTMP;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Only a result of 0 from IpValid passes here; the alternate codes allowed in
                // IPAddrCheck are not.
                if (0 != CheckParam.IpValid(intIP, 0, 0, IpAddress.DEF_TYPE_IPADDR))
                {
                    return false;
                }
            }
            else
            {
                // ② ドメイン名
                // 数字or.の1文字のみの値
                if (Regex.IsMatch(strIpCheck, @"\t[0-9\.]\t"))
                {
                    // A value that is a single digit or a single dot, such as "7" or ".", is
                    // rejected before the label checks.
                    return false;
                }

                // 各ラベルのチェック
                int intNG = ChkDomainLabel(strAddr);
                // All three non-zero codes from ChkDomainLabel lead to false; the separate
                // branches only name each cause.
                if (intNG != 0)
                {
                    if (intNG == 1) // 項目が空
                    {
                        //NG
                        return false;
                    }

                    if (intNG == 2) // ラベル文字数
                    {
                        //NG
                        return false;
                    }

                    if (intNG == 3) // すべて数値
                    {
                        //NG
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// ドメイン名とIPｱﾄﾞﾚｽ判定
        /// </summary>
        /// <param name="strDomain">IPor[ﾄﾞﾒｲﾝ]ﾃｷｽﾄﾎﾞｯｸｽ情報</param>
        /// <returns>0：正常
        ///            1:Labelが空
        ///            2:Labelの条件エラー
        ///            3:すべて数値</returns>
        public int ChkDomainLabel(string strDomain)
        {
            // Null or empty input returns 2, not 1.
            if (String.IsNullOrEmpty(strDomain))
            {
                return 2;
            }

            //ドメイン名の判定
            //ドメイン名を'.'文字で分割

            string[] strDomAry = strDomain.Split('.');

            //・すべて数値
            //すべて、数値か
            if (ChkDomainAllNum(strDomAry))
            {
                // The all-numeric test runs before the empty-label test. "1.2" returns 3, while
                // "a..b" returns 1 because int.Parse rejects the empty label, so the value is not
                // all numeric.
                return 3;
            }

            // 最初の'.'の前、'.'と'.'の間の文字列、最後の'.'の後
            // 空文字判定
            foreach (string itemD in strDomAry)
            {
                int intLabelLength = itemD.Length;
                if (intLabelLength == 0)
                {
                    // Labelが空文字
                    return 1;
                }
                // Labels of 1 to 63 characters pass, so a 64-character label returns 2; the loop
                // stops at the first bad label.
                if ((intLabelLength < 0) || (intLabelLength >= 64))
                {
                    return 2;
                }
            }

            return 0;
        }

        /// <summary>
        /// ドメイン名の数値判定
        /// </summary>
        /// <param name="strDomain">ﾄﾞﾒｲﾝのラベル</param>
        /// <returns>true:すべて数値
        ///            false:数値以外を含む</returns>
        /// <remarks>
        /// 数値となる文字:[0-9]
        /// </remarks>
        public bool ChkDomainAllNum(string[] strDomain)
        {
            // One label that int.Parse rejects (letters, empty text, or out of Int32 range) sets
            // the result to false for good. int.Parse accepts a leading sign and surrounding white
            // space, so "-1" counts as numeric.
            bool blRet = true;
            foreach (string chknum in strDomain)
            {
                try
                {
                    int.Parse(chknum);
                }
                catch
                {
                    blRet = false;
                }
            }
            return blRet;
        }

        /// <summary>
        /// DateTimeﾌｫｰﾏｯﾄﾁｪｯｸ(送信される形式の文字列からPlayerSettingへの変換)
        /// </summary>
        /// <param name="datetime">datetime</param>
        /// <param name="objItemWordCtrl">objItemWordCtrl</param>
        /// <param name="setdata">setdata</param>
        /// <returns>true:正常 false：異常</returns>
        private bool DateTimeFormatChange(
                   string datetime,
                   ItemWordCtrl objItemWordCtrl,
                   ref DayTimeInfo setdata)
        {
            int iMonth = 0;
            int iWeek = 0;
            int iWeekday = 0;
            int iHour = 0;
            int iAmPm = 0;

            //'/'で分割
            string[] strDatetime = datetime.Split('/');
            // The value needs at least five '/'-separated parts, in the order
            // Month/Week/Weekday/Hour/AmPm; any extra parts are ignored.
            if (strDatetime.Length < 5)
            {
                return false;
            }

            //Month
            if (objItemWordCtrl.GetDateTimeStringValue(DevSettingData.DateTimeProperty.Month, strDatetime[0], ref iMonth))
            {
                // Each part is converted by GetDateTimeStringValue, and the first failure returns
                // false. Because setdata is passed by ref, fields assigned before the failing part
                // keep their new values for the caller.
                setdata.Month = iMonth;
            }
            else
            {
                return false;
            }

            //Week
            if (objItemWordCtrl.GetDateTimeStringValue(DevSettingData.DateTimeProperty.Week, strDatetime[1], ref iWeek))
            {
                setdata.Week = iWeek;
            }
            else
            {
                return false;
            }

            //Weekday
            if (objItemWordCtrl.GetDateTimeStringValue(DevSettingData.DateTimeProperty.Weekday, strDatetime[2], ref iWeekday))
            {
                setdata.Weekday = iWeekday;
            }
            else
            {
                return false;
            }

            //Hour
            if (objItemWordCtrl.GetDateTimeStringValue(DevSettingData.DateTimeProperty.Hour, strDatetime[3], ref iHour))
            {
                setdata.Hour = iHour;
            }
            else
            {
                return false;
            }

            //AmPm
            if (objItemWordCtrl.GetDateTimeStringValue(DevSettingData.DateTimeProperty.AmPm, strDatetime[4], ref iAmPm))
            {
                setdata.AmPm = iAmPm;
            }
            else
            {
                return false;
            }

            return true;            
        }

#endregion
        #region ｻｲﾚﾝﾄﾌｧｲﾙ生成,登録
        // ファイル名
        /// <summary>
        /// ﾌｧｲﾙ名称
        /// </summary>
        private static string TORVEZA_DBCreate = "ICT_Create.sql";
        /// <summary>
        /// ﾌｧｲﾙ名称
        /// </summary>
        private static string TORVEZA_DBInsert = "ICT_Insert.sql";
        #endregion

        /// <summary>
        /// プログレスバーの矢印（暗色の塗りつぶし色）定義
        /// </summary>
        private enum PROGRESS_ARROW_FILLA_DARK : byte
        {
            /// <summary>
            /// 暗色：R値
            /// </summary>
            r = 0x4f,
            /// <summary>
            /// 暗色：G値
            /// </summary>
            g = 0xc3,
            /// <summary>
            /// 暗色：B値
            /// </summary>
            b = 0xf7
        }

        /// <summary>
        /// プログレスバーの矢印（明色の塗りつぶし色）定義
        /// </summary>
        private enum PROGRESS_ARROW_FILLA_LIGHT : byte
        {
            /// <summary>
            /// 明色：R値
            /// </summary>
            r = 0x4f,
            /// <summary>
            /// 明色：G値
            /// </summary>
            g = 0xc3,
            /// <summary>
            /// 明色：B値
            /// </summary>
            b = 0xf7
        }

        /// <summary>
        /// プログレスバーの矢印（暗色の線の色）定義
        /// </summary>
        private enum PROGRESS_ARROW_STROKE_DARK : byte
        {
            /// <summary>
            /// 暗色：R値
            /// </summary>
            r = 0x4f,
            /// <summary>
            /// 暗色：G値
            /// </summary>
            g = 0xc3,
            /// <summary>
            /// 暗色：B値
            /// </summary>
            b = 0xf7
        }

        /// <summary>
        /// プログレスバーの矢印（明色の線の色）定義
        /// </summary>
        private enum PROGRESS_ARROW_STROKE_LIGHT : byte
        {
            /// <summary>
            /// 明色：R値
            /// </summary>
            r = 0x4f,
            /// <summary>
            /// 明色：G値
            /// </summary>
            g = 0xc3,
            /// <summary>
            /// 明色：B値
            /// </summary>
            b = 0xf7
        }
    }
}
