using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// The items of a summary list, seen in Sort order (insertion order when Sort is null). Changed
    /// is raised after each change, or once when the last DeferRefresh token is disposed.
    /// </summary>
    public class SummaryItemCollection<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();
        private List<T> _sorted = new List<T>();
        private Comparison<T> _sort;
        private int _deferDepth;

        /// <summary>
        /// Raised when the items or their order changed.
        /// </summary>
        public event EventHandler Changed;

        public Comparison<T> Sort
        {
            get { return _sort; }
            set
            {
                _sort = value;
                Refresh();
            }
        }

        public int Count
        {
            get { return _sorted.Count; }
        }

        /// <summary>
        /// The item at a place in Sort order.
        /// </summary>
        public T this[int index]
        {
            get { return _sorted[index]; }
        }

        public void Add(T item)
        {
            _items.Add(item);
            Refresh();
        }

        public void Clear()
        {
            _items.Clear();
            Refresh();
        }

        /// <summary>
        /// Holds back Changed until the returned token is disposed, so a batch redraws once.
        /// </summary>
        public IDisposable DeferRefresh()
        {
            _deferDepth++;
            return new DeferToken(this);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _sorted.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Refresh()
        {
            if (_deferDepth > 0)
            {
                return;
            }
            // OrderBy is a stable sort, so equal items keep their insertion order.
            _sorted = _sort == null ? _items.ToList() : _items.OrderBy(i => i, Comparer<T>.Create(_sort)).ToList();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Ends one DeferRefresh; the last one refreshes.
        /// </summary>
        private class DeferToken : IDisposable
        {
            private SummaryItemCollection<T> _owner;

            public DeferToken(SummaryItemCollection<T> owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                if (_owner != null)
                {
                    _owner._deferDepth--;
                    _owner.Refresh();
                    _owner = null;
                }
            }
        }
    }
}
