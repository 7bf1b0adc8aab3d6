/*
 * Keeps a weekly night set back schedule as a flat list of hour cells together with one set back
 * temperature, which starts at 5.0. The boolean constructor either leaves the list empty or fills
 * it with a standard week. Copying rebuilds the list from per-cell clones. Equality walks the two
 * lists position by position and then compares the temperature. Ordering looks at the temperature
 * alone, so schedules can order as equal while Equals reports them as different.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// Night Set Back リストビューモデル
    /// </summary>
    [Serializable]
    public class NightSetBackSettingEntity : ModelBase, ICloneable, IComparable, IComparable<NightSetBackSettingEntity>, IEquatable<NightSetBackSettingEntity>
    {
        /// <summary>
        /// NightSetBack データリスト
        /// </summary>
        [XmlArray("NightSetBack")]
        [XmlArrayItem("SetBack")]
        public List<NightSetBackListEntity> NightSetBackList { get; set; }

        /// <summary>
        /// Night Set Back 温度
        /// </summary>
        public double NightSetBackTemperature { get; set; } = 5.0;

        #region[Model処理]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NightSetBackSettingEntity()
            : this(false)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NightSetBackSettingEntity(bool initial)
        {

            // This matches the property initializer, so every instance starts at 5.0 whichever
            // constructor runs.
            this.NightSetBackTemperature = 5.0;
            // The list exists after either constructor. The copy routine relies on this when it
            // adds to the list, and Equals relies on it when it reads Count.
            this.NightSetBackList = new List<NightSetBackListEntity>(); // リストビュー

            //　データを作成する
            if (initial)
            {
                // The loop steps through the weekdays by enum increment, from Sunday (0) to
                // Saturday (6). Each day gets 7 + 15 + 2 = 24 cells in hour order, 168 in all. The
                // week is laid out with Sunday hour 0 first and Saturday hour 23 last.
                for (DayOfWeek i = DayOfWeek.Sunday; i <= DayOfWeek.Saturday; i++)
                {

                    // 00:00～06:59 NSB on
                    for (int j = 0; j <= 6; j++)
                    {
                        var lst = new NightSetBackListEntity
                        {
                            SpecifiedTime = j,
                            SpecifiedDay = i,
                            NightSetBack = NightSetBackTypes.On,
                        };
                        this.NightSetBackList.Add(lst);
                    }

                    // 07:00～21:59 NSB off
                    for (int j = 7; j <= 21; j++)
                    {
                        var lst = new NightSetBackListEntity
                        {
                            SpecifiedTime = j,
                            SpecifiedDay = i,
                            NightSetBack = NightSetBackTypes.None,
                        };
                        this.NightSetBackList.Add(lst);
                    }

                    // 22:00～23:59 NSB on
                    for (int j = 22; j <= 23; j++)
                    {
                        var lst = new NightSetBackListEntity
                        {
                            SpecifiedTime = j,
                            SpecifiedDay = i,
                            NightSetBack = NightSetBackTypes.On,
                        };
                        this.NightSetBackList.Add(lst);
                    }
                }
            }
        }

        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public NightSetBackSettingEntity Clone()
        {
            return (NightSetBackSettingEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        protected object CloneableClone()
        {
            // The parameterless constructor passes false, so the copy starts with an empty list.
            // It then receives exactly this instance's cells rather than the 168 defaults.
            var setting = new NightSetBackSettingEntity()
            {
                NightSetBackTemperature = this.NightSetBackTemperature,
            };

            foreach (var item in this.NightSetBackList)
            {
                // Each cell is cloned, so editing a cell in the copy leaves the source untouched.
                // The order is kept, and that keeps the copy equal to the source under the
                // index-by-index Equals.
                setting.NightSetBackList.Add(item.Clone());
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

        #region[比較処理]
        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="obj">比較先の数値</param>
        /// <returns>値</returns>
        public int CompareTo(object obj)
        {
            // A null argument fails the type test and surfaces as ArgumentException.
            if (!(obj is NightSetBackSettingEntity)) throw new ArgumentException("obj");

            return this.CompareTo((NightSetBackSettingEntity)obj);
        }

        /// <summary>
        /// 比較メソッド
        /// </summary>
        /// <param name="other">比較先の数値</param>
        /// <returns>true：一致 false:不一致</returns>
        public int CompareTo(NightSetBackSettingEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");


            // Ordering uses only the temperature. Two schedules with different cells but the same
            // temperature compare as 0.
            return this.NightSetBackTemperature.CompareTo(other.NightSetBackTemperature);
        }


        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="obj">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is NightSetBackSettingEntity)) return false;
            return this.Equals((NightSetBackSettingEntity)obj);
        }

        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="other">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public bool Equals(NightSetBackSettingEntity other)
        {
            if (other == null) return false;

            // If the counts differ, the test ends at once. Otherwise cells are matched by index,
            // so the same cells in a different order make the schedules unequal.
            if (this.NightSetBackList.Count == other.NightSetBackList.Count)
            {
                for (int i = 0; i <= this.NightSetBackList.Count - 1; i++)
                {
                    if (!this.NightSetBackList[i].Equals(other.NightSetBackList[i])) return false;
                }
            }
            else
            {
                return false;
            }

            // This is reached only after every cell has matched. double.Equals also treats two NaN
            // values as equal.
            return this.NightSetBackTemperature.Equals(other.NightSetBackTemperature);
        }

        /// <summary>
        /// ハッシュコード生成メソッド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // The hash uses only the temperature and the cell count. Both match whenever Equals is
            // true, so equal schedules hash alike. Changing a single cell's type leaves the hash
            // unchanged.
            return
                this.NightSetBackTemperature.GetHashCode() ^
                this.NightSetBackList.Count.GetHashCode();
        }


        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator ==(NightSetBackSettingEntity x, NightSetBackSettingEntity y)
        {
            // The object casts give a reference null test without re-entering this operator.
            if ((object)x == null) return (object)y == null;
            return x.Equals(y);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator !=(NightSetBackSettingEntity x, NightSetBackSettingEntity y)
        {
            // Defined as the negation of ==, so the two operators stay in step.
            return !(x == y);
        }
        #endregion
    }
}
