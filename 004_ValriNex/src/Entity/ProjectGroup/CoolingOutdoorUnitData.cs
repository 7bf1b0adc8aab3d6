/*
 * Holds an outdoor unit's cooling figures, EER, SEER and silent-mode sound pressure and power, on
 * top of the rated and seasonal values inherited from AbstractOutdoorUnitData. It copies itself
 * through one shared method, whether called through the typed Clone or through ICloneable.
 */
using System;
using System.ComponentModel;

namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>室外機自動選定(冷房)機データを管理するエンティティクラス</summary>
    public class CoolingOutdoorUnitData : AbstractOutdoorUnitData, ICloneable
    {
        #region プロパティ

        /// <summary>COPかEER用の係数を取得する、設定する</summary>
        /// <remarks>制御の為、補正係数以外を触れてはいけない</remarks>
        [DefaultValue(0.0)]
        public double EER { get; set; } = 0.0;

        /// <summary>通年エネルギー消費効率を取得する</summary>
        [DefaultValue(0.0)]
        public double SEER { get; set; } = 0.0;

        /// <summary>静音モード時の音圧レベルを取得する</summary>
        public double SilentModePressure { get; set; } = 0.0;

        /// <summary>静音モード時の音響パワーを取得する</summary>
        public double SilentModePower { get; set; } = 0.0;
        #endregion

        #region コピー


        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピーの値</returns>
        public CoolingOutdoorUnitData Clone()
        {
            // The cast always succeeds because MemberwiseClone returns an object of the runtime
            // type. Every field here and in AbstractOutdoorUnitData is a double, so the shallow
            // copy shares no mutable state with the source.
            return (CoolingOutdoorUnitData)CloneableClone();
        }


        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        /// <returns>object コピー</returns>
        protected object CloneableClone()
        {
            //新しいインスタンスを作成
            return this.MemberwiseClone();
        }



        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            // This explicit implementation lets code holding only an ICloneable get the same copy
            // as the typed Clone, typed as object.
            return CloneableClone();
        }
        #endregion
    }
}
