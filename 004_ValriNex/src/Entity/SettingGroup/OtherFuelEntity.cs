/*
 * Bundles one settings object for each of six energy sources: electricity, gas, oil, wood, coal
 * and wood pellets. Each one is created when the bundle is constructed. Copying clones each source
 * in turn. Equality and hashing combine the six sources' own Equals and GetHashCode, so what
 * counts as matching fuel settings is decided by those types.
 */
using System;
using System.Xml.Serialization;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// 電気以外燃料管理クラス
    /// </summary>
    [Serializable()]
    [XmlRoot]
    public class OtherFuelEntity : ICloneable, IEquatable<OtherFuelEntity>
    {
        /// <summary>
        /// 電気エネルギー
        /// </summary>
        public ElectricityEnergyEntity Electricity { get; set; } = new ElectricityEnergyEntity();

        /// <summary>
        /// ガスエネルギー
        /// </summary>
        public GasEnergyEntity Gas { get; set; } = new GasEnergyEntity();

        /// <summary>
        /// オイルエネルギー
        /// </summary>
        public OilEnergyEntity Oil { get; set; } = new OilEnergyEntity();

        /// <summary>
        /// 木質エネルギー
        /// </summary>
        public WoodEnergyEntity Wood { get; set; } = new WoodEnergyEntity();

        /// <summary>
        /// 石炭エネルギー
        /// </summary>
        public CoalEnergyEntity Coal { get; set; } = new CoalEnergyEntity();

        /// <summary>
        /// ペレットエネルギー
        /// </summary>
        public WoodPelletsEnergyEntity WoodPellets { get; set; } = new WoodPelletsEnergyEntity();

        #region[Model処理]
        /// <summary>
        /// 複製メソッド
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        public OtherFuelEntity Clone()
        {
            // This is a typed wrapper; the cast always succeeds because the routine builds an
            // OtherFuelEntity.
            return (OtherFuelEntity)this.CloneableClone();
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        private object CloneableClone()
        {
            // Each source is copied through its own Clone. That method is used as returning
            // object, so the result is cast back to the source's concrete type before it is
            // stored.
            return new OtherFuelEntity()
            {
                Electricity = (ElectricityEnergyEntity)this.Electricity.Clone(),
                Gas = (GasEnergyEntity)this.Gas.Clone(),
                Oil = (OilEnergyEntity)this.Oil.Clone(),
                Wood = (WoodEnergyEntity)this.Wood.Clone(),
                Coal = (CoalEnergyEntity)this.Coal.Clone(),
                WoodPellets = (WoodPelletsEnergyEntity)this.WoodPellets.Clone(),
            };
        }

        /// <summary>
        /// 複製
        /// </summary>
        /// <returns>複製されたオブジェクト</returns>
        object ICloneable.Clone()
        {
            // ICloneable callers reach the same copy routine as the typed Clone.
            return this.CloneableClone();
        }


        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="obj">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an OtherFuelEntity, including null, is simply unequal.
            if (!(obj is OtherFuelEntity)) return false;
            return this.Equals((OtherFuelEntity)obj);
        }

        /// <summary>
        /// 等価比較メソッド
        /// </summary>
        /// <param name="other">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public bool Equals(OtherFuelEntity other)
        {
            // This == is the overloaded operator. For a non-null argument it calls Equals(null),
            // which comes back here with null and returns false.
            if (other == null) return false;

            // The && chain stops at the first source that differs, checking in the order
            // electricity, gas, oil, wood, coal, pellets. All six must match.
            return
                this.Electricity.Equals(other.Electricity) &&
                this.Gas.Equals(other.Gas) &&
                this.Oil.Equals(other.Oil) &&
                this.Wood.Equals(other.Wood) &&
                this.Coal.Equals(other.Coal) &&
                this.WoodPellets.Equals(other.WoodPellets);
        }

        /// <summary>
        /// ハッシュコード生成メソッド
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // The hash is the XOR of the six source hashes. Equal bundles hash alike as long as
            // each source type keeps its own Equals and GetHashCode consistent.
            return
                 Electricity.GetHashCode() ^
                 Gas.GetHashCode() ^
                 Oil.GetHashCode() ^
                 Wood.GetHashCode() ^
                 Coal.GetHashCode() ^
                 WoodPellets.GetHashCode();
        }

        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator ==(OtherFuelEntity x, OtherFuelEntity y)
        {
            // The object casts make this a reference null test. Without them, the line would call
            // this operator again.
            if ((object)x == null) return (object)y == null;
            return x.Equals(y);
        }

        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="x">比較元のデータ</param>
        /// <param name="y">比較先のデータ</param>
        /// <returns>true：一致 false：不一致</returns>
        public static bool operator !=(OtherFuelEntity x, OtherFuelEntity y)
        {
            // Defined as the negation of ==, so the two operators stay in step.
            return !(x == y);
        }



        #endregion

    }
}
