/*
 * Drives the object dialogs by setting their controls, found by name, and calling their private
 * handlers, then checks the agents in Global.task. Positions are typed counted from 1 and stored
 * counted from 0. A refused OK leaves Global.subrecover true, and each test that expects this sets
 * it back to false. Most tests start from a fresh 400-base task holding g1 on the direct strand
 * and g2 on the other.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using rivals;
using Xunit;
using static rivals.tests.Helpers;

namespace rivals.tests
{
	/// <summary>
	/// The object dialogs as Form1 opens them, their controls set as a user sets them and their
	/// handlers called as the controls call them.
	/// </summary>
	public class DialogTests
	{
		/// <summary>
		/// Types the name and the start of transcription as a user does.
		/// </summary>
		static CancelEventArgs TypeStart(Form form, string name, string start)
		{
			// The name is set first because validating the start reads the whole dialog.
			Control<TextBox>(form, "textName").Text = name;
			Control<TextBox>(form, "textTrPoint").Text = start;
			CancelEventArgs e = new CancelEventArgs();
			// The Validating handler is what picks the gene and fills the offset boxes; Cancel set
			// to true means the entry was refused.
			Handler(form, "textTrPoint_Validating", e);
			return e;
		}

		static void OK(Form form)
		{
			Handler(form, "buttonOK_Click", EventArgs.Empty);
			// A subrecover flag still false shows that OK accepted the entry.
			Assert.False(Global.subrecover);
		}

		static void LoadGenes()
		{
			Fresh();
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false, Gene("g1", true, 121, 300), Gene("g2", false, 331, 380))));
		}

		[Fact]
		public void PepIsCreatedShownAndEdited()
		{
			LoadGenes();
			EditPEP dialog = new EditPEP();
			// The start is trimmed, and numTrPoint shows 81 - 121 = -40 against g1's begin.
			Assert.False(TypeStart(dialog, "p1", " 81 ").Cancel);
			Assert.Equal("g1", Control<ComboBox>(dialog, "comboBoxGene").SelectedItem);
			Assert.Equal(-40m, Control<NumericUpDown>(dialog, "numTrPoint").Value);
			Control<ComboBox>(dialog, "comboBoxSigma").SelectedIndex = 0;
			OK(dialog);
			PepAgent pep = Agent<PepAgent>("p1");
			// Tcenter 80 is the typed 81 counted from 0. Begin 40 is 80 - 40, and End 93 is shown
			// later as Right 14.
			Assert.Equal(new[] { 80, 40, 93, 0, 31 }, new[] { pep.Tcenter, pep.Begin, pep.End, pep.Sigma, pep.SigLength });
			// With no lambda typed, the value comes from the configured binding of the chosen
			// sigma, index 0.
			Assert.Equal(Global.config.get_BindSig(0), pep.Lambda);
			Assert.True(Global.taskchanged);

			dialog = new EditPEP(Global.task.findIndex("p1"));
			Assert.Equal("81", Control<TextBox>(dialog, "textTrPoint").Text);
			Assert.Equal(-40m, Control<NumericUpDown>(dialog, "numLeft").Value);
			Assert.Equal(14m, Control<NumericUpDown>(dialog, "numRight").Value);
			Assert.Equal("Sig1", Control<ComboBox>(dialog, "comboBoxSigma").SelectedItem);
			Control<NumericUpDown>(dialog, "numLambda").Value = 0.3m;
			OK(dialog);
			// Two genes plus p1: editing replaced p1 rather than adding a second object.
			Assert.Equal(3, Global.task.NumAgents);
			pep = Agent<PepAgent>("p1");
			Assert.Equal(0.3, pep.Lambda);
			Assert.Equal(new[] { 80, 40, 93 }, new[] { pep.Tcenter, pep.Begin, pep.End });
		}

		[Fact]
		public void NepEKorAndERpoAreCreatedAndShown()
		{
			LoadGenes();
			EditNEP nep = new EditNEP();
			Assert.False(TypeStart(nep, "n1", "81").Cancel);
			// Index 0 of the polymerase list is stored as Polym 2 and shown as RpoTp.
			Control<ComboBox>(nep, "comboBoxRpo").SelectedIndex = 0;
			OK(nep);
			NepAgent n1 = Agent<NepAgent>("n1");
			// Begin 52 is Tcenter 80 - 28, matching Left -28.
			Assert.Equal(new[] { 80, 52, 84, 2 }, new[] { n1.Tcenter, n1.Begin, n1.End, n1.Polym });
			nep = new EditNEP(Global.task.findIndex("n1"));
			Assert.Equal("RpoTp", Control<ComboBox>(nep, "comboBoxRpo").SelectedItem);
			Assert.Equal(-28m, Control<NumericUpDown>(nep, "numLeft").Value);

			// The complementary strand counts the other way
			EditEKor ekor = new EditEKor();
			Control<RadioButton>(ekor, "radioCompStrand").Checked = true;
			Assert.False(TypeStart(ekor, "k1", "391").Cancel);
			Control<NumericUpDown>(ekor, "numLambda").Value = 0.5m;
			OK(ekor);
			EnhancedKorAgent k1 = Agent<EnhancedKorAgent>("k1");
			// On the complementary strand, Left -9 is measured to End 399 and Right 14 to Begin
			// 377, the mirror image of the direct strand.
			Assert.Equal(new[] { 390, 377, 399 }, new[] { k1.Tcenter, k1.Begin, k1.End });
			ekor = new EditEKor(Global.task.findIndex("k1"));
			Assert.Equal(-9m, Control<NumericUpDown>(ekor, "numLeft").Value);
			Assert.Equal(14m, Control<NumericUpDown>(ekor, "numRight").Value);

			EditERpo erpo = new EditERpo();
			Assert.False(TypeStart(erpo, "e1", "101").Cancel);
			Control<NumericUpDown>(erpo, "numLambda").Value = 0.5m;
			OK(erpo);
			EnhancedRepoAgent e1 = Agent<EnhancedRepoAgent>("e1");
			// ERpo spans 100 - 28 = 72 to 104, the same as the NEP above.
			Assert.Equal(new[] { 100, 72, 104 }, new[] { e1.Tcenter, e1.Begin, e1.End });
			Assert.Equal("101", Control<TextBox>(new EditERpo(Global.task.findIndex("e1")), "textTrPoint").Text);
		}

		[Fact]
		public void ReprAndTermAreCreatedAndShown()
		{
			LoadGenes();
			EditRepr repr = new EditRepr();
			Control<TextBox>(repr, "textName").Text = "r1";
			Control<NumericUpDown>(repr, "numBegin").Value = 101;
			Control<NumericUpDown>(repr, "numEnd").Value = 110;
			Control<NumericUpDown>(repr, "numQM").Value = 0.25m;
			OK(repr);
			Repr r1 = Agent<Repr>("r1");
			// Begin and End are typed counted from 1 in number boxes and stored counted from 0.
			Assert.Equal(new[] { 100, 109 }, new[] { r1.Begin, r1.End });
			Assert.Equal(0.25, r1.Qm);
			repr = new EditRepr(Global.task.findIndex("r1"));
			Assert.Equal(110m, Control<NumericUpDown>(repr, "numEnd").Value);

			EditTerm term = new EditTerm();
			Control<TextBox>(term, "textName").Text = "t1";
			Control<RadioButton>(term, "radioCompStrand").Checked = true;
			Control<NumericUpDown>(term, "numBegin").Value = 301;
			Control<NumericUpDown>(term, "numEnd").Value = 305;
			Control<CheckBox>(term, "checkSenseKor").Checked = false;
			OK(term);
			Term t1 = Agent<Term>("t1");
			Assert.Equal(new[] { 300, 304 }, new[] { t1.Begin, t1.End });
			// A checked complementary button gives Strand false.
			Assert.False(t1.Strand || t1.SenseKor);
			term = new EditTerm(Global.task.findIndex("t1"));
			Assert.Equal(301m, Control<NumericUpDown>(term, "numBegin").Value);
			Assert.False(Control<CheckBox>(term, "checkSenseKor").Checked);
		}

		[Fact]
		public void CircularSequenceCountsAcrossTheOrigin()
		{
			Fresh();
			// A circular 400-base task, with g2 on the complementary strand at 11 to 60 and k1 at
			// 111 to 131 starting at 101.
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, true, Gene("g1", true, 121, 300), Gene("g2", false, 11, 60),
				Site("EKor", "k1", true, 111, 131, "Lambda=1\nTcenter=101\nRate=20"))));
			// A span that starts after its start of transcription, on the same turn
			EditEKor ekor = new EditEKor(Global.task.findIndex("k1"));
			// Offsets after the start are shown one higher: 111 - 101 = 10 is shown as 11, and 131
			// - 101 = 30 as 31.
			Assert.Equal(11m, Control<NumericUpDown>(ekor, "numLeft").Value);
			Assert.Equal(31m, Control<NumericUpDown>(ekor, "numRight").Value);

			// Downstream of g2, whose begin lies one turn on
			EditERpo erpo = new EditERpo();
			// g2's begin 11, counted one turn on, is 411, which lies 20 past 391 across the
			// origin.
			Assert.False(TypeStart(erpo, "e1", "391").Cancel);
			Assert.Equal("g2", Control<ComboBox>(erpo, "comboBoxGene").SelectedItem);
			Assert.Equal(20m, Control<NumericUpDown>(erpo, "numTrPoint").Value);

			// A range in the begin box ending at 0
			EditGene gene = new EditGene();
			Control<TextBox>(gene, "textName").Text = "g3";
			Control<TextBox>(gene, "textBegin").Text = "10-0";
			Handler(gene, "textBegin_Validating", new CancelEventArgs());
			// OK is refused with one message, and g3 is not added.
			Assert.Equal(1, ClosingMessages(() => Handler(gene, "buttonOK_Click", EventArgs.Empty)));
			Assert.True(Global.subrecover);
			Global.subrecover = false;
			Assert.Null(Global.task.findAgent("g3"));
		}

		[Fact]
		public void PromotersFarInsideTheirGeneOpenForEditing()
		{
			Fresh();
			// Overlap limits of 300 let promoters at 301 sit 250 bases inside g1, which spans 51
			// to 590.
			Global.config.PEPover = Global.config.NEPover = 300;
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 600, false, Gene("g1", true, 51, 590), Pep("p1", true, 281, 321, 301, 0.1),
				Site("NEP", "n1", true, 281, 321, "Polym=2 \t// RpoTp\nLambda=0.05\nTcenter=301\nRate=42"))));
			// 251 is 301 - 51 = 250, counted without a zero.
			Assert.Equal(251m, Control<NumericUpDown>(new EditPEP(Global.task.findIndex("p1")), "numTrPoint").Value);
			Assert.Equal(251m, Control<NumericUpDown>(new EditNEP(Global.task.findIndex("n1")), "numTrPoint").Value);
		}
	
		[Fact]
		public void EntryFaultsKeepTheDialogOpenAndTheTaskAsItWas()
		{
			LoadGenes();
			EditPEP dialog = new EditPEP();
			CancelEventArgs typed = null;
			// 401 lies past the end of the 400-base sequence, so validation refuses it.
			Assert.Equal(1, ClosingMessages(() => typed = TypeStart(dialog, "p1", "401")));
			Assert.True(typed.Cancel);
			// No gene on the complementary strand lies downstream of 100
			Control<RadioButton>(dialog, "radioCompStrand").Checked = true;
			Assert.Equal(1, ClosingMessages(() => typed = TypeStart(dialog, "p1", "100")));
			Assert.True(typed.Cancel);

			EditERpo erpo = new EditERpo();
			// An empty name passes start validation, and only OK refuses it.
			Assert.False(TypeStart(erpo, "", "101").Cancel);
			Assert.Equal(1, ClosingMessages(() => Handler(erpo, "buttonOK_Click", EventArgs.Empty)));
			Assert.True(Global.subrecover);
			Global.subrecover = false;

			EditRepr repr = new EditRepr();
			Control<TextBox>(repr, "textName").Text = "r1";
			// A repressor with only a name set is refused at OK.
			Assert.Equal(1, ClosingMessages(() => Handler(repr, "buttonOK_Click", EventArgs.Empty)));
			Assert.True(Global.subrecover);
			Global.subrecover = false;
			// Only the two genes remain: no refused entry reached the task.
			Assert.Equal(2, Global.task.NumAgents);
		}

		/// <summary>
		/// Presses Delete on the open dialog and gives the answer to its question.
		/// </summary>
		static void Delete(Form dialog, string answer)
		{
			// Exactly one message box, the delete question, is answered with the given button.
			Assert.Equal(1, Answering("MessageBox", Pressing(answer),
				() => Control<Button>(dialog, "buttonDelete").PerformClick()));
		}

		[Fact]
		public void DeleteAnsweredNoKeepsTheDialogOpen()
		{
			Fresh();
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false, Gene("g1", true, 121, 300),
				Site("Term", "t1", false, 331, 340, "Lambda=1\nSenseKor=True\nSenseRpo=True"))));
			EditTerm term = new EditTerm(Global.task.findIndex("t1"));
			DialogResult afterNo = DialogResult.Ignore;
			// A Forms timer fires inside the message loop of ShowDialog, so the delete clicks
			// happen while the dialog is modal.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) => {
				timer.Stop();
				Delete(term, "No");
				afterNo = term.DialogResult;
				Delete(term, "Yes");
			};
			timer.Start();
			Assert.Equal(DialogResult.Abort, term.ShowDialog());
			// "No" leaves DialogResult at None, so the dialog stays open; "Yes" closes it with
			// Abort and removes t1.
			Assert.Equal(DialogResult.None, afterNo);
			Assert.Null(Global.task.findAgent("t1"));
		}
	}
}
