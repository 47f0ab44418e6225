using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace rivals
{
	/// <summary>
	/// What the OK buttons of EditPEP, EditNEP, EditEKor, EditERpo, EditRepr and EditTerm share,
	/// and the typed start of transcription of the first four. Each fault shows its message and
	/// sets Global.subrecover, so the dialog's FormClosing keeps it open.
	/// </summary>
	static class EditSite
	{
		internal static bool Fault(string message)
		{
			MessageBox.Show(message, "Rivals: Data entry error");
			Global.subrecover = true;
			return false;
		}

		/// <summary>
		/// Name, Strand (none for a repressor), Comment, Color, Enabled and Display from the
		/// controls every dialog has; false when a new object has no name.
		/// </summary>
		internal static bool Fill(Agent agent, bool creation, TextBox name, RadioButton main, TextBox comment, Button color, CheckBox enabled, CheckBox display)
		{
			if (creation && name.Text.Length == 0)
				return Fault("You must specify a name of the object.");
			agent.Name = name.Text;
			if (main != null)
				agent.Strand = main.Checked;
			if (comment.Text.Length != 0)
				agent.Comment = comment.Text;
			agent.Color = color.BackColor.ToArgb();
			agent.Enabled = enabled.Checked;
			agent.Display = display.Checked;
			return true;
		}

		/// <summary>
		/// Adds a new object or puts the edited one in place, then closes the dialog.
		/// </summary>
		internal static void Commit(Form dialog, Agent agent, bool creation, int index)
		{
			if (creation && !Global.task.addAgent(agent))
			{
				Fault("Cannot add the object.");
				return;
			}
			Global.task.setAgent(agent, index);
			dialog.Close();
			Global.taskchanged = true;
		}

		/// <summary>
		/// Tcenter from the start box (1-based), Begin and End from the offsets that skip zero (the
		/// reverse of what the edit constructors show), Lambda and Rate: what the sites with a
		/// start of transcription share.
		/// </summary>
		internal static bool Site(Agent agent, TextBox start, NumericUpDown left, NumericUpDown right, NumericUpDown lambda, NumericUpDown rate)
		{
			int length = Global.task.Sequence.Length, circular = Global.task.Circular;
			int tcenter;
			if (!int.TryParse(start.Text.Trim(), out tcenter))
				return Fault("You must choose the start of transcription.");
			tcenter--;
			int l = Decimal.ToInt32(left.Value), r = Decimal.ToInt32(right.Value);
			if (l > 0) l--;
			if (r > 0) r--;
			int begin = agent.Strand ? tcenter + l : tcenter - r;
			int end = agent.Strand ? tcenter + r : tcenter - l;
			if (circular != 0)
			{
				begin = (begin % circular + circular) % circular;
				end = (end % circular + circular) % circular;
			}
			if (tcenter < 0 || tcenter >= length || begin < 0 || end >= length || circular == 0 && begin > end)
				return Fault("The start or the span is outside the sequence.");
			agent.Modify(Param.Tcenter, tcenter);
			agent.Begin = begin;
			agent.End = end;
			agent.Modify(Param.Lambda, (double)lambda.Value);
			agent.Modify(Param.Rate, (double)rate.Value);
			return true;
		}

		/// <summary>
		/// Tcenter on the turn of a circular sequence nearest Begin, so that the offsets the edit
		/// constructors show stay small; a linear sequence (circular 0) keeps it as it is.
		/// </summary>
		internal static int NearestTurn(int tcenter, int begin, int circular)
		{
			if (begin - tcenter > circular / 2)
				return tcenter + circular;
			if (tcenter - begin > circular / 2)
				return tcenter - circular;
			return tcenter;
		}

		/// <summary>
		/// Begin and End from the boxes that show them 1-based.
		/// </summary>
		internal static bool Range(NumericUpDown first, NumericUpDown last, out int begin, out int end)
		{
			begin = Decimal.ToInt32(first.Value) - 1;
			end = Decimal.ToInt32(last.Value) - 1;
			if (begin < 0 || end < 0)
				return Fault("You must choose the location.");
			if (begin >= Global.task.Sequence.Length || end >= Global.task.Sequence.Length || Global.task.Circular == 0 && begin > end)
				return Fault("The location is outside the sequence.");
			return true;
		}

		/// <summary>
		/// The start typed into textTrPoint: a whole number inside the sequence that the dialog's
		/// Position2Offset turns into the nearest fitting gene and offset.
		/// </summary>
		internal static void TypedStart(TextBox box, CancelEventArgs e, Func<int, bool> position2Offset)
		{
			string text = box.Text.Trim();
			if (text.Length == 0)
				return;
			int pos;
			string fault = null;
			if (!int.TryParse(text, out pos) || pos < 1 || pos > Global.task.Sequence.Length)
				fault = "The start of transcription is out of range.";
			else if (!position2Offset(pos - 1))
				fault = "No gene fits this start of transcription.";
			if (fault == null)
				return;
			MessageBox.Show(fault, "Rivals: Data entry error");
			e.Cancel = true;
			box.Select(0, box.Text.Length);
		}
	}
}
