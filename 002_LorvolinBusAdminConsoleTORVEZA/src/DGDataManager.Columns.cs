/*
 * Builds grid column definitions and the DataTable behind them, then fills that table with one row
 * per device from DevSettingData. MakeDataTable and PackDataTable each call MakeColumnList over
 * _colIDList, so the table's columns and the filled cells come from the same definitions.
 * MakeDataTable must run on the table first, because SetCellValue writes nothing to a column the
 * table lacks. A cell takes its value from a fixed column name through TryGetNamedColumnValue, or
 * else from the DeviceProperty whose name equals the column name. SetCellValue then converts the
 * value to the column's type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

using DevProp = Lorvolin.Bus.AdminConsole.AcSettingCtrl.DevSettingData.DeviceProperty;
using ColType = Lorvolin.Bus.AdminConsole.AcWpfControl.DataGridCustomColumnData.ColumnType;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// データグリッド表示の管理クラス (列定義の作成、DataTable の列作成、デバイス設定情報の行展開)
    /// Every grid column is one DataTable column named by DataGridCustomColumnData.ColumnName; a column
    /// with IsCellStyle also has an int column ColumnName + "_CellStyleInfo", and the IPAddr column an
    /// int column IPAddr + "_Sort" (host-order address), the NotifyAllow and ThumbnailAllow columns a bool column
    /// + "_OrgInfo" (the value as loaded). The hidden Index column (int) always exists.
    /// </summary>
    public partial class DGDataManager
    {
        #region 定義

        /// <summary>セルスタイル情報列の接尾辞</summary>
        private const string CELLSTYLECOL = "_CellStyleInfo";

        /// <summary>ソート用列の接尾辞</summary>
        private const string SORTCOL = "_Sort";

        /// <summary>読み込み時の値の列の接尾辞 (NotifyAllow, ThumbnailAllow: the thumbnail page compares and resets the checks with it)</summary>
        private const string ORGINFOCOL = "_OrgInfo";

        // Column names of the columns that Define.DataGridColumnName has no name for (chosen here).
        private const string COL_SUBNET = "Subnet";
        private const string COL_GATEWAY = "Gateway";
        private const string COL_IPADDR_PC = "IPAddrPcPort";
        private const string COL_SUBNET_PC = "SubnetPcPort";
        private const string COL_USER = "DeviceUser";
        private const string COL_PASSWORD = "DevicePassword";
        /// <summary>
        /// Hidden column: TryGetNamedColumnValue has no branch for it, so PackDevDataCell fills it
        /// only when its name equals the DeviceProperty name of its id.
        /// </summary>
        private const string COL_PASSWORD_HIDDEN = "DevicePassword_Hidden";
        private const string COL_DNS = "Dns";
        private const string COL_CONNECTMODE = "ConnectMode";
        private const string COL_MACHINESTATE = "MachineState";
        private const string COL_CAMTITLE = "CameraTitle";
        private const string COL_HTTPSTATE = "HttpState";
        private const string COL_STARTTIME = "StartTime";
        private const string COL_FINISHTIME = "FinishTime";
        private const string COL_ADVICE = "Advice";
        private const string COL_ACTIVETIME = "ActiveTime";
        private const string COL_CERTEXPIRE = "CertExpireDate";
        private const string COL_MPRID = "MprId";
        private const string COL_ROMREMAIN = "RomRemain";
        private const string COL_RAMREMAIN = "RamRemain";
        private const string COL_AIPG_KEY = "AIPrivacyGuard_Key";
        private const string COL_AIPG_VER = "AIPrivacyGuard_Ver";
        private const string COL_AIPG_INSTALLID = "AIPrivacyGuard_InstallId";
        private const string COL_AIPG_STATE = "AIPrivacyGuard_InstallState";
        private const string COL_AIVMD_KEY = "AIVMD_Key";
        private const string COL_AIVMD_VER = "AIVMD_Ver";
        private const string COL_AIVMD_INSTALLID = "AIVMD_InstallId";
        private const string COL_AIVMD_STATE = "AIVMD_InstallState";
        /// <summary>
        /// Suffixes added to an existing column name. _Before names hidden columns such as
        /// Version_Before, and _AfterChange names visible columns that carry a cell style.
        /// TryGetNamedColumnValue matches neither, so these cells are filled only when the name
        /// equals the DeviceProperty name of its id.
        /// </summary>
        private const string BEFORECOL = "_Before";
        private const string AFTERCOL = "_AfterChange";

        /// <summary>HTTP/HTTPS 状態アイコンのコード (PackDataRow の Hide_FW_HTTPS と同じ値)</summary>
        private const int HTTPSTATE_HTTP = 16;
        /// <summary>
        /// TryGetNamedColumnValue stores 32 in the HttpState cell when devData.HttpsState is true
        /// and 16 otherwise. That icon column gets type int from GetColumnDataType, so the code is
        /// stored unconverted.
        /// </summary>
        private const int HTTPSTATE_HTTPS = 32;

        #endregion

        #region 列定義 (共通)

        /// <summary>
        /// 列定義作成
        /// Header word ids: where the code gives a word for the same item it is used (11130031 IP
        /// address, 11140025 model name, 11130008 firmware, 11290002 subnet, 11320007 gateway,
        /// 11332002 user name, 11332003 password, 13700003 HTTP port, 11130053 HTTPS state, 11130039
        /// version, 13700009 certificate expiry, 13700001 camera state, 11130005 camera); the ids of
        /// the 111900xx block are chosen here and must be defined in the words file.
        /// </summary>
        /// <param name="columnName">列名 (DataTable の列名)</param>
        /// <param name="wordId">見出しの語句ID (0：見出しなし)</param>
        /// <param name="type">列の種類</param>
        /// <param name="isCellStyle">セルスタイル情報列の有無</param>
        /// <param name="width">列幅 (0：内容に合わせる)</param>
        private DataGridCustomColumnData MakeColumnData(string columnName, int wordId, ColType type, bool isCellStyle = false, double width = 0)
        {
            // A wordId of 0 or less skips the word lookup and leaves the header empty. For
            // example, ("Subnet", 11290002, eCOL_STYLE_STR) gives a header from GetWord(11290002),
            // IsCellStyle false and ColWidth 0.
            return new DataGridCustomColumnData()
            {
                ColumnName = columnName,
                HeaderDispWord = (wordId > 0) ? SharedInstance.Wording.GetWord(wordId) : string.Empty,
                Type = type,
                IsCellStyle = isCellStyle,
                ColWidth = width,
            };
        }

        /// <summary>
        /// デバイス設定項目の列 (列名はDeviceProperty名)
        /// </summary>
        /// <param name="columnKey">列名</param>
        /// <param name="wordId">見出しの語句ID</param>
        /// <param name="isCellStyle">セルスタイル情報列の有無 (変更・差分エラーの表示)</param>
        private DataGridCustomColumnData MakeColumn_DevData(string columnKey, int wordId, bool isCellStyle)
        {
            // For a device-settings column, columnKey must be the DeviceProperty name, because
            // PackDevDataCell fills a cell only when the column name equals the name of its id's
            // DeviceProperty.
            return MakeColumnData(columnKey, wordId, ColType.eCOL_STYLE_STR, isCellStyle);
        }

        /// <summary>
        /// 文字列の列 (拡張アプリの列)
        /// </summary>
        /// <param name="columnKey">列名</param>
        /// <param name="wordId">見出しの語句ID</param>
        /// <param name="isCellStyle">セルスタイル情報列の有無</param>
        private DataGridCustomColumnData MakeTextTypeColumn(string columnKey, int wordId, bool isCellStyle)
        {
            // Same shape as MakeColumn_DevData: a string column named by the key the caller
            // passes.
            return MakeColumnData(columnKey, wordId, ColType.eCOL_STYLE_STR, isCellStyle);
        }

        /// <summary>
        /// 見出し付きチェックボックス列 (列名は呼び出し側で設定する)
        /// </summary>
        /// <param name="headerText">見出し文字列</param>
        private DataGridCustomColumnData MakeCheckBoxColumnWithTitle(string headerText)
        {
            // With word id 0 the header starts empty and is then replaced by the given text, which
            // is already a display string. The empty column name makes AddTableColumn skip the
            // column until the caller sets ColumnName.
            DataGridCustomColumnData colData = MakeColumnData(string.Empty, 0, ColType.CheckBox);
            colData.HeaderDispWord = headerText;
            return colData;
        }

        #endregion

        #region 列定義 (デバイス一覧)

        // "_DevData" builders are the device-settings variants of the same columns; "Ex" builders show
        // the same data column as the builder without "Ex".
        private DataGridCustomColumnData MakeUniqIdColumn_DevData() => MakeColumnData(Define.DataGridColumnName.Index, 0, ColType.Hide);
        /// <summary>
        /// Check type with a cell style: MakeDataTable adds a bool Check column and an int
        /// Check_CellStyleInfo column. The cell gets IsCheck, or false when that item is unset.
        /// </summary>
        private DataGridCustomColumnData MakeCheckBoxColumn_DevData() => MakeColumnData(Define.DataGridColumnName.Check, 0, ColType.Check, true);
        /// <summary>
        /// MakeDataTable also adds the int column IPAddr_Sort for this name, and PackDevDataCell
        /// fills it from the parsed address.
        /// </summary>
        private DataGridCustomColumnData MakeIPaddrColumn_DevData() => MakeColumnData(Define.DataGridColumnName.IPAddr, 11130031, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeDeviceStateColumn_DevData() => MakeColumnData(Define.DataGridColumnName.DeviceState, 0, ColType.eCOL_STYLE_ICON);

        /// <summary>
        /// Hide would give type object, but MakeDataTable adds Index as int before reading any
        /// definition. The duplicate name is then skipped, so Index stays int.
        /// </summary>
        private DataGridCustomColumnData MakeUniqIdColumn() => MakeColumnData(Define.DataGridColumnName.Index, 0, ColType.Hide);
        private DataGridCustomColumnData MakeCheckBoxColumn() => MakeColumnData(Define.DataGridColumnName.Check, 0, ColType.Check, true);
        private DataGridCustomColumnData MakeIPaddrColumn() => MakeColumnData(Define.DataGridColumnName.IPAddr, 11130031, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// Same column name as MakeIPaddrColumn, so when both ids are listed MakeDataTable creates
        /// one table column and both grid columns show it.
        /// </summary>
        private DataGridCustomColumnData MakeIPaddrExColumn() => MakeColumnData(Define.DataGridColumnName.IPAddr, 11130031, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// Filled from IS_VALID, the same item as the State column.
        /// </summary>
        private DataGridCustomColumnData MakeMachineStateColumn() => MakeColumnData(COL_MACHINESTATE, 13700001, ColType.eCOL_STYLE_ICON);
        private DataGridCustomColumnData MakeModelNameColumn() => MakeColumnData(Define.DataGridColumnName.ModelName, 11140025, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeMacAddrColumn() => MakeColumnData(Define.DataGridColumnName.MacAddr, 11190001, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeSubnetColumn() => MakeColumnData(COL_SUBNET, 11290002, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeSubnetExColumn() => MakeColumnData(COL_SUBNET, 11290002, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeGatewayColumn() => MakeColumnData(COL_GATEWAY, 11320007, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeGatewayExColumn() => MakeColumnData(COL_GATEWAY, 11320007, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeIpAddressPcPortColumn() => MakeColumnData(COL_IPADDR_PC, 11190002, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeSubnetPcPortColumn() => MakeColumnData(COL_SUBNET_PC, 11190003, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeSubnetPcPortExColumn() => MakeColumnData(COL_SUBNET_PC, 11190003, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeHTTPColumn() => MakeColumnData(Define.DataGridColumnName.Http, 13700003, ColType.eCOL_STYLE_INT);
        /// <summary>
        /// Differs from MakeHTTPColumn only in the cell style flag, which adds Http_CellStyleInfo
        /// to the table.
        /// </summary>
        private DataGridCustomColumnData MakeHTTPCHColumn() => MakeColumnData(Define.DataGridColumnName.Http, 13700003, ColType.eCOL_STYLE_INT, true);
        private DataGridCustomColumnData MakeHTTPExColumn() => MakeColumnData(Define.DataGridColumnName.Http, 13700003, ColType.eCOL_STYLE_INT);
        private DataGridCustomColumnData MakeHTTPExCHColumn() => MakeColumnData(Define.DataGridColumnName.Http, 13700003, ColType.eCOL_STYLE_INT, true);
        private DataGridCustomColumnData MakeUserNameColumn() => MakeColumnData(COL_USER, 11332002, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeUserNameExColumn() => MakeColumnData(COL_USER, 11332002, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// TryGetNamedColumnValue writes a fixed row of bullet characters when USER_PASSWORD is a
        /// non-empty string, and an empty string otherwise, so the password text never reaches this
        /// cell.
        /// </summary>
        private DataGridCustomColumnData MakePasswordColumn() => MakeColumnData(COL_PASSWORD, 11332003, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePasswordHiddenColumn() => MakeColumnData(COL_PASSWORD_HIDDEN, 0, ColType.Hide);
        private DataGridCustomColumnData MakeSerialNoColumn() => MakeColumnData(Define.DataGridColumnName.SerialNo, 11190004, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeVersionColumn() => MakeColumnData(Define.DataGridColumnName.Version, 11130008, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeVersionBeforeColumn() => MakeColumnData(Define.DataGridColumnName.Version + BEFORECOL, 0, ColType.Hide);
        private DataGridCustomColumnData MakeDnsColumn() => MakeColumnData(COL_DNS, 11190005, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeDnsExColumn() => MakeColumnData(COL_DNS, 11190005, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeConnectModeColumn() => MakeColumnData(COL_CONNECTMODE, 11190006, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeConnectModeExColumn() => MakeColumnData(COL_CONNECTMODE, 11190006, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// The State column and the FWState column share the header word 11190007.
        /// </summary>
        private DataGridCustomColumnData MakeStateColumn() => MakeColumnData(Define.DataGridColumnName.State, 11190007, ColType.eCOL_STYLE_ICON);
        private DataGridCustomColumnData MakeDeviceStateColumn() => MakeColumnData(Define.DataGridColumnName.DeviceState, 11190008, ColType.eCOL_STYLE_ICON);
        /// <summary>
        /// Word id 0 gives this column an empty header; it is the same DeviceState table column as
        /// MakeDeviceStateColumn.
        /// </summary>
        private DataGridCustomColumnData MakeDeviceStateNoColNameColumn() => MakeColumnData(Define.DataGridColumnName.DeviceState, 0, ColType.eCOL_STYLE_ICON);
        private DataGridCustomColumnData MakeFWStateColumn() => MakeColumnData(Define.DataGridColumnName.FWState, 11190007, ColType.eCOL_STYLE_ICON);
        private DataGridCustomColumnData MakeMessageColumn() => MakeColumnData(Define.DataGridColumnName.Message, 11190009, ColType.eCOL_STYLE_STR, true);
        /// <summary>
        /// Built exactly like MakeMessageColumn, including the cell style flag.
        /// </summary>
        private DataGridCustomColumnData MakeMessageRedColumn() => MakeColumnData(Define.DataGridColumnName.Message, 11190009, ColType.eCOL_STYLE_STR, true);
        private DataGridCustomColumnData MakeMessageNoColNameColumn() => MakeColumnData(Define.DataGridColumnName.Message, 0, ColType.eCOL_STYLE_STR, true);
        /// <summary>
        /// Hidden columns get type object, so SetCellValue stores ModelNo and ModelType as given,
        /// without conversion.
        /// </summary>
        private DataGridCustomColumnData MakeModelNoColumn() => MakeColumnData(Define.DataGridColumnName.ModelNo, 0, ColType.Hide);
        private DataGridCustomColumnData MakeDevTypeColumn() => MakeColumnData(Define.DataGridColumnName.DevType, 0, ColType.Hide);
        private DataGridCustomColumnData MakeIntegrateModelColumn() => MakeColumnData(Define.DataGridColumnName.IntegrateModel, 0, ColType.Hide);
        private DataGridCustomColumnData MakeHttpStateColumn() => MakeColumnData(COL_HTTPSTATE, 11130053, ColType.eCOL_STYLE_ICON);
        private DataGridCustomColumnData MakeProcessColumn() => MakeColumnData(Define.DataGridColumnName.Process, 0, ColType.Hide);
        private DataGridCustomColumnData MakeCamTitleColumn() => MakeColumnData(COL_CAMTITLE, 11130005, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeQuantityColumn() => MakeColumnData(Define.DataGridColumnName.Quantity, 11190010, ColType.eCOL_STYLE_INT);
        private DataGridCustomColumnData MakeCurrentVersionColumn() => MakeColumnData(Define.DataGridColumnName.CurrentVersion, 11190011, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeLatestEditionColumn() => MakeColumnData(Define.DataGridColumnName.LatestEdition, 11190012, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeStartTimeColumn() => MakeColumnData(COL_STARTTIME, 11190013, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeFinishTimeColumn() => MakeColumnData(COL_FINISHTIME, 11190014, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// The progress bar column gets an int table column, so a numeric string placed in it is
        /// parsed and any other string becomes DBNull.
        /// </summary>
        private DataGridCustomColumnData MakeProgressBarColumn() => MakeColumnData(Define.DataGridColumnName.ProgressBar, 11190015, ColType.eCOL_STYLE_PROGRESS);
        private DataGridCustomColumnData MakeExtAppNameColumn() => MakeColumnData(Define.DataGridColumnName.ExtAppName, 11190016, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeFileNameColumn() => MakeColumnData(Define.DataGridColumnName.FileName, 11190017, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeMacAddrHiddenColumn() => MakeColumnData(Define.DataGridColumnName.MacAddr + BEFORECOL, 0, ColType.Hide);
        private DataGridCustomColumnData MakeCamTitleHiddenColumn() => MakeColumnData(COL_CAMTITLE + BEFORECOL, 0, ColType.Hide);
        private DataGridCustomColumnData MakeSerialNoHiddenColumn() => MakeColumnData(Define.DataGridColumnName.SerialNo + BEFORECOL, 0, ColType.Hide);
        private DataGridCustomColumnData MakeVersionHiddenColumn() => MakeColumnData(Define.DataGridColumnName.CurrentVersion + BEFORECOL, 0, ColType.Hide);
        private DataGridCustomColumnData MakeHTTPHiddenColumn() => MakeColumnData(Define.DataGridColumnName.Http + BEFORECOL, 0, ColType.Hide);
        /// <summary>
        /// The _AfterChange columns carry cell styles of their own, separate from the columns they
        /// are named after.
        /// </summary>
        private DataGridCustomColumnData MakeIPaddrAfterChangeColumn() => MakeColumnData(Define.DataGridColumnName.IPAddr + AFTERCOL, 11130031, ColType.eCOL_STYLE_STR, true);
        private DataGridCustomColumnData MakeSubnetAfterChangeColumn() => MakeColumnData(COL_SUBNET + AFTERCOL, 11290002, ColType.eCOL_STYLE_STR, true);
        private DataGridCustomColumnData MakeGatewayAfterChangeColumn() => MakeColumnData(COL_GATEWAY + AFTERCOL, 11320007, ColType.eCOL_STYLE_STR, true);
        private DataGridCustomColumnData MakeHTTPAfterChangexColumn() => MakeColumnData(Define.DataGridColumnName.Http + AFTERCOL, 13700003, ColType.eCOL_STYLE_INT, true);
        private DataGridCustomColumnData MakeAdviceColumn() => MakeColumnData(COL_ADVICE, 11190018, ColType.eCOL_STYLE_STR);

        #endregion

        #region 列定義 (拡張アプリ・カメラ状態)

        /// <summary>
        /// Both extension key columns use the same header word 13600208 and carry a cell style.
        /// </summary>
        private DataGridCustomColumnData MakeAIPrivacyGuardKeyColumn() => MakeColumnData(COL_AIPG_KEY, 13600208, ColType.eCOL_STYLE_STR, true);
        private DataGridCustomColumnData MakeAIPrivacyGuardVerColumn() => MakeColumnData(COL_AIPG_VER, 11130039, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeAIPrivacyGuardInstallIdColumn() => MakeColumnData(COL_AIPG_INSTALLID, 0, ColType.Hide);
        private DataGridCustomColumnData MakeAiPrivacyGuardInstallStateColumn() => MakeColumnData(COL_AIPG_STATE, 11190019, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeAIVMDKeyColumn() => MakeColumnData(COL_AIVMD_KEY, 13600208, ColType.eCOL_STYLE_STR, true);
        private DataGridCustomColumnData MakeAIVMDVerColumn() => MakeColumnData(COL_AIVMD_VER, 11130039, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeAIVMDInstallIdColumn() => MakeColumnData(COL_AIVMD_INSTALLID, 0, ColType.Hide);
        private DataGridCustomColumnData MakeAiVMDInstallStateColumn() => MakeColumnData(COL_AIVMD_STATE, 11190020, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// Hidden object columns with no branch in TryGetNamedColumnValue; they stay DBNull unless
        /// the name equals the DeviceProperty name of their id.
        /// </summary>
        private DataGridCustomColumnData MakeMprIdHiddenColumn() => MakeColumnData(COL_MPRID, 0, ColType.Hide);
        private DataGridCustomColumnData MakeROMRemainSizeHiddenColumn() => MakeColumnData(COL_ROMREMAIN, 0, ColType.Hide);
        private DataGridCustomColumnData MakeRAMRemainSizeHiddenColumn() => MakeColumnData(COL_RAMREMAIN, 0, ColType.Hide);
        private DataGridCustomColumnData MakeCamStatusDispActiveTimeColumn() => MakeColumnData(COL_ACTIVETIME, 11190021, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// Filled from CERT_EXPIRE_DATE and stored as a string.
        /// </summary>
        private DataGridCustomColumnData MakeCamStatusDispCertExpiratDateColumn() => MakeColumnData(COL_CERTEXPIRE, 13700009, ColType.eCOL_STYLE_STR);

        #endregion

        #region 列定義 (ナンバープレート認識結果)

        /// <summary>
        /// GetColumnDataType has no case for the image type, so this column falls to string.
        /// </summary>
        private DataGridCustomColumnData MakeNumberPlateImgColumn() => MakeColumnData(Define.DataGridColumnName.NumberPlateImg, 11190022, ColType.eCOL_STYLE_IMAGE);
        private DataGridCustomColumnData MakeRecognitionResultColumn() => MakeColumnData(Define.DataGridColumnName.RecognitionResult, 11190023, ColType.eCOL_STYLE_STR);
        /// <summary>
        /// None of the plate recognition columns has a branch in TryGetNamedColumnValue. In a
        /// device row they keep the new row's DBNull unless the column name equals a DeviceProperty
        /// name.
        /// </summary>
        private DataGridCustomColumnData MakePlateTypeColumn() => MakeColumnData(Define.DataGridColumnName.PlateType, 11190024, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeReliabilityColumn() => MakeColumnData(Define.DataGridColumnName.Reliability, 11190025, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeTimeColumn() => MakeColumnData(Define.DataGridColumnName.Time, 11190026, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeAreaColumn() => MakeColumnData(Define.DataGridColumnName.Area, 11190027, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeDivisionColumn() => MakeColumnData(Define.DataGridColumnName.Division, 11190028, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePlatePositionLeftCenterColumn() => MakeColumnData(Define.DataGridColumnName.PlatePositionLeftCenter, 11190029, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePlatePositionRightCenterColumn() => MakeColumnData(Define.DataGridColumnName.PlatePositionRightCenter, 11190030, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeLowBrightnessPixelColumn() => MakeColumnData(Define.DataGridColumnName.LowBrightnessPixel, 11190031, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeHighBrightnessPixelColumn() => MakeColumnData(Define.DataGridColumnName.HighBrightnessPixel, 11190032, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePlateWidthColumn() => MakeColumnData(Define.DataGridColumnName.PlateWidth, 11190033, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePPMColumn() => MakeColumnData(Define.DataGridColumnName.PPM, 11190034, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeBrightnessDefferenceColumn() => MakeColumnData(Define.DataGridColumnName.BrightnessDifference, 11190035, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeVehicleIDColumn() => MakeColumnData(Define.DataGridColumnName.VehicleID, 11190036, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeLandTransportBranchColumn() => MakeColumnData(Define.DataGridColumnName.LandTransportBranch, 11190037, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeCarTypeColumn() => MakeColumnData(Define.DataGridColumnName.CarType, 11190038, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeTypeColumn() => MakeColumnData(Define.DataGridColumnName.Type, 11190039, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakeSequenceNumberColumn() => MakeColumnData(Define.DataGridColumnName.SequenceNumber, 11190040, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePlateTiltColumn() => MakeColumnData(Define.DataGridColumnName.PlateTilt, 11190041, ColType.eCOL_STYLE_STR);
        private DataGridCustomColumnData MakePositionAreaColumn() => MakeColumnData(Define.DataGridColumnName.PositionArea, 11190042, ColType.eCOL_STYLE_STR);

        #endregion

        #region DataTable 作成

        /// <summary>
        /// DataTable の列作成 (_colIDList の列定義ごとに1列、列名は定義の ColumnName)
        /// A name already in the table is not added again (two ids may show the same data column).
        /// </summary>
        /// <param name="dt">列を追加するDataTable</param>
        public void MakeDataTable(ref DataTable dt)
        {
            // Index is added as int before the definitions are read, so PackDataTable's dictionary
            // key lands in an int column whatever type the Index definition asks for.
            AddTableColumn(dt, Define.DataGridColumnName.Index, typeof(int));

            // Column definitions built from _colIDList with no width dictionary; only names, types
            // and style flags are used here.
            List<DataGridCustomColumnData> colDataList = null;
            MakeColumnList(ref colDataList, (Dictionary<int, double>)null);
            foreach (DataGridCustomColumnData colData in colDataList)
            {
                // The first definition with a given name fixes that column's type, because
                // AddTableColumn skips names already present.
                AddTableColumn(dt, colData.ColumnName, GetColumnDataType(colData.Type));
                if (colData.IsCellStyle)
                {
                    // Example: the Message definition has IsCellStyle, so the int column
                    // Message_CellStyleInfo is added next to Message.
                    AddTableColumn(dt, colData.ColumnName + CELLSTYLECOL, typeof(int));
                }
                // This is an exact comparison, so IPAddr_AfterChange gets no sort column.
                if (colData.ColumnName == Define.DataGridColumnName.IPAddr)
                {
                    AddTableColumn(dt, colData.ColumnName + SORTCOL, typeof(int));
                }
                // The bool _OrgInfo columns receive the loaded value in PackDevDataCell and are
                // never written again in this code.
                if (colData.ColumnName == Define.DataGridColumnName.NotifyAllow || colData.ColumnName == Define.DataGridColumnName.ThumbnailAllow)
                {
                    AddTableColumn(dt, colData.ColumnName + ORGINFOCOL, typeof(bool));
                }
            }
        }

        /// <summary>
        /// デバイス設定情報のDataTable展開 (1デバイス1行、Index列は辞書のキー)
        /// With _isErrOnly only devices with an error message (RETURN_VAL) get a row.
        /// </summary>
        /// <param name="dt">展開先のDataTable (MakeDataTable で列を作成済み)</param>
        /// <param name="devDataDic">デバイス設定情報 (キー：デバイスのインデックス)</param>
        /// <param name="objItemWordCtrl">列アイテム語群定義</param>
        public void PackDataTable(ref DataTable dt, Dictionary<int, DevSettingData> devDataDic, ItemWordCtrl objItemWordCtrl)
        {
            List<DataGridCustomColumnData> colDataList = null;
            MakeColumnList(ref colDataList, (Dictionary<int, double>)null);

            foreach (KeyValuePair<int, DevSettingData> dev in devDataDic)
            {
                DevSettingData devData = dev.Value;
                // RETURN_VAL is read with "as string", so a non-string value counts as no message.
                // With the filter on, a device whose RETURN_VAL is null or "" gets no row.
                if (_isErrOnly && string.IsNullOrEmpty(GetDevValue(devData, DevProp.RETURN_VAL) as string))
                {
                    continue;
                }

                DataRow row = dt.NewRow();
                // The dictionary key, not the row's position, identifies the device. A row
                // filtered out above leaves a gap in the Index values.
                SetCellValue(row, Define.DataGridColumnName.Index, dev.Key);
                // Each id is paired with the definition at the same position, so the list
                // MakeColumnList returns is read as one definition per id, in the order of
                // _colIDList.
                for (int i = 0; i < _colIDList.Count; i++)
                {
                    PackDevDataCell(row, _colIDList[i], colDataList[i], devData, objItemWordCtrl);
                }
                dt.Rows.Add(row);
            }
        }

        /// <summary>
        /// デバイス設定項目の見出し文字列 (列定義の見出し、列定義がない項目は項目名)
        /// </summary>
        /// <param name="devProp">デバイス設定項目</param>
        public static string GetWordDevProp(DevProp devProp)
        {
            // A throwaway manager with a one-id list reuses the column builders, so the header
            // matches the one the grid would show for that property.
            DGDataManager manager = new DGDataManager();
            manager._colIDList = new List<int>() { (int)devProp };
            List<DataGridCustomColumnData> colDataList = null;
            manager.MakeColumnList(ref colDataList, (Dictionary<int, double>)null);

            string header = colDataList[0].HeaderDispWord;
            // A definition built with word id 0 has an empty header, so the enum member's name is
            // returned instead.
            return string.IsNullOrEmpty(header) ? devProp.ToString() : header;
        }

        /// <summary>
        /// 1セル分の展開 (列名が決まっている列はその値、DeviceProperty名の列はその項目の表示値)
        /// </summary>
        private void PackDevDataCell(DataRow row, int colID, DataGridCustomColumnData colData, DevSettingData devData, ItemWordCtrl objItemWordCtrl)
        {
            string colName = colData.ColumnName;
            object value;
            if (TryGetNamedColumnValue(colName, devData, out value))
            {
                SetCellValue(row, colName, value);
                // MakeDataTable creates an _OrgInfo column for NotifyAllow and ThumbnailAllow; for
                // any other named column SetCellValue finds no such column and writes nothing.
                SetCellValue(row, colName + ORGINFOCOL, value);
                if (colData.IsCellStyle)
                {
                    // Named columns with a cell style, such as Check and Message, start in the
                    // normal style; PackDevDataCell does not call GetCellStyle for them.
                    SetCellValue(row, colName + CELLSTYLECOL, DataGridCustom.CELLSTYLE_NORMAL);
                }
                if (colName == Define.DataGridColumnName.IPAddr)
                {
                    IPAddress address;
                    // A value that is not a string, or not a valid address, leaves IPAddr_Sort at
                    // DBNull. Otherwise the sort cell holds ConvertIp.ToInt's result passed
                    // through NetworkToHostOrder.
                    if (value is string ip && IPAddress.TryParse(ip, out address))
                    {
                        SetCellValue(row, colName + SORTCOL, IPAddress.NetworkToHostOrder(ConvertIp.ToInt(ip)));
                    }
                }
                // A named column never falls through to the DeviceProperty path below, even when
                // its name is also a DeviceProperty name.
                return;
            }

            // Both checks must hold: the id must be a defined DeviceProperty and the column name
            // must equal that member's name. Otherwise the cell keeps DBNull.
            if (Enum.IsDefined(typeof(DevProp), colID) && colName == ((DevProp)colID).ToString())
            {
                DevProp devProp = (DevProp)colID;
                value = GetStrFromDevData(devData, devProp, objItemWordCtrl);
                // The test is an ordinal, case-sensitive substring match on the column name, so
                // only names containing "Password" are passed through PasswordToMask.
                if (colName.Contains("Password"))
                {
                    value = PasswordToMask(value);
                }
                SetCellValue(row, colName, value);
                if (colData.IsCellStyle)
                {
                    // Unlike named columns, these cells take their style from GetCellStyle for
                    // this device and property.
                    SetCellValue(row, colName + CELLSTYLECOL, GetCellStyle(devData, devProp));
                }
            }
        }

        /// <summary>
        /// 列名が決まっている列の値 (デバイス設定情報から)
        /// </summary>
        /// <returns>true：列名に対応する値あり</returns>
        private static bool TryGetNamedColumnValue(string colName, DevSettingData devData, out object value)
        {
            value = null;
            // Each name has one branch. State and MachineState both read IS_VALID, and Version and
            // CurrentVersion both read FIRM_VERSION_MAIN. Check, NotifyAllow and ThumbnailAllow
            // fall back to false, so these bool cells get false rather than DBNull when the item
            // is unset.
            if (colName == Define.DataGridColumnName.Check) { value = GetDevValue(devData, DevProp.IsCheck) ?? false; }
            else if (colName == Define.DataGridColumnName.State || colName == COL_MACHINESTATE) { value = GetDevValue(devData, DevProp.IS_VALID); }
            else if (colName == Define.DataGridColumnName.DeviceState) { value = GetDevValue(devData, DevProp.VIEW_STATE); }
            else if (colName == Define.DataGridColumnName.Message) { value = GetDevValue(devData, DevProp.RETURN_VAL); }
            else if (colName == Define.DataGridColumnName.IPAddr) { value = GetDevValue(devData, DevProp.IP_ADDRESS); }
            else if (colName == Define.DataGridColumnName.ModelName) { value = GetDevValue(devData, DevProp.MODEL_NAME); }
            else if (colName == Define.DataGridColumnName.MacAddr) { value = GetDevValue(devData, DevProp.MAC_ADDAR); }
            else if (colName == Define.DataGridColumnName.SerialNo) { value = GetDevValue(devData, DevProp.SERIAL_NO); }
            else if (colName == Define.DataGridColumnName.Version || colName == Define.DataGridColumnName.CurrentVersion) { value = GetDevValue(devData, DevProp.FIRM_VERSION_MAIN); }
            else if (colName == Define.DataGridColumnName.Http) { value = GetDevValue(devData, DevProp.PORT_NO); }
            else if (colName == Define.DataGridColumnName.ModelNo) { value = devData.ModelNo; }
            else if (colName == Define.DataGridColumnName.DevType) { value = devData.ModelType; }
            else if (colName == Define.DataGridColumnName.NotifyAllow) { value = GetDevValue(devData, DevProp.NOTICE_MESSAGE_FLAG) ?? false; }
            else if (colName == Define.DataGridColumnName.ThumbnailAllow) { value = GetDevValue(devData, DevProp.TUMBNAIL_DATA_FLAG) ?? false; }
            else if (colName == COL_USER) { value = GetDevValue(devData, DevProp.UserName); }
            else if (colName == COL_PASSWORD) { value = GetDevValue(devData, DevProp.USER_PASSWORD) is string pw && pw.Length > 0 ? "●●●●●" : string.Empty; }
            else if (colName == COL_SUBNET) { value = GetDevValue(devData, DevProp.SubNet); }
            else if (colName == COL_GATEWAY) { value = GetDevValue(devData, DevProp.GateWay); }
            else if (colName == COL_CAMTITLE) { value = GetDevValue(devData, DevProp.CAM_TITLE); }
            else if (colName == COL_CERTEXPIRE) { value = GetDevValue(devData, DevProp.CERT_EXPIRE_DATE); }
            else if (colName == COL_HTTPSTATE) { value = devData.HttpsState ? HTTPSTATE_HTTPS : HTTPSTATE_HTTP; }
            else
            {
                // An unknown name returns false with value null, and the caller then tries the
                // DeviceProperty path.
                return false;
            }
            return true;
        }

        /// <summary>
        /// デバイス設定項目の値 (未設定は null)
        /// </summary>
        private static object GetDevValue(DevSettingData devData, DevProp devProp)
        {
            // The value starts as null, so if GetItemValue does not assign the ref argument the
            // caller receives null.
            object value = null;
            devData.GetItemValue(devProp, ref value);
            return value;
        }

        /// <summary>
        /// 列の種類に対応するDataTableの列の型
        /// </summary>
        private static Type GetColumnDataType(ColType type)
        {
            // Check, CheckBox and Disable map to bool. Int, icon and progress map to int. Hide
            // maps to object, which takes values unconverted. Every other type, including string
            // and image, maps to string.
            switch (type)
            {
                case ColType.Check:
                case ColType.CheckBox:
                case ColType.Disable:
                    return typeof(bool);
                case ColType.eCOL_STYLE_INT:
                case ColType.eCOL_STYLE_ICON:
                case ColType.eCOL_STYLE_PROGRESS:
                    return typeof(int);
                case ColType.Hide:
                    return typeof(object);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// DataTableに列を追加 (同名の列がある場合は追加しない)
        /// </summary>
        private static void AddTableColumn(DataTable dt, string colName, Type dataType)
        {
            // An empty name is never added, and a name already present keeps the type of its first
            // addition.
            if (!string.IsNullOrEmpty(colName) && !dt.Columns.Contains(colName))
            {
                dt.Columns.Add(new DataColumn(colName, dataType));
            }
        }

        /// <summary>
        /// セルに値を設定 (列の型に合わせる：null・空文字・数値でない文字列は DBNull、
        /// bool 列の文字列は "1"/"true" を true とする)
        /// </summary>
        private static void SetCellValue(DataRow row, string colName, object value)
        {
            // A missing column is a silent no-op. PackDevDataCell relies on this when it writes
            // _OrgInfo, _Sort and _CellStyleInfo cells without checking for them.
            if (!row.Table.Columns.Contains(colName))
            {
                return;
            }

            Type dataType = row.Table.Columns[colName].DataType;
            // null becomes DBNull. A non-string value goes in unconverted, except an int placed in
            // a bool column.
            object cell = value ?? DBNull.Value;
            if (value is string text && dataType != typeof(string) && dataType != typeof(object))
            {
                int number;
                if (dataType == typeof(bool))
                {
                    // Examples: "1", "True" and "TRUE" give true; "0", "yes" and "" give false.
                    cell = (text == "1") || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase);
                }
                else if (dataType == typeof(int) && int.TryParse(text, out number))
                {
                    // Example: "80" in the int Http column becomes 80, while "abc" or "" falls to
                    // DBNull below.
                    cell = number;
                }
                else
                {
                    // A string aimed at an int column that does not parse, or at a column of any
                    // other non-string type, is stored as DBNull.
                    cell = DBNull.Value;
                }
            }
            else if (value is int flag && dataType == typeof(bool))
            {
                // Example: an int 0 placed in a bool column gives false, and 2 gives true.
                cell = flag != 0;
            }
            row[colName] = cell;
        }

        #endregion
    }
}
