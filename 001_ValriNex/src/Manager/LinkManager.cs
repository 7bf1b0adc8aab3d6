/*
 * Reads and writes a collection of named links as XML at the path given by the Link setting. When
 * the read returns null, it falls back to a built-in list of three energy-price links. The file
 * path is resolved on every call rather than stored.
 */
using ValriNex.Common.Utils;
using ValriNex.Models;

namespace ValriNex.Manager
{
    public class LinkManager
    {
        #region Public Method

        public LinkCollection Read()
        {
            var filePath = AppUtils.GetAppSettingPath("Link");

            var serializer = new GenericXmlSerializer<LinkCollection>();
            var entity = serializer.ReadObject(filePath);

            // The fallback is this instance's own collection, so the same object is returned each
            // time, and changes to it reach disk only through Write.
            return entity ?? LinkCollection;
        }

        public void Write(LinkCollection entity)
        {
            var filePath = AppUtils.GetAppSettingPath("Link");

            var serializer = new GenericXmlSerializer<LinkCollection>();
            serializer.WriteObject(filePath, entity);
        }

        #endregion Public Method

        #region Private

        private LinkCollection LinkCollection = new LinkCollection
        {
            new Link
            {
                Name = "Electricity cost EU",
                URL = "https://appsso.eurostat.ec.europa.eu/nui/show.do?dataset=nrg_pc_204"
            },
            new Link
            {
                Name = "Gas cost EU",
                URL = "https://appsso.eurostat.ec.europa.eu/nui/show.do?dataset=nrg_pc_202"
            },
            new Link
            {
                Name = "Fuel Oil cost EU",
                URL = "https://ec.europa.eu/energy/data-analysis/weekly-oil-bulletin_en?redir=1"
            },
        };

        #endregion Private
    }
}
