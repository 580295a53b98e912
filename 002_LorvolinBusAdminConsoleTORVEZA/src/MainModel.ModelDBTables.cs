/*
 * Loads model, setting-property, CGI-parameter, support-level and firmware-combination lookup
 * tables from the model database into this MainModel and into several shared helper objects.
 * DBfromTableCreate runs a series of select queries through _objDB, turns each row's text word
 * into an enum value with ConvertWordToEnumValue, and keeps only the rows for which that
 * conversion returns true. The dictionaries it builds are handed to DeviceInfoBasic,
 * _objCgiCreate, _objSetdataConversion and _objDeviceModel, while the model-id, firmware-wait and
 * property-type tables stay in fields of this class. Later sections depend on earlier ones: the
 * CGI parameter mapping reads the property ID tables, and the support-level section reuses the
 * camera, recorder and decoder DataTables. DBfromWordsTableCreate is the public command that
 * forwards to its ref overload.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.dbAccess;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using static Lorvolin.Bus.AdminConsole.AcCommon.DeviceInfoBasic;
using static Lorvolin.Bus.AdminConsole.AcCommon.ModelInfo;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
  public partial class MainModel
  {

    #region Private

    #region DB作成

    /// <summary>
    /// DBから各テーブルを作成
    /// </summary>
    private void DBfromTableCreate()
    {
      // それぞれのディクショナリより、リードオンリーのリストを作成する。
      List<ModelInfo> modelList = null;
      // A new dictionary is made on every call, so a second call rebuilds the tables instead of
      // appending to them; each device kind below is added exactly once.
      TypDeviceModelName = new Dictionary<eSaDeviceKinds, ReadOnlyCollection<ModelInfo>>();

      // レコーダー
      _firmUpWaitTimeTbl_Internal_Rec = new Dictionary<int, int>();
      // The firmware-wait, upload-type and model-id tables are all keyed by the converted model
      // enum value; the camera and decoder tables created here are filled in their own sections
      // further down.
      _firmUpWaitTimeTbl_Display_Rec = new Dictionary<int, int>();
      _firmUpWaitTimeTbl_Cam = new Dictionary<int, int>();
      _firmUpWaitTimeTbl_Dec = new Dictionary<int, int>();
      _firmUploadTypeTbl = new Dictionary<int, int>();
      _modelIdTbl_Rec = new Dictionary<int, int>();
      // The model kind enum is formatted into the query as its integer value, so only recorder
      // rows come back.
      var sqlitetable = string.Format("select * from t_model_info where model_types = {0};", (int)DatabaseDef.ModelKind.eMK_Recorder);
      DataTable dtRec = new DataTable();
      // dtRec is kept after this loop because the support-level section reads the same rows again.
      _objDB.SelectDB(dtRec, sqlitetable);
      modelList = new List<ModelInfo>();
      foreach (DataRow row in dtRec.Rows)
      {
        // int.Parse throws on empty or non-numeric text, and a DBNull cell becomes an empty string
        // through ToString, so one malformed row stops the whole table build.
        var id_model = int.Parse(row["id_model"].ToString());              // 外部キー。t_model_infoのidに紐づいている。
        var model_name = row["model_name"].ToString();                      // 型番名。文字列。
        var model_value = row["model_value"].ToString();                    // 型番。文字列。
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの。

        // Rows whose model_value does not convert against ModelRecorder are dropped with no entry
        // in any recorder table.
        if (ConvertWordToEnumValue(model_value, typeof(ModelRecorder), ref convertTypeValue))
        {
          var attributes = int.Parse(row["model_info"].ToString());     // 属性
          // For recorders the model_info column holds the IPAddrChangeable value; cameras read
          // their attribute flags from the separate attributes column instead.
          modelList.Add(new ModelRecorderInfo(convertTypeValue, model_name, (ModelRecorderInfo.IPAddrChangeable)attributes));
          // Dictionary.Add throws ArgumentException if two recorder rows convert to the same model
          // value, so each recorder model must appear only once in the table.
          _modelIdTbl_Rec.Add((int)convertTypeValue, id_model);

          var timer_internal = int.Parse(row["timer_internal"].ToString());     // ファームアップ経過待ちタイム(内蔵フラッシュ)
          var timer_display = int.Parse(row["timer_display"].ToString());       // ファームアップ経過待ちタイム(ディスプレイ)
          // Example: a row with converted value 5, timer_internal 300 and timer_display 120 gives
          // internal table [5] = 300 and display table [5] = 120.
          _firmUpWaitTimeTbl_Internal_Rec.Add((int)convertTypeValue, timer_internal);
          _firmUpWaitTimeTbl_Display_Rec.Add((int)convertTypeValue, timer_display);
        }
      }
      // modelList is replaced with a new list before each device kind, so every read-only wrapper
      // holds its own list and callers cannot add to it.
      TypDeviceModelName.Add(eSaDeviceKinds.Recorder, new ReadOnlyCollection<ModelInfo>(modelList));

      // カメラ
      _modelIdTbl_Cam = new Dictionary<int, int>();
      _channelNumTbl_Cam = new Dictionary<int, int>();

      // Both camera database kinds are read with one query and told apart per row below.
      var HDVM = (int)DatabaseDef.ModelKind.eMK_HD;
      var Secom = (int)DatabaseDef.ModelKind.eMK_Secom;
      sqlitetable = string.Format("select * from t_model_info where model_types = {0} or model_types = {1};",
          HDVM,
          Secom);
      DataTable dtCam = new DataTable();
      _objDB.SelectDB(dtCam, sqlitetable);
      modelList = new List<ModelInfo>();
      foreach (DataRow row in dtCam.Rows)
      {
        var id_model = int.Parse(row["id_model"].ToString());              // 外部キー。t_model_infoのidに紐づいている。
        var model_name = row["model_name"].ToString();                      // 型番名。文字列。
        var model_value = row["model_value"].ToString();                    // 型番。文字列。
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの。

        if (ConvertWordToEnumValue(model_value, typeof(ModelCamera), ref convertTypeValue))
        {
          var model_types = int.Parse(row["model_types"].ToString());       // モデルタイプ
          // The database kind is remapped to the CameraTypes index: HD becomes 0 and Secom becomes
          // 1. For example, a Secom row is built as (CameraTypes)1.
          if (model_types == HDVM)
          {
            model_types = 0;
          }
          else if (model_types == Secom)
          {
            model_types = 1;
          }
          else
          {
            continue;
          }
          // For cameras the model_info column is cast to UniPhierTypes, a different meaning from
          // the recorder use of the same column.
          var model_info = int.Parse(row["model_info"].ToString());         // MN番号
          var attributes = int.Parse(row["attributes"].ToString());         // 属性
          var camInfo = new ModelCameraInfo(convertTypeValue, model_name, (ModelCameraInfo.CameraTypes)model_types,
            (ModelCameraInfo.UniPhierTypes)model_info, (ModelCameraInfo.CameraAttributes)attributes);
          // Contains relies on ModelCameraInfo equality, so the model list skips a camera that
          // compares equal to one already added.
          if (!modelList.Contains(camInfo))
          {
            modelList.Add(camInfo);
          }
          // This Add and the ones after it are not guarded, so a repeated converted camera value
          // throws ArgumentException.
          _modelIdTbl_Cam.Add((int)convertTypeValue, id_model);
          var timer_internal = int.Parse(row["timer_internal"].ToString());     // ファームアップ経過待ちタイム(内蔵フラッシュ)
          _firmUpWaitTimeTbl_Cam.Add((int)convertTypeValue, timer_internal);
          // upload_type is stored as a raw integer per camera model and is only recorded for
          // cameras.
          var upload_type = int.Parse(row["upload_type"].ToString());   // ファームアップ方式
          _firmUploadTypeTbl.Add((int)convertTypeValue, upload_type);
          // Per-model channel count, kept in _channelNumTbl_Cam under the converted camera value.
          var channel = int.Parse(row["channel"].ToString());               // チャンネル見栄
          _channelNumTbl_Cam.Add((int)convertTypeValue, channel);

        }
      }
      TypDeviceModelName.Add(eSaDeviceKinds.Camera, new ReadOnlyCollection<ModelInfo>(modelList));

      // デコーダー
      _modelIdTbl_Dec = new Dictionary<int, int>();
      // Decoders use plain ModelInfo with no attribute fields, and only the internal-flash wait
      // time is stored for them.
      sqlitetable = string.Format("select * from t_model_info where model_types = {0};", (int)DatabaseDef.ModelKind.eMK_Decorder);
      DataTable dtDec = new DataTable();
      _objDB.SelectDB(dtDec, sqlitetable);
      modelList = new List<ModelInfo>();
      foreach (DataRow row in dtDec.Rows)
      {
        var id_model = int.Parse(row["id_model"].ToString());              // 外部キー。t_model_infoのidに紐づいている。
        var model_name = row["model_name"].ToString();                      // 型番名。文字列。
        var model_value = row["model_value"].ToString();                    // 型番。文字列。
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの。

        if (ConvertWordToEnumValue(model_value, typeof(ModelDecoder), ref convertTypeValue))
        {
          modelList.Add(new ModelInfo(convertTypeValue, model_name));
          _modelIdTbl_Dec.Add((int)convertTypeValue, id_model);
          var timer_internal = int.Parse(row["timer_internal"].ToString());     // ファームアップ経過待ちタイム(内蔵フラッシュ)
          _firmUpWaitTimeTbl_Dec.Add((int)convertTypeValue, timer_internal);
        }
      }
      TypDeviceModelName.Add(eSaDeviceKinds.Decoder, new ReadOnlyCollection<ModelInfo>(modelList));

      // MNO
      sqlitetable = string.Format("select * from t_model_info where model_types = {0};", (int)DatabaseDef.ModelKind.eMK_MNO);
      // MNO rows only feed the model name list; no model-id or timer table is built for them, and
      // id_model is not read.
      DataTable dtMnoInfo = new DataTable();
      _objDB.SelectDB(dtMnoInfo, sqlitetable);
      modelList = new List<ModelInfo>();
      foreach (DataRow row in dtMnoInfo.Rows)
      {
        var model_name = row["model_name"].ToString();                      // 型番名。文字列。
        var model_value = row["model_value"].ToString();                    // 型番。文字列。
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの。

        if (ConvertWordToEnumValue(model_value, typeof(ModelMNO), ref convertTypeValue))
        {
          modelList.Add(new ModelInfo(convertTypeValue, model_name));
        }
      }
      TypDeviceModelName.Add(eSaDeviceKinds.MNO, new ReadOnlyCollection<ModelInfo>(modelList));

      // Published only after all four device kinds have been added, so readers of DeviceModelNames
      // see the complete dictionary.
      DeviceInfoBasic.DeviceModelNames = TypDeviceModelName;

      #region 機器プロパティ

      // The local devicePropertyTbl maps the database id_deviceproperty to the converted enum
      // value, and _propertyDataTypeTbl maps that enum value to its itemtype. The local is kept
      // because the CGI section below uses it directly.
      var devicePropertyTbl = new Dictionary<int, int>();
      _propertyDataTypeTbl = new Dictionary<int, int>();
      sqlitetable = string.Empty;
      sqlitetable = string.Format("select * from t_deviceproperty_id");
      DataTable dtDevicePpty = new DataTable();
      _objDB.SelectDB(dtDevicePpty, sqlitetable);
      foreach (DataRow row in dtDevicePpty.Rows)
      {
        var deviceProperty_Value = row["deviceproperty_value"].ToString();  // 文字列
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの

        // Property words, CGI kind words and CGI parameter words in this method are all converted
        // against the AcSettingCtrl.AcSettingCtrl type.
        if (ConvertWordToEnumValue(deviceProperty_Value, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          devicePropertyTbl.Add(int.Parse(row["id_deviceproperty"].ToString()), convertTypeValue);
          _propertyDataTypeTbl.Add(convertTypeValue, int.Parse(row["itemtype"].ToString()));
        }
      }
      _devicePropertyTbl = devicePropertyTbl;

      // チャンネルごとのプロパティ
      var devicePropertyTbl_Ch = new Dictionary<int, int>();
      // Same shape as the device property tables, built from the per-channel property table.
      _propertyDataTypeTbl_Ch = new Dictionary<int, int>();
      sqlitetable = string.Empty;
      sqlitetable = string.Format("select * from t_deviceproperty_ch_id");
      DataTable dtDevicePpty_Ch = new DataTable();
      _objDB.SelectDB(dtDevicePpty_Ch, sqlitetable);
      foreach (DataRow row in dtDevicePpty_Ch.Rows)
      {
        var deviceProperty_Value = row["deviceproperty_value"].ToString();  // 文字列
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの

        if (ConvertWordToEnumValue(deviceProperty_Value, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          devicePropertyTbl_Ch.Add(int.Parse(row["id_deviceproperty"].ToString()), convertTypeValue);
          _propertyDataTypeTbl_Ch.Add(convertTypeValue, int.Parse(row["itemtype"].ToString()));
        }
      }
      // The local per-channel table is reused below to resolve property ids that are absent from
      // the general table.
      _devicePropertyTbl_Ch = devicePropertyTbl_Ch;

      // 日中切換設定機器プロパティ
      var devicePropertyTbl_DayTime = new Dictionary<int, int>();
      // Same shape again, built from the day-time switching property table; the CGI section below
      // does not consult it.
      _propertyDataTypeTbl_DayTime = new Dictionary<int, int>();
      sqlitetable = string.Empty;
      sqlitetable = string.Format("select * from t_deviceproperty_daytime_id");
      DataTable dtDevicePpty_DayTime = new DataTable();
      _objDB.SelectDB(dtDevicePpty_DayTime, sqlitetable);
      foreach (DataRow row in dtDevicePpty_DayTime.Rows)
      {
        var deviceProperty_Value = row["deviceproperty_value"].ToString();  // 文字列
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの

        if (ConvertWordToEnumValue(deviceProperty_Value, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          devicePropertyTbl_DayTime.Add(int.Parse(row["id_deviceproperty"].ToString()), convertTypeValue);
          _propertyDataTypeTbl_DayTime.Add(convertTypeValue, int.Parse(row["itemtype"].ToString()));
        }
      }
      _devicePropertyTbl_DayTime = devicePropertyTbl_DayTime;
      #endregion

      #region CGIパラメータの種別

      // Maps id_cgi_param_kinds to the converted kind value; in the parameter loop a missing key
      // leaves the kind at -1.
      var cgiParamIDTbl = new Dictionary<int, int>();
      sqlitetable = string.Empty;
      sqlitetable = string.Format("select * from t_cgiparamkinds_id");
      DataTable dtCgiParamKindsId = new DataTable();
      _objDB.SelectDB(dtCgiParamKindsId, sqlitetable);
      foreach (DataRow row in dtCgiParamKindsId.Rows)
      {
        var cgiParamKinds_Value = row["cgi_param_kinds_value"].ToString();  // 文字列
        var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの

        if (ConvertWordToEnumValue(cgiParamKinds_Value, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          cgiParamIDTbl.Add(int.Parse(row["id_cgi_param_kinds"].ToString()), convertTypeValue);
        }
      }
      _cgiParamIDTbl = cgiParamIDTbl;

      #endregion

      #region cgiパラメータ名

      sqlitetable = string.Empty;
      // dtItemRelevance is read once and iterated twice: once for itemRelevanceDic and once for
      // the per-parameter lists.
      sqlitetable = string.Format("select * from t_item_relevance");
      DataTable dtItemRelevance = new DataTable();
      _objDB.SelectDB(dtItemRelevance, sqlitetable);

      Dictionary<int, int> itemRelevanceDic = new Dictionary<int, int>();
      foreach (DataRow row in dtItemRelevance.Rows)
      {
        var idDeviceProperty = int.Parse(row["id_deviceproperty"].ToString());
        var cgiParamValue = row["cgi_param_value"].ToString();
        var convertTypeValue = -1;

        if (ConvertWordToEnumValue(cgiParamValue, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          // The property id is looked up in the general table first and in the per-channel table
          // only if that fails; ids found in neither are skipped, and Add throws if two relevance
          // rows convert to the same parameter value.
          if (devicePropertyTbl.ContainsKey(idDeviceProperty))
          { 
            itemRelevanceDic.Add(convertTypeValue, devicePropertyTbl[idDeviceProperty]);
          }
          else if (devicePropertyTbl_Ch.ContainsKey(idDeviceProperty))
          { 
            itemRelevanceDic.Add(convertTypeValue, devicePropertyTbl_Ch[idDeviceProperty]);
          }
        }
      }

      sqlitetable = string.Format("select * from t_cgi_kinds");
      DataTable dtCgiKinds = new DataTable();
      _objDB.SelectDB(dtCgiKinds, sqlitetable);
      Dictionary<int, string> cgiKindNameTable = new Dictionary<int, string>();
      foreach (DataRow row in dtCgiKinds.Rows)
      {
        var cgiKindValue = row["cgi_kinds_value"].ToString();
        var convertTypeValue = -1;
        if (ConvertWordToEnumValue(cgiKindValue, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          cgiKindNameTable.Add(convertTypeValue, row["cgi_kinds_name"].ToString());
        }
      }
      // CgiKindTable maps the converted CGI kind value to its cgi_kinds_name text.
      _objCgiCreate.CgiKindTable = cgiKindNameTable;

      // 個別設定
      Dictionary<int, List<CgiParamInfo>> paramGetNameTbl = new Dictionary<int, List<CgiParamInfo>>();
      Dictionary<int, List<CgiParamInfo>> paramNameGetTable = new Dictionary<int, List<CgiParamInfo>>();

      // The three parameter tables are loaded in full once and filtered in memory for each
      // relevance row instead of being queried once per row.
      var tableTest1 = "select * from t_cgi_param;";
      var tableTest2 = "select * from t_setdata_item_set;";
      var tableTest3 = "select * from t_setdata_item_get;";
      DataTable dtCgiParam = new DataTable();
      DataTable dtSetDataItemSet = new DataTable();
      DataTable dtSetDataItemGet = new DataTable();
      this._objDB.SelectDB(dtCgiParam, tableTest1);
      this._objDB.SelectDB(dtSetDataItemSet, tableTest2);
      this._objDB.SelectDB(dtSetDataItemGet, tableTest3);

      foreach (DataRow row in dtItemRelevance.Rows)
      {
        var cgiParamValue = row["cgi_param_value"].ToString();
        var convertTypeValue = -1;
        if (ConvertWordToEnumValue(cgiParamValue, typeof(AcSettingCtrl.AcSettingCtrl), ref convertTypeValue))
        {
          var idCgiParam = int.Parse(row["id_cgi_param"].ToString());
          var idDeviceProperty = int.Parse(row["id_deviceproperty"].ToString());
          var deviceProperty = -1;
          var devicePropertyCh = -1;
          var idCgiParamKinds = -1;
          var paramList = new List<CgiParamInfo>();
          var setParamList = new List<CgiParamInfo>();

          // table clone
          DataTable cgiParamTmp = dtCgiParam.Clone();
          foreach (var resultCgiParam in dtCgiParam.Select(string.Format("id_cgi_param={0}", idCgiParam)))
          {
            cgiParamTmp.ImportRow(resultCgiParam);
          }

          DataTable setDataItemSetTmp = dtSetDataItemSet.Clone();
          foreach (var resultSetDataItemSet in dtSetDataItemSet.Select(string.Format("id_cgi_param={0}", idCgiParam)))
          {
            setDataItemSetTmp.ImportRow(resultSetDataItemSet);
          }

          DataTable setDataItemGetTmp = dtSetDataItemGet.Clone();
          foreach (var resultSetDataItemGet in dtSetDataItemGet.Select(string.Format("id_cgi_param={0}", idCgiParam)))
          {
            setDataItemGetTmp.ImportRow(resultSetDataItemGet);
          }

          // cgiパラメータ名のリスト
          if (devicePropertyTbl.ContainsKey(idDeviceProperty))
          {
            // デバイスプロパティのID変換
            deviceProperty = devicePropertyTbl[idDeviceProperty];
          }
          // Unlike the itemRelevanceDic loop, both property tables are checked independently here,
          // so an id present in both sets both values; -1 marks one that was not found.
          if (devicePropertyTbl_Ch.ContainsKey(idDeviceProperty))
          {
            // デバイスプロパティのID変換
            devicePropertyCh = devicePropertyTbl_Ch[idDeviceProperty];
          }
          // The kind is looked up with the row's id_cgi_param and stays -1 when cgiParamIDTbl has
          // no such key.
          if (cgiParamIDTbl.ContainsKey(idCgiParam))
          {
            // CGIパラメータ種別のID変換
            idCgiParamKinds = cgiParamIDTbl[idCgiParam];
          }
          // Rows from t_cgi_param take precedence; t_setdata_item_set rows are used only when no
          // t_cgi_param row matched. If neither matched, an empty list is still registered below.
          if (cgiParamTmp.Rows.Count != 0)
          {
            foreach (DataRow resultRow in cgiParamTmp.Rows)
            {
              CgiParamInfo info = new CgiParamInfo();
              info.CgiParamName = resultRow["cgi_param_name"].ToString();
              // cgiParamValue is reused for the inner row's word; the dictionary key
              // convertTypeValue is left unchanged.
              cgiParamValue = resultRow["cgi_param_value"].ToString();
              var cgiValue = -1;
              if (ConvertWordToEnumValue(cgiParamValue, typeof(AcSettingCtrl.AcSettingCtrl), ref cgiValue))
              {
                info.CgiParamValue = cgiValue;
                info.CgiValueName = resultRow["cgi_value_name"].ToString();
                info.DeviceProperty = deviceProperty;
                info.DevicePropertyCh = devicePropertyCh;
                info.CgiParamKinds = idCgiParamKinds;
                paramList.Add(info);
              }
            }
          }
          else if (setDataItemSetTmp.Rows.Count != 0)
          {
            foreach (DataRow resultRow in setDataItemSetTmp.Rows)
            {
              CgiParamInfo info = new CgiParamInfo();
              info.CgiParamName = resultRow["setdata_param_name"].ToString();
              var cgiParam = resultRow["setdata_value"].ToString();
              var convertType = -1;
              if (ConvertWordToEnumValue(cgiParam, typeof(AcSettingCtrl.AcSettingCtrl), ref convertType))
              {
                info.CgiParamValue = convertType;
                info.CgiValueName = resultRow["cgi_value_name"].ToString();
                info.DeviceProperty = deviceProperty;
                info.DevicePropertyCh = devicePropertyCh;
                info.CgiParamKinds = idCgiParamKinds;
                paramList.Add(info);
              }
            }

          }
          // Keyed by the converted parameter value of the relevance row, so a second relevance row
          // with the same value throws ArgumentException.
          paramGetNameTbl.Add(convertTypeValue, paramList);

          // setdata更新用
          // setdata版用の取得登録処理
          foreach (DataRow resultRow in setDataItemGetTmp.Rows)
          {
            CgiParamInfo info = new CgiParamInfo();
            info.CgiParamName = resultRow["setdata_param_name"].ToString();
            var cgiParam = resultRow["setdata_value"].ToString();
            var convertType = -1;
            if (ConvertWordToEnumValue(cgiParam, typeof(AcSettingCtrl.AcSettingCtrl), ref convertType))
            {
              info.CgiParamValue = convertType;
              info.CgiValueName = resultRow["cgi_value_name"].ToString();
              info.DeviceProperty = deviceProperty;
              info.DevicePropertyCh = devicePropertyCh;
              info.CgiParamKinds = idCgiParamKinds;
              // ChNo is set only for entries from t_setdata_item_get and is parsed from its
              // channel column.
              info.ChNo = int.Parse(resultRow["channel"].ToString());
              setParamList.Add(info);
            }
          }
          // Every converting relevance row gets a get-list here, even an empty one.
          paramNameGetTable.Add(convertTypeValue, setParamList);
        }
      }
      // paramGetNameTbl, built from t_cgi_param or t_setdata_item_set, becomes the set table of
      // _objCgiCreate.
      _objCgiCreate.CgiParamNameSetTable = paramGetNameTbl;

      // The same dictionary instance is given to both objects, so a change made through one is
      // seen by the other.
      _objCgiCreate.CgiParamNameGetTable = paramNameGetTable;
      _objSetdataConversion.CgiParamNameGetTable = paramNameGetTable;
      #endregion

      #region サポートしている機器
      // Support levels are collected per device kind, keyed by the converted model value.
      var supportedCameraLevelDic = new Dictionary<int, int>();
      var supportedRecorderLevelDic = new Dictionary<int, int>();
      var supportedDecorderLevelDic = new Dictionary<int, int>();

      // カメラ情報よりカメラのサポートレベルを抽出する。
      foreach (DataRow row in dtCam.Rows)
      {
        // Only rows whose destination is eDK_Domestic get a support level, while the model lists
        // above include every destination. Rows are filtered again on model type even though the
        // query already restricted them.
        if (int.Parse(row["destination"].ToString()) == (int)DatabaseDef.DestinationKind.eDK_Domestic)
        {
          var model_types = int.Parse(row["model_types"].ToString());
          if (model_types == HDVM || model_types == Secom)
          { 
            var model_value = row["model_value"].ToString();                    // 型番
            var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの
            if (ConvertWordToEnumValue(model_value, typeof(ModelCamera), ref convertTypeValue))
            {
              var supportlevel = int.Parse(row["supportlevel"].ToString());       // サポートレベル
              supportedCameraLevelDic.Add(convertTypeValue, supportlevel);
            }
          }
        }
      }
      // レコーダー情報よりレコーダーのサポートレベルを抽出する。
      foreach (DataRow row in dtRec.Rows)
      {
        // dtRec holds only recorder rows from its query, and the same domestic-destination test
        // applies as for cameras.
        if (int.Parse(row["destination"].ToString()) == (int)DatabaseDef.DestinationKind.eDK_Domestic &&
           int.Parse(row["model_types"].ToString()) == (int)DatabaseDef.ModelKind.eMK_Recorder)
        { 


          var model_value = row["model_value"].ToString();                    // 型番。文字列。
          var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの
          if (ConvertWordToEnumValue(model_value, typeof(ModelRecorder), ref convertTypeValue))
          {
            var supportlevel = int.Parse(row["supportlevel"].ToString());       // サポートレベル
            supportedRecorderLevelDic.Add(convertTypeValue, supportlevel);
          }
        }
      }
      // デコーダー情報よりデコーダーのサポートレベルを抽出する。
      foreach (DataRow row in dtDec.Rows)
      {
        // Decoders follow the same domestic rule, and Add throws if two domestic decoder rows
        // convert to the same value.
        if (int.Parse(row["destination"].ToString()) == (int)DatabaseDef.DestinationKind.eDK_Domestic &&
           int.Parse(row["model_types"].ToString()) == (int)DatabaseDef.ModelKind.eMK_Decorder)
        { 

          var model_value = row["model_value"].ToString();                    // 型番。文字列。
          var convertTypeValue = -1;                                          // 文字列を列挙値に変換したもの
          if (ConvertWordToEnumValue(model_value, typeof(ModelDecoder), ref convertTypeValue))
          {
            var supportlevel = int.Parse(row["supportlevel"].ToString());       // サポートレベル
            supportedDecorderLevelDic.Add(convertTypeValue, supportlevel);
          }
        }
      }
      // _objDeviceModel gets these three dictionaries only after all three loops have finished.
      _objDeviceModel.SupportedCameraLevel = supportedCameraLevelDic;
      _objDeviceModel.SupportedRecorderLevel = supportedRecorderLevelDic;
      _objDeviceModel.SupportedDecorderLevel = supportedDecorderLevelDic;


      #endregion

      #region ファーム更新条件

      // Nested table: the outer key is device_firmver 0 to 5, the inner key is designation_firmver
      // 0 to 5, and the value is the list of need_firmver entries for that pair.
      _firmverupCombination_999 = new Dictionary<int, Dictionary<int, List<int>>>();
      _firmverupCombination_40x = new Dictionary<int, Dictionary<int, List<int>>>();

      sqlitetable = string.Empty;
      sqlitetable = "select * from t_firmverup_combination_999;";
      DataTable dtFirmverup_999 = new DataTable();
      // Both loops run over codes 0 to 5 inclusive, so 6 × 6 = 36 inner lists are always created,
      // empty when no row matches, and any pair in that range has a key.
      _objDB.SelectDB(dtFirmverup_999, sqlitetable);
      //ファームアップ(5.9.9→6.0.x)
      for (int needFirmVerCnt = 0; needFirmVerCnt <= 5; needFirmVerCnt++)
      {
        var needFirmVerDic = new Dictionary<int, List<int>>();
        for (int designationFirmVerCnt = 0; designationFirmVerCnt <= 5; designationFirmVerCnt++)
        {
          // デバイスのファーム(5.9.9 6.0.0 6.0.1)
          // table clone
          DataTable firmverupTbl_999 = dtFirmverup_999.Clone();
          // Example: outer 2 and inner 3 select rows with device_firmver=2 and
          // designation_firmver=3, and their need_firmver values become the list at [2][3].
          foreach (var resultFirmverup999 in dtFirmverup_999.Select(string.Format(
            "device_firmver={0} and designation_firmver = {1}", needFirmVerCnt, designationFirmVerCnt)))
          {
            firmverupTbl_999.ImportRow(resultFirmverup999);
          }
          //必要なファームバージョンリスト
          var firmVerList = new List<int>();
          foreach (DataRow dr in firmverupTbl_999.Rows)
          {
            // The need_firmver values are stored in the order the filtered rows come back, with no
            // sorting or removal of duplicates.
            var needFirmVer = int.Parse(dr["need_firmver"].ToString());
            firmVerList.Add(needFirmVer);
          }
          needFirmVerDic.Add(designationFirmVerCnt, firmVerList);
        }
        _firmverupCombination_999.Add(needFirmVerCnt, needFirmVerDic);
      }

      sqlitetable = string.Empty;
      sqlitetable = "select * from t_firmverup_combination_40x;";
      DataTable dtFirmverup_40x = new DataTable();
      // The 4.0.x combination table is built with the same 6 × 6 shape from
      // t_firmverup_combination_40x.
      _objDB.SelectDB(dtFirmverup_40x, sqlitetable);
      //ファームアップ(4.0.x)
      for (int needFirmVerCnt = 0; needFirmVerCnt <= 5; needFirmVerCnt++)
      {
        var needFirmVerDic = new Dictionary<int, List<int>>();
        for (int designationFirmVerCnt = 0; designationFirmVerCnt <= 5;
             designationFirmVerCnt++)
        {
          // table clone
          DataTable firmverupTbl_40x = dtFirmverup_40x.Clone();
          foreach (var resultFirmverup40x in dtFirmverup_40x.Select(string.Format(
            "device_firmver={0} and designation_firmver = {1}", needFirmVerCnt, designationFirmVerCnt)))
          {
            firmverupTbl_40x.ImportRow(resultFirmverup40x);
          }
          //必要なファームバージョンリスト
          var firmVerList = new List<int>();
          foreach (DataRow dr in firmverupTbl_40x.Rows)
          {
            var needFirmVer = int.Parse(dr["need_firmver"].ToString());
            firmVerList.Add(needFirmVer);
          }
          needFirmVerDic.Add(designationFirmVerCnt, firmVerList);
        }
        _firmverupCombination_40x.Add(needFirmVerCnt, needFirmVerDic);
      }
      // The fields and _objDeviceModel hold the same dictionary instances, so both see the same
      // firmware combinations.
      _objDeviceModel.FirmverupCombination_999 = _firmverupCombination_999;
      _objDeviceModel.FirmverupCombination_40x = _firmverupCombination_40x;

      #endregion
    }

    #endregion DB作成

    #endregion

    #region Public


    #region Command


    #region DB作成


    /// <summary>
    /// DBから単語のテーブルを作成
    /// </summary>
    public void DBfromWordsTableCreate()
    {
      // The field is passed by ref, so the overload can replace the instance stored in
      // _objItemWordCtrl as well as fill it.
      DBfromWordsTableCreate(ref _objItemWordCtrl);
    }

    #endregion DB作成

    #endregion Command


    #endregion Public

  }
}
