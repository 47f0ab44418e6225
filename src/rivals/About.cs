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
			Controls.Add(label);
			Controls.Add(buttonOK);
			AcceptButton = buttonOK;
			ClientSize = new Size(284, 95);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About Rivals";
		}
	}
}
