/*
 * Marks whether a given weekday and hour slot runs, and orders such slots so that lists of them
 * sort by weekday first and time number second.
 */
using System;
using System.ComponentModel;

namespace ValriNex.Models
{
    /// <summary>
    /// 実行する自由設定の時間のエンティティクラスです
    /// </summary>
    public class RunInformationEntity : IComparable, IComparable<RunInformationEntity>
    {
        #region コンストラクタ
        /// <summary>
        /// 時間を使用するチェックボックスを保持するためのクラスです
        /// </summary>
        public RunInformationEntity() { }
        /// <summary>
        /// 時間を使用するチェックボックスを保持するためのクラスです
        /// </summary>
        /// <param name="specifiedDay">曜日</param>
        /// <param name="specifiedTime">時刻番号(0-6,1-7:0ｰ23時)</param>
        public RunInformationEntity(System.DayOfWeek specifiedDay, int specifiedTime)
        {
            SpecifiedDay = specifiedDay;
            SpecifiedTime = specifiedTime;
        }
        #endregion

        /// <summary>
        /// 曜日
        /// </summary>
        public System.DayOfWeek SpecifiedDay { get; set; }

        /// <summary>
        /// 時刻番号(0-6,1-7:0ｰ23時)
        /// </summary>
        public int SpecifiedTime { get; set; }

        /// <summary>
        /// 運転選択
        /// </summary>
        [DefaultValue(RunTypes.NotRun)]
        public RunTypes Run { get; set; }

        /// <summary>
        /// 比較処理
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Any other type throws ArgumentException instead of being ordered. A null argument
            // does too, because null is not a RunInformationEntity.
            if (obj is RunInformationEntity other)
                return CompareTo(other);
            throw new ArgumentException(nameof(obj));
        }

        /// <summary>
        /// 比較処理(曜日、時刻番号の順)
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(RunInformationEntity other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            // Compares DayOfWeek by its numeric value, where Sunday is 0 and Saturday is 6, so
            // Sunday slots sort first. Example: (Monday, 5) against (Sunday, 20) compares 1 with 0
            // and gives a positive result before the times are checked.
            int dayResult = Convert.ToInt32(SpecifiedDay).CompareTo(Convert.ToInt32(other.SpecifiedDay));
            if (dayResult != 0)
                return dayResult;
            // On the same day, the smaller SpecifiedTime sorts first.
            return SpecifiedTime.CompareTo(other.SpecifiedTime);
        }
    }
}
