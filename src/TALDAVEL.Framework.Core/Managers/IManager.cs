using System;
using System.Collections.Generic;

namespace TALDAVEL.Framework.Core.Managers
{
    /// <summary>
    /// 项管理器接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IManager<T>: IDisposable
    {
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="item"></param>
        void Add(T item);

        /// <summary>
        /// Appends every item of the collection in its enumeration order, after the existing items.
        /// </summary>
        void AddRange(IEnumerable<T> collection);

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        void Insert(int index, T item);

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="item"></param>
        void Remove(T item);

        /// <summary>
        /// 移除满足条件的项
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        int RemoveAll(Predicate<T> match);

        /// <summary>
        /// 清空
        /// </summary>
        void Clear();

        /// <summary>
        /// 获取所有项
        /// </summary>
        /// <returns></returns>
        IEnumerable<T> GetAll();

        /// <summary>
        /// 获取管理的数量
        /// </summary>
        /// <returns></returns>
        int GetCount();

        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        T Find(Predicate<T> match);

        /// <summary>
        /// 查找所有满足条件的项
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        List<T> FindAll(Predicate<T> match);

        /// <summary>
        /// 下标访问
        /// </summary>
        T this[int index]
        {
            // The setter replaces the item at an existing index and cannot append. Find returns
            // default(T) when nothing matches, so for reference types a miss and a stored null
            // look the same.
            get;
            set;
        }

        /// <summary>
        /// 项的出现位置
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        int IndexOf(T item);
    }
}
