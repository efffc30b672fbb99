/*
 * Holds a list of network objects whose backing list only grows, with Length marking how many
 * leading items are live. GetOrCreate and deserializing reuse existing items and append only at
 * the end, while clearing resets Length and clears items, keeping them for later reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torderia.Messaging.IO;

namespace Torderia.Messaging {
    public class NetCollection<T> : NetObject, INetCollectionExtender<T>, IEnumerable<T> where T : NetObject, new() {
        #region Properties

        /// <summary>
        /// Items past Length stay in the list for reuse.
        /// </summary>
        public int Length { get; private set; }
        private readonly List<T> _list;

        public T this[int index] {
            get {
                if (Length <= index) throw new IndexOutOfRangeException();
                return _list[index];
            }
        }

        #endregion

        #region Constructors

        public NetCollection() {
            _list = new List<T>();
            Length = 0;
        }

        #endregion

        #region IEnumerator

        public IEnumerator<T> GetEnumerator() {
            // Take(Length) hides retained items beyond Length.
            return _list.Take(Length).GetEnumerator();
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion

        #region INetCollectionExtender

        /// <summary>
        /// Index may be at most the list's Count, where a new item is appended. Length becomes
        /// index + 1, which can shrink it: with 3 items, GetOrCreate(1) sets Length to 2.
        /// </summary>
        T INetCollectionExtender<T>.GetOrCreate(int index) {
            if (_list.Count < index) {
                throw new IndexOutOfRangeException();
            }

            if (_list.Count == index) {
                _list.Add(new T());
            }

            Length = index + 1;

            return _list[index];
        }

        #endregion

        #region NetObject Overrides

        protected override void OnSerialize(TinyNetWriter writer) {
            writer.Write(Length);

            for (int i = 0; i < Length; i++) {
                _list[i].Serialize(writer);
            }
        }

        protected override void OnDeserialize(TinyNetReader reader) {
            var l = reader.ReadInt();
            if (l < 0) {
                throw new IndexOutOfRangeException();
            }
            // Ascending indices keep each one at most the list's Count, so GetOrCreate never
            // throws here.
            for (int i = 0; i < l; i++) {
                ((INetCollectionExtender<T>)this).GetOrCreate(i).Deserialize(reader);
            }
            // Needed when l is zero, since the loop then leaves Length unchanged.
            Length = l;
        }

        protected override void OnClear() {
            Length = 0;
            foreach (var item in _list) {
                item.Clear();
            }
        }

        #endregion
    }
}
