-- ICT_Create.sql: schema of the in-memory model DB (MainModel.InitializeModelDB loads this file,
-- then ICT_Insert.sql). Read by MainModel.DBfromTableCreate (MainModel.ModelDBTables.cs) and
-- MainModel.DBfromWordsTableCreate / DevSettingDataInstanceCreate (MainModel.ModelDBWords.cs).
-- "Class::Member" columns hold words that MainModel.ConvertWordToEnumValue resolves by simple
-- type name in the AcCommon assembly; 'NONE' gives -1 and '' gives -2 (AcSettingCtrl.CgiParamInfo.RAW_VALUE).

-- 機種情報
CREATE TABLE t_model_info (
    id_model        INTEGER PRIMARY KEY,    -- 機種ID (t_param_range / t_initialdata key)
    model_name      TEXT    NOT NULL,       -- 型番名 (device model name)
    model_value     TEXT    NOT NULL,       -- 型番 word: ModelCamera / ModelRecorder / ModelDecoder / ModelMNO
    model_types     INTEGER NOT NULL,       -- DatabaseDef.ModelKind (0,1 camera, 2 recorder, 3 decoder, 4 MNO)
    model_info      INTEGER NOT NULL,       -- camera: ModelCameraInfo.UniPhierTypes; recorder: ModelRecorderInfo.IPAddrChangeable
    attributes      INTEGER NOT NULL,       -- camera: ModelCameraInfo.CameraAttributes
    timer_internal  INTEGER NOT NULL,       -- ファームアップ待ち時間 (内蔵フラッシュ), seconds
    timer_display   INTEGER NOT NULL,       -- ファームアップ待ち時間 (ディスプレイ), seconds
    upload_type     INTEGER NOT NULL,       -- ファームアップ方式
    channel         INTEGER NOT NULL,       -- チャンネル数
    destination     INTEGER NOT NULL,       -- DatabaseDef.DestinationKind (1 = domestic, listed)
    supportlevel    INTEGER NOT NULL,       -- 2 own model id, 1/3 shared id of model 331, else not supported
    id_name         INTEGER NOT NULL        -- 表示語句ID (-1 = none)
);

-- 機器プロパティ (device-wide items)
CREATE TABLE t_deviceproperty_id (
    id_deviceproperty       INTEGER PRIMARY KEY,
    deviceproperty_value    TEXT    NOT NULL,   -- DeviceProperty::<member>
    itemtype                INTEGER NOT NULL    -- SetProperty.InputType
);

-- チャンネル毎の機器プロパティ
CREATE TABLE t_deviceproperty_ch_id (
    id_deviceproperty       INTEGER PRIMARY KEY,
    deviceproperty_value    TEXT    NOT NULL,   -- DevicePropertyCh::<member>
    itemtype                INTEGER NOT NULL
);

-- 日時設定プロパティ
CREATE TABLE t_deviceproperty_daytime_id (
    id_deviceproperty       INTEGER PRIMARY KEY,
    deviceproperty_value    TEXT    NOT NULL,   -- DateTimeProperty::<member>
    itemtype                INTEGER NOT NULL
);

-- CGIパラメータ種別 (id_cgi_param_kinds is the id_cgi_param it belongs to)
CREATE TABLE t_cgiparamkinds_id (
    id_cgi_param_kinds      INTEGER PRIMARY KEY,
    cgi_param_kinds_value   TEXT    NOT NULL    -- CgiKind::<member>
);

-- 項目とCGIパラメータの関連
CREATE TABLE t_item_relevance (
    id_deviceproperty   INTEGER NOT NULL,       -- t_deviceproperty_id / t_deviceproperty_ch_id
    cgi_param_value     TEXT    NOT NULL,       -- CgiParamItem::<member> (unique)
    id_cgi_param        INTEGER NOT NULL
);

-- CGI種別 (CGI path)
CREATE TABLE t_cgi_kinds (
    cgi_kinds_value     TEXT    NOT NULL,       -- CgiKind::<member>
    cgi_kinds_name      TEXT    NOT NULL        -- CGI path
);

-- 設定CGIパラメータ (one row per value word; '' = value passed as it is)
CREATE TABLE t_cgi_param (
    id_cgi_param        INTEGER NOT NULL,
    cgi_param_name      TEXT    NOT NULL,       -- CGI parameter ("{0}" = camera channel, i.e. DB channel + 1)
    cgi_param_value     TEXT    NOT NULL,       -- setting value word
    cgi_value_name      TEXT    NOT NULL        -- CGI value for it
);

-- setdata設定パラメータ (used for an id that has no t_cgi_param row)
CREATE TABLE t_setdata_item_set (
    id_cgi_param        INTEGER NOT NULL,
    setdata_param_name  TEXT    NOT NULL,
    setdata_value       TEXT    NOT NULL,
    cgi_value_name      TEXT    NOT NULL
);

-- setdata取得パラメータ
CREATE TABLE t_setdata_item_get (
    id_cgi_param        INTEGER NOT NULL,
    setdata_param_name  TEXT    NOT NULL,       -- setdata item name
    setdata_value       TEXT    NOT NULL,       -- setting value word ('' = value taken as it is)
    cgi_value_name      TEXT    NOT NULL,       -- setdata value for it
    channel             INTEGER NOT NULL        -- 0 device-wide item, n = channel index n-1
);

-- ファームアップ条件 (5.9.9 -> 6.0.x)
CREATE TABLE t_firmverup_combination_999 (
    device_firmver      INTEGER NOT NULL,       -- 0..5
    designation_firmver INTEGER NOT NULL,       -- 0..5
    need_firmver        INTEGER NOT NULL
);

-- ファームアップ条件 (4.0.x)
CREATE TABLE t_firmverup_combination_40x (
    device_firmver      INTEGER NOT NULL,
    designation_firmver INTEGER NOT NULL,
    need_firmver        INTEGER NOT NULL
);

-- 値の表示語句
CREATE TABLE t_name_param (
    id_deviceproperty   INTEGER NOT NULL,
    param_value         TEXT    NOT NULL,       -- setting value word
    id_name             INTEGER NOT NULL        -- 語句ID (-1 = none)
);

-- 機種毎の設定可能値 (channel 0 = device-wide item)
CREATE TABLE t_param_range (
    id_model            INTEGER NOT NULL,
    id_deviceproperty   INTEGER NOT NULL,
    param_value         TEXT    NOT NULL,
    channel             INTEGER NOT NULL
);

-- 機種毎の初期値 (initial_val: number text for ComboSelect/Numeric, True/False for CheckBox, text for Text)
CREATE TABLE t_initialdata (
    id_model            INTEGER NOT NULL,
    channel             INTEGER NOT NULL,
    id_deviceproperty   INTEGER NOT NULL,
    initial_val         TEXT    NOT NULL
);
