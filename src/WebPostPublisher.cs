/*
 * Posts a table to a web address one row at a time. Each row is turned into request data through
 * the mappings, the password is added, and HttpAgent sends it.
 */
using System.Collections.Generic;
using System.Data;

namespace Octopus.Plugin.OfficialExport2Web
{
    class WebPostPublisher : AbstractWebPublisher
    {

        public override void Publish(DataTable dataSource, List<DataMapping> mappings, string address, string password)
        {
            // A null or empty table sends nothing; three rows mean three separate posts.
            if (dataSource != null && dataSource.Rows.Count>0)
            {
                foreach (DataRow row in dataSource.Rows)
                {
                    var requestData = BuildRequestData(row, mappings);
                    requestData["pw"] = password;
                    HttpAgent.Post(requestData, address);
                }
            }
        }


    }
}
