/*
 * Contract for publishing a DataTable to a web address, with field mappings and a password.
 */
using System.Collections.Generic;
using System.Data;

namespace Octopus.Plugin.OfficialExport2Web
{
    interface IWebPublisher
    {

        void Publish(DataTable dataSource, List<DataMapping> mappings, string address, string password);
    }
}
