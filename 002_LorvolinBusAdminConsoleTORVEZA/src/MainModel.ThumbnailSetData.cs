/*
 * Builds and maintains the data behind a device thumbnail grid and its large preview, reads and
 * deletes the per-device JPEG files cached under a temporary folder, and turns finished device
 * reads into set data for diff comparison. GetItemData_ThumbnailView fills _thumbnailDataList,
 * keyed by device ID for the first channel and by ID plus a multiple of 10000 for each extra
 * channel. The preview, reorder, JPEG-update and file-reading methods then look entries up in that
 * dictionary. MakeThumbnailModel sets _thumbnailTmpPath, which the file methods read.
 * MakeSetDataRequestModel sets _isTemp, which SetDataConvert later uses to choose between
 * DevDataDic and _tmpDevDataDic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Data;
using System.Threading;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;

using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcForms;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// [サムネイル表示]データを作る
        /// </summary>
        /// <returns>表示用データリスト</returns>
        public List<ViewItemData> GetItemData_ThumbnailView()
        {
            // Each rebuild starts from an empty dictionary, so it holds only devices now in
            // DevDataDic. Without this, the Dictionary.Add calls below would throw
            // ArgumentException for IDs kept from an earlier build.
            _thumbnailDataList.Clear();

            // 新しく作るテーブル
            ObservableCollection<ThumbnailDataClass> newDispList = new ObservableCollection<ThumbnailDataClass>();

            // 表示用画像の用意
            string recordDefIconPath = System.IO.Path.Combine(SharedInstance.DataPath, "Report_NoImage.jpg");
            // Recorders get this placeholder. Every other model, and every extra channel tile,
            // gets the Report placeholder above. Both files are looked up under
            // SharedInstance.DataPath.
            string recDefIconPath = System.IO.Path.Combine(SharedInstance.DataPath, "Recorder_NoImage.jpg");

            // タイトル用文字列（モデル名◇Ch.1、モデル名◇Ch.2…）
            string channelStr = WordCtrl.GetWord(11130005);

            // ダミーデータ作成用
            object nullModelNameValue = string.Empty;
            // These holders are declared once and passed by ref to GetItemValue for every device,
            // so each device's values are written into the same variables before they are copied
            // into its tile.
            object nullIPAddressValue = string.Empty;
            object nullMACAddressValue = string.Empty;
            object nullCamTitleValue = string.Empty;
            object nullVersionValue = string.Empty;
            // Starts as null and is later cast to int, so GetItemValue must have stored a boxed
            // int in it for the Id property before that cast runs.
            object nullDevIdValue = null;

            // A single timestamp is taken before the loop, so every tile built in this pass shows
            // the same initial get time until SetCameraJpeg updates individual entries.
            DateTime getTime = DateTime.Now;

            // A 1-based display number that goes up once per device, not once per channel. All
            // channel tiles of one device therefore share the same number, e.g. device 2's four
            // channels all start with "2 / ".
            int devNumber = 1;

            // データを作る
            foreach (int key in DevDataDic.Keys)
            {
                // データ１行分
                DevSettingData data = DevDataDic[key];
                // One tile object. For multi-channel devices this first object becomes channel 1,
                // and extra objects are created in the inner loop.
                ThumbnailDataClass typeData = new ThumbnailDataClass();

                // 用意したデータをデータテーブルに入れ込んでいく
                data.GetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, ref nullModelNameValue);
                data.GetItemValue(DevSettingData.DeviceProperty.IpAddress, ref nullIPAddressValue);
                data.GetItemValue(DevSettingData.DeviceProperty.MacAddress, ref nullMACAddressValue);
                data.GetItemValue(DevSettingData.DeviceProperty.CameraTitle, ref nullCamTitleValue);
                data.GetItemValue(DevSettingData.DeviceProperty.Version, ref nullVersionValue);
                data.GetItemValue(DevSettingData.DeviceProperty.Id, ref nullDevIdValue);

                // Produces titles such as "3 / <model name>". The title is rewritten with a
                // channel suffix further down when the device has more than one channel.
                typeData.Title = string.Format("{0} / {1}", devNumber, nullModelNameValue);
                typeData.No = devNumber.ToString();
                typeData.Model = (string)nullModelNameValue;
                typeData.IpAddress = (string)nullIPAddressValue;
                typeData.MacAddress = (string)nullMACAddressValue;
                typeData.CamTitle = (string)nullCamTitleValue;
                typeData.Version = (string)nullVersionValue;
                // The first channel's key is the device ID unchanged. It is the same key
                // DevDataDic uses, which FindThumbnailListId relies on.
                typeData.ID = (int)nullDevIdValue;
                typeData.ImgGetTime = getTime;
                // 内容はサムネイル画像の取得状態で決まるので、取り急ぎDevDataから情報をとってきて文字列を作る
                typeData.ToolTip = MakeThumbnailToolTipStr(typeData);
                typeData.EncryptState = data.EncryptState;

                // jpeg画像は空のものから始める
                // モデル名でデフォルト画像を変える
                BitmapImage recordDefBitmapImage = null;
                // ModelType 0 selects the recorder placeholder. Any other value selects the report
                // placeholder.
                if (data.ModelType == 0) // レコーダー
                {
                    recordDefBitmapImage = new BitmapImage(new Uri(recDefIconPath, UriKind.RelativeOrAbsolute));
                }
                else // それ以外
                {
                    recordDefBitmapImage = new BitmapImage(new Uri(recordDefIconPath, UriKind.RelativeOrAbsolute));
                }

                if (recordDefBitmapImage != null)
                {
                    Image image = new Image();
                    image.Source = recordDefBitmapImage;
                    typeData.Img = image;
                }

                // Dictionary.Add throws on a repeated key, which is one reason the dictionary is
                // cleared at the start.
                _thumbnailDataList.Add(typeData.ID, typeData);
                newDispList.Add(typeData);

                // マルチチャンネル対象か判定
                // （実際は画像の取得可否で判断するが、画像なしでも必要数のサムネイルを出さないと、
                //   プログレス数が合わなくなる。
                //   カメラは画像が返ってくるので、サムネイルも表示する）
                int channelCnt = data.ChannelNum;
                // For this model, ChannelNum is replaced by a fixed 4. FindThumbnailListId applies
                // the same override, so the two places must stay in step or reordering would look
                // for tiles that were never built.
                if (data.ModelNo == (int)SystemAdmin.ModelCamera.WV_X6541LNT_1a_2b_99)
                {
                    // マルチチャンネルだが、取得数は３でプログレス完了
                    channelCnt = 4;
                }

                // Only devices with more than one channel have the first tile renamed with a
                // "[<channel word>1]" suffix and flagged IsMulti. IsMulti switches ReadJpegFile
                // and SetCameraJpeg to the "_Ch<n>_" file name.
                if (channelCnt > 1)
                {
                    // マルチチャンネル対応の場合は1個目は作っているので、
                    // 2個目以降を処理する
                    typeData.Title = string.Format("{0} / {1}[{2}{3}]", devNumber, nullModelNameValue, channelStr, 1);
                    typeData.IsMulti = true;
                    // Runs channelCnt - 1 times, because channel 1 already exists. With channelCnt
                    // = 4, i = 0, 1, 2 builds channels 2, 3 and 4.
                    for (int i = 0, l = channelCnt - 1; i < l; i++)
                    {
                        // データ１行分
                        typeData = new ThumbnailDataClass();

                        // 用意したデータをデータテーブルに入れ込んでいく
                        typeData.Title = string.Format("{0} / {1}[{2}{3}]", devNumber, nullModelNameValue, channelStr, i + 2);
                        typeData.No = devNumber.ToString();
                        typeData.Model = (string)nullModelNameValue;
                        typeData.IpAddress = (string)nullIPAddressValue;
                        typeData.MacAddress = (string)nullMACAddressValue;
                        typeData.CamTitle = (string)nullCamTitleValue;
                        typeData.Version = (string)nullVersionValue;
                        // Extra channels are keyed by ID plus (i + 1) * 10000. For device ID 7
                        // this gives 10007, 20007 and 30007. ReadJpegFile turns 20007 back into
                        // channel 20007 / 10000 + 1 = 3.
                        typeData.ID = (int)nullDevIdValue + ((i + 1) * 10000);
                        typeData.ImgGetTime = getTime;
                        // 内容はサムネイル画像の取得状態で決まるので、取り急ぎDevDataから情報をとってきて文字列を作る
                        typeData.ToolTip = MakeThumbnailToolTipStr(typeData);
                        typeData.EncryptState = data.EncryptState;
                        typeData.IsMulti = true;

                        // Extra channel tiles always use the report placeholder, whatever the
                        // device's ModelType is.
                        recordDefBitmapImage = new BitmapImage(new Uri(recordDefIconPath, UriKind.RelativeOrAbsolute));

                        if (recordDefBitmapImage != null)
                        {
                            Image image = new Image();
                            image.Source = recordDefBitmapImage;
                            typeData.Img = image;
                        }

                        // Channel entries go into the same dictionary as the base entries, so
                        // lookups by offset ID elsewhere find them directly.
                        _thumbnailDataList.Add(typeData.ID, typeData);
                        newDispList.Add(typeData);
                    }
                }

                // The increment sits outside the channel loop, which keeps all channels of one
                // device under one display number.
                devNumber++;
            }

            // 返す準備
            List<ViewItemData> resultData = new List<ViewItemData>();

            // 用意した表示用データを返す
            ViewItemData viewItemData = new ViewItemData();
            // Same ItemID that GetItemData_ThumbnailView_Update uses, so both the initial list and
            // the reordered list fill the same view item.
            viewItemData.ItemID = 10120;
            viewItemData.Value = newDispList;
            resultData.Add(viewItemData);

            // The collection holds the same ThumbnailDataClass objects stored in
            // _thumbnailDataList. Later edits made through the dictionary, such as new titles,
            // models or get times, therefore appear in this list.
            return resultData;   // 並び換えをするので参照を返す
        }

        /// <summary>
        /// [画像表示](大):データを作る
        /// </summary>
        /// <param name="devId">DevSettingDataのID</param>
        /// <returns>表示用データリスト</returns>
        public List<ViewItemData> GetItemData_ImagePreviewView(int devId, bool isOnlyImage = false)
        {
            // 返す準備
            List<ViewItemData> outData = new List<ViewItemData>();

            // An unknown ID returns an empty list, not a list holding only an image.
            if (!_thumbnailDataList.ContainsKey(devId))
            {
                return outData;
            }

            ThumbnailDataClass outTypeData = _thumbnailDataList[devId];

            // ▼▼▼サムネイル画像▼▼▼
            Image jpegImage = ReadJpegFile(outTypeData);
            if (jpegImage == null)
            {
                jpegImage = outTypeData.Img;
            }

            // 表示用データを用意
            ViewItemData outDataClass = new ViewItemData();
            // The image item is always first. The remaining items are only added when isOnlyImage
            // is false.
            outDataClass.ItemID = 10122;
            outDataClass.Value = jpegImage;
            outData.Add(outDataClass);

            // With isOnlyImage set, callers get a one-item list and can refresh just the picture.
            if (!isOnlyImage)
            {
                // ▼▼▼No▼▼▼
                string noStr = outTypeData.No;

                // 表示用データを用意
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10123;
                outDataClass.Value = noStr;
                outData.Add(outDataClass);

                // ▼▼▼MACアドレス▼▼▼
                string macAddrStr = outTypeData.MacAddress;

                // 表示用データを用意
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10124;
                outDataClass.Value = macAddrStr;
                outData.Add(outDataClass);

                // ▼▼▼モデル▼▼▼
                string modelNameStr = outTypeData.Model;

                // 表示用データを用意
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10127;
                outDataClass.Value = modelNameStr;
                outData.Add(outDataClass);

                // ▼▼▼IPアドレス▼▼▼
                string ipAddrStr = outTypeData.IpAddress;

                // 表示用データを用意
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10125;
                outDataClass.Value = ipAddrStr;
                outData.Add(outDataClass);

                // ▼▼▼カメラタイトル▼▼▼
                string camTitleStr = outTypeData.CamTitle;

                // 表示用データを用意
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10126;
                outDataClass.Value = camTitleStr;
                outData.Add(outDataClass);

                // ▼▼▼バージョン▼▼▼
                string versionStr = outTypeData.Version;

                // 表示用データを用意
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10128;
                outDataClass.Value = versionStr;
                outData.Add(outDataClass);

                // 自動更新
                outDataClass = new ViewItemData();
                outDataClass.ItemID = 10129;
                // The refresh interval is sent as an item of its own, alongside the device fields.
                outDataClass.Value = Define.IntervalSec.Sec3;
                outData.Add(outDataClass);
            }

            return outData;
        }

        /// <summary>
        /// サムネイル表示用のデータの作成
        /// </summary>
        /// <param name="devList">デバイスリスト</param>
        /// <param name="cancelTokenSrc">キャンセル用トークン</param>
        /// <returns>サムネイル表示用のデータモデル</returns>
        public ThumbnailModel MakeThumbnailModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // Sets the folder that ReadJpegFile, SetCameraJpeg, DeleteJpegFile and
            // DeleteThumbnailTmpDir all use. Until this method has run, those methods see whatever
            // value the field held before.
            _thumbnailTmpPath = Path.Combine(SharedInstance.AppDataPath, "ThumbnailTmp");

            ThumbnailModel model = new ThumbnailModel();
            // Parallel count and ping check come from _optionData. The cancellation source is
            // passed through so callers can stop the thumbnail fetch.
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            model.InitializeThumbnail(_optionData.PingCheck, _thumbnailTmpPath);

            return model;
        }

        /// <summary>
        /// DataGridの並びに合わせて、[サムネイル表示]データを作る
        /// </summary>
        /// <returns>表示用データリスト</returns>
        public List<ViewItemData> GetItemData_ThumbnailView_Update(ItemCollection drawDataTable, DataTable sourceDataTable = null)
        {
            // 新しく作るテーブル
            ObservableCollection<ThumbnailDataClass> newDispList = new ObservableCollection<ThumbnailDataClass>();

            // 返す準備
            List<ViewItemData> resultData = new List<ViewItemData>();

            // If both tables are null, neither loop runs and the result still holds one item with
            // an empty collection.
            if (drawDataTable == null)
            {
                // 1行目が読み込みに失敗した装置の場合、drawDataTableがnullになる。
                // そのときは、ソースデータを代わりに使う。
                if (sourceDataTable != null)
                {
                    // Row index i becomes display number i + 1 inside FindThumbnailListId.
                    for (int i = 0; i < sourceDataTable.Rows.Count; i++)
                    {
                        // The cast requires the Index column of each row to hold a boxed int
                        // device ID.
                        int id = (int)sourceDataTable.Rows[i][Define.DataGridColumnName.Index];
                        FindThumbnailListId(id, i, ref newDispList);
                    }
                }
            }
            else
            {
                // Walking the grid's ItemCollection follows its current sort, so the thumbnails
                // take the same order as the rows on screen.
                for (int row = 0; row < drawDataTable.Count; row++)
                {
                    // 並び換え対象の画像を作る
                    int id = (int)((System.Data.DataRowView)drawDataTable[row])[Define.DataGridColumnName.Index];
                    FindThumbnailListId(id, row, ref newDispList);
                }
            }

            // 用意した表示用データを返す
            ViewItemData viewItemData = new ViewItemData();
            // Same ItemID as the initial build, so the reordered collection replaces the earlier
            // one in the same view item.
            viewItemData.ItemID = 10120;
            viewItemData.Value = newDispList;
            resultData.Add(viewItemData);

            return resultData;   // 並び換えをするので参照を返す
        }

        /// <summary>
        /// サムネイル表示画像の見つけ出し
        /// </summary>
        /// <param name="id">DevDataDicのID</param>
        /// <param name="index">row等のインデックス</param>
        /// <param name="newDispList">サムネイル表示用のリスト</param>
        private void FindThumbnailListId(int id, int index, ref ObservableCollection<ThumbnailDataClass> newDispList)
        {
            // Rows whose ID has no tile are skipped. Their row index is still used up, so later
            // display numbers keep their grid position and leave a gap.
            if (!_thumbnailDataList.ContainsKey(id))
            {
                return;
            }

            ThumbnailDataClass typeData = _thumbnailDataList[id];
            // Indexes DevDataDic directly, so any ID present in _thumbnailDataList must also be a
            // key there.
            DevSettingData data = DevDataDic[id];

            // 該当ID分のサムネイルを表示ＩＤ順に格納する
            int curRow = index + 1;
            // Only the base entry's No is renumbered. Extra channel entries keep the No set when
            // they were built, though their titles use curRow.
            typeData.No = curRow.ToString();

            // Same channel count and override as GetItemData_ThumbnailView, so the same offset IDs
            // are looked up here.
            int channelCnt = data.ChannelNum;
            if (data.ModelNo == (int)SystemAdmin.ModelCamera.WV_X6541LNT_1a_2b_99)
            {
                // マルチチャンネルだが、取得数は３でプログレス完了
                channelCnt = 4;
            }

            // Single-channel devices get a title with no channel suffix, e.g. "4 / <model name>"
            // for grid row 3.
            if (channelCnt <= 1)
            {
                typeData.Title = string.Format("{0} / {1}", curRow, typeData.Model);
                typeData.ToolTip = MakeThumbnailToolTipStr(typeData);
                newDispList.Add(typeData);
            }
            else
            {
                // マルチチャンネル対応
                string channelStr = WordCtrl.GetWord(11130005);
                typeData.Title = string.Format("{0} / {1}[{2}{3}]", curRow, typeData.Model, channelStr, 1);
                typeData.ToolTip = MakeThumbnailToolTipStr(typeData);
                newDispList.Add(typeData);

                // Visits channels 2 through channelCnt. Offset IDs missing from the dictionary are
                // skipped without adding anything.
                for (int updCh = channelCnt - 1, ch = 0; ch < updCh; ch++)
                {
                    // Same ID + (ch + 1) * 10000 scheme used when the tiles were built.
                    int tmpId = id + ((ch + 1) * 10000);
                    if (!_thumbnailDataList.ContainsKey(tmpId))
                    {
                        continue;
                    }

                    typeData = _thumbnailDataList[tmpId];
                    typeData.Title = string.Format("{0} / {1}[{2}{3}]", curRow, typeData.Model, channelStr, ch + 2);
                    typeData.ToolTip = MakeThumbnailToolTipStr(typeData);
                    newDispList.Add(typeData);
                }
            }
        }

        /// <summary>
        /// [サムネイル表示]デバイスからJPG画像取得成功した時にデータを更新する
        /// <para>objUpd.ModelName…画像取得のタイミングでは正しいモデル名は取れないため。</para>
        /// </summary>
        /// <param name="devInfo">対象装置</param>
        public List<ThumbnailDataClass> SetCameraJpeg(TargetDeviceInfo devInfo)
        {
            // The device's encryption state is stored even when no thumbnail entry exists for it.
            if (DevDataDic.ContainsKey(devInfo.Id))
            {
                DevDataDic[devInfo.Id].EncryptState = devInfo.EncryptState;
            }

            // 更新したサムネイルを返す
            List<ThumbnailDataClass> res = new List<ThumbnailDataClass>();

            // テーブルの更新
            ThumbnailDataClass typeData = null;
            // Without a base thumbnail entry, nothing is updated and an empty list is returned.
            if (!_thumbnailDataList.ContainsKey(devInfo.Id))
            {
                return res;
            }

            bool isMulti = false;
            // Multi-channel handling applies either through the helper check or for the model that
            // is forced to four channels elsewhere.
            if (TargetDeviceInfo.IsModelMultiChannel((SystemAdmin.ModelCamera)devInfo.ModelNo))
            {
                isMulti = true;
            }
            else if (devInfo.ModelNo == (int)SystemAdmin.ModelCamera.WV_X6541LNT_1a_2b_99)
            {
                isMulti = true;
            }

            // マルチの場合、ループを回して、該当するハッシュを更新する
            // マルチじゃない時はループは１回
            List<int> loopIds = new List<int>();
            loopIds.Add(devInfo.Id);

            if (isMulti)
            {
                // Checks at most three offset IDs (channels 2 to 4) and includes only those that
                // were built.
                for (int ch = 0; ch < 3; ch++)
                {
                    int tmpId = devInfo.Id + ((ch + 1) * 10000);
                    if (_thumbnailDataList.ContainsKey(tmpId))
                    {
                        loopIds.Add(tmpId);
                    }
                }
            }

            foreach (int id in loopIds)
            {
                typeData = _thumbnailDataList[id];

                // Model and Version feed into the cache folder and file names, so updating them
                // here changes the path that ReadJpegFile builds for this entry.
                typeData.Model = devInfo.ModelName;
                typeData.Version = devInfo.Version;
                typeData.EncryptState = devInfo.EncryptState;

                // 情報を更新した行を記録する（呼び出し元で「新バージョンを検出しました」ガイダンスを出力させるのに使用
                res.Add(typeData);
            }

            // 画像ファイルが存在するかを確認し、してたら取得時間を更新
            foreach (ThumbnailDataClass rcd in res)
            {
                string camFolderPath;
                // Folder name in the form "<model>_<ip>_v<version>", matching ReadJpegFile and
                // DeleteJpegFile.
                camFolderPath = camFolderPath = $"{rcd.Model}_{rcd.IpAddress}_v{rcd.Version}";

                string imgFilePath = string.Empty;

                if (!rcd.IsMulti)
                {
                    // Single-channel files are named "<model>_<ip>.jpg".
                    imgFilePath = $"{rcd.Model}_{rcd.IpAddress}.jpg";
                }
                else
                {
                    int ch = 1;

                    // Recovers the channel from the offset ID: 10007 gives 2 and 30007 gives 4.
                    // IDs below 10000 stay channel 1.
                    if (rcd.ID >= 10000)
                    {
                        ch = rcd.ID / 10000 + 1;
                    }

                    // Multi-channel files are named "<model>_Ch<n>_<ip>.jpg", e.g. "_Ch3_" for ID
                    // 20007.
                    imgFilePath = $"{rcd.Model}_Ch{ch}_{rcd.IpAddress}.jpg";
                }

                // When the temp folder does not exist, imgFilePath stays the bare file name and no
                // folder is joined to it.
                if (System.IO.Directory.Exists(_thumbnailTmpPath))
                {
                    try
                    {
                        imgFilePath = System.IO.Path.Combine(_thumbnailTmpPath, camFolderPath, imgFilePath);
                    }
                    catch
                    {
                    }
                }

                // Only entries whose file exists get a new get time and tooltip. Every looked-up
                // entry is returned either way.
                if (System.IO.File.Exists(imgFilePath))
                {
                    // 画像取得時間を現在時刻に更新します。
                    rcd.ImgGetTime = DateTime.Now;
                    rcd.ToolTip = MakeThumbnailToolTipStr(rcd);
                }
            }

            return res;
        }

        /// <summary>
        /// [サムネイル表示]表示用のデータを作る
        /// </summary>
        /// <param name="data">元データ</param>
        /// <returns>表示用データ</returns>
        private string MakeThumbnailToolTipStr(ThumbnailDataClass data)
        {
            // The tooltip is "<title> / <ip>" on the first line and a fixed word followed by the
            // get time on the second.
            StringBuilder outStr = new StringBuilder();
            outStr.Append(data.Title);
            outStr.Append(" / ");
            outStr.Append(data.IpAddress);
            outStr.Append("\n");

            outStr.Append(GetWord(13210004));
            outStr.Append(data.ImgGetTimeStr);

            return outStr.ToString();
        }

        /// <summary>
        /// [サムネイル表示]ndeviceの画像を保存するフォルダを削除する
        /// </summary>
        public void DeleteThumbnailTmpDir()
        {
            try
            {
                // Recursive delete. Every exception, including one for a folder that is already
                // gone, is swallowed.
                System.IO.Directory.Delete(_thumbnailTmpPath, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Overload for callers holding only an ID. An ID with no tile returns null.
        /// </summary>
        public Image ReadJpegFile(int id)
        {
            if (!_thumbnailDataList.ContainsKey(id))
            {
                return null;
            }

            return ReadJpegFile(_thumbnailDataList[id]);
        }

        /// <summary>
        /// サムネイル画像ファイルを返す
        /// </summary>
        /// <param name="data">データ</param>
        /// <returns>画像ファイル</returns>
        public Image ReadJpegFile(ThumbnailDataClass data)
        {
            Image outImage = null;

            string imgPath = string.Empty;

            // EncryptState 0 reads the cached camera image. Any other value shows a
            // language-specific encryption image instead.
            if (data.EncryptState == 0)
            {
                string camFolderPath;
                camFolderPath = camFolderPath = $"{data.Model}_{data.IpAddress}_v{data.Version}";

                string imgFilePath = string.Empty;

                if (!data.IsMulti)
                {
                    imgFilePath = $"{data.Model}_{data.IpAddress}.jpg";
                }
                else
                {
                    int ch = 1;

                    if (data.ID >= 10000)
                    {
                        ch = data.ID / 10000 + 1;
                    }

                    imgFilePath = $"{data.Model}_Ch{ch}_{data.IpAddress}.jpg";
                }

                // If the temp folder is missing, imgPath stays empty. File.Exists returns false
                // for an empty string, so null is returned.
                if (System.IO.Directory.Exists(_thumbnailTmpPath))
                {
                    try
                    {
                        imgPath = System.IO.Path.Combine(_thumbnailTmpPath, camFolderPath, imgFilePath);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // 言語によって使用する暗号化画像を選択する
                switch (SharedInstance.Language)
                {
                    case WordingCtrl.LanguageType.JAPANESE:
                        {
                            imgPath = System.IO.Path.Combine(SharedInstance.DataPath, "Report_Encrypt_ja.jpg");
                            break;
                        }
                    case WordingCtrl.LanguageType.CHINESE:
                        {
                            imgPath = System.IO.Path.Combine(SharedInstance.DataPath, "Report_Encrypt_zh.jpg");
                            break;
                        }
                    case WordingCtrl.LanguageType.ENGLISH:
                        {
                            imgPath = System.IO.Path.Combine(SharedInstance.DataPath, "Report_Encrypt_en.jpg");
                            break;
                        }
                    // Languages other than the three listed use the English image.
                    default:
                        {
                            imgPath = System.IO.Path.Combine(SharedInstance.DataPath, "Report_Encrypt_en.jpg");
                            break;
                        }
                }

            }


            if (System.IO.File.Exists(imgPath))
            {
                try
                {

                    BitmapImage jpegImage = new BitmapImage();


                    jpegImage.BeginInit();
                    // OnLoad decodes the whole file during EndInit, so the file is not kept open
                    // afterwards. This lets DeleteJpegFile remove the folder later.
                    jpegImage.CacheOption = BitmapCacheOption.OnLoad;
                    // Bypasses the cache for this URI, so a file rewritten at the same path is
                    // read again rather than shown from an earlier load.
                    jpegImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    jpegImage.UriSource = new Uri(imgPath);
                    jpegImage.EndInit();

                    // A frozen bitmap can also be read from threads other than the one that
                    // created it.
                    jpegImage.Freeze(); // 画像ファイルを使いまわせるようにフリーズする

                    outImage = new Image()
                    {
                        Source = jpegImage
                    };
                }
                catch
                {
                    // データが壊れてた場合とか
                }
            }

            return outImage;
        }

        /// <summary>
        /// Deletes the whole "&lt;model&gt;_&lt;ip&gt;_v&lt;version&gt;" folder, which removes
        /// every channel's image for that device and version at once.
        /// </summary>
        public void DeleteJpegFile(ThumbnailDataClass data)
        {
            string camFolderPath;
            camFolderPath = camFolderPath = $"{data.Model}_{data.IpAddress}_v{data.Version}";

            if (Directory.Exists(_thumbnailTmpPath))
            {
                try
                {
                    // 対象（ファイルは保存されてない場合はエラーになるので、try文で囲む）
                    // ※保存されるのは非同期なので、ループlistの参照が２重で発生してエラーになることがある。

                    // 画像保存先のフォルダを装置バージョンの名前で対象の画像が入ったフォルダを消す。
                    Directory.Delete(Path.Combine(_thumbnailTmpPath, camFolderPath), true);
                }
                catch
                {
                }
            }
        }

        public SetDataRequestModel MakeSetDataRequestModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc, bool isTmp)
        {
            // Work logs go to a WorkLog subfolder named by today's date in yyyyMMdd form.
            string swOutputDirPath = Path.Combine(OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));
            Dictionary<int, DevSettingData> devDataDic;
            // isTmp selects which dictionary the request model will work on.
            if (!isTmp)
            {
                devDataDic = DevDataDic;
            }
            else
            {
                devDataDic = _tmpDevDataDic;
            }

            // Stored so that SetDataConvert, which runs later for each finished device, reads from
            // and writes to the same dictionary chosen here.
            _isTemp = isTmp;

            SetDataRequestModel model = new SetDataRequestModel();
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            model.InitializeSetDataRequestModel(_optionData.PingCheck, devDataDic, swOutputDirPath);

            return model;
        }

        /// <summary>
        /// Diff Control機能に保存するデータの変換
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        public async void SetDataConvert(TargetDeviceInfo devInfo)
        {
            try
            {
                // Each call waits on _semaphore, and the finally block releases it, so conversions
                // from devices finishing at the same time change the dictionaries one at a time.
                await _semaphore.WaitAsync();

                // Overwritten below depending on which dictionary supplies the data.
                bool isTemp = true;
                // Any of these outcomes ends processing for the device. Its temp entry is removed
                // (only in temp mode) and its IP and port records are dropped before returning.
                // The finally block still releases the semaphore.
                if (devInfo.DevType == -1 || Utility.GetDllErrDetail(devInfo.Result) == 28049 ||       //テンプレートファイルがない。
                    Utility.GetDllErrDetail(devInfo.Result) == 3015 ||      // IPアドレスが重複している。
                    Utility.GetDllErrDetail(devInfo.Result) == 25004 ||     // HTTPポート番号が重複している。
                    Utility.GetDllErrDetail(devInfo.Result) == 5005)        // アクセス権限がない。
                {
                    if (_isTemp && _tmpDevDataDic.ContainsKey(devInfo.Id))
                    {
                        _tmpDevDataDic.Remove(devInfo.Id);
                    }
                    _ipDuplicateMgr.DeleteIPData(devInfo.Id);
                    _ipDuplicateMgr.DeleteIPPCPprtData(devInfo.Id);
                    return;
                }

                // Conversion happens only in this completed state. Every other state does nothing
                // except release the semaphore.
                if (devInfo.DeviceState == SystemAdmin.eProgressDeviceStates.operateCompleted_page2)
                {
                    DevSettingData data = null;
                    if (_isTemp)
                    {
                        if (_tmpDevDataDic.ContainsKey(devInfo.Id))
                        {
                            data = _tmpDevDataDic[devInfo.Id];
                            isTemp = true;
                        }
                    }
                    else
                    {
                        if (DevDataDic.ContainsKey(devInfo.Id))
                        {
                            data = DevDataDic[devInfo.Id];
                            isTemp = false;
                        }
                    }
                    // No stored data for the ID ends the call without changes.
                    if (data == null)
                    {
                        return;
                    }
                    DevSettingData target = null;

                    // モデルが変わっていることで発生した新バージョン
                    // ①装置機能テーブル（*.PTBL）か装置関連テーブル（*.DTBL）は存在するか
                    object oldModelObj = null;
                    data.GetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, ref oldModelObj);
                    // The stored model name is normalised through ChangeModelName before being
                    // mapped to numbers below.
                    string oldModelName = _objDeviceModel.ChangeModelName(oldModelObj.ToString());

                    // ②装置機能テーブル（*.PTBL）の定義モデルを機種Noに変換する
                    int convOldModelNo = -1;
                    int convOldModelNoMP = -1;
                    TargetDeviceInfo.ChangeModelNo(oldModelName, ref convOldModelNo, ref convOldModelNoMP);

                    // ③装置関連テーブル（*.DTBL）の定義モデルを機種Noに変換する
                    string newModelName = oldModelName + devInfo.Suffix;
                    int convNewModelNo = -1;
                    int convNewModelNoMP = -1;
                    TargetDeviceInfo.ChangeModelNo(newModelName, ref convNewModelNo, ref convNewModelNoMP);

                    // ④①or②で機種Noが取得できなかったらバージョン変更があった
                    if (devInfo.ModelNo != convOldModelNoMP && devInfo.ModelNo != convNewModelNoMP || devInfo.DevType != convOldModelNo)
                    {
                        // データクラスを新たに生成する
                        target = DevSettingDataInstanceCreate(devInfo.DevType, devInfo.ModelNo, "");

                        // 更新前の値を記録する
                        target.SetItemValue(DevSettingData.DeviceProperty.Id, devInfo.Id);
                        target.SetItemValue(DevSettingData.DeviceProperty.IpAddress, ConvertIp.ToString(devInfo.IpAddress.GetAddressBytes()));
                        target.SetItemValue(DevSettingData.DeviceProperty.MacAddress, ConvertMAC.ToString(devInfo.MacAddr, "-"));
                        target.SetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, devInfo.ModelName);
                        target.SetItemValue(DevSettingData.DeviceProperty.PortNo, devInfo.HttpPort.ToString());
                        target.SetItemValue(DevSettingData.DeviceProperty.UserName, devInfo.UserName);
                        target.SetItemValue(DevSettingData.DeviceProperty.UserPw, devInfo.Password);
                        target.SetItemValue(DevSettingData.DeviceProperty.Version, devInfo.Version);
                        if (!string.IsNullOrEmpty(devInfo.SerialNo))
                        {
                            target.SetItemValue(DevSettingData.DeviceProperty.SerialNo, devInfo.SerialNo);
                        }
                        target.SetItemValue(DevSettingData.DeviceProperty.SetCheckedField, true);

                        // SetDataBefore（取得データ）をコピーする
                        target.SetDataBefore = data.SetDataBefore;

                        // 異なった部分に登録エラー
                        target.SetDataAfter = data.SetDataAfter;

                        target.UserAuthState = data.UserAuthState;
                        target.HttpsState = data.HttpsState;

                        // CS特有の項目
                        if (devInfo.DevType == (int)Define.DEVICE_TYPE.DEVICE_TYPE_CS)
                        {
                            // The value, the before value and the change flag are set together, so
                            // this property does not show up as a pending change.
                            target.SetItemValue(DevSettingData.DeviceProperty.UgFlag, 0);
                            target.SetItemBeforeValue(DevSettingData.DeviceProperty.UgFlag, 0);
                            target.ClearValueChangeFlag(DevSettingData.DeviceProperty.UgFlag);

                            // レコーダー特有の設定（レコーダー以外はSetdataConversion内で処理されるが、ここでしか登録されないのでここで対応する）
                            if (TargetDeviceInfo.IsModelRecorderNx((SystemAdmin.ModelRecorder)devInfo.ModelNo) ||
                                TargetDeviceInfo.IsModelDecoder((SystemAdmin.ModelRecorder)devInfo.ModelNo))
                            {
                                // 変更検知時にエラー発生を防ぐためセットする
                                target.SetItemValue(DevSettingData.DeviceProperty.DeleteMailServer, "0.0.0.0");
                                // The same set, before-value and clear-flag pattern keeps these
                                // recorder and decoder fields from registering as differences.
                                target.SetItemBeforeValue(DevSettingData.DeviceProperty.DeleteMailServer, "0.0.0.0");
                                target.ClearValueChangeFlag(DevSettingData.DeviceProperty.DeleteMailServer);
                                target.SetItemValue(DevSettingData.DeviceProperty.SendMailServer, "0.0.0.0");
                                target.SetItemBeforeValue(DevSettingData.DeviceProperty.SendMailServer, "0.0.0.0");
                                target.ClearValueChangeFlag(DevSettingData.DeviceProperty.SendMailServer);
                                target.SetItemValue(DevSettingData.DeviceProperty.AlarmNotificationFlag, 1);
                                target.SetItemBeforeValue(DevSettingData.DeviceProperty.AlarmNotificationFlag, 1);
                                target.ClearValueChangeFlag(DevSettingData.DeviceProperty.AlarmNotificationFlag);
                            }
                        }

                        // Remove followed by Add replaces the entry. Remove on a missing key has
                        // no effect, so Add cannot hit a duplicate.
                        if (isTemp)
                        {
                            _tmpDevDataDic.Remove(devInfo.Id);
                            _tmpDevDataDic.Add(devInfo.Id, target);
                        }
                        else
                        {
                            DevDataDic.Remove(devInfo.Id);
                            DevDataDic.Add(devInfo.Id, target);
                        }
                    }
                    else
                    {
                        // 機能に差分が生じていないので、既存を取得
                        DeviceInfoToDevSettingData(devInfo);
                        // With no functional difference, the existing stored object stays the
                        // target.
                        target = data;
                    }

                    // フェールオーバー対象機器かどうかを表すフラグをメモリ上に用意する
                    target.FailOverState = devInfo.FailOverState;

                    // Diff用データを作る
                    SetDataRequestModel reqModel = new SetDataRequestModel();
                    // && short-circuits, so the conversion runs only for target models and on a
                    // clone of the shared converter. On success, change flags and diff errors are
                    // cleared and SetDataBefore is saved to the target's file.
                    if (reqModel.IsSetDataTargetModel(devInfo) == true &&
                        _objSetdataConversion.Clone().SetdataConversionProc(ref target))
                    {
                        target.ValueChangeFlagClear();
                        target.DiffErrorDevicePropertyClear();
                        DiffControl objDiffControl = new DiffControl();
                        objDiffControl.SaveCGIFile(target.SetDataBefore, target.SaveFilePath, target.SetDataFileName);
                    }

                    // Error value 4 is reset to 0 only when no diff error properties remain.
                    if ((target.DeviceError == 4) && target.DiffErrorDeviceProperty.Count <= 0)
                    {
                        target.DeviceError = 0;
                    }

                    // Runs after the error adjustment, so the state recorded reflects the final
                    // DeviceError value.
                    SetDevDataState(target);
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns above.
                _semaphore.Release();
            }

        }
    }
}
