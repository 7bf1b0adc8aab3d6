/*
 * Holds one scheduled point, a day of the week plus an integer time and a step type, that can be
 * written as XML attributes, copied, sorted and compared by value. Sorting goes by day, then time,
 * then step. Equality and the hash use those same three fields, so entries with matching values
 * count as equal in lists, dictionaries and under ==.
 */
namespace ValriNex.Entity.SettingGroup
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using ValriNex.Models;

    public class AccountInformationEntity : ModelBase, ICloneable, IComparable, IComparable<AccountInformationEntity>, IEquatable<AccountInformationEntity>
    {
        [XmlAttribute("Day")]
        public DayOfWeek SpecifiedDay { get; set; }

        [XmlAttribute("Time")]
        public int SpecifiedTime { get; set; }

        /// <summary>
        /// The constructor also sets Normal, so a Step attribute that is left out of the XML still
        /// reads back as Normal.
        /// </summary>
        [DefaultValue(AccountStepTypes.Normal)]
        [XmlAttribute("Step")]
        public AccountStepTypes AccountStep { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it starts at Sunday, time 0, Normal
        /// step.
        /// </summary>
        public AccountInformationEntity()
            : this(DayOfWeek.Sunday, 0)
        {
        }

        public AccountInformationEntity(
            DayOfWeek day, 
            int time)
        {
            this.SpecifiedDay = day;
            this.SpecifiedTime = time;
            this.AccountStep = AccountStepTypes.Normal;
        }

        public AccountInformationEntity Clone()
        {
            return (AccountInformationEntity)this.CloneableClone();
        }

        private object CloneableClone()
        {
            return new AccountInformationEntity
            {
                SpecifiedDay = this.SpecifiedDay,
                SpecifiedTime = this.SpecifiedTime,
                AccountStep = this.AccountStep,
            };
        }

        object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        public int CompareTo(object obj)
        {
            // Any other type, null included, throws instead of being ordered.
            if (!(obj is AccountInformationEntity)) throw new ArgumentException("obj");

            return this.CompareTo((AccountInformationEntity)obj);
        }

        public int CompareTo(AccountInformationEntity other)
        {
            if (other == null) throw new ArgumentNullException("other");

            // DayOfWeek runs from Sunday (0) to Saturday (6), so a week sorts from Sunday:
            // (Monday, 23) comes before (Tuesday, 0) because the day decides before the time is
            // looked at.
            int result = this.SpecifiedDay.CompareTo(other.SpecifiedDay);
            if (result == 0) result = this.SpecifiedTime.CompareTo(other.SpecifiedTime);
            if (result == 0) result = this.AccountStep.CompareTo(other.AccountStep);
            return result;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is AccountInformationEntity)) return false;

            return this.Equals((AccountInformationEntity)obj);
        }

        public bool Equals(AccountInformationEntity other)
        {
            if (other == null) return false;

            // The non-short-circuit & evaluates all three comparisons, and the result is true only
            // when every field matches.
            return
                this.SpecifiedDay.Equals(other.SpecifiedDay) &
                this.SpecifiedTime.Equals(other.SpecifiedTime) &
                this.AccountStep.Equals(other.AccountStep);
        }

        public override int GetHashCode()
        {
            // XOR of the same three fields that Equals compares, so equal entries always get equal
            // hashes.
            return
                this.SpecifiedDay.GetHashCode() ^
                this.SpecifiedTime.GetHashCode() ^
                this.AccountStep.GetHashCode();
        }

        public static bool operator == (
            AccountInformationEntity x,
            AccountInformationEntity y)
        {
            // Casting to object avoids calling this operator again; two nulls are equal, and
            // exactly one null is not.
            if (x as object == null) return y as object == null;

            return x.Equals(y);
        }

        public static bool operator != (
            AccountInformationEntity x,
            AccountInformationEntity y)
        {
            return !(x == y);
        }
    }
}
