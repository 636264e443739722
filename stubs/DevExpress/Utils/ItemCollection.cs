// Part of the DevExpress stand-in: the item collections of its controls (ribbon pages, groups,
// item links, grid columns, views, repository items, combo box items), with AddRange as the
// designers call it and a Changed notice for the control that shows the items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public class ItemCollection<T> : Collection<T>
    {
        internal event Action Changed;

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Items.Add(item);
            }
            Changed?.Invoke();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }
}
