/*
 * An observable collection tagged with a key, filled once at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RalleLia.Components
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            // Adding to Items directly skips change notifications during the initial fill.
            foreach (var item in items)
                this.Items.Add(item);
        }

        public K Key { get; private set; }
    }
}
