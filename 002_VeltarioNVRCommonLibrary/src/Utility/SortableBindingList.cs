using System.Collections.Generic;
using System.ComponentModel;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// A BindingList that a DataGridView can sort by a column: the items are ordered by the value of the
    /// column's property.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return _isSorted; } }
        protected override ListSortDirection SortDirectionCore { get { return _sortDirection; } }
        protected override PropertyDescriptor SortPropertyCore { get { return _sortProperty; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = new List<T>(Items);
            Comparer<object> comparer = Comparer<object>.Default;
            items.Sort(delegate(T x, T y)
            {
                int result = comparer.Compare(prop.GetValue(x), prop.GetValue(y));
                return direction == ListSortDirection.Ascending ? result : -result;
            });
            Items.Clear();
            foreach (T item in items)
                Items.Add(item);
            _isSorted = true;
            _sortDirection = direction;
            _sortProperty = prop;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
            _sortProperty = null;
        }
    }
}
