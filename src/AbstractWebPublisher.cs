/*
 * Base for publishers that send table rows to a web address; subclasses implement Publish and use
 * BuildRequestData to turn one row into mapped field pairs.
 */
using System.Collections.Generic;
using System.Data;

namespace Octopus.Plugin.OfficialExport2Web
{
    abstract class AbstractWebPublisher : IWebPublisher
    {
        public abstract void Publish(DataTable dataSource, List<DataMapping> mappings, string address, string password);

        protected Dictionary<string, string> BuildRequestData(DataRow data, List<DataMapping> mappings)
        {
            Dictionary<string, string> requestData = new Dictionary<string, string>();
            foreach (var item in mappings)
            {
                // Keys are target names, so a later mapping with the same TargetField overwrites
                // an earlier one; DBNull values become empty strings.
                requestData[item.TargetField] = data[item.SourceField].ToString();

            }

            return requestData;
        }
    }
}
