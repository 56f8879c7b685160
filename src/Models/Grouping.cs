/*
 * An observable collection tagged with a key; the constructor copies the given items in, and the
 * key cannot be set from outside afterward.
 */
using System.Collections;
using System.Collections.Generic;

namespace RalleLia.Models
{
	public class Grouping<TK, T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public TK Key { get; private set; }

        public Grouping(TK key, IEnumerable<T> items)
        {
            Key = key;
            // Adding through Items skips change notifications, which happens here before anything
            // can subscribe.
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
