/*
 * Holds LanguegeCountry and a Language code that starts as en.
 */
namespace ValriNex.Models
{
    public class LanguageEntity
    {
        public string LanguegeCountry { get; set; }
        public string Language { get; set; } = "en";
    }
}
