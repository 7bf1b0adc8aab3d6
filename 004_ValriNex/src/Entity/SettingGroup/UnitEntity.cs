/*
 * Manages display units. A base class turns a decimal-place count into an input mask, a numeric
 * format string and a step size. One subclass per quantity, currency, temperature, diameter,
 * weight, capacity and energy, stores an enum choice and maps it to a unit label. UnitEntity
 * bundles one of each with a list of other currency strings and a day-of-week choice, then
 * deep-copies and compares them member by member. Each subclass writes its choice and DigitSetting
 * as XML attributes and compares on exactly those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ValriNex.Models;

namespace ValriNex.Entity.SettingGroup
{
    /// <summary>単位を管理するエンティティの基幹クラス</summary>
    public class UnitTemplateEntity : ModelBase
    {
        #region プロパティ
        /// <summary>小数点以下の表示桁数を取得する、設定する</summary>
        [XmlAttribute("DigitSetting")]
        [System.ComponentModel.DefaultValue(0)]
        public int DigitSetting
        {
            get
            {
                return digitSetting;
            }
            set
            {
                // DigitSetting drives MakeMask, MakeFormat and MakeIncrement. The default of 0,
                // which XmlSerializer omits from output, means no decimal part.
                SetProperty(ref digitSetting, value);
            }
        }
        /// <summary>
        /// Because this starts at 0, MakeFormat() yields ##0 and MakeIncrement() yields 1 until a
        /// value is set.
        /// </summary>
        private int digitSetting;
        #endregion


        #region 書式文字
        /// <summary>表示の書式文字を取得する</summary>
        /// <remarks>Xamarin.Formsでは桁数指定が3までしか出来ないので旧ver向けの互換性、値の変更有り</remarks>
        /// <param name="integerDegit">整数部の桁数</param>
        /// <returns>string 出力文字列</returns>
        public string MakeMask(int integerDegit = 3)
        {
            // Builds one 'n' per integer digit and inserts a comma wherever the digits still to
            // come are a multiple of three. integerDegit 7 gives n,nnn,nnn, and the default 3
            // gives nnn with no comma.
            string output = "";
            for (int i = 1; i <= integerDegit; i++)
            {
                output += "n";
                // The integerDegit != i test stops a comma after the last digit, where
                // integerDegit - i is 0 and would otherwise pass the modulo check.
                if (integerDegit != i && (integerDegit - i) % 3 == 0) output += ",";
            }
            // A DigitSetting of 0 or less adds no decimal part at all.
            if (0 < DigitSetting)
            {
                output += ".";
                // Each decimal place adds one 'n' after the dot, so DigitSetting 2 turns nnn into
                // nnn.nn.
                for (int i = 1; i <= DigitSetting; i++) output += "n";
            }
            // An integerDegit of 0 or less skips the integer loop, leaving only the decimal part,
            // or nothing when DigitSetting is also 0.
            return output;
        }       
        /// <summary>表示の書式文字を取得する</summary>
        /// <remarks>Xamarin.Formsで桁数指定が3までしか出来ないので旧ver向けの互換性、値の変更有り</remarks>
        /// <param name="integerDegit">整数部の桁数</param>
        /// <returns>string 出力文字列</returns>
        public string MakeFormat(int integerDegit = 3)
        {
            // Produces a .NET custom numeric format with '#' for optional digits and a final '0',
            // so at least one integer digit shows whenever integerDegit is 1 or more. For
            // integerDegit 4 and DigitSetting 1: i=1 gives '#' then ',', i=2..3 give '##', i=4
            // gives '0', then '.0' is added. The result is #,##0.0, which formats 1234.56 as
            // 1,234.6 and 0.3 as 0.3.
            string output = "";
            for (int i = 1; i <= integerDegit; i++)
            {
                output += i == integerDegit ? "0" : "#";
                // The comma rule matches MakeMask, so grouping lines up between mask and format:
                // integerDegit 6 gives ###,##0 here and nnn,nnn there.
                if (integerDegit != i && (integerDegit - i) % 3 == 0) output += ",";
            }
            if (0 < DigitSetting)
            {
                output += ".";
                // Decimals are '0' rather than '#', so trailing zeros stay: with DigitSetting 2
                // and the default integer part, 5 formats as 5.00.
                for (int i = 1; i <= DigitSetting; i++) output += "0";
            }
            // As with MakeMask, integerDegit 0 or less leaves no integer part; DigitSetting 2 then
            // gives .00.
            return output;
        }
        #endregion

        /// <summary>単位桁数変更時に数値入力に於ける増減への対応する端数を調整する</summary>
        /// <returns>double 増加量</returns>
        public double MakeIncrement()
        {
            // The step is one unit of the last shown decimal place: DigitSetting 0 gives 1, 2
            // gives 0.01 and 3 gives 0.001. A negative setting gives steps above 1, for example -1
            // gives 10.
            return 1.0 / Math.Pow(10.0, (double)DigitSetting);
        }
    }

    /// <summary>Currencyの単位を管理するエンティティの基幹クラス</summary>
    public class UnitCurrencyEntity : UnitTemplateEntity, IEquatable<UnitCurrencyEntity>, ICloneable
    {
        #region プロパティ
        /// <summary>表示単位の列挙型を取得する</summary>
        [XmlAttribute("Unit")]
        public CurrencySetting Unit
        {
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }
        /// <summary>
        /// Defaults to EUR. Any value other than EUR or GBP makes UnitString show Manual.
        /// </summary>
        private CurrencySetting unit = CurrencySetting.EUR;

        /// <summary>EUR,GBP以外の通貨単位用の書式を取得する</summary>
        [XmlAttribute("Manual")]
        [System.ComponentModel.DefaultValue("")]
        public string Manual
        {
            get
            {
                return manual;
            }
            set
            {
                // Manual is stored, copied, hashed and compared whatever Unit is, but UnitString
                // shows it only when Unit is neither EUR nor GBP.
                SetProperty(ref manual, value);
            }
        }
        /// <summary>EUR,GBP以外の通貨単位用の書式</summary>
        private string manual = "";
        #endregion

        /// <summary>Unitの値から表示単位を取得する</summary>
        /// <returns>string 表示単位文字</returns>
        [XmlIgnore]
        public string UnitString
        {
            get
            {
                string output;
                // EUR and GBP have fixed symbols, and every other CurrencySetting value falls
                // through to the user-entered Manual text. Only the label is chosen; no amount is
                // converted anywhere in this class.
                switch (Unit)
                {
                    case CurrencySetting.EUR:
                        output = "€";
                        break;
                    case CurrencySetting.GBP:
                        output = "£";
                        break;
                    default:
                        output = Manual;
                        break;
                }
                return output;
            }
        }

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public object Clone()
        {
            // This public Clone returns object rather than UnitCurrencyEntity, which is why
            // UnitEntity casts its result.
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitCurrencyEntity copy = new UnitCurrencyEntity
            {
                Unit = this.Unit,
                Manual = this.Manual,
                DigitSetting = this.DigitSetting
            };

            // Unit, Manual and DigitSetting are the only stored values, so the copy carries all
            // three and compares equal to the original.
            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a UnitCurrencyEntity, null included, is unequal.
            if (!(obj is UnitCurrencyEntity)) return (false);
            return (Equals((UnitCurrencyEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitCurrencyEntity other)
        {
            // The object cast makes this a plain reference null check. Unit, Manual (ordinal
            // string equality) and DigitSetting must then all match. GBP with Manual "x" and GBP
            // with Manual "y" are unequal even though both display £.
            if ((object)other == null) return (false);
            if (!this.Unit.Equals(other.Unit)) return (false);
            if (!this.Manual.Equals(other.Manual)) return (false);
            if (!this.DigitSetting.Equals(other.DigitSetting)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            // Hashes the same three values that Equals compares, so equal settings hash alike.
            return (this.Unit.GetHashCode() ^ this.Manual.GetHashCode() ^ this.DigitSetting.GetHashCode());
        }
        #endregion

    }

    /// <summary>Temperatureの単位を管理するエンティティの基幹クラス</summary>
    public class UnitTemperatureEntity : UnitTemplateEntity, IEquatable<UnitTemperatureEntity>, ICloneable
    {
        #region プロパティ
        /// <summary>表示単位の列挙型を取得する</summary>
        [XmlAttribute("Unit")]
        public TemperatureSetting Unit
        {
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }
        /// <summary>
        /// Defaults to Degree, so a new UnitEntity shows temperatures as ℃ with no decimals.
        /// </summary>
        private TemperatureSetting unit = TemperatureSetting.Degree;
        #endregion

        /// <summary>Unitの値から表示単位を取得する</summary>
        /// <returns>string 表示単位文字</returns>
        [XmlIgnore]
        public string UnitString
        {
            get
            {
                string output;
                // Only the label is chosen here; no temperature value is converted. An enum value
                // outside the two named cases yields no symbol rather than throwing.
                switch (Unit)
                {
                    case TemperatureSetting.Degree:
                        output = "℃";
                        break;
                    case TemperatureSetting.Fahrenheit:
                        output = "℉";
                        break;
                    default:
                        output = "";
                        break;
                }
                return output;
            }
        }

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public object Clone()
        {
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitTemperatureEntity copy = new UnitTemperatureEntity
            {
                Unit = this.Unit,
                DigitSetting = this.DigitSetting
            };

            // Both stored values, Unit and DigitSetting, go into a fresh instance, so the copy is
            // equal to but independent of the source.
            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a UnitTemperatureEntity, null included, is unequal.
            if (!(obj is UnitTemperatureEntity)) return (false);
            return (Equals((UnitTemperatureEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitTemperatureEntity other)
        {
            // Equality is Unit plus DigitSetting, so ℃ with one decimal and ℃ with two decimals
            // are different settings.
            if ((object)other == null) return (false);
            if (!this.Unit.Equals(other.Unit)) return (false);
            if (!this.DigitSetting.Equals(other.DigitSetting)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            // XOR of the two compared values keeps the hash consistent with Equals.
            return (Unit.GetHashCode() ^ this.DigitSetting.GetHashCode());
        }
        #endregion

    }

    /// <summary>Diameterの単位を管理するエンティティの基幹クラス</summary>
    public class UnitDiameterEntity : UnitTemplateEntity, IEquatable<UnitDiameterEntity>, ICloneable
    {
        #region プロパティ
        /// <summary>表示単位の列挙型を取得する</summary>
        [XmlAttribute("Unit")]
        public DiameterSetting Unit
        {
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }
        /// <summary>
        /// Defaults to Millimeter, so a new UnitEntity labels diameters in mm.
        /// </summary>
        private DiameterSetting unit = DiameterSetting.Millimeter;
        #endregion

        /// <summary>Unitの値から表示単位を取得する</summary>
        /// <returns>string 表示単位文字</returns>
        [XmlIgnore]
        public string UnitString
        {
            get
            {
                string output;
                // An int cast to DiameterSetting outside its named values still reaches default,
                // so this getter never throws.
                switch (Unit)
                {
                    case DiameterSetting.Millimeter:
                        output = "mm";
                        break;
                    case DiameterSetting.Inch:
                        output = "inch";
                        break;
                    default:
                        output = "";
                        break;
                }
                return output;
            }
        }


        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public object Clone()
        {
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitDiameterEntity copy = new UnitDiameterEntity
            {
                Unit = this.Unit,
                DigitSetting = this.DigitSetting
            };

            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitDiameterEntity)) return (false);
            return (Equals((UnitDiameterEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitDiameterEntity other)
        {
            // This is the same two-field equality as the other measurement classes; only the
            // currency class adds Manual.
            if ((object)other == null) return (false);
            if (!this.Unit.Equals(other.Unit)) return (false);
            if (!this.DigitSetting.Equals(other.DigitSetting)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            return (Unit.GetHashCode() ^ this.DigitSetting.GetHashCode());
        }
        #endregion
    }

    /// <summary>Weightの単位を管理するエンティティの基幹クラス</summary>
    public class UnitWeightEntity : UnitTemplateEntity, IEquatable<UnitWeightEntity>, ICloneable
    {
        #region プロパティ
        /// <summary>表示単位の列挙型を取得する</summary>
        [XmlAttribute("Unit")]
        public WeightSetting Unit 
        { 
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }
        /// <summary>
        /// Defaults to Kilogram, so a new UnitEntity labels weights in kg.
        /// </summary>
        private WeightSetting unit = WeightSetting.Kilogram;
        #endregion

        /// <summary>Unitの値から表示単位を取得する</summary>
        /// <returns>string 表示単位文字</returns>
        [XmlIgnore]
        public string UnitString
        {
            get
            {
                string output;
                switch (Unit)
                {
                    case WeightSetting.Kilogram:
                        output = "kg";
                        break;
                    case WeightSetting.Lbs:
                        output = "lbs";
                        break;
                    default:
                        output = "";
                        break;
                }
                return output;
            }
        }

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public object Clone()
        {
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitWeightEntity copy = new UnitWeightEntity
            {
                Unit = this.Unit,
                DigitSetting = this.DigitSetting
            };

            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitWeightEntity)) return (false);
            return (Equals((UnitWeightEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitWeightEntity other)
        {
            if ((object)other == null) return (false);
            // Kilogram with one decimal and Lbs with one decimal are unequal because Unit differs.
            if (!this.Unit.Equals(other.Unit)) return (false);
            if (!this.DigitSetting.Equals(other.DigitSetting)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            return (Unit.GetHashCode() ^ this.DigitSetting.GetHashCode());
        }
        #endregion

    }


    /// <summary>Capacityの単位を管理するエンティティの基幹クラス</summary>
    public class UnitCapacityEntity : UnitTemplateEntity, IEquatable<UnitCapacityEntity>, ICloneable
    {
        #region プロパティ
        /// <summary>表示単位の列挙型を取得する</summary>
        [XmlAttribute("Unit")]
        public CapacitySetting Unit
        {
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }
        /// <summary>
        /// Defaults to Kw, so a new UnitEntity labels capacity in kW.
        /// </summary>
        private CapacitySetting unit = CapacitySetting.Kw;
        #endregion

        /// <summary>Unitの値から表示単位を取得する</summary>
        /// <returns>string 表示単位文字</returns>
        [XmlIgnore]
        public string UnitString
        {
            get
            {
                string output;
                // The label is only text for display. Choosing Btu does not convert any stored
                // capacity value in this class.
                switch (Unit)
                {
                    case CapacitySetting.Kw:
                        output = "kW";
                        break;
                    case CapacitySetting.Btu:
                        output = "kBTU";
                        break;
                    default:
                        output = "";
                        break;
                }
                return output;
            }
        }

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public object Clone()
        {
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitCapacityEntity copy = new UnitCapacityEntity
            {
                Unit = this.Unit,
                DigitSetting = this.DigitSetting
            };

            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitCapacityEntity)) return (false);
            return (Equals((UnitCapacityEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitCapacityEntity other)
        {
            if ((object)other == null) return (false);
            if (!this.Unit.Equals(other.Unit)) return (false);
            if (!this.DigitSetting.Equals(other.DigitSetting)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            return (Unit.GetHashCode() ^ this.DigitSetting.GetHashCode());
        }
        #endregion

    }

    /// <summary>Energyの単位を管理するエンティティの基幹クラス</summary>
    public class UnitEnergyEntity : UnitTemplateEntity, IEquatable<UnitEnergyEntity>, ICloneable
    {
        #region プロパティ
        /// <summary>表示単位の列挙型を取得する</summary>
        [XmlAttribute("Unit")]
        public EnergySetting Unit 
        {
            get
            {
                return unit;
            }
            set
            {
                SetProperty(ref unit, value);
            }
        }

        /// <summary>
        /// Defaults to KwH, so a new UnitEntity labels energy in kWh.
        /// </summary>
        private EnergySetting unit = EnergySetting.KwH;
        #endregion


        /// <summary>Unitの値から表示単位を取得する</summary>
        /// <returns>string 表示単位文字</returns>
        [XmlIgnore]
        public string UnitString
        {
            get
            {
                string output;
                switch (Unit)
                {
                    case EnergySetting.KwH:
                        output = "kWh";
                        break;
                    case EnergySetting.KbtuH:
                        output = "kBTU/h";
                        break;
                    default:
                        output = "";
                        break;
                }
                return output;
            }
        }

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public object Clone()
        {
            return CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            //新しいインスタンスを作成
            UnitEnergyEntity copy = new UnitEnergyEntity
            {
                Unit = this.Unit,
                DigitSetting = this.DigitSetting
            };

            return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitEnergyEntity)) return (false);
            return (Equals((UnitEnergyEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitEnergyEntity other)
        {
            // Equality again depends only on Unit and DigitSetting.
            if ((object)other == null) return (false);
            if (!this.Unit.Equals(other.Unit)) return (false);
            if (!this.DigitSetting.Equals(other.DigitSetting)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            return (Unit.GetHashCode() ^ this.DigitSetting.GetHashCode());
        }
        #endregion

    }

    /// <summary>Unitの基幹クラス</summary>
    public class UnitEntity : ICloneable, IEquatable<UnitEntity>
    {
        #region プロパティ

        /// <summary>UnitCurrencyEntity</summary>
        public UnitCurrencyEntity Currency { get; set; } = new UnitCurrencyEntity();

        /// <summary>OtherCurrencyList</summary>
        public List<string> OtherCurrencyList { get; set; } = new List<string>();

        /// <summary>UnitTemperatureEntity</summary>
        public UnitTemperatureEntity Temperature { get; set; } = new UnitTemperatureEntity();

        /// <summary>UnitDiameterEntity</summary>
        public UnitDiameterEntity Diameter { get; set; } = new UnitDiameterEntity();

        /// <summary>UnitWeightEntity</summary>
        public UnitWeightEntity Weight { get; set; } = new UnitWeightEntity();

        /// <summary>UnitCapacityEntity</summary>
        public UnitCapacityEntity Capacity { get; set; } = new UnitCapacityEntity();

        /// <summary>UnitEnergyEntity</summary>
        public UnitEnergyEntity Energy { get; set; } = new UnitEnergyEntity();

        /// <summary>DayOfWeekSetting</summary>
        public DayOfWeekSetting DayOfWeek { get; set; } = DayOfWeekSetting.Monday;
        #endregion

        #region コピー
        /// <summary>インスタンスのコピーを作成する</summary>
        /// <returns>value コピー</returns>
        public UnitEntity Clone()
        {
            // The cast holds because CloneableClone always builds a UnitEntity.
            return (UnitEntity)CloneableClone();
        }

        /// <summary>Cloneable用のCloneとデータ仕様の為にobjectで上書きできない</summary>
        private object CloneableClone()
        {
            // Each sub-setting is cloned, so editing a unit on the copy never reaches the
            // original. OtherCurrencyList is copied into a new list of the same strings, and a
            // null list stays null rather than becoming empty.
            UnitEntity copy = new UnitEntity
            {
                Currency = (UnitCurrencyEntity)this.Currency.Clone(),
                OtherCurrencyList = this.OtherCurrencyList == null ? null : new List<string>(this.OtherCurrencyList),
                Temperature = (UnitTemperatureEntity)this.Temperature.Clone(),
                Diameter = (UnitDiameterEntity)this.Diameter.Clone(),
                Weight = (UnitWeightEntity)this.Weight.Clone(),
                Capacity = (UnitCapacityEntity)this.Capacity.Clone(),
                Energy = (UnitEnergyEntity)this.Energy.Clone(),
                DayOfWeek = this.DayOfWeek
        };
         return copy;
        }

        /// <summary>ICloneableのClone</summary>
        /// <returns>object コピー</returns>
        object ICloneable.Clone()
        {
            return CloneableClone();
        }
        #endregion

        #region 比較
        /// <summary>オブジェクトが等しいかを判断する</summary>
        /// <param name="obj">比較するオブジェクト</param>
        /// <returns>value true:等値 false:不等値</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is UnitEntity)) return (false);
            return (Equals((UnitEntity)obj));
        }
        /// <summary>比較対象のオブジェクトが等しいかを判断する</summary>
        /// <param name="other">比較対象のオブジェクト</param>
        /// <returns>bool true:等値 false:不等値</returns>
        public bool Equals(UnitEntity other)
        {
            if (other == null) return (false);
            // Each sub-setting is compared through its own Equals, which needs a matching unit
            // choice and DigitSetting, plus Manual for currency.
            if (!this.Currency.Equals(other.Currency)) return (false);
            // The currency lists must hold the same strings in the same order, and a null list on
            // the other side makes the two unequal.
            if (other.OtherCurrencyList == null || !this.OtherCurrencyList.SequenceEqual(other.OtherCurrencyList)) return (false);
            if (!this.Temperature.Equals(other.Temperature)) return (false);
            if (!this.Diameter.Equals(other.Diameter)) return (false);
            if (!this.Weight.Equals(other.Weight)) return (false);
            if (!this.Capacity.Equals(other.Capacity)) return (false);
            if (!this.Energy.Equals(other.Energy)) return (false);
            // DayOfWeek takes part in equality, so changing only the day-of-week choice makes two
            // settings unequal.
            if (!this.DayOfWeek.Equals(other.DayOfWeek)) return (false);
            return (true);
        }
        /// <summary>ハッシュ関数</summary>
        /// <returns>int ハッシュ値</returns>
        public override int GetHashCode()
        {
            // OtherCurrencyList is left out of the hash. Equal objects still hash alike, because
            // Equals only adds conditions on top of the hashed members.
            return Currency.GetHashCode() ^ Temperature.GetHashCode()
                 ^ Diameter.GetHashCode() ^ Weight.GetHashCode() ^ Capacity.GetHashCode()
                 ^ Energy.GetHashCode() ^ DayOfWeek.GetHashCode();
        }
        #endregion

        #region operator
        /// <summary>比較等価演算子</summary>
        /// <param name="x">比較対象のオブジェクト</param>
        /// <param name="y">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public static bool operator == (UnitEntity x, UnitEntity y)
        {
            // Object casts keep these null checks from calling this operator again. The result is
            // true only when both sides are null or Equals agrees.
            if (((object)x == null))
            {
                return ((object)y == null);
            }
            return x.Equals(y);
        }

        /// <summary>比較非等価演算子</summary>
        /// <param name="x">比較対象のオブジェクト</param>
        /// <param name="y">比較対象のオブジェクト</param>
        /// <returns>比較結果</returns>
        public static bool operator != (UnitEntity x, UnitEntity y)
        {
            return !(x == y);
        }
        #endregion

    }
}
