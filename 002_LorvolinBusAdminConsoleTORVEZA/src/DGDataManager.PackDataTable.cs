/*
 * Fills the rows of System.Data tables behind the console's data grids from three sources:
 * per-device extension-app records, per-device plate recognition results, and lists of target
 * devices. Each fill method walks its source and writes values into columns. The columns are
 * chosen either by column ID or by a name built from an app kind plus a suffix, and companion
 * "_CellStyleInfo" cells get DataGridCustom style codes. The extension-app fill takes its status
 * text from GetInstallAppState and GetRegistrationKeyState. GetStrFromDevData, PasswordToMask,
 * GetCellStyle and GetBandwidthValue turn DevSettingData items into display values and style
 * codes. PackDataTableUnit and the device-list PackDataTable iterate the shared _colIDList, so it
 * must hold the wanted column IDs before they are called.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;

using NaviVer = Lorvolin.Bus.AdminConsole.AcSettingCtrl.DevSettingData.DeviceNaviVersion;
using DevProp = Lorvolin.Bus.AdminConsole.AcSettingCtrl.DevSettingData.DeviceProperty;
using DevPropCh = Lorvolin.Bus.AdminConsole.AcSettingCtrl.DevSettingData.DevicePropertyCh;

using TORVEZA = Lorvolin.Bus.AdminConsole.TORVEZA;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// データグリッド表示の管理クラス
    /// </summary>
    public partial class DGDataManager
    {
        /// <summary>
        /// 拡張アプリ情報のDataTable展開
        /// </summary>
        /// <param name="dt">展開先のDataTableのオブジェクト</param>
        /// <param name="devDataDic">デバイス設定情報</param>
        /// <param name="supportAppList">対応拡張アプリリスト</param>
        /// <param name="naviMenuID">メニューID</param>
        public void PackDataTable(ref DataTable dt, Dictionary<int, DevSettingData> devDataDic, List<TORVEZA.ExtAppSupportData> supportAppList, int naviMenuID)
        {
            // Either guard ends the call with the table left exactly as it was: with no list of
            // supported apps there is nothing to match, and a negative menu ID is rejected the
            // same way.
            if (supportAppList == null)
            {
                return;
            }
            if (naviMenuID < 0)
            {
                return;
            }

            // Reused as the out-slot for every GetItemValue call below; for each device the Index
            // read fills it first and the ExtApp read then overwrites it, so the two reads must
            // stay in this order.
            object temp = null;

            // Each row is matched to its device by comparing the row's Index cell with every
            // device's Index item, so the work grows with rows times devices. Both sides are
            // unboxed as int, so the column and the item must hold int values or the cast throws.
            foreach (DataRow row in dt.Rows)
            {
                foreach (int key in devDataDic.Keys)
                {
                    // The loop walks the dictionary keys, but the match uses the Index item stored
                    // in the device data, not the key itself.
                    DevSettingData  devData = devDataDic[key];
                    devData.GetItemValue(DevProp.Index, ref temp);
                    if ((int)row[Define.DataGridColumnName.Index] == (int)temp)
                    {
                        // 拡張アプリの情報を取得
                        devData.GetItemValue(DevProp.ExtApp, ref temp);
                        // The device's ExtApp item must be an ExtensionAppInfo array. Every
                        // supported kind is compared with every entry in it, and each pair with
                        // the same ExtKind fills the columns below. If two entries share a kind,
                        // the later one overwrites the earlier one's cells.
                        ExtensionAppInfo[] extApp = (ExtensionAppInfo[])temp;

                        foreach (ExtAppSupportData supportInfo in supportAppList)
                        {
                            foreach (ExtensionAppInfo extAppInfo in extApp)
                            {
                                // Column names for a matched app are ExtKind followed by a suffix
                                // constant, with "_CellStyleInfo" appended for style cells; any
                                // column the table lacks is skipped. For example, kind "K" writes
                                // its key state to "K"+KEYSTATECOL and that cell's style to
                                // "K"+KEYSTATECOL+"_CellStyleInfo".
                                if (supportInfo.ExtKind == extAppInfo.ExtKind)
                                {
                                    // 拡張アプリ状態(インストール有無/インストールOK/NG)
                                    if (dt.Columns.Contains(supportInfo.ExtKind))
                                    {
                                        // Install state text comes from GetInstallAppState, which
                                        // yields an empty string when the device marks the app as
                                        // unsupported.
                                        row[supportInfo.ExtKind] = this.GetInstallAppState(extAppInfo);
                                    }
                                        
                                    // 拡張アプリバージョン
                                    string colVer = string.Format("{0}{1}", supportInfo.ExtKind, VERSIONCOL);
                                    if (dt.Columns.Contains(colVer))
                                    {
                                        // The version cell takes AplVersion as stored, with no
                                        // formatting.
                                        row[colVer] = extAppInfo.AplVersion;
                                    }
                                        
                                    // アプリ状態(ライセンス認証済み,ライセンス認証未,試用日数残り日付(一般))
                                    string colKeyState = string.Format("{0}{1}", supportInfo.ExtKind, KEYSTATECOL);
                                    if (dt.Columns.Contains(colKeyState))
                                    {
                                        row[colKeyState] = this.GetRegistrationKeyState(extAppInfo);
                                    }
                                    
                                    // アプリ状態(ライセンス認証済み,ライセンス認証未,試用日数残り日付(一般))のスタイル
                                    colKeyState = string.Format("{0}{1}{2}", supportInfo.ExtKind, KEYSTATECOL, "_CellStyleInfo");
                                    if (dt.Columns.Contains(colKeyState))
                                    {
                                        // The key-state cell is always drawn in the normal style;
                                        // unlike the key, AKID and CRYPTID cells it is never made
                                        // bold here.
                                        row[colKeyState] = DataGridCustom.CELLSTYLE_NORMAL;
                                    }

                                    // ライセンスのプロダクトキー
                                    string colLicenceKey = string.Format("{0}{1}", supportInfo.ExtKind, KEYNUMCOL);
                                    if (dt.Columns.Contains(colLicenceKey))
                                    {
                                        // A non-empty key is shown through
                                        // Utility.Delimit4digitInHyphen. An empty key shows "-"
                                        // for a supported app and nothing for an unsupported one,
                                        // so a dash and a blank cell tell the two cases apart.
                                        if (extAppInfo.RegistrationKey != String.Empty)
                                        {
                                            row[colLicenceKey] = Utility.Delimit4digitInHyphen(extAppInfo.RegistrationKey);

                                            // 認証済みと有効の場合には、プロダクトキーを黒太字にする
                                            if (0 == extAppInfo.RegKeyState || 2 == extAppInfo.RegKeyState)
                                            {
                                                // RegKeyState 0 or 2 makes the key bold. This style
                                                // cell is written without a Contains check, so a
                                                // table with the key column must also have its style
                                                // column. The key style is not reset to normal
                                                // first, so in other states it keeps whatever it
                                                // already held.
                                                string colLicenceKey2 = string.Format("{0}{1}{2}", supportInfo.ExtKind, KEYNUMCOL, "_CellStyleInfo");
                                                row[colLicenceKey2] = DataGridCustom.CELLSTYLE_BOLD;
                                            }
                                        }
                                        else
                                        {
                                            // ライセンスのプロダクトキーが空の場合には、"-"
                                            if (!extAppInfo.IsSupport)
                                            {
                                                row[colLicenceKey] = string.Empty;
                                            }
                                            else
                                            {
                                                row[colLicenceKey] = "-";
                                            }
                                        }
                                    }

                                    // ライセンスのAKIDのスタイル
                                    colLicenceKey = string.Format("{0}{1}{2}", supportInfo.ExtKind, AKIDCOL, "_CellStyleInfo");
                                    // The AKID style is reset to normal before the AKID value is
                                    // written, so the bold set below for RegKeyState 0 is the last
                                    // write and wins. Swapping these two blocks would leave the
                                    // cell normal in every case.
                                    if (dt.Columns.Contains(colLicenceKey))
                                    {
                                        row[colLicenceKey] = DataGridCustom.CELLSTYLE_NORMAL;
                                    }

                                    // ライセンスのAKID
                                    colLicenceKey = string.Format("{0}{1}", supportInfo.ExtKind, AKIDCOL);
                                    if (dt.Columns.Contains(colLicenceKey))
                                    {
                                        // AKID display is chosen in this order: an unsupported app
                                        // gives an empty cell, and RegKeyState 1 gives "-" even
                                        // when an AKID exists. A non-empty AkNo is shown
                                        // formatted, and anything else gives an empty cell. For
                                        // example, a supported app in state 0 with AkNo set is
                                        // shown formatted and bold.
                                        if (!extAppInfo.IsSupport)
                                        {
                                            row[colLicenceKey] = string.Empty;
                                        }
                                        else if (1 == extAppInfo.RegKeyState)
                                        {
                                            row[colLicenceKey] = "-";
                                        }
                                        else if (extAppInfo.AkNo != string.Empty)
                                        {
                                            row[colLicenceKey] = Utility.Delimit4digitInHyphen(extAppInfo.AkNo);

                                            // AKIDが未認証の場合には、AKIDを黒太字にする
                                            if (0 == extAppInfo.RegKeyState)
                                            {
                                                // Only state 0 makes the AKID bold; in state 2 it is
                                                // shown formatted in the normal style set above.
                                                string colLicenceKey2 = string.Format("{0}{1}{2}", supportInfo.ExtKind, AKIDCOL, "_CellStyleInfo");
                                                row[colLicenceKey2] = DataGridCustom.CELLSTYLE_BOLD;
                                            }
                                        }
                                        else
                                        {
                                            row[colLicenceKey] = string.Empty;
                                        }
                                    }

                                    // ライセンスのCRYPTIDのスタイル
                                    colLicenceKey = string.Format("{0}{1}{2}", supportInfo.ExtKind, CRYPTIDCOL, "_CellStyleInfo");
                                    // CRYPTID follows the same reset-then-bold order and the same
                                    // four-way choice as AKID, reading CryptNo instead of AkNo.
                                    if (dt.Columns.Contains(colLicenceKey))
                                    {
                                        row[colLicenceKey] = DataGridCustom.CELLSTYLE_NORMAL;
                                    }

                                    // ライセンスのCRYPTID
                                    colLicenceKey = string.Format("{0}{1}", supportInfo.ExtKind, CRYPTIDCOL);
                                    if (dt.Columns.Contains(colLicenceKey))
                                    {
                                        if (!extAppInfo.IsSupport)
                                        {
                                            row[colLicenceKey] = string.Empty;
                                        }
                                        else if (1 == extAppInfo.RegKeyState)
                                        {
                                            row[colLicenceKey] = "-";
                                        }
                                        else if (extAppInfo.CryptNo != string.Empty)
                                        {
                                            row[colLicenceKey] = Utility.Delimit4digitInHyphen(extAppInfo.CryptNo);

                                            // CRYPTIDが未認証の場合には、CRYPTIDを黒太字にする
                                            if (0 == extAppInfo.RegKeyState)
                                            {
                                                // As with the AKID, this style cell is written
                                                // without a Contains check, so it must exist
                                                // whenever the CRYPTID column does.
                                                string colLicenceKey2 = string.Format("{0}{1}{2}", supportInfo.ExtKind, CRYPTIDCOL, "_CellStyleInfo");
                                                row[colLicenceKey2] = DataGridCustom.CELLSTYLE_BOLD;
                                            }
                                        }
                                        else
                                        {
                                            row[colLicenceKey] = string.Empty;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // The table is changed in place. Rows whose Index matches no device, and devices with
            // no matching row, are left untouched.
            return;
        }

        /// <summary>
        /// ICUデバイスDataTable展開
        /// </summary>
        /// <param name="dt">作成するDataTableのオブジェクト</param>
        /// <param name="devData">デバイス設定情報</param>
        /// <param name="objItemWordCtrl">列アイテム語群定義</param>
        public void PackDataTableUnit(ref DataTable dt, DevSettingData devData, ItemWordCtrl objItemWordCtrl = null)
        {
            // Counter for the No column: the first result gets 1, so numbers follow the order of
            // ListLprResultInfo starting from 1.
            int i = 0;

            foreach (LprResultInfo info in devData.ListLprResultInfo)
            {
                i++;
                // One new row per recognition result. Columns whose ID is not in _colIDList, and
                // IDs handled by the empty cases below, keep the default value the table gives new
                // rows.
                DataRow rw = dt.NewRow();

                // Column毎の表示
                foreach (int colID in _colIDList)
                {
                    StringBuilder builder = new StringBuilder();
                    ExtensionAppInfo extApp = new ExtensionAppInfo();

                    switch (colID)
                    {
                        case Define.DataGridColumnID.No:
                            rw[Define.DataGridColumnName.Index] = i;
                            break;
                        case Define.DataGridColumnID.NumberPlateImg:
                            // The stored JPEG path is joined to SharedInstance.DataPath with
                            // Path.Combine, which returns JpegSavePath unchanged when it is
                            // already rooted.
                            rw[Define.DataGridColumnName.NumberPlateImg] = System.IO.Path.Combine(SharedInstance.DataPath, info.JpegSavePath);
                            break;
                        case Define.DataGridColumnID.RecognitionResult:
                            builder = new StringBuilder();
                            // The text is built only when all four plate parts are non-empty, as
                            // two lines: Pref and ThreeNumber, then TypeHiragana and FourNumber,
                            // each pair separated by a space. For parts "P", "300", "a", "1234"
                            // the cell holds "P 300", a line break from AppendLine, then "a 1234".
                            // If any part is empty, the whole cell is the fallback wording instead
                            // of a partial plate.
                            if (info.Pref != String.Empty
                                && info.ThreeNumber != String.Empty
                                && info.TypeHiragana != String.Empty
                                && info.FourNumber != String.Empty)
                            {
                                builder.Append(info.Pref);
                                builder.Append(" ");
                                builder.Append(info.ThreeNumber);
                                builder.AppendLine();
                                builder.Append(info.TypeHiragana);
                                builder.Append(" ");
                                builder.Append(info.FourNumber);
                            }
                            else
                            {
                                builder.Append(SharedInstance.Wording.GetWord(50026));
                            }

                            rw[Define.DataGridColumnName.RecognitionResult] = builder.ToString();
                            break;
                        case Define.DataGridColumnID.PlateType:
                            rw[Define.DataGridColumnName.PlateType] = info.PlateType;
                            break;
                        case Define.DataGridColumnID.Reliability:
                            rw[Define.DataGridColumnName.Reliability] = info.Score;
                            break;
                        case Define.DataGridColumnID.Time:
                            rw[Define.DataGridColumnName.Time] = info.RecogTime;
                            break;
                        case Define.DataGridColumnID.Area:
                            // Area and InOut are stored as their ToString text, while most other
                            // fields go into the cell as their own values.
                            rw[Define.DataGridColumnName.Area] = info.Area.ToString();
                            break;
                        case Define.DataGridColumnID.Division:
                            rw[Define.DataGridColumnName.Division] = info.InOut.ToString();
                            break;
                        case Define.DataGridColumnID.PlatePositionLeftCenter:
                            rw[Define.DataGridColumnName.PlatePositionLeftCenter] = info.Plate_Lpoint;
                            break;
                        case Define.DataGridColumnID.PlatePositionRightCenter:
                            rw[Define.DataGridColumnName.PlatePositionRightCenter] = info.Plate_Rpoint;
                            break;
                        case Define.DataGridColumnID.LowBrightnessPixel:
                            rw[Define.DataGridColumnName.LowBrightnessPixel] = info.Level_Lo;
                            break;
                        case Define.DataGridColumnID.HighBrightnessPixel:
                            rw[Define.DataGridColumnName.HighBrightnessPixel] = info.Level_Hi;
                            break;
                        case Define.DataGridColumnID.PlateWidth:
                            rw[Define.DataGridColumnName.PlateWidth] = info.Plate_Width;
                            break;
                        case Define.DataGridColumnID.PPM:
                            rw[Define.DataGridColumnName.PPM] = info.Ppm;
                            break;
                        case Define.DataGridColumnID.BrightnessDifference:
                            rw[Define.DataGridColumnName.BrightnessDifference] = info.BrightDiff;
                            break;
                        case Define.DataGridColumnID.VehicleID:
                            rw[Define.DataGridColumnName.VehicleID] = info.PlateCountID;
                            break;
                        // These four columns repeat, one per column, the plate parts that
                        // RecognitionResult combines, and they are filled even when some part is
                        // empty.
                        case Define.DataGridColumnID.LandTransportBranch:
                            rw[Define.DataGridColumnName.LandTransportBranch] = info.Pref;
                            break;
                        case Define.DataGridColumnID.CarType:
                            rw[Define.DataGridColumnName.CarType] = info.ThreeNumber;
                            break;
                        case Define.DataGridColumnID.Type:
                            rw[Define.DataGridColumnName.Type] = info.TypeHiragana;
                            break;
                        case Define.DataGridColumnID.SequenceNumber:
                            rw[Define.DataGridColumnName.SequenceNumber] = info.FourNumber;
                            break;
                        case Define.DataGridColumnID.PlateTilt:
                            rw[Define.DataGridColumnName.PlateTilt] = info.Plate_Tilt;
                            break;
                        case Define.DataGridColumnID.PositionArea:
                            rw[Define.DataGridColumnName.PositionArea] = info.AreaIn;
                            break;

                        // 解析実施エリアは設定項目がないで取得しない
                        case Define.DataGridColumnID.ResultAreaStart:
                            break;
                        case Define.DataGridColumnID.ResultAreaSize:
                            break;
                        case Define.DataGridColumnID.PadLeftCornerPosition:
                            break;
                        case Define.DataGridColumnID.PadRightCornerPosition:
                            break;
                        case Define.DataGridColumnID.PadLowerLeftPosition:
                            break;
                        case Define.DataGridColumnID.CpuUsagePercent:
                            break;
                        case Define.DataGridColumnID.MemoryUsage:
                            break;
                        case Define.DataGridColumnID.PadLowerRightPosition:
                            break;
                    }

                }
                // The row is added only after every listed column has been set, so this method
                // never leaves a partly filled row in the table.
                dt.Rows.Add(rw);
            }
            return;
        }


        /// <summary>
        /// DevSettingDataから値を取得
        /// 取得方法は、設定項目の入力支援資料のタイプ情報を使用し切り替え
        /// ※値は上位クラスで設定されている状態
        /// </summary>
        /// <param name="devData">対象デバイスの機器設定情報</param>
        /// <param name="type">設定項目</param>
        /// <param name="objItemWordCtrl">列アイテム語群定義</param>
        /// <returns>表示値</returns>
        private object GetStrFromDevData(DevSettingData devData, DevProp type, ItemWordCtrl objItemWordCtrl)
        {
            // The item's input type decides how the value is read. An input type matching none of
            // the cases leaves drawTarget null, so callers get null both for unknown types and for
            // items with no value.
            object drawTarget = null;
            int devDataInputType = -1;
            devData.GetItemInputType(type, ref devDataInputType);

            switch (devDataInputType)
            {
                // Radio-button items hold an int index that ItemWordCtrl turns into its display
                // word; the cast throws if the stored value is not an int, and objItemWordCtrl
                // must be non-null for this case. The other input types return the raw stored
                // value.
                case DataGridCustom.ITEMINPUTTYPE_RADIOBUTTON:
                    devData.GetItemValue(type, ref drawTarget);
                    if (null != drawTarget)
                    {
                        int noValue = (int)drawTarget;
                        string strValue = string.Empty;
                        objItemWordCtrl.GetItemStringValue(type, noValue, ref strValue);
                        drawTarget = strValue;
                    }
                    break;
                case DataGridCustom.ITEMINPUTTYPE_GENERAL:
                    devData.GetItemValue(type, ref drawTarget);
                    break;
                case DataGridCustom.ITEMINPUTTYPE_LOG:
                    devData.GetItemValue(type, ref drawTarget);
                    break;
                case DataGridCustom.ITEMINPUTTYPE_COMBOBOX:
                    devData.GetItemValue(type, ref drawTarget);
                    break;
                case DataGridCustom.ITEMINPUTTYPE_CHECKBOX:
                    devData.GetItemValue(type, ref drawTarget);
                    break;
            }
            return drawTarget;
        }

        /// <summary>
        /// DevSettingDataから値を取得
        /// 取得方法は、設定項目の入力支援資料のタイプ情報を使用し切り替え
        /// ※値は上位クラスで設定されている状態
        /// </summary>
        /// <param name="devData">デバイス情報</param>
        /// <param name="chNo">チャンネル番号</param>
        /// <param name="type">設定項目</param>
        /// <param name="typeCh">チャンネル毎の設定項目</param>
        /// <param name="objItemWordCtrl">列アイテム語群定義</param>
        /// <returns>表示値</returns>
        private object GetStrFromDevData(DevSettingData devData, int chNo, DevProp type, DevPropCh typeCh, ItemWordCtrl objItemWordCtrl)
        {
            // The input type is looked up with the device-level property type, while the value is
            // read from the channel property typeCh at channel chNo. The radio-button wording is
            // also looked up by type, so type and typeCh must describe the same setting.
            object drawTarget = null;
            int devDataInputType = -1;
            devData.GetItemInputType(type, ref devDataInputType);

            switch (devDataInputType)
            {
                case DataGridCustom.ITEMINPUTTYPE_RADIOBUTTON:
                    devData.GetItemValue(typeCh, ref drawTarget, chNo);

                    if (null != drawTarget)
                    {
                        int noValue = (int)drawTarget;
                        string strValue = string.Empty;
                        objItemWordCtrl.GetItemStringValue(type, noValue, ref strValue);
                        drawTarget = strValue;
                    }
                    break;
                case DataGridCustom.ITEMINPUTTYPE_GENERAL:

                    devData.GetItemValue(typeCh, ref drawTarget, chNo);
                    break;
                case DataGridCustom.ITEMINPUTTYPE_LOG:
                    devData.GetItemValue(typeCh, ref drawTarget, chNo);
                    break;
                case DataGridCustom.ITEMINPUTTYPE_COMBOBOX:
                    devData.GetItemValue(typeCh, ref drawTarget, chNo);
                        break;
                case DataGridCustom.ITEMINPUTTYPE_CHECKBOX:
                        devData.GetItemValue(typeCh, ref drawTarget, chNo);
                        break;
            }
            return drawTarget;
        }

        /// <summary>
        /// Passwordタイプは●に変更したした値を取得
        /// </summary>
        /// <param name="targetValue"></param>
        /// <returns></returns>
        private object PasswordToMask(object targetValue)
        {
            // Null and empty values come back unchanged, so an unset password still shows as
            // blank. Any other value becomes a fixed five-mark string whose length does not follow
            // the real value's length.
            if(null != targetValue)
            {
                if(targetValue.ToString() != "")
                {
                    targetValue = "●●●●●";
                }
            }
             return targetValue;
        }


        /// <summary>
        /// DiffListの内容から差分情報のスタイル情報を作成
        /// </summary>
        /// <param name="devData">DevSettingData</param>
        /// <param name="devKind">デバイスプロパティ</param>
        /// <page>PSS_008_016</page>
        /// <returns>スタイル情報</returns>
        private int GetCellStyle(DevSettingData devData, DevProp devKind)
        {
            // The style starts normal and becomes bold when the item's value-change flag is set.
            // The red bit is then ORed in when the item is listed in DiffErrorDeviceProperty, so a
            // changed item with a diff error gets BOLD | RED and an unchanged one gets NORMAL |
            // RED.
            int resStyle = DataGridCustom.CELLSTYLE_NORMAL;

            // 値変更フラグが存在し場合"1"を返す(カスタムセルの区別に利用)
            if (devData.GetValueChangeFlag(devKind))
            {
                resStyle = DataGridCustom.CELLSTYLE_BOLD;
            }

            // 太字差分エラーのフラグが存在する場合
            if (devData.DiffErrorDeviceProperty.IndexOf(devKind) >= 0)
            {
                resStyle |= DataGridCustom.CELLSTYLE_RED;
            }

            return resStyle;
        }


        /// <summary>
        /// DiffListの内容から差分情報のスタイル情報を作成
        /// </summary>
        /// <param name="devData">DevSettingData</param>
        /// <param name="chNo">チャンネル番号(0～:各ch対応)</param>
        /// <param name="devKind">チャンネル毎のデバイスプロパティ</param>
        /// <page>PSS_008_016</page>
        /// <returns>スタイル情報</returns>
        private int GetCellStyle(DevSettingData devData, int chNo, DevPropCh devKind)
        {
            // Same rule per channel, using the channel's change flag and the channel's entry in
            // DiffErrorDevicePropertyCh.
            int resStyle = DataGridCustom.CELLSTYLE_NORMAL;

            // 値変更フラグが存在し場合"1"を返す(カスタムセルの区別に利用)
            if (devData.GetValueChangeFlag(devKind, chNo))
            {
                resStyle = DataGridCustom.CELLSTYLE_BOLD;
            }

            // The Count check keeps chNo inside the per-channel error list; a channel with no
            // entry there can still be bold but is never red. For example, with two entries, chNo
            // 2 skips the red test.
            if(devData.DiffErrorDevicePropertyCh.Count > chNo)
            {

                // 太字差分エラーのフラグが存在する場合
                if (devData.DiffErrorDevicePropertyCh[chNo].IndexOf(devKind) >= 0)
                {
                    resStyle |= DataGridCustom.CELLSTYLE_RED;
                }
            }

            return resStyle;
        }


        /// <summary>
        /// 通信帯域から規制値/フリー値を返す
        /// フリー値の場合にはフリー値の値を使用し表示
        /// </summary>
        /// <param name="devData">デバイスデータ</param>
        /// <param name="itemWord">アイテム語群</param>
        /// <param name="devKind">規制値対象のデバイスプロパティ</param>
        /// <param name="devKindFree">フリー値対象のデバイスプロパティ</param>
        /// <returns></returns>
        private object GetBandwidthValue(DevSettingData devData, ItemWordCtrl itemWord, DevProp devKind, DevProp devKindFree)
        {
            // The regulated value is converted to its display form first, even when the free value
            // is what ends up shown.
            object drawTarget = null;
            object regValue = GetStrFromDevData(devData, devKind, itemWord);

            // 規制値が22以外の場合には規制値を返し、22の場合にはフリー値を返す
            object record = -1;
            // record starts as -1 and GetItemValue writes the stored value into it. Any non-null
            // value other than 22 shows the regulated display value, while 22 or a null value
            // leads to the free-value branch.
            devData.GetItemValue(devKind, ref record);
            if (record != null && (int)record != 22)
            {
                drawTarget = regValue;
            }
            else
            {
                object freeValue = GetStrFromDevData(devData, devKindFree, itemWord);
                // The free value is shown with wording 13100021 appended only when the stored
                // value was non-null and the free value has text; otherwise the cell is empty. For
                // example, record 22 with a free value "50" gives "50" plus that wording, while an
                // empty free value gives an empty string.
                if (record != null && freeValue != null && freeValue.ToString().Length > 0)
                {
                    drawTarget = freeValue.ToString() + SharedInstance.Wording.GetWord(13100021);
                }
                else
                {
                    drawTarget = string.Empty;
                }
            }
            return drawTarget;
        }

        /// <summary>
        /// 拡張アプリのインストール状態文字列の取得
        /// </summary>
        /// <param name="devAppInfo">機器に保存されている拡張アプリ情報</param>
        /// <returns></returns>
        public string GetInstallAppState(ExtensionAppInfo devAppInfo)
        {
            string retVal = string.Empty;

            // The checks run in order: an unsupported app gives an empty string, and an empty
            // InstallId gives the not-installed wording before any key state is read. Only then is
            // RegKeyState used, and a state other than 0, 1 or 2 returns empty. InstallId must be
            // non-null, since its Length is read.
            if (!devAppInfo.IsSupport)
            {
                return string.Empty;
            }

            // インストールして無し場合
            if (devAppInfo.InstallId.Length <= 0)
            {
                retVal = SharedInstance.Wording.GetWord(13600014);
                return retVal;
            }

            // 状態
            int state = devAppInfo.RegKeyState;
            switch(state)
            {
                case 1:
                    retVal = SharedInstance.Wording.GetWord(13600212);
                    break;
                case 0:
                case 2:
                    if (devAppInfo.RemainTraialTime > 0)
                    {
                        // For states 0 and 2, a positive RemainTraialTime is divided by 60 and
                        // then by 24, rounded up, and placed into the wording's format string. For
                        // example, 1500 gives 25 after the first division, about 1.04 after the
                        // second, and 2 after rounding; 1440 gives exactly 1. A value of 0 or less
                        // takes the other wording instead.
                        int temp = (int)Math.Ceiling((double)devAppInfo.RemainTraialTime / 60 / 24);
                        retVal = string.Format(SharedInstance.Wording.GetWord(13600012), temp.ToString());
                    }
                    else
                    {
                        retVal = SharedInstance.Wording.GetWord(13600013);
                        return retVal;
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// 拡張アプリの認証状態の文字列の取得
        /// </summary>
        /// <param name="devAppInfo">機器に保存されている拡張アプリ情報</param>
        /// <returns></returns>
        private string GetRegistrationKeyState(ExtensionAppInfo devAppInfo)
        {
            string retVal = string.Empty;
            if (!devAppInfo.IsSupport)
            {
                return retVal;
            }

            // States 0, 2 and 1 each map to their own wording; since every test reads the same
            // value, their order does not change the result. Any other state, like an unsupported
            // app, returns the empty string.
            if(0 == devAppInfo.RegKeyState)
            {
                retVal = SharedInstance.Wording.GetWord(13600211);
                return retVal;
            }

            if (2 == devAppInfo.RegKeyState)
            {
                retVal = SharedInstance.Wording.GetWord(13600210);
                return retVal;
            }

            if (1 == devAppInfo.RegKeyState)
            {
                retVal = SharedInstance.Wording.GetWord(13600215);
                return retVal;
            }

            return retVal;
        }

        /// <summary>
        /// デバイス情報リストからDataTableを作成
        /// </summary>
        /// <param name="dt">作成するDataTableのオブジェクト</param>
        /// <param name="devInfos">デバイス情報リスト</param>
        public void PackDataTable(ref DataTable dt, List<TargetDeviceInfo> devInfos)
        {
            // Rows are created and added in the order of devInfos, each filled by PackDataRow from
            // the shared column ID list; an empty list adds nothing.
            foreach (TargetDeviceInfo devInfo in devInfos)
            {
                DataRow rw = dt.NewRow();
                this.PackDataRow(ref rw, this._colIDList, devInfo);
                dt.Rows.Add(rw);
            }
        }

        /// <summary>
        /// DataTableの行作成
        /// </summary>
        /// <param name="rw">作成するDataRowのオブジェクト</param>
        /// <param name="colIDList">列IDリスト</param>
        /// <param name="devInfo">デバイス設定情報</param>
        public void PackDataRow(ref DataRow rw, List<int> colIDList, TargetDeviceInfo devInfo)
        {
            // Column毎の表示
            foreach (int colID in colIDList)
            {
                // Several column IDs write into the same column name (Check, Message, Version,
                // Http and others), so the variant the caller lists in colIDList decides what a
                // shared column holds. If two such IDs are listed, the later one wins. IDs with no
                // case here leave their cells at the column default.
                switch (colID)
                {
                    case Define.DataGridColumnID.No:
                        rw[Define.DataGridColumnName.Index] = devInfo.Id;
                        break;
                    case Define.DataGridColumnID.Check:
                        rw[Define.DataGridColumnName.Check] = devInfo.CheckBox;
                        
                        // Each check case also writes a "<column>_CellStyleInfo" cell, so the
                        // table needs that column whenever a Check variant is listed. styleKey is
                        // declared here, but it shares the scope of the whole switch, and each
                        // later case assigns it before use.
                        string styleKey = string.Format("{0}{1}", Define.DataGridColumnName.Check, "_CellStyleInfo");
                        rw[styleKey] = DataGridCustom.CELLSTYLE_NORMAL;
                        break;
                    case Define.DataGridColumnID.Setting_Check:
                        // Setting_Check ticks every row regardless of devInfo.CheckBox.
                        rw[Define.DataGridColumnName.Check] = true;
                        
                        styleKey = string.Format("{0}{1}", Define.DataGridColumnName.Check, "_CellStyleInfo");
                        rw[styleKey] = DataGridCustom.CELLSTYLE_NORMAL;
                        break;
                    case Define.DataGridColumnID.Updata_Check:
                        rw[Define.DataGridColumnName.Check] = devInfo.CheckBox;
                        
                        styleKey = string.Format("{0}{1}", Define.DataGridColumnName.Check, "_CellStyleInfo");
                        // In this variant, a device with any message text gets a disabled check
                        // cell, and only an empty Message leaves it normal. Message must be
                        // non-null since its Length is read.
                        if (devInfo.Message.Length == 0)
                        {
                            rw[styleKey] = DataGridCustom.CELLSTYLE_NORMAL;
                        }
                        else
                        {
                            rw[styleKey] = DataGridCustom.CELLSTYLE_DISABLE;
                        }
                        break;
                    case Define.DataGridColumnID.Backup_Check:
                        rw[Define.DataGridColumnName.Check] = devInfo.CheckBox;
                        
                        styleKey = string.Format("{0}{1}", Define.DataGridColumnName.Check, "_CellStyleInfo");
                        
                        // ステータスが2の場合は活性化、それ以外は非活性化する
                        if (2 == devInfo.State)
                        {
                            rw[styleKey] = DataGridCustom.CELLSTYLE_NORMAL; // 活性化
                        }
                        else
                        {
                            rw[styleKey] = DataGridCustom.CELLSTYLE_DISABLE; // 非活性化
                        }
                        break;
                    case Define.DataGridColumnID.State:
                        rw[Define.DataGridColumnName.State] = devInfo.State;
                        break;
                    // ファームウェアアップデートのステータスを設定する
                    case Define.DataGridColumnID.FWState:
                        // FWState takes the same State value as the State column, under its own
                        // column name.
                        rw[Define.DataGridColumnName.FWState] = devInfo.State;
                        break;
                    case Define.DataGridColumnID.IPAddr:
                        rw[Define.DataGridColumnName.IPAddr] = devInfo.IpAddress;
                        // ソート比較用
                        string sortKey = string.Format("{0}{1}", Define.DataGridColumnName.IPAddr, "_Sort");
                        // The address text stays in the display column. A companion "_Sort" cell
                        // gets the integer from ConvertIp.ToInt passed through
                        // IPAddress.NetworkToHostOrder, so the grid can sort on a number instead
                        // of on the address text.
                        rw[sortKey] = IPAddress.NetworkToHostOrder(ConvertIp.ToInt(devInfo.IpAddress));
                        break;
                    case Define.DataGridColumnID.ModelName:
                        rw[Define.DataGridColumnName.ModelName] = devInfo.ModelName;
                        break;
                    case Define.DataGridColumnID.MacAddr:
                    case Define.DataGridColumnID.FW_Setting_MacAdrr:
                        // Both MAC column IDs fill the same column, formatted by
                        // ConvertMAC.ToString with "-" as the separator.
                        rw[Define.DataGridColumnName.MacAddr] = ConvertMAC.ToString(devInfo.MacAddr, "-");
                        break;
                    case Define.DataGridColumnID.SerialNo:
                    case Define.DataGridColumnID.FW_Setting_Serial:
                        rw[Define.DataGridColumnName.SerialNo] = devInfo.SerialNo;
                        break;
                    case Define.DataGridColumnID.Version:
                    case Define.DataGridColumnID.FW_Setting_Version:
                        rw[Define.DataGridColumnName.Version] = devInfo.Version;
                        break;
                    // UpdateSet_Version puts AfterVersion into the same Version column that
                    // Version and FW_Setting_Version fill with the current version.
                    case Define.DataGridColumnID.UpdateSet_Version:
                        rw[Define.DataGridColumnName.Version] = devInfo.AfterVersion;
                        break;
                    case Define.DataGridColumnID.Message:
                        rw[Define.DataGridColumnName.Message] = devInfo.Message;
                        break;
                    case Define.DataGridColumnID.UpdateResult:
                        rw[Define.DataGridColumnName.Message] = devInfo.Message;

                        styleKey = string.Format("{0}{1}", Define.DataGridColumnName.Message, "_CellStyleInfo");
                        // UpdateResult always draws its message in red, whatever the text;
                        // Setting_Result writes the same column with no style cell.
                        rw[styleKey] = DataGridCustom.CELLSTYLE_RED;
                        break;
                    case Define.DataGridColumnID.Setting_Result:
                        rw[Define.DataGridColumnName.Message] = devInfo.Message;
                        break;
                    case Define.DataGridColumnID.Updata_Quantity:
                        rw[Define.DataGridColumnName.Quantity] = devInfo.Quantity;
                        break;
                    case Define.DataGridColumnID.Updata_Version:
                        rw[Define.DataGridColumnName.CurrentVersion] = devInfo.Version;
                        break;
                    case Define.DataGridColumnID.Updata_Latest_Edition:
                        rw[Define.DataGridColumnName.LatestEdition] = devInfo.AfterVersion;
                        break;
                    case Define.DataGridColumnID.Updata_ProgressBar:
                        // Each new row's progress bar starts at 0.
                        rw[Define.DataGridColumnName.ProgressBar] = 0;
                        break;
                    case Define.DataGridColumnID.ExtAppUpdateSet_Version:
                        rw[Define.DataGridColumnName.CurrentVersion] = devInfo.VersionExt;
                        break;
                    case Define.DataGridColumnID.ExtAppSetting_Name:
                        rw[Define.DataGridColumnName.ExtAppName] = devInfo.KMS_AppName;
                        break;
                    case Define.DataGridColumnID.ExtAppSetting_FName:
                        rw[Define.DataGridColumnName.FileName] = devInfo.ModelName;
                        break;
                    case Define.DataGridColumnID.FW_Setting_ModelNo:
                        rw[Define.DataGridColumnName.ModelNo] = devInfo.ModelNo;
                        break;
                    case Define.DataGridColumnID.FW_Setting_DevType:
                        rw[Define.DataGridColumnName.DevType] = devInfo.DevType;
                        break;
                    case Define.DataGridColumnID.FW_Setting_IntModel:
                        rw[Define.DataGridColumnName.IntegrateModel] = devInfo.IntegrateModel;
                        break;
                    case Define.DataGridColumnID.Hide_DeviceState:
                        // Process starts at 0 and becomes 4 only when DeviceState is
                        // FileNameGetError; every other state keeps 0.
                        rw[Define.DataGridColumnName.Process] = 0;

                        // 実行状態がFileNameGetErrorの場合、該当列にエラーアイコン用のコードを入力する。
                        if (SystemAdmin.eProgressDeviceStates.FileNameGetError == devInfo.DeviceState)
                        {
                            rw[Define.DataGridColumnName.Process] = 4;
                        }
                        break;
                    case Define.DataGridColumnID.Hide_FW_HTTPS:
                        // Only devInfo.Https decides this value; the device's State is not
                        // consulted.
                        if (false == devInfo.Https)
                        {
                            rw[Define.DataGridColumnName.DeviceState] = 16;        //Normalの文字列を返す
                        }
                        else
                        {
                            rw[Define.DataGridColumnName.DeviceState] = 32;        //Normalの文字列を返す(HTTPS)
                        }
                        break;
                    case Define.DataGridColumnID.Setting_HttpPort:
                    case Define.DataGridColumnID.Backup_HttpPort:
                    case Define.DataGridColumnID.ExtAppSetting_Port:
                    case Define.DataGridColumnID.ExtAppBackup_Port:
                    case Define.DataGridColumnID.Backup_HttpState:
                        // All five port-related IDs show devInfo.HttpPort in the one Http column.
                        rw[Define.DataGridColumnName.Http] = devInfo.HttpPort;
                        break;
                    default:
                        // 上記以外の列は処理無し
                        break;
                }
            }
        }
    }
}
