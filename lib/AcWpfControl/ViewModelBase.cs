using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// ビューモデル基底クラス
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// 画面イベントハンドラ (the handler writes its results into args)
        /// </summary>
        public delegate void AdminConsoleEventHandler(object sender, AdminConsoleEventArgs args);

        /// <summary>画面イベント</summary>
        public event AdminConsoleEventHandler AdminConsoleEvent;

        /// <summary>プロパティ変更通知</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>入力エラー変更通知</summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>入力エラー (プロパティ名 → メッセージ)</summary>
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        /// <summary>OKボタン有効 (未保存の変更あり)</summary>
        private bool _okButtonEnable;

        /// <summary>ビューの幅 (NavigationViewModel sets it directly and raises "ViewWidth")</summary>
        protected double _viewWidth;

        /// <summary>ビューの高さ</summary>
        private double _viewHeightValue;

        /// <summary>アイコンサイズ</summary>
        private double _iconSize;

        /// <summary>コントロールの余白 (context menu items)</summary>
        private Thickness _controlMargin = new Thickness(AcWpfDefine.Margin4pxW, AcWpfDefine.Margin2pxH, AcWpfDefine.Margin4pxW, AcWpfDefine.Margin2pxH);

        /// <summary>
        /// 画面を閉じる要求 (AcWpfUtility.OpenSimpleWindowView sets the window's DialogResult from it)
        /// </summary>
        internal event Action<bool> CloseRequested;

        /// <summary>画面の幅 (OpenSimpleWindowView)</summary>
        public double WindowWidth { get; protected set; } = double.NaN;

        /// <summary>画面の高さ (OpenSimpleWindowView)</summary>
        public double WindowHeight { get; protected set; } = double.NaN;

        /// <summary>画面内容の余白</summary>
        public Thickness ContentMargin { get; protected set; }

        #region 余白 (AcWpfDefine の値)

        public double Margin2pxH => AcWpfDefine.Margin2pxH;
        public double Margin4pxH => AcWpfDefine.Margin4pxH;
        public double Margin8pxW => AcWpfDefine.Margin8pxW;
        public double Margin8pxH => AcWpfDefine.Margin8pxH;
        public double Margin10pxW => AcWpfDefine.Margin10pxW;
        public double Margin10pxH => AcWpfDefine.Margin10pxH;
        public double Margin12pxW => AcWpfDefine.Margin12pxW;
        public double Margin12pxH => AcWpfDefine.Margin12pxH;
        public double Margin13pxW => AcWpfDefine.Margin13pxW;
        public double Margin14pxH => AcWpfDefine.Margin14pxH;
        public double Margin16pxW => AcWpfDefine.Margin16pxW;
        public double Margin20pxW => AcWpfDefine.Margin20pxW;
        public double Margin40pxW => AcWpfDefine.Margin40pxW;
        public double Margin64pxH => AcWpfDefine.Margin64pxH;
        public double Margin80pxW => AcWpfDefine.Margin80pxW;

        #endregion

        #region 画面サイズ・フォント

        /// <summary>
        /// OKボタン有効 (true: the page holds changes not yet saved)
        /// </summary>
        public bool OkButtonEnable
        {
            get { return _okButtonEnable; }
            set
            {
                _okButtonEnable = value;
                RaisePropertyChanged(nameof(OkButtonEnable));
            }
        }

        /// <summary>ビューの幅 (px)</summary>
        public double ViewWidth
        {
            get { return _viewWidth; }
            set
            {
                _viewWidth = value;
                RaisePropertyChanged(nameof(ViewWidth));
            }
        }

        /// <summary>ビューの高さ (px)</summary>
        public virtual double ViewHeight
        {
            get { return _viewHeightValue; }
            set
            {
                _viewHeightValue = value;
                RaisePropertyChanged(nameof(ViewHeight));
            }
        }

        /// <summary>アイコンサイズ (px)</summary>
        public double IconSize
        {
            get { return _iconSize; }
            set
            {
                _iconSize = value;
                RaisePropertyChanged(nameof(IconSize));
            }
        }

        /// <summary>コントロールの余白</summary>
        public Thickness ControlMargin
        {
            get { return _controlMargin; }
            set
            {
                _controlMargin = value;
                RaisePropertyChanged(nameof(ControlMargin));
            }
        }

        /// <summary>文字サイズ (SharedInstance の値、MakeFont で再通知)</summary>
        public double FontSize12px => SharedInstance.FontSize12px;
        public double FontSize13px => SharedInstance.FontSize13px;
        public double FontSize14px => SharedInstance.FontSize14px;
        public double FontSize16px => SharedInstance.FontSize16px;
        public double FontSize18px => SharedInstance.FontSize18px;
        public double FontSize20px => SharedInstance.FontSize20px;

        /// <summary>フォント (SharedInstance.StdFontFaceName; the system font while none is set)</summary>
        public FontFamily FontName => string.IsNullOrEmpty(SharedInstance.StdFontFaceName) ? SystemFonts.MessageFontFamily : new FontFamily(SharedInstance.StdFontFaceName);

        /// <summary>
        /// ビューの幅を設定 (基準の幅 × 横倍率)
        /// </summary>
        /// <param name="baseWidth">基準画面 (1920x1080) での幅</param>
        public void SetViewWidth(double baseWidth)
        {
            ViewWidth = baseWidth * CalculationWidthScalingRatio();
        }

        /// <summary>
        /// ビューの高さを設定 (基準の高さ × 縦倍率)
        /// </summary>
        /// <param name="baseHeight">基準画面 (1920x1080) での高さ</param>
        public void SetViewHeight(double baseHeight)
        {
            ViewHeight = baseHeight * CalculationHeightScalingRatio();
        }

        /// <summary>
        /// 横倍率 (主画面の幅 / 基準の幅)
        /// </summary>
        public double CalculationWidthScalingRatio()
        {
            return AcWpfUtility.CalculationWidthScalingRatio();
        }

        /// <summary>
        /// 縦倍率 (主画面の高さ / 基準の高さ)
        /// </summary>
        public double CalculationHeightScalingRatio()
        {
            return AcWpfUtility.CalculationHeightScalingRatio();
        }

        /// <summary>
        /// フォント作成: the font sizes and face are read again from SharedInstance (after a word or font
        /// change) and the bound views are told.
        /// </summary>
        public virtual void MakeFont()
        {
            RaisePropertyChanged(nameof(FontSize12px));
            RaisePropertyChanged(nameof(FontSize13px));
            RaisePropertyChanged(nameof(FontSize14px));
            RaisePropertyChanged(nameof(FontSize16px));
            RaisePropertyChanged(nameof(FontSize18px));
            RaisePropertyChanged(nameof(FontSize20px));
            RaisePropertyChanged(nameof(FontName));
        }

        #endregion

        #region 通知

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName">プロパティ名 (省略時: 呼び出し元)</param>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region 入力エラー

        /// <summary>入力エラーあり</summary>
        public bool HasErrors => _errors.Count > 0;

        /// <summary>
        /// プロパティの入力エラー (null or empty: all properties)
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return _errors.Values.SelectMany(e => e).ToList();
            }
            List<string> list;
            return _errors.TryGetValue(propertyName, out list) ? list : null;
        }

        /// <summary>
        /// 入力エラー追加 (the same message is kept once)
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        /// <param name="message">エラーメッセージ</param>
        public void AddError(string propertyName, string message)
        {
            List<string> list;
            if (!_errors.TryGetValue(propertyName, out list))
            {
                list = new List<string>();
                _errors[propertyName] = list;
            }
            if (!list.Contains(message))
            {
                list.Add(message);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// 入力エラー削除 (all messages of the property)
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        public void RemoveError(string propertyName)
        {
            if (_errors.Remove(propertyName))
            {
                RaiseErrorsChanged(propertyName);
            }
        }

        private void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            RaisePropertyChanged(nameof(HasErrors));
        }

        #endregion

        /// <summary>
        /// 画面イベント発行 (the subscribers fill in args' results)
        /// </summary>
        public void GenerateAdminConsoleEvent(AdminConsoleEventArgs args)
        {
            AdminConsoleEvent?.Invoke(this, args);
        }

        /// <summary>
        /// 画面イベント発行 (イベントIDのみ)
        /// </summary>
        /// <param name="eventId">イベントID</param>
        public void GenerateAdminConsoleEvent(int eventId)
        {
            GenerateAdminConsoleEvent(new AdminConsoleEventArgs { EventID = eventId });
        }

        /// <summary>
        /// 語句設定
        /// </summary>
        public virtual void SetWord()
        {
        }

        /// <summary>
        /// 画面項目設定 (項目IDと値)
        /// </summary>
        public virtual void SetItemData(List<ViewItemData> itemDataList)
        {
            throw new NotSupportedException(GetType().Name + " takes no item data.");
        }

        /// <summary>
        /// 画面項目取得 (項目IDと値)
        /// </summary>
        public virtual List<ViewItemData> GetItemData()
        {
            return new List<ViewItemData>();
        }

        /// <summary>
        /// 画面を閉じる (true：確定、false：キャンセル)
        /// </summary>
        protected void CloseWindow(bool dialogResult)
        {
            CloseRequested?.Invoke(dialogResult);
        }

        /// <summary>
        /// 確定して画面を閉じる (OK / 次へ)
        /// </summary>
        protected void ExecutOKCommand()
        {
            CloseWindow(true);
        }
    }

    /// <summary>
    /// 画面イベント引数
    /// </summary>
    public class AdminConsoleEventArgs : EventArgs
    {
        /// <summary>イベントID</summary>
        public int EventID { get; set; }

        /// <summary>処理結果 (bool)</summary>
        public bool Result_Bool { get; set; }

        /// <summary>処理結果 (int)</summary>
        public int Result_Int { get; set; }
    }

    /// <summary>
    /// 画面項目データ
    /// </summary>
    public class ViewItemData
    {
        /// <summary>項目ID</summary>
        public int ItemID { get; set; }

        /// <summary>値</summary>
        public object Value { get; set; }
    }
}
