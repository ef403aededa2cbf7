/*
 * Keeps items in one private list and forwards each IManager operation to it, so derived managers
 * share an ordered store that allows duplicates and null entries where T permits them. The
 * mutating members are virtual so a subclass can hook adds, inserts, removals and disposal;
 * lookups and the indexer are not.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TALDAVEL.Framework.Core.Managers
{
    /// <summary>
    /// 抽象管理器基类，用于创建和销毁、以及维护对象项集合
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AbstractManager<T>: IManager<T>
    {
        private readonly List<T> _list = new List<T>();

        public virtual void Add(T item)
        {
            this._list.Add(item);
        }

        public virtual void AddRange(IEnumerable<T> collection)
        {
            this._list.AddRange(collection);
        }

        public virtual void Insert(int index, T item)
        {
            this._list.Insert(index, item);
        }

        /// <summary>
        /// Removes only the first equal item; an absent item is ignored.
        /// </summary>
        public virtual void Remove(T item)
        {
            this._list.Remove(item);
        }

        public virtual int RemoveAll(Predicate<T> match)
        {
            return this._list.RemoveAll(match);
        }

        public virtual void Clear()
        {
            this._list.Clear();
        }

        public T this[int index]
        {
            get
            {
                return this._list[index];
            }
            set
            {
                this._list[index] = value;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so later changes show through and changing the
        /// manager while enumerating throws.
        /// </summary>
        public IEnumerable<T> GetAll()
        {
            return this._list;
        }

        public int GetCount()
        {
            return this._list.Count;
        }

        public T Find(Predicate<T> match)
        {
            return _list.Find(match);
        }

        public List<T> FindAll(Predicate<T> match)
        {
            return _list.FindAll(match);
        }

        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        /// <summary>
        /// Only empties the list; the items are not disposed and the manager stays usable.
        /// </summary>
        public virtual void Dispose()
        {
            if (this._list != null)
            {
                this._list.Clear();
            }
        }
    }
}
