using System.Collections.Generic;

namespace GalnoLor.Mobile.Helper
{
    /// <summary>
    /// An ObservableCollection that carries a Key of type K and is filled at construction from a
    /// sequence of T.
    /// </summary>
    public class Grouping<K, T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        /// <summary>
        /// Konstruktör
        /// </summary>
        public Grouping(K key, System.Collections.Generic.IEnumerable<T> items)
        {
            Key = key;
            foreach (var item in items)
            {
                // Adding through Items rather than Add fills the collection without raising a
                // change notification for each item.
                this.Items.Add(item);
            }
        }

        /// <summary>
        /// Key
        /// </summary>
        public K Key { get; set; }
    }
}
