/*
 * Drives the plug-in as a host would, by opening its wizard in a form, setting controls found by
 * name and clicking export. Each export goes to a local HttpListener whose background thread
 * records every request as "method query-or-body". Each test gets a fresh listener on a free port
 * and closes it in Dispose. The tests compare the recorded strings with the expected field
 * encoding, order and error texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Octopus.Plugin.Contract;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Octopus.Plugin.OfficialExport2Web.Tests
{
    /// <summary>
    /// 以宿主的方式打开向导，导出到本机的HttpListener，它把每个请求记为 "方法 查询串或表单"
    /// </summary>
    public class ManualExportTests : IDisposable
    {
        private class Runtime : IManualDataExporterRuntime
        {
            public DataTable DataSource { get; set; }
        }

        private class OtherRuntime : IDataExporterRuntime
        {
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();
        private readonly Form form = new Form();
        private readonly string address;

        public ManualExportTests()
        {
            // Port 0 lets the OS choose a free port; the probe is stopped so HttpListener can bind
            // that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(address);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // Blocks until a request arrives; once Dispose closes the listener, this
                        // throws and the empty catch ends the thread.
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        // RawUrl is "/" for a POST and "/?a=1" for a GET, so trimming makes both
                        // kinds read "METHOD a=1" with the query or body. The entry is added
                        // before the response closes, so a sender that waits for the response
                        // finds it recorded.
                        requests.Add(context.Request.HttpMethod + " " + context.Request.RawUrl.TrimStart('/', '?') + body);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            form.Dispose();
            listener.Close();
        }

        private Control Open(DataTable table)
        {
            IManualExportPlugin plugin = new ExportToWebManualPlugin();
            plugin.SetPluginContainer(new Runtime { DataSource = table });
            Control wizard = plugin.GetExportWizard();
            // Every call adds another wizard to the same form; Find searches only inside the given
            // wizard, so the copies do not clash.
            form.Controls.Add(wizard);
            // Showing the form makes the button visible, which PerformClick needs before it raises
            // Click.
            form.Show();
            return wizard;
        }

        private static T Find<T>(Control wizard, string name) where T : Control
        {
            // Searches all nested controls; indexing [0] throws if no control has that name.
            return (T)wizard.Controls.Find(name, true)[0];
        }

        private static string Export(Control wizard, string address)
        {
            Find<TextBox>(wizard, "txtAddress").Text = address;
            Find<TextBox>(wizard, "txtPassword").Text = "secret";
            // Runs the wizard's Export handler synchronously on this thread, so lblStatus holds
            // its result right after.
            Find<Button>(wizard, "btnExport").PerformClick();
            return Find<Label>(wizard, "lblStatus").Text;
        }

        private static DataTable Table(params string[] columns)
        {
            DataTable table = new DataTable();
            Array.ForEach(columns, column => table.Columns.Add(column));
            return table;
        }

        [Theory]
        [InlineData("POST")]
        [InlineData("GET")]
        public void ExportSendsEachRowInOrderWithMappedFieldsAndPassword(string method)
        {
            DataTable table = Table("name", "age");
            table.Rows.Add("Ann Lee", "30");
            table.Rows.Add("Bob", "41");
            Control wizard = Open(table);
            Find<ComboBox>(wizard, "cmbMethod").SelectedItem = method;

            Assert.Equal("导出完成", Export(wizard, address));
            // Expects one request per row in table order, spaces form-encoded as '+', and the
            // password appended last as pw.
            Assert.Equal(new[] { method + " name=Ann+Lee&age=30&pw=secret", method + " name=Bob&age=41&pw=secret" }, requests);
        }

        [Fact]
        public void SetPluginContainerRejectsNullAndOtherRuntimesAndKeepsThePrevious()
        {
            ExportToWebManualPlugin plugin = new ExportToWebManualPlugin();
            Runtime runtime = new Runtime();
            plugin.SetPluginContainer(runtime);

            // A null container throws NullReferenceException and a runtime of another type throws
            // ArgumentException; neither replaces the runtime set first.
            Assert.Throws<NullReferenceException>(() => plugin.SetPluginContainer(null));
            Assert.Throws<ArgumentException>(() => plugin.SetPluginContainer(new OtherRuntime()));
            Assert.Same(runtime, plugin.GetPluginRuntime());
        }

        [Fact]
        public void RequestRulesAndAMissingSourceColumn()
        {
            DataTable table = Table("a", "b", "c");
            table.Rows.Add("1", "2", DBNull.Value);
            Control wizard = Open(table);
            DataGridView grid = Find<DataGridView>(wizard, "gridMappings");
            // Clearing drops the default self-mappings. The new rows send two fields to x, map a
            // DBNull cell and map a column onto pw.
            grid.Rows.Clear();
            grid.Rows.Add("a", "x");
            grid.Rows.Add("b", "x");
            grid.Rows.Add("c", "c");
            grid.Rows.Add("a", "pw");

            Assert.Equal("导出完成", Export(wizard, address));
            // Expects one x carrying the later value 2, an empty value for DBNull, and pw set to
            // the password rather than the mapped "1".
            Assert.Equal(new[] { "POST x=2&c=&pw=secret" }, requests);

            grid.Rows.Add("nope", "y");
            Assert.Contains("nope", Export(wizard, address));
            // An unknown source column fails with its name in the message and sends nothing, so
            // the count stays at one.
            Assert.Single(requests);
        }

        [Fact]
        public void NothingIsSentForAnEmptyTableOrAnEmptyAddress()
        {
            // An empty table still reports success while sending no request.
            Assert.Equal("导出完成", Export(Open(Table("a")), address));
            DataTable table = Table("a");
            table.Rows.Add("1");
            Assert.Equal("请输入导出地址", Export(Open(table), ""));
            Assert.Empty(requests);
        }
    }
}
