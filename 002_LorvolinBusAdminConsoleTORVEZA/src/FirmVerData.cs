/*
 * Downloads firmware version data as JSON, keeps per-model lists of firmware entries, and picks
 * entries for a device by model name, destination and version. Load deserialises the response into
 * a temporary instance and appends its list. It then decrypts FwUri and FirmID in place for
 * entries whose area list contains the destination. The search methods filter by that same
 * destination, and VerClass provides the MAJOR.MINOR parsing and comparison. Until Load succeeds
 * the list is empty and every search returns null.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ファームウェアバージョン情報クラス
    /// </summary>
    [DataContract]
    public class FirmVerDataClass
    {
        /// <summary>
        /// Created in the constructor with the plain-text flag and used only by DecodeData.
        /// </summary>
        private AESCryptographyManager _cryptMgr;
        private string _destination;

        /// <summary>
        /// Maps the JSON "devFwInfo" array. Each Load appends to it, so entries from earlier loads
        /// are kept.
        /// </summary>
        [DataMember(Name = "devFwInfo")]
        private List<FirmVerData> _firmDataList { get; set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isPlainTxt">平文で通信する場合はtrue</param>
        public FirmVerDataClass(bool isPlainTxt)
        {
            _firmDataList = new List<FirmVerData>();
            _cryptMgr = new AESCryptographyManager(3, isPlainTxt);
        }

        /// <summary>
        /// ファームウェアバージョン情報を読み込み
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="destination">移送先コード</param>
        public void Load(string url, string destination)
        {
            // The destination is stored before the request, so DecodeData and later searches
            // filter by it. Network or parse failures are swallowed, leaving the list as it was.
            _destination = destination;
            try
            {
                var request = WebRequest.Create(url);

                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    var serializer = new DataContractJsonSerializer(typeof(FirmVerDataClass));
                    var firmData = (FirmVerDataClass)serializer.ReadObject(stream);

                    // Entries from the temporary instance are appended rather than replacing
                    // existing ones.
                    _firmDataList.AddRange(firmData._firmDataList.ToArray());
                    DecodeData();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 指定したモデル、バージョンに最も新しいバージョンのファームウェアの情報を検索
        /// </summary>
        /// <param name="modelName">モデル名</param>
        /// <param name="version">バージョン(MAJOR.MINOR)</param>
        /// <returns>モデル名、バージョンに最も新しいバージョンのファームウェアの情報 なければnull を返す</returns>
        public FirmInfoData SearchLatestFirmInfo(string modelName, string version)
        {
            //モデルに対応するファームウェアバージョン情報を取得
            var verData = SearchFirmVerData(modelName);
            // Null when no model lists the given name.
            if (verData == null)
                return null;

            //ファームウェアバージョン情報を取得
            var firmDataList = verData.FirmInfo;

            //対象バージョンを取得
            var devVer = new VerClass();
            if (!devVer.SetVerStr(version))
                return null;

            //初期化
            var max = new VerClass();
            var tmp = new VerClass();

            FirmInfoData latestFirmInfo = null;
            // Only entries whose area contains the destination count, and an unparsable FwVersion
            // in any of them ends the search with null. Each winner must be newer than both the
            // device and the best so far: device (1,5) with entries (1,2), (2,0), (1,8) returns
            // the (2,0) entry.
            foreach (var firmData in firmDataList)
            {
                // IndexOf on a List<string> looks for an element equal to the whole destination,
                // not a substring.
                if (firmData.Area.IndexOf(_destination) >= 0)
                {
                    //現在の最新更新ファームウェアを取得
                    if (!tmp.SetVerStr(firmData.FwVersion))
                        return null;

                    //maxに最新のファームウェアをセットする
                    if (devVer < tmp && (max < tmp))
                    {
                        // tmp is reused for every entry, so max needs its own copy; keeping the
                        // reference would make max change with tmp.
                        max = tmp.Clone();
                        latestFirmInfo = firmData;
                    }
                }
            }

            return latestFirmInfo;
        }
        /// <summary>
        /// Returns the first destination entry whose version equals the device's exactly, or null.
        /// As in SearchLatestFirmInfo, an unparsable version in an earlier entry ends the search
        /// with null.
        /// </summary>
        public FirmInfoData SearchVerMatchFWFirmInfo(string modelName, string version)
        {
            //モデルに対応するファームウェアバージョン情報を取得
            var verData = SearchFirmVerData(modelName);
            if (verData == null)
                return null;

            //ファームウェアバージョン情報を取得
            var firmDataList = verData.FirmInfo;

            //対象バージョンを取得
            var devVer = new VerClass();
            if (!devVer.SetVerStr(version))
                return null;

            //初期化
            var tmp = new VerClass();

            FirmInfoData matchVerInfo = null;
            foreach (var firmData in firmDataList)
            {
                if (firmData.Area.IndexOf(_destination) >= 0)
                {
                    //現在の最新更新ファームウェアを取得
                    if (!tmp.SetVerStr(firmData.FwVersion))
                        return null;

                    //バージョン一致判定
                    if (devVer == tmp)
                    {
                        matchVerInfo = firmData;
                        break;
                    }
                }
            }

            return matchVerInfo;
        }
        private FirmVerData SearchFirmVerData(string modelName)
        {
            //モデルに対応するファームウェアバージョン情報を取得
            FirmVerData verData = null;
            foreach (var model in _firmDataList)
            {
                foreach (var name in model.ModelList)
                {
                    // The model name must match a listed name exactly; the first model listing it wins.
                    if (name == modelName)
                    {
                        verData = model;
                        break;
                    }
                }

                // The inner break only leaves the name loop, so this check is what ends the outer
                // loop.
                if (verData != null)
                    break;
            }

            return verData;
        }

        /// <summary>
        /// 中間バージョンのファームウェアを更新する必要があるか
        /// </summary>
        /// <param name="devVerStr">端末のバージョン(MAJOR.MINOR)</param>
        /// <param name="middleVerStr">中間のバージョン(MAJOR.MINOR)</param>
        /// <returns>過去バージョンの場合
        /// true:更新必要
        /// false:更新不要
        /// 
        /// 過去バージョンでなかった場合
        /// false</returns>
        public bool IsNeedMiddleFW(string devVerStr, string middleVerStr)
        {
            //対象バージョンを取得
            var devVer = new VerClass();
            // A version that fails to parse returns false, the same as no middle update being
            // needed; device (1,3) with middle (1,5) returns true.
            if (!devVer.SetVerStr(devVerStr))
                return false;

            //比較用のバージョンを取得
            var middleVer = new VerClass();
            if (!middleVer.SetVerStr(middleVerStr))
                return false;

            //中間バージョンよりも古い場合はtrue
            if (devVer < middleVer)
                return true;

            return false;

        }

        /// <summary>
        /// 使用する機種に対してのデータを解読
        /// </summary>
        private void DecodeData()
        {
            // 対象地域のデータを解読
            Parallel.ForEach(_firmDataList, verData =>
            {
                // Models are handled in parallel, and each entry sits in exactly one model's list,
                // so no two threads decode the same entry.
                foreach (var data in verData.FirmInfo)
                {
                    if (data.Area.IndexOf(_destination) >= 0)
                    {
                        data.FwUri = _cryptMgr.DecodeHash(data.FwUri);
                        data.FirmID = _cryptMgr.DecodeHash(data.FirmID);
                    }
                }
            });
        }
    }

    /// <summary>
    /// ファームウェアバージョン情報
    /// </summary>
    [DataContract]
    public class FirmVerData
    {
        /// <summary>
        /// JSON "modelName" holds the model names that share this firmware list.
        /// </summary>
        [DataMember(Name = "modelName")]
        public List<string> ModelList { get; set; }

        [DataMember(Name = "fwInfo")]
        public List<FirmInfoData> FirmInfo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FirmVerData()
        {
            //初期化
            ModelList = new List<string>();
            FirmInfo = new List<FirmInfoData>();
        }
    }

    /// <summary>
    /// ファームウェアバージョン情報
    /// </summary>
    [DataContract]
    public class FirmInfoData
    {
        /// <summary>
        /// Destinations this firmware applies to; matched against the destination passed to Load.
        /// </summary>
        [DataMember(Name = "area")]
        public List<string> Area { get; set; }

        [DataMember(Name = "fwVersion")]
        public string FwVersion { get; set; }

        [DataMember(Name = "fwUri")]
        public string FwUri { get; set; }

        [DataMember(Name = "firmID")]
        public string FirmID { get; set; }

        [DataMember(Name = "lastModified")]
        public string LastModified { get; set; }

        [DataMember(Name = "minimalfwVersion")]
        public string MinimalfwVersion { get; set; }

        public FirmInfoData()
        {
            //初期化
            Area = new List<string>();
        }
    }

}
