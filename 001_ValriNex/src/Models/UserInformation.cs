/*
 * Holds a user's name, company, contact and location details and an expiration date, all as
 * strings that start empty so none is null after construction. Clone copies each stored field into
 * a new instance, and ICloneable.Clone uses the same copy.
 */
using System;
using System.Xml.Serialization;

namespace ValriNex.Models
{
    public class UserInformation : ModelBase, ICloneable
    {
        #region Public Properties

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CompanyName { get; set; }

        public string EmailAddress { get; set; }

        public string CityName { get; set; }

        public string CountryName { get; set; }

        public string ExpirationDate { get; set; }

        /// <summary>
        /// UserName is computed and excluded from XML; with both names empty it is a single space.
        /// </summary>
        [XmlIgnore] public string UserName => FirstName + " " + LastName;

        #endregion Public Properties

        #region Constructor

        public UserInformation()
        {
            FirstName = "";
            LastName = "";
            CompanyName = "";
            EmailAddress = "";
            CityName = "";
            CountryName = "";
            ExpirationDate = "";
        }

        /// <summary>
        /// Strings are immutable, so copying the references gives the clone an independent copy.
        /// </summary>
        public UserInformation Clone() => (UserInformation) CloneableClone();

        protected object CloneableClone() => new UserInformation
        {
            FirstName = FirstName,
            LastName = LastName,
            CompanyName = CompanyName,
            EmailAddress = EmailAddress,
            CityName = CityName,
            CountryName = CountryName,
            ExpirationDate = ExpirationDate
        };

        object ICloneable.Clone() => CloneableClone();

        #endregion Constructor
    }
}
