// Replacement for the Microsoft.Xaml.Behaviors.Wpf package, which NuGet does not serve here (see WpfPackages.cs).
// Microsoft.Xaml.Behaviors: the attached behavior collection (Interaction.Behaviors) and the Behavior
// base classes. A behavior added to an element's collection is attached to that element (OnAttached)
// and detached (OnDetaching) when it is removed.
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// 添付ビヘイビア (Interaction.Behaviors)
    /// </summary>
    public static class Interaction
    {
        /// <summary>
        /// The property is registered under another name ("ShadowBehaviors") so that XAML always goes
        /// through GetBehaviors, which creates the element's collection on first use.
        /// </summary>
        private static readonly DependencyProperty BehaviorsProperty
            = DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// ビヘイビアコレクション取得 (要素に未設定なら作成する)
        /// </summary>
        /// <param name="obj">対象要素</param>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }

    /// <summary>
    /// ビヘイビアコレクション: the behaviors of one element; each is attached to it while in the collection.
    /// </summary>
    public class BehaviorCollection : Collection<Behavior>
    {
        /// <summary>対象要素</summary>
        public DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="associatedObject">対象要素</param>
        internal BehaviorCollection(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
        }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(AssociatedObject);
        }

        protected override void SetItem(int index, Behavior item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            item.Attach(AssociatedObject);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (Behavior item in this)
            {
                item.Detach();
            }
            base.ClearItems();
        }
    }

    /// <summary>
    /// ビヘイビア基底
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        /// <summary>対象要素の型</summary>
        private readonly Type _associatedType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="associatedType">対象要素の型</param>
        internal Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        /// <summary>対象要素 (未接続時は null)</summary>
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// 接続: a behavior belongs to one element at a time, of its associated type.
        /// </summary>
        /// <param name="dependencyObject">対象要素</param>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject)
            {
                return;
            }
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached to another element.");
            }
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            }
            AssociatedObject = dependencyObject;
            if (dependencyObject != null)
            {
                OnAttached();
            }
        }

        /// <summary>
        /// 切断
        /// </summary>
        public void Detach()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            OnDetaching();
            AssociatedObject = null;
        }

        /// <summary>接続後処理</summary>
        protected virtual void OnAttached()
        {
        }

        /// <summary>切断前処理</summary>
        protected virtual void OnDetaching()
        {
        }
    }

    /// <summary>
    /// 型付きビヘイビア基底
    /// </summary>
    /// <typeparam name="T">対象要素の型</typeparam>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected Behavior() : base(typeof(T))
        {
        }

        /// <summary>対象要素 (未接続時は null)</summary>
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}
