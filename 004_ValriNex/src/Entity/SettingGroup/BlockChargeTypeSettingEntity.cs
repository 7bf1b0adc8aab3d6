#region Using

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ValriNex.Extensions;
using ValriNex.Models;

#endregion

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// ブロックチャージの設定を定義するクラスです。
    /// </summary>
    public class BlockChargeTypeSettingEntity : ModelBase, ICloneable, IComparable, IComparable<BlockChargeTypeSettingEntity>, IEquatable<BlockChargeTypeSettingEntity>
    {
        /// <summary>
        /// 利用するか否かを取得または設定します。
        /// </summary>
        [XmlAttribute("Use")]
        public bool UseCheck { get; set; }
        /// <summary>
        /// 設定している料金区分を取得または設定します。
        /// </summary>
        public PeriodTypes Period { get; set; }
        [XmlArray("QuantityConsumedAccount")]
        [XmlArrayItem("AccountCost")]
        public List<QuantityConsumedAccountEntity> QuantityConsumedAccountList { get; set; }
        private QuantityConsumedAccountEntity targetAccount = new QuantityConsumedAccountEntity();
        public BlockChargeTypeSettingEntity()
        {
            this.UseCheck = false;
            this.Period = PeriodTypes.BiMonthly;
            this.QuantityConsumedAccountList = new List<QuantityConsumedAccountEntity>();
        }

        public bool Add(QuantityConsumedAccountEntity account)
        {
            try
            {
                this.QuantityConsumedAccountList.Add(account);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public bool Update(QuantityConsumedAccountEntity account)
        {
            try
            {
                QuantityConsumedAccountEntity setAccountInformation = this.QuantityConsumedAccountList.Find(x => x.No == account.No);
                setAccountInformation.QuantityConsumedStart = account.QuantityConsumedStart;
                setAccountInformation.No = account.No;
                setAccountInformation.QuantityConsumedEnd = account.QuantityConsumedEnd;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public bool Delete(QuantityConsumedAccountEntity account)
        {
            try
            {
                this.targetAccount = account;
                this.QuantityConsumedAccountList.RemoveAll(this.IsSearchAccount);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public bool IsSearchAccount(QuantityConsumedAccountEntity account)
        {
            if (this.targetAccount.Equals(account))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        public BlockChargeTypeSettingEntity Clone()
        {
            return (BlockChargeTypeSettingEntity)this.CloneableClone();
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        protected object CloneableClone()
        {
            BlockChargeTypeSettingEntity cloneData = new BlockChargeTypeSettingEntity();
            cloneData.UseCheck = this.UseCheck;
            cloneData.Period = this.Period;
            foreach (var item in this.QuantityConsumedAccountList)
            {
                cloneData.QuantityConsumedAccountList.Add(item.Clone());
            }
            return cloneData;
        }

        /// <summary>
        /// このインスタンスの複製を作成します。
        /// </summary>
        /// <returns> 複製コピー </returns>
        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        /// <summary>
        /// 別のオブジェクトとこのインスタンスと比較し、それらの、並べ替え順序における相対的な値を示す符号付き数値を返します。
        /// </summary>
        /// <param name="obj"> このインスタンスと比較するオブジェクト</param>
        /// <returns> この値は、 このインスタンスとobj の相対値が大きい場合はより大きくなり、 このインスタンスとobj の相対値が等しい場合は 0 になり、 このインスタンスとobj の相対値が小さい場合はより小さくなります。 このインスタンスは、objのインスタンスでした.</returns>
        public int CompareTo(object obj)
        {
            if (!(obj is BlockChargeTypeSettingEntity)) throw new ArgumentException("obj");

            return this.CompareTo((BlockChargeTypeSettingEntity)obj);
        }

        /// <summary>
        /// 別のインスタンスにこのインスタンスと比較しそれらの並べ替え順の相対的な値を示す符号付き数値を返します。
        /// </summary>
        /// <param name="other"> このインスタンスと比較するインスタンス</param>
        /// <returns> この値は、 このインスタンスと other の相対値が大きい場合はより大きくなり、 このインスタンスと other の相対値が等しい場合は 0 になり、 このインスタンスと other の相対値が小さい場合はより小さくなります。 このインスタンスは、other のインスタンスのとき.</returns>
        public int CompareTo(BlockChargeTypeSettingEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");

            int result = this.UseCheck.CompareTo(other.UseCheck);
            return result != 0 ? result :
                this.Period.CompareTo(other.Period);
        }

        /// <summary>
        /// 指定したオブジェクトがこのオブジェクトと等しいか否かを判断します。
        /// </summary>
        /// <param name="obj"> 現在のインスタンスと比較するオブジェクト</param>
        /// <returns> 指定したオブジェクトが現在のオブジェクトと等しい場合は true。それ以外の場合は false。</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is BlockChargeTypeSettingEntity)) return false;

            return this.Equals((BlockChargeTypeSettingEntity)obj);
        }

        /// <summary>
        /// 指定したオブジェクトがこのインスタンスと等しいか否かを判断します。
        /// </summary>
        /// <param name="other"> このインスタンスと比較するインスタンス</param>
        /// <returns> 指定したオブジェクトが現在のオブジェクトと等しい場合は true。それ以外の場合は false。</returns>
        public bool Equals(BlockChargeTypeSettingEntity other)
        {
            if (other == null) return false;
            if (this.QuantityConsumedAccountList.Count == other.QuantityConsumedAccountList.Count )
            {
                for (int idx = 0; idx <= this.QuantityConsumedAccountList.Count - 1; idx++)
                {
                    if (this.QuantityConsumedAccountList[idx].Equals(other.QuantityConsumedAccountList[idx]) == false)
                    {
                        return false;
                    }
                }

            }
            else
            {
                return false;
            }

            if(this.UseCheck.Equals(other.UseCheck) == true)
            {
                return this.Period.Equals(other.Period);
            }

            return false;
        }

        /// <summary>
        /// このインスタンスの一意のハッシュ値を取得します。
        /// </summary>
        /// <returns> このインスタンスのハッシュ値。</returns>
        public override int GetHashCode()
        {
            return
                this.UseCheck.GetHashCode() ^
                this.Period.GetHashCode() ^
                this.QuantityConsumedAccountList.Count.GetHashCode();
        }

        /// <summary>
        /// 指定した2つのインスタンスが等しいか否かを返却します。
        /// </summary>
        /// <param name="x"> 比較する1つ目のインスタンス</param>
        /// <param name="y"> 比較する2つ目のインスタンス</param>
        /// <returns> 一方が null 参照 (Visual Basic では Nothing) だった場合は false。現在のオブジェクトが、他方の欄で指定した Object と等しければ、true。それ以外の場合は false。x および y が null 参照 (Visual Basic では Nothing) の場合は、true。</returns>
        public static bool operator ==(BlockChargeTypeSettingEntity x, BlockChargeTypeSettingEntity y)
        {
            if (x as object == null) return y as object == null;

            return x.Equals(y);
        }

        /// <summary>
        /// 指定した2つのインスタンスが等しくないか否かを返却します。
        /// </summary>
        /// <param name="x"> 比較する1つ目のインスタンス</param>
        /// <param name="y"> 比較する2つ目のインスタンス</param>
        /// <returns> 一方が null 参照 (Visual Basic では Nothing) だった場合は true。現在のオブジェクトが、他方の欄で指定した Object と等しくなければ、true。それ以外の場合は false。x および y が null 参照 (Visual Basic では Nothing) の場合は、false。</returns>
        public static bool operator !=(BlockChargeTypeSettingEntity x, BlockChargeTypeSettingEntity y)
        {
            return !(x == y);
        }
    }
}
