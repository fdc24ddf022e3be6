/*
 * Sorts a bindable list by one property. The items are copied out and ordered by SorterEx, which
 * compares each item's property value as case-insensitive text. The list is then cleared and the
 * items are added back in the new order. One sorter instance is shared, and its property and
 * direction are set before every sort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace XMLocalize
{
    public class BindingListEx<T> : BindingList<T>
    {
        private SorterEx<T> m_Sorter = new SorterEx<T>();
        private bool _SupportsSortingCore = true;
        protected override bool SupportsSortingCore
        {
            get
            {
                return _SupportsSortingCore;
            }
        }
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> ListToSort = new List<T>();
            T[] ItemArray = new T[this.Count];

            this.CopyTo(ItemArray, 0);

            foreach (T item in ItemArray)
            {
                ListToSort.Add(item);
            }

            // These are set on the shared sorter before sorting, since Compare reads them on every
            // call.
            m_Sorter.PropertyToSortOn = prop;
            m_Sorter.Direction = direction;

            ListToSort.Sort(m_Sorter);

            // Clear and each later Add go through BindingList, so bound views get list-changed
            // events for the reset and every item.
            this.Clear();

            foreach (T item in ListToSort)
            {
                this.Add(item);
            }
        }

        public void Sort(PropertyDescriptor prop, ListSortDirection direction)
        {
            ApplySortCore(prop, direction);
        }
    }

    public class SorterEx<T> : IComparer<T>
    {
        private System.Collections.CaseInsensitiveComparer ObjectCompare;

        private ListSortDirection m_Direction;
        private PropertyDescriptor m_PropertyToSortOn;

        public SorterEx()
        {
            ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        }

        public ListSortDirection Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }
        public PropertyDescriptor PropertyToSortOn
        {
            get { return m_PropertyToSortOn; }
            set { m_PropertyToSortOn = value; }
        }
        public int Compare(T itemX, T itemY)
        {
            // Values become strings, so numbers compare as text: 10 sorts before 9 because "1"
            // precedes "9". A null value becomes an empty string and sorts first when ascending.
            string ItemXValue = Convert.ToString(m_PropertyToSortOn.GetValue(itemX));
            string ItemYValue = Convert.ToString(m_PropertyToSortOn.GetValue(itemY));

            int rel = ObjectCompare.Compare(ItemXValue, ItemYValue);

            if (m_Direction == ListSortDirection.Ascending)
            {
                return rel;
            }
            else
            {
                // Descending just negates the ascending result.
                return -rel;
            }
        }
    }
}
