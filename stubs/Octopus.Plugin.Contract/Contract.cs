// Stand-in for the host program's contract assembly, which is not to be had: only the types
// that the plug-ins use, with the members that they and a host call.
using System.Data;
using System.Windows.Forms;

namespace Octopus.Plugin.Contract
{
    public class BaseLogger
    {
    }

    public class ExportConfig
    {
    }

    /// <summary>
    /// 宿主交给插件的容器
    /// </summary>
    public interface IPluginRuntime
    {
    }

    public interface IDataExporterRuntime : IPluginRuntime
    {
    }

    public interface IManualDataExporterRuntime : IDataExporterRuntime
    {
        /// <summary>
        /// 宿主采集到的数据表
        /// </summary>
        DataTable DataSource { get; }
    }

    public interface IManualExportPlugin
    {
        void SetPluginContainer(IPluginRuntime container);

        UserControl GetExportWizard();
    }

    public interface IAutoExportPlugin
    {
    }
}
