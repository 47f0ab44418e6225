using System;
using System.Drawing;
using System.Windows.Forms;

namespace rivals
{
	/// <summary>
	/// Help > About: the program's name and version.
	/// </summary>
	public class About : Form
	{
		public About()
		{
			Label label = new Label();
			label.Location = new Point(12, 12);
			label.Size = new Size(260, 40);
			label.Text = String.Format("Rivals\nVersion {0}", Global.GetVersion());
			Button buttonOK = new Button();
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(105, 60);
			buttonOK.Text = "OK";
			AcceptButton = buttonOK;
			Setup(this, "About Rivals", new Size(284, 95), label, buttonOK);
		}

		/// <summary>
		/// What the small dialogs About, Options and RenameAgent share: a fixed frame centred on
		/// the main window, with its controls.
		/// </summary>
		internal static void Setup(Form dialog, string title, Size client, params Control[] controls)
		{
			dialog.Controls.AddRange(controls);
			dialog.ClientSize = client;
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.MaximizeBox = false;
			dialog.MinimizeBox = false;
			dialog.StartPosition = FormStartPosition.CenterParent;
			dialog.Text = title;
		}
	}
}
