/*
 * Children follow the source by full rebuild: a new ItemsSource, a new ItemTemplate or any
 * CollectionChanged event clears every child and creates one view per item again, so earlier views
 * and their state are discarded. Only a source that implements INotifyCollectionChanged is
 * watched, and the handler moves from the old source to the new one whenever ItemsSource changes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Selbetra.Views.Common
{
    /// <summary>
    /// A stack that builds one child per item of ItemsSource from ItemTemplate, with the item as the
    /// child's BindingContext. A template that makes a ViewCell gives its View. The children are
    /// rebuilt when the source, the template or an observed collection changes.
    /// </summary>
    public class RepeaterView<T> : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<T>), typeof(RepeaterView<T>), null,
            propertyChanged: (bindable, oldValue, newValue) => ((RepeaterView<T>)bindable).OnItemsSourceChanged(oldValue as INotifyCollectionChanged, newValue as INotifyCollectionChanged));

        /// <summary>
        /// A plain CLR property, not bindable: it can be set but not bound, and every set rebuilds,
        /// even with the same template.
        /// </summary>
        DataTemplate _itemTemplate;

        public IEnumerable<T> ItemsSource
        {
            get { return (IEnumerable<T>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return _itemTemplate; }
            set
            {
                _itemTemplate = value;
                Rebuild();
            }
        }

        void OnItemsSourceChanged(INotifyCollectionChanged oldSource, INotifyCollectionChanged newSource)
        {
            if (oldSource != null)
            {
                // Unsubscribing keeps a collection that is no longer the source from rebuilding
                // this view.
                oldSource.CollectionChanged -= OnCollectionChanged;
            }
            if (newSource != null)
            {
                newSource.CollectionChanged += OnCollectionChanged;
            }
            Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        void Rebuild()
        {
            // Clearing first means a null source or template leaves the stack empty.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                // Content that is neither a ViewCell nor a View, such as a TextCell, gives null
                // and that item is skipped, so three items can give fewer than three children.
                var view = content is ViewCell ? ((ViewCell)content).View : content as View;
                if (view != null)
                {
                    view.BindingContext = item;
                    Children.Add(view);
                }
            }
        }
    }

    /// <summary>
    /// Fixes T to object; IEnumerable is covariant, so a list of any reference type can be its
    /// source.
    /// </summary>
    public class SelbetraRepeaterView : RepeaterView<object>
    {
    }
}
