/*
 * Adds foreach-style iteration with or without a running index, and an emptiness test that treats
 * null as empty. It also adds index lookups that return a default value instead of throwing when
 * the index is negative or past the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValriNex.Extensions
{
    public static class EnumerableExtensions
    {
        // foreachのLINQ版
        public static void Iterate<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// foreach処理(index付与)
        /// </summary>
        public static void Iterate<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            // The index starts at 0 and counts items in enumeration order.
            foreach (var item in source.Select((x, i) => new { Value = x, Index = i }))
            {
                action(item.Value, item.Index);
            }
        }

        // NULL もしくは 空のシーケンス
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            // NULLチェック後にコレクションが空でないか
            return !(source?.Any() ?? false);
        }

        // 不明なインデックスへの安全なアクセス
        public static T GetIndexItem<T>(this IEnumerable<T> source, int index, T defaultValue = default(T))
        {
            // A negative index would make Skip return the whole sequence, so it is rejected first.
            if (index < 0)
            {
                return defaultValue;
            }
            // 事前にスキップする
            var targetItems = source.Skip(index);
            // シーケンス空でないかを確認 または 指定要素が存在するかを確認
            if (!targetItems.Any())
            {
                // Skipping past the end yields an empty sequence: for three items, index 3 returns
                // defaultValue.
                return defaultValue;
            }
            // 取得
            // もはや取得できる事は分かっているので後は既定値に変換して返すだけ
            return targetItems.FirstOrDefault();
        }

        // 型はわからないが安全に配列からアクセスしたい場合はこのメソッドを適応する
        public static T GetIndexItem<T>(this T[] source, int index, T defaultValue = default(T))
        {
            // The array overload checks bounds directly instead of enumerating, so index 2 of a
            // two-element array returns defaultValue.
            if (index >= 0)
            {
                if (source.Length <= index)
                {
                    return defaultValue;
                }
                return source[index];
            }
            return defaultValue;
        }
    }
}
