-- ICT_Insert.sql: rows of the in-memory model DB (schema: ICT_Create.sql).
-- Models: the sample camera CAM-1 and recorder REC-1 (stubs/MakeDataFolder), a 4-channel camera,
-- and the "not supported" model (model_value NONE = -1, whose id every unknown model uses).
-- Word ids (id_name, 13990001-13990068) are display words for 002's words_*.csv; the text each
-- stands for is listed after t_name_param.

-- 機種情報
INSERT INTO t_model_info (id_model, model_name, model_value, model_types, model_info, attributes, timer_internal, timer_display, upload_type, channel, destination, supportlevel, id_name) VALUES
    (1, '',            'NONE',                                0, 0, 0, 1020, 1020, 0, 1, 1, -1, -1),
    (2, 'CAM-1',       'ModelCamera::CAM_1',                  0, 0, 0,  600,  600, 0, 1, 1,  2, 13990001),  -- CAM-1
    (3, 'WV-X6541LNT', 'ModelCamera::WV_X6541LNT_1a_2b_99',   0, 0, 0,  900,  900, 0, 4, 1,  2, 13990002),  -- WV-X6541LNT
    (4, 'REC-1',       'ModelRecorder::REC_1',                2, 0, 0, 1200, 1200, 0, 1, 1,  2, 13990003);  -- REC-1

-- 機器プロパティ (itemtype: SetProperty.InputType 0 Text, 1 ComboSelect, 2 Numeric, 3 CheckBox)
INSERT INTO t_deviceproperty_id (id_deviceproperty, deviceproperty_value, itemtype) VALUES
    (1, 'DeviceProperty::CAMERA_TITLE', 0),
    (2, 'DeviceProperty::TIME_DISPLAY_FORMAT', 1),
    (3, 'DeviceProperty::DATE_DISPLAY_FORMAT', 1),
    (4, 'DeviceProperty::IMAGE_SUPER_DYNAMIC', 1),
    (5, 'DeviceProperty::IMAGE_WHITE_BALANCE', 1),
    (6, 'DeviceProperty::IpMode', 1),
    (7, 'DeviceProperty::DNSMode', 1),
    (8, 'DeviceProperty::NTPTIMESERVER', 0),
    (9, 'DeviceProperty::SUMMER_TIME_MODE', 1),
    (10, 'DeviceProperty::CAMERA_H264_1_BITRATE', 2),
    (11, 'DeviceProperty::SET_MAINTENANCE_MODE_LAN1', 2),
    (12, 'DeviceProperty::SET_MAINTENANCE_MODE_LAN2', 2),
    (13, 'DeviceProperty::SET_MAINTENANCE_MODE_WIFI', 2),
    (14, 'DeviceProperty::SET_MAINTENANCE_MODE_WMA', 2),
    (15, 'DeviceProperty::SET_MAINTENANCE_MODE_STREAM', 2),
    (16, 'DeviceProperty::SET_MAINTENANCE_MODE_EASYSETUP', 2),
    (17, 'DeviceProperty::SET_MAINTENANCE_MODE_DISPLAY_CAMERA_VIDEO_THETA', 2),
    (18, 'DeviceProperty::CHECKBOX', 3),
    (19, 'DeviceProperty::IS_VALID', 2);

-- チャンネル毎の機器プロパティ
INSERT INTO t_deviceproperty_ch_id (id_deviceproperty, deviceproperty_value, itemtype) VALUES
    (1001, 'DevicePropertyCh::DEV_DATA_ENABLE_CH', 3);

-- 日時設定プロパティ
INSERT INTO t_deviceproperty_daytime_id (id_deviceproperty, deviceproperty_value, itemtype) VALUES
    (2001, 'DateTimeProperty::DEV_STRING_MONTH', 1),
    (2002, 'DateTimeProperty::DEV_STRING_WEEK', 1),
    (2003, 'DateTimeProperty::DEV_STRING_WEEKDAY', 1),
    (2004, 'DateTimeProperty::DEV_STRING_HOUR', 1),
    (2005, 'DateTimeProperty::DEV_STRING_AMPM', 1);

-- CGIパラメータ種別 (id = id_cgi_param)
INSERT INTO t_cgiparamkinds_id (id_cgi_param_kinds, cgi_param_kinds_value) VALUES
    (1, 'CgiKind::SET_BASIC'),
    (2, 'CgiKind::SET_BASIC'),
    (3, 'CgiKind::SET_BASIC'),
    (4, 'CgiKind::SET_IMAGE'),
    (5, 'CgiKind::SET_IMAGE'),
    (6, 'CgiKind::SET_NETWORK'),
    (7, 'CgiKind::SET_NETWORK'),
    (8, 'CgiKind::SET_BASIC'),
    (9, 'CgiKind::SET_BASIC'),
    (10, 'CgiKind::SET_IMAGE'),
    (11, 'CgiKind::SET_MAINTENANCE'),
    (12, 'CgiKind::SET_MAINTENANCE'),
    (13, 'CgiKind::SET_MAINTENANCE'),
    (14, 'CgiKind::SET_MAINTENANCE'),
    (15, 'CgiKind::SET_MAINTENANCE'),
    (16, 'CgiKind::SET_MAINTENANCE'),
    (17, 'CgiKind::SET_MAINTENANCE'),
    (18, 'CgiKind::SET_CHANNEL');

-- 項目とCGIパラメータの関連
INSERT INTO t_item_relevance (id_deviceproperty, cgi_param_value, id_cgi_param) VALUES
    (1, 'CgiParamItem::CP_CAMERA_TITLE', 1),
    (2, 'CgiParamItem::CP_TIME_DISPLAY_FORMAT', 2),
    (3, 'CgiParamItem::CP_DATE_DISPLAY_FORMAT', 3),
    (4, 'CgiParamItem::CP_SUPER_DYNAMIC', 4),
    (5, 'CgiParamItem::CP_WHITE_BALANCE', 5),
    (6, 'CgiParamItem::CP_IP_MODE', 6),
    (7, 'CgiParamItem::CP_DNS_MODE', 7),
    (8, 'CgiParamItem::CP_NTP_SERVER', 8),
    (9, 'CgiParamItem::CP_SUMMER_TIME_MODE', 9),
    (10, 'CgiParamItem::CP_H264_1_BITRATE', 10),
    (11, 'CgiParamItem::CP_MAINTENANCE_LAN1', 11),
    (12, 'CgiParamItem::CP_MAINTENANCE_LAN2', 12),
    (13, 'CgiParamItem::CP_MAINTENANCE_WIFI', 13),
    (14, 'CgiParamItem::CP_MAINTENANCE_WMA', 14),
    (15, 'CgiParamItem::CP_MAINTENANCE_STREAM', 15),
    (16, 'CgiParamItem::CP_MAINTENANCE_EASYSETUP', 16),
    (17, 'CgiParamItem::CP_MAINTENANCE_THETA', 17),
    (1001, 'CgiParamItem::CP_DATA_ENABLE_CH', 18);

-- CGI種別 (path on the camera)
INSERT INTO t_cgi_kinds (cgi_kinds_value, cgi_kinds_name) VALUES
    ('CgiKind::SET_BASIC',       '/cgi-bin/set_basic'),
    ('CgiKind::SET_IMAGE',       '/cgi-bin/set_image'),
    ('CgiKind::SET_NETWORK',     '/cgi-bin/set_network'),
    ('CgiKind::SET_MAINTENANCE', '/cgi-bin/set_maintenance'),
    ('CgiKind::SET_IEEE802_1X',  '/cgi-bin/set_ieee8021x'),
    ('CgiKind::SET_CHANNEL',     '/cgi-bin/set_channel');

-- 設定CGIパラメータ
INSERT INTO t_cgi_param (id_cgi_param, cgi_param_name, cgi_param_value, cgi_value_name) VALUES
    (1, 'cam_title', '', ''),
    (2, 'time_format', 'TimeFormatValue::H24', '24h'),
    (2, 'time_format', 'TimeFormatValue::H12', '12h'),
    (3, 'date_format', 'DateFormatValue::YMD', 'ymd'),
    (3, 'date_format', 'DateFormatValue::MDY', 'mdy'),
    (3, 'date_format', 'DateFormatValue::DMY', 'dmy'),
    (4, 'super_dynamic', 'OnOffValue::OFF', 'off'),
    (4, 'super_dynamic', 'OnOffValue::ON', 'on'),
    (5, 'white_balance', 'WhiteBalanceValue::ATW1', 'atw1'),
    (5, 'white_balance', 'WhiteBalanceValue::ATW2', 'atw2'),
    (5, 'white_balance', 'WhiteBalanceValue::AWC', 'awc'),
    (6, 'ip_mode', 'IpModeValue::STATIC', 'static'),
    (6, 'ip_mode', 'IpModeValue::DHCP', 'dhcp'),
    (6, 'ip_mode', 'IpModeValue::AUTO_IP', 'auto_ip'),
    (6, 'ip_mode', 'IpModeValue::AUTO_ADVANCED', 'auto_advanced'),
    (7, 'dns_mode', 'DnsModeValue::AUTO', 'auto'),
    (7, 'dns_mode', 'DnsModeValue::MANUAL', 'manual'),
    (8, 'ntp_server', '', ''),
    (9, 'summer_time', 'OnOffValue::OFF', 'off'),
    (9, 'summer_time', 'OnOffValue::ON', 'on'),
    (10, 'h264_1_bitrate', '', ''),
    (11, 'maint_lan1', '', ''),
    (12, 'maint_lan2', '', ''),
    (13, 'maint_wifi', '', ''),
    (14, 'maint_wma', '', ''),
    (15, 'maint_stream', '', ''),
    (16, 'maint_easysetup', '', ''),
    (17, 'maint_theta', '', ''),
    (18, 'ch{0}_enable', 'OnOffValue::OFF', 'off'),
    (18, 'ch{0}_enable', 'OnOffValue::ON', 'on');

-- setdata設定パラメータ: none (every item has t_cgi_param rows)

-- setdata取得パラメータ (setdata line "NAME,VALUE"; channel n = channel index n-1, setdata name CH<n+1>...)
INSERT INTO t_setdata_item_get (id_cgi_param, setdata_param_name, setdata_value, cgi_value_name, channel) VALUES
    (1, 'CAMTITLE', '', '', 0),
    (2, 'TIMEFORM', 'TimeFormatValue::H24', '0', 0),
    (2, 'TIMEFORM', 'TimeFormatValue::H12', '1', 0),
    (3, 'DATEFORM', 'DateFormatValue::YMD', '0', 0),
    (3, 'DATEFORM', 'DateFormatValue::MDY', '1', 0),
    (3, 'DATEFORM', 'DateFormatValue::DMY', '2', 0),
    (4, 'SDYNAMIC', 'OnOffValue::OFF', '0', 0),
    (4, 'SDYNAMIC', 'OnOffValue::ON', '1', 0),
    (5, 'WBMODE', 'WhiteBalanceValue::ATW1', '0', 0),
    (5, 'WBMODE', 'WhiteBalanceValue::ATW2', '1', 0),
    (5, 'WBMODE', 'WhiteBalanceValue::AWC', '2', 0),
    (6, 'IPMODE', 'IpModeValue::STATIC', '0', 0),
    (6, 'IPMODE', 'IpModeValue::DHCP', '1', 0),
    (6, 'IPMODE', 'IpModeValue::AUTO_IP', '2', 0),
    (6, 'IPMODE', 'IpModeValue::AUTO_ADVANCED', '3', 0),
    (7, 'DNSMODE', 'DnsModeValue::AUTO', '0', 0),
    (7, 'DNSMODE', 'DnsModeValue::MANUAL', '1', 0),
    (8, 'NTPADD', '', '', 0),
    (9, 'SUMMERTIME', 'OnOffValue::OFF', '0', 0),
    (9, 'SUMMERTIME', 'OnOffValue::ON', '1', 0),
    (10, 'H264BITRATE1', '', '', 0),
    (18, 'CH2ENABLE', 'OnOffValue::OFF', '0', 1),
    (18, 'CH2ENABLE', 'OnOffValue::ON', '1', 1),
    (18, 'CH3ENABLE', 'OnOffValue::OFF', '0', 2),
    (18, 'CH3ENABLE', 'OnOffValue::ON', '1', 2),
    (18, 'CH4ENABLE', 'OnOffValue::OFF', '0', 3),
    (18, 'CH4ENABLE', 'OnOffValue::ON', '1', 3);

-- ファームアップ条件: none (no firmware needs an intermediate version)

-- 値の表示語句
INSERT INTO t_name_param (id_deviceproperty, param_value, id_name) VALUES
    (2, 'TimeFormatValue::H24', 13990011),
    (2, 'TimeFormatValue::H12', 13990012),
    (3, 'DateFormatValue::YMD', 13990013),
    (3, 'DateFormatValue::MDY', 13990014),
    (3, 'DateFormatValue::DMY', 13990015),
    (4, 'OnOffValue::OFF', 13990016),
    (4, 'OnOffValue::ON', 13990017),
    (5, 'WhiteBalanceValue::ATW1', 13990018),
    (5, 'WhiteBalanceValue::ATW2', 13990019),
    (5, 'WhiteBalanceValue::AWC', 13990020),
    (6, 'IpModeValue::STATIC', 13990021),
    (6, 'IpModeValue::DHCP', 13990022),
    (6, 'IpModeValue::AUTO_IP', 13990023),
    (6, 'IpModeValue::AUTO_ADVANCED', 13990024),
    (7, 'DnsModeValue::AUTO', 13990025),
    (7, 'DnsModeValue::MANUAL', 13990026),
    (9, 'OnOffValue::OFF', 13990016),
    (9, 'OnOffValue::ON', 13990017),
    (2001, 'MonthValue::JAN', 13990031),
    (2001, 'MonthValue::FEB', 13990032),
    (2001, 'MonthValue::MAR', 13990033),
    (2001, 'MonthValue::APR', 13990034),
    (2001, 'MonthValue::MAY', 13990035),
    (2001, 'MonthValue::JUN', 13990036),
    (2001, 'MonthValue::JUL', 13990037),
    (2001, 'MonthValue::AUG', 13990038),
    (2001, 'MonthValue::SEP', 13990039),
    (2001, 'MonthValue::OCT', 13990040),
    (2001, 'MonthValue::NOV', 13990041),
    (2001, 'MonthValue::DEC', 13990042),
    (2002, 'WeekValue::FIRST', 13990043),
    (2002, 'WeekValue::SECOND', 13990044),
    (2002, 'WeekValue::THIRD', 13990045),
    (2002, 'WeekValue::FOURTH', 13990046),
    (2002, 'WeekValue::LAST', 13990047),
    (2003, 'WeekdayValue::SUN', 13990048),
    (2003, 'WeekdayValue::MON', 13990049),
    (2003, 'WeekdayValue::TUE', 13990050),
    (2003, 'WeekdayValue::WED', 13990051),
    (2003, 'WeekdayValue::THU', 13990052),
    (2003, 'WeekdayValue::FRI', 13990053),
    (2003, 'WeekdayValue::SAT', 13990054),
    (2004, 'HourValue::H1', 13990055),
    (2004, 'HourValue::H2', 13990056),
    (2004, 'HourValue::H3', 13990057),
    (2004, 'HourValue::H4', 13990058),
    (2004, 'HourValue::H5', 13990059),
    (2004, 'HourValue::H6', 13990060),
    (2004, 'HourValue::H7', 13990061),
    (2004, 'HourValue::H8', 13990062),
    (2004, 'HourValue::H9', 13990063),
    (2004, 'HourValue::H10', 13990064),
    (2004, 'HourValue::H11', 13990065),
    (2004, 'HourValue::H12', 13990066),
    (2005, 'AmPmValue::AM', 13990067),
    (2005, 'AmPmValue::PM', 13990068);
-- Word texts (id: English text):
--   13990001: CAM-1
--   13990002: WV-X6541LNT
--   13990003: REC-1
--   13990011: 24h
--   13990012: 12h
--   13990013: yyyy/mm/dd
--   13990014: mm/dd/yyyy
--   13990015: dd/mm/yyyy
--   13990016: Off
--   13990017: On
--   13990018: ATW1
--   13990019: ATW2
--   13990020: AWC
--   13990021: Static
--   13990022: DHCP
--   13990023: Auto(AutoIP)
--   13990024: Auto(Advanced)
--   13990025: Auto
--   13990026: Manual
--   13990031: Jan
--   13990032: Feb
--   13990033: Mar
--   13990034: Apr
--   13990035: May
--   13990036: Jun
--   13990037: Jul
--   13990038: Aug
--   13990039: Sep
--   13990040: Oct
--   13990041: Nov
--   13990042: Dec
--   13990043: 1st
--   13990044: 2nd
--   13990045: 3rd
--   13990046: 4th
--   13990047: Last
--   13990048: Sun
--   13990049: Mon
--   13990050: Tue
--   13990051: Wed
--   13990052: Thu
--   13990053: Fri
--   13990054: Sat
--   13990055: 1:00
--   13990056: 2:00
--   13990057: 3:00
--   13990058: 4:00
--   13990059: 5:00
--   13990060: 6:00
--   13990061: 7:00
--   13990062: 8:00
--   13990063: 9:00
--   13990064: 10:00
--   13990065: 11:00
--   13990066: 12:00
--   13990067: AM
--   13990068: PM

-- 機種毎の設定可能値
INSERT INTO t_param_range (id_model, id_deviceproperty, param_value, channel) VALUES
    (2, 2, 'TimeFormatValue::H24', 0),
    (2, 2, 'TimeFormatValue::H12', 0),
    (2, 3, 'DateFormatValue::YMD', 0),
    (2, 3, 'DateFormatValue::MDY', 0),
    (2, 3, 'DateFormatValue::DMY', 0),
    (2, 4, 'OnOffValue::OFF', 0),
    (2, 4, 'OnOffValue::ON', 0),
    (2, 5, 'WhiteBalanceValue::ATW1', 0),
    (2, 5, 'WhiteBalanceValue::ATW2', 0),
    (2, 5, 'WhiteBalanceValue::AWC', 0),
    (2, 6, 'IpModeValue::STATIC', 0),
    (2, 6, 'IpModeValue::DHCP', 0),
    (2, 6, 'IpModeValue::AUTO_IP', 0),
    (2, 6, 'IpModeValue::AUTO_ADVANCED', 0),
    (2, 7, 'DnsModeValue::AUTO', 0),
    (2, 7, 'DnsModeValue::MANUAL', 0),
    (2, 9, 'OnOffValue::OFF', 0),
    (2, 9, 'OnOffValue::ON', 0),
    (3, 2, 'TimeFormatValue::H24', 0),
    (3, 2, 'TimeFormatValue::H12', 0),
    (3, 3, 'DateFormatValue::YMD', 0),
    (3, 3, 'DateFormatValue::MDY', 0),
    (3, 3, 'DateFormatValue::DMY', 0),
    (3, 4, 'OnOffValue::OFF', 0),
    (3, 4, 'OnOffValue::ON', 0),
    (3, 5, 'WhiteBalanceValue::ATW1', 0),
    (3, 5, 'WhiteBalanceValue::ATW2', 0),
    (3, 5, 'WhiteBalanceValue::AWC', 0),
    (3, 6, 'IpModeValue::STATIC', 0),
    (3, 6, 'IpModeValue::DHCP', 0),
    (3, 6, 'IpModeValue::AUTO_IP', 0),
    (3, 6, 'IpModeValue::AUTO_ADVANCED', 0),
    (3, 7, 'DnsModeValue::AUTO', 0),
    (3, 7, 'DnsModeValue::MANUAL', 0),
    (3, 9, 'OnOffValue::OFF', 0),
    (3, 9, 'OnOffValue::ON', 0),
    (3, 1001, 'OnOffValue::OFF', 1),
    (3, 1001, 'OnOffValue::ON', 1),
    (3, 1001, 'OnOffValue::OFF', 2),
    (3, 1001, 'OnOffValue::ON', 2),
    (3, 1001, 'OnOffValue::OFF', 3),
    (3, 1001, 'OnOffValue::ON', 3),
    (4, 2, 'TimeFormatValue::H24', 0),
    (4, 2, 'TimeFormatValue::H12', 0),
    (4, 3, 'DateFormatValue::YMD', 0),
    (4, 3, 'DateFormatValue::MDY', 0),
    (4, 3, 'DateFormatValue::DMY', 0),
    (4, 6, 'IpModeValue::STATIC', 0),
    (4, 6, 'IpModeValue::DHCP', 0),
    (4, 6, 'IpModeValue::AUTO_IP', 0),
    (4, 6, 'IpModeValue::AUTO_ADVANCED', 0),
    (4, 7, 'DnsModeValue::AUTO', 0),
    (4, 7, 'DnsModeValue::MANUAL', 0);

-- 機種毎の初期値 (channel 0 only: a per-channel item starts without a value)
INSERT INTO t_initialdata (id_model, channel, id_deviceproperty, initial_val) VALUES
    (2, 0, 1, 'Camera'),
    (2, 0, 2, '0'),
    (2, 0, 3, '0'),
    (2, 0, 4, '1'),
    (2, 0, 5, '0'),
    (2, 0, 6, '1'),
    (2, 0, 7, '0'),
    (2, 0, 8, ''),
    (2, 0, 9, '0'),
    (2, 0, 10, '2048'),
    (2, 0, 11, '0'),
    (2, 0, 12, '0'),
    (2, 0, 13, '0'),
    (2, 0, 14, '0'),
    (2, 0, 15, '0'),
    (2, 0, 16, '0'),
    (2, 0, 17, '0'),
    (2, 0, 18, 'False'),
    (2, 0, 19, '1'),
    (3, 0, 1, 'Camera'),
    (3, 0, 2, '0'),
    (3, 0, 3, '0'),
    (3, 0, 4, '1'),
    (3, 0, 5, '0'),
    (3, 0, 6, '1'),
    (3, 0, 7, '0'),
    (3, 0, 8, ''),
    (3, 0, 9, '0'),
    (3, 0, 10, '2048'),
    (3, 0, 11, '0'),
    (3, 0, 12, '0'),
    (3, 0, 13, '0'),
    (3, 0, 14, '0'),
    (3, 0, 15, '0'),
    (3, 0, 16, '0'),
    (3, 0, 17, '0'),
    (3, 0, 18, 'False'),
    (3, 0, 19, '1'),
    (4, 0, 2, '0'),
    (4, 0, 3, '0'),
    (4, 0, 6, '0'),
    (4, 0, 7, '0'),
    (4, 0, 18, 'False'),
    (4, 0, 19, '1'),
    (1, 0, 18, 'False'),
    (1, 0, 19, '1');
