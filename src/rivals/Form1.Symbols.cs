namespace rivals {
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public partial class Form1 : System.Windows.Forms.Form {

    /// <summary>
    /// This fills the symbol for one agent at (x, y), choosing a fixed outline by agent type and
    /// strand. A disabled agent is drawn with reduced alpha.
    /// </summary>
    private void DrawSymbol(Graphics g, Agent agent, int x, int y) {
      System.Drawing.Point[] pointArray;
      Matrix matrix;
      GraphicsPath path;
      System.Drawing.Point[] pointArray2;
      System.Drawing.Point[] pointArray3;
      System.Drawing.Point[] pointArray4;
      System.Drawing.Point[] pointArray5;
      System.Drawing.Point[] pointArray6;
      System.Drawing.Point[] pointArray7;
      System.Drawing.Point[] pointArray8;
      System.Drawing.Point[] pointArray9;
      System.Drawing.Point[] pointArray10;
      System.Drawing.Point[] pointArray11;
      System.Drawing.Point[] pointArray12;
      System.Drawing.Point[] pointArray13;
      System.Drawing.Point[] pointArray14;
      System.Drawing.Point[] pointArray15;
      System.Drawing.Point[] pointArray16;
      System.Drawing.Point[] pointArray17;
      System.Drawing.Point[] pointArray18;
      System.Drawing.Point[] pointArray19;
      System.Drawing.Point[] pointArray20;
      Term term;
      Term term2;
      SolidBrush brush = null;
      path = null;
      matrix = null;
      pointArray2 = null;
      pointArray = null;
      pointArray3 = null;
      pointArray4 = null;
      pointArray5 = null;
      pointArray6 = null;
      pointArray7 = null;
      pointArray8 = null;
      pointArray9 = null;
      pointArray10 = null;
      pointArray11 = null;
      pointArray12 = null;
      pointArray13 = null;
      pointArray14 = null;
      term2 = null;
      term = null;
      pointArray15 = null;
      pointArray16 = null;
      pointArray17 = null;
      pointArray18 = null;
      pointArray19 = null;
      pointArray20 = null;
      if (agent.Enabled) {
        brush = new SolidBrush(Color.FromArgb(agent.Color));
      } else {
        // Clearing bit 31 halves the alpha byte, so a disabled symbol is drawn see-through. For
        // example, alpha 0xFF becomes 0x7F, and 0x80 becomes 0x00. An alpha already below 0x80 is
        // left as it is, so such an agent looks the same enabled or disabled.
        brush = new SolidBrush(Color.FromArgb(agent.Color & 0x7fffffff));
      }
      path = new GraphicsPath();
      matrix = new Matrix();
      // Every outline below is written in the symbol's own coordinates and shifted by (x, y). For
      // example, the forward gene tip (70, 14) lands at (x + 70, y + 14). All outlines fit inside
      // x 4..70 and y 3..25.
      matrix.Translate((float) x, (float) y, MatrixOrder.Append);

      // Strand picks the direction of the symbol. A forward gene points right with its tip at x
      // 70. A reverse gene is the mirror image, with its tip at x 4 and its body spanning x
      // 15..68.
      if ((agent.Type == AgentTypes.TypeGene) && agent.Strand) {
        pointArray2 = new System.Drawing.Point[8];
        pointArray2[0] = new System.Drawing.Point(6, 7);
        pointArray2[1] = new System.Drawing.Point(0x3b, 7);
        pointArray2[2] = new System.Drawing.Point(0x3b, 3);
        pointArray2[3] = new System.Drawing.Point(70, 14);
        pointArray2[4] = new System.Drawing.Point(0x3b, 0x19);
        pointArray2[5] = new System.Drawing.Point(0x3b, 0x15);
        pointArray2[6] = new System.Drawing.Point(6, 0x15);
        pointArray2[7] = new System.Drawing.Point(6, 7);
        pointArray = pointArray2;
        // TransformPoints overwrites the array in place. This is harmless because every branch
        // builds a fresh array on each call.
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeGene) && !agent.Strand) {
        pointArray3 = new System.Drawing.Point[8];
        pointArray3[0] = new System.Drawing.Point(0x44, 7);
        pointArray3[1] = new System.Drawing.Point(15, 7);
        pointArray3[2] = new System.Drawing.Point(15, 3);
        pointArray3[3] = new System.Drawing.Point(4, 14);
        pointArray3[4] = new System.Drawing.Point(15, 0x19);
        pointArray3[5] = new System.Drawing.Point(15, 0x15);
        pointArray3[6] = new System.Drawing.Point(0x44, 0x15);
        pointArray3[7] = new System.Drawing.Point(0x44, 7);
        pointArray = pointArray3;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypePEP) && agent.Strand) {
        pointArray4 = new System.Drawing.Point[7];
        pointArray4[0] = new System.Drawing.Point(0x16, 5);
        pointArray4[1] = new System.Drawing.Point(0x27, 5);
        pointArray4[2] = new System.Drawing.Point(0x37, 13);
        pointArray4[3] = new System.Drawing.Point(0x37, 14);
        pointArray4[4] = new System.Drawing.Point(0x27, 0x16);
        pointArray4[5] = new System.Drawing.Point(0x16, 0x16);
        pointArray4[6] = new System.Drawing.Point(0x16, 5);
        pointArray = pointArray4;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypePEP) && !agent.Strand) {
        pointArray5 = new System.Drawing.Point[7];
        pointArray5[0] = new System.Drawing.Point(0x13, 13);
        pointArray5[1] = new System.Drawing.Point(0x23, 5);
        pointArray5[2] = new System.Drawing.Point(0x34, 5);
        pointArray5[3] = new System.Drawing.Point(0x34, 0x16);
        pointArray5[4] = new System.Drawing.Point(0x23, 0x16);
        pointArray5[5] = new System.Drawing.Point(0x13, 14);
        pointArray5[6] = new System.Drawing.Point(0x13, 13);
        pointArray = pointArray5;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeNEP) && agent.Strand) {
        pointArray6 = new System.Drawing.Point[9];
        pointArray6[0] = new System.Drawing.Point(0x19, 5);
        pointArray6[1] = new System.Drawing.Point(0x27, 5);
        pointArray6[2] = new System.Drawing.Point(0x27, 9);
        pointArray6[3] = new System.Drawing.Point(0x2f, 9);
        pointArray6[4] = new System.Drawing.Point(0x2f, 0x12);
        pointArray6[5] = new System.Drawing.Point(0x27, 0x12);
        pointArray6[6] = new System.Drawing.Point(0x27, 0x16);
        pointArray6[7] = new System.Drawing.Point(0x19, 0x16);
        pointArray6[8] = new System.Drawing.Point(0x19, 5);
        pointArray = pointArray6;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeNEP) && !agent.Strand) {
        pointArray7 = new System.Drawing.Point[9];
        pointArray7[0] = new System.Drawing.Point(0x1b, 9);
        pointArray7[1] = new System.Drawing.Point(0x23, 9);
        pointArray7[2] = new System.Drawing.Point(0x23, 5);
        pointArray7[3] = new System.Drawing.Point(0x31, 5);
        pointArray7[4] = new System.Drawing.Point(0x31, 0x16);
        pointArray7[5] = new System.Drawing.Point(0x23, 0x16);
        pointArray7[6] = new System.Drawing.Point(0x23, 0x12);
        pointArray7[7] = new System.Drawing.Point(0x1b, 0x12);
        pointArray7[8] = new System.Drawing.Point(0x1b, 9);
        pointArray = pointArray7;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if (agent.Type == AgentTypes.TypeRepr) {
        pointArray8 = new System.Drawing.Point[7];
        pointArray8[0] = new System.Drawing.Point(0x11, 13);
        pointArray8[1] = new System.Drawing.Point(0x25, 4);
        pointArray8[2] = new System.Drawing.Point(0x39, 13);
        pointArray8[3] = new System.Drawing.Point(0x39, 14);
        pointArray8[4] = new System.Drawing.Point(0x25, 0x17);
        pointArray8[5] = new System.Drawing.Point(0x11, 14);
        pointArray8[6] = new System.Drawing.Point(0x11, 13);
        pointArray = pointArray8;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeEKor) && agent.Strand) {
        pointArray9 = new System.Drawing.Point[9];
        pointArray9[0] = new System.Drawing.Point(0x17, 5);
        pointArray9[1] = new System.Drawing.Point(0x27, 13);
        pointArray9[2] = new System.Drawing.Point(0x27, 5);
        pointArray9[3] = new System.Drawing.Point(0x37, 13);
        pointArray9[4] = new System.Drawing.Point(0x37, 14);
        pointArray9[5] = new System.Drawing.Point(0x27, 0x16);
        pointArray9[6] = new System.Drawing.Point(0x27, 14);
        pointArray9[7] = new System.Drawing.Point(0x17, 0x16);
        pointArray9[8] = new System.Drawing.Point(0x17, 5);
        pointArray = pointArray9;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeEKor) && !agent.Strand) {
        pointArray10 = new System.Drawing.Point[9];
        pointArray10[0] = new System.Drawing.Point(0x13, 13);
        pointArray10[1] = new System.Drawing.Point(0x23, 5);
        pointArray10[2] = new System.Drawing.Point(0x23, 13);
        pointArray10[3] = new System.Drawing.Point(0x33, 5);
        pointArray10[4] = new System.Drawing.Point(0x33, 0x16);
        pointArray10[5] = new System.Drawing.Point(0x23, 14);
        pointArray10[6] = new System.Drawing.Point(0x23, 0x16);
        pointArray10[7] = new System.Drawing.Point(0x13, 14);
        pointArray10[8] = new System.Drawing.Point(0x13, 13);
        pointArray = pointArray10;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeERpo) && agent.Strand) {
        pointArray11 = new System.Drawing.Point[0x11];
        pointArray11[0] = new System.Drawing.Point(13, 5);
        pointArray11[1] = new System.Drawing.Point(0x1b, 5);
        pointArray11[2] = new System.Drawing.Point(0x1b, 9);
        pointArray11[3] = new System.Drawing.Point(0x23, 9);
        pointArray11[4] = new System.Drawing.Point(0x23, 5);
        pointArray11[5] = new System.Drawing.Point(0x31, 5);
        pointArray11[6] = new System.Drawing.Point(0x31, 9);
        pointArray11[7] = new System.Drawing.Point(0x39, 9);
        pointArray11[8] = new System.Drawing.Point(0x39, 0x12);
        pointArray11[9] = new System.Drawing.Point(0x31, 0x12);
        pointArray11[10] = new System.Drawing.Point(0x31, 0x16);
        pointArray11[11] = new System.Drawing.Point(0x23, 0x16);
        pointArray11[12] = new System.Drawing.Point(0x23, 0x12);
        pointArray11[13] = new System.Drawing.Point(0x1b, 0x12);
        pointArray11[14] = new System.Drawing.Point(0x1b, 0x16);
        pointArray11[15] = new System.Drawing.Point(13, 0x16);
        pointArray11[16] = new System.Drawing.Point(13, 5);
        pointArray = pointArray11;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeERpo) && !agent.Strand) {
        pointArray12 = new System.Drawing.Point[0x11];
        pointArray12[0] = new System.Drawing.Point(13, 9);
        pointArray12[1] = new System.Drawing.Point(0x15, 9);
        pointArray12[2] = new System.Drawing.Point(0x15, 5);
        pointArray12[3] = new System.Drawing.Point(0x23, 5);
        pointArray12[4] = new System.Drawing.Point(0x23, 9);
        pointArray12[5] = new System.Drawing.Point(0x2b, 9);
        pointArray12[6] = new System.Drawing.Point(0x2b, 5);
        pointArray12[7] = new System.Drawing.Point(0x39, 5);
        pointArray12[8] = new System.Drawing.Point(0x39, 0x16);
        pointArray12[9] = new System.Drawing.Point(0x2b, 0x16);
        pointArray12[10] = new System.Drawing.Point(0x2b, 0x12);
        pointArray12[11] = new System.Drawing.Point(0x23, 0x12);
        pointArray12[12] = new System.Drawing.Point(0x23, 0x16);
        pointArray12[13] = new System.Drawing.Point(0x15, 0x16);
        pointArray12[14] = new System.Drawing.Point(0x15, 0x12);
        pointArray12[15] = new System.Drawing.Point(13, 0x12);
        pointArray12[16] = new System.Drawing.Point(13, 9);
        pointArray = pointArray12;
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeTerm) && agent.Strand) {
        term2 = agent as Term;
        // Three cases are drawn here. When both senses are equal, the symbol is a plain triangle.
        // When only SenseKor is set, it is a pointed peak on a bar. When only SenseRpo is set, it
        // is a flat-topped block on a bar. For forward strand the shape rises above the midline at
        // y 13..14.
        if (term2.SenseKor == term2.SenseRpo) {
          pointArray13 = new System.Drawing.Point[6];
          pointArray13[0] = new System.Drawing.Point(0x11, 13);
          pointArray13[1] = new System.Drawing.Point(0x25, 4);
          pointArray13[2] = new System.Drawing.Point(0x39, 13);
          pointArray13[3] = new System.Drawing.Point(0x39, 14);
          pointArray13[4] = new System.Drawing.Point(0x11, 14);
          pointArray13[5] = new System.Drawing.Point(0x11, 13);
          pointArray = pointArray13;
        } else if (term2.SenseKor) {
          pointArray14 = new System.Drawing.Point[8];
          pointArray14[0] = new System.Drawing.Point(0x11, 10);
          pointArray14[1] = new System.Drawing.Point(0x1b, 10);
          pointArray14[2] = new System.Drawing.Point(0x25, 4);
          pointArray14[3] = new System.Drawing.Point(0x2f, 10);
          pointArray14[4] = new System.Drawing.Point(0x39, 10);
          pointArray14[5] = new System.Drawing.Point(0x39, 14);
          pointArray14[6] = new System.Drawing.Point(0x11, 14);
          pointArray14[7] = new System.Drawing.Point(0x11, 10);
          pointArray = pointArray14;
        } else if (term2.SenseRpo) {
          pointArray15 = new System.Drawing.Point[9];
          pointArray15[0] = new System.Drawing.Point(0x11, 10);
          pointArray15[1] = new System.Drawing.Point(0x1b, 10);
          pointArray15[2] = new System.Drawing.Point(0x1b, 4);
          pointArray15[3] = new System.Drawing.Point(0x2f, 4);
          pointArray15[4] = new System.Drawing.Point(0x2f, 10);
          pointArray15[5] = new System.Drawing.Point(0x39, 10);
          pointArray15[6] = new System.Drawing.Point(0x39, 14);
          pointArray15[7] = new System.Drawing.Point(0x11, 14);
          pointArray15[8] = new System.Drawing.Point(0x11, 10);
          pointArray = pointArray15;
        } else {
          pointArray16 = new System.Drawing.Point[1];
          pointArray16[0] = new System.Drawing.Point(0x25, 14);
          pointArray = pointArray16;
        }
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }
      else if ((agent.Type == AgentTypes.TypeTerm) && !agent.Strand) {
        term = agent as Term;
        // These are the reverse-strand mirrors of the forward terminator shapes, flipped
        // vertically so they hang below y 13 down to y 23.
        if (term.SenseKor == term.SenseRpo) {
          pointArray17 = new System.Drawing.Point[6];
          pointArray17[0] = new System.Drawing.Point(0x11, 13);
          pointArray17[1] = new System.Drawing.Point(0x39, 13);
          pointArray17[2] = new System.Drawing.Point(0x39, 14);
          pointArray17[3] = new System.Drawing.Point(0x25, 0x17);
          pointArray17[4] = new System.Drawing.Point(0x11, 14);
          pointArray17[5] = new System.Drawing.Point(0x11, 13);
          pointArray = pointArray17;
        } else if (term.SenseKor) {
          pointArray18 = new System.Drawing.Point[8];
          pointArray18[0] = new System.Drawing.Point(0x11, 13);
          pointArray18[1] = new System.Drawing.Point(0x39, 13);
          pointArray18[2] = new System.Drawing.Point(0x39, 0x11);
          pointArray18[3] = new System.Drawing.Point(0x2f, 0x11);
          pointArray18[4] = new System.Drawing.Point(0x25, 0x17);
          pointArray18[5] = new System.Drawing.Point(0x1b, 0x11);
          pointArray18[6] = new System.Drawing.Point(0x11, 0x11);
          pointArray18[7] = new System.Drawing.Point(0x11, 13);
          pointArray = pointArray18;
        } else if (term.SenseRpo) {
          pointArray19 = new System.Drawing.Point[9];
          pointArray19[0] = new System.Drawing.Point(0x11, 13);
          pointArray19[1] = new System.Drawing.Point(0x39, 13);
          pointArray19[2] = new System.Drawing.Point(0x39, 0x11);
          pointArray19[3] = new System.Drawing.Point(0x2f, 0x11);
          pointArray19[4] = new System.Drawing.Point(0x2f, 0x17);
          pointArray19[5] = new System.Drawing.Point(0x1b, 0x17);
          pointArray19[6] = new System.Drawing.Point(0x1b, 0x11);
          pointArray19[7] = new System.Drawing.Point(0x11, 0x11);
          pointArray19[8] = new System.Drawing.Point(0x11, 13);
          pointArray = pointArray19;
        } else {
          pointArray20 = new System.Drawing.Point[1];
          pointArray20[0] = new System.Drawing.Point(0x25, 14);
          pointArray = pointArray20;
        }
        matrix.TransformPoints(pointArray);
        path.AddLines(pointArray);
      }

      // If the agent type matches no branch, the path stays empty and nothing is filled. FillPath
      // closes each outline itself, and the repeated first point also closes it explicitly.
      g.FillPath(brush, path);
      pointArray = null;
      // Matrix, GraphicsPath and SolidBrush hold GDI+ handles. They are released on every call
      // once the fill is done.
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

    private void normalToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The check marks are set on every click. The task is redrawn only when the view really
      // changes, so choosing the current view again does nothing.
      normalToolStripMenuItem.Checked = true;
      compactToolStripMenuItem.Checked = false;
      if (!Global.normalview)
      {
        Global.normalview = true;
        RedrawTask();
      }
    }

    private void compactToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // This is the same rule as the normal view: the checks are always updated, and a redraw
      // happens only on an actual switch.
      normalToolStripMenuItem.Checked = false;
      compactToolStripMenuItem.Checked = true;
      if (Global.normalview)
      {
        Global.normalview = false;
        RedrawTask();
      }
    }

    /// <summary>
    /// This runs before the edit menu is shown. It records which agent the menu targets and labels
    /// the toggle items to match that agent's state.
    /// </summary>
    private void contextEditMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      Agent agent;
      string str;
      string str2;
      Control sourceControl;
      sourceControl = null;
      agent = null;
      sourceControl = contextEditMenuStrip.SourceControl;
      // The agent is found by the Name of the control the menu was opened on, so each agent's
      // panel must carry the agent's name.
      agent = Global.task.findAgent(sourceControl.Name);

      // The chosen agent is kept here because the Disable, Hide and Delete click handlers act on
      // Global.contextAgent and do no lookup of their own.
      Global.contextAgent = agent;
      if (agent.Enabled)
      {
        str2 = "Disable";
      }
      else
      {
        str2 = "Enable";
      }
      // Each menu text names the action a click will take, so it shows the opposite of the current
      // state.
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
    /// This copies each main command item's Enabled state onto the matching context run item, so
    /// the context menu never offers a command the main menu has disabled.
    /// </summary>
    private void contextRunMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      int i;
      int cnt = commandToolStripMenuItem.DropDownItems.Count;
      for (i = 0; i < cnt; i++)
      {
        // Items are matched by index, so both menus must list the commands in the same order.
        // Context items beyond the main menu's count keep their current state. Main items beyond
        // the context menu's count are ignored.
        if ((i < contextRunMenuStrip.Items.Count))
        {
          contextRunMenuStrip.Items[i].Enabled = commandToolStripMenuItem.DropDownItems[i].Enabled;
        }
      }
      e.Cancel = false;
    }

    private void disableToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Agent agent;
      Control[] item;
      agent = null;
      item = null;

      agent = Global.contextAgent;

      agent.Enabled = !agent.Enabled;

      // Only direct children of panelTask are searched. Label greying is applied only when the
      // match is exactly a Panel.
      item = panelTask.Controls.Find(agent.Name, false);
      if (((item != null) && ((item[0] != null) && (item[0].GetType() == typeof(Panel)))))
      {
        // Disabling recolours the labels and repaints only this one panel, with no full
        // RedrawTask.
        EnablePanel((Panel) item[0], agent.Enabled);
        item[0].Refresh();
      }
      // Every edit through the context menu sets taskchanged, marking the task as modified.
      Global.taskchanged = true;
      TaskInTitleBar();
    }

    /// <summary>
    /// This recolours only the direct Label children of the panel. Other controls and nested labels
    /// keep their colours.
    /// </summary>
    private void EnablePanel(Panel panel, bool state) {
      int i;
      Control control = null;
      Label agent = null;

      for (i = 0; i < panel.Controls.Count; i++) {

        control = panel.Controls[i];

        // The type check is exact, so controls derived from Label are not recoloured.
        if (!(control.GetType() == typeof(System.Windows.Forms.Label))) {
          continue;
        }
        agent = (Label) control;
        // -16777216 is ARGB 0xFF000000, opaque black, and -8355712 is 0xFF808080, opaque mid-gray.
        // Enabled labels are drawn black and disabled ones gray.
        agent.ForeColor = Color.FromArgb(state ? -16777216 : -8355712);
      }
    }

    private void hideToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Agent agent;
      agent = null;
      agent = Global.contextAgent;

      // Showing or hiding redraws the whole task. This differs from disabling, which refreshes
      // just the one panel.
      agent.Display = !agent.Display;

      Global.taskchanged = true;
      RedrawTask();
    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
      Agent agent;
      string str;
      DialogResult result;
      agent = null;
      str = null;
      agent = Global.contextAgent;
      str = "Are you sure you want to delete the object '" + agent.Name + "' ?";
      result = MessageBox.Show(str, "Rivals: Deleting an object", MessageBoxButtons.YesNo);
      // Any answer other than Yes leaves the task and its changed flag untouched.
      if (result != DialogResult.Yes)
      {
        return;
      }
      // The agent is removed before RedrawTask so that the redraw no longer includes it.
      Global.task.removeAgent(agent);
      Global.taskchanged = true;
      RedrawTask();
    }
}
}
