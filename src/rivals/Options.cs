using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace rivals
{
	/// <summary>
	/// Help > Options: every value that Global.SaveConfiguration writes, one row a key, read back
	/// as LoadConfiguration reads it. OK saves the configuration to Global.inifilename; Cancel
	/// changes nothing.
	/// </summary>
	public class Options : Form
	{
		private DataGridView grid;

		public Options()
		{
			grid = new DataGridView();
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersVisible = false;
			grid.Location = new Point(12, 12);
			grid.Size = new Size(360, 400);
			grid.Columns.Add("Key", "Setting");
			grid.Columns.Add("Value", "Value");
			grid.Columns[0].ReadOnly = true;
			grid.Columns[1].Width = 200;
			// The rows are the lines SaveConfiguration writes, without sections and comments
			string file = Path.GetTempFileName();
			Global.SaveConfiguration(file);
			foreach (string line in File.ReadAllLines(file)) {
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith(";") && !line.StartsWith("Version="))
					grid.Rows.Add(line.Substring(0, eq), line.Substring(eq + 1));
			}
			File.Delete(file);
			Button buttonOK = new Button();
			buttonOK.Location = new Point(216, 420);
			buttonOK.Text = "OK";
			buttonOK.Click += new EventHandler(buttonOK_Click);
			Button buttonCancel = new Button();
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(297, 420);
			buttonCancel.Text = "Cancel";
			CancelButton = buttonCancel;
			About.Setup(this, "Rivals options", new Size(384, 455), grid, buttonOK, buttonCancel);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			grid.EndEdit();
			List<string> lines = new List<string>();
			foreach (DataGridViewRow row in grid.Rows)
				lines.Add(String.Format("{0}={1}", row.Cells[0].Value, row.Cells[1].Value));
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, lines.ToArray());
			// A value that does not read back leaves the configuration as it was
			Configuration old = Global.config;
			Global.config = new Configuration();
			int result = Global.LoadConfiguration(file);
			File.Delete(file);
			if (result != 0) {
				Global.config = old;
				return;
			}
			Global.SaveConfiguration(Global.inifilename);
			DialogResult = DialogResult.OK;
		}
	}
}
