/*
 * A list of setting entities that can look up an entry by its setting number. It can also produce
 * a copy in which each entity is cloned in order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValriNex.Entity.SettingGroup
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// 設定データコレクションクラス
    /// </summary>
    [Serializable]
    public class SettingCollection : List<SettingEntity>, ICloneable
    {
        /// <summary>
        /// 指定のものを返す
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>設定</returns>
        public SettingEntity GetSettingEntity(SettingEntity key)
        {
            // This is a linear search on SettingNo alone. With duplicate numbers, the first match
            // in list order wins. Null is returned when nothing matches, including on an empty
            // list. A null key is dereferenced at the first item, so it throws only when the list
            // is not empty.
            foreach (var item in this)
            {
                if (item.SettingNo == key.SettingNo)
                {
                    return item;
                }
            }

            return null;
        }
        #region[Model処理]
        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public SettingCollection Clone()
        {
            return (SettingCollection)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // The copy starts as an empty collection and is filled in the same order as this one.
            SettingCollection setting = new SettingCollection();


            foreach (var item in this)
            {
                // Each entity is copied through SettingEntity.Clone, which builds a new entity
                // with cloned nested settings, so editing an entry in the copy does not change
                // this collection.
                setting.Add(item.Clone());
            }

            return setting;
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }
        #endregion
    }
}
