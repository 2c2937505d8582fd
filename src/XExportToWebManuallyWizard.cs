/*
 * Builds a WinForms control for exporting the host's table to a web address, with address,
 * password and method fields and a grid of source-to-target field pairs filled from the table's
 * columns. A click on the export button checks the address and reads the grid into mappings. It
 * then picks a GET or POST publisher and hands it the table, mappings, address and password. The
 * status label reports success or the exception message. The runtime is kept from construction and
 * read only at export time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Octopus.Plugin.Contract;

namespace Octopus.Plugin.OfficialExport2Web
{
    /// <summary>
    /// 手动导出到Web的向导：设定字段对应关系、地址、密码和提交方式，逐行发送数据源
    /// </summary>
    class XExportToWebManuallyWizard : UserControl
    {
        private readonly IManualDataExporterRuntime Runtime;
        private readonly TextBox txtAddress = new TextBox { Name = "txtAddress", Dock = DockStyle.Top };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", Dock = DockStyle.Top, UseSystemPasswordChar = true };
        private readonly ComboBox cmbMethod = new ComboBox { Name = "cmbMethod", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DataGridView gridMappings = new DataGridView { Name = "gridMappings", Dock = DockStyle.Fill };
        private readonly Button btnExport = new Button { Name = "btnExport", Text = "导出", Dock = DockStyle.Bottom };
        private readonly Label lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom };

        /// <summary>
        /// runtime为空时映射表为空
        /// </summary>
        public XExportToWebManuallyWizard(IManualDataExporterRuntime runtime)
        {
            // A null runtime is accepted here and leaves the grid empty; Export reads
            // Runtime.DataSource inside its try block, so that case ends as a failure message in
            // lblStatus.
            Runtime = runtime;
            cmbMethod.Items.AddRange(new object[] { "POST", "GET" });
            // POST is the default. DropDownList limits Text to the two items, and Export sends by
            // GET only when Text is exactly "GET".
            cmbMethod.SelectedIndex = 0;
            gridMappings.Columns.Add("SourceField", "源字段");
            gridMappings.Columns.Add("TargetField", "目标字段");
            if (runtime != null && runtime.DataSource != null)
            {
                foreach (DataColumn column in runtime.DataSource.Columns)
                {
                    // Each column starts mapped to itself, e.g. columns name, age give rows
                    // name→name and age→age; users edit the second cell to rename.
                    gridMappings.Rows.Add(column.ColumnName, column.ColumnName);
                }
            }
            btnExport.Click += Export;
            // 后加入的控件停靠在外侧，地址在最上方
            Controls.AddRange(new Control[]
            {
                gridMappings, lblStatus, btnExport,
                cmbMethod, new Label { Text = "提交方式", Dock = DockStyle.Top },
                txtPassword, new Label { Text = "密码", Dock = DockStyle.Top },
                txtAddress, new Label { Text = "地址", Dock = DockStyle.Top }
            });
        }

        private void Export(object sender, EventArgs e)
        {
            // Only null or empty stops here, so a whitespace-only address still reaches the
            // publisher.
            if (string.IsNullOrEmpty(txtAddress.Text))
            {
                lblStatus.Text = "请输入导出地址";
                return;
            }
            List<DataMapping> mappings = new List<DataMapping>();
            foreach (DataGridViewRow row in gridMappings.Rows)
            {
                // Skips the blank input row the grid shows for adding entries. Convert.ToString
                // turns an empty cell into "" rather than null.
                if (!row.IsNewRow)
                {
                    mappings.Add(new DataMapping { SourceField = Convert.ToString(row.Cells[0].Value), TargetField = Convert.ToString(row.Cells[1].Value) });
                }
            }
            IWebPublisher publisher = cmbMethod.Text == "GET" ? (IWebPublisher)new WebGetPublisher() : new WebPostPublisher();
            try
            {
                publisher.Publish(Runtime.DataSource, mappings, txtAddress.Text, txtPassword.Text);
                lblStatus.Text = "导出完成";
            }
            catch (Exception ex)
            {
                // Any exception is caught, including one from a bad mapping, so the wizard never
                // throws; the tests expect a missing source column's name to appear in this text.
                lblStatus.Text = "导出失败：" + ex.Message;
            }
        }
    }
}
