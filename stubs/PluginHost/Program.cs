// Stand-in for the host program, which is not to be had: it reads a CSV file into a table and
// opens the plug-in's export wizard on it, as the host hands over its collected table.
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Octopus.Plugin.Contract;
using Octopus.Plugin.OfficialExport2Web;

namespace PluginHost
{
    class Runtime : IManualDataExporterRuntime
    {
        public DataTable DataSource { get; set; }
    }

    static class Program
    {
        /// <summary>
        /// PluginHost.exe data.csv：首行为列名，其后每行一条记录，以逗号分隔
        /// </summary>
        static void Main(string[] args)
        {
            string[] lines = File.ReadAllLines(args[0], Encoding.UTF8);
            DataTable table = new DataTable();
            foreach (string column in lines[0].Split(','))
            {
                table.Columns.Add(column);
            }
            for (int i = 1; i < lines.Length; i++)
            {
                table.Rows.Add(lines[i].Split(','));
            }

            IManualExportPlugin plugin = new ExportToWebManualPlugin();
            plugin.SetPluginContainer(new Runtime { DataSource = table });
            Form form = new Form { Text = "导出到Web" };
            Control wizard = plugin.GetExportWizard();
            wizard.Dock = DockStyle.Fill;
            form.Controls.Add(wizard);
            Application.Run(form);
        }
    }
}
