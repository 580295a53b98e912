/*
 * Builds the column definitions for a data grid from the column IDs in _colIDList, producing one
 * DataGridCustomColumnData per ID in the same order. MakeColumnList walks the IDs, and a single
 * switch maps each ID to a factory method of this partial class. Device-property IDs mostly go
 * through MakeColumn_DevData, which receives the property's enum member name. IDs from the
 * session, record-data and lane enums each have their own Make...Column method. After the switch,
 * an optional dictionary overrides each column's width. The only instance state read is
 * _colIDList, and the only output is the caller's list variable, which is replaced by a new list.
 */
using System;
using System.Collections.Generic;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class DGDataManager
    {
        /// <summary>
        /// カラム情報のリストを作成する
        /// </summary>
        /// <param name="colDataList"></param>
        /// <param name="colWidthDic"></param>
        public void MakeColumnList(ref List<DataGridCustomColumnData> colDataList, Dictionary<int, double> colWidthDic = null)
        {
            // Because the parameter is ref, this line points the caller's own variable at a new
            // empty list. A list the caller passed in is neither cleared nor appended to; that
            // variable simply stops referring to it. The result therefore never carries entries
            // from an earlier call. Any other reference the caller kept to the old list still
            // shows that list's old contents.
            colDataList = new List<DataGridCustomColumnData>();
            // This variable is declared once outside the loop but reassigned at the top of every
            // pass, so nothing built for one ID carries over to the next. When an ID matches no
            // case, the object created before the switch is what gets added. That object is a bare
            // DataGridCustomColumnData whose ColumnName is the ID's digits; for example, an
            // unmatched ID 42 yields a column named "42".
            DataGridCustomColumnData dataGridColumnData = null;
            // The output order follows _colIDList exactly, so the nth ID produces the nth column.
            // An empty _colIDList leaves colDataList empty, and a null one makes the foreach throw
            // NullReferenceException. An ID listed twice produces two entries, because every pass
            // ends by adding whatever the switch produced, with no check for repeats.
            foreach (int id in this._colIDList)
            {
                // dataGridColumnDataを生成
                dataGridColumnData = new DataGridCustomColumnData();
                // カラム名設定
                dataGridColumnData.ColumnName = id.ToString();

                // 列IDに応じてDataGridColumnDataのプロパティに値を設定
                switch (id)
                {

                    /************************/
                    //メイン画面 - device view
                    /************************/

                    // DevSettingData.DeviceProperty.Device_Uniq_ID
                    case (int)DevSettingData.DeviceProperty.Device_Uniq_ID:
                        // Device_Uniq_ID, CheckBox, IpAddr and DeviceState are the only
                        // DeviceProperty cases with their own _DevData factory. Every other
                        // DeviceProperty case goes through the shared MakeColumn_DevData.
                        // Whichever factory runs, its result replaces the object created before
                        // the switch. The added entry therefore carries whatever ColumnName the
                        // factory set, not the ID string assigned above.
                        dataGridColumnData = this.MakeUniqIdColumn_DevData();
                        break;

                    // チェックボックス
                    case (int)DevSettingData.DeviceProperty.CheckBox:
                        // This is the _DevData checkbox factory. A separate MakeCheckBoxColumn
                        // serves EDeviceSeqCol.CheckBox further down, and which of the two runs
                        // depends only on which enum member's integer value the ID equals.
                        dataGridColumnData = this.MakeCheckBoxColumn_DevData();
                        break;

                    // IPアドレス
                    case (int)DevSettingData.DeviceProperty.IpAddr:
                        // This factory is separate from MakeIPaddrColumn and MakeIPaddrExColumn,
                        // which the EDeviceSeqCol address IDs use later in the switch.
                        dataGridColumnData = this.MakeIPaddrColumn_DevData();
                        break;

                    // デバイスステート
                    case (int)DevSettingData.DeviceProperty.DeviceState:
                        // This factory is chosen only for the DeviceProperty.DeviceState value.
                        // The EDeviceSeqCol.DeviceState and DeviceState_NoColName IDs below use
                        // MakeDeviceStateColumn and MakeDeviceStateNoColNameColumn instead.
                        dataGridColumnData = this.MakeDeviceStateColumn_DevData();
                        break;

                    // モデル名
                    case (int)DevSettingData.DeviceProperty.ModelName:
                        // Worked example: if _colIDList holds (int)DeviceProperty.ModelName,
                        // ToString on the enum member yields the string "ModelName", which is
                        // passed first, followed by the number and false. ModelName and Firmware
                        // are the only MakeColumn_DevData calls in this switch that pass false as
                        // the third argument; every other call passes true.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.ModelName.ToString(),
                            11140025, false);
                        break;

                    // ファームウェア
                    case (int)DevSettingData.DeviceProperty.Firmware:
                        // As with ModelName, ToString yields the member name, here "Firmware".
                        // Renaming an enum member therefore changes the string given to
                        // MakeColumn_DevData, even though the integer used to match the case stays
                        // the same.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Firmware.ToString(),
                            11130008, false);
                        break;

                    // 横ストリーミング配信ポート
                    case (int)DevSettingData.DeviceProperty.MJPEG_Streaming_UDP_PortNo:
                        // From here on, every DeviceProperty case has the same shape. The case
                        // label and the ToString call name the same enum member, and only the
                        // numeric argument changes from case to case. When adding a property, keep
                        // both references on the same member; otherwise the column is matched
                        // under one ID but built from another member's name.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MJPEG_Streaming_UDP_PortNo.ToString(),
                            11210001, true);
                        break;

                    // MJPEG画像配信パス２
                    case (int)DevSettingData.DeviceProperty.JPEG_file_transmission_Path_2:
                        // Path_2, Path_3 and Path_4 are three independent cases. Each is matched
                        // by its own integer, so a grid may request any subset of them in any
                        // order.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.JPEG_file_transmission_Path_2.ToString(),
                            11210002, true);
                        break;

                    // MJPEG画像配信パス3
                    case (int)DevSettingData.DeviceProperty.JPEG_file_transmission_Path_3:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.JPEG_file_transmission_Path_3.ToString(),
                            11210003, true);
                        break;

                    // MJPEG画像配信パス4
                    case (int)DevSettingData.DeviceProperty.JPEG_file_transmission_Path_4:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.JPEG_file_transmission_Path_4.ToString(),
                            11210004, true);
                        break;

                    // ライブ配信ポート
                    case (int)DevSettingData.DeviceProperty.H264_TCP_PortNo:
                        // Every case body here ends in break. C# does not allow control to fall
                        // from one non-empty case into the next, so the only way to share a body
                        // is to stack labels with no statements between them, as the EDeviceSeqCol
                        // section does further down.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.H264_TCP_PortNo.ToString(),
                            11210005, true);
                        break;

                    // ライブ配信データ保持最大時間[Sec]
                    case (int)DevSettingData.DeviceProperty.H264_MaxHoldTime:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.H264_MaxHoldTime.ToString(),
                            11210006, true);
                        break;

                    // ライブ配信データ保持最大フレーム数
                    case (int)DevSettingData.DeviceProperty.H264_MaxFrameNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.H264_MaxFrameNo.ToString(),
                            11210007, true);
                        break;

                    // ライブ配信Iフレーム先頭設定
                    case (int)DevSettingData.DeviceProperty.H264_FrameType:
                        // This numeric argument falls outside the run used by its neighbours. The
                        // switch does not depend on these values being ascending or contiguous;
                        // each is simply passed through to MakeColumn_DevData.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.H264_FrameType.ToString(),
                            11210017, true);
                        break;

                    // UPnP
                    case (int)DevSettingData.DeviceProperty.UPnP_Settings:
                        // UPnP_Settings and SIP_Settings are ordinary MakeColumn_DevData cases,
                        // built exactly like the port and path properties around them.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UPnP_Settings.ToString(),
                            11210008, true);
                        break;

                    // SIP
                    case (int)DevSettingData.DeviceProperty.SIP_Settings:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SIP_Settings.ToString(),
                            11210009, true);
                        break;

                    // グループ化
                    case (int)DevSettingData.DeviceProperty.Grouping:
                        // Grouping, TAG, the three Location_ members and Remarks are each matched
                        // independently. They share no state with one another inside this method.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Grouping.ToString(),
                            11210012, true);
                        break;

                    // タグ
                    case (int)DevSettingData.DeviceProperty.TAG:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.TAG.ToString(),
                            11210014, true);
                        break;

                    // 位置①
                    case (int)DevSettingData.DeviceProperty.Location_1:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Location_1.ToString(),
                            11210015, true);
                        break;

                    // 位置②
                    case (int)DevSettingData.DeviceProperty.Location_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Location_2.ToString(),
                            11210016, true);
                        break;

                    // 位置③
                    case (int)DevSettingData.DeviceProperty.Location_3:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Location_3.ToString(),
                            13100007, true);
                        break;

                    // 補足
                    case (int)DevSettingData.DeviceProperty.Remarks:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Remarks.ToString(),
                            11290001, true);
                        break;

                    // サブネットマスク１
                    case (int)DevSettingData.DeviceProperty.SubNet_1:
                        // The four SubNet_ cases and the four GateWay_ cases after them are
                        // separate properties with separate numeric arguments. Nothing in this
                        // method ties SubNet_n to GateWay_n.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SubNet_1.ToString(),
                            11290002, true);
                        break;

                    // サブネットマスク２
                    case (int)DevSettingData.DeviceProperty.SubNet_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SubNet_2.ToString(),
                            11300001, true);
                        break;

                    // サブネットマスク３
                    case (int)DevSettingData.DeviceProperty.SubNet_3:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SubNet_3.ToString(),
                            11320001, true);
                        break;

                    // サブネットマスク４
                    case (int)DevSettingData.DeviceProperty.SubNet_4:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SubNet_4.ToString(),
                            11320004, true);
                        break;

                    // ゲートウェイ１
                    case (int)DevSettingData.DeviceProperty.GateWay_1:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GateWay_1.ToString(),
                            11320007, true);
                        break;

                    // ゲートウェイ２
                    case (int)DevSettingData.DeviceProperty.GateWay_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GateWay_2.ToString(),
                            11320002, true);
                        break;

                    // ゲートウェイ３
                    case (int)DevSettingData.DeviceProperty.GateWay_3:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GateWay_3.ToString(),
                            11320005, true);
                        break;

                    // ゲートウェイ４
                    case (int)DevSettingData.DeviceProperty.GateWay_4:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GateWay_4.ToString(),
                            11320008, true);
                        break;

                    // 診断情報４８時間ログＵＰＬＯＡＤ設定
                    case (int)DevSettingData.DeviceProperty.System_Log_Upload_Level:
                        // System_Log_Upload_Level starts a block of communication-setting
                        // properties that follow the same one-call pattern as the rest of the
                        // DeviceProperty cases.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_Upload_Level.ToString(),
                            11330001, true);
                        break;

                    // 本体設定通信プロトコルバージョン
                    case (int)DevSettingData.DeviceProperty.Communication_Protocol_Ver:
                        // Communication_Protocol_Ver has an _Active counterpart a few cases below.
                        // The plain and _Active members are independent cases with their own enum
                        // values and numeric arguments, and this method never links one to the
                        // other.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Communication_Protocol_Ver.ToString(),
                            11330002, true);
                        break;

                    // 本体設定通信データ保持最大時間
                    case (int)DevSettingData.DeviceProperty.Device_Setting_Holding_MaxTime:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Device_Setting_Holding_MaxTime.ToString(),
                            11330003, true);
                        break;

                    // 本体設定通信ポート
                    case (int)DevSettingData.DeviceProperty.Device_Setting_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Device_Setting_PortNo.ToString(),
                            11330004, true);
                        break;

                    // 本体設定通信プロトコルバージョン（動作状態）
                    case (int)DevSettingData.DeviceProperty.Communication_Protocol_Ver_Active:
                        // The _Active member gets its own MakeColumn_DevData call, with the name
                        // "Communication_Protocol_Ver_Active". Listing only the plain ID in
                        // _colIDList does not bring in this column, or the reverse.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Communication_Protocol_Ver_Active.ToString(),
                            11330005, true);
                        break;

                    // 本体設定通信データ保持最大時間（動作状態）
                    case (int)DevSettingData.DeviceProperty.Device_Setting_Holding_MaxTime_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Device_Setting_Holding_MaxTime_Active.ToString(),
                            11330006, true);
                        break;

                    // 本体設定通信ポート（動作状態）
                    case (int)DevSettingData.DeviceProperty.Device_Setting_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Device_Setting_PortNo_Active.ToString(),
                            11330007, true);
                        break;

                    // 診断通信プロトコルバージョン
                    case (int)DevSettingData.DeviceProperty.System_Log_Protocol_Ver:
                        // The System_Log_ properties repeat the same trio as the Device_Setting_
                        // ones above: protocol version, holding time and port, each also with an
                        // _Active form.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_Protocol_Ver.ToString(),
                            11330008, true);
                        break;

                    // 診断通信データ保持最大時間
                    case (int)DevSettingData.DeviceProperty.System_Log_Holding_MaxTime:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_Holding_MaxTime.ToString(),
                            11330009, true);
                        break;

                    // 診断通信ポート
                    case (int)DevSettingData.DeviceProperty.System_Log_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_PortNo.ToString(),
                            11330010, true);
                        break;

                    // 診断通信プロトコルバージョン(動作状態)
                    case (int)DevSettingData.DeviceProperty.System_Log_Protocol_Ver_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_Protocol_Ver_Active.ToString(),
                            11330011, true);
                        break;

                    // 診断通信データ保持最大時間(動作状態)
                    case (int)DevSettingData.DeviceProperty.System_Log_Holding_MaxTime_Active:
                        // This numeric argument is out of sequence with the cases around it.
                        // Matching is by the label alone, so the argument has no bearing on which
                        // case is selected.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_Holding_MaxTime_Active.ToString(),
                            11330017, true);
                        break;

                    // 診断通信ポート(動作状態)
                    case (int)DevSettingData.DeviceProperty.System_Log_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.System_Log_PortNo_Active.ToString(),
                            11330012, true);
                        break;

                    // IEEE802.１x機能
                    case (int)DevSettingData.DeviceProperty.IEEE802_1X:
                        // IEEE802_1X is handled like any other boolean-free text property here;
                        // this method passes the member name, the number and true, and nothing
                        // more.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.IEEE802_1X.ToString(),
                            11330013, true);
                        break;

                    // UPnP(HTTP)
                    case (int)DevSettingData.DeviceProperty.UPnP_HTTP_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UPnP_HTTP_PortNo.ToString(),
                            11330014, true);
                        break;

                    // SIP設定SIPサーバポート
                    case (int)DevSettingData.DeviceProperty.Reg_SIP_PortNo:
                        // Reg_SIP_PortNo, UA_PortNo, H264_PortNo, JPEG_PortNo, Voice_PortNo and
                        // Text_PortNo each reappear below with an _Active suffix. The Japanese
                        // comments on the two forms read the same, so the enum member in the label
                        // is what distinguishes them.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Reg_SIP_PortNo.ToString(),
                            11330015, true);
                        break;

                    // SIP設定ユーザーエージェントポート
                    case (int)DevSettingData.DeviceProperty.UA_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UA_PortNo.ToString(),
                            11330016, true);
                        break;

                    // SIP設定H.264メディア送出ポート
                    case (int)DevSettingData.DeviceProperty.H264_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.H264_PortNo.ToString(),
                            11331001, true);
                        break;

                    // SIP設定MJPEGメディア送出ポート
                    case (int)DevSettingData.DeviceProperty.JPEG_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.JPEG_PortNo.ToString(),
                            11331002, true);
                        break;

                    // SIP設定電話メディア送出ポート
                    case (int)DevSettingData.DeviceProperty.Voice_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Voice_PortNo.ToString(),
                            11331003, true);
                        break;

                    // SIP設定テキスト送出ポート
                    case (int)DevSettingData.DeviceProperty.Text_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Text_PortNo.ToString(),
                            11331004, true);
                        break;

                    // SIP設定SIPサーバポート
                    case (int)DevSettingData.DeviceProperty.Reg_SIP_PortNo_Active:
                        // This is the first of the _Active port cases. Each one passes its own
                        // _Active member name to MakeColumn_DevData, so the two forms of a port
                        // end up with different names and numeric arguments.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Reg_SIP_PortNo_Active.ToString(),
                            11331005, true);
                        break;

                    // SIP設定ユーザーエージェントポート
                    case (int)DevSettingData.DeviceProperty.UA_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UA_PortNo_Active.ToString(),
                            11331006, true);
                        break;

                    // SIP設定H.264メディア送出ポート
                    case (int)DevSettingData.DeviceProperty.H264_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.H264_PortNo_Active.ToString(),
                            11331007, true);
                        break;

                    // SIP設定MJPEGメディア送出ポート
                    case (int)DevSettingData.DeviceProperty.JPEG_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.JPEG_PortNo_Active.ToString(),
                            11331008, true);
                        break;

                    // SIP設定電話メディア送出ポート
                    case (int)DevSettingData.DeviceProperty.Voice_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Voice_PortNo_Active.ToString(),
                            11331009, true);
                        break;

                    // SIP設定テキスト送出ポート
                    case (int)DevSettingData.DeviceProperty.Text_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Text_PortNo_Active.ToString(),
                            11331010, true);
                        break;

                    // SIP設定携帯への通知ポート
                    case (int)DevSettingData.DeviceProperty.NTF_PortNo:
                        // NTF_PortNo and NTF_Media_PortNo, along with their _Active forms, are
                        // four separate cases. Their numeric arguments are not in label order.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.NTF_PortNo.ToString(),
                            11331011, true);
                        break;

                    // SIP設定携帯への通知RTPポート
                    case (int)DevSettingData.DeviceProperty.NTF_Media_PortNo:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.NTF_Media_PortNo.ToString(),
                            11331017, true);
                        break;

                    // SIP設定携帯への通知ポート
                    case (int)DevSettingData.DeviceProperty.NTF_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.NTF_PortNo_Active.ToString(),
                            11331012, true);
                        break;

                    // SIP設定携帯への通知ポートRTPポート
                    case (int)DevSettingData.DeviceProperty.NTF_Media_PortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.NTF_Media_PortNo_Active.ToString(),
                            11331013, true);
                        break;

                    // SIP設定登録配信サーバ
                    case (int)DevSettingData.DeviceProperty.Registration_Server:
                        // Registration_Server, SIP_Server_1, SIP_Server_1_2 and SIP_Server_2 are
                        // plain MakeColumn_DevData cases, matched one to one.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Registration_Server.ToString(),
                            11331014, true);
                        break;

                    // SIPサーバパス１
                    case (int)DevSettingData.DeviceProperty.SIP_Server_1:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SIP_Server_1.ToString(),
                            11331015, true);
                        break;

                    // SIPサーバパス１２
                    case (int)DevSettingData.DeviceProperty.SIP_Server_1_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SIP_Server_1_2.ToString(),
                            11331016, true);
                        break;

                    // SIPサーバパス２
                    case (int)DevSettingData.DeviceProperty.SIP_Server_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SIP_Server_2.ToString(),
                            11332001, true);
                        break;

                    // User_Name has no descriptive comment of its own. It follows the same
                    // pattern, with "User_Name" as the first argument and true as the third.
                    case (int)DevSettingData.DeviceProperty.User_Name:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.User_Name.ToString(),
                            11332002, true);
                        break;

                    // パスワード
                    case (int)DevSettingData.DeviceProperty.Password:
                        // Nothing in this method treats Password differently from other
                        // properties; it gets the same MakeColumn_DevData call with true. By
                        // contrast, the EDeviceSeqCol section below has separate Password and
                        // Password_Hidden IDs with dedicated factories.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Password.ToString(),
                            11332003, true);
                        break;

                    // UPnP(HTTP)（動作状態）
                    case (int)DevSettingData.DeviceProperty.UPnP_HTTP_PortNo_Active:
                        // UPnP_HTTP_PortNo_Active sits here, well away from its plain form above.
                        // Case order in a switch has no effect on matching, so related members
                        // need not be adjacent.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UPnP_HTTP_PortNo_Active.ToString(),
                            11332004, true);
                        break;

                    // SIP設定SIPメッセージ送出ポート
                    case (int)DevSettingData.DeviceProperty.Reg_SIP_AdditionPortNo:
                        // Reg_SIP_AdditionPortNo and its _Active form are two independent cases,
                        // like the other port pairs.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Reg_SIP_AdditionPortNo.ToString(),
                            11332005, true);
                        break;

                    // SIP設定SIPメッセージ送出ポート（動作状態）
                    case (int)DevSettingData.DeviceProperty.Reg_SIP_AdditionPortNo_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Reg_SIP_AdditionPortNo_Active.ToString(),
                            11332006, true);
                        break;

                    // 本体設定格納フォルダパス
                    case (int)DevSettingData.DeviceProperty.JPEG_filePath:
                        // JPEG_filePath, Text_PortNo_2, UPnP_Avoid_Period and the MaxIPBook
                        // members each map to exactly one MakeColumn_DevData call.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.JPEG_filePath.ToString(),
                            11332007, true);
                        break;

                    // 本体設定テキスト送出ポート２
                    case (int)DevSettingData.DeviceProperty.Text_PortNo_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Text_PortNo_2.ToString(),
                            11332008, true);
                        break;

                    // 本体設定未登録カメラ要求回避期間
                    case (int)DevSettingData.DeviceProperty.UPnP_Avoid_Period:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UPnP_Avoid_Period.ToString(),
                            11332009, true);
                        break;

                    // 本体設定IPbookデータ個数
                    case (int)DevSettingData.DeviceProperty.MaxIPBook:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MaxIPBook.ToString(),
                            11332010, true);
                        break;

                    // 本体設定IPbookデータ個数（動作状態）
                    case (int)DevSettingData.DeviceProperty.MaxIPBook_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MaxIPBook_Active.ToString(),
                            11332011, true);
                        break;

                    // 本体設定IPbook格納フォルダパス
                    case (int)DevSettingData.DeviceProperty.IPBook_Path:
                        // IPBook_Path's numeric argument is out of sequence with the cases around
                        // it, and, like every argument here, it is only passed through.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.IPBook_Path.ToString(),
                            11332017, true);
                        break;

                    // 横未登録カメラ要求回避期間"[sec]"
                    case (int)DevSettingData.DeviceProperty.UPnP_Avoid_Period_Active:
                        // UPnP_Avoid_Period_Active is placed after IPBook_Path rather than next to
                        // UPnP_Avoid_Period. Placement is irrelevant to matching.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UPnP_Avoid_Period_Active.ToString(),
                            11332012, true);
                        break;

                    // ID
                    case (int)DevSettingData.DeviceProperty.ID:
                        // DeviceProperty.ID is a different enum member from
                        // EDeviceSeqCol.Device_User below, even though both carry the comment ID.
                        // Each is selected only by its own integer value.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.ID.ToString(),
                            11332013, true);
                        break;

                    // パスワード（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Password_Active:
                        // Password_Active and User_Name_Active are separate members from Password
                        // and User_Name. Each has its own case and passes its own _Active name.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Password_Active.ToString(),
                            11332014, true);
                        break;

                    // ID（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.User_Name_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.User_Name_Active.ToString(),
                            11332015, true);
                        break;

                    // 本体設定配信６(MJPEG)
                    case (int)DevSettingData.DeviceProperty.Path_Type06:
                        // Path_Type06 to Path_Type08 each pair with a GWAdd_ case immediately
                        // after. Their Port_ cases come later, and their MulticastAdd_ cases come
                        // near the end of the DeviceProperty section. Supporting another column
                        // for one of these types means adding another case here, because anything
                        // unmatched falls back to the bare placeholder column.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type06.ToString(),
                            11332016, true);
                        break;

                    // 本体設定GWアドレス 配信６(MJPEG)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type06:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type06.ToString(),
                            11333001, true);
                        break;

                    // 本体設定配信７(MJPEG)
                    case (int)DevSettingData.DeviceProperty.Path_Type07:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type07.ToString(),
                            11333002, true);
                        break;

                    // 本体設定GWアドレス 配信７(MJPEG)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type07:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type07.ToString(),
                            11333003, true);
                        break;

                    // 本体設定配信８(MJPEG)
                    case (int)DevSettingData.DeviceProperty.Path_Type08:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type08.ToString(),
                            11333004, true);
                        break;

                    // 本体設定GWアドレス 配信８(MJPEG)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type08:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type08.ToString(),
                            11333005, true);
                        break;

                    // 本体設定GWアドレス１
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_1:
                        // GatewayAdd_1 to GatewayAdd_4 are different members from the GateWay_1 to
                        // GateWay_4 cases above, and they have different numeric arguments. The
                        // similar names do not make them interchangeable IDs.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_1.ToString(),
                            11333006, true);
                        break;

                    // 本体設定GWアドレス２
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_2.ToString(),
                            11333007, true);
                        break;

                    // 本体設定GWアドレス３
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_3:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_3.ToString(),
                            11333008, true);
                        break;

                    // 本体設定GWアドレス４
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_4:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_4.ToString(),
                            11333009, true);
                        break;

                    // 本体設定GWアドレス１（動作状態）
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_1_Active:
                        // The four GatewayAdd_n_Active cases mirror the four plain ones. Their
                        // numeric arguments are not strictly ascending.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_1_Active.ToString(),
                            11333010, true);
                        break;

                    // 本体設定GWアドレス２（動作状態）
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_2_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_2_Active.ToString(),
                            11333011, true);
                        break;

                    // 本体設定GWアドレス３（動作状態）
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_3_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_3_Active.ToString(),
                            11333017, true);
                        break;

                    // 本体設定GWアドレス４（動作状態）
                    case (int)DevSettingData.DeviceProperty.GatewayAdd_4_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GatewayAdd_4_Active.ToString(),
                            11333012, true);
                        break;

                    // 本体設定経路アドレス
                    case (int)DevSettingData.DeviceProperty.MulticastAdd:
                        // MulticastAdd and MulticastAdd_Active are unnumbered members, distinct
                        // from the numbered MulticastAdd_TypeNN members handled further down.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd.ToString(),
                            11333013, true);
                        break;

                    // 本体設定経由アドレス（動作状態）
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Active.ToString(),
                            11333014, true);
                        break;

                    // 本体設定ポート［Type-06(MJPEG)］
                    case (int)DevSettingData.DeviceProperty.Port_Type06:
                        // Port_Type06 to Port_Type08 and their _Active forms make up six
                        // consecutive cases. The numeric arguments switch to a different range
                        // partway through these six.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Port_Type06.ToString(),
                            11333015, true);
                        break;

                    // 本体設定ポート［Type-07(MJPEG)］
                    case (int)DevSettingData.DeviceProperty.Port_Type07:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Port_Type07.ToString(),
                            11333016, true);
                        break;

                    // 本体設定ポート［Type-08(MJPEG)］
                    case (int)DevSettingData.DeviceProperty.Port_Type08:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Port_Type08.ToString(),
                            11230001, true);
                        break;

                    // 本体設定ポート［Type-06(MJPEG)］（動作状態）
                    case (int)DevSettingData.DeviceProperty.Port_Type06_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Port_Type06_Active.ToString(),
                            11230002, true);
                        break;

                    // 本体設定ポート［Type-07(MJPEG)］（動作状態）
                    case (int)DevSettingData.DeviceProperty.Port_Type07_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Port_Type07_Active.ToString(),
                            11230003, true);
                        break;

                    // 本体設定ポート［Type-08(MJPEG)］（動作状態）
                    case (int)DevSettingData.DeviceProperty.Port_Type08_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Port_Type08_Active.ToString(),
                            11230004, true);
                        break;

                    // UPnP_service_daemon_userpass has no descriptive comment. It is built like
                    // its neighbours, with the member name first and true last.
                    case (int)DevSettingData.DeviceProperty.UPnP_service_daemon_userpass:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.UPnP_service_daemon_userpass.ToString(),
                            11230005, true);
                        break;

                    // パス３（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type03_Active:
                        // Path_Type03_Active and Path_Type02_Active appear here, while the plain
                        // Path_Type03 and Path_Type02 cases come much later. The switch matches
                        // the same way regardless of where a case is placed.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type03_Active.ToString(),
                            11230006, true);
                        break;

                    // パス２（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type02_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type02_Active.ToString(),
                            11230007, true);
                        break;

                    // 配信５（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type05_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type05_Active.ToString(),
                            11230008, true);
                        break;

                    // 配信10（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type10_Active:
                        // Path_Type10_Active here and Path_Type10_Active_2 further down are two
                        // different members, each with its own case and numeric argument. A column
                        // list may contain either or both.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type10_Active.ToString(),
                            11230009, true);
                        break;

                    // 配信9(仮想機能)
                    case (int)DevSettingData.DeviceProperty.Path_Type09:
                        // Types 09 to 22 follow a repeating group of four: Path_TypeNN,
                        // GWAdd_TypeNN, and an _Active form of each. For Type10 the Path _Active
                        // case comes both earlier and again in _Active_2 form, which is why
                        // Path_Type10_Active_2 appears in this group.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type09.ToString(),
                            11230010, true);
                        break;

                    // GWアドレス 配信9
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type09:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type09.ToString(),
                            11230011, true);
                        break;

                    // 配信9(見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type09_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type09_Active.ToString(),
                            11230012, true);
                        break;

                    // 配信9（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type09_Active:
                        // This case passes the GWAdd_Type09_Active member name, so the column it
                        // produces is named after that member even though its numeric argument
                        // matches the previous case.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type09_Active.ToString(),
                            11230012, true);
                        break;

                    // 配信10(仮想機能)
                    case (int)DevSettingData.DeviceProperty.Path_Type10:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type10.ToString(),
                            11230013, true);
                        break;

                    // GWアドレス 配信10
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type10:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type10.ToString(),
                            11230014, true);
                        break;

                    // 配信10(見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type10_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type10_Active_2.ToString(),
                            11230015, true);
                        break;

                    // 配信10（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type10_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type10_Active.ToString(),
                            11230016, true);
                        break;

                    // パス１１
                    case (int)DevSettingData.DeviceProperty.Path_Type11:
                        // In the Type11 group the Path _Active case uses Path_Type11_Active, while
                        // Path_Type11_Active_2 is handled separately further down, with another
                        // numeric argument.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type11.ToString(),
                            11230017, true);
                        break;

                    // パス１１GW
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type11:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type11.ToString(),
                            11230018, true);
                        break;

                    // 配信11（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type11_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type11_Active.ToString(),
                            11230019, true);
                        break;

                    // 配信11（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type11_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type11_Active.ToString(),
                            11230020, true);
                        break;

                    // 配信12
                    case (int)DevSettingData.DeviceProperty.Path_Type12:
                        // From Type12 onward the numeric arguments move to another range. Each
                        // case still only needs its label and its ToString call to name the same
                        // member.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type12.ToString(),
                            11340002, true);
                        break;

                    // GWアドレス 配信12
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type12:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type12.ToString(),
                            11340003, true);
                        break;

                    // 配信12（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type12_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type12_Active.ToString(),
                            11340004, true);
                        break;

                    // 配信12（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type12_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type12_Active.ToString(),
                            11340005, true);
                        break;

                    // 配信13
                    case (int)DevSettingData.DeviceProperty.Path_Type13:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type13.ToString(),
                            11340006, true);
                        break;

                    // GWアドレス 配信13
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type13:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type13.ToString(),
                            11340008, true);
                        break;

                    // 配信13（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type13_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type13_Active.ToString(),
                            11340009, true);
                        break;

                    // 配信13（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type13_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type13_Active.ToString(),
                            11340010, true);
                        break;

                    // 配信14
                    case (int)DevSettingData.DeviceProperty.Path_Type14:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type14.ToString(),
                            11340011, true);
                        break;

                    // GWアドレス 配信14
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type14:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type14.ToString(),
                            11340012, true);
                        break;

                    // 配信14（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type14_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type14_Active.ToString(),
                            11340013, true);
                        break;

                    // 配信14（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type14_Active:
                        // Within a group, the numeric argument is allowed to jump to a different
                        // range, as it does here; only the label decides the match.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type14_Active.ToString(),
                            11240001, true);
                        break;

                    // 配信15
                    case (int)DevSettingData.DeviceProperty.Path_Type15:
                        // Path_Type15's numeric argument comes from yet another range. From the
                        // next case on, the Type15 to Type19 arguments continue in a sequence.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type15.ToString(),
                            13100015, true);
                        break;

                    // GWアドレス 配信15
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type15:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type15.ToString(),
                            11250001, true);
                        break;

                    // 配信15（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type15_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type15_Active.ToString(),
                            11250002, true);
                        break;

                    // 配信15（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type15_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type15_Active.ToString(),
                            11250003, true);
                        break;

                    // 配信16
                    case (int)DevSettingData.DeviceProperty.Path_Type16:
                        // The Type16 to Type19 groups repeat the four-case layout, with numeric
                        // arguments rising by one from case to case.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type16.ToString(),
                            11250004, true);
                        break;

                    // GWアドレス 配信16
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type16:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type16.ToString(),
                            11250005, true);
                        break;

                    // 配信16（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type16_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type16_Active.ToString(),
                            11250006, true);
                        break;

                    // 配信16（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type16_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type16_Active.ToString(),
                            11250007, true);
                        break;

                    // 配信17
                    case (int)DevSettingData.DeviceProperty.Path_Type17:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type17.ToString(),
                            11250008, true);
                        break;

                    // GWアドレス 配信17
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type17:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type17.ToString(),
                            11250009, true);
                        break;

                    // 配信17（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type17_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type17_Active.ToString(),
                            11250010, true);
                        break;

                    // 配信17（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type17_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type17_Active.ToString(),
                            11250011, true);
                        break;

                    // 配信18
                    case (int)DevSettingData.DeviceProperty.Path_Type18:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type18.ToString(),
                            11250012, true);
                        break;

                    // GWアドレス 配信18
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type18:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type18.ToString(),
                            11250013, true);
                        break;

                    // 配信18（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type18_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type18_Active.ToString(),
                            11250014, true);
                        break;

                    // 配信18（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type18_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type18_Active.ToString(),
                            11250015, true);
                        break;

                    // 配信19
                    case (int)DevSettingData.DeviceProperty.Path_Type19:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type19.ToString(),
                            11250016, true);
                        break;

                    // GWアドレス 配信19
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type19:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type19.ToString(),
                            11250017, true);
                        break;

                    // 配信19（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type19_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type19_Active.ToString(),
                            11250018, true);
                        break;

                    // 配信19（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type19_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type19_Active.ToString(),
                            11250019, true);
                        break;

                    // 配信20
                    case (int)DevSettingData.DeviceProperty.Path_Type20:
                        // The Type20 to Type22 groups continue the same four-case layout, with
                        // their numeric arguments in a new range.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type20.ToString(),
                            11260001, true);
                        break;

                    // GWアドレス 配信20
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type20:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type20.ToString(),
                            11260002, true);
                        break;

                    // 配信20（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type20_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type20_Active.ToString(),
                            11260003, true);
                        break;

                    // 配信20（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type20_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type20_Active.ToString(),
                            11260004, true);
                        break;

                    // 配信21
                    case (int)DevSettingData.DeviceProperty.Path_Type21:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type21.ToString(),
                            11260005, true);
                        break;

                    // GWアドレス 配信21
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type21:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type21.ToString(),
                            11260006, true);
                        break;

                    // 配信21（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type21_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type21_Active.ToString(),
                            11260007, true);
                        break;

                    // 配信21（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type21_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type21_Active.ToString(),
                            11260008, true);
                        break;

                    // 配信22
                    case (int)DevSettingData.DeviceProperty.Path_Type22:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type22.ToString(),
                            11260009, true);
                        break;

                    // GWアドレス 配信22
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type22:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type22.ToString(),
                            11260010, true);
                        break;

                    // 配信22（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type22_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type22_Active.ToString(),
                            11260011, true);
                        break;

                    // 配信22（GWアドレス見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.GWAdd_Type22_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.GWAdd_Type22_Active.ToString(),
                            11260012, true);
                        break;

                    // マルチキャストアドレス 配信10
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type10:
                        // MulticastAdd_Type10 to MulticastAdd_Type22 form one run of thirteen
                        // cases, with numeric arguments rising by one from case to case. For
                        // example, Type10 takes the first value of the run and Type22 takes a
                        // value twelve higher.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type10.ToString(),
                            11260013, true);
                        break;

                    // マルチキャストアドレス 配信11
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type11:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type11.ToString(),
                            11260014, true);
                        break;

                    // マルチキャストアドレス 配信12
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type12:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type12.ToString(),
                            11260015, true);
                        break;

                    // マルチキャストアドレス 配信13
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type13:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type13.ToString(),
                            11260016, true);
                        break;

                    // マルチキャストアドレス 配信14
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type14:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type14.ToString(),
                            11260017, true);
                        break;

                    // マルチキャストアドレス 配信15
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type15:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type15.ToString(),
                            11260018, true);
                        break;

                    // マルチキャストアドレス 配信16
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type16:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type16.ToString(),
                            11260019, true);
                        break;

                    // マルチキャストアドレス 配信17
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type17:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type17.ToString(),
                            11260020, true);
                        break;

                    // マルチキャストアドレス 配信18
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type18:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type18.ToString(),
                            11260021, true);
                        break;

                    // マルチキャストアドレス 配信19
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type19:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type19.ToString(),
                            11260022, true);
                        break;

                    // マルチキャストアドレス 配信20
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type20:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type20.ToString(),
                            11260023, true);
                        break;

                    // マルチキャストアドレス 配信21
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type21:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type21.ToString(),
                            11260024, true);
                        break;

                    // マルチキャストアドレス 配信22
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type22:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type22.ToString(),
                            11260025, true);
                        break;

                    // マルチキャストアドレス 配信16（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type16_Active:
                        // Within MulticastAdd_Type10 to Type22, only Types 16 to 22 have an
                        // _Active case. These seven continue the numeric sequence directly after
                        // MulticastAdd_Type22.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type16_Active.ToString(),
                            11260026, true);
                        break;

                    // マルチキャストアドレス 配信17（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type17_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type17_Active.ToString(),
                            11260027, true);
                        break;

                    // マルチキャストアドレス 配信18（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type18_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type18_Active.ToString(),
                            11260028, true);
                        break;

                    // マルチキャストアドレス 配信19（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type19_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type19_Active.ToString(),
                            11260029, true);
                        break;

                    // マルチキャストアドレス 配信20（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type20_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type20_Active.ToString(),
                            11260030, true);
                        break;

                    // マルチキャストアドレス 配信21（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type21_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type21_Active.ToString(),
                            11260031, true);
                        break;

                    // マルチキャストアドレス 配信22（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type22_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type22_Active.ToString(),
                            11260032, true);
                        break;

                    // 配信11（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type11_Active_2:
                        // Path_Type11_Active_2 to Path_Type22_Active_2 are twelve consecutive
                        // cases, continuing the same ascending numeric sequence. Types 12 to 22
                        // also have a plain _Active member handled in the groups above; Type11 and
                        // Type10 have theirs handled elsewhere too.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type11_Active_2.ToString(),
                            11260033, true);
                        break;

                    // 配信12（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type12_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type12_Active_2.ToString(),
                            11260034, true);
                        break;

                    // 配信13（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type13_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type13_Active_2.ToString(),
                            11260035, true);
                        break;

                    // 配信14（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type14_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type14_Active_2.ToString(),
                            11260036, true);
                        break;

                    // 配信15（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type15_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type15_Active_2.ToString(),
                            11260037, true);
                        break;

                    // 配信16（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type16_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type16_Active_2.ToString(),
                            11260038, true);
                        break;

                    // 配信17（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type17_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type17_Active_2.ToString(),
                            11260039, true);
                        break;

                    // 配信18（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type18_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type18_Active_2.ToString(),
                            11260040, true);
                        break;

                    // 配信19（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type19_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type19_Active_2.ToString(),
                            11260041, true);
                        break;

                    // 配信20（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type20_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type20_Active_2.ToString(),
                            11260042, true);
                        break;

                    // 配信21（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type21_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type21_Active_2.ToString(),
                            11260043, true);
                        break;

                    // 配信22（見えていますという表記)
                    case (int)DevSettingData.DeviceProperty.Path_Type22_Active_2:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type22_Active_2.ToString(),
                            11260044, true);
                        break;

                    //本体設定配信１(UDP/唯一の単独マルチキャスト)
                    case (int)DevSettingData.DeviceProperty.Path_Type01:
                        // Path_Type01 and MulticastAdd_Type01, together with their _Active forms,
                        // make up four cases with sequential numeric arguments.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type01.ToString(),
                            11260045, true);
                        break;

                    //マルチキャストアドレス本体設定配信１(UDP/唯一の単独マルチキャスト)
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type01:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type01.ToString(),
                            11260046, true);
                        break;

                    //本体設定配信１(UDP/唯一の単独マルチキャスト)（見えていますという表記）
                    case (int)DevSettingData.DeviceProperty.Path_Type01_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type01_Active.ToString(),
                            11260047, true);
                        break;

                    //本体設定配信１(UDP/唯一の単独マルチキャスト)（見えていますという表記）
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type01_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type01_Active.ToString(),
                            11260048, true);
                        break;

                    //SIP設定SIPパス3利用(既定設定値：利用しない)
                    case (int)DevSettingData.DeviceProperty.Path_Type03:
                        // Path_Type03 and Path_Type02 are the plain forms of the _Active cases
                        // handled much earlier in the switch.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type03.ToString(),
                            11260049, true);
                        break;

                    //SIP設定SIPパス2利用(既定設定値：利用しない)
                    case (int)DevSettingData.DeviceProperty.Path_Type02:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Path_Type02.ToString(),
                            11260050, true);
                        break;

                    //SIP設定SDP情報§5.1②		利用(既定設定値：利用する)
                    case (int)DevSettingData.DeviceProperty.SDP_Attribute_05:
                        // SDP_Attribute_05 and SDP_Attribute_06 are built with MakeColumn_DevData
                        // like every other property in this section.
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SDP_Attribute_05.ToString(),
                            11260051, true);
                        break;

                    //SIP設定SDP情報§5.1①		利用(既定設定値：利用する)
                    case (int)DevSettingData.DeviceProperty.SDP_Attribute_06:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.SDP_Attribute_06.ToString(),
                            11260052, true);
                        break;

                    // Icon has no descriptive comment. It uses the common MakeColumn_DevData call
                    // with the name "Icon".
                    case (int)DevSettingData.DeviceProperty.Icon:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.Icon.ToString(),
                            11260053, true);
                        break;

                    // MICSTATE and MIC_VOLUME are passed by their member names exactly as written,
                    // "MICSTATE" and "MIC_VOLUME".
                    case (int)DevSettingData.DeviceProperty.MICSTATE:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MICSTATE.ToString(),
                            11260054, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MIC_VOLUME:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MIC_VOLUME.ToString(),
                            11260055, true);
                        break;

                    // MulticastAdd_Type02 to MulticastAdd_Type09 are eight cases with no
                    // descriptive comments. Their numeric arguments span three ranges, and the
                    // values are not evenly spaced.
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type02:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type02.ToString(),
                            11260056, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type03:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type03.ToString(),
                            11270001, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type04:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type04.ToString(),
                            11270002, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type05:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type05.ToString(),
                            11270004, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type06:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type06.ToString(),
                            11270005, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type07:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type07.ToString(),
                            11270006, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type08:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type08.ToString(),
                            11270007, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type09:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type09.ToString(),
                            11280001, true);
                        break;

                    // Only MulticastAdd_Type02 to Type06 have _Active cases among the low-numbered
                    // multicast members. This is the last DeviceProperty case in the switch.
                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type02_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type02_Active.ToString(),
                            11280002, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type03_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type03_Active.ToString(),
                            11280003, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type04_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type04_Active.ToString(),
                            11280004, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type05_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type05_Active.ToString(),
                            11280005, true);
                        break;

                    case (int)DevSettingData.DeviceProperty.MulticastAdd_Type06_Active:
                        dataGridColumnData = this.MakeColumn_DevData(DevSettingData.DeviceProperty.MulticastAdd_Type06_Active.ToString(),
                            11280006, true);
                        break;

                    //
                    // この下は別画面で使用のため新規追加
                    //

                    // ユニークID
                    case (int)SharedInstance.Session.EDeviceSeqCol.UniqId:
                        // From here on, case labels come from SharedInstance.Session.EDeviceSeqCol
                        // and other enums rather than DevSettingData.DeviceProperty. All of them
                        // share one switch on int, so C# requires every label's integer value to
                        // differ from every other label's, the DeviceProperty labels included. An
                        // enum value that collides with an existing label stops the build instead
                        // of silently choosing one case.
                        dataGridColumnData = this.MakeUniqIdColumn();
                        break;

                    // チェックボックス
                    case (int)SharedInstance.Session.EDeviceSeqCol.CheckBox:
                    // These stacked labels give CheckBox and the four path IDs (Type_03_Path,
                    // Type_11_Path, Type_12_Path and Type_13_Path) their columns from the same
                    // MakeCheckBoxColumn, which receives no argument telling it which ID it
                    // serves. Widths can still differ per ID, because the colWidthDic lookup below
                    // is keyed by the ID, not by the factory.
                    case (int)SharedInstance.Session.EDeviceSeqCol.Type_03_Path:
                    case (int)SharedInstance.Session.EDeviceSeqCol.Type_11_Path:
                    case (int)SharedInstance.Session.EDeviceSeqCol.Type_12_Path:
                    case (int)SharedInstance.Session.EDeviceSeqCol.Type_13_Path:
                        dataGridColumnData = this.MakeCheckBoxColumn();
                        break;

                    // IPアドレス①
                    case (int)SharedInstance.Session.EDeviceSeqCol.IPAddress_1:
                        // The factories cross over here: IPAddress_1 gets MakeIPaddrExColumn,
                        // while IPAddress gets MakeIPaddrColumn.
                        dataGridColumnData = this.MakeIPaddrExColumn();
                        break;

                    // IPアドレス②
                    case (int)SharedInstance.Session.EDeviceSeqCol.IPAddress:
                        dataGridColumnData = this.MakeIPaddrColumn();
                        break;

                    // カメラ状態
                    case (int)SharedInstance.Session.EDeviceSeqCol.MachineState:
                        dataGridColumnData = this.MakeMachineStateColumn();
                        break;

                    // モデル名
                    case (int)SharedInstance.Session.EDeviceSeqCol.ModelName:
                        dataGridColumnData = this.MakeModelNameColumn();
                        break;

                    // MACアドレス
                    case (int)SharedInstance.Session.EDeviceSeqCol.MacAddress:
                        dataGridColumnData = this.MakeMacAddrColumn();
                        break;

                    // サブネットマスク①
                    case (int)SharedInstance.Session.EDeviceSeqCol.Subnet_1:
                        // For subnets the pairing runs the other way: Subnet_1 uses
                        // MakeSubnetColumn, and Subnet uses MakeSubnetExColumn.
                        dataGridColumnData = this.MakeSubnetColumn();
                        break;

                    // サブネットマスク②
                    case (int)SharedInstance.Session.EDeviceSeqCol.Subnet:
                        dataGridColumnData = this.MakeSubnetExColumn();
                        break;

                    // デフォルトゲートウェイ①
                    case (int)SharedInstance.Session.EDeviceSeqCol.DefaultGateway_1:
                        // Gateways follow the subnet pairing, with DefaultGateway_1 using
                        // MakeGatewayColumn and DefaultGateway using MakeGatewayExColumn.
                        dataGridColumnData = this.MakeGatewayColumn();
                        break;

                    // デフォルトゲートウェイ②
                    case (int)SharedInstance.Session.EDeviceSeqCol.DefaultGateway:
                        dataGridColumnData = this.MakeGatewayExColumn();
                        break;

                    // PC側ポートIPアドレス
                    case (int)SharedInstance.Session.EDeviceSeqCol.IPaddressPC_Port:
                        // IPaddressPC_Port, SubnetMask_1 and Subnet_1_Ex each use their own PcPort
                        // factory. SubnetMask_1 and Subnet_1_Ex carry the same comment but reach
                        // different methods.
                        dataGridColumnData = this.MakeIpAddressPcPortColumn();
                        break;

                    // PC側ポートサブネットマスク
                    case (int)SharedInstance.Session.EDeviceSeqCol.SubnetMask_1:
                        dataGridColumnData = this.MakeSubnetPcPortColumn();
                        break;

                    // PC側ポートサブネットマスク
                    case (int)SharedInstance.Session.EDeviceSeqCol.Subnet_1_Ex:
                        dataGridColumnData = this.MakeSubnetPcPortExColumn();
                        break;

                    // HTTPポート
                    case (int)SharedInstance.Session.EDeviceSeqCol.HTTPportNumber:
                        // Four HTTP port IDs map to four factories: the plain and Ex forms, each
                        // with and without CH. Choosing between them depends only on which
                        // EDeviceSeqCol value is in _colIDList.
                        dataGridColumnData = this.MakeHTTPColumn();
                        break;

                    // HTTPポート チェックボックス付き
                    case (int)SharedInstance.Session.EDeviceSeqCol.HTTPportNumberCheck:
                        dataGridColumnData = this.MakeHTTPCHColumn();
                        break;

                    // HTTPポートex
                    case (int)SharedInstance.Session.EDeviceSeqCol.HTTPportNumber_Ex:
                        dataGridColumnData = this.MakeHTTPExColumn();
                        break;

                    // HTTPポートex チェックボックス付き
                    case (int)SharedInstance.Session.EDeviceSeqCol.HTTPportNumberCheck_Ex:
                        dataGridColumnData = this.MakeHTTPExCHColumn();
                        break;

                    // ID
                    case (int)SharedInstance.Session.EDeviceSeqCol.Device_User:
                        // Device_User and Device_User_Ex map to MakeUserNameColumn and
                        // MakeUserNameExColumn respectively.
                        dataGridColumnData = this.MakeUserNameColumn();
                        break;

                    // ID(消）
                    case (int)SharedInstance.Session.EDeviceSeqCol.Device_User_Ex:
                        dataGridColumnData = this.MakeUserNameExColumn();
                        break;

                    // パスワード
                    case (int)SharedInstance.Session.EDeviceSeqCol.Password:
                        // Password and Password_Hidden map to separate factories. Whatever differs
                        // between the two columns is decided inside those methods.
                        dataGridColumnData = this.MakePasswordColumn();
                        break;

                    // パスワード（非表示）
                    case (int)SharedInstance.Session.EDeviceSeqCol.Password_Hidden:
                        dataGridColumnData = this.MakePasswordHiddenColumn();
                        break;

                    // シリアルNO
                    case (int)SharedInstance.Session.EDeviceSeqCol.SerialNo:
                        // SerialNo has a counterpart, SerialNo_Before, which is served by
                        // MakeSerialNoHiddenColumn further down.
                        dataGridColumnData = this.MakeSerialNoColumn();
                        break;

                    // ファームウェアバージョン
                    case (int)SharedInstance.Session.EDeviceSeqCol.FirmVersion:
                    // FirmVersion and MicroSwVersion are stacked labels, so both get a column from
                    // MakeVersionColumn.
                    case (int)SharedInstance.Session.EDeviceSeqCol.MicroSwVersion:
                        dataGridColumnData = this.MakeVersionColumn();
                        break;

                    // ファームウェアバージョン表示変更前
                    case (int)SharedInstance.Session.EDeviceSeqCol.FirmVersion_Before:
                        // FirmVersion_Before uses MakeVersionBeforeColumn. The other _Before IDs
                        // further down use ...Hidden factories instead.
                        dataGridColumnData = this.MakeVersionBeforeColumn();
                        break;

                    // DNSサーバー
                    case (int)SharedInstance.Session.EDeviceSeqCol.DNSserver:
                        // The DNS and ConnectMode IDs each come as a plain and an _Ex form, mapped
                        // to matching plain and Ex factories.
                        dataGridColumnData = this.MakeDnsColumn();
                        break;

                    // DNSサーバー（消）
                    case (int)SharedInstance.Session.EDeviceSeqCol.DNSserver_Ex:
                        dataGridColumnData = this.MakeDnsExColumn();
                        break;

                    // 接続モード
                    case (int)SharedInstance.Session.EDeviceSeqCol.ConnectMode:
                        dataGridColumnData = this.MakeConnectModeColumn();
                        break;

                    // 接続モード（消）
                    case (int)SharedInstance.Session.EDeviceSeqCol.ConnectMode_Ex:
                        dataGridColumnData = this.MakeConnectModeExColumn();
                        break;

                    // 状態
                    case (int)SharedInstance.Session.EDeviceSeqCol.State:
                        // State, DeviceState and DeviceState_NoColName each have their own
                        // factory. None of them shares a factory with the
                        // DeviceProperty.DeviceState case near the top.
                        dataGridColumnData = this.MakeStateColumn();
                        break;

                    // デバイスステート
                    case (int)SharedInstance.Session.EDeviceSeqCol.DeviceState:
                        dataGridColumnData = this.MakeDeviceStateColumn();
                        break;

                    // デバイスステート（列名非表示）
                    case (int)SharedInstance.Session.EDeviceSeqCol.DeviceState_NoColName:
                        dataGridColumnData = this.MakeDeviceStateNoColNameColumn();
                        break;

                    // ファームウェア更新用状態
                    case (int)SharedInstance.Session.EDeviceSeqCol.FWUpDateState:
                        // FWUpDateState and the three Message IDs each map one to one onto a
                        // dedicated factory.
                        dataGridColumnData = this.MakeFWStateColumn();
                        break;

                    // メッセージ
                    case (int)SharedInstance.Session.EDeviceSeqCol.Message:
                        dataGridColumnData = this.MakeMessageColumn();
                        break;

                    // メッセージ赤表示
                    case (int)SharedInstance.Session.EDeviceSeqCol.Message_Red:
                        dataGridColumnData = this.MakeMessageRedColumn();
                        break;

                    // メッセージ（列名非表示）
                    case (int)SharedInstance.Session.EDeviceSeqCol.Message_NoColName:
                        dataGridColumnData = this.MakeMessageNoColNameColumn();
                        break;

                    // モデル番号
                    case (int)SharedInstance.Session.EDeviceSeqCol.ModelNo:
                        // ModelNo, DevType and IntegrateModel each get their own factory. ModelNo
                        // is a different ID from EDeviceSeqCol.ModelName and from
                        // DeviceProperty.ModelName.
                        dataGridColumnData = this.MakeModelNoColumn();
                        break;

                    // パーソナル端末への通知可否
                    case (int)SharedInstance.Session.EDeviceSeqCol.DevType:
                        dataGridColumnData = this.MakeDevTypeColumn();
                        break;

                    // 拡張／バージョン情報
                    case (int)SharedInstance.Session.EDeviceSeqCol.IntegrateModel:
                        dataGridColumnData = this.MakeIntegrateModelColumn();
                        break;

                    // HTTP通信状態
                    case (int)SharedInstance.Session.EDeviceSeqCol.HttpState:
                        // HttpState, Process, CameraTitle and Quantity each select a single
                        // dedicated factory.
                        dataGridColumnData = this.MakeHttpStateColumn();
                        break;

                    // プロセス
                    case (int)SharedInstance.Session.EDeviceSeqCol.Process:
                        dataGridColumnData = this.MakeProcessColumn();
                        break;

                    // カメラタイトル
                    case (int)SharedInstance.Session.EDeviceSeqCol.CameraTitle:
                        dataGridColumnData = this.MakeCamTitleColumn();
                        break;

                    // 数量
                    case (int)SharedInstance.Session.EDeviceSeqCol.Quantity:
                        dataGridColumnData = this.MakeQuantityColumn();
                        break;

                    // 現バージョン
                    case (int)SharedInstance.Session.EDeviceSeqCol.CurrentVersion:
                        // CurrentVersion uses MakeCurrentVersionColumn, and so does VersionInfo
                        // further down. The two IDs therefore produce columns from the same
                        // method.
                        dataGridColumnData = this.MakeCurrentVersionColumn();
                        break;

                    // 最新版
                    case (int)SharedInstance.Session.EDeviceSeqCol.LatestEdition:
                        dataGridColumnData = this.MakeLatestEditionColumn();
                        break;

                    // 開始時刻
                    case (int)SharedInstance.Session.EDeviceSeqCol.StartTime:
                        // StartTime, FinishTime and ProgressBarData each map to their own factory.
                        dataGridColumnData = this.MakeStartTimeColumn();
                        break;

                    // 完了時刻
                    case (int)SharedInstance.Session.EDeviceSeqCol.FinishTime:
                        dataGridColumnData = this.MakeFinishTimeColumn();
                        break;

                    // 進行状況
                    case (int)SharedInstance.Session.EDeviceSeqCol.ProgressBarData:
                        dataGridColumnData = this.MakeProgressBarColumn();
                        break;

                    // バージョン情報
                    case (int)SharedInstance.Session.EDeviceSeqCol.VersionInfo:
                        // VersionInfo reuses MakeCurrentVersionColumn instead of a factory of its
                        // own, so any change to that method affects both this ID and
                        // CurrentVersion.
                        dataGridColumnData = this.MakeCurrentVersionColumn();
                        break;

                    // 拡張子
                    case (int)SharedInstance.Session.EDeviceSeqCol.ExtAppName:
                        // ExtAppName has a dedicated factory.
                        dataGridColumnData = this.MakeExtAppNameColumn();
                        break;

                    // MACアドレス表示変更前
                    case (int)SharedInstance.Session.EDeviceSeqCol.MacAddress_Before:
                        // MacAddress_Before, CameraTitle_Before, SerialNo_Before,
                        // VersionInfo_Before and HTTPPortNumber_Before each map to a ...Hidden
                        // factory, not to the factory of their unsuffixed ID.
                        dataGridColumnData = this.MakeMacAddrHiddenColumn();
                        break;

                    // カメラタイトル表示変更前
                    case (int)SharedInstance.Session.EDeviceSeqCol.CameraTitle_Before:
                        dataGridColumnData = this.MakeCamTitleHiddenColumn();
                        break;

                    // シリアルNO表示変更前
                    case (int)SharedInstance.Session.EDeviceSeqCol.SerialNo_Before:
                        dataGridColumnData = this.MakeSerialNoHiddenColumn();
                        break;

                    // バージョン情報表示変更前
                    case (int)SharedInstance.Session.EDeviceSeqCol.VersionInfo_Before:
                        dataGridColumnData = this.MakeVersionHiddenColumn();
                        break;

                    // HTTPポート表示変更前
                    case (int)SharedInstance.Session.EDeviceSeqCol.HTTPPortNumber_Before:
                        dataGridColumnData = this.MakeHTTPHiddenColumn();
                        break;

                    // The next nine cases take their labels from
                    // SharedInstance.Session.ERecDataColNo, an enum separate from EDeviceSeqCol.
                    // Because they sit in the same int switch, their values also must not equal
                    // any other label's.
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_AIPrivacyGuard_KEY:
                        dataGridColumnData = this.MakeAIPrivacyGuardKeyColumn();
                        break;

                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_AIPrivacyGuard_VER:
                        dataGridColumnData = this.MakeAIPrivacyGuardVerColumn();
                        break;

                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_AIPrivacyGuard_INSTALLID:
                        dataGridColumnData = this.MakeAIPrivacyGuardInstallIdColumn();
                        break;

                    // The AIVMD key, version and install-ID cases mirror the three AIPrivacyGuard
                    // cases above, each with its own factory.
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_AIVMD_KEY:
                        dataGridColumnData = this.MakeAIVMDKeyColumn();
                        break;

                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_AIVMD_VER:
                        dataGridColumnData = this.MakeAIVMDVerColumn();
                        break;

                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_AIVMD_INSTALLID:
                        dataGridColumnData = this.MakeAIVMDInstallIdColumn();
                        break;

                    // EDP_D_CAM_MPRID, EDP_D_CAM_ROM_REMAIN and EDP_D_CAM_RAM_REMAIN all map to
                    // ...Hidden factories.
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_MPRID:
                        dataGridColumnData = this.MakeMprIdHiddenColumn();
                        break;

                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_ROM_REMAIN:
                        dataGridColumnData = this.MakeROMRemainSizeHiddenColumn();
                        break;

                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_RAM_REMAIN:
                        dataGridColumnData = this.MakeRAMRemainSizeHiddenColumn();
                        break;

                    // インストール状態（AIVMD）
                    case (int)SharedInstance.Session.EDeviceSeqCol.AiVMDInstallState:
                        // The two install-state IDs come from EDeviceSeqCol again, not from
                        // ERecDataColNo like the key, version and install-ID cases just above.
                        dataGridColumnData = this.MakeAiVMDInstallStateColumn();
                        break;

                    // インストール状態（AI PrivacyGuard）
                    case (int)SharedInstance.Session.EDeviceSeqCol.AiPrivacyGuardInstallState:
                        dataGridColumnData = this.MakeAiPrivacyGuardInstallStateColumn();
                        break;

                    // ナンバープレート画像
                    case (int)SharedInstance.Session.EDeviceSeqCol.NumberPlateImg:
                        // The number-plate IDs from here down to Advice each map to a single
                        // dedicated factory. None of them goes through MakeColumn_DevData.
                        dataGridColumnData = this.MakeNumberPlateImgColumn();
                        break;

                    // 認識結果
                    case (int)SharedInstance.Session.EDeviceSeqCol.RecognitionResult:
                        dataGridColumnData = this.MakeRecognitionResultColumn();
                        break;

                    // プレート種別
                    case (int)SharedInstance.Session.EDeviceSeqCol.PlateType:
                        dataGridColumnData = this.MakePlateTypeColumn();
                        break;

                    // 認識信頼度
                    case (int)SharedInstance.Session.EDeviceSeqCol.Reliability:
                        dataGridColumnData = this.MakeReliabilityColumn();
                        break;

                    // 時刻
                    case (int)SharedInstance.Session.EDeviceSeqCol.Time:
                        dataGridColumnData = this.MakeTimeColumn();
                        break;

                    // エリア
                    case (int)SharedInstance.Session.EDeviceSeqCol.Area:
                        dataGridColumnData = this.MakeAreaColumn();
                        break;

                    // 分類
                    case (int)SharedInstance.Session.EDeviceSeqCol.Division:
                        dataGridColumnData = this.MakeDivisionColumn();
                        break;

                    // プレート位置（左辺の中心）
                    case (int)SharedInstance.Session.EDeviceSeqCol.PlatePosLeftCenter:
                        dataGridColumnData = this.MakePlatePositionLeftCenterColumn();
                        break;

                    // プレート位置（右辺の中心）
                    case (int)SharedInstance.Session.EDeviceSeqCol.PlatePosRightCenter:
                        dataGridColumnData = this.MakePlatePositionRightCenterColumn();
                        break;

                    // プレート白画素
                    case (int)SharedInstance.Session.EDeviceSeqCol.PlateWhitePixel:
                        dataGridColumnData = this.MakeLowBrightnessPixelColumn();
                        break;

                    // プレート黒画素
                    case (int)SharedInstance.Session.EDeviceSeqCol.PalteBlackPixel:
                        dataGridColumnData = this.MakeHighBrightnessPixelColumn();
                        break;

                    // プレート幅
                    case (int)SharedInstance.Session.EDeviceSeqCol.PlateWidth:
                        // PlateWidth and PPM have separate factories and separate IDs.
                        dataGridColumnData = this.MakePlateWidthColumn();
                        break;

                    // 一文字あたりのプレート幅
                    case (int)SharedInstance.Session.EDeviceSeqCol.PPM:
                        dataGridColumnData = this.MakePPMColumn();
                        break;

                    // 輝度差
                    case (int)SharedInstance.Session.EDeviceSeqCol.BrightnessDefference:
                        dataGridColumnData = this.MakeBrightnessDefferenceColumn();
                        break;

                    // 車両ID
                    case (int)SharedInstance.Session.EDeviceSeqCol.VehicleID:
                        // VehicleID and Advice end the plate-related group of EDeviceSeqCol cases.
                        dataGridColumnData = this.MakeVehicleIDColumn();
                        break;

                    // アドバイス情報
                    case (int)SharedInstance.Session.EDeviceSeqCol.Advice:
                        dataGridColumnData = this.MakeAdviceColumn();
                        break;

                    // IPアドレス表示変更変更
                    case (int)SharedInstance.Session.EDeviceSeqCol.IPaddress_AfterChange:
                        // The four _AfterChange IDs each use their own ...AfterChange factory,
                        // separate from both the plain and the Ex factories used for the same
                        // kinds of value above.
                        dataGridColumnData = this.MakeIPaddrAfterChangeColumn();
                        break;

                    // サブネットマスク表示変更変更
                    case (int)SharedInstance.Session.EDeviceSeqCol.Subnet_AfterChange:
                        dataGridColumnData = this.MakeSubnetAfterChangeColumn();
                        break;

                    // デフォルトゲートウェイ表示変更変更
                    case (int)SharedInstance.Session.EDeviceSeqCol.DefaultGateway_AfterChange:
                        dataGridColumnData = this.MakeGatewayAfterChangeColumn();
                        break;

                    // HTTPポート表示変更変更
                    case (int)SharedInstance.Session.EDeviceSeqCol.HTTPportNumber_AfterChange:
                        dataGridColumnData = this.MakeHTTPAfterChangexColumn();
                        break;

                    // システムID
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_DIRTRICT_ID:
                        // These five labels come from ERecDataColNo; each maps to one factory.
                        dataGridColumnData = this.MakeLandTransportBranchColumn();
                        break;

                    // 車種区分
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_TYPE:
                        dataGridColumnData = this.MakeCarTypeColumn();
                        break;

                    // 用途
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_PURPOSEocation:
                        dataGridColumnData = this.MakeTypeColumn();
                        break;

                    // 一連指定番号
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_SEQUNCE_NUMBER:
                        dataGridColumnData = this.MakeSequenceNumberColumn();
                        break;

                    // プレート傾き検索
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_PLATE_TILT:
                        dataGridColumnData = this.MakePlateTiltColumn();
                        break;

                    // This label comes from Define.EVehicleLaneDataColNo, while the FileName case
                    // below uses SharedInstance.Session.EVehicleLaneDataColNo. They are separate
                    // enum types despite the shared name, and both of their values sit in this one
                    // int switch.
                    case (int)Define.EVehicleLaneDataColNo.PositionArea:
                        dataGridColumnData = this.MakePositionAreaColumn();
                        break;

                    // 表示バージョン
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VERSION1:
                        // EDP_D_CAM_VERSION1 is mapped to MakeCamStatusDispActiveTimeColumn. The
                        // factory is chosen by the label alone, whatever the names suggest.
                        dataGridColumnData = this.MakeCamStatusDispActiveTimeColumn();
                        break;

                    // 有効期限
                    case (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_CERT_EXPIRAT_DATE:
                        // EDP_D_CAM_CERT_EXPIRAT_DATE uses its own CamStatusDisp factory.
                        dataGridColumnData = this.MakeCamStatusDispCertExpiratDateColumn();
                        break;

                    // 録画ファイルパス
                    case (int)SharedInstance.Session.EVehicleLaneDataColNo.FileName:
                        // FileName is the last case built by a parameterless factory. The two
                        // cases after it pass a title and then rename the column.
                        dataGridColumnData = this.MakeFileNameColumn();
                        break;

                    /*******************/
                    // 以下カラム単独
                    /*******************/

                    // 記録データ共有：チェックボックス付き-メール通知可否
                    case (int)SharedInstance.Session.EDeviceSeqCol.CheckBoxNotifyAllow:
                        // Unlike the other factories, MakeCheckBoxColumnWithTitle receives a title
                        // argument, fetched from SharedInstance.Wording.GetWord with a fixed
                        // number. GetWord is called each time this ID is processed, so the title
                        // reflects what GetWord returns when the list is built.
                        dataGridColumnData = this.MakeCheckBoxColumnWithTitle(SharedInstance.Wording.GetWord(
                            140000013));
                        // ColumnName is overwritten after the factory returns. For this ID, the
                        // entry's name is the Define.DataGridColumnName.NotifyAllow constant
                        // rather than the ID's digits or anything the factory set.
                        dataGridColumnData.ColumnName = Define.DataGridColumnName.NotifyAllow;
                        break;

                    // 記録データ共有：チェックボックス付き-サムネイル利用可否
                    case (int)SharedInstance.Session.EDeviceSeqCol.CheckBoxThumbnailAllow:
                        dataGridColumnData = this.MakeCheckBoxColumnWithTitle(SharedInstance.Wording.GetWord(
                            137000006));
                        // As with NotifyAllow, the name here is fixed to
                        // Define.DataGridColumnName.ThumbnailAllow after the factory runs. Only
                        // these two cases assign ColumnName after their factory.
                        dataGridColumnData.ColumnName = Define.DataGridColumnName.ThumbnailAllow;
                        break;
                }

                // カラム幅が指定されているなら
                if (colWidthDic != null)
                {
                    // そのカラムが存在するなら
                    if (colWidthDic.ContainsKey(id))
                    {
                        // カラムに幅を設定
                        dataGridColumnData.ColWidth = colWidthDic[id];
                    }
                    else
                    {
                        // When a dictionary is supplied, any ID missing from it gets width 0
                        // instead of the factory's width. For example, colWidthDic = {5: 120.0}
                        // with _colIDList = [5, 7] gives the first column a ColWidth of 120 and
                        // the second a ColWidth of 0. Passing null leaves both at whatever their
                        // factories set.
                        dataGridColumnData.ColWidth = 0;
                    }
                }

                // リストに追加
                colDataList.Add(dataGridColumnData);
            }
        }
    }
}
