/*
 * Checks a remote XML file for a newer tool version and for new advertisement notices, and opens
 * the stored download or advertisement link in the browser. It also holds assorted helpers:
 * reserved-port checks, window open/close logging, opening the manual PDF, a device lookup and a
 * refresh of the PC's network adapter settings. ProductVersionCheck and NewAdCheck must run before
 * OpenToolDownloadURL and OpenAdvertiseBrowser, because they store in _itemValue the URLs and
 * messages that the open methods read. Both XML readers choose an area node from
 * SharedInstance.CountryDestinationType and catch every exception. UpdatePCNicData writes adapter
 * and address-range values into _optionData and _itemValue, then saves the option data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.dbAccess;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>モデル</summary>
    public partial class MainModel
    {
        #region ７）パブリック関数

        /// <summary>バージョン確認</summary>
        /// <returns>バージョンチェック(true:最新, false:アップデートが必要)</returns>
        public bool ProductVersionCheck(ref string appVersion, ref string getVersion)
        {
            // Starts as true (up to date), so an empty URL, version strings with different part
            // counts, or any exception all report that no update is needed.
            bool ret = true;

            WebClient wc = new WebClient();
            Stream st = null;
            StreamReader sr = null;

            // Version of the running assembly, written to the ref parameter before any network
            // access so the caller gets it even when the check fails.
            appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            try
            {
                // With no version-check URL configured, the method returns true without touching
                // the network.
                if (_itemValue.ToolVerDataURL.Length <= 0)
                {
                    //バージョン確認XMLのURL未設定
                    return ret;
                }

                //読み取りファイル確認
                st = wc.OpenRead(_itemValue.ToolVerDataURL);
                // The whole response is decoded as UTF-16 ("unicode") and passed to the XML parser
                // as text rather than as the raw stream.
                Encoding enc = Encoding.GetEncoding("unicode");
                sr = new StreamReader(st, enc);
                StringReader strr = new StringReader(sr.ReadToEnd());

                //xmlファイルを解析する準備
                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities or DTD references in the downloaded file are
                // not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(strr);

                // Node_Version_Default is kept only when the destination type matches none of the
                // three cases, and then versionEncodeFlg stays false and nothing is decoded.
                string Node_AreaInfo = Node_Version_Default;
                bool versionEncodeFlg = false;
                AESCryptographyManager acCryptManager = new AESCryptographyManager(3);

                // Global destinations split on CountryIsCh between the G and CH area nodes; each
                // of the three handled types turns decoding on.
                switch (SharedInstance.CountryDestinationType)
                {
                    case SystemAdmin.CountryDestinationTypes.System:
                        Node_AreaInfo = Node_AreaInfo_P;
                        versionEncodeFlg = true;
                        break;
                    case SystemAdmin.CountryDestinationTypes.Global:
                        if (!_itemValue.CountryIsCh)
                        {
                            Node_AreaInfo = Node_AreaInfo_G;
                        }
                        else
                        {
                            Node_AreaInfo = Node_AreaInfo_CH;
                        }
                        versionEncodeFlg = true;
                        break;
                    case SystemAdmin.CountryDestinationTypes.Japan:
                        Node_AreaInfo = Node_AreaInfo_J;
                        versionEncodeFlg = true;
                        break;
                }

                //バージョンを比較
                XmlNode node1 = doc.SelectSingleNode(Node_AreaInfo + Node_Version);
                // If the area has no version node, node1 is null, this access throws, and the
                // catch reports up to date.
                getVersion = node1.InnerText;

                if (versionEncodeFlg)
                {
                    // The version text in the XML is encoded and must go through DecodeHash before
                    // it can be split into numbers.
                    getVersion = acCryptManager.DecodeHash(getVersion);
                }

                String[] app = appVersion.Split('.');
                String[] get = getVersion.Split('.');
                if (app.Length != get.Length)
                {
                    return ret;
                }

                // 数値, 数値比較
                for (int i = 0; i < app.Length; i++)
                {
                    // An empty part on either side, as from "1..3", is skipped instead of
                    // compared.
                    if (String.IsNullOrEmpty(app[i]) || String.IsNullOrEmpty(get[i]))
                    {
                        continue;
                    }

                    // A non-numeric part throws FormatException, which the catch turns into an
                    // up-to-date result.
                    int appV = int.Parse(app[i]);
                    int getV = int.Parse(get[i]);

                    if (appV < getV)
                    {
                        ret = false;
                        //最新バージョンがありました。
                        break;
                    }
                    else if (appV > getV)
                    {
                        ret = true;
                        break;
                    }
                }
                //最新のツールのアドレスを取得
                XmlNode node = doc.SelectSingleNode(Node_AreaInfo + Node_ToolDlUrl);
                XmlNode noteToolMessage_E = doc.SelectSingleNode(Node_AreaInfo + Node_ToolMessage_E);
                XmlNode noteToolMessage_J = doc.SelectSingleNode(Node_AreaInfo + Node_ToolMessage_J);
                XmlNode noteToolMessage_CH = doc.SelectSingleNode(Node_AreaInfo + Node_ToolMessage_CH);
                // These lookups run whether or not a newer version was found. A missing node
                // throws here, and the catch then returns true even if the loop had set false.
                string getToolDlUrl = node.InnerText;
                string getToolMessage_E = noteToolMessage_E.InnerText;
                string getToolMessage_J = noteToolMessage_J.InnerText;
                string getToolMessage_CH = noteToolMessage_CH.InnerText;

                if (versionEncodeFlg)
                {
                    // Decoding happens only when versionEncodeFlg is set; otherwise
                    // ToolDownloadURL and the messages keep whatever values they held before.
                    _itemValue.ToolDownloadURL = acCryptManager.DecodeHash(getToolDlUrl);

                    // An empty message element is not decoded, so the previous message for that
                    // language stays in place.
                    if (getToolMessage_E != "")
                        _itemValue.ToolMessage_E = acCryptManager.DecodeHash(getToolMessage_E);
                    if (getToolMessage_J != "")
                        _itemValue.ToolMessage_J = acCryptManager.DecodeHash(getToolMessage_J);
                    if (getToolMessage_CH != "")
                        _itemValue.ToolMessage_CH = acCryptManager.DecodeHash(getToolMessage_CH);

                    // Literal backslash-n sequences from the XML become real line breaks for
                    // display.
                    _itemValue.ToolMessage_E = _itemValue.ToolMessage_E.Replace("\\n", "\n");
                    _itemValue.ToolMessage_J = _itemValue.ToolMessage_J.Replace("\\n", "\n");
                    _itemValue.ToolMessage_CH = _itemValue.ToolMessage_CH.Replace("\\n", "\n");
                }
            }
            catch (Exception)
            {
                // Any failure, whether network, parse, missing node or bad number, is reported as
                // "no update needed".
                ret = true;
            }
            finally
            {
                // The reader is closed before the underlying response stream; either may still be
                // null if the failure came earlier.
                if (sr != null)
                {
                    sr.Close();
                }
                if (st != null)
                {
                    st.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// 最新ツールのアドレスを開く
        /// 事前にアドレスを探しておく
        /// </summary>
        public void OpenToolDownloadURL()
        {
            // Opens the URL only if it is an absolute http or https address; before a successful
            // ProductVersionCheck, or with any other scheme, nothing happens.
            if (!IsWebUrl(_itemValue.ToolDownloadURL))
            {
                return;
            }
            Process.Start(_itemValue.ToolDownloadURL);
        }

        /// <summary>http/httpsの絶対URLか判定</summary>
        private static bool IsWebUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
        #endregion

        /// <summary>
        /// Starts the given URL with no scheme check, unlike IsWebUrl, and silently ignores any
        /// failure to launch it.
        /// </summary>
        public void OpenMaintenanceURL(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the unshow flag on the t_maintenance row whose [index] equals id, so that notice is
        /// skipped from then on.
        /// </summary>
        public void MessageUnShow(int id)
        {
            // スキップがチェックされたら、メッセージを閉じる
            MobileNotification.Model.MaintenanceModel.UpdateDB("update t_maintenance set unshow = 'true' where [index] = " + id);
        }

        /// <summary>
        /// Returns true only when a file named Rework.txt exists on the current user's desktop.
        /// </summary>
        private bool IsUseReworkWizard()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string checkFile = "Rework.txt";

            return File.Exists(System.IO.Path.Combine(path, checkFile));
        }

        /// <summary>HTTP用の列ID取得処理</summary>
        /// <returns>列ID</returns>
        public int GetColIDHTTP()
        {
            // The column ID returned depends only on the IsHttpOnly setting.
            if (_itemValue.IsHttpOnly)
            {
                return 352;
            }
            else
            {
                return 351;
            }
        }

        /// <summary>HTTPプロトコルのみ判定</summary>
        /// <returns>対象／非対象</returns>
        public bool IsHttpOnly()
        {
            return _itemValue.IsHttpOnly;
        }

        /// <summary>
        /// 広告検知処理
        /// </summary>
        /// <returns>広告を検知したか</returns>
        /// <param name="pcTime">最後に更新した日(PCが持っているもの)</param>
        public bool NewAdCheck(int pcTime)
        {
            // Starts as false, so an empty URL or any exception reports that no new advertisement
            // was found.
            bool ret = false;
            WebClient wc = new WebClient();
            Stream st = null;
            StreamReader sr = null;

            try
            {
                // With no advertisement URL configured, the method returns false without touching
                // the network.
                if (_itemValue.AdvertisementSdtURL.Length <= 0)
                {
                    return ret;
                }

                st = wc.OpenRead(_itemValue.AdvertisementSdtURL);
                Encoding enc = Encoding.GetEncoding("unicode");
                sr = new StreamReader(st, enc);
                StringReader strr = new StringReader(sr.ReadToEnd());

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(strr);//広告のXMLこれを解析して使う

                #region 国追加したので、処理を追加する

                //国区分で見るところが分かる
                #region 要件：　中国の開発
                //1)XMLファイルで、CHの情報を追加する
                //2)CH判断の時、CHのNodeからもらった情報関数に使う
                string Node_AreaInfo = Node_Version_Default;
                bool versionEncodeFlg = false;
                // Built with ReadMode as well, unlike the version check, and this method uses
                // DecodeHashUnLimit instead of DecodeHash.
                AESCryptographyManager cManager = new AESCryptographyManager(3, _itemValue.ReadMode);

                switch (SharedInstance.CountryDestinationType)
                {
                    case SystemAdmin.CountryDestinationTypes.System:
                        Node_AreaInfo = Node_AreaInfo_P;
                        versionEncodeFlg = true;
                        break;
                    case SystemAdmin.CountryDestinationTypes.Global:
                        if (!_itemValue.CountryIsCh)
                        {
                            Node_AreaInfo = Node_AreaInfo_G;
                        }
                        else
                        {
                            Node_AreaInfo = Node_AreaInfo_CH;
                        }
                        versionEncodeFlg = true;
                        break;
                    case SystemAdmin.CountryDestinationTypes.Japan:
                        Node_AreaInfo = Node_AreaInfo_J;
                        versionEncodeFlg = true;
                        break;
                }

                #endregion
                #endregion

                //広告情報を取得
                int getDate = int.Parse(doc.SelectSingleNode(Node_AreaInfo + Node_LastUpdated).InnerText);
                //リンク先取得
                XmlNode nodeAdURL = doc.SelectSingleNode(Node_AreaInfo + Node_NotifyURL);

                // The link URL is decoded whenever its node exists and is non-empty, regardless of
                // versionEncodeFlg; a missing node leaves GotoAdBrowserURL unchanged.
                if (nodeAdURL != null)
                {
                    if (nodeAdURL.InnerText.Length > 0)
                    {
                        _itemValue.GotoAdBrowserURL = cManager.DecodeHashUnLimit(nodeAdURL.InnerText);
                    }
                }

                XmlNode nodeToolMessage_E = doc.SelectSingleNode(Node_AreaInfo + Node_ToolMessage_E);
                XmlNode nodeToolMessage_J = doc.SelectSingleNode(Node_AreaInfo + Node_ToolMessage_J);
                XmlNode nodeToolMessage_CH = doc.SelectSingleNode(Node_AreaInfo + Node_ToolMessage_CH);
                // Unlike the link node, a missing message node throws here, which ends in a false
                // result.
                string getToolMessage_E = nodeToolMessage_E.InnerText;
                string getToolMessage_J = nodeToolMessage_J.InnerText;
                string getToolMessage_CH = nodeToolMessage_CH.InnerText;

                if (versionEncodeFlg)
                {
                    // Empty messages are not decoded, so the previous text for that language stays
                    // in place.
                    if (getToolMessage_E != "")
                        _itemValue.AdMessage_E = cManager.DecodeHashUnLimit(getToolMessage_E);
                    if (getToolMessage_J != "")
                        _itemValue.AdMessage_J = cManager.DecodeHashUnLimit(getToolMessage_J);
                    if (getToolMessage_CH != "")
                        _itemValue.AdMessage_CH = cManager.DecodeHashUnLimit(getToolMessage_CH);

                    // Literal backslash-n sequences from the XML become real line breaks for
                    // display.
                    _itemValue.AdMessage_E = _itemValue.AdMessage_E.Replace("\\n", "\n");
                    _itemValue.AdMessage_J = _itemValue.AdMessage_J.Replace("\\n", "\n");
                    _itemValue.AdMessage_CH = _itemValue.AdMessage_CH.Replace("\\n", "\n");
                }

                // getDate comes from the LastUpdated node parsed as an int; a missing node or
                // non-numeric text has already thrown, giving false. pcTime 0 means nothing was
                // seen yet, and any smaller stored value than the XML's counts as new.
                if (pcTime == 0 || pcTime < getDate)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure is reported as "no new advertisement".
                ret = false;
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (st != null)
                {
                    st.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// 開きたい広告をダウンロードしブラウザで開く
        /// それに使うURLを事前に探しておく
        /// </summary>
        public void OpenAdvertiseBrowser()
        {
            // Opens the link only if NewAdCheck stored an absolute http or https URL; otherwise
            // nothing happens.
            if (!IsWebUrl(_itemValue.GotoAdBrowserURL))
            {
                return;
            }
            Process.Start(_itemValue.GotoAdBrowserURL);
        }

        /// <summary>オプション設定内容を保存
        /// </summary>
        public void SaveOptionNowTime()
        {
            // Today's date as yyyyMMdd digits, parsed to an int so it can be compared with the
            // XML's LastUpdated value in NewAdCheck.
            var year = DateTime.Now.ToString("yyyyMMdd");

            //最後見た日を更新する
            _optionData.Advertisement = int.Parse(year);
            //個人設定ファイルの更新
            OptionData.Save(SharedInstance.AppDataPath);
        }

        /// <summary>予約ポート</summary>
        /// <param name="modelType">0:rec, 1:cam</param>
        /// <param name="portNo">ポート番号</param>
        /// <param name="httpsState">https使用状態</param>
        /// <returns>判定</returns>
        public bool IsReservedPort(int modelType, int portNo, bool httpsState)
        {
            // modelType 0 selects the rec lists and every other value the cam lists; httpsState
            // then chooses between the http and https reserved-port lists. A non-zero result from
            // CheckParam.ProtocolPortNum counts as reserved.
            bool ret = false;
            if (modelType == 0)// rec
            {
                if (!httpsState) // http
                {
                    if (CheckParam.ProtocolPortNum(portNo, SystemAdmin.SaCommonDefine.GetReservedPort_RecHttp()) != 0)
                    {
                        ret = true;
                    }
                }
                else // https
                {
                    if (CheckParam.ProtocolPortNum(portNo, SystemAdmin.SaCommonDefine.GetReservedPort_RecHttps()) != 0)
                    {
                        ret = true;
                    }
                }
            }
            else // cam
            {
                if (!httpsState) // http
                {
                    if (CheckParam.ProtocolPortNum(portNo, SystemAdmin.SaCommonDefine.GetReservedPort_CamHttp()) != 0)
                    {
                        ret = true;
                    }
                }
                else // https
                {
                    if (CheckParam.ProtocolPortNum(portNo, SystemAdmin.SaCommonDefine.GetReservedPort_CamHttps()) != 0)
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>同じIPアドレス・違うポートを登録する</summary>
        private bool IsUsePortCheck()
        {
            // Returns true only when a file named SameIPDifferentPort.txt exists on the current
            // user's desktop.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string checkFile = "SameIPDifferentPort.txt";

            if (File.Exists(System.IO.Path.Combine(path, checkFile)))
            {
                return true;
            }
            return false;
        }

        /// <summary>操作ログ出力(ウィンドウオープン時)</summary>
        /// <param name="winName">ウィンドウ名</param>
        /// <param name="method">メソッド名</param>
        /// <returns>なし</returns>
        public void LogWinOpen(string winName, string method)
        {
            // Writes an INFO entry carrying the window and method names with the text "opened";
            // the other fields are empty.
            SharedInstance.AppLog.Write(
                AppLogCtrl.LogLevel.INFO,
                "",
                "",
                winName,
                method,
                "opened",
                "",
                "");
        }

        /// <summary>操作ログ出力(ウィンドウクローズ時)</summary>
        /// <param name="winName">ウィンドウ名</param>
        /// <param name="method">メソッド名</param>
        /// <returns>なし</returns>
        public void LogWinClose(string winName, string method)
        {
            // Same as LogWinOpen, but the entry text is "closed".
            SharedInstance.AppLog.Write(
                AppLogCtrl.LogLevel.INFO,
                "",
                "",
                winName,
                method,
                "closed",
                "",
                "");
        }

        /// <summary>全ページのヘルプ(マニュアル)を開く
        /// </summary>
        public bool OpenManual()
        {
            // Language "ENG" gets MobileNotificationTool.pdf and any other language gets the
            // Japanese-named PDF; both branches overwrite the initial file name.
            string installedManualName = "MobileNotificationTool";
            string installedManualNameAld = "モバイル通知ツール";
            string language = Utility.GetInstalledLanguage();

            string manualFileName = installedManualName + ".pdf";
            if (language == "ENG")
            {
                manualFileName = installedManualName + ".pdf";
            }
            else
            {
                manualFileName = installedManualNameAld + ".pdf";
            }

            // ファイルの絶対パスを生成
            string manualPath =
                System.IO.Path.Combine(
                    System.IO.Path.Combine(SharedInstance.DataPath, "Manual"),
                    manualFileName
                );

            // Returns false when the PDF is missing from the Manual folder under DataPath or
            // Process.Start throws; otherwise the file is opened through its shell association and
            // the method returns true.
            try
            {
                if (File.Exists(manualPath))
                {
                    Process.Start(manualPath);
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>機器情報取得処理</summary>
        /// <param name="mac">機器情報を取得するために、機器MACアドレス情報を入れるパラメータ</param>
        /// <returns>機器情報結果</returns>
        private DataTable GeviceTypeInfo(string mac)
        {
            try
            {
                // Single quotes in mac are doubled before it is embedded in the SQL literal. The
                // result holds every t_machines column for matching rows, and is empty if no row
                // matches.
                DataTable deviceDataTable = new DataTable();
                ((SQLiteAccess)SingletonHelper.Instance.ReadOnlyDbAccess).SelectDB(deviceDataTable, "select *  from t_machines where macAdress = '" + mac.Replace("'", "''") + "'");
                return deviceDataTable;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERR, MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                        "", MethodBase.GetCurrentMethod().Name, "機器情報取得の時異常発生", ex.Message, ex.StackTrace, "");
                // On any error the failure is logged and null is returned, so callers must check
                // for null as well as for an empty table.
                return null;
            }
        }

        /// <summary>LAN関連の個人設定を更新</summary>
        public void UpdatePCNicData()
        {
            // With no adapters found, the method returns before changing or saving any settings.
            NetworkCardDataClass networkCardData = new NetworkCardDataClass();

            if (networkCardData.NicList.Count == 0)
            {
                return;
            }

            // 以前使っていたポートが存在したらそちらを使う
            NetworkInterfaceInfo nicInfo = networkCardData.GetNicInfo(_optionData.NicMacAddr);

            // If the previously used adapter is gone, the first listed one is used and its MAC is
            // stored hyphen-separated. Wireless is set true when that adapter is not wired, but
            // never reset to false here.
            if (nicInfo == null)
            {
                // 以前使っていたポートが存在しないので初期値で取得する

                nicInfo = networkCardData.NicList[0];   // 最初に見つかったアダプタの情報

                // ほかのポートの情報を更新
                _optionData.NicMacAddr = ConvertMAC.ToString(nicInfo.MacAddr, "-");
                if (!nicInfo.WiredNicFlg)
                {
                    // 無線ポートのみの場合
                    _optionData.Wireless = true;

                }
            }

            _optionData.NicNumber = nicInfo.NicNo;          // アダプタ番号      

            _itemValue.MyIPAddr = nicInfo.IPv4Address;             // IPアドレス
            _itemValue.MySubnet = nicInfo.SubnetMask;              // サブネットマスク
            _itemValue.MyGateway = nicInfo.GatewayAddress;           // ゲートウェイ

            _itemValue.IpAutoStartIP = _itemValue.MyIPAddr;        // IPアドレス比較用
            _itemValue.IpAutoSubNet = ConvertIp.ToString(_itemValue.MySubnet);     // サブネットマスク比較用
            // Gateway used when settings are applied automatically, stored as text for later
            // comparison.
            _itemValue.IpAutoGateway = ConvertIp.ToString(GetGatewayAddrByAutoApply());   // デフォルトゲートウェイ

            int subnetMask = _itemValue.MySubnet;                     //自分のPCのNICのサブネットマスク
            byte[] ip = ConvertIp.ToByteArray(_itemValue.MyIPAddr);
            byte[] subnet = ConvertIp.ToByteArray(_itemValue.MySubnet);
            byte[] startIp = new byte[ip.Length];
            int ipSettableMin;
            int ipSettableMax;

            for (int i = 0; i < ip.Length; i++)
            {
                startIp[i] = (byte)(ip[i] & subnet[i]);      //開始IP作成
            }
            int tmpSubnet = (int)(((~subnetMask & 0xff000000L) >> 24) | ((~subnetMask & 0xff0000) >> 8) | ((~subnetMask & 0xff00) << 8) | ((~subnetMask & 0xff) << 24));

            // Masks with no more than one host position (tmpSubnet 0 or 1) leave no settable
            // range, so both bounds become 0.
            if (tmpSubnet <= 1)
            {
                ipSettableMin = 0;
                ipSettableMax = 0;
            }
            else
            {
                // Min is the network address plus one; max is the network address plus tmpSubnet
                // minus one. With a /24 mask the last octets run from 1 to 254.
                ipSettableMin = ConvertIp.ToInt(startIp);
                ipSettableMin = System.Net.IPAddress.HostToNetworkOrder(ipSettableMin);
                ipSettableMin++;

                ipSettableMax = ConvertIp.ToInt(startIp);
                ipSettableMax = System.Net.IPAddress.HostToNetworkOrder(ipSettableMax);
                ipSettableMax = ipSettableMax + tmpSubnet - 1;

                // Takes the address after the PC's own one, wrapping to min past max; for example,
                // own octet 254 gives 255, which exceeds max and wraps to 1.
                int myVal = System.Net.IPAddress.NetworkToHostOrder(_itemValue.IpAutoStartIP);
                myVal++;
                if (myVal > ipSettableMax)
                {
                    myVal = ipSettableMin;
                }
                // Converted back to the stored byte order before being kept as the initial
                // comparison IP.
                myVal = System.Net.IPAddress.HostToNetworkOrder(myVal);

                _itemValue.IpAutoStartIP = myVal;                //IPアドレス比較用の初期ctrlのIP
            }

            //IPを指定可能範囲をチェック、IPを比較先としてリードだけ。
            _itemValue.IPSettableMin = ipSettableMin;   //開始IP
            _itemValue.IPSettableMax = ipSettableMax;   //終了IP

            // ネットワークデータの更新
            OptionData.Save(SharedInstance.AppDataPath);
        }

        #region 一時登録デバイス関連処理
        /// <summary>一時登録されたデバイスリストから指定したデバイスの情報のリストを生成する</summary>
        /// <param name="idList">対象デバイスIDリスト</param>
        /// <returns>対象デバイス情報リスト</returns>
        public List<TargetDeviceInfo> MakeTargetDeviceListForTmp(List<int> idList)
        {
            List<TargetDeviceInfo> targetDeviceInfoList = new List<TargetDeviceInfo>();
            foreach (int devId in idList)
            {
                // Each id must be a key in _tmpDevDataDic, or the lookup throws. Output follows
                // idList order, and duplicate ids give duplicate entries.
                DevSettingData devSettingData = _tmpDevDataDic[devId];
                targetDeviceInfoList.Add(MakeTargetDeviceInfo(devSettingData));
            }

            return targetDeviceInfoList;
        }
        #endregion

        #region 証明書有効期間取得
        /// <summary>証明書有効期間取得
        /// </summary>
        /// <returns>項目データリスト</returns>
        public List<ViewItemData> GetItemData_SenuInfoData()
        {
            // Returns two items, 10043 and 10044, holding the certificate validity values from
            // OptionData.
            List<ViewItemData> listRet = new List<ViewItemData>();
            ViewItemData item = new ViewItemData();

            item.ItemID = 10043;
            item.Value = OptionData.CertificateValid;
            listRet.Add(item);

            // A new instance is needed here; reusing the first one would overwrite the item
            // already added to the list.
            item = new ViewItemData();
            item.ItemID = 10044;
            item.Value = OptionData.CertificateValidTime;
            listRet.Add(item);

            return listRet;
        }
        #endregion        
    }
}
