/*
 * Draws each agent's symbol as a filled polygon whose outline depends on the agent's type and
 * strand. It also handles the normal and compact view menu items, the run context menu, and the
 * edit context menu used to enable, disable, hide, show or delete one agent. When the edit context
 * menu opens, its handler stores the clicked agent in Global.contextAgent, and the Disable, Hide
 * and Delete click handlers act on that stored agent. For that reason the Opening handler must run
 * before any of those clicks. Handlers that change the task set Global.taskchanged and then
 * repaint, either the single agent panel or the whole task view through RedrawTask.
 */
namespace rivals {
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public partial class Form1 : System.Windows.Forms.Form {

    /// <summary>
    /// Builds an outline in a local frame about 70 by 25 pixels, shifts it to (x, y) and fills it
    /// with the agent's colour. Each branch pairs a type with a strand, except TypeRepr, which
    /// draws the same diamond for both strands. If the agent matches no branch, the path stays
    /// empty and FillPath paints nothing. The matrix, path and brush are created and disposed on
    /// every call.
    /// </summary>
    private void DrawSymbol(Graphics g, Agent agent, int x, int y) {
      System.Drawing.Point[] pointArray;
      Matrix matrix;
      GraphicsPath path;
      Term term;
      SolidBrush brush = null;
      if (agent.Enabled) {
        brush = new SolidBrush(Color.FromArgb(agent.Color));
      } else {
        // Clearing the top bit of the ARGB value halves the alpha, so disabled agents are drawn
        // semi-transparent. For example, 0xFF336699 becomes 0x7F336699, which is alpha 255 turned
        // into 127. A colour whose alpha is exactly 0x80 becomes 0x00, which is fully transparent.
        brush = new SolidBrush(Color.FromArgb(agent.Color & 0x7fffffff));
      }
      path = new GraphicsPath();
      matrix = new Matrix();
      // The matrix only translates, so TransformPoints adds (x, y) to every point in place. For
      // example, local point (6, 7) drawn at x=100, y=40 lands at (106, 47).
      matrix.Translate(x, y, MatrixOrder.Append);

      // Draws a right-pointing arrow with a bar from x=6 to 59 and a head whose tip is at (70,
      // 14). The last point repeats the first so the outline closes.
      if ((agent.Type == AgentTypes.TypeGene) && agent.Strand) {
        pointArray = new System.Drawing.Point[8];
        pointArray[0] = new System.Drawing.Point(6, 7);
        pointArray[1] = new System.Drawing.Point(59, 7);
        pointArray[2] = new System.Drawing.Point(59, 3);
        pointArray[3] = new System.Drawing.Point(70, 14);
        pointArray[4] = new System.Drawing.Point(59, 25);
        pointArray[5] = new System.Drawing.Point(59, 21);
        pointArray[6] = new System.Drawing.Point(6, 21);
        pointArray[7] = new System.Drawing.Point(6, 7);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeGene) && !agent.Strand) {
        pointArray = new System.Drawing.Point[8];
        pointArray[0] = new System.Drawing.Point(68, 7);
        pointArray[1] = new System.Drawing.Point(15, 7);
        pointArray[2] = new System.Drawing.Point(15, 3);
        pointArray[3] = new System.Drawing.Point(4, 14);
        pointArray[4] = new System.Drawing.Point(15, 25);
        pointArray[5] = new System.Drawing.Point(15, 21);
        pointArray[6] = new System.Drawing.Point(68, 21);
        pointArray[7] = new System.Drawing.Point(68, 7);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypePEP) && agent.Strand) {
        pointArray = new System.Drawing.Point[7];
        pointArray[0] = new System.Drawing.Point(22, 5);
        pointArray[1] = new System.Drawing.Point(39, 5);
        pointArray[2] = new System.Drawing.Point(55, 13);
        pointArray[3] = new System.Drawing.Point(55, 14);
        pointArray[4] = new System.Drawing.Point(39, 22);
        pointArray[5] = new System.Drawing.Point(22, 22);
        pointArray[6] = new System.Drawing.Point(22, 5);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypePEP) && !agent.Strand) {
        pointArray = new System.Drawing.Point[7];
        pointArray[0] = new System.Drawing.Point(19, 13);
        pointArray[1] = new System.Drawing.Point(35, 5);
        pointArray[2] = new System.Drawing.Point(52, 5);
        pointArray[3] = new System.Drawing.Point(52, 22);
        pointArray[4] = new System.Drawing.Point(35, 22);
        pointArray[5] = new System.Drawing.Point(19, 14);
        pointArray[6] = new System.Drawing.Point(19, 13);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeNEP) && agent.Strand) {
        pointArray = new System.Drawing.Point[9];
        pointArray[0] = new System.Drawing.Point(25, 5);
        pointArray[1] = new System.Drawing.Point(39, 5);
        pointArray[2] = new System.Drawing.Point(39, 9);
        pointArray[3] = new System.Drawing.Point(47, 9);
        pointArray[4] = new System.Drawing.Point(47, 18);
        pointArray[5] = new System.Drawing.Point(39, 18);
        pointArray[6] = new System.Drawing.Point(39, 22);
        pointArray[7] = new System.Drawing.Point(25, 22);
        pointArray[8] = new System.Drawing.Point(25, 5);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeNEP) && !agent.Strand) {
        pointArray = new System.Drawing.Point[9];
        pointArray[0] = new System.Drawing.Point(27, 9);
        pointArray[1] = new System.Drawing.Point(35, 9);
        pointArray[2] = new System.Drawing.Point(35, 5);
        pointArray[3] = new System.Drawing.Point(49, 5);
        pointArray[4] = new System.Drawing.Point(49, 22);
        pointArray[5] = new System.Drawing.Point(35, 22);
        pointArray[6] = new System.Drawing.Point(35, 18);
        pointArray[7] = new System.Drawing.Point(27, 18);
        pointArray[8] = new System.Drawing.Point(27, 9);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if (agent.Type == AgentTypes.TypeRepr) {
        pointArray = new System.Drawing.Point[7];
        pointArray[0] = new System.Drawing.Point(17, 13);
        pointArray[1] = new System.Drawing.Point(37, 4);
        pointArray[2] = new System.Drawing.Point(57, 13);
        pointArray[3] = new System.Drawing.Point(57, 14);
        pointArray[4] = new System.Drawing.Point(37, 23);
        pointArray[5] = new System.Drawing.Point(17, 14);
        pointArray[6] = new System.Drawing.Point(17, 13);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeEKor) && agent.Strand) {
        pointArray = new System.Drawing.Point[9];
        pointArray[0] = new System.Drawing.Point(23, 5);
        pointArray[1] = new System.Drawing.Point(39, 13);
        pointArray[2] = new System.Drawing.Point(39, 5);
        pointArray[3] = new System.Drawing.Point(55, 13);
        pointArray[4] = new System.Drawing.Point(55, 14);
        pointArray[5] = new System.Drawing.Point(39, 22);
        pointArray[6] = new System.Drawing.Point(39, 14);
        pointArray[7] = new System.Drawing.Point(23, 22);
        pointArray[8] = new System.Drawing.Point(23, 5);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeEKor) && !agent.Strand) {
        pointArray = new System.Drawing.Point[9];
        pointArray[0] = new System.Drawing.Point(19, 13);
        pointArray[1] = new System.Drawing.Point(35, 5);
        pointArray[2] = new System.Drawing.Point(35, 13);
        pointArray[3] = new System.Drawing.Point(51, 5);
        pointArray[4] = new System.Drawing.Point(51, 22);
        pointArray[5] = new System.Drawing.Point(35, 14);
        pointArray[6] = new System.Drawing.Point(35, 22);
        pointArray[7] = new System.Drawing.Point(19, 14);
        pointArray[8] = new System.Drawing.Point(19, 13);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeERpo) && agent.Strand) {
        pointArray = new System.Drawing.Point[17];
        pointArray[0] = new System.Drawing.Point(13, 5);
        pointArray[1] = new System.Drawing.Point(27, 5);
        pointArray[2] = new System.Drawing.Point(27, 9);
        pointArray[3] = new System.Drawing.Point(35, 9);
        pointArray[4] = new System.Drawing.Point(35, 5);
        pointArray[5] = new System.Drawing.Point(49, 5);
        pointArray[6] = new System.Drawing.Point(49, 9);
        pointArray[7] = new System.Drawing.Point(57, 9);
        pointArray[8] = new System.Drawing.Point(57, 18);
        pointArray[9] = new System.Drawing.Point(49, 18);
        pointArray[10] = new System.Drawing.Point(49, 22);
        pointArray[11] = new System.Drawing.Point(35, 22);
        pointArray[12] = new System.Drawing.Point(35, 18);
        pointArray[13] = new System.Drawing.Point(27, 18);
        pointArray[14] = new System.Drawing.Point(27, 22);
        pointArray[15] = new System.Drawing.Point(13, 22);
        pointArray[16] = new System.Drawing.Point(13, 5);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeERpo) && !agent.Strand) {
        pointArray = new System.Drawing.Point[17];
        pointArray[0] = new System.Drawing.Point(13, 9);
        pointArray[1] = new System.Drawing.Point(21, 9);
        pointArray[2] = new System.Drawing.Point(21, 5);
        pointArray[3] = new System.Drawing.Point(35, 5);
        pointArray[4] = new System.Drawing.Point(35, 9);
        pointArray[5] = new System.Drawing.Point(43, 9);
        pointArray[6] = new System.Drawing.Point(43, 5);
        pointArray[7] = new System.Drawing.Point(57, 5);
        pointArray[8] = new System.Drawing.Point(57, 22);
        pointArray[9] = new System.Drawing.Point(43, 22);
        pointArray[10] = new System.Drawing.Point(43, 18);
        pointArray[11] = new System.Drawing.Point(35, 18);
        pointArray[12] = new System.Drawing.Point(35, 22);
        pointArray[13] = new System.Drawing.Point(21, 22);
        pointArray[14] = new System.Drawing.Point(21, 18);
        pointArray[15] = new System.Drawing.Point(13, 18);
        pointArray[16] = new System.Drawing.Point(13, 9);
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeTerm) && agent.Strand) {
        // The cast expects every agent of type TypeTerm to be a Term, because SenseKor and
        // SenseRpo are read from it straight away.
        term = agent as Term;
        // Equal senses, either both set or both clear, give a plain triangle rising to (37, 4)
        // from a base at y=13 to 14. SenseKor alone puts that peak on a raised strip from y=10 to
        // 14. SenseRpo alone puts a square bump from x=27 to 47 on the same strip.
        if (term.SenseKor == term.SenseRpo) {
          pointArray = new System.Drawing.Point[6];
          pointArray[0] = new System.Drawing.Point(17, 13);
          pointArray[1] = new System.Drawing.Point(37, 4);
          pointArray[2] = new System.Drawing.Point(57, 13);
          pointArray[3] = new System.Drawing.Point(57, 14);
          pointArray[4] = new System.Drawing.Point(17, 14);
          pointArray[5] = new System.Drawing.Point(17, 13);
        } else if (term.SenseKor) {
          pointArray = new System.Drawing.Point[8];
          pointArray[0] = new System.Drawing.Point(17, 10);
          pointArray[1] = new System.Drawing.Point(27, 10);
          pointArray[2] = new System.Drawing.Point(37, 4);
          pointArray[3] = new System.Drawing.Point(47, 10);
          pointArray[4] = new System.Drawing.Point(57, 10);
          pointArray[5] = new System.Drawing.Point(57, 14);
          pointArray[6] = new System.Drawing.Point(17, 14);
          pointArray[7] = new System.Drawing.Point(17, 10);
        } else if (term.SenseRpo) {
          pointArray = new System.Drawing.Point[9];
          pointArray[0] = new System.Drawing.Point(17, 10);
          pointArray[1] = new System.Drawing.Point(27, 10);
          pointArray[2] = new System.Drawing.Point(27, 4);
          pointArray[3] = new System.Drawing.Point(47, 4);
          pointArray[4] = new System.Drawing.Point(47, 10);
          pointArray[5] = new System.Drawing.Point(57, 10);
          pointArray[6] = new System.Drawing.Point(57, 14);
          pointArray[7] = new System.Drawing.Point(17, 14);
          pointArray[8] = new System.Drawing.Point(17, 10);
        } else {
          pointArray = new System.Drawing.Point[1];
          pointArray[0] = new System.Drawing.Point(37, 14);
        }
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeTerm) && !agent.Strand) {
        // Draws the reverse strand flipped vertically. The flat edge is at y=13 and the triangle,
        // strip or square bump hangs down to y=23.
        term = agent as Term;
        if (term.SenseKor == term.SenseRpo) {
          pointArray = new System.Drawing.Point[6];
          pointArray[0] = new System.Drawing.Point(17, 13);
          pointArray[1] = new System.Drawing.Point(57, 13);
          pointArray[2] = new System.Drawing.Point(57, 14);
          pointArray[3] = new System.Drawing.Point(37, 23);
          pointArray[4] = new System.Drawing.Point(17, 14);
          pointArray[5] = new System.Drawing.Point(17, 13);
        } else if (term.SenseKor) {
          pointArray = new System.Drawing.Point[8];
          pointArray[0] = new System.Drawing.Point(17, 13);
          pointArray[1] = new System.Drawing.Point(57, 13);
          pointArray[2] = new System.Drawing.Point(57, 17);
          pointArray[3] = new System.Drawing.Point(47, 17);
          pointArray[4] = new System.Drawing.Point(37, 23);
          pointArray[5] = new System.Drawing.Point(27, 17);
          pointArray[6] = new System.Drawing.Point(17, 17);
          pointArray[7] = new System.Drawing.Point(17, 13);
        } else if (term.SenseRpo) {
          pointArray = new System.Drawing.Point[9];
          pointArray[0] = new System.Drawing.Point(17, 13);
          pointArray[1] = new System.Drawing.Point(57, 13);
          pointArray[2] = new System.Drawing.Point(57, 17);
          pointArray[3] = new System.Drawing.Point(47, 17);
          pointArray[4] = new System.Drawing.Point(47, 23);
          pointArray[5] = new System.Drawing.Point(27, 23);
          pointArray[6] = new System.Drawing.Point(27, 17);
          pointArray[7] = new System.Drawing.Point(17, 17);
          pointArray[8] = new System.Drawing.Point(17, 13);
        } else {
          pointArray = new System.Drawing.Point[1];
          pointArray[0] = new System.Drawing.Point(37, 14);
        }
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }

      // AddLines joins consecutive points into one figure, and FillPath closes any open figure
      // when filling it. The disposal below follows the fill, so the brush and path are still
      // alive while drawing.
      g.FillPath(brush, path);
      if (matrix != null) {
        matrix.Dispose();
      }
      if (path != null) {
        path.Dispose();
      }
      if (brush != null) {
        brush.Dispose();
      }
    }

    /// <summary>
    /// Together with the compact handler, keeps the two items acting as a radio pair. Redrawing
    /// happens only when the mode actually changes, so clicking the already-selected view does not
    /// rebuild the task display.
    /// </summary>
    private void normalToolStripMenuItem_Click(object sender, EventArgs e)
    {
      normalToolStripMenuItem.Checked = true;
      compactToolStripMenuItem.Checked = false;
      if (!Global.normalview)
      {
        Global.normalview = true;
        RedrawTask();
      }
    }

    /// <summary>
    /// Mirrors the normal-view handler. It checks only the compact item and calls RedrawTask only
    /// when switching away from normal view.
    /// </summary>
    private void compactToolStripMenuItem_Click(object sender, EventArgs e)
    {
      normalToolStripMenuItem.Checked = false;
      compactToolStripMenuItem.Checked = true;
      if (Global.normalview)
      {
        Global.normalview = false;
        RedrawTask();
      }
    }

    /// <summary>
    /// Looks up the agent whose name equals the Name of the control that was right-clicked, because
    /// agent panels are named after their agents. It stores that agent for the click handlers. The
    /// menu labels are set to the action a click will perform, for example "Enable" when the agent
    /// is currently disabled.
    /// </summary>
    private void contextEditMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      Agent agent;
      string str;
      string str2;
      Control sourceControl;
      sourceControl = contextEditMenuStrip.SourceControl;
      agent = Global.task.findAgent(sourceControl.Name);

      Global.contextAgent = agent;
      if (agent.Enabled)
      {
        str2 = "Disable";
      }
      else
      {
        str2 = "Enable";
      }
      disableToolStripMenuItem.Text = str2;
      if (agent.Display)
      {
        str = "Hide";
      }
      else
      {
        str = "Show";
      }
      hideToolStripMenuItem.Text = str;
      e.Cancel = false;
    }

    /// <summary>
    /// Copies each command menu entry's Enabled state onto the run context menu entry at the same
    /// index, so both menus must list their commands in the same order. The Items.Count check stops
    /// at the shorter list, and any extra context entries keep their current state.
    /// </summary>
    private void contextRunMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      int i;
      int cnt = commandToolStripMenuItem.DropDownItems.Count;
      for (i = 0; i < cnt; i++)
      {
        if (i < contextRunMenuStrip.Items.Count)
        {
          contextRunMenuStrip.Items[i].Enabled = commandToolStripMenuItem.DropDownItems[i].Enabled;
        }
      }
      e.Cancel = false;
    }

    /// <summary>
    /// Flips the stored agent's Enabled flag and only greys or un-greys its existing panel instead
    /// of rebuilding the view. The DrawSymbol colour change appears when that panel repaints on
    /// Refresh.
    /// </summary>
    private void disableToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Agent agent;
      Control[] item;
      agent = Global.contextAgent;

      agent.Enabled = !agent.Enabled;

      // With searchAllChildren set to false, only direct children of panelTask are searched for a
      // control with the agent's name.
      item = panelTask.Controls.Find(agent.Name, false);
      // The type test is an exact match, so a control derived from Panel is not recoloured or
      // refreshed.
      if (item != null && item[0] != null && item[0].GetType() == typeof(Panel))
      {
        EnablePanel((Panel) item[0], agent.Enabled);
        item[0].Refresh();
      }
      // The task is marked changed before the title bar update, so the title is built from the new
      // state.
      Global.taskchanged = true;
      TaskInTitleBar();
    }

    /// <summary>
    /// Sets the text colour of every direct child of the panel that is exactly a Label. Derived
    /// label types, other controls and nested children are left unchanged.
    /// </summary>
    private void EnablePanel(Panel panel, bool state) {
      int i;
      Control control = null;
      Label label = null;

      for (i = 0; i < panel.Controls.Count; i++) {

        control = panel.Controls[i];

        if (!(control.GetType() == typeof(System.Windows.Forms.Label))) {
          continue;
        }
        label = (Label) control;
        // Enabled labels are drawn black and disabled ones gray.
        label.ForeColor = state ? Color.Black : Color.Gray;
      }
    }

    /// <summary>
    /// Toggles whether the stored agent is displayed. Unlike the Disable handler, which refreshes
    /// only one panel, this rebuilds the whole task view through RedrawTask.
    /// </summary>
    private void hideToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Agent agent;
      agent = Global.contextAgent;

      agent.Display = !agent.Display;

      Global.taskchanged = true;
      RedrawTask();
    }

    /// <summary>
    /// Asks the user to confirm deleting the stored agent, which is named in the prompt. Any answer
    /// other than Yes returns with the task unchanged. On Yes, the agent is removed from
    /// Global.task, the task is flagged as changed and the view is redrawn.
    /// </summary>
    private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
      Agent agent;
      string str;
      DialogResult result;
      agent = Global.contextAgent;
      str = "Are you sure you want to delete the object '" + agent.Name + "' ?";
      result = MessageBox.Show(str, "Rivals: Deleting an object", MessageBoxButtons.YesNo);
      if (result != DialogResult.Yes)
      {
        return;
      }
      Global.task.removeAgent(agent);
      Global.taskchanged = true;
      RedrawTask();
    }
}
}
