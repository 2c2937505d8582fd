/*
 * Provides the manual export plugin, which depends on the host container passed to
 * SetPluginContainer. That call stores the runtime, which GetPluginRuntime returns and the export
 * wizard receives, so it must come first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Octopus.Plugin.Contract;

namespace Octopus.Plugin.OfficialExport2Web
{
    [Guid("5F063D04-49F7-4302-A36F-F3DC37FB73DF")] 
    public class ExportToWebManualPlugin : BaseLogger, IManualExportPlugin
    {
        /// <summary>
        /// Stays null until SetPluginContainer succeeds.
        /// </summary>
        private IManualDataExporterRuntime Runtime;

        public ExportToWebManualPlugin()
        {
        }

        public IDataExporterRuntime GetPluginRuntime()
        {
            return Runtime;
        }

        public UserControl GetExportWizard()
        {
            return new XExportToWebManuallyWizard(Runtime);
        }

        public void SetPluginContainer(IPluginRuntime container)
        {
            // Checked first so a null container gets its own exception rather than the
            // ArgumentException below.
            if (container == null)
            {
                throw new NullReferenceException("插件容器不可为空");
            }
            if (container is IManualDataExporterRuntime)
            {
                Runtime = container as IManualDataExporterRuntime;
            }
            else
            {
                throw new ArgumentException("容器必须是 "+typeof(IManualDataExporterRuntime).ToString());
            }
        }
    }
}
