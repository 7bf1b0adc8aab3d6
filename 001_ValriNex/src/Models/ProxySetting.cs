/*
 * Holds proxy options that are saved as XML, with the port kept as text. The constructor turns
 * both the proxy and authentication off and sets every string to empty, which is the default that
 * ProxySettingManager writes.
 */
using System.Xml.Serialization;
using ValriNex.Common.Utils;

namespace ValriNex.Models
{
    public class ProxySetting : ModelBase
    {
        public bool UseProxySetting { get; set; }
        public ProxySettingType UseType { get; set; }
        public string Address { get; set; }
        public string Port { get; set; }
        public bool UseAuthorizationSetting { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }

        public ProxySetting()
        {
            UseProxySetting = false;
            Address = "";
            Port = "";
            UseAuthorizationSetting = false;
            UserID = "";
            Password = "";
        }
    }
}
