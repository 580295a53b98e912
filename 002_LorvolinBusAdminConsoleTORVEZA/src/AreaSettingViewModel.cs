/*
 * Backs a settings screen that shows and edits a notification tool's name, its receive port and an
 * authentication password. DataBind loads the stored basic setting on a worker thread and fills
 * the bound properties. When IsLoaded is true, each edit to name, port or password runs validation
 * and CheckOkBtnEnable. OkCommandProcess checks the port, builds an update from the fresh stored
 * setting and the screen values, and sends it on a worker thread. On success it clears the
 * password fields, refreshes the password-state label, and restarts the receiver service if the
 * port changed.
 */
using MobileNotification.Model;
using Lorvolin.Bus.AdminConsole.AcCommon;
using static Lorvolin.Bus.AdminConsole.AcCommon.AppLogCtrl;
using static Lorvolin.Bus.AdminConsole.AcCommon.CheckParam;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    ///     ViewModel class of Setting(garsaVik authorcation)
    /// </summary>
    public class AreaSettingViewModel : ViewModelBase
    {
        // true:画面表示終了 false:表示中
        private bool _isLoaded;

        /// <summary>
        /// Last setting read by DataBind or OkCommandProcess. ServiceStartCheck uses its tool_port
        /// to put back a rejected port, and OkCommandProcess overwrites it with a fresh read before
        /// each update.
        /// </summary>
        private BasicSettingModel _basicSetting;
        private WordModel_AreaSettingView m_WordModel;

        /// <summary>
        /// Filled by GetToolId, checked by IsToolIdValid, and sent as tool_id by OkCommandProcess.
        /// </summary>
        private string _notificationToolIdValue = null;
        private Brush _serviceId_fg_brush;

        // 通知ツール名
        private string _notificationToolNameValue = null;


        // 受信ポート番号
        private string _recvMsgPortValue = null;

        // パスワード設定状態ラベル
        private string _notePasswordStateValue = null;

        // パスワード設定状態のフォア色
        private Brush _passwordStateFgBrush;

        // パスワード エディットボックス
        private SecureString _password = null;

        // 再入力 エディットボックス
        private SecureString _rePassword = null;

        // プロパティ：再入力エディットボックス有効/無効
        private bool _isEnableRePassword;

        // パスワード入力上限値
        private InputLimitSettings _inputLimitPassword;

        // 認証パスワード表示チェック
        public bool _dispPasswdChecked = false;

        /// <summary>
        /// Title of the error message box in OkCommandProcess, copied from the word model by
        /// SetWord.
        /// </summary>
        private string _error_title = null;

        // OKボタンクリック処理中フラグ
        private bool _ok_processing = false;

        /// <summary>
        ///     generate instance of this class
        /// </summary>
        public AreaSettingViewModel()
        {
            // 処理中フラグをfalseに設定する
            OkProcessing = false;
            #region "ViewItemData生成"
            // A click routes to OkCommandProcess, which is async void, so the command returns
            // before the update finishes and OkProcessing is what blocks a second run.
            this.OkCommand = new DelegateCommand(OkCommandProcess);
            #endregion "ViewItemData生成"

            // Create WordModel
            WordModel_AreaSettingView wordModel = new WordModel_AreaSettingView();

            // Get Word
            wordModel.SetWord();

            // Set WordModel
            this.WordModel = wordModel;

            // Labels are loaded at construction, so WordModel is usable before DataBind, and OK
            // starts disabled until an edit enables it.
            ServiceIdFgBrush = Brushes.Black;

            OkButtonEnable = false;
            IsLoaded = false;
            PasswordStateFgBrush = Brushes.Black;
        }

        /// <summary>
        /// Returns 1 once the setting has been read and the fields filled, and -1 if any step
        /// throws. In both cases the finally block leaves OK disabled, so nothing changed during
        /// loading counts as an edit.
        /// </summary>
        public async Task<int> DataBind()
        {
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定画面読み込む", "開始");

            try
            {
                // OKボタンの活性・非活性設定
                OkButtonEnable = false;

                // 基本設定データの再取得
                Task<BasicSettingModel> task = Task.Run(() =>
                {
                    // The read runs on the thread pool so the screen thread is not blocked while
                    // it waits.
                    return BasicSettingModel.GetSetting();
                });
                await task;

                // The task has already completed at this point, so Result does not block.
                BasicSetting = task.Result;

                // With no stored setting, the name and port keep their previous values, but the
                // password fields and limit below are still reset.
                if (BasicSetting != null)
                {
                    // These go through the property setters, so the port is clamped and, if
                    // IsLoaded is already true, CheckOkBtnEnable runs for each one.
                    NotificationToolNameValue = BasicSetting.tool_name;
                    RecvMsgPortValue = BasicSetting.tool_port;
                }

                // パスワード状態メッセージ設定
                SetPwdStateMsg();

                // Assigning new empty strings runs PasswordValidate and RePasswordValidate through
                // the setters, so any error state left from an earlier visit is recalculated.
                Password = new SecureString();
                RePassword = new SecureString();

                // InputLimitの生成
                InputLimitPassword = AcWpfUtility.CreateInputLimit(15);

                return 1;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(LogLevel.ERROR, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定画面読み込む", e.Message.ToString());
                // The error is only logged; the caller must check for -1.
                return -1;
            }
            finally
            {
                // Runs after the setters above, so any OK state they set while loading is
                // overridden.
                OkButtonEnable = false;
                SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定画面読み込む", "完了");
            }
        }

        /// <summary>
        /// ツールIDを取得する
        /// </summary>
        public void GetToolId()
        {
            // Reads the tool ID from the registry value "tid" at the key named here. Until this
            // has run, the ID is null and IsToolIdValid returns false.
            NotificationToolIdValue = Utility.GetRegistry("SOFTWARE\\\\garsaVik\\\\MobileNotification", "tid");
        }

        /// <summary>
        ///     When not compulsory condition fulfilled, OK button can't be pushed.
        /// </summary>
        private void CheckOkBtnEnable()
        {
            // Decides whether OK is enabled. An invalid tool ID always disables it. If the stored
            // setting cannot be obtained, the current state is left as it is.
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "OKボタン有効／無効チェック", "開始");

            // ツールID値チェック
            // ツールIDが不正な場合は処理中止
            if (!IsToolIdValid())
            {
                // With no usable tool ID nothing can be saved, so OK stays off whatever else was
                // edited.
                OkButtonEnable = false;
            }
            else
            {
                // 編集後の文字列が変わっていたら有効
                BasicSettingModel basicSetting = SingletonHelper.Instance.CurrentBasicSetting == null ? BasicSettingModel.GetSetting() : SingletonHelper.Instance.CurrentBasicSetting;
                // The cached CurrentBasicSetting is preferred, so a new read from storage happens
                // only when nothing is cached. The name and port comparison just below is computed
                // again in the empty-password branch, which sets the final value.
                if (basicSetting != null)
                {
                    if (NotificationToolNameValue != basicSetting.tool_name)
                    {
                        OkButtonEnable = true;
                    }
                    else if (!string.IsNullOrEmpty(RecvMsgPortValue))
                    {
                        if (RecvMsgPortValue != basicSetting.tool_port)
                        {
                            // 受信ポートに値が入力されている場合は値をチェックする
                            OkButtonEnable = true;
                        }
                    }


                    // パスワード処理
                    if ((Password == null || Password.Length == 0) && (RePassword == null || RePassword.Length == 0))
                    {
                        // パスワードが空欄なら、再入力も空欄とみなす。
                        OkButtonEnable = NotificationToolNameValue != basicSetting.tool_name || (!string.IsNullOrEmpty(RecvMsgPortValue) && RecvMsgPortValue != basicSetting.tool_port);
                    }
                    else
                    {
                        // At least one password field has text, so the name and port edits no
                        // longer matter. OK depends only on the two passwords matching and having
                        // 8 to 32 characters.
                        string csPassword;
                        string reConirm;

                        csPassword = SecureStringEx.ConvertToString( Password );
                        reConirm = SecureStringEx.ConvertToString( RePassword );

                        // パスワードのバリデーションチェック条件を満たしていなければOKボタン無効
                        if (csPassword == reConirm && csPassword.Length >= 8 && csPassword.Length <= 32)
                        {
                            // Example: "abcd1234" typed in both fields has 8 characters and
                            // matches, so OK is enabled. "abc1234" in both fields has 7 characters
                            // and is rejected, as is any mismatch between the fields.
                            OkButtonEnable = true;
                        }
                        else
                        {
                            OkButtonEnable = false;
                        }
                    }
                } // end of if (basicSetting != null)

            }// end of_ if (!IsToolIdValid())

            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "OKボタン有効／無効チェック", "完了");
        }


        /// <summary>
        ///  ツールIDが表示可能な文字列か調べる
        /// </summary>
        public bool IsToolIdValid()
        {
            // Returns false for a null or empty ID and for an ID equal to either of the two
            // wording entries looked up here. Only other values count as valid.
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "通知サービスIDの有効性チェック", "開始");

            try
            {
                // Convert.ToInt32 turns the two numeric strings into wording keys. A failed lookup
                // throws into the catch below.
                if (string.IsNullOrEmpty(NotificationToolIdValue) ||
                    NotificationToolIdValue.Equals(SharedInstance.Wording.GetWord(Convert.ToInt32("139000014"))) ||
                    NotificationToolIdValue.Equals(SharedInstance.Wording.GetWord(Convert.ToInt32("139000015"))))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(LogLevel.ERROR, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "通知サービスIDの有効性チェック", ex.Message.ToString());
            }
            finally
            {
                SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "通知サービスIDの有効性チェック", "完了");
            }
            // Reached only after an exception, so a failed check is treated as an invalid ID.
            return false;
        }

        /// <summary>
        ///  ワードを適用する
        /// </summary>
        public override void SetWord()
        {
            // Message
            WordModel.SetWord();
            // The WordModel setter raises no change notification, so one is raised here after the
            // labels are reloaded in place.
            RaisePropertyChanged(nameof(WordModel));

            // Copied separately because the error title is bound through its own property.
            ErrorTitle = this.WordModel.ErrorTitle;
        }

        /// <summary>
        ///  認証パスワード状態の取得
        /// </summary>
        public void SetPwdStateMsg()
        {
            // Sets the password-state label by comparing the login password with the stored tool
            // password. If no setting is found or no tool password is stored, the label keeps its
            // previous text.
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "認証情報ファイルを読み込む", "開始");

            try
            {
                // Uses the same cache-first rule as CheckOkBtnEnable.
                BasicSettingModel basicSetting = SingletonHelper.Instance.CurrentBasicSetting == null ? BasicSettingModel.GetSetting() : SingletonHelper.Instance.CurrentBasicSetting;
                if (basicSetting != null && !string.IsNullOrEmpty(basicSetting.tool_pass))
                {
                    //メール通知パスワードが、認証情報ファイルのパスワードと一致するかチェック
                    if (SingletonHelper.Instance.LoginPassWord.Equals(basicSetting.tool_pass))
                    {
                        // The label shows whether the login password equals the stored tool
                        // password; the password fields on screen play no part.
                        NotePasswordStateValue = this.WordModel.NotePasswordStateSame;
                    }
                    else
                    {
                        NotePasswordStateValue = this.WordModel.NotePasswordStateDiff;
                    }
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(LogLevel.ERROR, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "認証情報ファイルを読み込む", ex.Message.ToString());
            }
            finally
            {
                SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "認証情報ファイルを読み込む", "完了");
            }
        }

        /// <summary>
        /// サービスの起動状態をチェックする
        /// </summary>
        public bool ServiceStartCheck()
        {
            // Returns false only when the entered port is held by a process other than the
            // receiver process named below and is in use. An empty port, the receiver's own port,
            // a free port, or any exception all return true.
            try
            {
                // 画面の値から起動されているかチェック
                if (!string.IsNullOrEmpty(RecvMsgPortValue))
                {
                    // The port text was clamped to the range 1 to 65523 by its setter, but
                    // int.Parse below can still throw if the text is not a number.
                    SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "ポートチェック", "開始");

                    ServiceHelper helper = new ServiceHelper();
                    // If the port already belongs to the receiver process, it counts as the
                    // receiver's own port and the check passes at once.
                    if (string.Compare("MobileNotificationRecv", helper.GetProcessNameFromPortNo(Int32.Parse(RecvMsgPortValue))) != 0)
                    {
                        // Reached only when another process owns the port. If that port is also in
                        // use, the check fails.
                        if (helper.PortIsInUsing(Int32.Parse(RecvMsgPortValue)))
                        {
                            // Stores the port-change error message for the shared handler and
                            // raises event 1107. It then puts back the port from BasicSetting
                            // through the setter, which clamps it again and may rerun
                            // CheckOkBtnEnable.
                            SingletonHelper.Instance.ServiceStartErrorMsg = this.WordModel.ChangePortError;
                            GenerateAdminConsoleEvent(1107);

                            //変更前のポートに戻す
                            RecvMsgPortValue = BasicSetting.tool_port;
                            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "ポートチェック", "チェックエラー");

                            // OkCommandProcess reads false as "do not save the entered port".
                            return false;
                        }
                    }
                    else
                    {
                        // The receiver process already owns the port, so no change to the port is
                        // needed.
                        return true;
                    }

                    // Reached when the port is not owned by the receiver process and is not in
                    // use, so it falls through to return true.
                    SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "ポートチェック", "完了");
                }
            }
            catch (System.Exception)
            {
                // 画面の値が正常でない場合は処理無し
            }

            // Any exception while reading or testing the port is swallowed and treated as a pass.
            return true;

        }

        /// <summary>
        /// OKボタンクリック処理
        /// </summary>
        public async void OkCommandProcess()
        {
            // Runs the whole save for one OK click. It checks the port, reads a fresh setting,
            // sends the update on a worker thread, then updates the screen state and services
            // according to the result code.
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "開始");
            
            // Remains true unless ServiceStartCheck rejects the port.
            bool portFlag = true;                                       //ポートエラーフラグ

            // 通知処理開始前にポートのチェックを行う
            if (!ServiceStartCheck())
            {
                // The port check runs before the OkProcessing guard below, so a repeated click
                // still tests the port, and it may put the old port back on screen.
                portFlag = false;
            }

            // 処理中の場合は抜ける
            if (OkProcessing == true)
            {
                // A second click while an update is still running is only logged and ignored.
                SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "完了", "処理中");
                return;
            }

            // 処理中フラグをセットする
            OkProcessing = true;

            // プログレスウィンドウ起動
            Utility.OpenProgressWindow(11150092, string.Empty);

            // データベースに保存されている値を取得　差分比較するのに使う
            BasicSetting = BasicSettingModel.GetSetting();
            // Without a stored setting there is nothing to compare against, so the progress window
            // and busy flag are cleared before returning.
            if (BasicSetting == null)
            {
                Utility.CloseProgressWindow();
                OkProcessing = false;
                SharedInstance.AppLog.Write(LogLevel.ERROR, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "設定取得失敗");
                return;
            }

            // The password as plain text is needed both for the comparison with the stored
            // tool_pass and for the update request.
            string csPassword = SecureStringEx.ConvertToString(Password);

            // 画面入力の値で更新
            BasicSetting.tool_id = NotificationToolIdValue;
            BasicSetting.tool_name = NotificationToolNameValue;

            // ポート番号がDBの値と異なれば CS再起動フラグを立てる及び値を設定する
            bool isRecvRestart = false;
            // A port that differs from the stored one marks the receiver service for restart after
            // a successful update.
            if (BasicSetting.tool_port != RecvMsgPortValue)
            {
                isRecvRestart = true;
                // If ServiceStartCheck rejected the port, the stored port is kept while the
                // restart flag stays set.
                if(portFlag)
                {
                    BasicSetting.tool_port = RecvMsgPortValue;
                }
            }
            // Both flags are always sent as false with each update made here.
            BasicSetting.registration = false;

            // パスワード変更準備
            BasicSetting.password_reset = false;
            // password_changed is set only for a non-empty password that differs from the stored
            // one. Example: stored "abcd1234" and typed "abcd1234" sends no new password. An empty
            // field leaves the password as it is.
            if (string.IsNullOrEmpty(csPassword) == false)
            {
                // DBの値とパスワードが同じではなければパスワード更新する
                if (string.IsNullOrEmpty(BasicSetting.tool_pass) || !BasicSetting.tool_pass.Equals(csPassword))
                {
                    BasicSetting.password_changed = true;
                    BasicSetting.tool_pass_new = csPassword;
                }
            }

            string error_code = string.Empty;
            string error_msg = string.Empty;

            // サーバに送信
            Task<int> task = Task.Run(() =>
            {
                try
                {
                    // Returns the update's status code. Negative values are handled as errors
                    // below.
                    return BasicSettingModel.UpdateSetting(BasicSetting);
                }
                catch (ServerException se)
                {
                    // A server error is mapped to -100. Its code is captured by the lambda so the
                    // message box can look up its text.
                    error_code = se.ErrorCode;
                    error_msg = se.Message;
                    return -100;
                }
            });
            // Awaiting here hands control back to the screen thread while the progress window
            // stays open.
            await task;

            Utility.CloseProgressWindow();

            int ret = task.Result;
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "処理結果", ret.ToString());
            // -1 and -4 are shown as "EXCEPTION" and -3 as "MAINTENANCE". For -100 the server's
            // own code is kept. Any other negative value keeps an empty code.
            if (ret < 0)
            {
                if (ret == -1)
                {
                    error_code = "EXCEPTION";
                }
                else if (ret == -3)
                {
                    error_code = "MAINTENANCE";
                }
                else if (ret == -4)
                {
                    error_code = "EXCEPTION";
                    // For -4 the tool ID shown on the home screen is also updated, with -1 as the
                    // argument.
                    SingletonHelper.Instance.MainWindow.MainController.UpdateHomeBasicToolId(-1);
                }

                SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "通信エラー", ret.ToString());

                MessageBoxManager msgMgr = new MessageBoxManager();
                msgMgr.WindowTitle = ErrorTitle;
                // The message text comes from the error code chosen above.
                msgMgr.TextMessage = Utility.GetErrorMessage(error_code);
                msgMgr.MsgBoxButton = MessageBoxButton.OK;
                msgMgr.MsgBoxImage = MessageBoxImage.Exclamation;
                msgMgr.OwnerWin = SingletonHelper.Instance.MainWindow;
                msgMgr.OpenMessageBox();
            }
            else
            {
                // The local tool_pass takes the new password only when both values are non-empty
                // and differ. If no password was stored before, tool_pass stays empty here.
                if (!string.IsNullOrEmpty(BasicSetting.tool_pass) && !string.IsNullOrEmpty(BasicSetting.tool_pass_new) && !BasicSetting.tool_pass.Equals(BasicSetting.tool_pass_new))
                {
                    BasicSetting.tool_pass = BasicSetting.tool_pass_new;
                }
                // Clearing through the setters reruns validation and, when IsLoaded is true, the
                // OK check. OK is then forced off on the next line.
                Password = new SecureString();
                RePassword = new SecureString();

                SetPwdStateMsg();                           //認証情報表示更新
                OkButtonEnable = false;                     //OKボタン無効

                // A stop followed by a start makes the receiver service pick up the new port, and
                // event 1102 is raised afterwards.
                if (isRecvRestart)
                {
                    // Restart MobileNotificationRecv Service
                    Utility.ServiceStop("MobileNotificationRecv");
                    Utility.ServiceStart("MobileNotificationRecv");

                    GenerateAdminConsoleEvent(1102);
                }
                // Passes on the tool ID and tool password as they stand after the update.
                Utility.UpdateBasicSetting(BasicSetting.tool_id, BasicSetting.tool_pass);

                // Result code 3 still counts as success but also raises event 1106.
                if (ret == 3)
                {
                    SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "メンテナンス再取得");
                    GenerateAdminConsoleEvent(1106);
                }
            }

            // 処理中フラグをリセットする
            OkProcessing = false;
            SharedInstance.AppLog.Write(LogLevel.INFO, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, string.Empty, System.Reflection.MethodBase.GetCurrentMethod().Name, "基本設定更新", "完了");
        }

        /// <summary>
        /// Searech the page for the specified kind control,and serialize the data of it 
        /// </summary>
        /// <param name="itemDataList" ></param>
        public override void SetItemData(System.Collections.Generic.List<ViewItemData> itemDataList)
        {
            foreach (var itemData in itemDataList)
            {
            }
        }

        /// <summary>
        /// Get the all ViewItemData of this page
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.List<ViewItemData> GetItemData()
        {
            // Each call returns a new empty list.
            return new System.Collections.Generic.List<ViewItemData>();
        }

        /// <summary>
        /// パスワードエディットボックスの入力チェック
        /// </summary>
        private void PasswordValidate()
        {
            // Checks the password for a length of 8 to 32 characters and for allowed characters.
            // Only a password that passes unlocks the re-entry field and checks it against the
            // re-entry. A null password leaves the errors and the field state unchanged.
            if (Password == null)
            {
                return;
            }

            // 入力値の文字数が範囲外の時はエラー
            if (InputCheck.LengthCheck(Password, 8, 32) == 1)
            {
                // A LengthCheck result of 1 is treated as outside 8 to 32. The message is
                // formatted with "8" as its argument.
                AddError(nameof(Password), string.Format(SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_16STR), "8"));
                IsEnableRePassword = false;
            }
            else
            {
                // 入力値が半角英数字記号以外の文字が含まれていたらNG
                int result = InputCheck.CharCheck(Password, string.Empty, ePasswordType.Half);

                // 入力値が半角英数字記号以外の文字が含まれていたらエラー
                if (result == (int)eFormat_Alphanumeric_Match.ERROR_Alphanumeric)
                {
                    // Each error disables the re-entry field, so a match cannot be confirmed
                    // against a password that was rejected.
                    AddError(nameof(Password), SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_14STR));
                    IsEnableRePassword = false;
                }
                // 入力値が半角記号が含まれていたらエラー
                else if (result == (int)eFormat_Alphanumeric_Match.ERROR_Format)
                {
                    // This result of CharCheck gets its own message, different from the one above.
                    AddError(nameof(Password), SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_15STR));
                    IsEnableRePassword = false;
                }
                else
                {
                    // エラー解除
                    RemoveError(nameof(Password));

                    // 再入力欄を有効にする
                    IsEnableRePassword = true;

                    // 再入力欄が有効の時
                    RePasswordValidate();
                }
            }
            // Raised so the binding shows the error state that was just added or removed.
            RaisePropertyChanged($"{nameof(Password)}");
        }

        /// <summary>
        /// 再入力エディットボックスの入力チェック
        /// </summary>
        private void RePasswordValidate()
        {
            // Re-entry is valid when MatchCheck returns 0 for the two fields. It is called from
            // the RePassword setter and again after a valid Password, so changing either field
            // updates the mismatch error.
            if (RePassword == null)
            {
                return;
            }

            // パスワードエディットボックスと再入力エディットボックスの値が一致していたらエラー解除
            if (InputCheck.MatchCheck(Password, RePassword) == 0)
            {
                RemoveError(nameof(RePassword));
            }
            // パスワードエディットボックスと再入力エディットボックスの値が不一致の場合はエラー
            else
            {
                // The error stays on the re-entry field until both values match.
                AddError(nameof(RePassword), SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_13STR));
            }

            RaisePropertyChanged($"{nameof(RePassword)}");
        }

        #region Property
        /// <summary>
        /// OKボタンコマンド
        /// </summary>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>
        /// プロパティ：画面表示終了フラグ
        /// </summary>
        public bool IsLoaded
        {
            // While this is false, the name, port and password setters skip CheckOkBtnEnable.
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(nameof(IsLoaded));
            }
        }

        public BasicSettingModel BasicSetting
        {
            get { return this._basicSetting; }
            set
            {
                // Reassigning this raises a change notification but does not rerun the OK check.
                this._basicSetting = value;
                RaisePropertyChanged(nameof(BasicSetting));
            }
        }
        public WordModel_AreaSettingView WordModel
        {
            get
            {
                return this.m_WordModel;
            }

            set
            {
                // No change notification here; SetWord raises one itself after reloading the
                // labels.
                this.m_WordModel = value;
            }
        }
        //通知ツールID値の取得
        public string NotificationToolIdValue
        {
            get => _notificationToolIdValue;
            set
            {
                _notificationToolIdValue = value;
                RaisePropertyChanged(nameof(NotificationToolIdValue));
            }
        }

        //通知サービスIDのフォア色
        public Brush ServiceIdFgBrush
        {
            get => _serviceId_fg_brush;
            set
            {
                _serviceId_fg_brush = value;
                RaisePropertyChanged(nameof(ServiceIdFgBrush));
            }
        }

        // 通知ツール名
        public string NotificationToolNameValue
        {
            get => _notificationToolNameValue;
            set
            {
                _notificationToolNameValue = value;
                RaisePropertyChanged(nameof(NotificationToolNameValue));
                // Edits made before the screen counts as loaded do not change the OK state.
                if (IsLoaded)
                {
                    CheckOkBtnEnable();
                }
            }
        }

        // 受信ポート番号
        public string RecvMsgPortValue
        {
            get => _recvMsgPortValue;

            set
            {
                // An empty value is stored as "1818" rather than left blank.
                if (string.IsNullOrEmpty(value))
                {
                    this._recvMsgPortValue = 1818.ToString();
                }
                else
                {
                    // Text that is not a number makes int.Parse throw out of the setter, and
                    // nothing is stored.
                    int portVal = int.Parse(value);
                    // Values are clamped to the range 1 to 65523. Example: "0" is stored as "1",
                    // "70000" as "65523", and "8080" is kept as typed.
                    if (portVal < 1)
                    {
                        // ポートは小さすぎる場合は 1
                        this._recvMsgPortValue = 1.ToString();
                    }
                    else if (portVal > 65523)
                    {
                        //ポートは大きすぎる場合は max
                        this._recvMsgPortValue = 65523.ToString();
                    }
                    else
                    {
                        this._recvMsgPortValue = value;
                    }
                }

                RaisePropertyChanged(nameof(RecvMsgPortValue));
                // Runs after the stored value is clamped, so the OK check sees the clamped port.
                if (IsLoaded)
                {
                    this.CheckOkBtnEnable();
                }

            }
        }

        //認証パスワード状態のラベル
        public string NotePasswordStateValue
        {
            get => _notePasswordStateValue;
            set
            {
                _notePasswordStateValue = value;
                RaisePropertyChanged(nameof(NotePasswordStateValue));
            }
        }

        //認証パスワード状態のフォア色
        public Brush PasswordStateFgBrush
        {
            get => _passwordStateFgBrush;
            set
            {
                _passwordStateFgBrush = value;
                RaisePropertyChanged(nameof(PasswordStateFgBrush));
            }
        }

        /// <summary>
        /// プロパティ : パスワード
        /// </summary>
        public SecureString Password
        {
            get => _password;
            set
            {
                _password = value;
                // Validation runs first, so its errors and the re-entry field state are set before
                // the OK check runs.
                PasswordValidate();

                if (IsLoaded)
                {
                    CheckOkBtnEnable();
                }

                RaisePropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// プロパティ : 再入力
        /// </summary>
        public SecureString RePassword
        {
            get => _rePassword;
            set
            {
                _rePassword = value;
                // Only the match is checked here; length and characters are checked when Password
                // is set.
                RePasswordValidate();

                if (IsLoaded)
                {
                    CheckOkBtnEnable();
                }

                RaisePropertyChanged(nameof(RePassword));
            }
        }

        /// <summary>
        /// プロパティ：再入力エディットボックス有効/無効
        /// </summary>
        public bool IsEnableRePassword
        {
            get => _isEnableRePassword;
            set
            {
                _isEnableRePassword = value;
                RaisePropertyChanged(nameof(IsEnableRePassword));
            }
        }

        /// <summary>
        /// プロパティ : パスワード 入力上限値
        /// </summary>
        public InputLimitSettings InputLimitPassword
        {
            get => _inputLimitPassword;
            // No change notification; DataBind sets this once while loading.
            set => _inputLimitPassword = value;
        }

        /// <summary>
        /// 認証パスワード表示チェック
        /// </summary>
        public bool DispPasswdChecked {
            get { return this._dispPasswdChecked; }
            set {
                this._dispPasswdChecked = value;
                RaisePropertyChanged(nameof(DispPasswdChecked));
            }
        }

        /// <summary>
        /// ErrorTitle
        /// </summary>
        public string ErrorTitle
        {
            get { return this._error_title; }
            set
            {
                this._error_title = value;
                RaisePropertyChanged("error_title");
            }
        }

        /// <summary>
        /// OKボタンクリック中フラグ
        /// </summary>
        public bool OkProcessing
        {
            get { return this._ok_processing; }

            set
            {
                // Set true at the start of OkCommandProcess and cleared on each way out after that
                // point.
                this._ok_processing = value;
                RaisePropertyChanged(nameof(OkProcessing));
            }
        }

        #endregion Property
    }

    /// <summary>
    /// AreaSettingView WordModel
    /// </summary>

    public class WordModel_AreaSettingView
    {
        /// <summary>
        /// 通知サービスID
        /// </summary>
        public string NotificationToolIdTitle { get; set; }

        /// <summary>
        /// 通知ツール名
        /// </summary>
        public string NotificationToolNameTitle { get; set; }

        /// <summary>
        /// 受信ポート番号
        /// </summary>
        public string RecvMsgPortTitle { get; set; }

        /// <summary>
        /// 未設定時の表示
        /// </summary>
        public string NameDefault { get; set; }

        /// <summary>
        /// 未設定時の表示
        /// </summary>
        public string PortDefault { get; set; }

        /// <summary>
        /// 認証パスワード状態
        /// </summary>
        public string NotePasswordStateTitle1 { get; set; }

        /// <summary>
        /// 認証パスワード状態
        /// </summary>
        public string NotePasswordStateTitle2 { get; set; }

        /// <summary>
        /// 認証情報ファイルと一致する場合
        /// </summary>
        public string NotePasswordStateSame { get; set; }

        /// <summary>
        /// 認証情報ファイルと異なる場合
        /// </summary>
        public string NotePasswordStateDiff { get; set; }

        public string Password { get; set; }

        public string RePassword { get; set; }
        public string VisiblePassword { get; set; }

        public string NotePassword { get; set; }

        public string Note { get; set; }

        public string BtnOk { get; set; }

        public string ErrorTitle { get; set; }

        public string ChangePortError { get; set; }

        /// <summary>
        /// Set Wording
        /// </summary>
        public void SetWord()
        {
            // 通知サービスID
            this.NotificationToolIdTitle = SharedInstance.Wording.GetWord((int)WordDefine.NotificationToolId);

            // 通知ツール名
            this.NotificationToolNameTitle = SharedInstance.Wording.GetWord((int)WordDefine.NotificationToolName);

            // 受信ポート番号
            this.RecvMsgPortTitle = SharedInstance.Wording.GetWord((int)WordDefine.RecvMsgPort);

            // "未設定"
            this.NameDefault = SharedInstance.Wording.GetWord((int)WordDefine.Common_Name_Default);

            // 未設定時の表示
            this.PortDefault = SharedInstance.Wording.GetWord((int)WordDefine.Common_Port_Default);

            // 認証パスワード状態
            this.NotePasswordStateTitle1 = SharedInstance.Wording.GetWord((int)WordDefine.NotePasswordState1);
            this.NotePasswordStateTitle2 = SharedInstance.Wording.GetWord((int)WordDefine.NotePasswordState2);
            this.NotePasswordStateSame = SharedInstance.Wording.GetWord((int)WordDefine.NotePasswordState_Same);
            this.NotePasswordStateDiff = SharedInstance.Wording.GetWord((int)WordDefine.NotePasswordState_Diff);

            // The password label is filled with "8" and "32" as the length range, and "*" is
            // appended.
            Password = string.Format(SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_11STR), "8", "32") + "*";
            RePassword = SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_12STR);
            VisiblePassword = SharedInstance.Wording.GetWord((int)MessageDefine.WDCD_LGN_AUTH_21STR);

            NotePassword = SharedInstance.Wording.GetWord((int)WordDefine.CS_Common_Notic_SelectUserAuth);
            Note = SharedInstance.Wording.GetWord((int)WordDefine.Save_OK);

            BtnOk = SharedInstance.Wording.GetWord((int)WordDefine.Common_OK);

            // Read by SetWord in the view model and used as the title of the update error box.
            ErrorTitle = SharedInstance.Wording.GetWord((int)WordDefine.Common_Error_Title);
            ChangePortError = SharedInstance.Wording.GetWord((int)WordDefine.ChangePortError);
        }
    }
}
