/*
 * Turns device scan results into progress text for the user and writes them back into the
 * console's setting data for each device. GetProgressMessage splits a device's result code into a
 * class and a detail, then picks a localized word for the detail. Once the device reaches DevEnd,
 * it writes status, error code, certificate warnings, notification switches and registration flags
 * into the matching entry of _tmpDevDataDic or DevDataDic, then calls SetDevDataState.
 * GetReworkProgressMessage adds a numbered step prefix for the multi-step network rework codes and
 * can mark a step as successful. MininumCopyDevSettingData copies a fixed set of identity and
 * network fields between setting rows. The remaining helpers derive a gateway address, build a
 * desktop log folder path, open a folder in Explorer and check the installed Excel version.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Data;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Data.OleDb;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Acw = Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        #region プロテクテッド メソッド

        /// ************************************
        /// <summary>
        /// デバイスの情報を設定データに最低限必要な項目だけコピーします。
        /// </summary>
        /// <param name="destDevData">設定テーブル行</param>
        /// <param name="originDevData">設定テーブル行</param>
        /// ************************************
        public void MininumCopyDevSettingData(ref DevSettingData destDevData, DevSettingData originDevData)
        {
            // One scratch value is reused for every property: each GetItemValue call reads into it
            // and the next SetItemValue writes it to the destination, so each get/set pair must
            // stay together and in this order.
            object v = null;

            //MACアドレス
            originDevData.GetItemValue(DevSettingData.DeviceProperty.MacAddrText, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.MacAddrText, v);
            //デバイスタイプ
            originDevData.GetItemValue(DevSettingData.DeviceProperty.DevTypeText, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.DevTypeText, v);
            //HTTPポート
            originDevData.GetItemValue(DevSettingData.DeviceProperty.HttpPort, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.HttpPort, v);
            //プロトコルポート
            originDevData.GetItemValue(DevSettingData.DeviceProperty.ProtPort, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.ProtPort, v);
            //型式
            originDevData.GetItemValue(DevSettingData.DeviceProperty.ModelName, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.ModelName, v);
            //製造番号
            originDevData.GetItemValue(DevSettingData.DeviceProperty.SerialNo, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.SerialNo, v);
            // SupportedLevel is read from the destination row, not the source, so the destination
            // must already carry its level before this copy. For level 2 the copied serial number
            // is also mirrored into the UpdateUserLevel2 item with an empty before-value.
            if (destDevData.SupportedLevel == 2)
            {
                destDevData.SetItemValue(DevSettingData.DeviceProperty.UpdateUserLevel2SerialNo, v);
                destDevData.SetItemBeforeValue(DevSettingData.DeviceProperty.UpdateUserLevel2SerialNo, string.Empty);
            }

            //ソフトウェアバージョン
            originDevData.GetItemValue(DevSettingData.DeviceProperty.SoftVer, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.SoftVer, v);
            // Same level-2 mirroring as for the serial number, this time using the software
            // version still held in the scratch value.
            if (destDevData.SupportedLevel == 2)
            {
                destDevData.SetItemValue(DevSettingData.DeviceProperty.UpdateUserLevel2SoftVer, v);
                destDevData.SetItemBeforeValue(DevSettingData.DeviceProperty.UpdateUserLevel2SoftVer, string.Empty);
            }
            //機器表示名
            originDevData.GetItemValue(DevSettingData.DeviceProperty.DevName, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.DevName, v);
            //位置情報
            originDevData.GetItemValue(DevSettingData.DeviceProperty.Location, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.Location, v);
            //管理用情報
            originDevData.GetItemValue(DevSettingData.DeviceProperty.Info, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.Info, v);

            //IPアドレス情報 ※これらの設定を正常に読み込めない旧型機器は参照されない場合があります。
            if (destDevData.InfoIpAddress != null)
            {
                //ローカルクラスのため、クリアせず、Cloneで中身を上書きする
                destDevData.InfoIpAddress = originDevData.InfoIpAddress.Clone();
            }
            else
            {
                // When the destination has no IP info object yet, it gets a new empty InfoIpAddr
                // and the source's IP info is not copied. When it already has one, the source's
                // object is cloned in instead.
                destDevData.InfoIpAddress = new InfoIpAddr();
            }
            // Fills the destination's IP info from the destination itself, passing its ModelType
            // for both type arguments. It runs after the clone or creation above, so it always
            // receives a non-null InfoIpAddress.
            GetIpAddressInfo(destDevData, destDevData.InfoIpAddress, destDevData.ModelType, destDevData.ModelType);

            //日時情報(起動時)
            originDevData.GetItemValue(DevSettingData.DeviceProperty.BaseTime, ref v);
            destDevData.SetItemValue(DevSettingData.DeviceProperty.BaseTime, v);

            // Error, authentication and HTTPS states are plain fields rather than items, so they
            // are copied directly without before-values or change flags.
            destDevData.DeviceError = originDevData.DeviceError;
            destDevData.UserAuthState = originDevData.UserAuthState;
            destDevData.HttpsState = originDevData.HttpsState;

            #region recorder check
            // Recorders get fixed control defaults. Each item has its value and before-value set
            // to the same constant and its change flag cleared, so after the copy the current and
            // before values are equal.
            if (destDevData.ModelType == eDeviceType.Recorder)
            {
                destDevData.SetItemValue(DevSettingData.DeviceProperty.ControlMode, (int)0);
                destDevData.SetItemBeforeValue(DevSettingData.DeviceProperty.ControlMode, (int)0);
                destDevData.ClearValueChangeFlag(DevSettingData.DeviceProperty.ControlMode);

                ModelRecorder model = (ModelRecorder)destDevData.ModelNo;
                if (DeviceInfoBasic.IsModelRecorderNx(model) || DeviceInfoBasic.IsModelDecoder(model))
                {
                    destDevData.SetItemValue(DevSettingData.DeviceProperty.ApplicationControlIPAddress, "0.0.0.0");
                    destDevData.SetItemBeforeValue(DevSettingData.DeviceProperty.ApplicationControlIPAddress, "0.0.0.0");
                    destDevData.ClearValueChangeFlag(DevSettingData.DeviceProperty.ApplicationControlIPAddress);
                    destDevData.SetItemValue(DevSettingData.DeviceProperty.Preset2AppCtrlIPAddress, "0.0.0.0");
                    destDevData.SetItemBeforeValue(DevSettingData.DeviceProperty.Preset2AppCtrlIPAddress, "0.0.0.0");
                    destDevData.ClearValueChangeFlag(DevSettingData.DeviceProperty.Preset2AppCtrlIPAddress);
                    destDevData.SetItemValue(DevSettingData.DeviceProperty.RecorderAuth, 1);
                    destDevData.SetItemBeforeValue(DevSettingData.DeviceProperty.RecorderAuth, 1);
                    destDevData.ClearValueChangeFlag(DevSettingData.DeviceProperty.RecorderAuth);
                }
            }
            #endregion


            // デバイスページの色を白に戻す。
            SetDevDataState(destDevData);
        }

        /// ************************************
        /// <summary>
        /// 検出プログレスに表示する内容をステータスに合わせて編集します
        /// </summary>
        /// <param name="devInfo">検出した機器情報</param>
        /// <param name="isStateOk">処理状態</param>
        /// 
        /// <returns>メッセージ</returns>
        /// ************************************
        public string GetProgressMessage(TargetDeviceInfo devInfo, ref int isStateOk)
        {

            // sb collects the whole message. GetReworkProgressMessage may write a step prefix into
            // it before the detail switch appends its text, and the certificate-expiry check may
            // clear and replace it.
            StringBuilder sb = new StringBuilder();
            // isStateOk starts as Occured and moves to NotOccured only through the success gates,
            // a successful rework step, detail 28031 or the 5006 handling. The expiry check can
            // also set it to Certissuancewarning; callers read the final value through the ref
            // parameter.
            isStateOk = (int)WarningOccured.Occured;
            // These flags record which special handling a detail needs: a cleared status instead
            // of NG, IP-conflict or certificate error marking, or copying device info back while
            // its IP is changing. Only the DevEnd bookkeeping reads the status and error flags.
            bool isMessageTypeStatusClear = false;
            bool isMessageTypeIpDuplicate = false;
            bool isMessageTypeIpAddressChanging = false;
            bool isMessageTypeCertificateThreeEquipmentCertificateExpirationwarning = false;
            bool isMessageTypeCertificateExpiredNetWrokError = false;
            // Set when the detail is one of the success-like values; the success branch requires
            // both this and isOk.
            bool isResetNativeApp = false;
            // msgId stays 0 unless a detail case sets it. On a DevEnd failure it is stored as the
            // row's ErrorCode, so cases that leave it at 0 record error code 0.
            int msgId = 0;
            // Filled only by the generic fallback case; on a DevEnd failure it is stored as the
            // row's ErrorMessage, otherwise as an empty string.
            string resultCodeText = string.Empty;
            // Class and detail both come from the same devInfo.Result and are tested independently
            // by the two gates below.
            int resultClass = Utility.GetDllErrClass(devInfo.Result);
            int resultDetail = Utility.GetDllErrDetail(devInfo.Result);
            bool isOk = false;

            // First gate: the class must be one of the listed values. For example, class 200 with
            // detail 0 passes both gates and takes the success branch. Class 200 with detail 401
            // fails the second gate and gets the model-authentication word in the failure path.
            switch (resultClass)
            {
                case 200://成功
                case 3000://正常終、処理済み
                case 5000://内部エラー系
                case 13000://HTTPポート番号不正
                case 18000://内部成功系
                case 19000://内部失敗系
                case 25000://写真撮影エラー
                case 28000://旧型機器エラー系
                    isOk = true;
                    break;
                default:
                    break;
            }

            // Second gate: detail 0 or one of the base values listed for the class except 200. It
            // is evaluated even when the first gate failed, but only the combination of both
            // decides the branch.
            switch (resultDetail)
            {
                case 0:
                case 3000:
                case 5000:
                case 13000:
                case 18000:
                case 19000:
                case 25000:
                case 28000:
                    isResetNativeApp = true;
                    break;
                default:
                    break;
            }

            // If local protocol succeeded
            if (isOk && isResetNativeApp != false)
            {
                // Success branch. The completion word appears only once the device has reached
                // DevEnd; for intermediate states the message stays empty while work continues.
                isStateOk = (int)WarningOccured.NotOccured;

                if (devInfo.DeviceState == eProgressDeviceStates.DevEnd)
                {
                    sb.Append(WordCtrl.GetWord(WORDING_SID.ID11150001));
                }
                else
                {
                    sb.Clear();
                }

            }
            else
            {

                // For the rework classes 28017–28024 a '[ n / 8 ] word : ' prefix is written
                // first. A true return sets isOk, which suppresses the generic fallback text
                // below, but the detail switch still appends its own word after the prefix.
                if (GetReworkProgressMessage(devInfo, ref sb, ref isStateOk))
                {
                    isOk = true;
                }

                // Failure path: each detail maps to one localized word. The success-like details
                // and 5006 append nothing; 5006 is promoted to success later, at DevEnd. So a
                // failed class with detail 0 yields an empty message and, at DevEnd, an NG status
                // with error code 0.
                switch (resultDetail)
                {
                    case 0:
                    case 3000://内部エラー（異常終了）
                    case 5000://内部エラー（異常終了）
                    case 5006://MACアドレスは正常に取れたがIPアドレス帯域が違うと判断する
                    case 13000://内部エラー（異常終了）
                    case 18000:
                    case 19000:
                    case 25000:
                    case 28000:
                        break;

                    case 5059:
                        msgId = (int)WORDING_SID.ID11150037;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    // Model authentication failure (401 or 28004) and 403 set the IP-duplicate
                    // flag, so at DevEnd the row's DeviceError becomes IpAddressConflict.
                    case 401:
                    case 28004:
                        msgId = (int)WORDING_SID.ID11150006;
                        //401:型式認証失敗
                        //型式認証エラー返却
                        sb.Append(WordCtrl.GetWord(msgId));
                        //model auth failed
                        isMessageTypeIpDuplicate = true;
                        break;
                    case 403:
                        msgId = (int)WORDING_SID.ID11150017;
                        sb.Append(WordCtrl.GetWord(msgId));
                        isMessageTypeIpDuplicate = true;
                        break;
                    case 404://デバイスが見つからないのでタイムアウト
                        msgId = (int)WORDING_SID.ID11150016;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28027:
                        //型式認証成功
                        msgId = (int)WORDING_SID.ID11150009;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28028:
                        //型式認証不成功
                        msgId = (int)WORDING_SID.ID11150010;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 18004:
                        msgId = (int)WORDING_SID.ID11150008;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 3015:
                    case 25004://撮影対象のデバイスで無い
                        msgId = (int)WORDING_SID.ID11150007;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                     // 28049 and 5005 use the same word as 3015 and 25004 but also set the
                     // status-clear flag. At DevEnd their row status therefore becomes None with
                     // no error code, instead of NG.
                     case 28049://automatic registration machine
                        isMessageTypeStatusClear = true;
                        msgId = (int)WORDING_SID.ID11150007;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5005:
                        msgId = (int)WORDING_SID.ID11150007;
                        sb.Append(WordCtrl.GetWord(msgId));
                        isMessageTypeStatusClear = true;
                        break;
                    case 5007: // 機器側変更中の為 IPアドレス 取得失敗
                        msgId = (int)WORDING_SID.ID11150119;
                        sb.Append(WordCtrl.GetWord(msgId)); 
                        // The row is refreshed from devInfo through DeviceInfoToDevSettingData
                        // after the switch, whatever the device state.
                        isMessageTypeIpAddressChanging = true;
                        break;
                    case 5044: // 起動中
                        msgId = (int)WORDING_SID.ID11150082;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5035: // ネットワーク設定計算中
                        msgId = (int)WORDING_SID.ID11150058;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 3021://URL指定が不正で遷移できない
                        msgId = (int)WORDING_SID.ID11150109;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 3019://パラメータ値が機器情報と一致しない
                        msgId = (int)WORDING_SID.ID11150039;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 25011://ネットワーク設定計算中
                        msgId = (int)WORDING_SID.ID11150058;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28044:
                        //ethernet cut out
                        msgId = 0;
                        // Ethernet cut-out appends its word directly and leaves msgId at 0, so a
                        // DevEnd failure stores error code 0 for it.
                        sb.Append(WordCtrl.GetWord(WORDING_SID.ID11150015));
                        break;
                    case 28047:
                        msgId = (int)WORDING_SID.ID13500005;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // ImageCaptureModeChanged chooses between the two capture-mode words; detail
                    // 5060 below uses the same choice.
                    case 25018://写真撮影モードでない場合はエラーになる
                        //先に有効化するかどうか判断しなければならない
                        if (devInfo.ImageCaptureModeChanged)
                        {
                            msgId = (int)WORDING_SID.ID11150026;
                        }
                        else
                        {
                            msgId = (int)WORDING_SID.ID11150025;
                        }
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5004:
                        msgId = (int)WORDING_SID.ID11150017;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Sets the flag that makes the row's DeviceError Certissuancewarning at
                    // DevEnd.
                    case 28057:
                        isMessageTypeCertificateThreeEquipmentCertificateExpirationwarning = true;
                        msgId = (int)WORDING_SID.ID11150131;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break; 
                    // The expired-certificate word is a format string whose first placeholder gets
                    // the expiry date as yyyy/MM/dd. Its flag makes the row's DeviceError
                    // CertFailed at DevEnd.
                    case 28058:
                        isMessageTypeCertificateExpiredNetWrokError = true;
                        msgId = (int)WORDING_SID.ID11150132;
                        sb.Append(string.Format(WordCtrl.GetWord(msgId), devInfo.CertExpiratDate.ToString("yyyy/MM/dd")));
                        break;
                    case 3035://機種自動判別、シリアルNo.に一致するタイプなし
                        msgId = (int)WORDING_SID.ID11150020;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 2034://機種自動判別、シリアルNo.に一致するタイプなし
                        msgId = (int)WORDING_SID.ID11150110;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 2018://機種自動判別、シリアルNo.チェックNG〇
                        msgId = (int)WORDING_SID.ID11150111;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 2011://機種自動判別、シリアルNo.に一致するタイプなし
                    case 2013://機種自動判別、シリアルNo.に一致するタイプなし
                    case 2016://機種自動判別、シリアルNo.チェックNG〇
                    case 2022://機種自動判別、シリアルNo.チェックNG×
                        msgId = (int)WORDING_SID.ID11150112;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 2020://機種自動判別、シリアルNo.チェックNG？
                        msgId = (int)WORDING_SID.ID11150113;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28030://カメラIPアド重複??
                        msgId = (int)WORDING_SID.ID13080011;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28029://CCTV IPアド不正??
                        msgId = (int)WORDING_SID.ID13080013;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28031://カメラIPアド未設定??
                        // 28031 is the only detail in this switch that clears the warning state.
                        // Its word is kept as the message while the row is handled as a success at
                        // DevEnd, where a certificate-expiry warning can still replace it.
                        isStateOk = (int)WarningOccured.NotOccured;
                        msgId = (int)WORDING_SID.ID13080012;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5060://パラメータ値写真撮影モードでない場合はエラーになる
                        //先に有効化するかどうか判断しなければならない
                        if (devInfo.ImageCaptureModeChanged)
                        {
                            msgId = (int)WORDING_SID.ID11150026;
                        }
                        else
                        {
                            msgId = (int)WORDING_SID.ID11150025;
                        }
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28042:
                        msgId = (int)WORDING_SID.ID13120008;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 25003:
                        msgId = (int)WORDING_SID.ID11150123;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    #region ver1.0.1.3対応 メッセージ定義
                    case 28032://ネットワークカメラ数の設定が不正
                        //機種変更不可
                        //ネットワークカメラ数の設定が不正
                        msgId = (int)WORDING_SID.ID11150011;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28033://IPカメラ数より接続台数が大きくなった
                        //機種変更不可
                        //IPカメラ数より接続台数が大きくなった
                        msgId = (int)WORDING_SID.ID11150012;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28034://周辺機器のIP アドレスがループバックアドレスだった
                        //機種変更不可
                        msgId = (int)WORDING_SID.ID11150013;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28035://プライマリサーバIPアドレスがIPv4ロ-カルアドレスだった
                        //機種変更不可
                        msgId = (int)WORDING_SID.ID11150138;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28045://周辺機器に無効なIPアドレスが設定されている
                        //機種変更不可
                        msgId = (int)WORDING_SID.ID11150118;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 5034:
                        msgId = (int)WORDING_SID.ID11150061;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5057:

                        msgId = (int)WORDING_SID.ID11150114;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5082:

                        msgId = (int)WORDING_SID.ID13600016;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 5010:

                        msgId = (int)WORDING_SID.ID140000110; // hm-086DW
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28037://ネットワークカメラが接続数に達してもう追加できない
                        //機種変更不可

                        msgId = (int)WORDING_SID.ID11150028;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // 28036 and 28038, like 28039 and 28040 below, all share ID11150030.
                    case 28036://周辺機器の接続台数に未設定があった
                    case 28038://周辺機器が規定数を超えて接続されている
                        //機種変更不可
                        msgId = (int)WORDING_SID.ID11150030;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28039://端末側IP設定情報の不整合
                        //機種変更不可
                        //端末側IP設定情報の不整合

                        msgId = (int)WORDING_SID.ID11150030;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28040://機種変更不可
                        //機種変更不可
                        msgId = (int)WORDING_SID.ID11150030;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 28041://周辺機器の接続台数にカメラ数より小さかった
                        //機種変更不可
                        //周辺機器にネットワークカメラが設定されている
                        msgId = (int)WORDING_SID.ID11150028;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 5009:
                        msgId = (int)WORDING_SID.ID11150069;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 5058://権限なし
                        msgId = (int)WORDING_SID.ID11150089;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 5017://機種変更不可
                        msgId = (int)WORDING_SID.ID11150074;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    // 28043 uses the same word as 403 and 5004 but, unlike 403, does not set the
                    // IP-duplicate flag, so DeviceError is not changed to IpAddressConflict.
                    case 28043://IP重複した
                        //IP重複した

                        msgId = (int)WORDING_SID.ID11150017;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 25016://指定した機器が存在しない
                        msgId = (int)WORDING_SID.ID11150115;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 25017://画像取得失敗
                        msgId = (int)WORDING_SID.ID11150116;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                    case 28046://WV-SF438/WV-SW438/WV-SFN480/WV-SFV480/WV-SFV481/WV-SPN530/WV-SPN531 情報反映失敗
                        msgId = (int)WORDING_SID.ID13170010;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;

                          // Loopback used
                    case 28010:
                        msgId = (int)WORDING_SID.ID13600801;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                      // DHCP setup failed
                    case 28024:
                        msgId = (int)WORDING_SID.ID13600802;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Scan failed because IP setup failed
                    case 5061: case 5062: case 5063: case 5064: case 5065:
                    case 5066: case 5067: case 5068: case 5069: case 5070:
                    case 5071: case 5072: case 5073: case 5074: case 5075:
                    case 5076: case 5077: case 5078: case 5079: case 5080:
                    case 5081: 
                    case 28022: 
                        msgId = (int)WORDING_SID.ID13600803;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // (Restart)Setting IP
                    case 28021:
                        msgId = (int)WORDING_SID.ID13600804;
                        sb.Append(WordCtrl.GetWord(msgId));
                        // A nonzero ResultExt is appended in parentheses, for example ResultExt 3
                        // gives ' (3)' after the word; 0 appends nothing.
                        if (devInfo.ResultExt != 0)
                        {
                            sb.Append(String.Format(" ({0})", devInfo.ResultExt));
                        }
                        break;
                    // (Restart)Wait for re-launch
                    case 28026: case 28051:
                        msgId = (int)WORDING_SID.ID13600805;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Re-activating this program
                    case 28052:
                        msgId = (int)WORDING_SID.ID13600806;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Resetting network settings
                    case 28007:
                        msgId = (int)WORDING_SID.ID13600829;
                        sb.Append(WordCtrl.GetWord(msgId));
                        // Same ResultExt suffix rule as for 28021.
                        if (devInfo.ResultExt != 0)
                        {
                            sb.Append(String.Format(" ({0})", devInfo.ResultExt));
                        }
                        break;
                    // (Restart)Reset Network Setting:error
                    case 28008:

                        // For 28008 the word is chosen by ResultExt and then used as a format
                        // string with ResultExt as its first argument. For example, ResultExt 205
                        // picks ID13600824 and formats 205 into it. ResultExt 0 sets msgId to 0,
                        // and any value not listed falls to ID13600830.
                        switch (devInfo.ResultExt)
                        {
                            case 100:
                                { msgId = (int)WORDING_SID.ID13600813; }
                                break;
                            case 501:
                                { msgId = (int)WORDING_SID.ID13600814; }
                                break;

                            case 910:
                                { msgId = (int)WORDING_SID.ID13600816; }
                                break;

                            case 911:
                                { msgId = (int)WORDING_SID.ID13600817; }
                                break;

                            case 999:
                                { msgId = (int)WORDING_SID.ID13600818; }
                                break;

                            case 101:
                                { msgId = (int)WORDING_SID.ID13600815; }
                                break;

                            case 0:
                                { msgId = 0; }
                                break;

                            case 200:
                                {  msgId = (int)WORDING_SID.ID13600819; }
                                break;
                            case 201:
                                { msgId = (int)WORDING_SID.ID13600820; }
                                break;
                            case 202:
                                { msgId = (int)WORDING_SID.ID13600821; }
                                break;
                            case 203:
                                { msgId = (int)WORDING_SID.ID13600822; }
                                break;
                            case 204:
                                { msgId = (int)WORDING_SID.ID13600823; }
                                break;
                            case 205:
                                { msgId = (int)WORDING_SID.ID13600824; }
                                break;
                            case 206:
                                { msgId = (int)WORDING_SID.ID13600825; }
                                break;
                            case 207:
                                { msgId = (int)WORDING_SID.ID13600826; }
                                break;
                            case 208:
                            case 209:
                            case 210:
                                { msgId = (int)WORDING_SID.ID13600827;}
                                break;

                            // A ResultExt of 28008 reuses the word shown for detail 28007.
                            case 28008:
                                { msgId = (int)WORDING_SID.ID13600829; }
                                break;

                            default:
                                { msgId = (int)WORDING_SID.ID13600830; }
                                break;
                        }

                        // Skips the append when ResultExt 0 left msgId at 0, so no word and no
                        // format call happen for that case.
                        if (msgId != 0)
                        {
                            sb.Append(String.Format(WordCtrl.GetWord(msgId), devInfo.ResultExt));
                        }
                        break;
                    case 28016: case 28017: case 28054:
                        msgId = (int)WORDING_SID.ID13600807;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // ただいまRestartを処理しています・・・
                    case 28011:
                        msgId = (int)WORDING_SID.ID13600808;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Restartis already processed.
                    case 28013:
                        msgId = (int)WORDING_SID.ID13600809;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Change permission for gateway
                    case 28025: case 28056:
                        msgId = (int)WORDING_SID.ID13600810;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // HaveでていないMACAddress [xx:xx:xx:xx:xx:xx]
                    case 28014: case 28015:
                        msgId = (int)WORDING_SID.ID13600811;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Cannot Change maintenance port
                    case 28050:
                        msgId = (int)WORDING_SID.ID11150124;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Cannot Change maintenance port because of occupied
                    case 5083:
                        msgId = (int)WORDING_SID.ID11150125;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    // Cannot Change maintenance port because of improper value
                    case 5084:
                        // Like 28049 and 5005, this sets the status-clear flag, so at DevEnd the
                        // row gets status None rather than NG.
                        isMessageTypeStatusClear = true;
                        msgId = (int)WORDING_SID.ID11150126;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28059:

                        msgId = (int)WORDING_SID.ID140000014;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                    case 28060:
                        msgId = (int)WORDING_SID.ID140000015;
                        sb.Append(WordCtrl.GetWord(msgId));
                        break;
                        #endregion
                    // Any unlisted detail produces text only at DevEnd and only when neither the
                    // gates nor a rework step set isOk. The text is ID11150017 plus the full
                    // result in hexadecimal; for example, a Result of 305419896 gives '
                    // [code:12345678]', which is also saved as ErrorMessage.
                    default:
                        // OKの場合、一瞬DevEndになることがあるのでそれは除く
                        if (devInfo.DeviceState == eProgressDeviceStates.DevEnd)
                        {
                            if (isOk == false)
                            {
                                msgId = (int)WORDING_SID.ID11150017;
                                resultCodeText = string.Format(" [code:{0:X}]", devInfo.Result);
                                sb.Append(WordCtrl.GetWord(msgId));
                                sb.Append(resultCodeText);
                            }
                        }
                        break;
                }
            }

            //メッセージ設定
            if (isMessageTypeIpAddressChanging)
            {
                // Runs only for detail 5007, at any device state, before the DevEnd bookkeeping
                // below.
                DeviceInfoToDevSettingData(devInfo);
            }
            
            // 一端正常終了で返ってきているので再取得する。

            if (devInfo.DeviceState == eProgressDeviceStates.DevEnd)
            {
                // The row is looked up first in _tmpDevDataDic and only then in DevDataDic, so a
                // temporary row with the same Id wins. If neither holds the Id, no setting data
                // changes and only the message is returned.
                DevSettingData targetDevData = null;
                if (_tmpDevDataDic.ContainsKey(devInfo.Id))
                {
                    targetDevData = _tmpDevDataDic[devInfo.Id];
                }
                else if (DevDataDic.ContainsKey(devInfo.Id))
                {
                    targetDevData = DevDataDic[devInfo.Id];
                }

                if (targetDevData != null)
                {
                    if (isStateOk == (int)WarningOccured.NotOccured)
                    {
                        // Success bookkeeping: status OK, error code and message cleared. An
                        // IP-conflict DeviceError or any of the three certificate DeviceError
                        // values is reset to None; other DeviceError values are kept.
                        targetDevData.SetItemValue(DevSettingData.DeviceProperty.Status, (int)DevStatus.Ok);
                        if (targetDevData.DeviceError == (int)InnerErrorType.IpAddressConflict) // 1-2-2-2  IPアドレスが重複したデバイスが検出されました。=>色を白にする
                        {
                            targetDevData.DeviceError = (int)InnerErrorType.None;
                        }

                        if (targetDevData.DeviceError == (int)InnerErrorType.Certissuancewarning || targetDevData.DeviceError == (int)InnerErrorType.CertFailed || targetDevData.DeviceError == (int)InnerErrorType.Certexpirationwarning)
                        {
                            targetDevData.DeviceError = (int)InnerErrorType.None;
                        }

                        targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorCode, 0);
                        targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorMessage, string.Empty);

                        //旧型のデバイスの場合、情報を取得できたとしても、フェールオーバー情報は取らない
                        if (DeviceInfoBasic.IsModelRecorderNx((ModelRecorder)devInfo.ModelNo) && devInfo.DevType == eDeviceType.Recorder)
                        {
                            // Failover state is copied only for NX recorder models whose device
                            // type is Recorder; other rows keep their previous FailOverState.
                            targetDevData.FailOverState = devInfo.FailOverState;
                        }
                        // 期限切れメッセージを追加
                        if (devInfo.CertExpiratDate != DateTime.MinValue)
                        {
                            // The expiry warning needs a known expiry date, not DateTime.MinValue,
                            // and the CertificateValidTime option turned on.
                            if (_optionData.CertificateValidTime == true)
                            {
                                // 機器証明書の更新日を算出
                                DateTime DateNow;
                                double CertExpiratDays;
                                // Days are counted from today's midnight. A certificate expiring
                                // 12 days after today at 18:00 gives 12.75, which passes the
                                // 30-day test and is shown as 12 after the int cast. A past date
                                // gives a negative count and also takes this branch.
                                DateNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                                CertExpiratDays = (devInfo.CertExpiratDate - DateNow).TotalDays;
                                if (CertExpiratDays <= 30)
                                {
                                    msgId = (int)WORDING_SID.ID11150130; // 機器の証明書の有効期限が近づきました。(&1)： 機器証明書の有効期限まであと &2日 
                                    targetDevData.DeviceError = (int)InnerErrorType.Certexpirationwarning;
                                    targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorCode, msgId);
                                    // The whole message built so far is replaced by the expiry
                                    // warning, formatted with the date and whole days. The state
                                    // becomes Certissuancewarning, and the row's ErrorCode is this
                                    // warning's id.
                                    sb.Clear();
                                    sb.Append(String.Format(WordCtrl.GetWord(msgId), devInfo.CertExpiratDate.ToString("yyyy/MM/dd"), (int)CertExpiratDays));
                                    isStateOk = (int)WarningOccured.Certissuancewarning;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Failure bookkeeping: unless the detail asked for a cleared status, the
                        // row gets NG, the chosen msgId as ErrorCode and the fallback code text,
                        // often empty, as ErrorMessage.
                        if (isMessageTypeStatusClear == false)
                        {
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.Status, (int)DevStatus.Ng);
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorCode, msgId);
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorMessage, resultCodeText);

                            if (isMessageTypeIpDuplicate)
                            {
                                // 1-2-2-2  IPアドレスが重複したデバイスが検出されました。=>色をオレンジにする
                                targetDevData.DeviceError = (int)InnerErrorType.IpAddressConflict;
                            }
                            // The certificate flags are checked after the IP-duplicate flag and
                            // would win over it, but each detail case sets at most one of these
                            // flags.
                            if (isMessageTypeCertificateThreeEquipmentCertificateExpirationwarning) // 機器証明書の有効期限が近づきました。
                            {
                                targetDevData.DeviceError = (int)InnerErrorType.Certissuancewarning;
                            }
                            else if (isMessageTypeCertificateExpiredNetWrokError) // 機器証明書が期限切れの為、[有効な証明書か確認する]が無効になっています
                            {
                                targetDevData.DeviceError = (int)InnerErrorType.CertFailed;
                            }

                        }
                        else
                        {
                            // Status-clear details leave the row neutral: status None, error code
                            // 0 and no error text.
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.Status, (int)DevStatus.None);
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorCode, 0);
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.ErrorMessage, string.Empty);
                        }
                    }

                    // The expiry date is stored on the row whenever it is known, for both success
                    // and failure results.
                    if (devInfo.CertExpiratDate > DateTime.MinValue)
                    {
                        // 機器設定の場合表示
                        targetDevData.SetItemValue(DevSettingData.DeviceProperty.CertExpiratDate, devInfo.CertExpiratDate);
                    }

                    #region HTTPS通知オンオフと登録状態の取得

                    // Everything here runs inside one try. A failure of the notification query or
                    // the registration lookup is logged and swallowed, so SetDevDataState still
                    // runs and the message is still returned.
                    try
                    {
                        // IPアドレス帯域が違う場合も成功として扱う
                        if (resultDetail == 5006)
                        {
                            // Detail 5006 is turned into a success here. The completion word is
                            // appended after any text already built, the state becomes NotOccured
                            // and the status OK, overriding the NG set above. The error code and
                            // message written earlier are 0 and empty because 5006 sets neither,
                            // and the queries below then run.
                            if (devInfo.DeviceState == eProgressDeviceStates.DevEnd)
                            {
                                sb.Append(WordCtrl.GetWord(WORDING_SID.ID11150001));
                            }
                            else
                            {
                                sb.Clear();
                            }
                            isStateOk = (int)WarningOccured.NotOccured;
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.Status, (int)DevStatus.Ok);
                        }

                        // 成功の場合httpsの状態を取る
                        if (isStateOk == (int)WarningOccured.NotOccured)
                        {
                            // Only successful results query the device. The row's HTTPS state is
                            // passed along with the device's IP, HTTP port and credentials, all as
                            // strings.
                            bool isHttpsOn = targetDevData.HttpsState;
                            string isdhcpIpAddress = devInfo.IpAddress.ToString();
                            string isdhcpPort = devInfo.HttpPort.ToString();
                            string isdhcpus = devInfo.UserName;
                            string isdhcppass = devInfo.Password;
                            int isNoticeNetworkChange = 0;
                            // 通知のオンオフを取ってくる
                            if (HttpHelper.GetNoticeAlarmOnOff(isHttpsOn, isdhcpIpAddress, isdhcpPort, isdhcpus, isdhcppass))
                            {
                                isNoticeNetworkChange = 1;
                            }
                            else
                            {
                                isNoticeNetworkChange = 0;
                            }
                            // The one boolean from GetNoticeAlarmOnOff is written to both
                            // NoticeHttpsOnOff and NoticeAlarmOnOff, as 1 or 0.
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.NoticeHttpsOnOff, isNoticeNetworkChange);
                            targetDevData.SetItemValue(DevSettingData.DeviceProperty.NoticeAlarmOnOff, isNoticeNetworkChange);

                            //登録情報
                            DataTable SqlResult = MobileNotification.Model.MachineModel.SearchMachine(ConvertMAC.ToString(devInfo.MacAddr));
                            // Exactly one matching row for the MAC counts as registered. Null,
                            // zero rows or several rows all count as not registered, and
                            // SendStatus and RegistStatus are always set together.
                            if (SqlResult != null && SqlResult.Rows.Count == 1)
                            {
                                //登録有り
                                targetDevData.SetItemValue(DevSettingData.DeviceProperty.SendStatus, 1);
                                targetDevData.SetItemValue(DevSettingData.DeviceProperty.RegistStatus, 1);
                            }
                            else
                            {
                                //登録無し
                                targetDevData.SetItemValue(DevSettingData.DeviceProperty.SendStatus, 0);
                                targetDevData.SetItemValue(DevSettingData.DeviceProperty.RegistStatus, 0);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Logs at ERR level with the class and method names, the exception message
                        // and the stack trace, without rethrowing.
                        SharedInstance.AppLog.Write(
                            AppLogCtrl.LogLevel.ERR, 
                            MethodBase.GetCurrentMethod().DeclaringType.Name,
                            "", 
                            MethodBase.GetCurrentMethod().Name, 
                            "機器の検出", 
                            "異常発生", 
                            e.Message, 
                            e.StackTrace);
                    }
                    #endregion

                    // Reached only when a row was found, after all the status, error and
                    // notification items above have been written.
                    SetDevDataState(targetDevData);
                }
            }

            // The same text is stored on devInfo.Message and returned, so callers may use either.
            devInfo.Message = sb.ToString();
            return sb.ToString();

        }

        /// <summary>
        /// Handles only the rework classes 28017–28024; any other class returns false at once and
        /// leaves sb and isStateOk untouched. For a matching class it appends '[ step / 8 ] word :
        /// ' and returns true even if the detail reports a failure. The caller then appends the
        /// failure word after the colon.
        /// </summary>
        private bool GetReworkProgressMessage(TargetDeviceInfo devInfo, ref StringBuilder sb, ref int isStateOk)
        {
            int resultClass = Utility.GetDllErrClass(devInfo.Result);
            int resultDetail = Utility.GetDllErrDetail(devInfo.Result);


            switch (resultClass)
            {
                case 28017:
                case 28018:
                case 28019:
                case 28020:
                case 28021:
                case 28022:
                case 28023:
                case 28024:
                    break;
                default:
                    return false;
            }

            int msgId = 0;
            int boxIndex = 0;

            // Each class maps to a step index and a word. 28020 and 28021 share step index 4 and
            // one word, while 28018 and 28023 share a word at different steps. No class uses index
            // 0, so the displayed steps run from 2 to 8.
            switch (resultClass)
            {
                case 28017: // 相手側にorg_ipを設定
                    msgId = (int)WORDING_SID.ID13500002;
                    boxIndex = 1;
                    break;

                case 28018: // Hubに接続願います
                    msgId = (int)WORDING_SID.ID13070001;
                    boxIndex = 2;
                    break;

                case 28019: // Hubから外してください
                    msgId = (int)WORDING_SID.ID13080001;
                    boxIndex = 3;
                    break;

                case 28020: // フル設定を写しています
                    msgId = (int)WORDING_SID.ID13160001;
                    boxIndex = 4;
                    break;

                case 28021: // フル設定を写しています
                    msgId = (int)WORDING_SID.ID13160001;
                    boxIndex = 4;
                    break;

                case 28022: // 相手側にorg_ipを設定
                    msgId = (int)WORDING_SID.ID13500003;
                    boxIndex = 5;
                    break;

                case 28023: // Hubに接続願います
                    msgId = (int)WORDING_SID.ID13070001;
                    boxIndex = 6;
                    break;

                case 28024: // 接続を確認します
                    msgId = (int)WORDING_SID.ID13500004;
                    boxIndex = 7;
                    break;
            }

            // The step is boxIndex + 1 out of a fixed total of 8. For example, class 28019
            // (boxIndex 3) yields '[ 4 / 8 ] ' followed by its word and ' : '.
            sb.Append("[ ");
            sb.Append((boxIndex + 1).ToString());
            sb.Append(" / ");
            sb.Append("8");
            sb.Append(" ] ");
            sb.Append(WordCtrl.GetWord(msgId));
            sb.Append(" : ");

            // The success-like details mark the step as successful, and add the completion word
            // only at DevEnd; any other detail adds nothing here.
            switch (resultDetail)
            {
                case 0:
                case 3000:
                case 5000:
                case 13000:
                case 18000:
                case 19000:
                case 25000:
                case 28000:
                    if (devInfo.DeviceState == eProgressDeviceStates.DevEnd)
                    {
                        sb.Append(WordCtrl.GetWord(WORDING_SID.ID11150001));
                    }
                    isStateOk = (int)WarningOccured.NotOccured;
                    break;
                default:
                    break;
            }
            return true;
        }
        #endregion

        private int GetGatewayAddrByAutoApply()
        {

            // The gateway comes from _itemValue. The literal 00000000 in the test below is plain
            // decimal zero, so only an all-zero gateway triggers derivation.
            int tmpGateway = _itemValue.MyGateway;

            // ゲートウェイが未設定（0x00000000）の場合オートアプライパラメータ

            if (tmpGateway == 00000000)
            {

                //72  自分アドレスを得る 
                int myAddr = _itemValue.MyIPAddr;

                //73  Subnet MASKを得る 
                int mySubnet = _itemValue.MySubnet;

                //74  ゲートウェイアドレスは以下で求める 
                tmpGateway = (myAddr & mySubnet) | 16777216; // 0x01000000
            }

            // A derived gateway is the own address masked by the subnet, keeping the network part,
            // with bit 24 (0x01000000) set by OR. For example, a masked value of 0x0000ABCD
            // becomes 0x0100ABCD, and a value with that bit already set is unchanged.
            return tmpGateway;
        }
        /// <summary>
        /// "デスクトップ/ドーム TOOL/検出ログ"のフォルダパスを返します。
        /// </summary>
        /// <returns>デスクトップ/ドーム TOOL/検出ログ のフォルダパス</returns>
        public string GetDeskTopToolDir()
        {
            // Only builds the path: a localized folder-name word joined to the current user's
            // desktop folder. Nothing is created or checked here.
            string dirpath = string.Empty;
            //デフォルトのデスクトップ/ドーム TOOLにログがたまるようにする。このツールでは箇所を変更できない。ログははいているだけであり、取ってはいない。
            dirpath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                WordCtrl.GetWord(WORDING_SID.ID11100001));
            return dirpath;
        }

        /// <summary>
        /// パスのフォルダをエクスプローラーで開く。存在しない場合は開かない
        /// </summary>
        public void OpenExplorer()
        {
            // A path that is not an existing directory is skipped silently; Process.Start is given
            // the directory path itself.
            if (System.IO.Directory.Exists(_explorerOpenPath))
            {
                System.Diagnostics.Process.Start(_explorerOpenPath);
            }
            // The stored path is cleared in every case, so each path set before a call is used at
            // most once.
            _explorerOpenPath = string.Empty;
        }

        /// <summary>
        /// Excel2010があるか
        /// </summary>
        /// <returns></returns>
        private bool IsExistExcel2010()
        {
            // Microsoft Excelというアプリケーションの情報を取得する
            Type t = Type.GetTypeFromProgID("Excel.Application");
            // No registered Excel.Application ProgID is reported as false.
            if (t == null)
            {
                return false;
            }
            
            //Microsoft Excelをアクティブにする
            object obj = Activator.CreateInstance(t);
            // Activator.CreateInstance starts an Excel COM instance only so its version can be
            // read below.
            if (obj == null)
            {
                return false;
            }

            double verNum;
            // The Version property is read by late binding and parsed as a double; text that does
            // not parse returns false.
            if (!double.TryParse(obj.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, obj, null).ToString(), out verNum))
            {
                return false;
            }

            //バージョンが14以上であるか
            if (verNum >= 14.0)
            {
                // Version 14.0 or later returns true, so '16.0' gives true and '12.0' gives false.
                return true;
            }

            return false;
        }

    }
}
