namespace TestSysE
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true、破棄しない場合は false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                        this.components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WordExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PrintSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuestionSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.AutoSelectQuestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpContentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.NewToolButton = new System.Windows.Forms.ToolStripButton();
            this.OpenToolButton = new System.Windows.Forms.ToolStripButton();
            this.SaveToolButton = new System.Windows.Forms.ToolStripButton();
            this.PrintToolButton = new System.Windows.Forms.ToolStripButton();
            this.PrintPreviewToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.QuestionSetupToolButton = new System.Windows.Forms.ToolStripButton();
            this.AutoSelectQuestionsToolButton = new System.Windows.Forms.ToolStripButton();
            this.PrintSetupButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportWordToolButton = new System.Windows.Forms.ToolStripButton();
            this.TestCountDaiLabel = new System.Windows.Forms.ToolStripLabel();
            this.TestCountEdit = new System.Windows.Forms.ToolStripTextBox();
            this.TestCountKaiLabel = new System.Windows.Forms.ToolStripLabel();
            this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.SelectedQuestionsGrid = new System.Windows.Forms.DataGridView();
            this.DupCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelQuestionsCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelPagesCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelAnswersCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LeftGridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteQuetionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteAllQuestionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditQuestionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectedQuestionsButtonsPanel = new System.Windows.Forms.Panel();
            this.SortSelectedQuestionsButton = new System.Windows.Forms.Button();
            this.ToggleRightPanelButton = new System.Windows.Forms.Button();
            this.EditQuestionButton = new System.Windows.Forms.Button();
            this.QuestionsAllDeleteButton = new System.Windows.Forms.Button();
            this.DelQuestionButton = new System.Windows.Forms.Button();
            this.AllQuestionsGrid = new System.Windows.Forms.DataGridView();
            this.AllDupCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllPagesCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllWordsCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllQuestionsCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AllAnswersCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RightGridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddQuestionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuestionTypesPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.QuestionTypesLabel = new System.Windows.Forms.Label();
            this.QuestionTypesComboBox = new System.Windows.Forms.ComboBox();
            this.AllQuestionsButtonsPanel = new System.Windows.Forms.Panel();
            this.AddQuestionButton = new System.Windows.Forms.Button();
            this.TrainingSheetCheck = new System.Windows.Forms.CheckBox();
            this.MainMenuStrip.SuspendLayout();
            this.MainToolStrip.SuspendLayout();
            this.MainSplitContainer.Panel1.SuspendLayout();
            this.MainSplitContainer.Panel2.SuspendLayout();
            this.MainSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectedQuestionsGrid)).BeginInit();
            this.LeftGridMenu.SuspendLayout();
            this.SelectedQuestionsButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AllQuestionsGrid)).BeginInit();
            this.RightGridMenu.SuspendLayout();
            this.QuestionTypesPanel.SuspendLayout();
            this.AllQuestionsButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenuStrip
            // 
            this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.QuestionsToolStripMenuItem,
            this.HelpToolStripMenuItem});
            this.MainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MainMenuStrip.Name = "MainMenuStrip";
            this.MainMenuStrip.Size = new System.Drawing.Size(834, 24);
            this.MainMenuStrip.TabIndex = 1;
            this.MainMenuStrip.Text = "menuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewToolStripMenuItem,
            this.OpenToolStripMenuItem,
            this.toolStripSeparator,
            this.SaveToolStripMenuItem,
            this.SaveAsToolStripMenuItem,
            this.WordExportMenuItem,
            this.toolStripSeparator1,
            this.PrintSetupMenuItem,
            this.PrintToolStripMenuItem,
            this.PrintPreviewToolStripMenuItem,
            this.toolStripSeparator2,
            this.ExitToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.FileToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // NewToolStripMenuItem
            // 
            this.NewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("NewToolStripMenuItem.Image")));
            this.NewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewToolStripMenuItem.Name = "NewToolStripMenuItem";
            this.NewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.NewToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.NewToolStripMenuItem.Text = "新規作成(&N)";
            this.NewToolStripMenuItem.Click += new System.EventHandler(this.NewToolStripMenuItem_Click);
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("OpenToolStripMenuItem.Image")));
            this.OpenToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.OpenToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.OpenToolStripMenuItem.Text = "開く(&O)";
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(192, 6);
            // 
            // SaveToolStripMenuItem
            // 
            this.SaveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveToolStripMenuItem.Image")));
            this.SaveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            this.SaveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.SaveToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.SaveToolStripMenuItem.Text = "上書き保存(&S)";
            this.SaveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // SaveAsToolStripMenuItem
            // 
            this.SaveAsToolStripMenuItem.Name = "SaveAsToolStripMenuItem";
            this.SaveAsToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.SaveAsToolStripMenuItem.Text = "名前を付けて保存(&A)";
            this.SaveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
            // 
            // WordExportMenuItem
            // 
            this.WordExportMenuItem.Name = "WordExportMenuItem";
            this.WordExportMenuItem.Size = new System.Drawing.Size(195, 22);
            this.WordExportMenuItem.Text = "Word形式で保存(&W)";
            this.WordExportMenuItem.Click += new System.EventHandler(this.WordExportMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
            // 
            // PrintSetupMenuItem
            // 
            this.PrintSetupMenuItem.Name = "PrintSetupMenuItem";
            this.PrintSetupMenuItem.Size = new System.Drawing.Size(195, 22);
            this.PrintSetupMenuItem.Text = "ページ設定(&G)";
            this.PrintSetupMenuItem.Click += new System.EventHandler(this.PrintSetupMenuItem_Click);
            // 
            // PrintToolStripMenuItem
            // 
            this.PrintToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PrintToolStripMenuItem.Image")));
            this.PrintToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintToolStripMenuItem.Name = "PrintToolStripMenuItem";
            this.PrintToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PrintToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.PrintToolStripMenuItem.Text = "印刷(&P)";
            this.PrintToolStripMenuItem.Click += new System.EventHandler(this.PrintToolStripMenuItem_Click);
            // 
            // PrintPreviewToolStripMenuItem
            // 
            this.PrintPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PrintPreviewToolStripMenuItem.Image")));
            this.PrintPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintPreviewToolStripMenuItem.Name = "PrintPreviewToolStripMenuItem";
            this.PrintPreviewToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.PrintPreviewToolStripMenuItem.Text = "印刷プレビュー(&V)";
            this.PrintPreviewToolStripMenuItem.Click += new System.EventHandler(this.PrintPreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(192, 6);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.ExitToolStripMenuItem.Text = "終了(&X)";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // QuestionsToolStripMenuItem
            // 
            this.QuestionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.QuestionSetupToolStripMenuItem,
            this.toolStripSeparator3,
            this.AutoSelectQuestionsToolStripMenuItem});
            this.QuestionsToolStripMenuItem.Name = "QuestionsToolStripMenuItem";
            this.QuestionsToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.QuestionsToolStripMenuItem.Text = "問題(&Q)";
            // 
            // QuestionSetupToolStripMenuItem
            // 
            this.QuestionSetupToolStripMenuItem.Name = "QuestionSetupToolStripMenuItem";
            this.QuestionSetupToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.QuestionSetupToolStripMenuItem.Text = "問題設定(&O)";
            this.QuestionSetupToolStripMenuItem.Click += new System.EventHandler(this.QuestionSetupToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(161, 6);
            // 
            // AutoSelectQuestionsToolStripMenuItem
            // 
            this.AutoSelectQuestionsToolStripMenuItem.Name = "AutoSelectQuestionsToolStripMenuItem";
            this.AutoSelectQuestionsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.AutoSelectQuestionsToolStripMenuItem.Text = "問題自動選択(&A)";
            this.AutoSelectQuestionsToolStripMenuItem.Click += new System.EventHandler(this.AutoSelectQuestionsToolStripMenuItem_Click);
            // 
            // HelpToolStripMenuItem
            // 
            this.HelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpContentToolStripMenuItem,
            this.toolStripSeparator5,
            this.AboutToolStripMenuItem});
            this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
            this.HelpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.HelpToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // HelpContentToolStripMenuItem
            // 
            this.HelpContentToolStripMenuItem.Name = "HelpContentToolStripMenuItem";
            this.HelpContentToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.HelpContentToolStripMenuItem.Text = "内容(&C)";
            this.HelpContentToolStripMenuItem.Click += new System.EventHandler(this.HelpContentToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(170, 6);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.AboutToolStripMenuItem.Text = "バージョン情報(&A)...";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // MainToolStrip
            // 
            this.MainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewToolButton,
            this.OpenToolButton,
            this.SaveToolButton,
            this.PrintToolButton,
            this.PrintPreviewToolButton,
            this.toolStripSeparator4,
            this.QuestionSetupToolButton,
            this.AutoSelectQuestionsToolButton,
            this.PrintSetupButton,
            this.toolStripSeparator6,
            this.ExportWordToolButton,
            this.TestCountDaiLabel,
            this.TestCountEdit,
            this.TestCountKaiLabel});
            this.MainToolStrip.Location = new System.Drawing.Point(0, 24);
            this.MainToolStrip.Name = "MainToolStrip";
            this.MainToolStrip.Size = new System.Drawing.Size(834, 54);
            this.MainToolStrip.TabIndex = 2;
            // 
            // NewToolButton
            // 
            this.NewToolButton.Image = ((System.Drawing.Image)(resources.GetObject("NewToolButton.Image")));
            this.NewToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewToolButton.Name = "NewToolButton";
            this.NewToolButton.Size = new System.Drawing.Size(59, 51);
            this.NewToolButton.Text = "新規作成";
            this.NewToolButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.NewToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.NewToolButton.ToolTipText = "テストを新規作成します。";
            this.NewToolButton.Click += new System.EventHandler(this.NewToolButton_Click);
            // 
            // OpenToolButton
            // 
            this.OpenToolButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenToolButton.Image")));
            this.OpenToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenToolButton.Name = "OpenToolButton";
            this.OpenToolButton.Size = new System.Drawing.Size(36, 51);
            this.OpenToolButton.Text = "開く";
            this.OpenToolButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.OpenToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.OpenToolButton.ToolTipText = "保存された問題を開きます。";
            this.OpenToolButton.Click += new System.EventHandler(this.OpenToolButton_Click);
            // 
            // SaveToolButton
            // 
            this.SaveToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveToolButton.Image")));
            this.SaveToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolButton.Name = "SaveToolButton";
            this.SaveToolButton.Size = new System.Drawing.Size(36, 51);
            this.SaveToolButton.Text = "保存";
            this.SaveToolButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.SaveToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SaveToolButton.ToolTipText = "選択された問題を保存します。";
            this.SaveToolButton.Click += new System.EventHandler(this.SaveToolButton_Click);
            // 
            // PrintToolButton
            // 
            this.PrintToolButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintToolButton.Image")));
            this.PrintToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintToolButton.Name = "PrintToolButton";
            this.PrintToolButton.Size = new System.Drawing.Size(36, 51);
            this.PrintToolButton.Text = "印刷";
            this.PrintToolButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PrintToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.PrintToolButton.ToolTipText = "テストを印刷します。";
            this.PrintToolButton.Click += new System.EventHandler(this.PrintToolButton_Click);
            // 
            // PrintPreviewToolButton
            // 
            this.PrintPreviewToolButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintPreviewToolButton.Image")));
            this.PrintPreviewToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintPreviewToolButton.Name = "PrintPreviewToolButton";
            this.PrintPreviewToolButton.Size = new System.Drawing.Size(79, 51);
            this.PrintPreviewToolButton.Text = "印刷プレビュー";
            this.PrintPreviewToolButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.PrintPreviewToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.PrintPreviewToolButton.ToolTipText = "テストの印刷をプレビューします。";
            this.PrintPreviewToolButton.Click += new System.EventHandler(this.PrintPreviewToolButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 54);
            // 
            // QuestionSetupToolButton
            // 
            this.QuestionSetupToolButton.Image = ((System.Drawing.Image)(resources.GetObject("QuestionSetupToolButton.Image")));
            this.QuestionSetupToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.QuestionSetupToolButton.Name = "QuestionSetupToolButton";
            this.QuestionSetupToolButton.Size = new System.Drawing.Size(59, 51);
            this.QuestionSetupToolButton.Text = "問題設定";
            this.QuestionSetupToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.QuestionSetupToolButton.ToolTipText = "出題範囲・問題数を設定します。";
            this.QuestionSetupToolButton.Click += new System.EventHandler(this.QuestionSetupToolButton_Click);
            // 
            // AutoSelectQuestionsToolButton
            // 
            this.AutoSelectQuestionsToolButton.Image = ((System.Drawing.Image)(resources.GetObject("AutoSelectQuestionsToolButton.Image")));
            this.AutoSelectQuestionsToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AutoSelectQuestionsToolButton.Name = "AutoSelectQuestionsToolButton";
            this.AutoSelectQuestionsToolButton.Size = new System.Drawing.Size(83, 51);
            this.AutoSelectQuestionsToolButton.Text = "問題自動選択";
            this.AutoSelectQuestionsToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.AutoSelectQuestionsToolButton.ToolTipText = "出題する問題を自動的に選択します。";
            this.AutoSelectQuestionsToolButton.Click += new System.EventHandler(this.AutoSelectQuestionsToolButton_Click);
            // 
            // PrintSetupButton
            // 
            this.PrintSetupButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintSetupButton.Image")));
            this.PrintSetupButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintSetupButton.Name = "PrintSetupButton";
            this.PrintSetupButton.Size = new System.Drawing.Size(65, 51);
            this.PrintSetupButton.Text = "ページ設定";
            this.PrintSetupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.PrintSetupButton.ToolTipText = "印刷に関する設定";
            this.PrintSetupButton.Click += new System.EventHandler(this.PrintSetupButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 54);
            // 
            // ExportWordToolButton
            // 
            this.ExportWordToolButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportWordToolButton.Image")));
            this.ExportWordToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportWordToolButton.Name = "ExportWordToolButton";
            this.ExportWordToolButton.Size = new System.Drawing.Size(99, 51);
            this.ExportWordToolButton.Text = "Word形式で保存";
            this.ExportWordToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ExportWordToolButton.ToolTipText = "問題をWord形式のデータで保存します。";
            this.ExportWordToolButton.Click += new System.EventHandler(this.ExportWordToolButton_Click);
            // 
            // TestCountDaiLabel
            // 
            this.TestCountDaiLabel.Name = "TestCountDaiLabel";
            this.TestCountDaiLabel.Size = new System.Drawing.Size(19, 51);
            this.TestCountDaiLabel.Text = "第";
            // 
            // TestCountEdit
            // 
            this.TestCountEdit.Name = "TestCountEdit";
            this.TestCountEdit.Size = new System.Drawing.Size(25, 54);
            this.TestCountEdit.TextChanged += new System.EventHandler(this.TestCountEdit_TextChanged);
            // 
            // TestCountKaiLabel
            // 
            this.TestCountKaiLabel.Name = "TestCountKaiLabel";
            this.TestCountKaiLabel.Size = new System.Drawing.Size(19, 51);
            this.TestCountKaiLabel.Text = "回";
            // 
            // MainSplitContainer
            // 
            this.MainSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplitContainer.Location = new System.Drawing.Point(0, 78);
            this.MainSplitContainer.Name = "MainSplitContainer";
            // 
            // MainSplitContainer.Panel1
            // 
            this.MainSplitContainer.Panel1.Controls.Add(this.SelectedQuestionsGrid);
            this.MainSplitContainer.Panel1.Controls.Add(this.SelectedQuestionsButtonsPanel);
            // 
            // MainSplitContainer.Panel2
            // 
            this.MainSplitContainer.Panel2.Controls.Add(this.AllQuestionsGrid);
            this.MainSplitContainer.Panel2.Controls.Add(this.QuestionTypesPanel);
            this.MainSplitContainer.Panel2.Controls.Add(this.AllQuestionsButtonsPanel);
            this.MainSplitContainer.Panel2.Resize += new System.EventHandler(this.MainSplitContainer_Panel2_Resize);
            this.MainSplitContainer.Size = new System.Drawing.Size(834, 445);
            this.MainSplitContainer.SplitterDistance = 521;
            this.MainSplitContainer.TabIndex = 7;
            // 
            // SelectedQuestionsGrid
            // 
            this.SelectedQuestionsGrid.AllowUserToAddRows = false;
            this.SelectedQuestionsGrid.AllowUserToDeleteRows = false;
            this.SelectedQuestionsGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SelectedQuestionsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.SelectedQuestionsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SelectedQuestionsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DupCol,
            this.SelQuestionsCol,
            this.SelPagesCol,
            this.SelAnswersCol});
            this.SelectedQuestionsGrid.ContextMenuStrip = this.LeftGridMenu;
            this.SelectedQuestionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectedQuestionsGrid.Location = new System.Drawing.Point(0, 0);
            this.SelectedQuestionsGrid.MultiSelect = false;
            this.SelectedQuestionsGrid.Name = "SelectedQuestionsGrid";
            this.SelectedQuestionsGrid.RowHeadersVisible = false;
            this.SelectedQuestionsGrid.RowTemplate.Height = 21;
            this.SelectedQuestionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SelectedQuestionsGrid.Size = new System.Drawing.Size(519, 409);
            this.SelectedQuestionsGrid.TabIndex = 2;
            this.SelectedQuestionsGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SelectedQuestionsGrid_MouseMove);
            this.SelectedQuestionsGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.SelectedQuestionsGrid_DragEnter);
            this.SelectedQuestionsGrid.SelectionChanged += new System.EventHandler(this.SelectedQuestionsGrid_SelectionChanged);
            this.SelectedQuestionsGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectedQuestionsGrid_KeyUp);
            this.SelectedQuestionsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.SelectedQuestionsGrid_DragDrop);
            this.SelectedQuestionsGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.SelectedQuestionsGrid_CellContentClick);
            // 
            // DupCol
            // 
            this.DupCol.HeaderText = "重複";
            this.DupCol.Name = "DupCol";
            this.DupCol.ReadOnly = true;
            // 
            // SelQuestionsCol
            // 
            this.SelQuestionsCol.HeaderText = "問題";
            this.SelQuestionsCol.Name = "SelQuestionsCol";
            this.SelQuestionsCol.ReadOnly = true;
            this.SelQuestionsCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelPagesCol
            // 
            this.SelPagesCol.HeaderText = "ページ";
            this.SelPagesCol.Name = "SelPagesCol";
            this.SelPagesCol.ReadOnly = true;
            this.SelPagesCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SelAnswersCol
            // 
            this.SelAnswersCol.HeaderText = "解答";
            this.SelAnswersCol.Name = "SelAnswersCol";
            this.SelAnswersCol.ReadOnly = true;
            this.SelAnswersCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // LeftGridMenu
            // 
            this.LeftGridMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteQuetionMenuItem,
            this.DeleteAllQuestionsMenuItem,
            this.EditQuestionMenuItem});
            this.LeftGridMenu.Name = "LeftGridMenu";
            this.LeftGridMenu.Size = new System.Drawing.Size(150, 70);
            // 
            // DeleteQuetionMenuItem
            // 
            this.DeleteQuetionMenuItem.Name = "DeleteQuetionMenuItem";
            this.DeleteQuetionMenuItem.Size = new System.Drawing.Size(149, 22);
            this.DeleteQuetionMenuItem.Text = "削除(&D)";
            this.DeleteQuetionMenuItem.Click += new System.EventHandler(this.DeleteQuetionMenuItem_Click);
            // 
            // DeleteAllQuestionsMenuItem
            // 
            this.DeleteAllQuestionsMenuItem.Name = "DeleteAllQuestionsMenuItem";
            this.DeleteAllQuestionsMenuItem.Size = new System.Drawing.Size(149, 22);
            this.DeleteAllQuestionsMenuItem.Text = "全削除";
            this.DeleteAllQuestionsMenuItem.Click += new System.EventHandler(this.DeleteAllQuestionsMenuItem_Click);
            // 
            // EditQuestionMenuItem
            // 
            this.EditQuestionMenuItem.Name = "EditQuestionMenuItem";
            this.EditQuestionMenuItem.Size = new System.Drawing.Size(149, 22);
            this.EditQuestionMenuItem.Text = "小問の編集(&E)";
            this.EditQuestionMenuItem.Click += new System.EventHandler(this.EditQuestionMenuItem_Click);
            // 
            // SelectedQuestionsButtonsPanel
            // 
            this.SelectedQuestionsButtonsPanel.Controls.Add(this.SortSelectedQuestionsButton);
            this.SelectedQuestionsButtonsPanel.Controls.Add(this.ToggleRightPanelButton);
            this.SelectedQuestionsButtonsPanel.Controls.Add(this.EditQuestionButton);
            this.SelectedQuestionsButtonsPanel.Controls.Add(this.QuestionsAllDeleteButton);
            this.SelectedQuestionsButtonsPanel.Controls.Add(this.DelQuestionButton);
            this.SelectedQuestionsButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SelectedQuestionsButtonsPanel.Location = new System.Drawing.Point(0, 409);
            this.SelectedQuestionsButtonsPanel.Name = "SelectedQuestionsButtonsPanel";
            this.SelectedQuestionsButtonsPanel.Size = new System.Drawing.Size(519, 34);
            this.SelectedQuestionsButtonsPanel.TabIndex = 1;
            // 
            // SortSelectedQuestionsButton
            // 
            this.SortSelectedQuestionsButton.Location = new System.Drawing.Point(399, 6);
            this.SortSelectedQuestionsButton.Name = "SortSelectedQuestionsButton";
            this.SortSelectedQuestionsButton.Size = new System.Drawing.Size(114, 23);
            this.SortSelectedQuestionsButton.TabIndex = 6;
            this.SortSelectedQuestionsButton.Text = "本誌順に並べ替える";
            this.SortSelectedQuestionsButton.UseVisualStyleBackColor = true;
            this.SortSelectedQuestionsButton.Click += new System.EventHandler(this.SortSelectedQuestionsButton_Click);
            // 
            // ToggleRightPanelButton
            // 
            this.ToggleRightPanelButton.Location = new System.Drawing.Point(231, 6);
            this.ToggleRightPanelButton.Name = "ToggleRightPanelButton";
            this.ToggleRightPanelButton.Size = new System.Drawing.Size(162, 23);
            this.ToggleRightPanelButton.TabIndex = 5;
            this.ToggleRightPanelButton.Text = "選択可能な問題を表示しない";
            this.ToggleRightPanelButton.UseVisualStyleBackColor = true;
            this.ToggleRightPanelButton.Click += new System.EventHandler(this.ToggleRightPanelButton_Click);
            // 
            // EditQuestionButton
            // 
            this.EditQuestionButton.Location = new System.Drawing.Point(135, 6);
            this.EditQuestionButton.Name = "EditQuestionButton";
            this.EditQuestionButton.Size = new System.Drawing.Size(90, 23);
            this.EditQuestionButton.TabIndex = 4;
            this.EditQuestionButton.Text = "小問の編集(&E)";
            this.EditQuestionButton.UseVisualStyleBackColor = true;
            this.EditQuestionButton.Click += new System.EventHandler(this.EditQuestionButton_Click);
            // 
            // QuestionsAllDeleteButton
            // 
            this.QuestionsAllDeleteButton.Location = new System.Drawing.Point(73, 6);
            this.QuestionsAllDeleteButton.Name = "QuestionsAllDeleteButton";
            this.QuestionsAllDeleteButton.Size = new System.Drawing.Size(56, 23);
            this.QuestionsAllDeleteButton.TabIndex = 3;
            this.QuestionsAllDeleteButton.Text = "全削除";
            this.QuestionsAllDeleteButton.UseVisualStyleBackColor = true;
            this.QuestionsAllDeleteButton.Click += new System.EventHandler(this.QuestionsAllDeleteButton_Click);
            // 
            // DelQuestionButton
            // 
            this.DelQuestionButton.Location = new System.Drawing.Point(11, 6);
            this.DelQuestionButton.Name = "DelQuestionButton";
            this.DelQuestionButton.Size = new System.Drawing.Size(56, 23);
            this.DelQuestionButton.TabIndex = 2;
            this.DelQuestionButton.Text = "削除(&D)";
            this.DelQuestionButton.UseVisualStyleBackColor = true;
            this.DelQuestionButton.Click += new System.EventHandler(this.DelQuestionButton_Click);
            // 
            // AllQuestionsGrid
            // 
            this.AllQuestionsGrid.AllowUserToAddRows = false;
            this.AllQuestionsGrid.AllowUserToDeleteRows = false;
            this.AllQuestionsGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.AllQuestionsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.AllQuestionsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AllQuestionsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AllDupCol,
            this.AllPagesCol,
            this.AllWordsCol,
            this.AllQuestionsCol,
            this.AllAnswersCol});
            this.AllQuestionsGrid.ContextMenuStrip = this.RightGridMenu;
            this.AllQuestionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllQuestionsGrid.Location = new System.Drawing.Point(0, 57);
            this.AllQuestionsGrid.MultiSelect = false;
            this.AllQuestionsGrid.Name = "AllQuestionsGrid";
            this.AllQuestionsGrid.RowHeadersVisible = false;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.AllQuestionsGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.AllQuestionsGrid.RowTemplate.Height = 21;
            this.AllQuestionsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AllQuestionsGrid.Size = new System.Drawing.Size(307, 352);
            this.AllQuestionsGrid.TabIndex = 2;
            this.AllQuestionsGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.AllQuestionsGrid_MouseDoubleClick);
            // 
            // AllDupCol
            // 
            this.AllDupCol.HeaderText = "重複";
            this.AllDupCol.Name = "AllDupCol";
            this.AllDupCol.ReadOnly = true;
            this.AllDupCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AllPagesCol
            // 
            this.AllPagesCol.HeaderText = "ページ";
            this.AllPagesCol.Name = "AllPagesCol";
            this.AllPagesCol.ReadOnly = true;
            this.AllPagesCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AllWordsCol
            // 
            this.AllWordsCol.HeaderText = "見出し語";
            this.AllWordsCol.Name = "AllWordsCol";
            this.AllWordsCol.ReadOnly = true;
            this.AllWordsCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AllQuestionsCol
            // 
            this.AllQuestionsCol.HeaderText = "問題";
            this.AllQuestionsCol.Name = "AllQuestionsCol";
            this.AllQuestionsCol.ReadOnly = true;
            this.AllQuestionsCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AllAnswersCol
            // 
            this.AllAnswersCol.HeaderText = "解答";
            this.AllAnswersCol.Name = "AllAnswersCol";
            this.AllAnswersCol.ReadOnly = true;
            this.AllAnswersCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RightGridMenu
            // 
            this.RightGridMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddQuestionMenuItem});
            this.RightGridMenu.Name = "RightGridMenu";
            this.RightGridMenu.Size = new System.Drawing.Size(117, 26);
            // 
            // AddQuestionMenuItem
            // 
            this.AddQuestionMenuItem.Name = "AddQuestionMenuItem";
            this.AddQuestionMenuItem.Size = new System.Drawing.Size(116, 22);
            this.AddQuestionMenuItem.Text = "追加(&A)";
            this.AddQuestionMenuItem.Click += new System.EventHandler(this.AddQuestionMenuItem_Click);
            // 
            // QuestionTypesPanel
            // 
            this.QuestionTypesPanel.Controls.Add(this.label1);
            this.QuestionTypesPanel.Controls.Add(this.QuestionTypesLabel);
            this.QuestionTypesPanel.Controls.Add(this.QuestionTypesComboBox);
            this.QuestionTypesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.QuestionTypesPanel.Location = new System.Drawing.Point(0, 0);
            this.QuestionTypesPanel.Name = "QuestionTypesPanel";
            this.QuestionTypesPanel.Size = new System.Drawing.Size(307, 57);
            this.QuestionTypesPanel.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "選択可能な問題";
            // 
            // QuestionTypesLabel
            // 
            this.QuestionTypesLabel.AutoSize = true;
            this.QuestionTypesLabel.Location = new System.Drawing.Point(10, 34);
            this.QuestionTypesLabel.Name = "QuestionTypesLabel";
            this.QuestionTypesLabel.Size = new System.Drawing.Size(63, 12);
            this.QuestionTypesLabel.TabIndex = 1;
            this.QuestionTypesLabel.Text = "問題の種類";
            // 
            // QuestionTypesComboBox
            // 
            this.QuestionTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.QuestionTypesComboBox.FormattingEnabled = true;
            this.QuestionTypesComboBox.Location = new System.Drawing.Point(79, 31);
            this.QuestionTypesComboBox.Name = "QuestionTypesComboBox";
            this.QuestionTypesComboBox.Size = new System.Drawing.Size(289, 20);
            this.QuestionTypesComboBox.TabIndex = 0;
            this.QuestionTypesComboBox.SelectedIndexChanged += new System.EventHandler(this.QuestionTypesComboBox_SelectedIndexChanged);
            // 
            // AllQuestionsButtonsPanel
            // 
            this.AllQuestionsButtonsPanel.Controls.Add(this.AddQuestionButton);
            this.AllQuestionsButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.AllQuestionsButtonsPanel.Location = new System.Drawing.Point(0, 409);
            this.AllQuestionsButtonsPanel.Name = "AllQuestionsButtonsPanel";
            this.AllQuestionsButtonsPanel.Size = new System.Drawing.Size(307, 34);
            this.AllQuestionsButtonsPanel.TabIndex = 0;
            // 
            // AddQuestionButton
            // 
            this.AddQuestionButton.Location = new System.Drawing.Point(12, 6);
            this.AddQuestionButton.Name = "AddQuestionButton";
            this.AddQuestionButton.Size = new System.Drawing.Size(56, 23);
            this.AddQuestionButton.TabIndex = 3;
            this.AddQuestionButton.Text = "追加(&A)";
            this.AddQuestionButton.UseVisualStyleBackColor = true;
            this.AddQuestionButton.Click += new System.EventHandler(this.AddQuestionButton_Click);
            // 
            // TrainingSheetCheck
            // 
            this.TrainingSheetCheck.AutoSize = true;
            this.TrainingSheetCheck.BackColor = System.Drawing.SystemColors.Control;
            this.TrainingSheetCheck.Location = new System.Drawing.Point(676, 46);
            this.TrainingSheetCheck.Name = "TrainingSheetCheck";
            this.TrainingSheetCheck.Size = new System.Drawing.Size(103, 16);
            this.TrainingSheetCheck.TabIndex = 8;
            this.TrainingSheetCheck.Text = "練習ワークシート";
            this.TrainingSheetCheck.UseVisualStyleBackColor = false;
            this.TrainingSheetCheck.CheckedChanged += new System.EventHandler(this.TrainingSheetCheck_CheckedChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(834, 523);
            this.Controls.Add(this.TrainingSheetCheck);
            this.Controls.Add(this.MainSplitContainer);
            this.Controls.Add(this.MainToolStrip);
            this.Controls.Add(this.MainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "青葉出版 英語テスト作成システム";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainMenuStrip.ResumeLayout(false);
            this.MainMenuStrip.PerformLayout();
            this.MainToolStrip.ResumeLayout(false);
            this.MainToolStrip.PerformLayout();
            this.MainSplitContainer.Panel1.ResumeLayout(false);
            this.MainSplitContainer.Panel2.ResumeLayout(false);
            this.MainSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectedQuestionsGrid)).EndInit();
            this.LeftGridMenu.ResumeLayout(false);
            this.SelectedQuestionsButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AllQuestionsGrid)).EndInit();
            this.RightGridMenu.ResumeLayout(false);
            this.QuestionTypesPanel.ResumeLayout(false);
            this.QuestionTypesPanel.PerformLayout();
            this.AllQuestionsButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip MainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem SaveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem PrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PrintPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpContentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem QuestionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem QuestionSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem AutoSelectQuestionsToolStripMenuItem;
        private System.Windows.Forms.ToolStrip MainToolStrip;
        private System.Windows.Forms.ToolStripButton NewToolButton;
        private System.Windows.Forms.ToolStripButton OpenToolButton;
        private System.Windows.Forms.ToolStripButton SaveToolButton;
        private System.Windows.Forms.ToolStripButton PrintToolButton;
        private System.Windows.Forms.ToolStripButton PrintPreviewToolButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton QuestionSetupToolButton;
        private System.Windows.Forms.ToolStripButton AutoSelectQuestionsToolButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton ExportWordToolButton;
        private System.Windows.Forms.SplitContainer MainSplitContainer;
        private System.Windows.Forms.Panel SelectedQuestionsButtonsPanel;
        private System.Windows.Forms.Panel QuestionTypesPanel;
        private System.Windows.Forms.Label QuestionTypesLabel;
        private System.Windows.Forms.ComboBox QuestionTypesComboBox;
        private System.Windows.Forms.Panel AllQuestionsButtonsPanel;
        private System.Windows.Forms.DataGridView SelectedQuestionsGrid;
        private System.Windows.Forms.DataGridView AllQuestionsGrid;
        private System.Windows.Forms.Button EditQuestionButton;
        private System.Windows.Forms.Button QuestionsAllDeleteButton;
        private System.Windows.Forms.Button DelQuestionButton;
        private System.Windows.Forms.Button AddQuestionButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn AllDupCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn AllPagesCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn AllWordsCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn AllQuestionsCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn AllAnswersCol;
        private System.Windows.Forms.Button ToggleRightPanelButton;
        private System.Windows.Forms.ToolStripButton PrintSetupButton;
        private System.Windows.Forms.ToolStripMenuItem PrintSetupMenuItem;
        private System.Windows.Forms.ToolStripLabel TestCountDaiLabel;
        private System.Windows.Forms.ToolStripTextBox TestCountEdit;
        private System.Windows.Forms.ToolStripLabel TestCountKaiLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem WordExportMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn DupCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelQuestionsCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelPagesCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn SelAnswersCol;
        private System.Windows.Forms.ContextMenuStrip LeftGridMenu;
        private System.Windows.Forms.ToolStripMenuItem DeleteQuetionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteAllQuestionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditQuestionMenuItem;
        private System.Windows.Forms.ContextMenuStrip RightGridMenu;
        private System.Windows.Forms.ToolStripMenuItem AddQuestionMenuItem;
        private System.Windows.Forms.CheckBox TrainingSheetCheck;
        private System.Windows.Forms.Button SortSelectedQuestionsButton;


    }
}
