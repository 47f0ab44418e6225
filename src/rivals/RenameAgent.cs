using System;
using System.Drawing;
using System.Windows.Forms;

namespace rivals
{
	/// <summary>
	/// Rename in an object's context menu: a new name for Global.contextAgent, not empty and not
	/// used by another object of the task.
	/// </summary>
	public class RenameAgent : Form
	{
		private TextBox textName;

		public RenameAgent()
		{
			textName = new TextBox();
			textName.Location = new Point(12, 12);
			textName.Size = new Size(200, 20);
			textName.Text = Global.contextAgent.Name;
			Button buttonOK = new Button();
			buttonOK.Location = new Point(56, 44);
			buttonOK.Text = "OK";
			buttonOK.Click += new EventHandler(buttonOK_Click);
			Button buttonCancel = new Button();
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(137, 44);
			buttonCancel.Text = "Cancel";
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			About.Setup(this, "Rename object", new Size(224, 79), textName, buttonOK, buttonCancel);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string name = textName.Text.Trim();
			Agent other = Global.task.findAgent(name);
			if (name.Length == 0 || other != null && other != Global.contextAgent)
			{
				MessageBox.Show("The name is empty or used by another object.", "Rivals: Data entry error");
				return;
			}
			Global.contextAgent.Name = name;
			// Names break ties in the order of the task
			Global.task.setAgent(Global.contextAgent, Global.task.getIndex(Global.contextAgent));
			DialogResult = DialogResult.OK;
		}
	}
}
