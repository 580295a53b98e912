/*
 * Builds display-word lists for an ItemWordCtrl and assembles a DevSettingData for one model, both
 * from SQLite tables read through _objDB. Model and parameter values are stored as "Type::Member"
 * strings. ConvertWordToEnumValue turns each one into an integer by finding a same-named enum in
 * the assembly of a given type, and rows it rejects are left out. Display names come from
 * WordCtrl.GetWord using the row's id_name. DevSettingDataInstanceCreate needs the lookup tables,
 * such as _devicePropertyTbl and the model, wait-time and support-level tables, to be filled
 * first, and returns null when several of them are not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.dbAccess;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        #region データベース
        /// <summary>
        /// テーブルからの辞書生成
        /// </summary>
        public void DBfromWordsTableCreate(ref ItemWordCtrl itemWordCtrl)
        {
            // The caller's reference is replaced with a new ItemWordCtrl, so anything it held
            // before is dropped. The method fills ModelProperty with model_types 0 and 1 entries
            // and RecorderModelProperty with model_types 2 and 3 entries. It also fills three
            // property-to-word dictionaries from t_name_param. Each entry pairs a display word
            // with the enum value converted from the row.
            itemWordCtrl = new ItemWordCtrl();
            List<LanguageItemInfo> VtList = new List<LanguageItemInfo>();


            string strsql = string.Empty;

            // The rows come back sorted by model_value, so the finished list follows that column's
            // order.
            strsql = string.Format("select * from t_model_info where model_types = {0} or model_types = {1} order by model_value;", 0, 1);
            DataTable table = new DataTable();
            ((SQLiteAccess)_objDB).SelectDB(table, strsql);
            foreach (DataRow drTemp in table.Rows)
            {
                // Columns are read through ToString and int.Parse, so a DBNull column (which
                // becomes an empty string) or a non-numeric value throws FormatException and stops
                // the whole build. A row passes only when destination is 1 and supportlevel is
                // neither -1 nor 3. The two queries below repeat this filter.
                if (int.Parse(drTemp["destination"].ToString()) == 1
                    && int.Parse(drTemp["supportlevel"].ToString()) != -1
                    && int.Parse(drTemp["supportlevel"].ToString()) != 3)
                {

                    int tmpMode = int.Parse(drTemp["model_types"].ToString());

                    if (tmpMode == 0 || tmpMode == 1)
                    {

                        string mValue = drTemp["model_value"].ToString();

                        int vValue = -1;
                        // The type passed only chooses which assembly is searched. The enum
                        // actually used is whichever one is named before "::" in model_value.
                        // ConvertWordToEnumValue also returns true with -2 for an empty
                        // model_value and with -1 for "NONE", so those rows reach the next check.
                        if (this.ConvertWordToEnumValue(mValue, typeof(AcCommon.SystemAdmin.ModelCamera), ref vValue))
                        {//存在するEnumどうか

                            // The -1 test drops "NONE" rows, while an empty model_value (-2) still
                            // gets an entry. 331 is also excluded; it is the same key that
                            // DevSettingDataInstanceCreate reads from _modelIdTbl_Cam for its
                            // fallback model id.
                            if (vValue != 331 && vValue != -1)
                            {

                                int wordID = int.Parse(drTemp["id_name"].ToString());

                                string wordString = string.Empty;
                                // An id_name of -1 leaves the display word empty instead of
                                // calling WordCtrl.GetWord.
                                if (wordID != -1)
                                {
                                    wordString = WordCtrl.GetWord(wordID);
                                }

                                VtList.Add(new LanguageItemInfo(wordString, vValue));
                            }
                        }
                    }
                }
            }



            // Rows with model_types 2 and rows with model_types 3 share this one list. The type 2
            // rows come first, and each group is in model_value order. Unlike the first list,
            // neither group drops -1, -2 or 331.
            List<LanguageItemInfo> VtList1 = new List<LanguageItemInfo>();

            strsql = string.Format("select * from t_model_info where model_types = {0} order by model_value;", 2);
            DataTable table1 = new DataTable();
            ((SQLiteAccess)_objDB).SelectDB(table1, strsql);

            foreach (DataRow drTemp in table1.Rows)
            {
                if (int.Parse(drTemp["destination"].ToString()) == 1
                    && int.Parse(drTemp["supportlevel"].ToString()) != -1
                    && int.Parse(drTemp["supportlevel"].ToString()) != 3)
                {

                    if (int.Parse(drTemp["model_types"].ToString()) == 2)
                    {
                        string mValue = drTemp["model_value"].ToString();

                        int vValue = -1;
                        // Values here are resolved in the assembly that holds ModelRecorder. The
                        // loop for model_types 3 uses the assembly of ModelDecoder instead.
                        if (this.ConvertWordToEnumValue(mValue, typeof(AcCommon.SystemAdmin.ModelRecorder), ref vValue))
                        {

                            int wordID = int.Parse(drTemp["id_name"].ToString());

                            string wordString = string.Empty;
                            if (wordID != -1)
                            {
                                wordString = WordCtrl.GetWord(wordID);
                            }

                            VtList1.Add(new LanguageItemInfo(wordString, vValue));
                        }
                    }
                }
            }

            strsql = string.Format("select * from t_model_info where model_types = {0} order by model_value;", 3);
            DataTable table2 = new DataTable();
            ((SQLiteAccess)_objDB).SelectDB(table2, strsql);

            foreach (DataRow drTemp in table2.Rows)
            {
                if (int.Parse(drTemp["destination"].ToString()) == 1
                    && int.Parse(drTemp["supportlevel"].ToString()) != -1
                    && int.Parse(drTemp["supportlevel"].ToString()) != 3)
                {

                    if (int.Parse(drTemp["model_types"].ToString()) == 3)
                    {
                        string mValue = drTemp["model_value"].ToString();

                        int vValue = -1;
                        if (this.ConvertWordToEnumValue(mValue, typeof(AcCommon.SystemAdmin.ModelDecoder), ref vValue))
                        {

                            int wordID = int.Parse(drTemp["id_name"].ToString());

                            string wordString = string.Empty;
                            if (wordID != -1)
                            {
                                wordString = WordCtrl.GetWord(wordID);
                            }

                            VtList1.Add(new LanguageItemInfo(wordString, vValue));
                        }
                    }
                }
            }

            itemWordCtrl.ModelProperty = VtList;
            itemWordCtrl.RecorderModelProperty = VtList1;


            strsql = string.Empty;

            // All of t_name_param is read once, then filtered in memory for each property rather
            // than queried once per property.
            strsql = "select * from t_name_param;";
            DataTable table2_1 = new DataTable();
            ((SQLiteAccess)_objDB).SelectDB(table2_1, strsql);

            Dictionary<DevSettingData.DeviceProperty, List<LanguageItemInfo>> tmpPropertyData = new Dictionary<DevSettingData.DeviceProperty, List<LanguageItemInfo>>();
            Dictionary<DevSettingData.DevicePropertyCh, List<LanguageItemInfo>> tmpPropertyData_Ch = new Dictionary<DevSettingData.DevicePropertyCh, List<LanguageItemInfo>>();
            Dictionary<DevSettingData.DateTimeProperty, List<LanguageItemInfo>> tmpPropertyData_DayTime = new Dictionary<DevSettingData.DateTimeProperty, List<LanguageItemInfo>>();

            // _devicePropertyTbl maps a database id_deviceproperty (Key) to a DeviceProperty value
            // (Value). For each key, the matching rows are copied into a schema-only clone,
            // converted, and stored under the mapped enum. If two keys map to the same Value, the
            // Add below throws ArgumentException.
            foreach (KeyValuePair<int, int> kvTmp in _devicePropertyTbl)
            {
                var r1 = table2_1.Clone();

                // The filter expression is a plain numeric comparison on the int key, and matching
                // rows keep their table order.
                foreach (DataRow drTemp in table2_1.Select(string.Format("id_deviceproperty={0}", kvTmp.Key)))
                {
                    r1.ImportRow(drTemp);
                }


                var valueList = new List<LanguageItemInfo>();
                foreach (DataRow drTemp in r1.Rows)
                {
                    string mValue = drTemp["param_value"].ToString();

                    int vValue = -1;
                    // Parameter words are resolved in the assembly of AcSettingCtrl. An empty
                    // param_value yields -2 and "NONE" yields -1, and both are kept in the list.
                    if (this.ConvertWordToEnumValue(mValue, typeof(AcSettingCtrl.AcSettingCtrl), ref vValue))
                    {//存在するEnumならば表示用リストに呼称を追加


                        int wordID = int.Parse(drTemp["id_name"].ToString());

                        string wordString = string.Empty;
                        if (wordID != -1)
                        {
                            wordString = WordCtrl.GetWord(wordID);
                        }

                        valueList.Add(new LanguageItemInfo(wordString, vValue));
                    }
                }

                // A property with no convertible row gets no dictionary entry at all, rather than
                // an empty list.
                if (valueList.Count != 0)
                {
                    tmpPropertyData.Add((DevSettingData.DeviceProperty)kvTmp.Value, valueList);
                }
            }


            // The per-channel properties go through the same steps, using _devicePropertyTbl_Ch
            // and DevicePropertyCh keys.
            foreach (KeyValuePair<int, int> kvTmp in _devicePropertyTbl_Ch)
            {
                var r1 = table2_1.Clone();

                foreach (DataRow drTemp in table2_1.Select(string.Format("id_deviceproperty={0}", kvTmp.Key)))
                {
                    r1.ImportRow(drTemp);
                }


                var valueList = new List<LanguageItemInfo>();
                foreach (DataRow drTemp in r1.Rows)
                {
                    string mValue = drTemp["param_value"].ToString();

                    int vValue = -1;
                    if (this.ConvertWordToEnumValue(mValue, typeof(AcSettingCtrl.AcSettingCtrl), ref vValue))
                    {//存在するEnumならば表示用リストに呼称を追加


                        int wordID = int.Parse(drTemp["id_name"].ToString());

                        string wordString = string.Empty;
                        if (wordID != -1)
                        {
                            wordString = WordCtrl.GetWord(wordID);
                        }

                        valueList.Add(new LanguageItemInfo(wordString, vValue));
                    }
                }

                if (valueList.Count != 0)
                {
                    tmpPropertyData_Ch.Add((DevSettingData.DevicePropertyCh)kvTmp.Value, valueList);
                }
            }

            // The date/time properties go through the same steps again, using
            // _devicePropertyTbl_DayTime and DateTimeProperty keys.
            foreach (KeyValuePair<int, int> kvTmp in _devicePropertyTbl_DayTime)
            {
                var r1 = table2_1.Clone();

                foreach (DataRow drTemp in table2_1.Select(string.Format("id_deviceproperty={0}", kvTmp.Key)))
                {
                    r1.ImportRow(drTemp);
                }


                var valueList = new List<LanguageItemInfo>();
                foreach (DataRow drTemp in r1.Rows)
                {
                    string mValue = drTemp["param_value"].ToString();

                    int vValue = -1;
                    if (this.ConvertWordToEnumValue(mValue, typeof(AcSettingCtrl.AcSettingCtrl), ref vValue))
                    {//存在するEnumならば表示用リストに呼称を追加


                        int wordID = int.Parse(drTemp["id_name"].ToString());

                        string wordString = string.Empty;
                        if (wordID != -1)
                        {
                            wordString = WordCtrl.GetWord(wordID);
                        }

                        valueList.Add(new LanguageItemInfo(wordString, vValue));
                    }
                }

                if (valueList.Count != 0)
                {
                    tmpPropertyData_DayTime.Add((DevSettingData.DateTimeProperty)kvTmp.Value, valueList);
                }
            }

            itemWordCtrl.PropertyString = tmpPropertyData;
            itemWordCtrl.PropertyString_Ch = tmpPropertyData_Ch;

            itemWordCtrl.DateTimeString = tmpPropertyData_DayTime;
        }


        /// <summary>
        /// Resolves a word of the form "ClassName::Member" to an int. It scans every type defined
        /// in baseType's assembly for one whose simple Name equals ClassName, ignoring the
        /// namespace. In that type it looks for an enum name equal to Member and returns true with
        /// that member's value. For example, for an enum E { A, B, C } in that assembly, "E::C"
        /// sets value to 2. A null baseType returns false and leaves value untouched.
        /// </summary>
        private bool ConvertWordToEnumValue(string word, Type baseType, ref int value)
        {

            bool retVal = false;

            if (baseType == null)
            {
                return retVal;
            }

            // A null or empty word counts as success with -2. The text "NONE" counts as success
            // with -1. Callers treat both as ordinary values.
            if (string.IsNullOrEmpty(word))
            {
                value = -2;
                return true;
            }

            if (word.CompareTo("NONE") == 0)
            {
                value = -1;
                return true;
            }


            // Only the first two pieces are used, so "E::C::X" behaves like "E::C". A word without
            // "::" leaves className empty; no type name matches, so the method returns false with
            // value unchanged.
            string[] splitword = { "::" };
            String[] wordArray = word.Split(splitword, StringSplitOptions.None);

            string className = string.Empty;
            string memberName = string.Empty;

            if (wordArray.Length > 1)
            {
                className = wordArray[0];
                memberName = wordArray[1];
            }


            foreach (var t in baseType.Assembly.DefinedTypes)
            {

                if (t.Name != className)
                {
                    continue;
                }
                // Names are compared exactly, including case. If a same-named type lacks the
                // member, the search moves on to other types that share that simple name.
                foreach (var temp in Enum.GetNames(t))
                {
                    if (temp != memberName)
                    {
                        continue;
                    }

                    // As soon as a member name matches, the method returns. If Enum.Parse fails,
                    // value becomes -1 and false is returned. If nothing matches at all, false is
                    // returned and value keeps whatever the caller passed in (every caller here
                    // passes -1).
                    try
                    {
                        Type tt = t.AsType();
                        value = (int)Enum.Parse(tt, temp);
                        retVal = true;
                    }
                    catch (Exception)
                    {
                        value = -1;
                    }
                    return retVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// 設定用インスタンス生成
        /// </summary>
        ///<param name="modelType"> モデルタイプ</param>
        ///<param name="modelno"> モデルNo</param>
        ///<param name="version"> ファームバージョン</param>
        public DevSettingData DevSettingDataInstanceCreate(int modelType, int modelno, string version)
        {
            // modelType chooses which wait-time, model-id and support-level tables are used: 1
            // uses the _Cam tables, 0 the _Rec tables and 3 the _Dec tables. Any other type gets
            // zero wait times and the unsupported id. The resulting modelId then selects rows from
            // t_param_range and t_initialdata.
            int modelId = -1;
            int DCNVModelId = -1;
            int NotsupportModelId = -1;
            // channelNum stays -1 unless modelType is 1 and the model is found in
            // _channelNumTbl_Cam. While it stays -1, all per-channel work below is skipped.
            int channelNum = -1;
            DevSettingData retClss = new DevSettingData();

            // If any one of these tables has not been built, null is returned before any other
            // work is done.
            if (_devicePropertyTbl == null || _devicePropertyTbl_Ch == null || _firmUpWaitTimeTbl_Cam == null
                || _firmUpWaitTimeTbl_Internal_Rec == null || _firmUpWaitTimeTbl_Display_Rec == null || _firmUpWaitTimeTbl_Dec == null
                || _firmUploadTypeTbl == null
                || _propertyDataTypeTbl == null || _propertyDataTypeTbl_Ch == null || _propertyDataTypeTbl_DayTime == null) { return null; }

            // Keys 331 and -1 of _modelIdTbl_Cam supply the fallback ids for partially supported
            // and unsupported models, for every modelType. If a key is missing, its id stays -1
            // and the later queries use id_model = -1.
            if (_modelIdTbl_Cam.ContainsKey(331))
            {
                DCNVModelId = _modelIdTbl_Cam[331];
            }
            if (_modelIdTbl_Cam.ContainsKey(-1))
            {
                NotsupportModelId = _modelIdTbl_Cam[-1];
            }

            // This 0 is kept unless modelType is 1 and _firmUploadTypeTbl contains the model.
            retClss.FirmUploadType = 0;

            // For modelType 1, a modelno of -1 means no model: both wait times become 1020 and the
            // unsupported id is used. A model missing from _firmUpWaitTimeTbl_Cam also gets 1020.
            if (modelType == 1)
            {
                //ファームアップからのみ来る・ファーム情報を追加する・ファーム情報を更新する
                if (modelno == -1)
                {//無効
                    retClss.FirmVerUpWaitTimeInternal = 1020;
                    retClss.FirmVerUpWaitTimeDisplay = 1020;
                    modelId = NotsupportModelId;
                    version = "0";

                }
                else
                {

                    if (_firmUpWaitTimeTbl_Cam.ContainsKey(modelno))
                    {
                        retClss.FirmVerUpWaitTimeInternal = _firmUpWaitTimeTbl_Cam[modelno];
                        retClss.FirmVerUpWaitTimeDisplay = _firmUpWaitTimeTbl_Cam[modelno];
                    }
                    else
                    {
                        retClss.FirmVerUpWaitTimeInternal = 1020;
                        retClss.FirmVerUpWaitTimeDisplay = 1020;
                    }

                    if (_firmUploadTypeTbl.ContainsKey(modelno))
                    {
                        retClss.FirmUploadType = _firmUploadTypeTbl[modelno];
                    }

                    if (_channelNumTbl_Cam.ContainsKey(modelno))
                    {
                        channelNum = _channelNumTbl_Cam[modelno];
                        // ChannelNumDesignation receives the channel count before any per-channel
                        // range or value is set below.
                        retClss.ChannelNumDesignation(channelNum);
                    }


                    // The model id depends on support level. Level 2 uses the model's own id,
                    // level 1 or 3 uses the key-331 fallback id, and any other level uses the
                    // unsupported id. If the model is missing from either table, it gets the
                    // unsupported id and SupportedLevel is not assigned. Example:
                    // SupportedCameraLevel[m] = 3 gives modelId = DCNVModelId and SupportedLevel =
                    // 3.
                    if (!_modelIdTbl_Cam.ContainsKey(modelno) || !_objDeviceModel.SupportedCameraLevel.ContainsKey(modelno))
                    {//モデルがなければ、未対応

                        modelId = NotsupportModelId;
                    }
                    else
                    {

                        if (_objDeviceModel.SupportedCameraLevel[modelno] == 2)
                        {
                            modelId = _modelIdTbl_Cam[modelno];
                        }
                        else if (_objDeviceModel.SupportedCameraLevel[modelno] == 1 ||
                                 _objDeviceModel.SupportedCameraLevel[modelno] == 3)
                        {
                            modelId = DCNVModelId;
                        }
                        else
                        {
                            modelId = NotsupportModelId;
                        }
                        retClss.SupportedLevel = _objDeviceModel.SupportedCameraLevel[modelno];
                    }
                }
            }
            else if (modelType == 0)
            {
                //ファームアップからのみ来る・ファーム情報を追加する・ファーム情報を更新する

                if (_firmUpWaitTimeTbl_Internal_Rec.ContainsKey(modelno))
                {
                    // Internal and display wait times come from two separate tables, and each
                    // falls back to 1200 when the model is absent.
                    retClss.FirmVerUpWaitTimeInternal = _firmUpWaitTimeTbl_Internal_Rec[modelno];
                }
                else
                {
                    retClss.FirmVerUpWaitTimeInternal = 1200;
                }

                if (_firmUpWaitTimeTbl_Display_Rec.ContainsKey(modelno))
                {
                    retClss.FirmVerUpWaitTimeDisplay = _firmUpWaitTimeTbl_Display_Rec[modelno];
                }
                else
                {
                    retClss.FirmVerUpWaitTimeDisplay = 1200;
                }


                // The same level-to-id rule applies here with _modelIdTbl_Rec and
                // SupportedRecorderLevel. The fallback ids still come from _modelIdTbl_Cam.
                if (!_modelIdTbl_Rec.ContainsKey(modelno) || !_objDeviceModel.SupportedRecorderLevel.ContainsKey(modelno))
                {//モデルがなければ、未対応

                    modelId = NotsupportModelId;
                }
                else
                {

                    if (_objDeviceModel.SupportedRecorderLevel[modelno] == 2)
                    {
                        modelId = _modelIdTbl_Rec[modelno];
                    }
                    else if (_objDeviceModel.SupportedRecorderLevel[modelno] == 1 ||
                             _objDeviceModel.SupportedRecorderLevel[modelno] == 3)
                    {
                        modelId = DCNVModelId;
                    }
                    else
                    {
                        modelId = NotsupportModelId;
                    }

                    retClss.SupportedLevel = _objDeviceModel.SupportedRecorderLevel[modelno];
                }
            }

            else if (modelType == 3)
            {
                //ファームアップからのみ来る・ファーム情報を追加する・ファーム情報を更新する
                if (_firmUpWaitTimeTbl_Dec.ContainsKey(modelno))
                {
                    // A single table value fills both wait times, defaulting to 1020. The id
                    // selection below follows the same level rule with _modelIdTbl_Dec and
                    // SupportedDecorderLevel.
                    retClss.FirmVerUpWaitTimeInternal = _firmUpWaitTimeTbl_Dec[modelno];
                    retClss.FirmVerUpWaitTimeDisplay = _firmUpWaitTimeTbl_Dec[modelno];
                }
                else
                {
                    retClss.FirmVerUpWaitTimeInternal = 1020;
                    retClss.FirmVerUpWaitTimeDisplay = 1020;
                }

                if (!_modelIdTbl_Dec.ContainsKey(modelno) || !_objDeviceModel.SupportedDecorderLevel.ContainsKey(modelno))
                {//モデルがなければ、未対応

                    modelId = NotsupportModelId;
                }
                else
                {

                    if (_objDeviceModel.SupportedDecorderLevel[modelno] == 2)
                    {
                        modelId = _modelIdTbl_Dec[modelno];
                    }
                    else if (_objDeviceModel.SupportedDecorderLevel[modelno] == 1 ||
                             _objDeviceModel.SupportedDecorderLevel[modelno] == 3)
                    {
                        modelId = DCNVModelId;
                    }
                    else
                    {
                        modelId = NotsupportModelId;
                    }

                    retClss.SupportedLevel = _objDeviceModel.SupportedDecorderLevel[modelno];
                }
            }
            else if (modelType == 4)
            {
                // modelType 4 is handled the same way as any unknown type: zero wait times, the
                // unsupported id, and SupportedLevel left unassigned.
                retClss.FirmVerUpWaitTimeInternal = 0;
                retClss.FirmVerUpWaitTimeDisplay = 0;
                modelId = NotsupportModelId;
                version = "0";
            }
            else
            {
                retClss.FirmVerUpWaitTimeInternal = 0;
                retClss.FirmVerUpWaitTimeDisplay = 0;
                modelId = NotsupportModelId;
                version = "0";
            }

            retClss.ModelNo = modelno;
            retClss.ModelType = modelType;

            retClss.PropertyDataType = _propertyDataTypeTbl;
            retClss.PropertyDataTypeCh = _propertyDataTypeTbl_Ch;
            retClss.PropertyDataTypeDayTime = _propertyDataTypeTbl_DayTime;

            DataTable table = new DataTable();
            DataTable table1 = new DataTable();


            Dictionary<int, List<int>> tmpParamRange = new Dictionary<int, List<int>>();
            Dictionary<int, Dictionary<int, List<int>>> tmpParamRange_Ch = new Dictionary<int, Dictionary<int, List<int>>>();

            string strsql = string.Empty;
            // Rows are ordered by id_deviceproperty so that all values for one property arrive
            // together. The loop starts a new list whenever the id changes. Example: for enum E {
            // A, B, C }, the rows (5,"E::A"), (5,"E::B"), (7,"E::C") yield {_devicePropertyTbl[5]:
            // [0,1], _devicePropertyTbl[7]: [2]}.
            strsql = string.Format("select * from t_param_range where id_model = {0} order by id_deviceproperty;", (int)modelId);
            ((SQLiteAccess)_objDB).SelectDB(table, strsql);


            var temp1 = new List<int>();
            int tmpProperty = -1;
            foreach (DataRow drTemp in table.Rows)
            {
                int wkProperty = int.Parse(drTemp["id_deviceproperty"].ToString());

                // Rows whose property id is not in _devicePropertyTbl are skipped entirely. Rows
                // whose value fails conversion are skipped after tmpProperty has been set, so the
                // change check runs only on converted rows.
                if (_devicePropertyTbl.ContainsKey(wkProperty))
                {
                    if (tmpProperty == -1)
                    {
                        tmpProperty = wkProperty;
                    }

                    string mValue = drTemp["param_value"].ToString();

                    int vValue = -1;
                    if (this.ConvertWordToEnumValue(mValue, typeof(AcSettingCtrl.AcSettingCtrl), ref vValue))
                    {//存在するEnumならばリストに追加

                        if (tmpProperty != wkProperty)
                        {
                            if (temp1.Count != 0)
                            {
                                // If two ids map to the same DeviceProperty value, this Add throws
                                // ArgumentException.
                                tmpParamRange.Add(_devicePropertyTbl[tmpProperty], temp1);
                            }

                            temp1 = new List<int>();
                            tmpProperty = wkProperty;
                        }

                        temp1.Add(vValue);

                    }
                }
            }
            // The last group is stored here because no later row triggers its flush. If no row
            // converted, ParamRange ends up empty.
            if (temp1.Count != 0)
            {
                tmpParamRange.Add(_devicePropertyTbl[tmpProperty], temp1);
            }



            retClss.ParamRange = tmpParamRange;



            // Channels 1 to channelNum-1 are read and stored under keys shifted down by one. With
            // channelNum 3, channels 1 and 2 land under keys 0 and 1. Channel 0 gets no entry in
            // ParamRange_Ch.
            if (channelNum > 1)
            {
                for (int i = 1; i < channelNum; i++)
                {

                    var tmpSepaParamRange = new Dictionary<int, List<int>>();

                    // This query has no ORDER BY, so values are grouped only while consecutive
                    // rows share a property id.
                    strsql = string.Format("select * from t_param_range where id_model = {0} and channel = {1};", (int)modelId, i);

                    ((SQLiteAccess)_objDB).SelectDB(table1, strsql);


                    var temp2 = new List<int>();
                    int tmpProperty1 = -1;
                    foreach (DataRow drTemp in table1.Rows)
                    {
                        int wkProperty = int.Parse(drTemp["id_deviceproperty"].ToString());

                        if (_devicePropertyTbl_Ch.ContainsKey(wkProperty))
                        {
                            if (tmpProperty1 == -1)
                            {
                                tmpProperty1 = wkProperty;
                            }

                            string mValue = drTemp["param_value"].ToString();

                            int vValue = -1;
                            if (this.ConvertWordToEnumValue(mValue, typeof(AcSettingCtrl.AcSettingCtrl), ref vValue))
                            {//存在するEnumならばリストに追加

                                if (tmpProperty1 != wkProperty)
                                {
                                    if (temp2.Count != 0)
                                    {
                                        tmpSepaParamRange.Add(_devicePropertyTbl_Ch[tmpProperty1], temp2);
                                    }

                                    temp2 = new List<int>();
                                    tmpProperty1 = wkProperty;
                                }

                                temp2.Add(vValue);

                            }
                        }
                    }
                    if (temp2.Count != 0)
                    {
                        tmpSepaParamRange.Add(_devicePropertyTbl_Ch[tmpProperty1], temp2);
                    }

                    // Every channel in the range gets an entry, even if its dictionary is empty.
                    tmpParamRange_Ch.Add(i - 1, tmpSepaParamRange);
                }
            }
            retClss.ParamRange_Ch = tmpParamRange_Ch;



            var resulttable = new DataTable();
            var tmpSeparateInitdataRange = new Dictionary<int, string>();
            var tmpInitdataRange = new Dictionary<int, Dictionary<int, string>>();
            // Only channel 0 initial values are read here, keyed by DeviceProperty. A repeated
            // property id for the model makes Add throw ArgumentException.
            strsql = string.Format("select * from t_initialdata where id_model = {0} and channel = 0;", (int)modelId);
            ((SQLiteAccess)_objDB).SelectDB(resulttable, strsql);

            foreach (DataRow drTemp in resulttable.Rows)
            {
                int wkProperty = int.Parse(drTemp["id_deviceproperty"].ToString());
                string wkValue = drTemp["initial_val"].ToString();

                if (_devicePropertyTbl.ContainsKey(wkProperty))
                {
                    tmpSeparateInitdataRange.Add(_devicePropertyTbl[wkProperty], wkValue);
                }
            }

            foreach (KeyValuePair<int, string> kv in tmpSeparateInitdataRange)
            {
                // This check runs once per channel 0 initial value. So ParamRange key 19 is
                // replaced by the single value -3 only when at least one such value exists and
                // SupportedLevel is not 2.
                if (retClss.SupportedLevel != 2)
                { //非対応機は、「6Playバックタイプ」を非対応に設定する
                    foreach (int key in retClss.ParamRange.Keys)
                    {
                        if (key == 19)
                        {
                            List<int> temp = new List<int>();
                            temp.Add(-3);
                            retClss.ParamRange[key] = temp;

                            break;
                        }
                    }
                }

                // Each initial value is applied only after the range adjustment above.
                retClss.SetItemValue((DevSettingData.DeviceProperty)kv.Key, kv.Value);
            }

            if (channelNum > 1)
            {
                // Per-channel initial values use the same shift, with channel i stored under i-1.
                // Each one is applied through SetItemValue with that shifted index as the channel
                // argument.
                for (int i = 1; i < channelNum; i++)
                {
                    var tmpSepaInitdataRange = new Dictionary<int, string>();

                    strsql = string.Format("select * from t_initialdata where id_model = {0} and channel = {1};", (int)modelId, i);

                    ((SQLiteAccess)_objDB).SelectDB(resulttable, strsql);

                    foreach (DataRow drTemp in resulttable.Rows)
                    {
                        int wkProperty = int.Parse(drTemp["id_deviceproperty"].ToString());
                        string wkValue = drTemp["initial_val"].ToString();

                        if (_devicePropertyTbl_Ch.ContainsKey(wkProperty))
                        {
                            tmpSepaInitdataRange.Add(_devicePropertyTbl_Ch[wkProperty], wkValue);
                        }
                    }
                    tmpInitdataRange.Add(i - 1, tmpSepaInitdataRange);
                }

                foreach (KeyValuePair<int, Dictionary<int, string>> kv in tmpInitdataRange)
                {
                    foreach (KeyValuePair<int, string> kv2 in kv.Value)
                    {
                        retClss.SetItemValue((DevSettingData.DevicePropertyCh)kv2.Key, kv2.Value, kv.Key);
                    }
                }
            }

            //今のSetValueを0とする（初期データ受信時の比較対象）
            retClss.SetItemBeforeValue();

            // SetItemBeforeValue has already run after every SetItemValue call, so the recorded
            // baseline includes both the channel 0 values and the per-channel values.
            return retClss;
        }
        #endregion
    }
}
