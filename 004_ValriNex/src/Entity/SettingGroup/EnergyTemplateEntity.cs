/*
 * Provides the shared base for energy source entities such as electricity and gas. Each property
 * raises change notification through ModelBase.SetProperty. Numeric values and the use flag are
 * written by XmlSerializer, while Name and the unit display strings are excluded by XmlIgnore. The
 * shared calculation methods convert the stored Efficiency from a percentage to a fraction and
 * pass the stored values to the subclass's own formula. Equality and hashing use the same nine
 * values and ignore all string properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>
    /// Energy Master Entity
    /// </summary>
    public abstract class EnergyTemplateEntity : ModelBase, IEquatable<EnergyTemplateEntity>
    {
        #region 個別項目
        private bool _useCheck;
        /// <summary>
        /// Written as an XML attribute named Use instead of a child element.
        /// </summary>
        [XmlAttribute("Use")]
        public bool UseCheck
        {
            get { return _useCheck; }
            set { SetProperty(ref _useCheck, value); }
        }
        private string _name;
        /// <summary>
        /// Not serialized and not part of equality, so two entities that differ only by name
        /// compare equal.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        private double _co2Emission = 0;
        /// <summary>
        /// With a DefaultValue, XmlSerializer omits the element when the value matches the default,
        /// and a missing element leaves the field initializer's value.
        /// </summary>
        [DefaultValue(0)]
        public double Co2Emission
        {
            get { return _co2Emission; }
            set { SetProperty(ref _co2Emission, value); }
        }
        private string _co2Unit = "--";
        [XmlIgnore]
        public string Co2Unit
        {
            get { return _co2Unit; }
            set { SetProperty(ref _co2Unit, value); }
        }
        /// <summary>
        /// The initializer and the DefaultValue(0.1) attribute agree, so a price omitted from the
        /// XML because it was 0.1 reads back as 0.1.
        /// </summary>
        private double _price = 0.1;
        [DefaultValue(0.1)]
        public double Price
        {
            get { return _price; }
            set { SetProperty(ref _price, value); }
        }
        private string _priceUnit = "--";
        [XmlIgnore]
        public string PriceUnit
        {
            get { return _priceUnit; }
            set { SetProperty(ref _priceUnit, value); }
        }
        private double _outputEnergy;
        [DefaultValue(0)]
        public double OutputEnergy
        {
            get { return _outputEnergy; }
            set { SetProperty(ref _outputEnergy, value); }
        }
        private string _outputEnergyUnit = "--";
        [XmlIgnore]
        public string OutputEnergyUnit
        {
            get { return _outputEnergyUnit; }
            set { SetProperty(ref _outputEnergyUnit, value); }
        }
        private double _efficiency;
        [DefaultValue(0)]
        public double Efficiency
        {
            get { return _efficiency; }
            set { SetProperty(ref _efficiency, value); }
        }
        private string _efficiencyUnit = "--";
        [XmlIgnore]
        public string EfficiencyUnit
        {
            get { return _efficiencyUnit; }
            set { SetProperty(ref _efficiencyUnit, value); }
        }
        private double _initialCost;
        [DefaultValue(0)]
        public double InitialCost
        {
            get { return _initialCost; }
            set { SetProperty(ref _initialCost, value); }
        }
        private string _iniCostUnit;
        [XmlIgnore]
        public string IniCostUnit
        {
            get { return _iniCostUnit; }
            set { SetProperty(ref _iniCostUnit, value); }
        }
        private double _maintenanceCost;
        [DefaultValue(0)]
        public double MaintenanceCost
        {
            get { return _maintenanceCost; }
            set { SetProperty(ref _maintenanceCost, value); }
        }
        private string _maintenanceUnit;
        [XmlIgnore]
        public string MaintenanceUnit
        {
            get { return _maintenanceUnit; }
            set { SetProperty(ref _maintenanceUnit, value); }
        }
        private double _otherCost;
        [DefaultValue(0)]
        public double OtherCost
        {
            get { return _otherCost; }
            set { SetProperty(ref _otherCost, value); }
        }
        private string _otherUnit;
        [XmlIgnore]
        public string OtherUnit
        {
            get { return _otherUnit; }
            set { SetProperty(ref _otherUnit, value); }
        }
        private double _otherCostYear;
        [DefaultValue(0)]
        public double OtherCostYear
        {
            get { return _otherCostYear; }
            set { SetProperty(ref _otherCostYear, value); }
        }
        private string _otherYearUnit;
        [XmlIgnore]
        public string OtherYearUnit
        {
            get { return _otherYearUnit; }
            set { SetProperty(ref _otherYearUnit, value); }
        }
        #endregion
        #region 共通計算
        public double CapacityCalculate(double Ahl)
        {
            // Efficiency is stored as a percentage; 80 becomes 0.8, so a gas entity turns a load
            // of 1000 into 1250, while electricity returns 1000 unchanged.
            return CapacityCalculate(Ahl, Efficiency / 100);
        }
        public double FuelFeeCalculate(double Ahl)
        {
            // Passes the stored OutputEnergy and Price along with the efficiency fraction; each
            // subclass chooses which of them it uses.
            return FuelFeeCalculate(Ahl, OutputEnergy, Efficiency / 100, Price);
        }
        public double Co2EmissionCalculate(double Ahl)
        {
            // Uses the stored CO2 factor per unit of the subclass's converted input.
            return Co2EmissionCalculate(Ahl, Efficiency / 100, Co2Emission);
        }
        #endregion
        #region 個別計算
        /// <summary>
        /// Each energy type supplies its own formula: electricity uses the load directly, and gas
        /// divides the load by the efficiency fraction.
        /// </summary>
        public abstract double CapacityCalculate(double Ahl, double efficiency);
        public abstract double FuelFeeCalculate(double Ahl, double outputEnergy, double efficiency, double price);
        public abstract double Co2EmissionCalculate(double Ahl, double efficiency, double co2Emission);
        /// <summary>
        /// Abstract so that a caller holding the base type still gets a copy of the concrete
        /// subclass.
        /// </summary>
        public abstract object Clone();
        #endregion

        #region IEquatable<EnergyTemplateEntity>
        /// <summary>
        /// Subclasses that do not override this method, such as gas, get this type-agnostic check.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is EnergyTemplateEntity))
            {
                return false;
            }

            return Equals((EnergyTemplateEntity)obj);
        }

        /// <summary>
        /// The runtime type is not checked here, so a gas and an electricity entity holding the
        /// same nine values compare equal through this method.
        /// </summary>
        public bool Equals(EnergyTemplateEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (UseCheck.Equals(other.UseCheck))
            {
                if (Price.Equals(other.Price))
                {
                    if (OutputEnergy.Equals(other.OutputEnergy))
                    {
                        if (Efficiency.Equals(other.Efficiency))
                        {
                            if (Co2Emission.Equals(other.Co2Emission))
                            {
                                if (InitialCost.Equals(other.InitialCost))
                                {
                                    if (MaintenanceCost.Equals(other.MaintenanceCost))
                                    {
                                        if (OtherCost.Equals(other.OtherCost))
                                        {
                                            if (OtherCostYear.Equals(other.OtherCostYear))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// XORing only compared values keeps equal entities hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            // equals の中と同じパラメータで - equals の中と同じ順番で
            return
                UseCheck.GetHashCode() ^
                Price.GetHashCode() ^
                OutputEnergy.GetHashCode() ^
                Efficiency.GetHashCode() ^
                Co2Emission.GetHashCode() ^
                InitialCost.GetHashCode() ^
                MaintenanceCost.GetHashCode() ^
                OtherCost.GetHashCode() ^
                OtherCostYear.GetHashCode();
        }
        #endregion  IEquatable<EnergyTemplateEntity>
    }
}
