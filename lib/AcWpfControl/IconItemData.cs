using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// アイコン項目データ
    /// The icon is the application resource named by the key: a Geometry is drawn as a filled path
    /// (in the given brush, or the foreground when none is given), an ImageSource as an image, and
    /// any other element is used as it is. An unknown key gives no icon (Icon is null).
    /// </summary>
    public class IconItemData
    {
        #region プロパティ

        /// <summary>アイコンのリソースキー</summary>
        public string Key { get; private set; }

        /// <summary>アイコン (MenuItem.Icon や ContentControl.Content に設定する)</summary>
        public object Icon { get; private set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">アイコンのリソースキー</param>
        /// <param name="brush">アイコンの色 (null：前景色)</param>
        public IconItemData(string key, SolidColorBrush brush = null)
        {
            Key = key;
            Icon = CreateIcon(key, brush);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// アイコン作成
        /// </summary>
        private static object CreateIcon(string key, SolidColorBrush brush)
        {
            object resource = Application.Current?.TryFindResource(key);

            if (resource is Geometry geometry)
            {
                var path = new Path { Data = geometry, Stretch = Stretch.Uniform };
                if (brush != null)
                {
                    path.Fill = brush;
                }
                else
                {
                    path.SetResourceReference(Shape.FillProperty, SystemColors.ControlTextBrushKey);
                }
                return new Viewbox { Child = path };
            }

            if (resource is ImageSource image)
            {
                return new Image { Source = image, Stretch = Stretch.Uniform };
            }

            return resource;
        }

        #endregion
    }
}
