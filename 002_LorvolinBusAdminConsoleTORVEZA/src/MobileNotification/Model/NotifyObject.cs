using System;
using System.ComponentModel;

namespace MobileNotification.Model
{
    /// <summary>
    /// 変更通知の基底クラス
    /// Base of the bindable models (BasicSettingModel, DeviceModel, ThumbnailSettingModel).
    /// It has no public data members, so nothing of it goes into the notification server's JSON;
    /// [Serializable] because DeviceModel is, and the event is not serialized.
    /// </summary>
    [Serializable]
    public class NotifyObject : INotifyPropertyChanged
    {
        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
