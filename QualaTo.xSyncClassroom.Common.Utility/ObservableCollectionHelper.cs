using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// Edits of the bound lists. Every change is made on the same collection, so the views bound
    /// to it keep their collection.
    /// </summary>
    public static class ObservableCollectionHelper
    {
        public static void OnAddItem<T>(ObservableCollection<T> list, T item)
        {
            list.Add(item);
        }

        public static void OnRemoveItem<T>(ObservableCollection<T> list, T item)
        {
            list.Remove(item);
        }

        public static void OnRemoveAllItem<T>(ObservableCollection<T> list)
        {
            list.Clear();
        }

        /// <summary>
        /// The item is in the list.
        /// </summary>
        public static bool CanRemoveItem<T>(ObservableCollection<T> list, T item)
        {
            return item != null && list.Contains(item);
        }

        /// <summary>
        /// The list has items.
        /// </summary>
        public static bool CanRemoveAllItem<T>(ObservableCollection<T> list)
        {
            return list.Count > 0;
        }

        /// <summary>
        /// Swaps the item with the one before it.
        /// </summary>
        public static void OnMoveItemUp<T>(ObservableCollection<T> list, T item)
        {
            if (CanMoveItemUp(list, item))
            {
                int index = list.IndexOf(item);
                list.Move(index, index - 1);
            }
        }

        /// <summary>
        /// Swaps the item with the one after it.
        /// </summary>
        public static void OnMoveItemDown<T>(ObservableCollection<T> list, T item)
        {
            if (CanMoveItemDown(list, item))
            {
                int index = list.IndexOf(item);
                list.Move(index, index + 1);
            }
        }

        /// <summary>
        /// False for the first item, a null item or one not in the list.
        /// </summary>
        public static bool CanMoveItemUp<T>(ObservableCollection<T> list, T item)
        {
            return item != null && list.IndexOf(item) > 0;
        }

        /// <summary>
        /// False for the last item, a null item or one not in the list.
        /// </summary>
        public static bool CanMoveItemDown<T>(ObservableCollection<T> list, T item)
        {
            if (item == null)
            {
                return false;
            }

            int index = list.IndexOf(item);
            return index >= 0 && index < list.Count - 1;
        }

        /// <summary>
        /// Sorts the list in place by the key, ascending.
        /// </summary>
        public static void OnOrderBy<T, TKey>(ObservableCollection<T> list, Func<T, TKey> keySelector)
        {
            Reorder(list, list.OrderBy(keySelector).ToList());
        }

        /// <summary>
        /// Sorts the list in place by the key, descending.
        /// </summary>
        public static void OnOrderByDescending<T, TKey>(ObservableCollection<T> list, Func<T, TKey> keySelector)
        {
            Reorder(list, list.OrderByDescending(keySelector).ToList());
        }

        /// <summary>
        /// The list has at least two items.
        /// </summary>
        public static bool CanOrderBy<T>(ObservableCollection<T> list)
        {
            return list.Count >= 2;
        }

        /// <summary>
        /// The list has at least two items.
        /// </summary>
        public static bool CanOrderByDescending<T>(ObservableCollection<T> list)
        {
            return list.Count >= 2;
        }

        private static void Reorder<T>(ObservableCollection<T> list, List<T> sorted)
        {
            for (int i = 0; i < sorted.Count; i++)
            {
                // Items before i are already in place, so the search starts at i.
                int index = i;
                while (!EqualityComparer<T>.Default.Equals(list[index], sorted[i]))
                {
                    index++;
                }
                if (index != i)
                {
                    list.Move(index, i);
                }
            }
        }
    }
}
