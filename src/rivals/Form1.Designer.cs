namespace rivals
{
    partial class Form1
    {
        /// <summary>
        /// The main window's controls, as the designer writes them; Form1.cs declares them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importDNASequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getFromClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.runJobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripOutFilename = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addGeneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPEPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNEPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addReprToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addEKorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addERpoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTermToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editGeneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPEPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editNEPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editReprToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editEKorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editERpoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editTermToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circularToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.runJobToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdLineArgumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolNewTask = new System.Windows.Forms.ToolStripButton();
            this.toolLoadTask = new System.Windows.Forms.ToolStripButton();
            this.toolSaveTask = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorPlus = new System.Windows.Forms.ToolStripSeparator();
            this.toolGene = new System.Windows.Forms.ToolStripButton();
            this.toolPEP = new System.Windows.Forms.ToolStripButton();
            this.toolNEP = new System.Windows.Forms.ToolStripButton();
            this.toolRepr = new System.Windows.Forms.ToolStripButton();
            this.toolKor = new System.Windows.Forms.ToolStripButton();
            this.toolRpo = new System.Windows.Forms.ToolStripButton();
            this.toolTerm = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStart = new System.Windows.Forms.ToolStripButton();
            this.toolPause = new System.Windows.Forms.ToolStripButton();
            this.toolStop = new System.Windows.Forms.ToolStripButton();
            this.toolReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolDNA = new System.Windows.Forms.ToolStripButton();
            this.toolCircle = new System.Windows.Forms.ToolStripButton();
            this.toolLocation = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusPhysicalTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusPhysicalTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressPhysical = new System.Windows.Forms.ToolStripProgressBar();
            this.statusElapsedTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusElapsedTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressElapsed = new System.Windows.Forms.ToolStripProgressBar();
            this.statusTest = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusEx = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelTask = new System.Windows.Forms.Panel();
            this.panelTrackBar = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.timerElapsed = new System.Windows.Forms.Timer(this.components);
            this.backgroundModel = new System.ComponentModel.BackgroundWorker();
            this.contextEditMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextRunMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panelTrackBar.SuspendLayout();
            this.contextEditMenuStrip.SuspendLayout();
            this.contextRunMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.commandToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(800, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTaskToolStripMenuItem,
            this.loadTaskToolStripMenuItem,
            this.saveTaskToolStripMenuItem,
            this.saveAsTaskToolStripMenuItem,
            this.closeTaskToolStripMenuItem,
            this.toolStripSeparator1,
            this.importDNASequenceToolStripMenuItem,
            this.getFromClipboardToolStripMenuItem,
            this.toolStripSeparator2,
            this.runJobToolStripMenuItem,
            this.outputToFileToolStripMenuItem,
            this.toolStripSeparator12,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newTaskToolStripMenuItem
            // 
            this.newTaskToolStripMenuItem.Name = "newTaskToolStripMenuItem";
            this.newTaskToolStripMenuItem.Text = "&New task";
            this.newTaskToolStripMenuItem.Click += new System.EventHandler(this.newTaskToolStripMenuItem_Click);
            // 
            // loadTaskToolStripMenuItem
            // 
            this.loadTaskToolStripMenuItem.Name = "loadTaskToolStripMenuItem";
            this.loadTaskToolStripMenuItem.Text = "&Load task...";
            this.loadTaskToolStripMenuItem.Click += new System.EventHandler(this.loadTaskToolStripMenuItem_Click);
            // 
            // saveTaskToolStripMenuItem
            // 
            this.saveTaskToolStripMenuItem.Name = "saveTaskToolStripMenuItem";
            this.saveTaskToolStripMenuItem.Text = "&Save task";
            this.saveTaskToolStripMenuItem.Click += new System.EventHandler(this.saveTaskToolStripMenuItem_Click);
            // 
            // saveAsTaskToolStripMenuItem
            // 
            this.saveAsTaskToolStripMenuItem.Name = "saveAsTaskToolStripMenuItem";
            this.saveAsTaskToolStripMenuItem.Text = "Save task &as...";
            this.saveAsTaskToolStripMenuItem.Click += new System.EventHandler(this.saveAsTaskToolStripMenuItem_Click);
            // 
            // closeTaskToolStripMenuItem
            // 
            this.closeTaskToolStripMenuItem.Name = "closeTaskToolStripMenuItem";
            this.closeTaskToolStripMenuItem.Text = "&Close task";
            this.closeTaskToolStripMenuItem.Click += new System.EventHandler(this.closeTaskToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // importDNASequenceToolStripMenuItem
            // 
            this.importDNASequenceToolStripMenuItem.Name = "importDNASequenceToolStripMenuItem";
            this.importDNASequenceToolStripMenuItem.Text = "&Import DNA sequence...";
            this.importDNASequenceToolStripMenuItem.Click += new System.EventHandler(this.importDNASequenceToolStripMenuItem_Click);
            // 
            // getFromClipboardToolStripMenuItem
            // 
            this.getFromClipboardToolStripMenuItem.Name = "getFromClipboardToolStripMenuItem";
            this.getFromClipboardToolStripMenuItem.Text = "&Get from clipboard";
            this.getFromClipboardToolStripMenuItem.Click += new System.EventHandler(this.getFromClipboardToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // runJobToolStripMenuItem
            // 
            this.runJobToolStripMenuItem.Name = "runJobToolStripMenuItem";
            this.runJobToolStripMenuItem.Text = "&Run job...";
            this.runJobToolStripMenuItem.Enabled = false;
            this.runJobToolStripMenuItem.Click += new System.EventHandler(this.runJobToolStripMenuItem_Click);
            // 
            // outputToFileToolStripMenuItem
            // 
            this.outputToFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOutFilename});
            this.outputToFileToolStripMenuItem.Name = "outputToFileToolStripMenuItem";
            this.outputToFileToolStripMenuItem.Text = "&Output to file";
            this.outputToFileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.outputToFileToolStripMenuItem_DropDownOpening);
            this.outputToFileToolStripMenuItem.DropDownClosed += new System.EventHandler(this.outputToFileToolStripMenuItem_DropDownClosed);
            // 
            // toolStripOutFilename
            // 
            this.toolStripOutFilename.Name = "toolStripOutFilename";
            this.toolStripOutFilename.Size = new System.Drawing.Size(250, 23);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.objectToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Text = "&Add";
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addGeneToolStripMenuItem,
            this.addPEPToolStripMenuItem,
            this.addNEPToolStripMenuItem,
            this.addReprToolStripMenuItem,
            this.addEKorMenuItem,
            this.addERpoMenuItem,
            this.addTermToolStripMenuItem});
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // addGeneToolStripMenuItem
            // 
            this.addGeneToolStripMenuItem.Name = "addGeneToolStripMenuItem";
            this.addGeneToolStripMenuItem.Text = "&Gene...";
            this.addGeneToolStripMenuItem.Click += new System.EventHandler(this.geneToolStripMenuItem_Click);
            // 
            // addPEPToolStripMenuItem
            // 
            this.addPEPToolStripMenuItem.Name = "addPEPToolStripMenuItem";
            this.addPEPToolStripMenuItem.Text = "&PEP promoter...";
            this.addPEPToolStripMenuItem.Click += new System.EventHandler(this.pepToolStripMenuItem_Click);
            // 
            // addNEPToolStripMenuItem
            // 
            this.addNEPToolStripMenuItem.Name = "addNEPToolStripMenuItem";
            this.addNEPToolStripMenuItem.Text = "&NEP promoter...";
            this.addNEPToolStripMenuItem.Click += new System.EventHandler(this.nepToolStripMenuItem_Click);
            // 
            // addReprToolStripMenuItem
            // 
            this.addReprToolStripMenuItem.Name = "addReprToolStripMenuItem";
            this.addReprToolStripMenuItem.Text = "&Repressor...";
            this.addReprToolStripMenuItem.Click += new System.EventHandler(this.reprToolStripMenuItem_Click);
            // 
            // addEKorMenuItem
            // 
            this.addEKorMenuItem.Name = "addEKorMenuItem";
            this.addEKorMenuItem.Text = "E&Kor site...";
            this.addEKorMenuItem.Click += new System.EventHandler(this.ekorToolStripMenuItem_Click);
            // 
            // addERpoMenuItem
            // 
            this.addERpoMenuItem.Name = "addERpoMenuItem";
            this.addERpoMenuItem.Text = "E&Rpo site...";
            this.addERpoMenuItem.Click += new System.EventHandler(this.erpoToolStripMenuItem_Click);
            // 
            // addTermToolStripMenuItem
            // 
            this.addTermToolStripMenuItem.Name = "addTermToolStripMenuItem";
            this.addTermToolStripMenuItem.Text = "&Terminator...";
            this.addTermToolStripMenuItem.Click += new System.EventHandler(this.termToolStripMenuItem_Click);
            // 
            // objectToolStripMenuItem
            // 
            this.objectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editGeneToolStripMenuItem,
            this.editPEPToolStripMenuItem,
            this.editNEPToolStripMenuItem,
            this.editReprToolStripMenuItem,
            this.editEKorToolStripMenuItem,
            this.editERpoToolStripMenuItem,
            this.editTermToolStripMenuItem});
            this.objectToolStripMenuItem.Name = "objectToolStripMenuItem";
            this.objectToolStripMenuItem.Text = "&Object";
            // 
            // editGeneToolStripMenuItem
            // 
            this.editGeneToolStripMenuItem.Name = "editGeneToolStripMenuItem";
            this.editGeneToolStripMenuItem.Text = "&Gene";
            this.editGeneToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editGeneToolStripMenuItem_DropDownItemClicked);
            // 
            // editPEPToolStripMenuItem
            // 
            this.editPEPToolStripMenuItem.Name = "editPEPToolStripMenuItem";
            this.editPEPToolStripMenuItem.Text = "&PEP";
            this.editPEPToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editPEPToolStripMenuItem_DropDownItemClicked);
            // 
            // editNEPToolStripMenuItem
            // 
            this.editNEPToolStripMenuItem.Name = "editNEPToolStripMenuItem";
            this.editNEPToolStripMenuItem.Text = "&NEP";
            this.editNEPToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editNEPToolStripMenuItem_DropDownItemClicked);
            // 
            // editReprToolStripMenuItem
            // 
            this.editReprToolStripMenuItem.Name = "editReprToolStripMenuItem";
            this.editReprToolStripMenuItem.Text = "&Repr";
            this.editReprToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editReprToolStripMenuItem_DropDownItemClicked);
            // 
            // editEKorToolStripMenuItem
            // 
            this.editEKorToolStripMenuItem.Name = "editEKorToolStripMenuItem";
            this.editEKorToolStripMenuItem.Text = "E&Kor";
            this.editEKorToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editEKorToolStripMenuItem_DropDownItemClicked);
            // 
            // editERpoToolStripMenuItem
            // 
            this.editERpoToolStripMenuItem.Name = "editERpoToolStripMenuItem";
            this.editERpoToolStripMenuItem.Text = "E&Rpo";
            this.editERpoToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editERpoToolStripMenuItem_DropDownItemClicked);
            // 
            // editTermToolStripMenuItem
            // 
            this.editTermToolStripMenuItem.Name = "editTermToolStripMenuItem";
            this.editTermToolStripMenuItem.Text = "&Term";
            this.editTermToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.editTermToolStripMenuItem_DropDownItemClicked);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalToolStripMenuItem,
            this.compactToolStripMenuItem,
            this.toolStripSeparator8,
            this.refreshToolStripMenuItem,
            this.locationsToolStripMenuItem,
            this.plusToolStripMenuItem,
            this.jointToolStripMenuItem,
            this.circularToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Text = "&Normal";
            this.normalToolStripMenuItem.Checked = true;
            this.normalToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.normalToolStripMenuItem_Click);
            // 
            // compactToolStripMenuItem
            // 
            this.compactToolStripMenuItem.Name = "compactToolStripMenuItem";
            this.compactToolStripMenuItem.Text = "&Compact";
            this.compactToolStripMenuItem.Click += new System.EventHandler(this.compactToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // locationsToolStripMenuItem
            // 
            this.locationsToolStripMenuItem.Name = "locationsToolStripMenuItem";
            this.locationsToolStripMenuItem.Text = "&Locations";
            this.locationsToolStripMenuItem.Click += new System.EventHandler(this.locationsToolStripMenuItem_Click);
            // 
            // plusToolStripMenuItem
            // 
            this.plusToolStripMenuItem.Name = "plusToolStripMenuItem";
            this.plusToolStripMenuItem.Text = "&Plus buttons";
            this.plusToolStripMenuItem.CheckOnClick = true;
            this.plusToolStripMenuItem.Click += new System.EventHandler(this.plusToolStripMenuItem_Click);
            // 
            // jointToolStripMenuItem
            // 
            this.jointToolStripMenuItem.Name = "jointToolStripMenuItem";
            this.jointToolStripMenuItem.Text = "&Joint counts";
            this.jointToolStripMenuItem.Checked = true;
            this.jointToolStripMenuItem.CheckOnClick = true;
            this.jointToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.jointToolStripMenuItem.Click += new System.EventHandler(this.jointToolStripMenuItem_Click);
            // 
            // circularToolStripMenuItem
            // 
            this.circularToolStripMenuItem.Name = "circularToolStripMenuItem";
            this.circularToolStripMenuItem.Text = "C&ircular DNA";
            this.circularToolStripMenuItem.Click += new System.EventHandler(this.circularToolStripMenuItem_Click);
            // 
            // commandToolStripMenuItem
            // 
            this.commandToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem,
            this.pauseToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.resetToolStripMenuItem,
            this.toolStripSeparator7,
            this.runJobToolStripMenuItem1});
            this.commandToolStripMenuItem.Name = "commandToolStripMenuItem";
            this.commandToolStripMenuItem.Text = "&Command";
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Text = "&Run";
            this.runToolStripMenuItem.Enabled = false;
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Text = "&Pause";
            this.pauseToolStripMenuItem.Enabled = false;
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Text = "&Stop";
            this.stopToolStripMenuItem.Enabled = false;
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Text = "R&eset";
            this.resetToolStripMenuItem.Enabled = false;
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // runJobToolStripMenuItem1
            // 
            this.runJobToolStripMenuItem1.Name = "runJobToolStripMenuItem1";
            this.runJobToolStripMenuItem1.Text = "Run &job...";
            this.runJobToolStripMenuItem1.Click += new System.EventHandler(this.runJobToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.toolStripSeparator10,
            this.cmdLineArgumentsToolStripMenuItem,
            this.toolStripSeparator11,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // cmdLineArgumentsToolStripMenuItem
            // 
            this.cmdLineArgumentsToolStripMenuItem.Name = "cmdLineArgumentsToolStripMenuItem";
            this.cmdLineArgumentsToolStripMenuItem.Text = "&Command line arguments";
            this.cmdLineArgumentsToolStripMenuItem.Click += new System.EventHandler(this.cmdLineArgumentsToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "&About Rivals";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNewTask,
            this.toolLoadTask,
            this.toolSaveTask,
            this.toolStripSeparator3,
            this.toolStripSeparatorPlus,
            this.toolGene,
            this.toolPEP,
            this.toolNEP,
            this.toolRepr,
            this.toolKor,
            this.toolRpo,
            this.toolTerm,
            this.toolStripSeparator4,
            this.toolStart,
            this.toolPause,
            this.toolStop,
            this.toolReset,
            this.toolStripSeparator5,
            this.toolRefresh,
            this.toolOptions,
            this.toolStripSeparator6,
            this.toolDNA,
            this.toolCircle,
            this.toolLocation});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 1;
            // 
            // toolNewTask
            // 
            this.toolNewTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolNewTask.Name = "toolNewTask";
            this.toolNewTask.Text = "New";
            this.toolNewTask.Click += new System.EventHandler(this.newTaskToolStripMenuItem_Click);
            // 
            // toolLoadTask
            // 
            this.toolLoadTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolLoadTask.Name = "toolLoadTask";
            this.toolLoadTask.Text = "Load";
            this.toolLoadTask.Click += new System.EventHandler(this.loadTaskToolStripMenuItem_Click);
            // 
            // toolSaveTask
            // 
            this.toolSaveTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolSaveTask.Name = "toolSaveTask";
            this.toolSaveTask.Text = "Save";
            this.toolSaveTask.Click += new System.EventHandler(this.saveTaskToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripSeparatorPlus
            // 
            this.toolStripSeparatorPlus.Name = "toolStripSeparatorPlus";
            // 
            // toolGene
            // 
            this.toolGene.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolGene.Name = "toolGene";
            this.toolGene.Text = "+Gene";
            this.toolGene.Click += new System.EventHandler(this.geneToolStripMenuItem_Click);
            // 
            // toolPEP
            // 
            this.toolPEP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolPEP.Name = "toolPEP";
            this.toolPEP.Text = "+PEP";
            this.toolPEP.Click += new System.EventHandler(this.pepToolStripMenuItem_Click);
            // 
            // toolNEP
            // 
            this.toolNEP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolNEP.Name = "toolNEP";
            this.toolNEP.Text = "+NEP";
            this.toolNEP.Click += new System.EventHandler(this.nepToolStripMenuItem_Click);
            // 
            // toolRepr
            // 
            this.toolRepr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolRepr.Name = "toolRepr";
            this.toolRepr.Text = "+Repr";
            this.toolRepr.Click += new System.EventHandler(this.reprToolStripMenuItem_Click);
            // 
            // toolKor
            // 
            this.toolKor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolKor.Name = "toolKor";
            this.toolKor.Text = "+EKor";
            this.toolKor.Click += new System.EventHandler(this.ekorToolStripMenuItem_Click);
            // 
            // toolRpo
            // 
            this.toolRpo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolRpo.Name = "toolRpo";
            this.toolRpo.Text = "+ERpo";
            this.toolRpo.Click += new System.EventHandler(this.erpoToolStripMenuItem_Click);
            // 
            // toolTerm
            // 
            this.toolTerm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolTerm.Name = "toolTerm";
            this.toolTerm.Text = "+Term";
            this.toolTerm.Click += new System.EventHandler(this.termToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStart
            // 
            this.toolStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStart.Name = "toolStart";
            this.toolStart.Text = "Start";
            this.toolStart.Enabled = false;
            this.toolStart.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // toolPause
            // 
            this.toolPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolPause.Name = "toolPause";
            this.toolPause.Text = "Pause";
            this.toolPause.Enabled = false;
            this.toolPause.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // toolStop
            // 
            this.toolStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStop.Name = "toolStop";
            this.toolStop.Text = "Stop";
            this.toolStop.Enabled = false;
            this.toolStop.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // toolReset
            // 
            this.toolReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolReset.Name = "toolReset";
            this.toolReset.Text = "Reset";
            this.toolReset.Enabled = false;
            this.toolReset.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // toolRefresh
            // 
            this.toolRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Text = "Refresh";
            this.toolRefresh.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolOptions
            // 
            this.toolOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolOptions.Name = "toolOptions";
            this.toolOptions.Text = "Options";
            this.toolOptions.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolDNA
            // 
            this.toolDNA.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolDNA.Name = "toolDNA";
            this.toolDNA.Text = "DNA";
            this.toolDNA.Click += new System.EventHandler(this.importDNASequenceToolStripMenuItem_Click);
            // 
            // toolCircle
            // 
            this.toolCircle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolCircle.Name = "toolCircle";
            this.toolCircle.Text = "Circle";
            this.toolCircle.Click += new System.EventHandler(this.toolCircle_Click);
            // 
            // toolLocation
            // 
            this.toolLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolLocation.Name = "toolLocation";
            this.toolLocation.Text = "Location";
            this.toolLocation.Click += new System.EventHandler(this.locationsToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusPhysicalTimeLabel,
            this.statusPhysicalTime,
            this.progressPhysical,
            this.statusElapsedTimeLabel,
            this.statusElapsedTime,
            this.progressElapsed,
            this.statusTest,
            this.statusEx,
            this.statusVersion});
            this.statusStrip.Location = new System.Drawing.Point(0, 578);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(800, 22);
            this.statusStrip.TabIndex = 3;
            // 
            // statusPhysicalTimeLabel
            // 
            this.statusPhysicalTimeLabel.Name = "statusPhysicalTimeLabel";
            this.statusPhysicalTimeLabel.Text = "Physical time:";
            // 
            // statusPhysicalTime
            // 
            this.statusPhysicalTime.Name = "statusPhysicalTime";
            this.statusPhysicalTime.Text = "00:00";
            // 
            // progressPhysical
            // 
            this.progressPhysical.Name = "progressPhysical";
            this.progressPhysical.Size = new System.Drawing.Size(100, 16);
            // 
            // statusElapsedTimeLabel
            // 
            this.statusElapsedTimeLabel.Name = "statusElapsedTimeLabel";
            this.statusElapsedTimeLabel.Text = "  Elapsed time:";
            // 
            // statusElapsedTime
            // 
            this.statusElapsedTime.Name = "statusElapsedTime";
            this.statusElapsedTime.Text = "00:00";
            // 
            // progressElapsed
            // 
            this.progressElapsed.Name = "progressElapsed";
            this.progressElapsed.Size = new System.Drawing.Size(100, 16);
            // 
            // statusTest
            // 
            this.statusTest.Name = "statusTest";
            this.statusTest.Text = "";
            this.statusTest.Spring = true;
            // 
            // statusEx
            // 
            this.statusEx.Name = "statusEx";
            this.statusEx.Text = "";
            // 
            // statusVersion
            // 
            this.statusVersion.Name = "statusVersion";
            this.statusVersion.Text = "Version";
            // 
            // panelTask
            // 
            this.panelTask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTask.AutoScroll = true;
            this.panelTask.Location = new System.Drawing.Point(0, 49);
            this.panelTask.Name = "panelTask";
            this.panelTask.Size = new System.Drawing.Size(800, 529);
            this.panelTask.TabIndex = 2;
            this.panelTask.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSymbol_Paint);
            // 
            // panelTrackBar
            // 
            this.panelTrackBar.Controls.Add(this.label2);
            this.panelTrackBar.Controls.Add(this.trackBar);
            this.panelTrackBar.Controls.Add(this.label1);
            this.panelTrackBar.Location = new System.Drawing.Point(600, 24);
            this.panelTrackBar.Name = "panelTrackBar";
            this.panelTrackBar.Size = new System.Drawing.Size(200, 25);
            this.panelTrackBar.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Text = "Granularity";
            // 
            // trackBar
            // 
            this.trackBar.AutoSize = false;
            this.trackBar.Location = new System.Drawing.Point(65, 0);
            this.trackBar.Maximum = 19;
            this.trackBar.Minimum = 1;
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(100, 25);
            this.trackBar.TabIndex = 0;
            this.trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar.Value = 10;
            this.trackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(168, 6);
            this.label2.Name = "label2";
            this.label2.Text = "100";
            // 
            // timerElapsed
            // 
            this.timerElapsed.Interval = 500;
            this.timerElapsed.Tick += new System.EventHandler(this.timerElapsed_Tick);
            // 
            // backgroundModel
            // 
            this.backgroundModel.WorkerReportsProgress = true;
            this.backgroundModel.WorkerSupportsCancellation = true;
            this.backgroundModel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundModel_DoWork);
            this.backgroundModel.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundModel_ProgressChanged);
            this.backgroundModel.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundModel_RunWorkerCompleted);
            // 
            // contextEditMenuStrip
            // 
            this.contextEditMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disableToolStripMenuItem,
            this.hideToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripSeparator9,
            this.propertiesToolStripMenuItem});
            this.contextEditMenuStrip.Name = "contextEditMenuStrip";
            this.contextEditMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextEditMenuStrip_Opening);
            // 
            // disableToolStripMenuItem
            // 
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            this.disableToolStripMenuItem.Text = "Disable";
            this.disableToolStripMenuItem.Click += new System.EventHandler(this.disableToolStripMenuItem_Click);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Text = "Hide";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Text = "Rename...";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Text = "Properties...";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // contextRunMenuStrip
            // 
            this.contextRunMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runContextMenuItem,
            this.pauseContextMenuItem,
            this.stopContextMenuItem,
            this.resetContextMenuItem});
            this.contextRunMenuStrip.Name = "contextRunMenuStrip";
            this.contextRunMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextRunMenuStrip_Opening);
            // 
            // runContextMenuItem
            // 
            this.runContextMenuItem.Name = "runContextMenuItem";
            this.runContextMenuItem.Text = "Run";
            this.runContextMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // pauseContextMenuItem
            // 
            this.pauseContextMenuItem.Name = "pauseContextMenuItem";
            this.pauseContextMenuItem.Text = "Pause";
            this.pauseContextMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // stopContextMenuItem
            // 
            this.stopContextMenuItem.Name = "stopContextMenuItem";
            this.stopContextMenuItem.Text = "Stop";
            this.stopContextMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // resetContextMenuItem
            // 
            this.resetContextMenuItem.Name = "resetContextMenuItem";
            this.resetContextMenuItem.Text = "Reset";
            this.resetContextMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.panelTrackBar);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.panelTask);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "Rivals";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formClosingCheck);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.contextEditMenuStrip.ResumeLayout(false);
            this.contextEditMenuStrip.PerformLayout();
            this.contextRunMenuStrip.ResumeLayout(false);
            this.contextRunMenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.panelTrackBar.ResumeLayout(false);
            this.panelTrackBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
