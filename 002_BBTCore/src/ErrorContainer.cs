/*
 * Holds at most one error object per type. Entries are keyed by the generic type argument given to
 * Set, not by the object's runtime type. Set replaces any earlier entry for that key, Get returns
 * it cast back, and HasAnyError and HasErrorOf report what is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    /// <summary>
    /// エラーを格納するコンテナクラス
    /// </summary>
    public class ErrorContainer
    {
        private Dictionary<Type, BaseError> container = new Dictionary<Type, BaseError>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ErrorContainer()
        {
        }

        /// <summary>
        /// 指定したエラー情報をセットする。
        /// </summary>
        /// <typeparam name="T">エラー情報の型</typeparam>
        /// <param name="value">エラー情報</param>
        public void Set<T>(T value) where T : BaseError
        {
            // Set<BaseError>(x) files x under BaseError even when x is a subclass, so Get of that
            // subclass will not find it.
            Type type = typeof(T);
            if (container.ContainsKey(type))
            {
                container[type] = value;
            }
            else
            {
                container.Add(type, value);
            }
        }

        /// <summary>
        /// 指定した型のエラー情報を取得する。
        /// </summary>
        /// <typeparam name="T">取得したいエラー情報の型</typeparam>
        /// <returns>エラー情報が存在する場合は指定型のインスタンス、存在しない場合はnull</returns>
        public T Get<T>() where T : BaseError
        {
            Type type = typeof(T);
            if (container.ContainsKey(type))
            {
                return (T) container[type];
            }

            return default(T);
        }

        /// <summary>
        /// 何かしらのエラーを保持しているかどうか
        /// </summary>
        /// <returns>true:何かしらのエラーを保持している、false:エラーなし</returns>
        public bool HasAnyError()
        {
            return container.Count != 0;
        }

        /// <summary>
        /// 指定した型のエラーを保持しているかどうか
        /// </summary>
        /// <typeparam name="T">エラーのクラス型</typeparam>
        /// <returns>true:指定した型のエラーを持っている、false:持っていない</returns>
        public bool HasErrorOf<T>() where T : BaseError {

            if (!HasAnyError())
            {
                return false;
            }
            
            // Unlike Get, this compares each stored object's exact runtime type, so a subclass
            // instance does not count for its base type. A stored null would throw here.
            int count = container.Where(kv => kv.Value.GetType() == typeof(T)).Count();

            return count > 0;
        }

        /// <summary>
        /// 文字列化する。デバッグ用。
        /// </summary>
        /// <returns>文字列化されたエラーコンテナ</returns>
        public override string ToString()
        {
            // Interpolating the dictionary prints its type name, not its entries.
            return $"[ErrorContainer]{container}";
        }

        /// <summary>
        /// Exposes the live dictionary, so edits made through it change this container.
        /// </summary>
        public Dictionary<Type, BaseError> DbgContainer => container;
    }
}
