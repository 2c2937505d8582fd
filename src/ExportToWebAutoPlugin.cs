/*
 * Declares the automatic export plugin, which has a fixed COM Guid, implements IAutoExportPlugin
 * and gets its logging from BaseLogger. Each of its members throws NotImplementedException with
 * the same message, so a host that calls any of them gets that exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Octopus.Plugin.Contract;

namespace Octopus.Plugin.OfficialExport2Web
{
    /// <summary>
    /// The Guid attribute gives this class a fixed COM identity, distinct from the manual plugin's.
    /// </summary>
    [Guid("77791B24-67E9-4C24-B0F2-38D328385E2A")] 
    public class ExportToWebAutoPlugin : BaseLogger, IAutoExportPlugin
    {
        public UserControl GetConfigWizard()
        {
            throw new NotImplementedException("暂未实现");
        }

        public void Intialize(ExportConfig config)
        {
            throw new NotImplementedException("暂未实现");
        }

        public void Export()
        {
            throw new NotImplementedException("暂未实现");
        }

        public IDataExporterRuntime GetPluginRuntime()
        {
            throw new NotImplementedException("暂未实现");
        }

        public void SetPluginContainer(IPluginRuntime container)
        {
            throw new NotImplementedException("暂未实现");
        }

        public object Clone()
        {
            throw new NotImplementedException("暂未实现");
        }
    }
}
