using System;
using System.Collections.Generic;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// ビューモデル基底クラス
    /// </summary>
    public class ViewModelBase
    {
        /// <summary>
        /// 画面イベントハンドラ (the handler writes its results into args)
        /// </summary>
        public delegate void AdminConsoleEventHandler(object sender, AdminConsoleEventArgs args);

        /// <summary>画面イベント</summary>
        public event AdminConsoleEventHandler AdminConsoleEvent;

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

        public double Margin2pxW => AcWpfDefine.Margin2pxW;
        public double Margin2pxH => AcWpfDefine.Margin2pxH;
        public double Margin3pxW => AcWpfDefine.Margin3pxW;
        public double Margin3pxH => AcWpfDefine.Margin3pxH;
        public double Margin4pxW => AcWpfDefine.Margin4pxW;
        public double Margin4pxH => AcWpfDefine.Margin4pxH;
        public double Margin5pxW => AcWpfDefine.Margin5pxW;
        public double Margin5pxH => AcWpfDefine.Margin5pxH;
        public double Margin8pxW => AcWpfDefine.Margin8pxW;
        public double Margin8pxH => AcWpfDefine.Margin8pxH;
        public double Margin10pxW => AcWpfDefine.Margin10pxW;
        public double Margin10pxH => AcWpfDefine.Margin10pxH;
        public double Margin11pxW => AcWpfDefine.Margin11pxW;
        public double Margin11pxH => AcWpfDefine.Margin11pxH;
        public double Margin12pxW => AcWpfDefine.Margin12pxW;
        public double Margin12pxH => AcWpfDefine.Margin12pxH;
        public double Margin13pxW => AcWpfDefine.Margin13pxW;
        public double Margin13pxH => AcWpfDefine.Margin13pxH;
        public double Margin14pxW => AcWpfDefine.Margin14pxW;
        public double Margin14pxH => AcWpfDefine.Margin14pxH;
        public double Margin15pxW => AcWpfDefine.Margin15pxW;
        public double Margin15pxH => AcWpfDefine.Margin15pxH;
        public double Margin16pxW => AcWpfDefine.Margin16pxW;
        public double Margin16pxH => AcWpfDefine.Margin16pxH;
        public double Margin20pxW => AcWpfDefine.Margin20pxW;
        public double Margin20pxH => AcWpfDefine.Margin20pxH;
        public double Margin24pxW => AcWpfDefine.Margin24pxW;
        public double Margin24pxH => AcWpfDefine.Margin24pxH;
        public double Margin30pxW => AcWpfDefine.Margin30pxW;
        public double Margin30pxH => AcWpfDefine.Margin30pxH;
        public double Margin32pxW => AcWpfDefine.Margin32pxW;
        public double Margin32pxH => AcWpfDefine.Margin32pxH;
        public double Margin34pxW => AcWpfDefine.Margin34pxW;
        public double Margin34pxH => AcWpfDefine.Margin34pxH;
        public double Margin36pxW => AcWpfDefine.Margin36pxW;
        public double Margin36pxH => AcWpfDefine.Margin36pxH;
        public double Margin40pxW => AcWpfDefine.Margin40pxW;
        public double Margin40pxH => AcWpfDefine.Margin40pxH;
        public double Margin48pxW => AcWpfDefine.Margin48pxW;
        public double Margin48pxH => AcWpfDefine.Margin48pxH;
        public double Margin50pxW => AcWpfDefine.Margin50pxW;
        public double Margin50pxH => AcWpfDefine.Margin50pxH;
        public double Margin64pxW => AcWpfDefine.Margin64pxW;
        public double Margin64pxH => AcWpfDefine.Margin64pxH;
        public double Margin80pxW => AcWpfDefine.Margin80pxW;
        public double Margin80pxH => AcWpfDefine.Margin80pxH;
        public double Margin180pxW => AcWpfDefine.Margin180pxW;
        public double Margin180pxH => AcWpfDefine.Margin180pxH;
        public double Margin256pxW => AcWpfDefine.Margin256pxW;
        public double Margin256pxH => AcWpfDefine.Margin256pxH;
        public double Margin384pxW => AcWpfDefine.Margin384pxW;
        public double Margin384pxH => AcWpfDefine.Margin384pxH;
        public double Margin764pxW => AcWpfDefine.Margin764pxW;
        public double Margin764pxH => AcWpfDefine.Margin764pxH;

        #endregion

        /// <summary>
        /// 画面イベント発行 (the subscribers fill in args' results)
        /// </summary>
        public void GenerateAdminConsoleEvent(AdminConsoleEventArgs args)
        {
            AdminConsoleEvent?.Invoke(this, args);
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
