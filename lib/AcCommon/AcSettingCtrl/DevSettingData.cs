/*
 * Keeps one device's settings in three parallel stores (current value, before-value and change
 * flag) keyed by DeviceProperty, plus the same three per channel index keyed by DevicePropertyCh.
 * SetItemValue converts a value by the item's input type from PropertyDataType /
 * PropertyDataTypeCh, then turns the item's flag on or off by comparing it with the before-value.
 * SetItemValueFlag stores the value as given and forces the flag on. SetItemBeforeValue(), also
 * reached through ResponseDataSave, makes the current values the comparison base and drops every
 * flag, so it belongs after received values are loaded and before any edits. CgiCreate reads
 * GetValueChangeFlag and GetItemValue to pick what it sends, walking channel indexes 0 to
 * ChannelNum - 2. Since the stores key on the enum's number, DeviceProperty aliases that share a
 * value read and write one slot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvolin.Bus.AdminConsole.AcProtocol;

namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 機器設定データ
    /// Per-device settings store: one value per DeviceProperty (and per channel for
    /// DevicePropertyCh), with a before-value (the value received from the device, the comparison
    /// base) and a change flag per item. Values are kept as the callers give them (no conversion).
    /// </summary>
    public class DevSettingData
    {
        #region 列挙型

        /// <summary>
        /// 機器プロパティ (device property)
        /// Numbering rule: UN_SET = -1; every other member runs 0, 1, 2, ... in declaration order
        /// with no gaps and no two names on one value, because the camera list code indexes
        /// Enum.GetNames(typeof(DeviceProperty)) by value and casts Array.IndexOf(...) back
        /// (MainModel.CameraListSave.cs, MainModel.CameraListLoad.cs, MainModel.CameraListChecks.cs). The first block (0..217, and IpAddr = 219) holds the case labels
        /// of DGDataManager.MakeColumnList; the plain column ids 333..427 that the callers pass are
        /// EDeviceSeqCol / ERecDataColNo ids, and none of those labels may lie on them.
        /// DEV_DATA_START .. DEV_DATA_MAX - 1 is the column range of the camera list file.
        /// Above EXT_APPS (outside every range the index rule covers) the names that the device jobs
        /// write and read for one datum share a value (e.g. IP = IP_ADDAR), so that the reader gets what
        /// the writer set: index INNER_INDEX, IP IP_ADDAR, HTTP port HTTP_PORT_NO, MAC MAC_ADDAR (SERIAL
        /// is the recorder MAC there), model MACHINE_NAME, user UserName, password PASSWORD, serial
        /// SERIAL_NO, version FIRM_VERSION_MAIN, camera title CAM_TITLE, notify flag NOTICE_MESSAGE_FLAG.
        /// </summary>
        public enum DeviceProperty
        {
            /// <summary>未設定 (not a property; Array.IndexOf "not found")</summary>
            UN_SET = -1,

            #region 機器一覧の表示列 (device grid columns)
            // Case labels of DGDataManager.MakeColumnList: kept at 0..217 so that they never meet the
            // column ids of SharedInstance.Session.EDeviceSeqCol / ERecDataColNo (333..427 as the callers
            // pass them) in that switch.
            Device_Uniq_ID = 0,
            CheckBox = 1,
            DeviceState = 2,
            ModelName = 3,
            Firmware = 4,
            MJPEG_Streaming_UDP_PortNo = 5,
            JPEG_file_transmission_Path_2 = 6,
            JPEG_file_transmission_Path_3 = 7,
            JPEG_file_transmission_Path_4 = 8,
            H264_TCP_PortNo = 9,
            H264_MaxHoldTime = 10,
            H264_MaxFrameNo = 11,
            H264_FrameType = 12,
            UPnP_Settings = 13,
            SIP_Settings = 14,
            Grouping = 15,
            TAG = 16,
            Location_1 = 17,
            Location_2 = 18,
            Location_3 = 19,
            Remarks = 20,
            SubNet_1 = 21,
            SubNet_2 = 22,
            SubNet_3 = 23,
            SubNet_4 = 24,
            GateWay_1 = 25,
            GateWay_2 = 26,
            GateWay_3 = 27,
            GateWay_4 = 28,
            System_Log_Upload_Level = 29,
            Communication_Protocol_Ver = 30,
            Device_Setting_Holding_MaxTime = 31,
            Device_Setting_PortNo = 32,
            Communication_Protocol_Ver_Active = 33,
            Device_Setting_Holding_MaxTime_Active = 34,
            Device_Setting_PortNo_Active = 35,
            System_Log_Protocol_Ver = 36,
            System_Log_Holding_MaxTime = 37,
            System_Log_PortNo = 38,
            System_Log_Protocol_Ver_Active = 39,
            System_Log_Holding_MaxTime_Active = 40,
            System_Log_PortNo_Active = 41,
            IEEE802_1X = 42,
            UPnP_HTTP_PortNo = 43,
            Reg_SIP_PortNo = 44,
            UA_PortNo = 45,
            H264_PortNo = 46,
            JPEG_PortNo = 47,
            Voice_PortNo = 48,
            Text_PortNo = 49,
            Reg_SIP_PortNo_Active = 50,
            UA_PortNo_Active = 51,
            H264_PortNo_Active = 52,
            JPEG_PortNo_Active = 53,
            Voice_PortNo_Active = 54,
            Text_PortNo_Active = 55,
            NTF_PortNo = 56,
            NTF_Media_PortNo = 57,
            NTF_PortNo_Active = 58,
            NTF_Media_PortNo_Active = 59,
            Registration_Server = 60,
            SIP_Server_1 = 61,
            SIP_Server_1_2 = 62,
            SIP_Server_2 = 63,
            User_Name = 64,
            Password = 65,
            UPnP_HTTP_PortNo_Active = 66,
            Reg_SIP_AdditionPortNo = 67,
            Reg_SIP_AdditionPortNo_Active = 68,
            JPEG_filePath = 69,
            Text_PortNo_2 = 70,
            UPnP_Avoid_Period = 71,
            MaxIPBook = 72,
            MaxIPBook_Active = 73,
            IPBook_Path = 74,
            UPnP_Avoid_Period_Active = 75,
            ID = 76,
            Password_Active = 77,
            User_Name_Active = 78,
            Path_Type06 = 79,
            GWAdd_Type06 = 80,
            Path_Type07 = 81,
            GWAdd_Type07 = 82,
            Path_Type08 = 83,
            GWAdd_Type08 = 84,
            GatewayAdd_1 = 85,
            GatewayAdd_2 = 86,
            GatewayAdd_3 = 87,
            GatewayAdd_4 = 88,
            GatewayAdd_1_Active = 89,
            GatewayAdd_2_Active = 90,
            GatewayAdd_3_Active = 91,
            GatewayAdd_4_Active = 92,
            MulticastAdd = 93,
            MulticastAdd_Active = 94,
            Port_Type06 = 95,
            Port_Type07 = 96,
            Port_Type08 = 97,
            Port_Type06_Active = 98,
            Port_Type07_Active = 99,
            Port_Type08_Active = 100,
            UPnP_service_daemon_userpass = 101,
            Path_Type03_Active = 102,
            Path_Type02_Active = 103,
            Path_Type05_Active = 104,
            Path_Type10_Active = 105,
            Path_Type09 = 106,
            GWAdd_Type09 = 107,
            Path_Type09_Active = 108,
            GWAdd_Type09_Active = 109,
            Path_Type10 = 110,
            GWAdd_Type10 = 111,
            Path_Type10_Active_2 = 112,
            GWAdd_Type10_Active = 113,
            Path_Type11 = 114,
            GWAdd_Type11 = 115,
            Path_Type11_Active = 116,
            GWAdd_Type11_Active = 117,
            Path_Type12 = 118,
            GWAdd_Type12 = 119,
            Path_Type12_Active = 120,
            GWAdd_Type12_Active = 121,
            Path_Type13 = 122,
            GWAdd_Type13 = 123,
            Path_Type13_Active = 124,
            GWAdd_Type13_Active = 125,
            Path_Type14 = 126,
            GWAdd_Type14 = 127,
            Path_Type14_Active = 128,
            GWAdd_Type14_Active = 129,
            Path_Type15 = 130,
            GWAdd_Type15 = 131,
            Path_Type15_Active = 132,
            GWAdd_Type15_Active = 133,
            Path_Type16 = 134,
            GWAdd_Type16 = 135,
            Path_Type16_Active = 136,
            GWAdd_Type16_Active = 137,
            Path_Type17 = 138,
            GWAdd_Type17 = 139,
            Path_Type17_Active = 140,
            GWAdd_Type17_Active = 141,
            Path_Type18 = 142,
            GWAdd_Type18 = 143,
            Path_Type18_Active = 144,
            GWAdd_Type18_Active = 145,
            Path_Type19 = 146,
            GWAdd_Type19 = 147,
            Path_Type19_Active = 148,
            GWAdd_Type19_Active = 149,
            Path_Type20 = 150,
            GWAdd_Type20 = 151,
            Path_Type20_Active = 152,
            GWAdd_Type20_Active = 153,
            Path_Type21 = 154,
            GWAdd_Type21 = 155,
            Path_Type21_Active = 156,
            GWAdd_Type21_Active = 157,
            Path_Type22 = 158,
            GWAdd_Type22 = 159,
            Path_Type22_Active = 160,
            GWAdd_Type22_Active = 161,
            MulticastAdd_Type10 = 162,
            MulticastAdd_Type11 = 163,
            MulticastAdd_Type12 = 164,
            MulticastAdd_Type13 = 165,
            MulticastAdd_Type14 = 166,
            MulticastAdd_Type15 = 167,
            MulticastAdd_Type16 = 168,
            MulticastAdd_Type17 = 169,
            MulticastAdd_Type18 = 170,
            MulticastAdd_Type19 = 171,
            MulticastAdd_Type20 = 172,
            MulticastAdd_Type21 = 173,
            MulticastAdd_Type22 = 174,
            MulticastAdd_Type16_Active = 175,
            MulticastAdd_Type17_Active = 176,
            MulticastAdd_Type18_Active = 177,
            MulticastAdd_Type19_Active = 178,
            MulticastAdd_Type20_Active = 179,
            MulticastAdd_Type21_Active = 180,
            MulticastAdd_Type22_Active = 181,
            Path_Type11_Active_2 = 182,
            Path_Type12_Active_2 = 183,
            Path_Type13_Active_2 = 184,
            Path_Type14_Active_2 = 185,
            Path_Type15_Active_2 = 186,
            Path_Type16_Active_2 = 187,
            Path_Type17_Active_2 = 188,
            Path_Type18_Active_2 = 189,
            Path_Type19_Active_2 = 190,
            Path_Type20_Active_2 = 191,
            Path_Type21_Active_2 = 192,
            Path_Type22_Active_2 = 193,
            Path_Type01 = 194,
            MulticastAdd_Type01 = 195,
            Path_Type01_Active = 196,
            MulticastAdd_Type01_Active = 197,
            Path_Type03 = 198,
            Path_Type02 = 199,
            SDP_Attribute_05 = 200,
            SDP_Attribute_06 = 201,
            Icon = 202,
            MICSTATE = 203,
            MIC_VOLUME = 204,
            MulticastAdd_Type02 = 205,
            MulticastAdd_Type03 = 206,
            MulticastAdd_Type04 = 207,
            MulticastAdd_Type05 = 208,
            MulticastAdd_Type06 = 209,
            MulticastAdd_Type07 = 210,
            MulticastAdd_Type08 = 211,
            MulticastAdd_Type09 = 212,
            MulticastAdd_Type02_Active = 213,
            MulticastAdd_Type03_Active = 214,
            MulticastAdd_Type04_Active = 215,
            MulticastAdd_Type05_Active = 216,
            /// <summary>
            /// Last grid label, at 217. DEV_DATA_START must follow at 218 for the no-gap numbering,
            /// so adding a label to this block means renumbering every member after it, the camera
            /// list range included.
            /// </summary>
            MulticastAdd_Type06_Active = 217,
            #endregion

            #region カメラ設定一覧ファイルの項目 (camera list columns)
            // SaveCameraList writes every name from DEV_DATA_START to DEV_DATA_MAX - 1 as a column;
            // LoadCameraList and its checks read the same names back (IpAddr, TypeNr and PortCameraImage
            // are required columns, so they lie inside the range).
            DEV_DATA_START = 218,
            IpAddr = 219,
            DEV_DATA_CAM_ID = 220,
            DEV_DATA_STRM1_CGI = 221,
            DEV_DATA_STRM2_CGI = 222,
            DEV_DATA_STRM3_CGI = 223,
            DEV_DATA_STRM4_CGI = 224,
            DEV_DATA_STRM1_RATE_MIN = 225,
            DEV_DATA_STRM1_RATE_MAX = 226,
            DEV_DATA_STRM2_RATE_MIN = 227,
            DEV_DATA_STRM2_RATE_MAX = 228,
            DEV_DATA_STRM3_RATE_MIN = 229,
            DEV_DATA_STRM3_RATE_MAX = 230,
            DEV_DATA_STRM4_RATE_MIN = 231,
            DEV_DATA_STRM4_RATE_MAX = 232,
            STREAM_3D_ENABLE = 233,
            DEV_DATA_REC1_URL = 234,
            DEV_DATA_REC2_URL = 235,
            DEV_DATA_REC3_URL = 236,
            DEV_DATA_REC4_URL = 237,
            DEV_DATA_REC5_URL = 238,
            DEV_DATA_REC6_URL = 239,
            DEV_DATA_REC7_URL = 240,
            DEV_DATA_REC8_URL = 241,
            DEV_DATA_ENABLE = 242,
            DEV_DATA_NUM = 243,
            DEV_DATA_PASS_WORD = 244,
            DEV_DATA_STRM1_PASS = 245,
            DEV_DATA_STRM2_PASS = 246,
            DEV_DATA_STRM3_PASS = 247,
            DEV_DATA_STRM4_PASS = 248,
            DEV_DATA_STRM5_PASS = 249,
            DEV_DATA_STRM6_PASS = 250,
            DEV_DATA_STRM7_PASS = 251,
            DEV_DATA_STRM8_PASS = 252,
            DEV_DATA_STRM9_PASS = 253,
            DEV_DATA_STRM10_PASS = 254,
            DEV_DATA_STRM11_PASS = 255,
            DEV_DATA_STRM12_PASS = 256,
            DEV_DATA_STRM13_PASS = 257,
            DEV_DATA_STRM14_PASS = 258,
            DEV_DATA_STRM15_PASS = 259,
            DEV_DATA_STRM16_PASS = 260,
            DEV_DATA_STRM17_PASS = 261,
            DEV_DATA_STRM18_PASS = 262,
            DEV_DATA_USR_NAME = 263,
            DEV_DATA_STRM1_USR = 264,
            DEV_DATA_STRM2_USR = 265,
            DEV_DATA_STRM3_USR = 266,
            DEV_DATA_STRM4_USR = 267,
            DEV_DATA_STRM5_USR = 268,
            DEV_DATA_STRM6_USR = 269,
            DEV_DATA_STRM7_USR = 270,
            DEV_DATA_STRM8_USR = 271,
            DEV_DATA_STRM9_USR = 272,
            DEV_DATA_STRM10_USR = 273,
            DEV_DATA_STRM11_USR = 274,
            DEV_DATA_STRM12_USR = 275,
            DEV_DATA_STRM13_USR = 276,
            DEV_DATA_STRM14_USR = 277,
            DEV_DATA_STRM15_USR = 278,
            DEV_DATA_STRM16_USR = 279,
            DEV_DATA_STRM17_USR = 280,
            DEV_DATA_STRM18_USR = 281,
            AP_ADMIS_START_TIME = 282,
            AP_ADMIS_END_TIME = 283,
            DEV_DATA_STRM1_RATE = 284,
            DEV_DATA_STRM2_RATE = 285,
            DEV_DATA_STRM3_RATE = 286,
            DEV_DATA_STRM4_RATE = 287,
            DEV_DATA_CAPTURE_MODE = 288,
            DEV_DATA_IMAGE_ROTATION = 289,
            DEV_DATA_SUPER_DYNAMIC = 290,
            DEV_DATA_BACK_LIGHT = 291,
            DEV_DATA_WHITE_BALANCE = 292,
            DEV_DATA_STRM1_FORMAT = 293,
            DEV_DATA_STRM1_RESOLUTION = 294,
            DEV_DATA_STRM1_QUALITY = 295,
            DEV_DATA_STRM1_FRAME_RATE = 296,
            DEV_DATA_STRM1_REFRESH = 297,
            DEV_DATA_STRM2_FORMAT = 298,
            DEV_DATA_STRM2_RESOLUTION = 299,
            DEV_DATA_STRM2_QUALITY = 300,
            DEV_DATA_STRM2_FRAME_RATE = 301,
            DEV_DATA_STRM2_REFRESH = 302,
            STREAM_3D_MODE = 303,
            STREAM_3D1_POSITION = 304,
            STREAM_3D2_POSITION = 305,
            STREAM_3D3_POSITION = 306,
            STREAM_3D4_POSITION = 307,
            STREAM_3D5_POSITION = 308,
            STREAM_3D1_POINT_X = 309,
            STREAM_3D2_POINT_X = 310,
            STREAM_3D3_POINT_X = 311,
            STREAM_3D4_POINT_X = 312,
            STREAM_3D5_POINT_X = 313,
            STREAM_3D1_POINT_Y = 314,
            STREAM_3D2_POINT_Y = 315,
            STREAM_3D3_POINT_Y = 316,
            STREAM_3D4_POINT_Y = 317,
            STREAM_3D5_POINT_Y = 318,
            STREAM_3D1_ANGLE = 319,
            STREAM_3D2_ANGLE = 320,
            STREAM_3D3_ANGLE = 321,
            STREAM_3D4_ANGLE = 322,
            STREAM_3D5_ANGLE = 323,
            FILE_ID = 324,
            MODEL = 325,
            IN_CH_NO = 326,
            ADDRESS = 327,
            IN_CH_ON_OFF = 328,
            VIDEO_FORMAT = 329,
            IMAGE_SIZE = 330,
            IMAGE_FPS = 331,
            IMAGE_MULTIMODE = 332,
            CAMERA_H264_1_TRANSMISSION = 333,
            CAMERA_H264_2_TRANSMISSION = 334,
            IMAGE_SUPER_DYNAMIC = 335,
            IMAGE_INTELLIGENT_AUTO = 336,
            IMAGE_ACEMODE = 337,
            IMAGE_GAMMATABLE = 338,
            IMAGE_SHUTTER = 339,
            IMAGE_SLOW_SHUTTER = 340,
            IMAGE_SUPER_RESOLUTION = 341,
            IMAGE_BW_MODE = 342,
            IMAGE_WHITE_BALANCE = 343,
            IMAGE_HORIZONTALREVERSE = 344,
            IMAGE_VERTICALREVERSE = 345,
            IMAGE_FOG_COMPENSATION = 346,
            IMAGE_HLC = 347,
            CAMERA_TITLE = 348,
            CAMERA_H264_1_UNICAST_PORT_IMAGE = 349,
            CAMERA_H264_1_UNICAST_PORT_AUDIO = 350,
            CAMERA_H264_1_MULTICAST_PORT = 351,
            CAMERA_H264_2_UNICAST_PORT_IMAGE = 352,
            CAMERA_H264_2_UNICAST_PORT_AUDIO = 353,
            CAMERA_H264_2_MULTICAST_PORT = 354,
            CAMERA_H264_1_MULTICAST_ADDRESS = 355,
            CAMERA_H264_2_MULTICAST_ADDRESS = 356,
            CAMERA_H264_ADPTV_CTL = 357,
            CAMERA_H264_AGC = 358,
            CAMERA_H264_DNR = 359,
            CAMERA_CHROMA_GAIN_LEVEL = 360,
            CAMERA_APERTURE_LEVEL = 361,
            CAMERA_PEDESTAL_LEVEL = 362,
            CAMERA_FOG_COMPENSATION_LEVEL = 363,
            CAMERA_HLC_LEVEL = 364,
            EXT_ITEM1 = 365,
            TYPE_NO = 366,
            SUBNETMASK = 367,
            CONNECT_PROTOCOL = 368,
            TITLEBAR_CHARACTER_COLOR = 369,
            TITLEBAR_BACKGROUND_COLOR = 370,
            INITIAL_LOGIN_ACTION = 371,
            DEFAULT_VIDEO_FORMAT = 372,
            VIDEO_FREQUENCY = 373,
            DTMF_OPERATION_USED = 374,
            PRE_ALARM1_TIME = 375,
            PRE_ALARM2_TIME = 376,
            ALARM_DETECTION_LOGGING_ONOFF = 377,
            ALARM_DETECTION_NOTIFICATION_ONOFF = 378,
            NOTIFICATION_FUNCTION_USED = 379,
            NOTIFICATION_CACHE_SERVER_USED = 380,
            LAYOUT_1_IMAGE_QUALITY = 381,
            LAYOUT_2_IMAGE_QUALITY = 382,
            LAYOUT_3_IMAGE_QUALITY = 383,
            LAYOUT_4_IMAGE_QUALITY = 384,
            LAYOUT_1_IMAGE_FRAME_RATE = 385,
            LAYOUT_2_IMAGE_FRAME_RATE = 386,
            LAYOUT_3_IMAGE_FRAME_RATE = 387,
            LAYOUT_4_IMAGE_FRAME_RATE = 388,
            AUDIO_MODE = 389,
            MIC_SPKR = 390,
            CAMERA_H264_1_INTERNET_MODE = 391,
            CAMERA_H264_1_IMAGE_SIZE = 392,
            CAMERA_H264_1_TRANSMISSION_PRIORITY = 393,
            CAMERA_H264_1_FRAME_RATE = 394,
            CAMERA_H264_1_SMART_CODEC = 395,
            CAMERA_H264_1_IMAGE_QUALITY = 396,
            CAMERA_H264_1_REFRESH_INTERVAL = 397,
            CAMERA_H264_1_GOP_CONTROL = 398,
            CAMERA_H264_1_IFRAME_CONTROL_MODE = 399,
            CAMERA_H264_1_TRANSMISSION_TYPE = 400,
            CAMERA_H264_2_INTERNET_MODE = 401,
            CAMERA_H264_2_IMAGE_SIZE = 402,
            CAMERA_H264_2_TRANSMISSION_PRIORITY = 403,
            CAMERA_H264_2_FRAME_RATE = 404,
            CAMERA_H264_2_SMART_CODEC = 405,
            CAMERA_H264_2_IMAGE_QUALITY = 406,
            CAMERA_H264_2_REFRESH_INTERVAL = 407,
            CAMERA_H264_2_GOP_CONTROL = 408,
            CAMERA_H264_2_IFRAME_CONTROL_MODE = 409,
            CAMERA_H264_2_TRANSMISSION_TYPE = 410,
            CAMERA_H265_1_TRANSMISSION = 411,
            CAMERA_H265_1_INTERNET_MODE = 412,
            CAMERA_H265_1_IMAGE_SIZE = 413,
            CAMERA_H265_1_TRANSMISSION_PRIORITY = 414,
            CAMERA_H265_1_FRAME_RATE = 415,
            CAMERA_H265_1_SMART_CODEC = 416,
            CAMERA_H265_1_IMAGE_QUALITY = 417,
            CAMERA_H265_1_REFRESH_INTERVAL = 418,
            CAMERA_H265_1_GOP_CONTROL = 419,
            CAMERA_H265_1_IFRAME_CONTROL_MODE = 420,
            CAMERA_H265_1_TRANSMISSION_TYPE = 421,
            CAMERA_H265_2_TRANSMISSION = 422,
            CAMERA_H265_2_INTERNET_MODE = 423,
            CAMERA_H265_2_IMAGE_SIZE = 424,
            CAMERA_H265_2_TRANSMISSION_PRIORITY = 425,
            CAMERA_H265_2_FRAME_RATE = 426,
            CAMERA_H265_2_SMART_CODEC = 427,
            CAMERA_H265_2_IMAGE_QUALITY = 428,
            CAMERA_H265_2_REFRESH_INTERVAL = 429,
            CAMERA_H265_2_GOP_CONTROL = 430,
            CAMERA_H265_2_IFRAME_CONTROL_MODE = 431,
            CAMERA_H265_2_TRANSMISSION_TYPE = 432,
            NOTICE_FUNCTION_USED = 433,
            NOTICE_PROTOCOL = 434,
            NOTICE1_USED = 435,
            NOTICE1_TYPE = 436,
            NOTICE2_USED = 437,
            NOTICE2_TYPE = 438,
            NOTICE3_USED = 439,
            NOTICE3_TYPE = 440,
            NOTICE4_USED = 441,
            NOTICE4_TYPE = 442,
            NOTICE5_USED = 443,
            NOTICE5_TYPE = 444,
            NOTICE6_USED = 445,
            NOTICE6_TYPE = 446,
            NOTICE7_USED = 447,
            NOTICE7_TYPE = 448,
            NOTICE8_USED = 449,
            NOTICE8_TYPE = 450,
            NOTICE_RETRY_COUNT = 451,
            NOTICE_TIMEOUT = 452,
            NOTICE_INTERVAL = 453,
            ACCOUNT1_LEVEL = 454,
            ACCOUNT2_LEVEL = 455,
            ACCOUNT3_LEVEL = 456,
            ACCOUNT4_LEVEL = 457,
            ACCOUNT5_LEVEL = 458,
            ACCOUNT6_LEVEL = 459,
            ACCOUNT7_LEVEL = 460,
            ACCOUNT8_LEVEL = 461,
            ACCOUNT9_LEVEL = 462,
            ACCOUNT10_LEVEL = 463,
            ACCOUNT11_LEVEL = 464,
            ACCOUNT12_LEVEL = 465,
            ACCOUNT13_LEVEL = 466,
            ACCOUNT14_LEVEL = 467,
            ACCOUNT15_LEVEL = 468,
            ACCOUNT16_LEVEL = 469,
            ACCOUNT17_LEVEL = 470,
            ACCOUNT18_LEVEL = 471,
            USER_AUTH_USED = 472,
            HOST_AUTH_USED = 473,
            TIME_ZONE = 474,
            TIME_DISPLAY_FORMAT = 475,
            DATE_DISPLAY_FORMAT = 476,
            SUMMER_TIME_MODE = 477,
            TIME_ADJUST_MODE = 478,
            TIME_ADJUST_INTERVAL = 479,
            REBOOT_NIGHT_SETTING_ENABLED = 480,
            REBOOT_NIGHT_SETTING_INTERVAL = 481,
            CAMERA_H264_1_BITRATE = 482,
            CAMERA_H264_2_BITRATE = 483,
            CAMERA_H265_1_BITRATE = 484,
            CAMERA_H265_2_BITRATE = 485,
            MOTION_DETECT1_SENSI_LEV = 486,
            MOTION_DETECT2_SENSI_LEV = 487,
            MOTION_DETECT3_SENSI_LEV = 488,
            MOTION_DETECT4_SENSI_LEV = 489,
            CAMERA_MNG_NAME = 490,
            INSTALL_PLACE = 491,
            DEVICE_REMARKS = 492,
            LIVE_MONITORING_PORT = 493,
            REC_SETTING_PORT = 494,
            PC_PORT_ADDRESS = 495,
            GATEWAY = 496,
            PC_PORT_SUBNETMASK = 497,
            REC_PLAY_PORT = 498,
            CAMERA_DWELL_TIME = 499,
            LAYOUT_1_DWELL_TIME = 500,
            LAYOUT_2_DWELL_TIME = 501,
            LAYOUT_3_DWELL_TIME = 502,
            LAYOUT_4_DWELL_TIME = 503,
            LAYOUT_1_TITLE = 504,
            LAYOUT_2_TITLE = 505,
            LAYOUT_3_TITLE = 506,
            LAYOUT_4_TITLE = 507,
            USER_NAME = 508,
            ACCOUNT1_USER_NAME = 509,
            ACCOUNT2_USER_NAME = 510,
            ACCOUNT3_USER_NAME = 511,
            ACCOUNT4_USER_NAME = 512,
            ACCOUNT5_USER_NAME = 513,
            ACCOUNT6_USER_NAME = 514,
            ACCOUNT7_USER_NAME = 515,
            ACCOUNT8_USER_NAME = 516,
            ACCOUNT9_USER_NAME = 517,
            ACCOUNT10_USER_NAME = 518,
            ACCOUNT11_USER_NAME = 519,
            ACCOUNT12_USER_NAME = 520,
            ACCOUNT13_USER_NAME = 521,
            ACCOUNT14_USER_NAME = 522,
            ACCOUNT15_USER_NAME = 523,
            ACCOUNT16_USER_NAME = 524,
            ACCOUNT17_USER_NAME = 525,
            ACCOUNT18_USER_NAME = 526,
            SELECT_TRANS_H265_UNICAST_PORT = 527,
            SELECT_TRANS_H265_SSL_UNICAST_PORT = 528,
            SELECT_TRANS_H264_UNICAST_PORT = 529,
            SELECT_TRANS_H264_SSL_UNICAST_PORT = 530,
            SELECT_TRANS_JPEG_UNICAST_PORT = 531,
            SELECT_TRANS_JPEG_SSL_UNICAST_PORT = 532,
            MD_IMAGE_UNICAST_PORT = 533,
            MD_IMAGE_FTP_PORT = 534,
            ALARM_NOTIFY_UNICAST_PORT = 535,
            CAMERA_H265_1_UNICAST_PORT_IMAGE = 536,
            CAMERA_H265_1_UNICAST_PORT_AUDIO = 537,
            CAMERA_H265_1_MULTICAST_PORT = 538,
            CAMERA_H265_2_UNICAST_PORT_IMAGE = 539,
            CAMERA_H265_2_UNICAST_PORT_AUDIO = 540,
            CAMERA_H265_2_MULTICAST_PORT = 541,
            CAMERA_H264_1_MULTICAST_TTL = 542,
            CAMERA_H264_2_MULTICAST_TTL = 543,
            CAMERA_H265_1_MULTICAST_TTL = 544,
            CAMERA_H265_2_MULTICAST_TTL = 545,
            PORT_START = 546,
            PORT_END = 547,
            ALARM_MASK_1 = 548,
            NOTICE1_SERVER_ADDRESS = 549,
            NOTICE2_SERVER_ADDRESS = 550,
            NOTICE3_SERVER_ADDRESS = 551,
            NOTICE4_SERVER_ADDRESS = 552,
            NOTICE5_SERVER_ADDRESS = 553,
            NOTICE6_SERVER_ADDRESS = 554,
            NOTICE7_SERVER_ADDRESS = 555,
            NOTICE8_SERVER_ADDRESS = 556,
            NTPTIMESERVER = 557,
            SELECT_TRANS_H265_MULTICAST_ADDRESS = 558,
            SELECT_TRANS_H264_MULTICAST_ADDRESS = 559,
            SELECT_TRANS_JPEG_MULTICAST_ADDRESS = 560,
            MD_IMAGE_MULTICAST_ADDRESS = 561,
            CAMERA_H265_1_MULTICAST_ADDRESS = 562,
            CAMERA_H265_2_MULTICAST_ADDRESS = 563,
            PASS_WORD = 564,
            ACCOUNT1_PASS_WORD = 565,
            ACCOUNT2_PASS_WORD = 566,
            ACCOUNT3_PASS_WORD = 567,
            ACCOUNT4_PASS_WORD = 568,
            ACCOUNT5_PASS_WORD = 569,
            ACCOUNT6_PASS_WORD = 570,
            ACCOUNT7_PASS_WORD = 571,
            ACCOUNT8_PASS_WORD = 572,
            ACCOUNT9_PASS_WORD = 573,
            ACCOUNT10_PASS_WORD = 574,
            ACCOUNT11_PASS_WORD = 575,
            ACCOUNT12_PASS_WORD = 576,
            ACCOUNT13_PASS_WORD = 577,
            ACCOUNT14_PASS_WORD = 578,
            ACCOUNT15_PASS_WORD = 579,
            ACCOUNT16_PASS_WORD = 580,
            ACCOUNT17_PASS_WORD = 581,
            ACCOUNT18_PASS_WORD = 582,
            WEB_APPLICATION_RELEASE_DATE = 583,
            SUMMER_TIME_START = 584,
            SUMMER_TIME_END = 585,
            DEVICE_REMOTE_ENABLD = 586,
            TypeNr = 587,
            PortCameraImage = 588,
            DevId = 589,
            ChNo = 590,
            Reg_EthNoticeAlarmPort = 591,
            Reg_EthNtpPort = 592,
            /// <summary>
            /// DEV_DATA_MAX is an exclusive end and is never a column itself. A new camera list
            /// column goes in before it, and this member and every value after it up to EXT_APPS
            /// then move up by one to keep the numbering without gaps.
            /// </summary>
            DEV_DATA_MAX = 593,
            #endregion

            #region HTTPS・出所・拡張アプリ (written after the range)
            // CERT_EXPIRE_DATE must stay HTTP_PORTNO + 1: SaveCameraList walks HTTP_PORTNO..CERT_EXPIRE_DATE.
            HTTP_PORTNO = 594,
            CERT_EXPIRE_DATE = 595,
            HTTPS_STATE = 596,
            UPGRADE_FILE_ORIGIN = 597,
            /// <summary>
            /// EXT_APPS closes the part that the index rule covers. From the next member on, no
            /// number is given to two non-alias names, but the numbers have gaps, so a position in
            /// Enum.GetNames no longer equals a value there.
            /// </summary>
            EXT_APPS = 598,
            #endregion

            #region その他の機器情報 (detection, registration, screens)
            /// <summary>
            /// An alias may name a member declared further down (MACHINE_NAME = 711), and C#
            /// resolves it as a constant. Moving MACHINE_NAME's number therefore moves MODEL_NAME,
            /// Name, DEVCTRL_LABEL_MODEL_NAME and DevModelName with it.
            /// </summary>
            MODEL_NAME = MACHINE_NAME,
            /// <summary>
            /// Numbers above EXT_APPS follow declaration position (counting Device_Uniq_ID as 0),
            /// and the positions of alias members stay unused. MODEL_NAME takes position 599 as an
            /// alias, so this member is 600. IP_ADDRESS, PORT_NO and USER_PASSWORD then leave 601
            /// to 603 free before IMAGE_MODE = 604.
            /// </summary>
            COMMUNICATION_APP_STATE = 600,
            IP_ADDRESS = IP_ADDAR,
            PORT_NO = HTTP_PORT_NO,
            USER_PASSWORD = PASSWORD,
            IMAGE_MODE = 604,
            VIEWER_IP = 605,
            PT_STEREO_CAM_IP = 606,
            ELE_DOOR_LINE_METHOD = 607,
            INNER_INDEX = 608,
            REMOTE_NOTIFICATION = NOTICE_MESSAGE_FLAG,
            REMOTE_NOTIFICATION_ORG = 610,
            REMOTE_NOTIFICATION_BUP = 611,
            REMOTE_NOTIFICATION_BUP_ORG = 612,
            Http = HTTP_PORT_NO,
            TARGET_CAMERA_ORDER_LASTSTATUS_ERROR_ETC_ERR = 614,
            UserName = 615,
            No = INNER_INDEX,
            Name = MACHINE_NAME,
            /// <summary>
            /// The stores key on the number, so a value v set through SetItemValue(IP, v) is what
            /// GetItemValue returns for IP_ADDAR, IpAddress, ORG_IP or DevdetailUrl. All of them
            /// also share one change flag. Enum.ToString on any of these may print any name of that
            /// value.
            /// </summary>
            IP = IP_ADDAR,
            MAC = MAC_ADDAR,
            HttpPort = HTTP_PORT_NO,
            Title = CAM_TITLE,
            CarmeraVersion = FIRM_VERSION_MAIN,
            SerialNumber = SERIAL_NO,
            User = UserName,
            Regist = 625,
            DEVCTRL_LABEL_USER_AUTH_STATE = 626,
            DEVCTRL_LABEL_MAC_ADDRESS = MAC_ADDAR,
            DEVCTRL_LABEL_IP_ADDRESS = IP_ADDAR,
            DEVCTRL_LABEL_HTTP_PORT_NO = HTTP_PORT_NO,
            DEVCTRL_LABEL_CAMERA_USER_NAME2 = UserName,
            DEVCTRL_LABEL_CAMERA_PASSWORD2 = PASSWORD,
            PRM_ERROR_INFO = 632,
            PRM_ERROR_INFO_TMP = 633,
            PRM_ERROR = 634,
            UPDATE_INFO_SCANED_INDEX = INNER_INDEX,
            DEVCTRL_LABEL_MODEL_NAME = MACHINE_NAME,
            DEVCTRL_LABEL_USER_LIST = 637,
            DEVCTRL_LABEL_RECORDER_USER_NAME2 = 638,
            DEVCTRL_LABEL_RECORDER_PASSWORD2 = 639,
            DEVCTRL_LABEL_UID = 640,
            DEVCTRL_LABEL_SUBNET_MASK = 641,
            DEVCTRL_LABEL_DEFAULT_GATEWAY = 642,
            DEVCTRL_LABEL_RECORDER_SCREEN_MODE = 643,
            PRM_UPDATE_INFO = 644,
            PRM_UPDATE_INFO_USERNAME = 645,
            PRM_UPDATE_INFO_LOCATION = 646,
            PRM_UPDATE_INFO_BLOCK = 647,
            CK_CHG_IP = 648,
            CAM_IP_S = 649,
            CAM_IP_GW = 650,
            NEW_IP = 651,
            ORG_SUBNET = 652,
            AUTO_IP = 653,
            DNS_MODE = 654,
            IS_VALID = 655,
            SERIAL = MAC_ADDAR,
            ORG_IP = IP_ADDAR,
            OLD_USER = UserName,
            OLD_PASS = PASSWORD,
            HTTP_PORT = HTTP_PORT_NO,
            ERROR_MSG_CD = 661,
            ERROR_MSG_STR = 662,
            RETURN_VAL = 663,
            ACTIVE_DATE = 664,
            VIEW_STATE = 665,
            MPR_CD = 666,
            EXT = 667,
            IpAddress = IP_ADDAR,
            MacAddress = MAC_ADDAR,
            CameraTitle = CAM_TITLE,
            Version = FIRM_VERSION_MAIN,
            Id = INNER_INDEX,
            PortNo = HTTP_PORT_NO,
            UserPw = PASSWORD,
            SerialNo = SERIAL_NO,
            SetCheckedField = 676,
            UgFlag = 677,
            DeleteMailServer = 678,
            SendMailServer = 679,
            AlarmNotificationFlag = 680,
            Check = 681,
            DevMode = 682,
            SentFlag = 683,
            IpMode = 684,
            SubNet = 685,
            GateWay = 686,
            PortNoHttp = 687,
            IpAddr_Rec_Pc = 688,
            SubNet_Rec_Pc = 689,
            DNSMode = 690,
            ItemUpdFlg = 691,
            IpAutoSetting_SortNo = 692,
            CHECKBOX = 693,
            AWWJUDGE = 694,
            HTMLGETRESULT = 695,
            fileVersion = 696,
            RecordFileVersion = 697,
            Category = 698,
            DevInDisplayMode = 699,
            IsCheck = 700,
            /// <summary>
            /// SET_MAINTENANCE_MODE_LAN1 to ..._THETA (701 to 707) are the items
            /// CgiCreate.CgiCreateProc_Maintenance sends whether or not their flag is on. An item
            /// never set gives null from GetItemValue, which TryGetCgiValue rejects, so only items
            /// holding a value can reach that CGI.
            /// </summary>
            SET_MAINTENANCE_MODE_LAN1 = 701,
            SET_MAINTENANCE_MODE_LAN2 = 702,
            SET_MAINTENANCE_MODE_WIFI = 703,
            SET_MAINTENANCE_MODE_WMA = 704,
            SET_MAINTENANCE_MODE_STREAM = 705,
            SET_MAINTENANCE_MODE_EASYSETUP = 706,
            SET_MAINTENANCE_MODE_DISPLAY_CAMERA_VIDEO_THETA = 707,
            DEF_SET_OBJECT = 708,
            /// <summary>
            /// IP_ADDAR is the number every IP alias resolves to. The value, before-value and flag
            /// stores key on this number, so all of those names share one entry in each.
            /// </summary>
            IP_ADDAR = 709,
            MAC_ADDAR = 710,
            MACHINE_NAME = 711,
            HTTP_PORT_NO = 712,
            PASSWORD = 713,
            FIRM_VERSION_MAIN = 714,
            SERIAL_NO = 715,
            NOTICE_MESSAGE_FLAG = 716,
            TUMBNAIL_DATA_FLAG = 717,
            PROXY_STRING = 718,
            AUTH_STATE = 719,
            MacAddrText = 720,
            DevTypeText = 721,
            ProtPort = 722,
            UpdateUserLevel2SerialNo = 723,
            SoftVer = 724,
            UpdateUserLevel2SoftVer = 725,
            DevName = 726,
            Location = 727,
            Info = 728,
            BaseTime = 729,
            ControlMode = 730,
            ApplicationControlIPAddress = 731,
            Preset2AppCtrlIPAddress = 732,
            RecorderAuth = 733,
            Status = 734,
            ErrorCode = 735,
            ErrorMessage = 736,
            CertExpiratDate = 737,
            NoticeHttpsOnOff = 738,
            NoticeAlarmOnOff = 739,
            SendStatus = 740,
            RegistStatus = 741,
            /// <summary>
            /// Index joins No, UPDATE_INFO_SCANED_INDEX and Id on INNER_INDEX (608), so all of them
            /// read one stored index.
            /// </summary>
            Index = INNER_INDEX,
            ExtApp = 743,
            IP_ADDRESS_CORRECTION = 744,
            IPV4_ADDRESS = IP_ADDAR,
            MAC_ADDRESS = MAC_ADDAR,
            VERSION = FIRM_VERSION_MAIN,
            /// <summary>
            /// CAM_TITLE is declared after Title and CameraTitle, which point at it; both resolve
            /// to 748 as well.
            /// </summary>
            CAM_TITLE = 748,
            CA_ALARM_ONOFF = 749,
            CA_ALARM_ONOFF_BACKUP = 750,
            CA_AU_ASSIST = 751,
            CA_AU_ASSIST_PREVIOUS = 752,
            DEV_IPFILT_ENABLE = 753,
            HTTP_IPFILT_SEG1 = 754,
            HTTP_IPFILT_SEG2 = 755,
            HTTP_IPFILT_NUM = 756,
            DISPLAY_STATE = 757,
            DevMacAddress = MAC_ADDAR,
            DevdetailUrl = IP_ADDAR,
            DevdetailPort = HTTP_PORT_NO,
            DevLoginUserName = UserName,
            DevLoginPassWord = PASSWORD,
            DevModelName = MACHINE_NAME,
            DevProductNumber = SERIAL_NO,
            DevMainVersion = FIRM_VERSION_MAIN
            #endregion
        }

        /// <summary>
        /// チャンネル毎の機器プロパティ (per-channel property)
        /// Values run 0, 1, 2, ... in declaration order (chosen here). Each member is the
        /// channel counterpart of the DeviceProperty of the same name, except DEV_DATA_ENABLE_CH
        /// (DEV_DATA_ENABLE) and IN_CH_1_ON_OFF (IN_CH_ON_OFF); see DevicePropertyChChange.
        /// </summary>
        public enum DevicePropertyCh
        {
            // DEV_DATA_ENABLE / IN_CH_ON_OFF の ch 版
            DEV_DATA_ENABLE_CH = 0,
            /// <summary>
            /// Neither DEV_DATA_ENABLE_CH nor IN_CH_1_ON_OFF has a DeviceProperty of the same
            /// spelling. Their pairing with DEV_DATA_ENABLE and IN_CH_ON_OFF exists only through
            /// the two explicit entries in MakeChPropertyTable.
            /// </summary>
            IN_CH_1_ON_OFF = 1,

            // 同名の DeviceProperty の ch 版 (SaveCameraList のチャンネル行)
            DEV_DATA_CAPTURE_MODE = 2,
            DEV_DATA_IMAGE_ROTATION = 3,
            DEV_DATA_SUPER_DYNAMIC = 4,
            DEV_DATA_BACK_LIGHT = 5,
            DEV_DATA_WHITE_BALANCE = 6,
            DEV_DATA_STRM1_FORMAT = 7,
            DEV_DATA_STRM1_RESOLUTION = 8,
            DEV_DATA_STRM1_QUALITY = 9,
            DEV_DATA_STRM1_FRAME_RATE = 10,
            DEV_DATA_STRM1_REFRESH = 11,
            DEV_DATA_STRM2_FORMAT = 12,
            DEV_DATA_STRM2_RESOLUTION = 13,
            DEV_DATA_STRM2_QUALITY = 14,
            DEV_DATA_STRM2_FRAME_RATE = 15,
            DEV_DATA_STRM2_REFRESH = 16,
            STREAM_3D_MODE = 17,
            STREAM_3D1_POSITION = 18,
            STREAM_3D2_POSITION = 19,
            STREAM_3D3_POSITION = 20,
            STREAM_3D4_POSITION = 21,
            STREAM_3D5_POSITION = 22,
            STREAM_3D1_POINT_X = 23,
            STREAM_3D2_POINT_X = 24,
            STREAM_3D3_POINT_X = 25,
            STREAM_3D4_POINT_X = 26,
            STREAM_3D5_POINT_X = 27,
            STREAM_3D1_POINT_Y = 28,
            STREAM_3D2_POINT_Y = 29,
            STREAM_3D3_POINT_Y = 30,
            STREAM_3D4_POINT_Y = 31,
            STREAM_3D5_POINT_Y = 32,
            STREAM_3D1_ANGLE = 33,
            STREAM_3D2_ANGLE = 34,
            STREAM_3D3_ANGLE = 35,
            STREAM_3D4_ANGLE = 36,
            STREAM_3D5_ANGLE = 37,

            // 同名の DeviceProperty の ch 版 (LoadCameraList のチャンネル行)
            VIDEO_FORMAT = 38,
            IMAGE_SIZE = 39,
            IMAGE_FPS = 40,
            IMAGE_MULTIMODE = 41,
            CAMERA_H264_1_TRANSMISSION = 42,
            CAMERA_H264_2_TRANSMISSION = 43,
            IMAGE_SUPER_DYNAMIC = 44,
            IMAGE_INTELLIGENT_AUTO = 45,
            IMAGE_ACEMODE = 46,
            IMAGE_GAMMATABLE = 47,
            IMAGE_SHUTTER = 48,
            IMAGE_SLOW_SHUTTER = 49,
            IMAGE_SUPER_RESOLUTION = 50,
            IMAGE_BW_MODE = 51,
            IMAGE_WHITE_BALANCE = 52,
            IMAGE_HORIZONTALREVERSE = 53,
            IMAGE_VERTICALREVERSE = 54,
            IMAGE_FOG_COMPENSATION = 55,
            IMAGE_HLC = 56,
            CAMERA_TITLE = 57,
            CAMERA_H264_1_UNICAST_PORT_IMAGE = 58,
            CAMERA_H264_1_UNICAST_PORT_AUDIO = 59,
            CAMERA_H264_1_MULTICAST_PORT = 60,
            CAMERA_H264_2_UNICAST_PORT_IMAGE = 61,
            CAMERA_H264_2_UNICAST_PORT_AUDIO = 62,
            CAMERA_H264_2_MULTICAST_PORT = 63,
            CAMERA_H264_1_MULTICAST_ADDRESS = 64,
            CAMERA_H264_2_MULTICAST_ADDRESS = 65,
            CAMERA_H264_ADPTV_CTL = 66,
            CAMERA_H264_AGC = 67,
            CAMERA_H264_DNR = 68,
            CAMERA_CHROMA_GAIN_LEVEL = 69,
            CAMERA_APERTURE_LEVEL = 70,
            CAMERA_PEDESTAL_LEVEL = 71,
            CAMERA_FOG_COMPENSATION_LEVEL = 72,
            CAMERA_HLC_LEVEL = 73
        }

        /// <summary>
        /// 日中切換設定の日時項目 (day/time word tables)
        /// Values chosen here. Month ... AmPm are the second spelling (import side) of the same
        /// tables as DEV_STRING_MONTH ... DEV_STRING_AMPM (export side).
        /// </summary>
        public enum DateTimeProperty
        {
            /// <summary>
            /// The five values follow the order of the five parts of DayTimeInfo: Month, Week,
            /// Weekday, Hour, AmPm.
            /// </summary>
            DEV_STRING_MONTH = 0,
            DEV_STRING_WEEK = 1,
            DEV_STRING_WEEKDAY = 2,
            DEV_STRING_HOUR = 3,
            DEV_STRING_AMPM = 4,

            /// <summary>
            /// Each import-side name is an alias of the export-side member, so a table keyed by
            /// DateTimeProperty or its int holds one entry per pair. Enum.ToString on either
            /// spelling may return either name, so only the value, not the printed name, identifies
            /// the item.
            /// </summary>
            Month = DEV_STRING_MONTH,
            Week = DEV_STRING_WEEK,
            Weekday = DEV_STRING_WEEKDAY,
            Hour = DEV_STRING_HOUR,
            AmPm = DEV_STRING_AMPM
        }

        /// <summary>
        /// 機器ナビバージョン
        /// Only named by a using alias (DGDataManager.PackDataTable.cs); no member is used.
        /// </summary>
        public enum DeviceNaviVersion
        {
        }

        /// <summary>
        /// 機種種別 (the values of ModelType)
        /// Recorder = 0 and Camera = 1 (eDeviceType's) as DevSettingDataInstanceCreate reads modelType (3 is a
        /// decoder, 4 another kind there). Recoder is the other spelling of Recorder;
        /// CameraParametric = 2 is chosen here.
        /// </summary>
        public enum ModelTypeIndex
        {
            Recorder = AcCommon.eDeviceType.Recorder,
            Camera = AcCommon.eDeviceType.Camera,
            CameraParametric = 2,

            /// <summary>
            /// Recoder has Recorder's value, so a switch cannot list both as case labels, and
            /// Enum.ToString may print either.
            /// </summary>
            Recoder = Recorder
        }

        /// <summary>
        /// 機器エラー状態 (the values of DeviceError)
        /// NoError = 0 and DiffError = 4 as the callers test them; CGIError = 1 and
        /// NetworkError = 2 follow the order of the bulk-setting error ids. The firmware/log
        /// errors start at 10 (chosen here) so that they stay clear of the codes 3 and 5..7 that
        /// other code gives DeviceError.
        /// </summary>
        public enum DevErrState_Index
        {
            /// <summary>
            /// NoError = 0 is also the default of the int property DeviceError, so a new
            /// DevSettingData starts without an error state.
            /// </summary>
            NoError = 0,
            CGIError = 1,
            NetworkError = 2,
            DiffError = 4,
            FIRMUPGRADEFailed = 10,
            LOGACCESSError = 11,
            LOGDOWNLOADError = 12,
            FTPTransferError = 13,
            NTPTransferError = 14,
            REBOOTError = 15,
            PACKAGEVERSIONError = 16,
            CONFIGERError = 17
        }

        /// <summary>
        /// ユーザー認証の判定 (value of UserAuthState)
        /// CERTIFIED = 1: the state the callers treat as logged in.
        /// </summary>
        public enum CheckJudge
        {
            /// <summary>
            /// CERTIFIED equals the plain code 1 the callers use. UserAuthState returns 0, not any
            /// member here, when nothing was stored.
            /// </summary>
            CERTIFIED = 1
        }

        /// <summary>
        /// アカウント状態 (values of UserAuthState)
        /// UserAuthState codes 1..3 are used as plain numbers by the callers (1 認証済, 2 認証ユーザーなし,
        /// 3 未確認); these values are chosen here after them.
        /// </summary>
        public enum AuthenEnum
        {
            AuthInit = 4,
            AuthErrorGeneral = 5
        }

        /// <summary>
        /// 認証状態 (value of UserAuthState): CA_NOK = authentication failed (chosen here).
        /// </summary>
        public enum UserAuthStateID
        {
            CA_NOK = 6
        }

        /// <summary>
        /// IPアドレス更新状態 (value of DeviceProperty.ItemUpdFlg; 0 = none). Values chosen here.
        /// </summary>
        public enum ItemUpdFlgState
        {
            IpaddrUpdate = 1,
            IpaddrUpdateComp = 2
        }

        /// <summary>
        /// 地域情報 (value of RegionInfo). Values chosen here.
        /// </summary>
        public enum RegionInfoState
        {
            Japan = 0,
            OutsideJapan = 1
        }

        /// <summary>
        /// 選択肢の特別値 (selection values that are not device values)
        /// OtherH264UsedH265 = -2 (chosen here; -1 is "unset" and -3 "not supported" elsewhere):
        /// the H.264 bitrate of an H.265 camera holds a free value in its H.265 property.
        /// </summary>
        public enum SelectionData
        {
            OtherH264UsedH265 = -2
        }

        #endregion

        #region 内部クラス

        /// <summary>
        /// IEEE802.1X 設定 (certificate management screen)
        /// </summary>
        public class IEEE802_1xInfo
        {
            /// <summary>実行種別</summary>
            public int ExecutionType { get; set; }

            /// <summary>IEEE802.1X 有効/無効</summary>
            public int IEEE802_1x_Setting { get; set; }

            /// <summary>EAP方式</summary>
            public int EAPMethods { get; set; }

            /// <summary>ユーザーID</summary>
            public string UserId { get; set; }

            /// <summary>パスワード</summary>
            public string Password { get; set; }

            /// <summary>パスワード (確認)</summary>
            public string RePassword { get; set; }

            /// <summary>CA証明書パス</summary>
            public string CaCertificatePath { get; set; }

            /// <summary>複製</summary>
            public IEEE802_1xInfo Clone()
            {
                // MemberwiseClone is enough here because every member is an int or a string, and
                // strings are immutable. Changing the copy's properties never touches the
                // original.
                return (IEEE802_1xInfo)this.MemberwiseClone();
            }
        }

        #endregion

        #region フィールド

        /// <summary>設定値 (never set = no entry)</summary>
        private Dictionary<DeviceProperty, object> _itemValue = new Dictionary<DeviceProperty, object>();

        /// <summary>変更前の値 (受信値)</summary>
        private Dictionary<DeviceProperty, object> _itemBeforeValue = new Dictionary<DeviceProperty, object>();

        /// <summary>値変更フラグが立っている項目</summary>
        private HashSet<DeviceProperty> _valueChangeFlag = new HashSet<DeviceProperty>();

        /// <summary>チャンネル毎の設定値 (key: channel index)</summary>
        private Dictionary<int, Dictionary<DevicePropertyCh, object>> _itemValueCh = new Dictionary<int, Dictionary<DevicePropertyCh, object>>();

        /// <summary>チャンネル毎の変更前の値</summary>
        private Dictionary<int, Dictionary<DevicePropertyCh, object>> _itemBeforeValueCh = new Dictionary<int, Dictionary<DevicePropertyCh, object>>();

        /// <summary>チャンネル毎の値変更フラグ</summary>
        private Dictionary<int, HashSet<DevicePropertyCh>> _valueChangeFlagCh = new Dictionary<int, HashSet<DevicePropertyCh>>();

        /// <summary>DeviceProperty → DevicePropertyCh (same name, plus the two renamed pairs)</summary>
        private static readonly Dictionary<DeviceProperty, DevicePropertyCh> _chPropertyTable = MakeChPropertyTable();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ: one channel, no values.
        /// </summary>
        public DevSettingData()
        {
            // Property initializers have already created DiffErrorDevicePropertyCh when this runs.
            // With one channel it keeps zero per-channel lists, and CgiCreate's loop (ch <
            // ChannelNum - 1) finds no channel to send.
            this.ChannelNumDesignation(1);
        }

        #endregion

        #region プロパティ

        /// <summary>機種番号</summary>
        public int ModelNo { get; set; }

        /// <summary>機種種別 (ModelTypeIndex)</summary>
        public int ModelType { get; set; }

        /// <summary>サポートレベル</summary>
        public int SupportedLevel { get; set; }

        /// <summary>チャンネル数 (set by ChannelNumDesignation)</summary>
        public int ChannelNum { get; private set; }

        /// <summary>機器エラー状態 (DevErrState_Index and the other codes the callers give)</summary>
        public int DeviceError { get; set; }

        /// <summary>ユーザー認証状態 (DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, which the IP range merge reads; 0 when unset)</summary>
        public int UserAuthState
        {
            // Reads through the ordinary value store, so a stored string must be integer text or
            // Convert.ToInt32 throws FormatException. The setter goes through SetItemValue:
            // assigning a number other than the before-value turns on this item's change flag, and
            // CheckChangeItem then reports a change.
            get { object value = null; GetItemValue(DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, ref value); return value == null ? 0 : Convert.ToInt32(value); }
            set { SetItemValue(DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, value); }
        }

        /// <summary>フェールオーバー状態</summary>
        public int FailOverState { get; set; }

        /// <summary>暗号化状態</summary>
        public int EncryptState { get; set; }

        /// <summary>地域情報 (RegionInfoState)</summary>
        public int RegionInfo { get; set; }

        /// <summary>HTTPS接続</summary>
        public bool HttpsState { get; set; }

        /// <summary>ファームアップ待ち時間 (内部)</summary>
        public int FirmVerUpWaitTimeInternal { get; set; }

        /// <summary>ファームアップ待ち時間 (表示)</summary>
        public int FirmVerUpWaitTimeDisplay { get; set; }

        /// <summary>ファームアップロード種別</summary>
        public int FirmUploadType { get; set; }

        /// <summary>IPアドレス情報</summary>
        public InfoIpAddr InfoIpAddress { get; set; } = new InfoIpAddr();

        /// <summary>IEEE802.1X 設定</summary>
        public IEEE802_1xInfo IEEE802_1x { get; set; } = new IEEE802_1xInfo();

        /// <summary>設定値の範囲 (key: DeviceProperty, value: selectable values)</summary>
        public Dictionary<int, List<int>> ParamRange { get; set; } = new Dictionary<int, List<int>>();

        /// <summary>チャンネル毎の設定値の範囲 (key: channel index, then DevicePropertyCh)</summary>
        public Dictionary<int, Dictionary<int, List<int>>> ParamRange_Ch { get; set; } = new Dictionary<int, Dictionary<int, List<int>>>();

        /// <summary>入力タイプ (key: DeviceProperty; shared model table)</summary>
        public Dictionary<int, int> PropertyDataType { get; set; }

        /// <summary>入力タイプ (key: DevicePropertyCh; shared model table)</summary>
        public Dictionary<int, int> PropertyDataTypeCh { get; set; }

        /// <summary>入力タイプ (key: DateTimeProperty; shared model table)</summary>
        public Dictionary<int, int> PropertyDataTypeDayTime { get; set; }

        /// <summary>差分エラーの項目</summary>
        public List<DeviceProperty> DiffErrorDeviceProperty { get; set; } = new List<DeviceProperty>();

        /// <summary>差分エラーの項目 (チャンネル毎; index = channel index, ChannelNum - 1 lists)</summary>
        public List<List<DevicePropertyCh>> DiffErrorDevicePropertyCh { get; set; } = new List<List<DevicePropertyCh>>();

        /// <summary>取得した設定データ (setdata)</summary>
        public string SetDataBefore { get; set; }

        /// <summary>設定後の設定データ (setdata)</summary>
        public string SetDataAfter { get; set; }

        /// <summary>設定データの保存先フォルダ</summary>
        public string SaveFilePath { get; set; }

        /// <summary>設定データのファイル名</summary>
        public string SetDataFileName { get; set; }

        /// <summary>送信するCGIの一覧 (CGI list screen)</summary>
        public List<string> CGIList { get; set; }

        /// <summary>送信するCGI</summary>
        public List<string> CgiSendTable { get; set; } = new List<string>();

        /// <summary>送信するCGI (退避)</summary>
        public List<string> CgiSendTable_Next { get; set; } = new List<string>();

        /// <summary>管理者登録で送信するCGI</summary>
        public List<string> AdminCgiSendTable { get; set; } = new List<string>();

        /// <summary>管理者登録を行う</summary>
        public bool AdminRegistFlag { get; set; }

        /// <summary>初期アカウント設定のユーザー名 (the device's user, DeviceProperty.UserName, which the device jobs read)</summary>
        public string UserAuth_User
        {
            // The slot is shared with every alias of UserName: User, OLD_USER,
            // DEVCTRL_LABEL_CAMERA_USER_NAME2 and DevLoginUserName. A non-string value there, for
            // example one that PropertyDataType turned into an int, reads back as null through the
            // as cast.
            get { object value = null; GetItemValue(DeviceProperty.UserName, ref value); return value as string; }
            set { SetItemValue(DeviceProperty.UserName, value); }
        }

        /// <summary>初期アカウント設定のパスワード (the device's password, DeviceProperty.PASSWORD)</summary>
        public string UserAuth_Password
        {
            // Shares its slot with USER_PASSWORD, DEVCTRL_LABEL_CAMERA_PASSWORD2, OLD_PASS, UserPw
            // and DevLoginPassWord, so writing any of them changes what this property returns.
            get { object value = null; GetItemValue(DeviceProperty.PASSWORD, ref value); return value as string; }
            set { SetItemValue(DeviceProperty.PASSWORD, value); }
        }

        /// <summary>
        /// ナンバー認識結果 (LprResultInfo items; the class is declared in the console, so the
        /// list holds them as object)
        /// </summary>
        public List<object> ListLprResultInfo { get; set; } = new List<object>();

        #endregion

        #region 設定値

        /// <summary>
        /// 設定値取得: the value, or null when it was never set.
        /// </summary>
        public void GetItemValue(DeviceProperty item, ref object value)
        {
            object stored;
            // A stored null and a missing entry both give null, so callers cannot tell them apart.
            // Whatever the ref argument held on entry is replaced every time.
            value = this._itemValue.TryGetValue(item, out stored) ? stored : null;
        }

        /// <summary>
        /// 設定値取得 (チャンネル): the value of channel chNo, or null when it was never set.
        /// </summary>
        public void GetItemValue(DevicePropertyCh item, ref object value, int chNo)
        {
            object stored = null;
            Dictionary<DevicePropertyCh, object> chValues;
            // Reading never creates a channel table. Querying an unknown channel index, including
            // one at or above ChannelNum - 1, just yields null.
            if (this._itemValueCh.TryGetValue(chNo, out chValues))
            {
                chValues.TryGetValue(item, out stored);
            }
            value = stored;
        }

        /// <summary>
        /// 入力タイプ (SetProperty.InputType) に合わせた値の型変換: Text string, ComboSelect and
        /// Numeric int, CheckBox bool. An item without a type, or a text that is not a number,
        /// keeps the value as it is.
        /// </summary>
        internal static object ConvertByItemType(object value, Dictionary<int, int> itemTypes, int property)
        {
            int itemType;
            // Nothing is converted when the model table is unassigned or lacks the item. Until
            // PropertyDataType is set, values therefore keep the caller's type.
            if (value == null || itemTypes == null || !itemTypes.TryGetValue(property, out itemType))
            {
                return value;
            }

            int intValue;
            switch (itemType)
            {
                case (int)SetProperty.InputType.Text:
                    // Text: any value becomes its invariant-culture string, for example int 5 →
                    // "5" and bool true → "True".
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case (int)SetProperty.InputType.ComboSelect:
                case (int)SetProperty.InputType.Numeric:
                    // ComboSelect and Numeric use CgiCreate.TryToInt, which accepts integer and
                    // enum values, bool as 1/0, and integer text. So "15" → 15 and an enum member
                    // → its number, while "1.5" or "abc" is kept unchanged as a string.
                    return CgiCreate.TryToInt(value, out intValue) ? (object)intValue : value;
                case (int)SetProperty.InputType.CheckBox:
                    // CheckBox: the text "true" in any letter case gives true. Otherwise a number
                    // decides: "0" → false, and "1" or "2" → true. A bool passes TryToInt as 1/0
                    // and comes back as the same bool.
                    if (value is string && string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                    return CgiCreate.TryToInt(value, out intValue) ? (object)(intValue != 0) : value;
                default:
                    // An input type this switch does not list leaves the value as given.
                    return value;
            }
        }

        /// <summary>
        /// 設定値登録: records the value; the change flag is on while the value differs from the
        /// before-value (null when none was recorded).
        /// </summary>
        public void SetItemValue(DeviceProperty item, object value)
        {
            // An item of the model DB gets its value as its item type stores it (the DB's defaults are text).
            this._itemValue[item] = ConvertByItemType(value, this.PropertyDataType, (int)item);
            // The flag is computed only after storing, because UpdateChangeFlag reads the new
            // value back from _itemValue. Example: with before-value int 0 on a Numeric item,
            // SetItemValue with "1" stores 1 and turns the flag on; a later "0" stores 0 and turns
            // it off again.
            this.UpdateChangeFlag(item);
        }

        /// <summary>
        /// 設定値登録 (チャンネル): as SetItemValue, for channel chNo.
        /// </summary>
        public void SetItemValue(DevicePropertyCh item, object value, int chNo)
        {
            // GetChTable creates the channel's table on first write, so any int chNo, even one
            // beyond ChannelNum - 1, gets its own store.
            GetChTable(this._itemValueCh, chNo)[item] = ConvertByItemType(value, this.PropertyDataTypeCh, (int)item);
            this.UpdateChangeFlag(item, chNo);
        }

        /// <summary>
        /// 設定値登録 (変更フラグ付き): records the value and sets its change flag.
        /// </summary>
        public void SetItemValueFlag(DeviceProperty item, object value)
        {
            // Stored without ConvertByItemType and flagged even when equal to the before-value, so
            // CgiCreate.CgiCreateProc includes it. A later ValueChangeFlagCtrl or SetItemValue on
            // the item recomputes the flag by comparison and can clear it.
            this._itemValue[item] = value;
            this._valueChangeFlag.Add(item);
        }

        /// <summary>
        /// 設定値登録 (変更フラグ付き、チャンネル): records the value and sets its change flag.
        /// </summary>
        public void SetItemValueFlag(DevicePropertyCh item, object value, int chNo)
        {
            // Channel counterpart with the same rules; the channel's value table and flag set are
            // created on demand.
            GetChTable(this._itemValueCh, chNo)[item] = value;
            GetChFlags(chNo).Add(item);
        }

        /// <summary>
        /// 変更前の値登録 (the change flag is left as it is)
        /// </summary>
        public void SetItemBeforeValue(DeviceProperty item, object value)
        {
            // Stored as given, without ConvertByItemType, and later compared with object.Equals.
            // It must already have the type SetItemValue would store: a before-value "5" against a
            // stored int 5 counts as changed.
            this._itemBeforeValue[item] = value;
        }

        /// <summary>
        /// 今の設定値をすべて変更前の値とする (comparison base at data reception); clears every
        /// change flag.
        /// </summary>
        public void SetItemBeforeValue()
        {
            // Builds a new dictionary from the current one, so later SetItemValue calls no longer
            // shift the comparison base; the value objects themselves are the same references.
            // Before-values recorded for items that have no current value are dropped.
            this._itemBeforeValue = new Dictionary<DeviceProperty, object>(this._itemValue);
            // Each channel's table is copied as well, so channel comparisons start from the same
            // moment as the device-wide ones.
            this._itemBeforeValueCh = CopyChTables(this._itemValueCh);
            // Clearing all flags gives what UpdateChangeFlag would compute now, since every value
            // equals its before-value after the copy.
            this._valueChangeFlag.Clear();
            this._valueChangeFlagCh.Clear();
        }

        /// <summary>
        /// 入力タイプ取得: the item type from PropertyDataType; inputType is left as it is when the
        /// item has none.
        /// </summary>
        public void GetItemInputType(DeviceProperty item, ref int inputType)
        {
            int type;
            // Callers preset inputType with their default. It is overwritten only when
            // PropertyDataType is assigned and lists the item.
            if (this.PropertyDataType != null && this.PropertyDataType.TryGetValue((int)item, out type))
            {
                inputType = type;
            }
        }

        /// <summary>
        /// 応答データ保存: after a CGI list send, the values now held become the received
        /// (before) values and the change flags are cleared.
        /// </summary>
        public void ResponseDataSave()
        {
            // After this, CheckChangeItem is false until some value is set to something other than
            // what is now held.
            this.SetItemBeforeValue();
        }

        #endregion

        #region 値変更フラグ

        /// <summary>
        /// 値変更フラグ取得
        /// </summary>
        public bool GetValueChangeFlag(DeviceProperty item)
        {
            // A flag means "differs from the before-value" after SetItemValue, or "forced" after
            // SetItemValueFlag. CgiCreate.MakeCgiList sends only flagged items unless it is given
            // a fixed property list.
            return this._valueChangeFlag.Contains(item);
        }

        /// <summary>
        /// 値変更フラグ取得 (チャンネル)
        /// </summary>
        public bool GetValueChangeFlag(DevicePropertyCh item, int chNo)
        {
            HashSet<DevicePropertyCh> flags;
            // A channel never written has no flag set and reads as false.
            return this._valueChangeFlagCh.TryGetValue(chNo, out flags) && flags.Contains(item);
        }

        /// <summary>
        /// 値変更フラグクリア (one item)
        /// </summary>
        public void ClearValueChangeFlag(DeviceProperty item)
        {
            // Only the device-wide flag is removed; the value stays. The next SetItemValue or
            // ValueChangeFlagCtrl can set the flag again from the comparison.
            this._valueChangeFlag.Remove(item);
        }

        /// <summary>
        /// 値変更フラグクリア (every item and channel)
        /// </summary>
        public void ValueChangeFlagClear()
        {
            // Unlike SetItemBeforeValue(), values and before-values stay as they are, so
            // ValueChangeFlagCtrl would bring back the flags of items that still differ.
            this._valueChangeFlag.Clear();
            this._valueChangeFlagCh.Clear();
        }

        /// <summary>
        /// 値変更フラグ制御: sets each change flag again from the comparison of the value with its
        /// before-value.
        /// </summary>
        public void ValueChangeFlagCtrl()
        {
            // Only items holding a value are walked, so an item with a before-value but no current
            // value ends with no flag. Flags forced by SetItemValueFlag on values equal to their
            // before-value are dropped here.
            this._valueChangeFlag.Clear();
            foreach (DeviceProperty item in this._itemValue.Keys)
            {
                this.UpdateChangeFlag(item);
            }

            // Channels are handled the same way. UpdateChangeFlag recreates a flag set, possibly
            // empty, for each channel that has values.
            this._valueChangeFlagCh.Clear();
            foreach (KeyValuePair<int, Dictionary<DevicePropertyCh, object>> ch in this._itemValueCh)
            {
                foreach (DevicePropertyCh item in ch.Value.Keys)
                {
                    this.UpdateChangeFlag(item, ch.Key);
                }
            }
        }

        /// <summary>
        /// 変更項目の有無: true when any item or channel item has its change flag on.
        /// </summary>
        public bool CheckChangeItem()
        {
            if (this._valueChangeFlag.Count > 0)
            {
                return true;
            }
            // A channel flag set can exist and be empty, because UpdateChangeFlag creates one even
            // when removing. So each set's Count is tested rather than whether the channel is
            // present.
            foreach (HashSet<DevicePropertyCh> flags in this._valueChangeFlagCh.Values)
            {
                if (flags.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 差分エラー項目クリア (the channel lists stay, emptied)
        /// </summary>
        public void DiffErrorDevicePropertyClear()
        {
            this.DiffErrorDeviceProperty.Clear();
            // The per-channel lists are emptied in place, so their number keeps matching the
            // ChannelNum - 1 set by ChannelNumDesignation.
            foreach (List<DevicePropertyCh> list in this.DiffErrorDevicePropertyCh)
            {
                list.Clear();
            }
        }

        #endregion

        #region チャンネル・プロパティ変換

        /// <summary>
        /// チャンネル数指定: also gives DiffErrorDevicePropertyCh one list per extra channel
        /// (ChannelNum - 1).
        /// </summary>
        public void ChannelNumDesignation(int channelNum)
        {
            this.ChannelNum = channelNum;
            // Grows or shrinks the list to ChannelNum - 1 entries: going from 4 channels (3 lists)
            // to 2 removes the last two lists, and 0 or a negative count leaves none because of
            // Math.Max. Values and flags already stored for higher channel indexes stay in the
            // stores, but CgiCreate's loop stops below ChannelNum - 1.
            while (this.DiffErrorDevicePropertyCh.Count < channelNum - 1)
            {
                this.DiffErrorDevicePropertyCh.Add(new List<DevicePropertyCh>());
            }
            while (this.DiffErrorDevicePropertyCh.Count > Math.Max(channelNum - 1, 0))
            {
                this.DiffErrorDevicePropertyCh.RemoveAt(this.DiffErrorDevicePropertyCh.Count - 1);
            }
        }

        /// <summary>
        /// ビットレートのプロパティ切替: the property that holds the bitrate value of a
        /// "user setting" selection (DEV_DATA_STRMn_RATE → DEV_DATA_STRMn_RATE_MIN, the list
        /// minimum) or of an H.264 free value on an H.265 camera (CAMERA_H264_n_BITRATE →
        /// CAMERA_H265_n_BITRATE). Any other property is returned as it is.
        /// </summary>
        public int ChangeBitrateProperty(int property)
        {
            // Works on the int, so any number, member or not, falls to the default and comes back
            // unchanged. Example: (int)DEV_DATA_STRM2_RATE = 285 gives 227, and
            // CAMERA_H264_1_BITRATE = 482 gives 484.
            switch ((DeviceProperty)property)
            {
                case DeviceProperty.DEV_DATA_STRM1_RATE:
                    return (int)DeviceProperty.DEV_DATA_STRM1_RATE_MIN;
                case DeviceProperty.DEV_DATA_STRM2_RATE:
                    return (int)DeviceProperty.DEV_DATA_STRM2_RATE_MIN;
                case DeviceProperty.DEV_DATA_STRM3_RATE:
                    return (int)DeviceProperty.DEV_DATA_STRM3_RATE_MIN;
                case DeviceProperty.DEV_DATA_STRM4_RATE:
                    return (int)DeviceProperty.DEV_DATA_STRM4_RATE_MIN;
                case DeviceProperty.CAMERA_H264_1_BITRATE:
                    return (int)DeviceProperty.CAMERA_H265_1_BITRATE;
                case DeviceProperty.CAMERA_H264_2_BITRATE:
                    return (int)DeviceProperty.CAMERA_H265_2_BITRATE;
                default:
                    return property;
            }
        }

        /// <summary>
        /// 機器プロパティ → チャンネル毎の機器プロパティ: the DevicePropertyCh value, or -1 when the
        /// property has no channel counterpart.
        /// </summary>
        public static int DevicePropertyChChange(DeviceProperty property)
        {
            DevicePropertyCh chProperty;
            // Examples: DEV_DATA_WHITE_BALANCE (292) gives 6, DEV_DATA_ENABLE (242) gives 0
            // through the explicit pair, and CAMERA_TITLE (348) gives 57. IpAddr gives -1, the
            // "none" value CgiParamInfo.DevicePropertyCh uses and CgiCreate tests with >= 0.
            if (_chPropertyTable.TryGetValue(property, out chProperty))
            {
                return (int)chProperty;
            }
            return -1;
        }

        #endregion

        #region 入力文字チェック

        /// <summary>半角英字</summary>
        public bool IsAlphaCheck(char c)
        {
            // ASCII letters only; full-width letters such as 'Ａ' return false.
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        /// <summary>半角数字</summary>
        public bool IsNumericCheck(char c)
        {
            // ASCII digits only; full-width digits and other Unicode digits return false, unlike
            // char.IsDigit.
            return c >= '0' && c <= '9';
        }

        /// <summary>許可された記号 (one of the characters in signs)</summary>
        public bool IsSignCheck(char c, string signs)
        {
            // A null or empty signs string allows no symbol at all.
            return !string.IsNullOrEmpty(signs) && signs.IndexOf(c) >= 0;
        }

        /// <summary>半角カナ (U+FF61..U+FF9F)</summary>
        public bool IsHalfKanaCheck(char c)
        {
            // The range also holds half-width punctuation at U+FF61..U+FF65 (full stop, corner
            // brackets, comma, middle dot), the prolonged sound mark and the voiced sound marks,
            // so these count as kana.
            return c >= '\uFF61' && c <= '\uFF9F';
        }

        /// <summary>全角ひらがな (U+3041..U+309F)</summary>
        public bool IsKanjiHirakanaCheck(char c)
        {
            // Besides the letters, the range takes in the combining and spacing sound marks and
            // the iteration marks at U+3099..U+309F.
            return c >= '\u3041' && c <= '\u309F';
        }

        /// <summary>全角カタカナ (U+30A1..U+30FF)</summary>
        public bool IsKanjiKanaCheck(char c)
        {
            // The range ends with the middle dot U+30FB, the prolonged sound mark U+30FC and the
            // katakana iteration marks, so these pass as katakana.
            return c >= '\u30A1' && c <= '\u30FF';
        }

        /// <summary>漢字 (CJK unified ideographs, extension A, compatibility ideographs, 々)</summary>
        public bool IsKanjiCheck(char c)
        {
            // Each char is tested alone. An ideograph outside the Basic Multilingual Plane arrives
            // as two surrogate chars (U+D800..U+DFFF), both of which fail.
            return (c >= '\u4E00' && c <= '\u9FFF')
                || (c >= '\u3400' && c <= '\u4DBF')
                || (c >= '\uF900' && c <= '\uFAFF')
                || c == '\u3005';
        }

        #endregion

        #region 複製

        /// <summary>
        /// 複製: the value, before-value and flag stores, the lists and the IP/802.1X settings are
        /// copied; the stored values themselves and the shared model tables (PropertyDataType*)
        /// are not.
        /// </summary>
        public DevSettingData Clone()
        {
            // MemberwiseClone copies every scalar property and every reference, and the steps
            // below replace each mutable collection so that edits on the copy stay out of the
            // original. PropertyDataType, PropertyDataTypeCh and PropertyDataTypeDayTime remain
            // the same shared tables, and the static _chPropertyTable is not per instance.
            DevSettingData copy = (DevSettingData)this.MemberwiseClone();

            copy._itemValue = new Dictionary<DeviceProperty, object>(this._itemValue);
            copy._itemBeforeValue = new Dictionary<DeviceProperty, object>(this._itemBeforeValue);
            copy._valueChangeFlag = new HashSet<DeviceProperty>(this._valueChangeFlag);
            copy._itemValueCh = CopyChTables(this._itemValueCh);
            copy._itemBeforeValueCh = CopyChTables(this._itemBeforeValueCh);
            // Flag sets are rebuilt per channel; copying the outer dictionary alone would leave
            // both objects adding to the same HashSet.
            copy._valueChangeFlagCh = new Dictionary<int, HashSet<DevicePropertyCh>>();
            foreach (KeyValuePair<int, HashSet<DevicePropertyCh>> kv in this._valueChangeFlagCh)
            {
                copy._valueChangeFlagCh.Add(kv.Key, new HashSet<DevicePropertyCh>(kv.Value));
            }

            // InfoIpAddr.Clone decides how deep its copy goes; a null setting stays null in the
            // copy.
            copy.InfoIpAddress = (this.InfoIpAddress != null) ? this.InfoIpAddress.Clone() : null;
            copy.IEEE802_1x = (this.IEEE802_1x != null) ? this.IEEE802_1x.Clone() : null;

            if (this.ParamRange != null)
            {
                // Only the outer dictionary is new. Each List<int> of selectable values is the
                // same object in both copies, so changing a list's contents shows in both, while
                // replacing a key's list does not.
                copy.ParamRange = new Dictionary<int, List<int>>(this.ParamRange);
            }
            if (this.ParamRange_Ch != null)
            {
                copy.ParamRange_Ch = new Dictionary<int, Dictionary<int, List<int>>>();
                foreach (KeyValuePair<int, Dictionary<int, List<int>>> kv in this.ParamRange_Ch)
                {
                    // Two levels are copied per channel, and again the List<int> ranges themselves
                    // are shared.
                    copy.ParamRange_Ch.Add(kv.Key, new Dictionary<int, List<int>>(kv.Value));
                }
            }

            copy.DiffErrorDeviceProperty = new List<DeviceProperty>(this.DiffErrorDeviceProperty);
            copy.DiffErrorDevicePropertyCh = new List<List<DevicePropertyCh>>();
            foreach (List<DevicePropertyCh> list in this.DiffErrorDevicePropertyCh)
            {
                // Each per-channel diff list is a new list, so DiffErrorDevicePropertyClear on the
                // copy leaves the original's lists as they were.
                copy.DiffErrorDevicePropertyCh.Add(new List<DevicePropertyCh>(list));
            }

            // The string lists are copied element by element, which is enough since strings are
            // immutable. A null list stays null rather than becoming empty.
            copy.CGIList = (this.CGIList != null) ? new List<string>(this.CGIList) : null;
            copy.CgiSendTable = (this.CgiSendTable != null) ? new List<string>(this.CgiSendTable) : null;
            copy.CgiSendTable_Next = (this.CgiSendTable_Next != null) ? new List<string>(this.CgiSendTable_Next) : null;
            copy.AdminCgiSendTable = (this.AdminCgiSendTable != null) ? new List<string>(this.AdminCgiSendTable) : null;
            // ListLprResultInfo gets a new list holding the same result objects.
            copy.ListLprResultInfo = (this.ListLprResultInfo != null) ? new List<object>(this.ListLprResultInfo) : null;

            return copy;
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// 値変更フラグ更新: on while the value differs from the before-value.
        /// </summary>
        private void UpdateChangeFlag(DeviceProperty item)
        {
            object value;
            object before;
            this._itemValue.TryGetValue(item, out value);
            this._itemBeforeValue.TryGetValue(item, out before);

            // object.Equals treats two nulls as equal, so an item with neither value nor
            // before-value has no flag. It compares boxed values by type and content: int 3 equals
            // int 3, but int 3 against long 3 or "3" counts as a change.
            if (object.Equals(value, before))
            {
                this._valueChangeFlag.Remove(item);
            }
            else
            {
                this._valueChangeFlag.Add(item);
            }
        }

        /// <summary>
        /// 値変更フラグ更新 (チャンネル)
        /// </summary>
        private void UpdateChangeFlag(DevicePropertyCh item, int chNo)
        {
            object value = null;
            object before = null;
            Dictionary<DevicePropertyCh, object> table;
            if (this._itemValueCh.TryGetValue(chNo, out table))
            {
                table.TryGetValue(item, out value);
            }
            // A missing before table leaves before null. The first non-null value set on a channel
            // that was never snapshotted therefore turns its flag on.
            if (this._itemBeforeValueCh.TryGetValue(chNo, out table))
            {
                table.TryGetValue(item, out before);
            }

            if (object.Equals(value, before))
            {
                // Removing still goes through GetChFlags, which creates an empty set for the
                // channel; CheckChangeItem's Count test handles such sets.
                GetChFlags(chNo).Remove(item);
            }
            else
            {
                GetChFlags(chNo).Add(item);
            }
        }

        /// <summary>
        /// チャンネルの値テーブル取得 (created when missing)
        /// </summary>
        private static Dictionary<DevicePropertyCh, object> GetChTable(Dictionary<int, Dictionary<DevicePropertyCh, object>> tables, int chNo)
        {
            Dictionary<DevicePropertyCh, object> table;
            // Static so it serves any channel table set. In this file it is given only
            // _itemValueCh, since the before tables are built whole by CopyChTables.
            if (!tables.TryGetValue(chNo, out table))
            {
                table = new Dictionary<DevicePropertyCh, object>();
                tables.Add(chNo, table);
            }
            return table;
        }

        /// <summary>
        /// チャンネルの値変更フラグ取得 (created when missing)
        /// </summary>
        private HashSet<DevicePropertyCh> GetChFlags(int chNo)
        {
            HashSet<DevicePropertyCh> flags;
            // Instance counterpart of GetChTable for the flag sets: each channel gets one set on
            // first use, and later calls return that same set.
            if (!this._valueChangeFlagCh.TryGetValue(chNo, out flags))
            {
                flags = new HashSet<DevicePropertyCh>();
                this._valueChangeFlagCh.Add(chNo, flags);
            }
            return flags;
        }

        /// <summary>
        /// チャンネルの値テーブル複製
        /// </summary>
        private static Dictionary<int, Dictionary<DevicePropertyCh, object>> CopyChTables(Dictionary<int, Dictionary<DevicePropertyCh, object>> tables)
        {
            Dictionary<int, Dictionary<DevicePropertyCh, object>> copy = new Dictionary<int, Dictionary<DevicePropertyCh, object>>();
            foreach (KeyValuePair<int, Dictionary<DevicePropertyCh, object>> kv in tables)
            {
                // The per-channel dictionaries are new, but the value objects inside are the same
                // references, as with the device-wide copy.
                copy.Add(kv.Key, new Dictionary<DevicePropertyCh, object>(kv.Value));
            }
            return copy;
        }

        /// <summary>
        /// DeviceProperty → DevicePropertyCh の表: pairs the members of the same name, and
        /// DEV_DATA_ENABLE → DEV_DATA_ENABLE_CH, IN_CH_ON_OFF → IN_CH_1_ON_OFF.
        /// </summary>
        private static Dictionary<DeviceProperty, DevicePropertyCh> MakeChPropertyTable()
        {
            Dictionary<DeviceProperty, DevicePropertyCh> table = new Dictionary<DeviceProperty, DevicePropertyCh>();
            // Runs once, from the static field initializer, before any instance exists.
            // Enum.GetValues yields each DevicePropertyCh member, and its ToString is unambiguous
            // because no two DevicePropertyCh members share a value.
            foreach (DevicePropertyCh chProperty in Enum.GetValues(typeof(DevicePropertyCh)))
            {
                DeviceProperty property;
                // Enum.TryParse without ignoreCase matches the exact spelling: STREAM_3D_MODE (17)
                // parses to DeviceProperty.STREAM_3D_MODE (303). DEV_DATA_ENABLE_CH and
                // IN_CH_1_ON_OFF find no DeviceProperty of that name and are skipped here.
                if (Enum.TryParse(chProperty.ToString(), out property))
                {
                    table[property] = chProperty;
                }
            }
            // The two renamed pairs are added after the loop. The indexer overwrites rather than
            // throws, so these entries win even over a same-named match.
            table[DeviceProperty.DEV_DATA_ENABLE] = DevicePropertyCh.DEV_DATA_ENABLE_CH;
            table[DeviceProperty.IN_CH_ON_OFF] = DevicePropertyCh.IN_CH_1_ON_OFF;
            return table;
        }

        #endregion
    }
}
