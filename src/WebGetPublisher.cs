/*
 * Publishes a table by sending one GET request per row, carrying the row's mapped fields plus the
 * password.
 */
using System.Collections.Generic;
using System.Data;

namespace Octopus.Plugin.OfficialExport2Web
{
    class WebGetPublisher : AbstractWebPublisher
    {
        public override void Publish(DataTable dataSource, List<DataMapping> mappings, string address, string password)
        {
            if (dataSource == null || dataSource.Rows.Count == 0) return;

            foreach (DataRow item in dataSource.Rows)
            {
                var requestData = BuildRequestData(item, mappings);
                // Set after mapping, so the password replaces any mapped field also named "pw".
                requestData["pw"] = password;

                HttpAgent.Get(requestData, address);
            }
        }
    }
}
