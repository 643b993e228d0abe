/*
 * Builds and runs a modal Windows Forms dialog where the user sets a page range, a count of
 * questions per question type, a 0 to 100 rate of plus questions and a worksheet option before a
 * test is generated. The caller fills it through the Set methods (book type, TestDataDb, stored
 * counts, pages) before showing it. Load then builds link labels, count spinners and availability
 * labels over a painted grid, which differs for phrase books and normal books, copies the stored
 * counts in and clears the initializing flag. Each page change asks the database how many
 * questions of each type the range holds, caps each spinner at that number and disables empty
 * types, while each spinner change writes into question_counts and refreshes the total and the
 * create button. In phrase books one spinner can stand for two or three question types, picked by
 * checkboxes, and counts move between those type slots when a checkbox flips.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestSysE
{
	/// <summary>
	/// Keeps per-type state in parallel arrays of 31 slots indexed by question-type number: the
	/// spinner, its availability label and its link label, plus the requested and available counts.
	/// The layouts never fill slot 0, and slots for types the current layout does not show stay
	/// null. Each layout fills the spinner, availability label and link label of a type together,
	/// so a null check on one of them stands for all three.
	/// </summary>
	public class QuestionSetupDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer-created controls; InitializeComponent sets their layout and events, while the
		/// per-type controls are added at run time by the Init...QuestionTypesPanel methods.
		/// </summary>
		private System.Windows.Forms.GroupBox pagesGroup;
		private System.Windows.Forms.NumericUpDown pageEndEdit;
		private System.Windows.Forms.Label pageEndLabel;
		private System.Windows.Forms.Label pageKaraLabel;
		private System.Windows.Forms.NumericUpDown pageBeginEdit;
		private System.Windows.Forms.Label pageBeginLabel;
		private System.Windows.Forms.Panel buttonsPanel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button clearButton;
		private System.Windows.Forms.Button createTestButton;
		private System.Windows.Forms.GroupBox questionTypesGroup;
		private System.Windows.Forms.Panel questionTypesPanel;
		private System.Windows.Forms.Panel QuestionSelectMessagePanel;
		private System.Windows.Forms.TextBox QuestionSelectMessageEdit;
		private System.Windows.Forms.Label PreviewLabel;
		private System.Windows.Forms.Label TotalCountLabel;
		private System.Windows.Forms.CheckBox ShowStartupCheck;
		private System.Windows.Forms.GroupBox DifficultyGroup;
		private System.Windows.Forms.TrackBar DifficultyTrackBar;
		private System.Windows.Forms.Label Difficulty100Label;
		private System.Windows.Forms.Label Difficulty0Label;
		private System.Windows.Forms.Panel PreviewPicBoxPanel;
		private System.Windows.Forms.PictureBox PreviewPicBox;
		private System.Windows.Forms.CheckBox TrainingSheetCheck;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/************************
		private constants
		************************/
		/// <summary>
		/// 記録列の幅
		/// </summary>
		private const int col_width = 110;
		/// <summary>
		/// 列と列のマージン
		/// </summary>
		private const int col_margin = 5;
		/// <summary>
		/// 行の高さ
		/// </summary>
		private const int row_height = 22;
		/// <summary>
		/// 行と行のマージン
		/// </summary>
		private const int row_margin = 12;
		/// <summary>
		/// タイトル列の幅
		/// </summary>
		private const int maintitle_col_width = 25;
		/// <summary>
		/// サブタイトル列の幅
		/// </summary>
		private const int subtitle_col_width = 80;
		/// <summary>
		///  先頭列の幅
		/// </summary>
		private const int head_col_width = 110;

		/// <summary>
		/// Width in pixels of each count spinner, which starts 6 pixels into its cell, so it ends
		/// at 48, just before the availability label at 52.
		/// </summary>
		private const int qcount_updown_width = 42;
		/// <summary>
		/// Width of the green availability label placed beside each spinner.
		/// </summary>
		private const int qcount_label_width = 55;

		/// <summary>
		/// Count that InitializeCounts gives the default types, capped by each spinner's current
		/// Maximum.
		/// </summary>
		private const int default_question_count = 10;
		/*
		定数としてパスを保持する
		*/
		private const string PREVIEW_PATH = "\\preview\\";
		/// <summary>
		/// Window caption; SetBookTitle appends the book title to it after a dash.
		/// </summary>
		private const string DEFAULT_TITLE = "問題設定";

		/************************
		private fields
		************************/

		/// <summary>
		/// 初期化中フラグ
		/// </summary>
		private bool initializing = false; // 初期化中フラグはコンストラクタで初期化する
		/// <summary>
		/// 問題番号ラベル
		/// </summary>
		LinkLabel[] question_type_labels = new System.Windows.Forms.LinkLabel[31];

		/// <summary>
		/// Spinner per question type. In phrase books the spinners at 9, 17 and 27 also stand for
		/// types 10 and 30, 18, and 28, so the slots of those variant types stay null.
		/// </summary>
		NumericUpDown[] question_counts_control = new NumericUpDown[31];
		/// <summary>
		/// Green label showing how many questions of that type the current page range holds, in the
		/// form 全 followed by the number.
		/// </summary>
		Label[] selectable_question_counts_labels = new Label[31];

		/// <summary>
		/// アクセス可能な問題番号
		/// </summary>
		int[] selectable_question_count = new int[31];
		/// <summary>
		/// Requested count per question type, read back through GetQuestionCount. The caller fills
		/// it before Load, and QuestionCount_ValueChanged keeps it in step with the spinners
		/// afterwards. For a shared phrase spinner only the active variant's slot holds the number
		/// and the others are zeroed.
		/// </summary>
		int[] question_counts = new int[31];

		/// <summary>
		/// 問題集のデータベース
		/// </summary>
		TestDataDb db;

		/// <summary>
		/// 開始ページ
		/// </summary>
		int page_begin;
		/// <summary>
		/// 終了ページ
		/// </summary>
		int page_end;

		/// <summary>
		/// 難易度
		/// </summary>
		int difficulty;

		/// <summary>
		/// この問題集の本のタイプ
		/// </summary>
		BookType book_type = BookType.btNormal;

		/// <summary>
		///  練習ワークシートのモードかどうか
		/// </summary>
		bool is_training_sheet_mode;

		/// <summary>
		/// Variant checkboxes created only by InitPhraseQuestionTypesPanel, so they stay null for
		/// normal books; the routing code tests them for null before reading them.
		/// </summary>
		private CheckBox Type_9_10_Check;
		private CheckBox Type_9_30_Check;
		private CheckBox Type_17_18_Check;
		private CheckBox Type_27_28_Check;

		
		/************************
		public treatments
		************************/
		public QuestionSetupDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// 初期化中フラグ
			initializing = true;
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.pagesGroup = new System.Windows.Forms.GroupBox();
			this.TrainingSheetCheck = new System.Windows.Forms.CheckBox();
			this.pageEndEdit = new System.Windows.Forms.NumericUpDown();
			this.pageEndLabel = new System.Windows.Forms.Label();
			this.pageKaraLabel = new System.Windows.Forms.Label();
			this.pageBeginEdit = new System.Windows.Forms.NumericUpDown();
			this.pageBeginLabel = new System.Windows.Forms.Label();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.ShowStartupCheck = new System.Windows.Forms.CheckBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.clearButton = new System.Windows.Forms.Button();
			this.createTestButton = new System.Windows.Forms.Button();
			this.questionTypesGroup = new System.Windows.Forms.GroupBox();
			this.questionTypesPanel = new System.Windows.Forms.Panel();
			this.PreviewPicBoxPanel = new System.Windows.Forms.Panel();
			this.PreviewPicBox = new System.Windows.Forms.PictureBox();
			this.DifficultyGroup = new System.Windows.Forms.GroupBox();
			this.Difficulty100Label = new System.Windows.Forms.Label();
			this.Difficulty0Label = new System.Windows.Forms.Label();
			this.DifficultyTrackBar = new System.Windows.Forms.TrackBar();
			this.TotalCountLabel = new System.Windows.Forms.Label();
			this.PreviewLabel = new System.Windows.Forms.Label();
			this.QuestionSelectMessagePanel = new System.Windows.Forms.Panel();
			this.QuestionSelectMessageEdit = new System.Windows.Forms.TextBox();
			this.pagesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageEndEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pageBeginEdit)).BeginInit();
			this.buttonsPanel.SuspendLayout();
			this.questionTypesGroup.SuspendLayout();
			this.questionTypesPanel.SuspendLayout();
			this.PreviewPicBoxPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PreviewPicBox)).BeginInit();
			this.DifficultyGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DifficultyTrackBar)).BeginInit();
			this.QuestionSelectMessagePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pagesGroup
			// 
			this.pagesGroup.Controls.Add(this.TrainingSheetCheck);
			this.pagesGroup.Controls.Add(this.pageEndEdit);
			this.pagesGroup.Controls.Add(this.pageEndLabel);
			this.pagesGroup.Controls.Add(this.pageKaraLabel);
			this.pagesGroup.Controls.Add(this.pageBeginEdit);
			this.pagesGroup.Controls.Add(this.pageBeginLabel);
			this.pagesGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.pagesGroup.Location = new System.Drawing.Point(4, 4);
			this.pagesGroup.Name = "pagesGroup";
			this.pagesGroup.Size = new System.Drawing.Size(956, 48);
			this.pagesGroup.TabIndex = 0;
			this.pagesGroup.TabStop = false;
			this.pagesGroup.Text = "出題ページ範囲";
			// 
			// TrainingSheetCheck
			// 
			this.TrainingSheetCheck.AutoSize = true;
			this.TrainingSheetCheck.Location = new System.Drawing.Point(352, 14);
			this.TrainingSheetCheck.Name = "TrainingSheetCheck";
			this.TrainingSheetCheck.Size = new System.Drawing.Size(103, 16);
			this.TrainingSheetCheck.TabIndex = 6;
			this.TrainingSheetCheck.Text = "練習ワークシート";
			this.TrainingSheetCheck.UseVisualStyleBackColor = true;
			this.TrainingSheetCheck.CheckedChanged += new System.EventHandler(this.TrainingSheetCheck_CheckedChanged);
			// 
			// pageEndEdit
			// 
			this.pageEndEdit.Location = new System.Drawing.Point(240, 13);
			this.pageEndEdit.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pageEndEdit.Name = "pageEndEdit";
			this.pageEndEdit.Size = new System.Drawing.Size(43, 19);
			this.pageEndEdit.TabIndex = 5;
			this.pageEndEdit.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pageEndEdit.ValueChanged += new System.EventHandler(this.pageEndEdit_ValueChanged);
			this.pageEndEdit.Enter += new System.EventHandler(this.pageEndEdit_Enter);
			// 
			// pageEndLabel
			// 
			this.pageEndLabel.AutoSize = true;
			this.pageEndLabel.Location = new System.Drawing.Point(159, 15);
			this.pageEndLabel.Name = "pageEndLabel";
			this.pageEndLabel.Size = new System.Drawing.Size(74, 12);
			this.pageEndLabel.TabIndex = 4;
			this.pageEndLabel.Text = "終了ページ(&E)";
			// 
			// pageKaraLabel
			// 
			this.pageKaraLabel.AutoSize = true;
			this.pageKaraLabel.Location = new System.Drawing.Point(136, 15);
			this.pageKaraLabel.Name = "pageKaraLabel";
			this.pageKaraLabel.Size = new System.Drawing.Size(17, 12);
			this.pageKaraLabel.TabIndex = 3;
			this.pageKaraLabel.Text = "～";
			// 
			// pageBeginEdit
			// 
			this.pageBeginEdit.Location = new System.Drawing.Point(87, 13);
			this.pageBeginEdit.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pageBeginEdit.Name = "pageBeginEdit";
			this.pageBeginEdit.Size = new System.Drawing.Size(43, 19);
			this.pageBeginEdit.TabIndex = 2;
			this.pageBeginEdit.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.pageBeginEdit.ValueChanged += new System.EventHandler(this.pageBeginEdit_ValueChanged);
			this.pageBeginEdit.Enter += new System.EventHandler(this.pageBeginEdit_Enter);
			// 
			// pageBeginLabel
			// 
			this.pageBeginLabel.AutoSize = true;
			this.pageBeginLabel.Location = new System.Drawing.Point(6, 15);
			this.pageBeginLabel.Name = "pageBeginLabel";
			this.pageBeginLabel.Size = new System.Drawing.Size(75, 12);
			this.pageBeginLabel.TabIndex = 0;
			this.pageBeginLabel.Text = "開始ページ(&B)";
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.ShowStartupCheck);
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Controls.Add(this.clearButton);
			this.buttonsPanel.Controls.Add(this.createTestButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonsPanel.Location = new System.Drawing.Point(4, 651);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(956, 46);
			this.buttonsPanel.TabIndex = 1;
			// 
			// ShowStartupCheck
			// 
			this.ShowStartupCheck.AutoSize = true;
			this.ShowStartupCheck.Location = new System.Drawing.Point(8, 16);
			this.ShowStartupCheck.Name = "ShowStartupCheck";
			this.ShowStartupCheck.Size = new System.Drawing.Size(272, 16);
			this.ShowStartupCheck.TabIndex = 3;
			this.ShowStartupCheck.Text = "テスト作成システム起動時に問題設定を表示する(&S)";
			this.ShowStartupCheck.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(856, 3);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(97, 40);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// clearButton
			// 
			this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.clearButton.Location = new System.Drawing.Point(741, 3);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new System.Drawing.Size(109, 40);
			this.clearButton.TabIndex = 1;
			this.clearButton.Text = "初期設定に戻す(&I)";
			this.clearButton.UseVisualStyleBackColor = true;
			this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
			// 
			// createTestButton
			// 
			this.createTestButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.createTestButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.createTestButton.Location = new System.Drawing.Point(554, 3);
			this.createTestButton.Name = "createTestButton";
			this.createTestButton.Size = new System.Drawing.Size(181, 40);
			this.createTestButton.TabIndex = 0;
			this.createTestButton.Text = "以上の設定で問題を自動作成(&X)";
			this.createTestButton.UseVisualStyleBackColor = true;
			// 
			// questionTypesGroup
			// 
			this.questionTypesGroup.Controls.Add(this.questionTypesPanel);
			this.questionTypesGroup.Controls.Add(this.QuestionSelectMessagePanel);
			this.questionTypesGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.questionTypesGroup.Location = new System.Drawing.Point(4, 52);
			this.questionTypesGroup.Name = "questionTypesGroup";
			this.questionTypesGroup.Padding = new System.Windows.Forms.Padding(8);
			this.questionTypesGroup.Size = new System.Drawing.Size(956, 599);
			this.questionTypesGroup.TabIndex = 2;
			this.questionTypesGroup.TabStop = false;
			this.questionTypesGroup.Text = "問題の選択";
			// 
			// questionTypesPanel
			// 
			this.questionTypesPanel.Controls.Add(this.PreviewPicBoxPanel);
			this.questionTypesPanel.Controls.Add(this.DifficultyGroup);
			this.questionTypesPanel.Controls.Add(this.TotalCountLabel);
			this.questionTypesPanel.Controls.Add(this.PreviewLabel);
			this.questionTypesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.questionTypesPanel.Location = new System.Drawing.Point(8, 50);
			this.questionTypesPanel.Name = "questionTypesPanel";
			this.questionTypesPanel.Size = new System.Drawing.Size(940, 541);
			this.questionTypesPanel.TabIndex = 2;
			this.questionTypesPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.questionTypesPanel_Paint);
			// 
			// PreviewPicBoxPanel
			// 
			this.PreviewPicBoxPanel.AutoScroll = true;
			this.PreviewPicBoxPanel.Controls.Add(this.PreviewPicBox);
			this.PreviewPicBoxPanel.Location = new System.Drawing.Point(699, 263);
			this.PreviewPicBoxPanel.Name = "PreviewPicBoxPanel";
			this.PreviewPicBoxPanel.Size = new System.Drawing.Size(135, 147);
			this.PreviewPicBoxPanel.TabIndex = 4;
			// 
			// PreviewPicBox
			// 
			this.PreviewPicBox.BackColor = System.Drawing.Color.White;
			this.PreviewPicBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.PreviewPicBox.Location = new System.Drawing.Point(0, 0);
			this.PreviewPicBox.Name = "PreviewPicBox";
			this.PreviewPicBox.Size = new System.Drawing.Size(100, 147);
			this.PreviewPicBox.TabIndex = 1;
			this.PreviewPicBox.TabStop = false;
			// 
			// DifficultyGroup
			// 
			this.DifficultyGroup.Controls.Add(this.Difficulty100Label);
			this.DifficultyGroup.Controls.Add(this.Difficulty0Label);
			this.DifficultyGroup.Controls.Add(this.DifficultyTrackBar);
			this.DifficultyGroup.Location = new System.Drawing.Point(683, 155);
			this.DifficultyGroup.Name = "DifficultyGroup";
			this.DifficultyGroup.Padding = new System.Windows.Forms.Padding(5);
			this.DifficultyGroup.Size = new System.Drawing.Size(200, 70);
			this.DifficultyGroup.TabIndex = 3;
			this.DifficultyGroup.TabStop = false;
			this.DifficultyGroup.Text = "プラス問題の出題率";
			// 
			// Difficulty100Label
			// 
			this.Difficulty100Label.AutoSize = true;
			this.Difficulty100Label.Location = new System.Drawing.Point(169, 50);
			this.Difficulty100Label.Name = "Difficulty100Label";
			this.Difficulty100Label.Size = new System.Drawing.Size(23, 12);
			this.Difficulty100Label.TabIndex = 2;
			this.Difficulty100Label.Text = "100";
			// 
			// Difficulty0Label
			// 
			this.Difficulty0Label.AutoSize = true;
			this.Difficulty0Label.Location = new System.Drawing.Point(14, 50);
			this.Difficulty0Label.Name = "Difficulty0Label";
			this.Difficulty0Label.Size = new System.Drawing.Size(11, 12);
			this.Difficulty0Label.TabIndex = 1;
			this.Difficulty0Label.Text = "0";
			// 
			// DifficultyTrackBar
			// 
			this.DifficultyTrackBar.AutoSize = false;
			this.DifficultyTrackBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.DifficultyTrackBar.LargeChange = 10;
			this.DifficultyTrackBar.Location = new System.Drawing.Point(5, 17);
			this.DifficultyTrackBar.Maximum = 100;
			this.DifficultyTrackBar.Name = "DifficultyTrackBar";
			this.DifficultyTrackBar.Size = new System.Drawing.Size(190, 45);
			this.DifficultyTrackBar.SmallChange = 10;
			this.DifficultyTrackBar.TabIndex = 0;
			this.DifficultyTrackBar.TickFrequency = 10;
			this.DifficultyTrackBar.Scroll += new System.EventHandler(this.DifficultyTrackBar_Scroll);
			// 
			// TotalCountLabel
			// 
			this.TotalCountLabel.AutoSize = true;
			this.TotalCountLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.TotalCountLabel.Location = new System.Drawing.Point(626, 446);
			this.TotalCountLabel.Name = "TotalCountLabel";
			this.TotalCountLabel.Size = new System.Drawing.Size(62, 16);
			this.TotalCountLabel.TabIndex = 2;
			this.TotalCountLabel.Text = "label1";
			// 
			// PreviewLabel
			// 
			this.PreviewLabel.AutoSize = true;
			this.PreviewLabel.Location = new System.Drawing.Point(589, 293);
			this.PreviewLabel.Name = "PreviewLabel";
			this.PreviewLabel.Size = new System.Drawing.Size(73, 12);
			this.PreviewLabel.TabIndex = 1;
			this.PreviewLabel.Text = "問題プレビュー";
			// 
			// QuestionSelectMessagePanel
			// 
			this.QuestionSelectMessagePanel.Controls.Add(this.QuestionSelectMessageEdit);
			this.QuestionSelectMessagePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.QuestionSelectMessagePanel.Location = new System.Drawing.Point(8, 20);
			this.QuestionSelectMessagePanel.Name = "QuestionSelectMessagePanel";
			this.QuestionSelectMessagePanel.Padding = new System.Windows.Forms.Padding(3);
			this.QuestionSelectMessagePanel.Size = new System.Drawing.Size(940, 30);
			this.QuestionSelectMessagePanel.TabIndex = 1;
			// 
			// QuestionSelectMessageEdit
			// 
			this.QuestionSelectMessageEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.QuestionSelectMessageEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.QuestionSelectMessageEdit.Location = new System.Drawing.Point(3, 3);
			this.QuestionSelectMessageEdit.Multiline = true;
			this.QuestionSelectMessageEdit.Name = "QuestionSelectMessageEdit";
			this.QuestionSelectMessageEdit.ReadOnly = true;
			this.QuestionSelectMessageEdit.Size = new System.Drawing.Size(934, 24);
			this.QuestionSelectMessageEdit.TabIndex = 0;
			// 
			// QuestionSetupDialog
			// 
			this.AcceptButton = this.createTestButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(964, 701);
			this.Controls.Add(this.questionTypesGroup);
			this.Controls.Add(this.buttonsPanel);
			this.Controls.Add(this.pagesGroup);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuestionSetupDialog";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = DEFAULT_TITLE;
			this.Load += new System.EventHandler(this.QuestionSetupDialog_Load);
			this.Shown += new System.EventHandler(this.QuestionSetupDialog_Shown);
			this.pagesGroup.ResumeLayout(false);
			this.pagesGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageEndEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pageBeginEdit)).EndInit();
			this.buttonsPanel.ResumeLayout(false);
			this.buttonsPanel.PerformLayout();
			this.questionTypesGroup.ResumeLayout(false);
			this.questionTypesPanel.ResumeLayout(false);
			this.questionTypesPanel.PerformLayout();
			this.PreviewPicBoxPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PreviewPicBox)).EndInit();
			this.DifficultyGroup.ResumeLayout(false);
			this.DifficultyGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DifficultyTrackBar)).EndInit();
			this.QuestionSelectMessagePanel.ResumeLayout(false);
			this.QuestionSelectMessagePanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 定数から出題数指定のインデックスに変換
		/// </summary>
		/// <param name="question_type">QuestionType可変グループ定数値</param>
		/// <param name="count">問題数</param>
		public void SetQuestionCount(int question_type, int count)
		{
			// Valid indices are 0 to 30, the length of question_counts; anything else throws
			// TestSysException. Counts must be set before the dialog loads, because Load copies
			// them into the spinners once; a later call changes only the array, not the spinner.
			if (question_type >= 0 && question_type < question_counts.Length)
				question_counts[question_type] = count;
			else
				throw new TestSysException("問題タイプインデックスが範囲外です。");
		}

		/// <summary>
		/// 定数から出題数指定のインデックスに変換して値を返す
		/// </summary>
		/// <param name="question_type">QuestionType可変グループ定数値</param>
		/// <returns>問題数</returns>
		public int GetQuestionCount(int question_type)
		{
			// Returns the count as last written by the caller or by the spinner handlers; a type
			// with no spinner in the current layout keeps whatever the caller set.
			if (question_type >= 0 && question_type < question_counts.Length)
				return question_counts[question_type];
			else
				throw new TestSysException("問題タイプインデックスが範囲外です。");
		}
		
		/// <summary>
		/// 開始ページを設定する
		/// </summary>
		/// <param name="value"></param>
		public void SetPageBegin( int value )
		{
			// Zero and negative pages are ignored. Assigning the spinner's Value raises
			// pageBeginEdit_ValueChanged when the value differs, and a value outside the Minimum
			// and Maximum set by SetTestDataDb throws ArgumentOutOfRangeException.
			if(value > 0)
			{
				page_begin = value;
				pageBeginEdit.Value = value;

				// The availability query runs again explicitly, because ValueChanged does not fire
				// when the spinner already shows this value.
				CalcSelectableQuestionCounts();
			}
		}

		/// <summary>
		/// 開始ページを返す
		/// </summary>
		/// <returns></returns>
		public int GetPageBegin()
		{
			// Reflects the last value converted by pageBeginEdit_ValueChanged or set by
			// SetPageBegin or SetTestDataDb.
			return page_begin;
		}

		/// <summary>
		/// 終了ページを設定する
		/// </summary>
		/// <param name="value">設定する値</param>
		public void SetPageEnd( int value )
		{
			// Same rules as SetPageBegin: non-positive values are ignored, and the spinner
			// assignment raises pageEndEdit_ValueChanged when the value changes.
			if(value > 0)
			{
				page_end = value;
				pageEndEdit.Value = value;

				CalcSelectableQuestionCounts();
			}
		}

		/// <summary>
		/// 終了ページを返す
		/// </summary>
		/// <returns></returns>
		public int GetPageEnd()
		{
			return page_end;
		}
		
		/// <summary>
		/// この問集で取り扱う本のタイプを設定する
		/// </summary>
		/// <param name="type"></param>
		public void SetBookType( BookType type )
		{
			// Must be called before the dialog loads: Load and both paint routines choose the
			// phrase or normal layout from this value, and the per-type controls are built only
			// once.
			book_type = type;
		}

		
		/// <summary>
		///  起動時に問題設定ダイアログを表示するかどうかを返す
		/// </summary>
		/// <returns></returns>
		public bool GetShowStartup()
		{
			// The checkbox itself is the only storage for this setting; InitializeCounts turns it
			// back on.
			return this.ShowStartupCheck.Checked;
		}

		/// <summary>
		///  起動時に問題設定ダイアログを表示するかどうか設定する
		/// </summary>
		/// <param name="value"></param>
		public void SetShowStartup(bool value)
		{
			this.ShowStartupCheck.Checked = value;
		}

		/// <summary>
		/// プラス問題の出題率を返す
		/// </summary>
		/// <returns></returns>
		public int GetDifficulty()
		{
			// Updated by SetDifficulty and DifficultyTrackBar_Scroll; it stays 0 if neither runs.
			return difficulty;
		}

		/// <summary>
		///  プラス問題の出題率を設定する
		/// </summary>
		/// <param name="value"></param>
		public void SetDifficulty(int value)
		{
			// Values outside 0 to 100 are dropped silently.
			if(value >= 0 && value <= 100)
			{
				this.difficulty = value;
				// Setting the track bar's Value from code does not raise Scroll, so the field is
				// assigned directly on the line above.
				this.DifficultyTrackBar.Value = value;
			}
		}

		/// <summary>
		/// ウィンドウタイトルの設定
		/// </summary>
		/// <param name="booktitle"></param>
		public void SetBookTitle(string booktitle)
		{
			// Starts from DEFAULT_TITLE each time, so calling it again replaces the book title
			// instead of appending a second one.
			this.Text = DEFAULT_TITLE + " - " + booktitle ;
		}

		/// <summary>
		/// 問題を練習ワークシートにして出力するかどうかを返す
		/// </summary>
		/// <returns>練習ワークシートモードかどうか</returns>
		public bool IsTrainingSheetMode()
		{
			return is_training_sheet_mode;
		}

		/// <summary>
		/// 問題を練習ワークシートにして出力するかどうかを設定する
		/// </summary>
		/// <param name="value"></param>
		public void SetTrainingSheetMode( bool value )
		{
			is_training_sheet_mode = value;
			// Setting Checked raises TrainingSheetCheck_CheckedChanged when the state changes,
			// which writes the same value into the field again.
			TrainingSheetCheck.Checked = value;
		}




		/// <summary>
		/// [イベントハンドラ] ダイアログ構築時の処理
		/// </summary>
		private void QuestionSetupDialog_Shown(object sender, System.EventArgs e)
		{
			// 問題タイプパネルの描画
			Graphics g = questionTypesPanel.CreateGraphics();
			// Paints the grid once as soon as the form is visible; later repaints come through
			// questionTypesPanel_Paint.
			DrawQuestionTypesPanelGraphic(g);
			// A Graphics from CreateGraphics belongs to this code and has to be disposed here.
			g.Dispose();

			// 問題出題個数が合理的でなければ初期化する
			foreach (int val in question_counts)
			{
				// A single positive count means the caller supplied settings, so they are kept and
				// the method returns.
				if (val > 0)
				{
					return;
				}
			}
			// Reached only when every stored count is zero or below, for example in a new dialog
			// where SetQuestionCount never ran. It resets the page range and the default counts,
			// and it needs db to be set.
			InitializeCounts();
		}

		/// <summary>
		/// [イベントハンドラ] 再描画要求を処理する
		/// </summary>
		private void questionTypesPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// The event's Graphics belongs to the paint call, so it is not disposed here.
			DrawQuestionTypesPanelGraphic(g);
		}
		
		/// <summary>
		/// [イベントハンドラ] 開始ページが更新された
		/// </summary>
		private void pageBeginEdit_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The spinner's decimal Value is converted to int; on overflow the field keeps its
				// old value and the catch clears the text.
				page_begin = System.Convert.ToInt32( pageBeginEdit.Value );
				// The range check (colours, total, create button) runs first, then the
				// availability recount, which skips itself when begin exceeds end.
				CheckPageRange();
				CalcSelectableQuestionCounts();
			}
			catch (OverflowException)
			{
				pageBeginEdit.Text = "";
			}
		}

		/// <summary>
		/// [イベントハンドラ] 終了ページが更新された
		/// </summary>
		private void pageEndEdit_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				page_end = System.Convert.ToInt32( pageEndEdit.Value );
				// Same order as for the start page: range check first, then the availability
				// recount.
				CheckPageRange();
				CalcSelectableQuestionCounts();
			}
			catch (OverflowException)
			{
				pageEndEdit.Text = "";
			}
		}

		/// <summary>
		/// [イベントハンドラ] ダイアログがロードされた
		/// </summary>
		private void QuestionSetupDialog_Load(object sender, System.EventArgs e)
		{
			// The book type chosen before showing decides which set of per-type controls exists
			// for the rest of the dialog's life.
			if( book_type == BookType.btPhrase )
				InitPhraseQuestionTypesPanel();
			else
				InitNormalQuestionTypesPanel();
		}

		/// <summary>
		/// Handles every count spinner. While initializing nothing is written, so the layouts can
		/// load stored counts without this handler overwriting question_counts. Otherwise it finds
		/// the sender's slot by reference and stores its value, routing phrase-book spinners 9, 17
		/// and 27 to the variant slot that the checkboxes select.
		/// </summary>
		private void QuestionCount_ValueChanged(object sender, System.EventArgs e)
		{
			if (initializing == false)
			{
				NumericUpDown selected = sender as NumericUpDown;
				if( selected != null && question_counts_control != null )
				{
					// Scans slots from 1 upward to find the index the sender occupies; only that
					// slot is written.
					for(int i=1;i<question_counts_control.Length;i++)
					{
						NumericUpDown updown = question_counts_control[i];
						if( updown != null )
						{
							try
							{
								// Converted for every non-null spinner but used only for the
								// sender; an overflow skips that spinner.
								int val = System.Convert.ToInt32( updown.Value );
								if( selected == updown )
								{
									// 出題数の更新
									if( book_type == BookType.btPhrase )
									{
										// Example: with 頭文字あり unchecked and 選択肢あり checked, typing
										// 7 into spinner 9 sets question_counts[30] to 7 and
										// zeroes slots 9 and 10, so only one variant ever holds
										// the count.
										switch( i )
										{
											case 9:	// 穴埋め
												if( Type_9_10_Check != null && Type_9_10_Check.Checked )
												{
													question_counts[9] = val;
													question_counts[10] = 0;
													question_counts[30] = 0;
												}
												else if( Type_9_30_Check != null && Type_9_30_Check.Checked )
												{
													question_counts[30] = val;
													question_counts[9] = 0;
													question_counts[10] = 0;
												}
												else
												{
													// Neither checkbox is on, so the plain variant, slot
													// 10, takes the count.
													question_counts[9] = 0;
													question_counts[10] = val;
													question_counts[30] = 0;
												}
												break;
											case 17: // 空所補充
												// Checked selects slot 17 and unchecked selects slot
												// 18; the other slot is zeroed.
												if( Type_17_18_Check != null && Type_17_18_Check.Checked )
												{
													question_counts[17] = val;
													question_counts[18] = 0;
												}
												else
												{
													question_counts[17] = 0;
													question_counts[18] = val;
												}
												break;
											case 27: // 全文英訳
												if( Type_27_28_Check != null && Type_27_28_Check.Checked )
												{
													question_counts[27] = val;
													question_counts[28] = 0;
												}
												else
												{
													question_counts[27] = 0;
													question_counts[28] = val;
												}
												break;
											default:
												question_counts[i] = val;
												break;
										}
									}
									else
									{
										question_counts[i] = val;
									}
								}
							}
							catch (OverflowException)
							{
							}
						}
					}
					// The total sums the spinners' current values, not question_counts, and also
					// decides whether the create button is enabled.
					CalcTotalCount();
				}
			}
		}

		/// <summary>
		/// [イベントハンドラ] フォーカスを受け取った
		/// </summary>
		private void QuestionCount_Enter(object sender, System.EventArgs e)
		{
			// Selects all digits when the spinner is entered, so typing replaces the value.
			NumericUpDown updown = sender as NumericUpDown;
			if( updown != null )
				updown.Select( 0, updown.Text.Length );
		}

		/// <summary>
		/// [イベントハンドラ] フォーカスを受け取った
		/// </summary>
		private void QuestionCount_GotFocus(object sender, System.EventArgs e)
		{
			// Repeats the same full selection when the spinner gets focus.
			NumericUpDown updown = sender as NumericUpDown;
			if( updown != null )
				updown.Select( 0, updown.Text.Length );
		}

		/// <summary>
		/// Moves a stored count into the variant slot that a checkbox now selects, so the number in
		/// the shared spinner keeps its meaning. Example with 選択肢あり on and question_counts[30] = 6:
		/// checking 頭文字あり first unchecks 選択肢あり, whose nested event moves 6 into slot 10; back in
		/// the outer call slot 10 is positive, so the 6 moves on to slot 9. Availability labels and
		/// spinner limits are then recomputed for the new variant.
		/// </summary>
		private void TypeVariantCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox target = sender as CheckBox;
			if (initializing == false && target != null )
			{
				bool is_on = target.Checked;
				if( target == Type_9_10_Check )
				{
					if( is_on )
					{
						// Setting the other box raises this handler again, synchronously, before
						// the lines below run; nothing happens if that box was already off.
						Type_9_30_Check.Checked = false;
						if( question_counts[10] > 0 )
						{
							question_counts[9] = question_counts[10];
							question_counts[10] = 0;
						}
						else if( question_counts[30] > 0 )
						{
							question_counts[9] = question_counts[30];
							question_counts[30] = 0;
						}
					}
					else
					{
						// With 頭文字あり off and 選択肢あり not on, the plain variant applies, so the count
						// goes back to slot 10.
						if( question_counts[9] > 0 )
						{
							question_counts[10] = question_counts[9];
							question_counts[9] = 0;
						}
					}
				}
				else if( target == Type_9_30_Check )
				{
					if( is_on )
					{
						Type_9_10_Check.Checked = false;
						if( question_counts[9] > 0 )
						{
							question_counts[30] = question_counts[9];
							question_counts[9] = 0;
						}
						else if( question_counts[10] > 0 )
						{
							question_counts[30] = question_counts[10];
							question_counts[10] = 0;
						}
					}
					else
					{
						// Turning 選択肢あり off falls back to the plain variant, slot 10.
						if( question_counts[30] > 0 )
						{
							question_counts[10] = question_counts[30];
							question_counts[30] = 0;
						}
					}
				}
				else if( target == Type_17_18_Check )
				{
					// The 17/18 and 27/28 pairs have a single checkbox each: checked selects the
					// lower slot, unchecked the higher one.
					if( is_on )
					{
						if( question_counts[18] > 0 )
						{
							question_counts[17] = question_counts[18];
							question_counts[18] = 0;
						}
					}
					else
					{
						if( question_counts[17] > 0 )
						{
							question_counts[18] = question_counts[17];
							question_counts[17] = 0;
						}
					}
				}
				else if( target == Type_27_28_Check )
				{
					if( is_on )
					{
						if( question_counts[28] > 0 )
						{
							question_counts[27] = question_counts[28];
							question_counts[28] = 0;
						}
					}
					else
					{
						if( question_counts[27] > 0 )
						{
							question_counts[28] = question_counts[27];
							question_counts[27] = 0;
						}
					}
				}
				// 選択数を更新する
				CalcSelectableQuestionCounts();
			}
		}

		/// <summary>
		/// [イベントハンドラ] 初期設定に戻す
		/// </summary>
		private void clearButton_Click(object sender, System.EventArgs e)
		{
			// Same reset as on first show: page range back to the first ten pages, the startup
			// checkbox on and the default counts. Variant checkboxes, difficulty and
			// training-sheet mode are left as they are.
			InitializeCounts();
		}

		/// <summary>
		/// [イベントハンドラ] 出題レベルが更新された
		/// </summary>
		private void DifficultyTrackBar_Scroll(object sender, System.EventArgs e)
		{
			TrackBar selected = sender as TrackBar;
			if (selected != null )
			{
				try
				{
					// TrackBar.Value is already an int within the designer's range of 0 to 100.
					difficulty = System.Convert.ToInt32( selected.Value );
				}
				catch (OverflowException)
				{
				}
			}
		}

		/// <summary>
		/// [イベントハンドラ] 問題プレビュー表示
		/// </summary>
		private void QuestionTypeLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The clicked label's slot index is the question-type number. For phrase books the
			// shared labels 9, 17 and 27 are remapped to the variant the checkboxes select, so the
			// preview matches the type that is counted.
			LinkLabel selected = sender as LinkLabel;
			if( selected != null )
			{
				int index = Array.IndexOf( question_type_labels, selected );
				if( book_type == BookType.btPhrase )
				{
					switch( index )
					{
						case 9: // 穴埋め
							// Example: label 9 with 選択肢あり on shows 30.jpg, with both boxes off
							// shows 10.jpg, and with only 頭文字あり on stays at 09.jpg.
							if( Type_9_30_Check != null && Type_9_30_Check.Checked )
								index = 30;
							else if( Type_9_10_Check != null && Type_9_10_Check.Checked == false )
								index = 10;
							break;
						case 17:	// 空所補充
							if( Type_17_18_Check != null && Type_17_18_Check.Checked == false )
								index = 18;
							break;
						case 27:	// 全文英訳
							if( Type_27_28_Check != null && Type_27_28_Check.Checked == false )
								index = 28;
							break;
					}
				}
				// LoadPreview returns null when the file is missing or unreadable, and the box is
				// then cleared.
				Image p = LoadPreview( index );
				// The image shown before is released, so its file is no longer held open.
				Image shown = PreviewPicBox.Image;
				PreviewPicBox.Image = p;
				if ( shown != null )
					shown.Dispose();
				if ( p != null )
				{
					// The box takes the larger of the image width and its current client width, so
					// a wide image makes the AutoScroll panel around it scroll horizontally.
					PreviewPicBox.Width = Math.Max( PreviewPicBox.Image.Width, PreviewPicBox.ClientSize.Width);
				}
				else
				{
					PreviewPicBox.Width = PreviewPicBox.ClientSize.Width;
				}
			}
		}

		/// <summary>
		/// [イベントハンドラ] 修正テストモードの変更
		/// </summary>
		private void TrainingSheetCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the field in step with the checkbox, whether the user or SetTrainingSheetMode
			// changed it.
			this.is_training_sheet_mode = TrainingSheetCheck.Checked;
		}

		/// <summary>
		/// [イベントハンドラ] 開始ページがフォーカスを受け取った
		/// </summary>
		private void pageBeginEdit_Enter(object sender, System.EventArgs e)
		{
			// Selecting all text on entry lets a typed number replace the page.
			pageBeginEdit.Select( 0, pageBeginEdit.Text.Length );
		}

		/// <summary>
		/// [イベントハンドラ] 終了ページがフォーカスを受け取った
		/// </summary>
		private void pageEndEdit_Enter(object sender, System.EventArgs e)
		{
			pageEndEdit.Select( 0, pageEndEdit.Text.Length );
		}

		#region パネル構築ルーチン（フレーズ用フォーマット）
		/// <summary>
		/// 単語の問題を表示するパネルを構築する
		/// </summary>
		private void InitPhraseQuestionTypesPanel()
		{
			// Builds the phrase-book controls on the same 110-pixel columns and 22-pixel rows that
			// DrawPhraseQuestionTypesPanelGraphic paints, so each link label, checkbox and spinner
			// lands inside a drawn cell; moving a literal here requires moving the matching
			// rectangle there. It then loads stored counts into the spinners, clears initializing
			// and computes availability and the total.
			Rectangle rc;

			// ビューの初期サイズセット
			this.Width = 930;
			// The window is taller than in the normal layout (720 against 450) because this grid
			// has three bands of rows.
			this.Height = 720;
			QuestionSelectMessageEdit.Text = "問題種別ごとに出題数を指定してください。緑色の数字は，選択可能な問題数です。";
			TotalCountLabel.Text = "合計0問";
			// Total label, preview panel and preview caption are stacked upward from the panel's
			// bottom edge: the total 10 pixels above it, the preview panel above the total, the
			// caption 5 pixels above the preview panel.
			TotalCountLabel.Left = 565;
			// プレビュー構築
			TotalCountLabel.Top = questionTypesPanel.ClientRectangle.Bottom - 10 - TotalCountLabel.Height;
			PreviewPicBoxPanel.Width = 330;
			PreviewPicBoxPanel.Height = 264;
			PreviewPicBoxPanel.Left = TotalCountLabel.Left;
			// The panel's top sits the picture box's height plus 22 pixels above the total label.
			PreviewPicBoxPanel.Top = TotalCountLabel.Top - 22 - this.PreviewPicBox.Height;
			PreviewPicBox.Width = PreviewPicBoxPanel.ClientSize.Width;
			PreviewLabel.Text = "問題プレビュー\n(青文字をクリックすると表示されます)";
			PreviewLabel.Left = TotalCountLabel.Left;
			PreviewLabel.Top = PreviewPicBoxPanel.Top - 5 - PreviewLabel.Height;
			// 単語の問題
			rc = new System.Drawing.Rectangle(110, 22, 110, 22);
			// The first cell starts at (110, 22): x 110 is head_col_width and y 22 is one header
			// row, matching the painted grid.
			question_type_labels[1] = MakeLinkLabel("選択式", rc);
			rc.X += 110;
			question_type_labels[2] = MakeLinkLabel("記述式", rc);
			rc.X = 110; rc.Y += 22;
			// Each spinner and its availability label go in the row below their link label, at the
			// same x.
			question_counts_control[1] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[1] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[2] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[2] = MakeSelectableQuestionCountLabel( rc );
			// フレーズの問題
			rc.X += 5 + 110; rc.Y -= 22;
			// X moves by 5 + 110 from the previous cell, 220 + 115 = 335, the left edge of the
			// second painted header (110 + 220 + 5); the same step gives 560 and 675 for the next
			// groups.
			question_type_labels[4] = MakeLinkLabel("選択式", rc);
			rc.X += 110;
			question_type_labels[5] = MakeLinkLabel("記述式", rc);
			rc.X -= 110; rc.Y += 22;
			question_counts_control[4] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[4] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[5] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[5] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 5 + 110; rc.Y -= 22;
			question_type_labels[6] = MakeLinkLabel("関連語", rc);
			rc.Y += 22;
			question_counts_control[6] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[6] = MakeSelectableQuestionCountLabel( rc );
			// 音声
			rc.X += 5 + 110; rc.Y -= 22;
			question_type_labels[7] = MakeLinkLabel("アクセント", rc);
			rc.X += 110;
			question_type_labels[8] = MakeLinkLabel("発音", rc);
			rc.X -= 110; rc.Y += 22;
			question_counts_control[7] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[7] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[8] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[8] = MakeSelectableQuestionCountLabel( rc );
			// 例文の問題
			rc.X = 110; rc.Y += 56;
			rc.Width = 220;
			// Y += 56 from the spinner row at 44 gives 100: the rest of that row (22), the
			// 12-pixel band margin and the next band's 22-pixel header, so this label sits on the
			// painted row at 100. It is 220 wide to span two columns.
			question_type_labels[9] = MakeLinkLabel("空所補充", rc);
			rc.Width = 110;
			rc.Y += 22;
            // MakeVariantCheck creates both checkboxes checked; while initializing, their events
            // do nothing.
            Type_9_10_Check = MakeVariantCheck("頭文字あり", rc);
			rc.X += 110;
            CheckBox check = MakeVariantCheck("選択肢あり", rc);
			Type_9_30_Check = check;
			// 選択肢あり starts unchecked, so the dialog begins in the 頭文字あり variant, slot 9, until the
			// counts loop below says otherwise.
			check.Checked = false;
			rc.X -= 110; rc.Y += 22;
			int left = rc.X;
            // The cast truncates 110 + 82.5 = 192.5 to 192, shifting the spinner right within the
            // 220-pixel cell.
            rc.X = (int)(rc.X + 82.5);
			question_counts_control[9] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[9] = MakeSelectableQuestionCountLabel( rc );
			rc.X = left;
			rc.X += 225; rc.Y -= 44;
			rc.Width = 220;
			// A plain label: the two columns below it get their own link labels, so this heading
			// is not clickable.
			MakeLabel("下線部の和訳", rc);
			rc.Width = 110; rc.Y += 22;
			question_type_labels[13] = MakeLinkLabel("選択式", rc);
			rc.X += 110;
			question_type_labels[14] = MakeLinkLabel("記述式", rc);
			rc.X -= 110; rc.Y += 22;
			question_counts_control[13] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[13] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[14] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[14] = MakeSelectableQuestionCountLabel( rc );
			rc.X = 110; rc.Y += 56;
			question_type_labels[15] = MakeLinkLabel("フレーズ英訳", rc);
			rc.Y += 22;
			question_counts_control[15] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[15] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 225; rc.Y -= 22;
			question_type_labels[16] = MakeLinkLabel("フレーズ和訳", rc);
			rc.Y += 22;
			question_counts_control[16] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[16] = MakeSelectableQuestionCountLabel( rc );
			rc.X = 110; rc.Y += 56;
			question_type_labels[17] = MakeLinkLabel("空所補充", rc);
			rc.Height = 22;
			rc.X = 110; rc.Y += 22;
			Type_17_18_Check = MakeVariantCheck("頭文字あり", rc);
			rc.Y += 22;
			question_counts_control[17] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[17] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 225; rc.Y -= 44;
			// A 44-pixel-high label covers both the checkbox row and the label row of the
			// neighbouring column, so its spinner shares the row at 322 with spinner 17.
			rc.Height = 44;
			question_type_labels[21] = MakeLinkLabel("和訳の空所補充", rc);
			rc.Height = 22;
			rc.Y += 44;
			question_counts_control[21] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[21] = MakeSelectableQuestionCountLabel( rc );
			rc.X = 110; rc.Y += 56;
			question_type_labels[23] = MakeLinkLabel("並べかえ", rc);
			rc.X += 110;
			question_type_labels[24] = MakeLinkLabel("空所補充", rc);
			rc.X -= 110; rc.Y += 22;
			question_counts_control[23] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[23] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[24] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[24] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 115; rc.Y -= 22;
			question_type_labels[25] = MakeLinkLabel("和訳の空所補充", rc);
			rc.Y += 22;
			question_counts_control[25] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[25] = MakeSelectableQuestionCountLabel( rc );
			rc.X = 110; rc.Y += 56;
			rc.Height = 44;
			question_type_labels[26] = MakeLinkLabel("並べかえ", rc);
			rc.Y += 44;
			rc.Height = 22;
			question_counts_control[26] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[26] = MakeSelectableQuestionCountLabel( rc );
			rc.Y -= 44;
			rc.X += 110;
			rc.Height = 22;
			question_type_labels[27] = MakeLinkLabel("全文英訳", rc);
			rc.Y += 22;
			Type_27_28_Check = MakeVariantCheck("語数指定あり", rc );
			rc.Y += 22;
			question_counts_control[27] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[27] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 115; rc.Y -= 44;
			rc.Height = 44;
			question_type_labels[29] = MakeLinkLabel("全文和訳", rc);
			rc.Y += 44;
			rc.Height = 22;
			question_counts_control[29] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[29] = MakeSelectableQuestionCountLabel( rc );
            // カウンタの初期化
			for(int i=1;i<question_counts.Length;i++)
			{
				// Copies each stored count into the spinner that shows it; a positive count in
				// variant slot 10, 18, 28 or 30 is redirected to spinner 9, 17 or 27 and sets the
				// checkboxes to select that variant.
				int index = i;
				int stored_count = question_counts[i];
				switch( i )
				{
					case 9:
						// A zero count in a variant slot leaves index equal to that slot, whose
						// spinner is null, so it never overwrites the shared spinner. Example:
						// counts[9] = 0 and counts[10] = 5: i = 9 writes 0 to spinner 9 and leaves
						// the boxes alone; i = 10 writes 5 to spinner 9 and unchecks both boxes.
						if( stored_count > 0 )
						{
							index = 9;
                            Type_9_10_Check.Checked = true;
							Type_9_30_Check.Checked = false;
						}
						break;
					case 10:
						if( stored_count > 0 )
						{
							index = 9;
							Type_9_10_Check.Checked = false;
							Type_9_30_Check.Checked = false;
						}
						break;
					case 18:
						if( stored_count > 0 )
						{
							index = 17;
							Type_17_18_Check.Checked = false;
						}
						break;
					case 28:
						if( stored_count > 0 )
						{
							index = 27;
							Type_27_28_Check.Checked = false;
						}
						break;
					case 30:
						if( stored_count > 0 )
						{
							index = 9;
							Type_9_10_Check.Checked = false;
							Type_9_30_Check.Checked = true;
						}
						break;
				}
				if( question_counts_control[index] != null )
				{
					// The spinners' Maximum is still 999 here, so stored counts have to lie within
					// 0 to 999; ValueChanged fires but does nothing while initializing.
					question_counts_control[index].Value = stored_count;
				}
			}
			// initializing is cleared only after every spinner holds its stored count. The next
			// two calls then clamp spinners to availability, whose ValueChanged now updates
			// question_counts, and show the total.
			initializing = false;
			CalcSelectableQuestionCounts();
			CalcTotalCount();
		}

		/// <summary>
		/// 単語の問題を表示するパネルを構築する
		/// </summary>
		private void InitNormalQuestionTypesPanel()
		{
			// Same construction for normal books with fewer types: no variant checkboxes, and each
			// stored count goes straight into the spinner of the same index.
			Rectangle rc;

			// ビューの初期サイズセット
			this.Width = 930;
			// Shorter window, since this grid has only two bands of rows.
			this.Height = 450;
			QuestionSelectMessageEdit.Text = "問題種別ごとに出題数を指定してください。緑色の数字は，選択可能な問題数です。";
			TotalCountLabel.Text = "合計0問";
			TotalCountLabel.Left = 565;
			// プレビュー構築
			TotalCountLabel.Top = questionTypesPanel.ClientRectangle.Bottom - 10 - TotalCountLabel.Height;
			PreviewPicBoxPanel.Width = 330;
			// A shorter preview panel than in the phrase layout (88 against 264).
			PreviewPicBoxPanel.Height = 88;
			PreviewPicBoxPanel.Left = TotalCountLabel.Left;
			PreviewPicBoxPanel.Top = TotalCountLabel.Top - 22 - this.PreviewPicBox.Height;
			PreviewPicBox.Width = PreviewPicBoxPanel.ClientSize.Width;
			PreviewLabel.Text = "問題プレビュー\n(青文字をクリックすると表示されます)";
			PreviewLabel.Left = TotalCountLabel.Left;
			PreviewLabel.Top = PreviewPicBoxPanel.Top - 5 - PreviewLabel.Height;
			// Right-aligns the difficulty box with the preview picture, whose edge is relative to
			// its panel, and puts it in front of the preview, which it overlaps.
			DifficultyGroup.Left = PreviewPicBoxPanel.Left + PreviewPicBox.Right - DifficultyGroup.Width;
			// 78 is the top of the sentence band in DrawNormalQuestionTypesPanelGraphic (66 + 12).
			DifficultyGroup.Top = 78;
			DifficultyGroup.BringToFront();
			// 標準的な高さ 22
			// 単語の問題
			rc = new System.Drawing.Rectangle(110, 22, 110, 22);
			question_type_labels[2] = MakeLinkLabel("記述式", rc);
			rc.X += 110;
			// Same column grid as the paint routine: 110 and 220 under the first header, then 445,
			// 560, 675 and 785 for the following cells.
			question_type_labels[3] = MakeLinkLabel("つづり完成", rc);
			rc.X = 110; rc.Y += 22;
			question_counts_control[2] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[2] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[3] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[3] = MakeSelectableQuestionCountLabel( rc );
			// 例文の問題
			rc.X += 5 + 110 + 110; rc.Y -= 22;
			// X jumps by 5 + 110 + 110, from 220 to 445, because this header row has no 110-pixel
			// column after the first header; the painted second header starts at 220 + 225 = 445.
			question_type_labels[5] = MakeLinkLabel("記述式", rc);
			rc.Y += 22;
			question_counts_control[5] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[5] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 5 + 110; rc.Y -= 22;
			question_type_labels[6] = MakeLinkLabel("関連語", rc);
			rc.Y += 22;
			question_counts_control[6] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[6] = MakeSelectableQuestionCountLabel( rc );
			// 音声
			rc.X += 5 + 110; rc.Y -= 22;
			question_type_labels[7] = MakeLinkLabel("アクセント", rc);
			rc.X += 110;
			question_type_labels[8] = MakeLinkLabel("発音", rc);
			rc.X -= 110; rc.Y += 22;
			question_counts_control[7] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[7] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[8] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[8] = MakeSelectableQuestionCountLabel( rc );
			rc.X = 110; rc.Y += 56;
			// Y goes to 100 and the labels are 44 pixels high, covering the two rows the paint
			// routine gives these sentence cells; their spinners follow at 144.
			rc.Height = 44;
			question_type_labels[17] = MakeLinkLabel("空所補充", rc);
			rc.X += 110;
			question_type_labels[19] = MakeLinkLabel("つづり完成", rc);
            rc.X += 110;
            question_type_labels[20] = MakeLinkLabel("適語選択", rc);
			rc.Height = 22;
			rc.X = 110; rc.Y += 44;
			question_counts_control[17] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[17] = MakeSelectableQuestionCountLabel( rc );
			rc.X += 110;
			question_counts_control[19] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[19] = MakeSelectableQuestionCountLabel( rc );
            rc.X += 110;
            question_counts_control[20] = MakeQuestionCountControl(rc);
            selectable_question_counts_labels[20] = MakeSelectableQuestionCountLabel(rc);
			// 330 + 115 = 445, the left edge of the painted third sentence header.
			rc.X += 115; rc.Y -= 44;
			rc.Height = 44;
			question_type_labels[22] = MakeLinkLabel("下線部の和訳", rc);
			rc.Height = 22;
			rc.Y += 44;
			question_counts_control[22] = MakeQuestionCountControl(rc);
			selectable_question_counts_labels[22] = MakeSelectableQuestionCountLabel( rc );
             // カウンタの初期化
			for(int i=1;i<question_counts.Length;i++)
			{
				int count = question_counts[i];
				if( question_counts_control[i] != null )
				{
					// Same 0 to 999 limit as in the phrase loop; ValueChanged is ignored until
					// initializing is cleared just below.
					question_counts_control[i].Value = count;
				}
			}
			initializing = false;
			CalcSelectableQuestionCounts();
			CalcTotalCount();
		}
		#endregion
		
		#region パネルグラフィック描画ルーチン
		/// <summary>
		/// テスト作成問題選択プレビューを描画する
		/// </summary>
		private void DrawQuestionTypesPanelGraphic( System.Drawing.Graphics g )
		{
			// All coordinates in the paint routines and layout literals are pixels, so the unit is
			// set before branching.
			g.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			
			if( book_type == BookType.btPhrase ) // フレーズ集の出題選択ダイアログ
			{
				DrawPhraseQuestionTypesPanelGraphic( g );
			}
			else // 単語集の出題選択ダイアログ
			{
				DrawNormalQuestionTypesPanelGraphic( g );
			}
		}
		
		/// <summary>
		/// [フレーズ] テスト作成問題選択プレビューを描く
		/// </summary>
		private void DrawPhraseQuestionTypesPanelGraphic( System.Drawing.Graphics g )
		{
			// ペン、ブラシの宣言
			Pen pen = new Pen( System.Drawing.Color.Black );
			// Pens, brushes and fonts are created on every paint and disposed at the end.
			Brush kurowaku = new SolidBrush( System.Drawing.Color.Black );

			Brush white = new SolidBrush( System.Drawing.Color.White );
			Font font_L = new System.Drawing.Font("MS UI Gothic",
				16,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			Font font_M = new System.Drawing.Font("MS UI Gothic",
				14,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			Font font_S = new System.Drawing.Font("MS UI Gothic",
				12,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			Brush maroon = new SolidBrush( System.Drawing.Color.DarkRed );
			Brush pitch = new SolidBrush( System.Drawing.Color.Bisque );
			Brush gray = new SolidBrush( System.Drawing.Color.Silver );
			// Vertical text for the tall, narrow title boxes of the phrase and sentence bands.
			StringFormat sfv = new StringFormat( StringFormatFlags.DirectionVertical );
			StringFormat sf = new StringFormat();
			StringFormat sf2 = new StringFormat();
			sf2.LineAlignment = StringAlignment.Center;

            // タイトル群ボックス
			System.Drawing.Rectangle[] rs = new System.Drawing.Rectangle[3];
			System.Drawing.Rectangle temp;
			// タイトル'単語'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				0			// X
				,0			// Y
				,col_width	// 幅
				,row_height*3		// 高さ
				);
			// The first band is three rows (66 pixels) tall; the second starts at 66 + 12 = 78.
			rs[0] = temp;
			// タイトル'フレーズ'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				0					// X
				,rs[0].Height+row_margin	// Y
				,maintitle_col_width			// 幅
				,row_height*4+row_margin+row_height*3			// 高さ
				);
			// Height 88 + 12 + 66 = 166, so this box runs from 78 to 244 and spans the first two
			// subtitle boxes (78 to 166 and 178 to 244).
			rs[1] = temp;
			// '例文'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				0				// X
				,rs[1].Bottom+row_margin	// Y
				,maintitle_col_width		// 幅
				,row_height*4+row_margin+row_height*3+row_margin+row_height*4	// 高さ
				);
			// Starts at 244 + 12 = 256 and is 88 + 12 + 66 + 12 + 88 = 266 tall, ending at 522
			// together with the last subtitle box.
			rs[2] = temp;
			// Fill first and outline second, so the border stays visible over the fill.
			g.FillRectangles( maroon, rs );
			g.DrawRectangles( pen, rs );
			// タイトルを描く
			// 単語
			DrawStringRectangleCenter(
				g
				, rs[0]
				, "単語の問題"
				, font_L
				, white
				, sf
				);
			// フレーズ
			DrawStringRectangleCenter(
				g
				, rs[1]
				, "フレーズの問題"
				, font_L
				, white
				, sfv
				);
			// 例文
			DrawStringRectangleCenter(
				g
				, rs[2]
				, "例文の問題"
				, font_L
				, white
				, sfv
				);

            // サブタイトル群ボックス
            int y = rs[0].Bottom + row_margin;
			// Five subtitle boxes stacked at x 30 with 12-pixel gaps: 78 to 166, 178 to 244, 256
			// to 344, 356 to 422 and 434 to 522, the same vertical extents as the question blocks
			// to their right.
			System.Drawing.Rectangle[] subr = new System.Drawing.Rectangle[5];
			// サブタイトル'単語を問う'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				30					// X
				,y					// Y
				,subtitle_col_width	// 幅
				,row_height*4				// 高さ
				);
			subr[0] = temp;
			// サブタイトル'フレーズを問う'が書かれているあたり
			y = subr[0].Bottom + row_margin;
			temp = new System.Drawing.Rectangle(
				30					// X
				,y					// Y
				,subtitle_col_width	// 幅
				,row_height*3				// 高さ
				);
			subr[1] = temp;
			// サブタイトル'単語を問う'が書かれているあたり
			y = subr[1].Bottom + row_margin;
			temp = new System.Drawing.Rectangle(
				30					// X
				,y					// Y
				,subtitle_col_width	// 幅
				,row_height*4				// 高さ
				);
			subr[2] = temp;
			// サブタイトル'フレーズを問う'が書かれているあたり
			y = subr[2].Bottom + row_margin;
			temp = new System.Drawing.Rectangle(
				30					// X
				,y					// Y
				,subtitle_col_width	// 幅
				,row_height*3				// 高さ
				);
			subr[3] = temp;
			// サブタイトル'例文を問う'が書かれているあたり
			y = subr[3].Bottom + row_margin;
			temp = new System.Drawing.Rectangle(
				30					// X
				,y					// Y
				,subtitle_col_width	// 幅
				,row_height*4				// 高さ
				);
			subr[4] = temp;
			g.FillRectangles( pitch, subr );
			g.DrawRectangles( pen, subr );
			// タイトルを描く
			// 単語を問うのあたり
			DrawStringRectangleCenter(
				g
				, subr[0]
				, "単語を\n問う"
				, font_M
				, kurowaku
				, sf
				);
			// フレーズを問うのあたり
			DrawStringRectangleCenter(
				g
				, subr[1]
				, "フレーズを\n問う"
				, font_M
				, kurowaku
				, sf
				);
			// 単語を問うのあたり
			DrawStringRectangleCenter(
				g
				, subr[2]
				, "単語を\n問う"
				, font_M
				, kurowaku
				, sf
				);
			// フレーズを問うのあたり
			DrawStringRectangleCenter(
				g
				, subr[3]
				, "フレーズを\n問う"
				, font_M
				, kurowaku
				, sf
				);
			// 例文を問うのあたり
			DrawStringRectangleCenter(
				g
				, subr[4]
				, "例文を\n問う"
				, font_M
				, kurowaku
				, sf
				);

			// 先頭行のタイトルボックス
			int left;
			// Header row at y 0: 110 to 330, 335 to 555, 560 to 670 and 675 to 895, each gap being
			// col_margin, matching where the layout code puts the first-band link labels.
			System.Drawing.Rectangle[] tr = new System.Drawing.Rectangle[4];
			// タイトル'日→英'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				head_col_width	// X
				,0				// Y
				,col_width*2	// 幅
				,row_height				// 高さ
				);
			tr[0] = temp;
			// タイトル'英→日'が書かれているあたり
			left = tr[0].Width + head_col_width + col_margin;
			temp = new System.Drawing.Rectangle(
				left			// X
				,0				// Y
				,col_width*2 // 幅
				,row_height				// 高さ
				);
			tr[1] = temp;
			// タイトル'関連語'が書かれているあたり
			left = tr[1].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left			// X
				,0				// Y
				,col_width	// 幅
				,row_height				// 高さ
				);
			tr[2] = temp;
			// タイトル'音声'が書かれているあたり
			left = tr[2].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left			// X
				,0				// Y
				,col_width*2	// 幅
				,row_height				// 高さ
				);
			tr[3] = temp;
			g.FillRectangles( gray, tr );
			g.DrawRectangles( pen, tr );
			// タイトルを描く
			// 日→英
			DrawStringRectangleCenter(
				g
				, tr[0]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, tr[1]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 関連語
			DrawStringRectangleCenter(
				g
				, tr[2]
				, "関連語"
				, font_S
				, kurowaku
				, sf
				);
			// 音声
			DrawStringRectangleCenter(
				g
				, tr[3]
				, "音声"
				, font_S
				, kurowaku
				, sf
				);

			// 単語の問題の枠
			int top;
			// Only outlines are drawn here; the run-time link labels and spinners fill these
			// cells.
			System.Drawing.Rectangle[] r = new System.Drawing.Rectangle[16];
			// 日→英・記述
			left = tr[0].Left;
			top = tr[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[0] = temp;
			// 日→英・つづり
			left = r[0].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[1] = temp;
			// 英→日・記述
			left = r[0].Left;
			top = r[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[2] = temp;
			// 英→日・つづり
			left = r[2].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height*1		// 高さ
				);
			r[3] = temp;
			// フレーズ・日→英
			left = r[3].Right + col_margin;
			// r[4] starts at 330 + 5 = 335, under the second header.
			top = r[0].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[4] = temp;
			// フレーズ・英→日
			left = r[4].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[5] = temp;
			// フレーズ・日→英
			left = r[4].Left;
			top = r[4].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[6] = temp;
			// フレーズ・英→日
			left = r[6].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[7] = temp;
			// フレーズ・語群
			left = r[7].Right + col_margin;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[8] = temp;
			// 関連語
			left = r[8].Right + col_margin;
			top = r[5].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[9] = temp;
			// 関連フレーズ
			left = r[9].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[10] = temp;
			// 空所補充・記述
			left = r[9].Left;
			top = r[9].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[11] = temp;
			// 空所補充・選択
			left = r[11].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[12] = temp;
			// 和訳・記述
			left = r[5].Right + col_margin;
			top = r[5].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height			// 高さ
				);
			r[13] = temp;
			g.DrawRectangles( pen, r );

			// フレーズの問題の枠
			System.Drawing.Rectangle[] ph = new System.Drawing.Rectangle[4];
			// 日→英・記述
			left = head_col_width;
			// The phrase band's header row starts at the first subtitle box's top, 78.
			top = subr[0].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			ph[0] = temp;
			// 英→日・記述
			left = ph[0].Left + ph[0].Width + col_margin;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			ph[1] = temp;
			// 日→英・語群
			left = ph[0].Left;
			// 100 + 78 gives 178, the top of the second subtitle box.
			top = ph[0].Bottom + 78;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ph[2] = temp;
			// 英→日・語群
			left = ph[2].Width + left + 115;
			// 110 + 110 + 115 = 335, lining up with the second column group.
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ph[3] = temp;
			g.FillRectangles( gray, ph );
			g.DrawRectangles( pen, ph );
			// タイトルを描く
			// 日→英
			DrawStringRectangleCenter(
				g
				, ph[0]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, ph[1]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 日→英
			DrawStringRectangleCenter(
				g
				, ph[2]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, ph[3]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 出題ブロックを描く
			System.Drawing.Rectangle[] phq = new System.Drawing.Rectangle[12];
			// 日→英
			left = ph[0].Left;
			// Question blocks at rows 100, 122 and 144, where the layout code puts link label 9,
			// the two checkboxes and spinner 9.
			top = ph[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			phq[0] = temp;
			left = phq[0].Left;
			top = phq[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			phq[1] = temp;
			left = phq[1].Left;
			top = phq[1].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			phq[2] = temp;
			// 英→日
			left = phq[0].Right + col_margin;
			top = phq[0].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			phq[3] = temp;
			left = phq[3].Left;
			top = phq[3].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[4] = temp;
			left = phq[4].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[5] = temp;
			left = phq[4].Left;
			top = phq[4].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[6] = temp;
			left = phq[6].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[7] = temp;
			// 語群・日→英
			left = phq[2].Left;
			// 34 is the 12-pixel margin plus a 22-pixel header row: 166 + 34 = 200, the row of
			// link labels 15 and 16.
			top = phq[2].Bottom + 34;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[8] = temp;
			top = phq[8].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[9] = temp;
			// 語群・英→日
			left = phq[8].Right + 115;
			top = phq[8].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[10] = temp;
			top = phq[10].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			phq[11] = temp;
			g.DrawRectangles( pen, phq );

			// 例文の問題の枠
			top = phq[11].Bottom + row_margin;
			// 244 + 12 = 256, the top of the third subtitle box.
			System.Drawing.Rectangle[] ss = new System.Drawing.Rectangle[7];
			// 日→英
			left = head_col_width;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width	// 幅
				,row_height	// 高さ
				);
			ss[0] = temp;
			// 英→日
			left = ss[0].Width + 225;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ss[1] = temp;
			// 日→英
			left = ss[0].Left;
			// 278 + 78 = 356, the top of the fourth subtitle box.
			top = ss[0].Bottom + 78;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			ss[2] = temp;
			// 英→日
			left = ss[2].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ss[3] = temp;
			// 日→英
			left = ss[2].Left;
			// 378 + 56 = 434, the top of the fifth subtitle box.
			top = ss[2].Bottom + 56;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			ss[4] = temp;
			// 英→日
			left = ss[4].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ss[5] = temp;
			g.FillRectangles( gray, ss );
			g.DrawRectangles( pen, ss );
			// タイトルを描く
			// 日→英
			DrawStringRectangleCenter(
				g
				, ss[0]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, ss[1]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 日→英
			DrawStringRectangleCenter(
				g
				, ss[2]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, ss[3]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 日→英
			DrawStringRectangleCenter(
				g
				, ss[4]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, ss[5]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 出題ブロックを描く
			System.Drawing.Rectangle[] ssq = new System.Drawing.Rectangle[18];
			// 日→英
			left = ss[0].Left;
			top = ss[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[0] = temp;
			left = ssq[0].Left;
			top = ssq[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[1] = temp;
			top = ssq[1].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[2] = temp;
			// 英→日
			left = ssq[0].Right + 115;
			// ssq[3] is two rows tall (278 to 322) to hold the 44-pixel label at x 335; its
			// spinner row follows at 322.
			top = ssq[0].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height*2		// 高さ
				);
			ssq[3] = temp;
			left = ssq[3].Left;
			top = ssq[3].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[4] = temp;
			// 日→英
			left = ssq[0].Left;
			// 344 + 34 = 378, the row of link labels 23 to 25.
			top = ssq[4].Bottom + 34;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[5] = temp;
			left = ssq[5].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[6] = temp;
			left = ssq[5].Left;
			top = ssq[5].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[7] = temp;
			left = ssq[7].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[8] = temp;
			// 英→日
			left = ssq[6].Right + col_margin;
			top = ssq[6].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[9] = temp;
			top = ssq[9].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[10] = temp;
			// 日→英
			left = ssq[0].Left;
			// 422 + 34 = 456, the row of link labels 26, 27 and 29.
			top = ssq[7].Bottom + 34;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height*2		// 高さ
				);
			ssq[11] = temp;
			left = ssq[11].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[12] = temp;
			top = ssq[12].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[13] = temp;
			left = ssq[11].Left;
			top = ssq[13].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[14] = temp;
			left = ssq[14].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[15] = temp;
			// 英→日
			left = ssq[12].Right + col_margin;
			top = ssq[12].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height*2		// 高さ
				);
			ssq[16] = temp;
			top = ssq[16].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ssq[17] = temp;

			g.DrawRectangles( pen, ssq );
			// 描画が終わったペン、ブラシ、フォント、書式を解放する
			pen.Dispose(); kurowaku.Dispose(); white.Dispose(); maroon.Dispose(); pitch.Dispose(); gray.Dispose();
			font_L.Dispose(); font_M.Dispose(); font_S.Dispose(); sfv.Dispose(); sf.Dispose(); sf2.Dispose();
		}

		/// <summary>
		/// [単語] テスト作成問題選択プレビューを描く
		/// </summary>
		private void DrawNormalQuestionTypesPanelGraphic( System.Drawing.Graphics g )
		{
			// ペン、ブラシの宣言
			Pen pen = new Pen( System.Drawing.Color.Black );
			Brush kurowaku = new SolidBrush( System.Drawing.Color.Black );
			Brush white = new SolidBrush( System.Drawing.Color.White );
			Font font_L = new System.Drawing.Font("MS UI Gothic",
				16,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			Font font_M = new System.Drawing.Font("MS UI Gothic",
				14,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			Font font_S = new System.Drawing.Font("MS UI Gothic",
				12,
				FontStyle.Bold,
				GraphicsUnit.Pixel);
			Brush maroon = new SolidBrush( System.Drawing.Color.DarkRed );
			Brush pitch = new SolidBrush( System.Drawing.Color.Bisque );
			Brush gray = new SolidBrush( System.Drawing.Color.Silver );
			StringFormat sfv = new StringFormat( StringFormatFlags.DirectionVertical );
			StringFormat sf = new StringFormat();
			StringFormat sf2 = new StringFormat();
			sf2.LineAlignment = StringAlignment.Center;

            // タイトル群ボックス
			System.Drawing.Rectangle[] rs = new System.Drawing.Rectangle[3];
			System.Drawing.Rectangle temp;
			// タイトル'単語'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				0			// X
				,0			// Y
				,col_width	// 幅
				,row_height*3		// 高さ
				);
			rs[0] = temp;
			// タイトル'例文'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				0					// X
				,rs[0].Height+row_margin	// Y
				,col_width			// 幅
				,row_height*4				// 高さ
				);
			// The second band starts at 66 + 12 = 78 and is four rows (88 pixels) tall, ending at
			// 166.
			rs[1] = temp;
			g.FillRectangles( maroon, rs );
			g.DrawRectangles( pen, rs );
			// タイトルを描く
			// 単語
			DrawStringRectangleCenter(
				g
				, rs[0]
				, "単語の問題"
				, font_L
				, white
				, sf
				);
			// 例文
			DrawStringRectangleCenter(
				g
				, rs[1]
				, "例文の問題"
				, font_L
				, white
				, sf
				);

			// 先頭行のタイトルサブボックス
			int left;
			System.Drawing.Rectangle[] tr = new System.Drawing.Rectangle[4];
			// タイトル'日→英'が書かれているあたり
			temp = new System.Drawing.Rectangle(
				110	// X
				,0		// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			tr[0] = temp;
			// タイトル'英→日'が書かれているあたり
			left = tr[0].Width + 225;
			// tr[1] starts at 220 + 225 = 445; tr[2] and tr[3] follow at 560 and 675.
			temp = new System.Drawing.Rectangle(
				left	// X
				,0		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			tr[1] = temp;
			// タイトル'関連語'が書かれているあたり
			left = tr[1].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left		// X
				,0		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			tr[2] = temp;
			// タイトル'音声'が書かれているあたり
			left = tr[2].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left	// X
				,0		// Y
				,col_width * 2	// 幅
				,row_height		// 高さ
				);
			tr[3] = temp;
			g.FillRectangles( gray, tr );
			g.DrawRectangles( pen, tr );
			// タイトルを描く
			// 日→英
			DrawStringRectangleCenter(
				g
				, tr[0]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, tr[1]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);
			// 関連語
			DrawStringRectangleCenter(
				g
				, tr[2]
				, "関連語"
				, font_S
				, kurowaku
				, sf
				);
			// 音声
			DrawStringRectangleCenter(
				g
				, tr[3]
				, "音声"
				, font_S
				, kurowaku
				, sf
				);

			// 単語の問題の枠
			int top;
			System.Drawing.Rectangle[] r = new System.Drawing.Rectangle[16];
			// 日→英・記述
			left = tr[0].Left;
			top = tr[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[0] = temp;
			// 日→英・つづり
			left = r[0].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[1] = temp;
			// 英→日・記述
			left = r[0].Left;
			top = r[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[2] = temp;
			// 英→日・つづり
			left = r[2].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[3] = temp;
			// フレーズ・日→英
			left = r[3].Right + 115;
			// r[4] starts at 330 + 115 = 445, under the second header, with r[5] below it.
			top = r[0].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[4] = temp;
			// フレーズ・英→日
			left = r[4].Left;
			top = r[4].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[5] = temp;
			// フレーズ・日→英
			left = r[4].Right + col_margin;
			top = r[4].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[6] = temp;
			// フレーズ・英→日
			left = r[6].Left;
			top = r[6].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[7] = temp;
			// フレーズ・語群
			left = r[6].Right + col_margin;
			top = r[6].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[8] = temp;
			// 整序記述
			left = r[8].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			r[9] = temp;
			// 整序選択
			left = r[8].Left;
			top = r[8].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[10] = temp;
			// 穴埋め選択
			left = r[10].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top		// Y
				,col_width // 幅
				,row_height		// 高さ
				);
			r[11] = temp;
			g.DrawRectangles( pen, r );

			// 例文の問題の枠
			System.Drawing.Rectangle[] ss = new System.Drawing.Rectangle[7];
			// 日→英
			left = 110;
			// The sentence band begins at 66 + 12 = 78, matching rs[1] and the difficulty box's
			// top set in InitNormalQuestionTypesPanel.
			top = r[11].Bottom + row_margin;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ss[0] = temp;
			// 英語のみ
			left = ss[0].Width + 110;
			// Starts at 110 + 110 = 220 and spans two columns, so the three headers cover 110 to
			// 220, 220 to 440 and 445 to 555.
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width*2	// 幅
				,row_height		// 高さ
				);
			ss[1] = temp;
			// 英→日
			left = ss[1].Width + left + col_margin;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width	// 幅
				,row_height		// 高さ
				);
			ss[2] = temp;
			g.FillRectangles( gray, ss );
			g.DrawRectangles( pen, ss );
			// タイトルを描く
			// 日→英
			DrawStringRectangleCenter(
				g
				, ss[0]
				, "日→英"
				, font_S
				, kurowaku
				, sf
				);
			// 英語のみ
			DrawStringRectangleCenter(
				g
				, ss[1]
				, "英語のみ"
				, font_S
				, kurowaku
				, sf
				);
			// 英→日
			DrawStringRectangleCenter(
				g
				, ss[2]
				, "英→日"
				, font_S
				, kurowaku
				, sf
				);

			// 出題ブロックを描く
			System.Drawing.Rectangle[] ssq = new System.Drawing.Rectangle[8];
			left = ss[0].Left;
			top = ss[0].Bottom;
			// 日→英
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width		// 幅
				,row_height*2	// 高さ
				);
			// Question cells two rows tall (100 to 144), matching the 44-pixel link labels 17, 19
			// and 20; the spinner row follows at 144.
			ssq[0] = temp;
			// 英語のみ
			left = ssq[0].Right;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width			// 幅
				,row_height*2		// 高さ
				);
			ssq[1] = temp;
			left = ssq[1].Right;
			temp = new System.Drawing.Rectangle(
				left	// X
				,top	// Y
				,col_width			// 幅
				,row_height*2		// 高さ
				);
			ssq[2] = temp;
			// 出題数
			left = ssq[0].Left;
			top = ssq[0].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width // 幅
				,row_height	// 高さ
				);
			ssq[3] = temp;
			left = ssq[3].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width // 幅
				,row_height	// 高さ
				);
			ssq[4] = temp;
			left = ssq[4].Right;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width // 幅
				,row_height	// 高さ
				);
			ssq[5] = temp;
			// 英→日
			left = ssq[5].Right + col_margin;
			// ssq[6] starts at 440 + 5 = 445, the column of link label 22.
			top = ssq[0].Top;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width	// 幅
				,row_height*2	// 高さ
				);
			ssq[6] = temp;
			left = ssq[6].Left;
			top = ssq[6].Bottom;
			temp = new System.Drawing.Rectangle(
				left		// X
				,top	// Y
				,col_width // 幅
				,row_height	// 高さ
				);
			ssq[7] = temp;
			g.DrawRectangles( pen, ssq );
			// 描画が終わったペン、ブラシ、フォント、書式を解放する
			pen.Dispose(); kurowaku.Dispose(); white.Dispose(); maroon.Dispose(); pitch.Dispose(); gray.Dispose();
			font_L.Dispose(); font_M.Dispose(); font_S.Dispose(); sfv.Dispose(); sf.Dispose(); sf2.Dispose();
		}
		
		/// <summary>
		/// Centres a string in a rectangle: it measures the text with the rectangle's width as the
		/// wrap limit, then offsets it by half the leftover space on each axis. Example: a 220 by
		/// 22 header with text measuring 40 by 14 starts at left + 90 and top + 4.
		/// </summary>
		private void DrawStringRectangleCenter( System.Drawing.Graphics g
			, System.Drawing.Rectangle r, string s, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.StringFormat format )
		{
			System.Drawing.SizeF size = g.MeasureString(s, font, r.Width, format);
			float sx = r.Left + (float) ((r.Width - size.Width) * 0.5);
			float sy = r.Top + (float) ((r.Height - size.Height) * 0.5);
			g.DrawString(s, font, brush, sx, sy, format);
		}
		#endregion

		#region コントロールラベル生成ルーチン
		/// <summary>
		/// 問題タイプ選択用のラベルを生成する
		/// </summary>
		private Label MakeLabel(string text, Rectangle r)
		{
			// Inset by one pixel on each side so the painted cell border stays visible around the
			// control.
			Label c = new System.Windows.Forms.Label();
			c.Text = text;
			c.Left = r.Left + 1;
			c.Top = r.Top + 1;
			c.Width = r.Width-2;
			c.Height = r.Height-2;
			c.TextAlign = ContentAlignment.MiddleCenter;
			c.Visible = true;
			this.questionTypesPanel.Controls.Add(c);
			return c;
		}
		
		/// <summary>
		/// 問題タイプ選択用のラベルを生成する
		/// </summary>
		private LinkLabel MakeLinkLabel(string label, Rectangle r)
		{
			LinkLabel c = new System.Windows.Forms.LinkLabel();
			c.Text = label;
			c.Left = r.Left + 1;
			c.Top = r.Top + 1;
			c.Width = r.Width-2;
			c.Height = r.Height-2;
			c.TextAlign = ContentAlignment.MiddleCenter;
			c.Visible = true;
			// Every link label shares one click handler, which finds the question type from the
			// label's slot in question_type_labels.
			c.LinkClicked += new LinkLabelLinkClickedEventHandler(QuestionTypeLabel_LinkClicked);
			this.questionTypesPanel.Controls.Add(c);
			return c;
		}
		
		/// <summary>
		/// 出題数指定用のコントロールを生成する
		/// </summary>
		private NumericUpDown MakeQuestionCountControl(Rectangle r)
		{
			// 出題数指定エディットパネルの初期化（初期値：5）
			int val = 5;
			// 999 is the upper limit until availability is known; ShowSelectableQuestionCounts
			// later lowers Maximum to the available count.
			int maxval = 999;
			NumericUpDown updown = new NumericUpDown();
			updown.Left = r.Left + 6;
			updown.Top = r.Top + 2;
			updown.Width = qcount_updown_width;
			updown.Height = r.Height - 4;
			updown.Visible = true;
			// Value 5 is set while Maximum is still the default 100, then Maximum is raised; the
			// handlers are attached afterwards, so creating the spinner raises no ValueChanged.
			updown.Value = val;
			updown.Maximum = maxval;
			updown.ValueChanged += new System.EventHandler(this.QuestionCount_ValueChanged);
			updown.Enter += new System.EventHandler(this.QuestionCount_Enter);
			updown.GotFocus += new System.EventHandler(this.QuestionCount_GotFocus);
			this.questionTypesPanel.Controls.Add(updown);
			return updown;
		}

		/// <summary>
		/// 指定の問題タイプの問題選択可能数を表示するラベルを生成する
		/// </summary>
		/// <param name="r">問題数指定用の問題タイプのコントロール矩形</param>
		/// <returns>選択可能数を表示するラベルコントロール</returns>
		private Label MakeSelectableQuestionCountLabel(Rectangle r)
		{
			// 問題選択可能数を表示するラベル
			Label label = new System.Windows.Forms.Label();
			label.AutoSize = false;
			// Placed 52 pixels into the cell, just right of the spinner, which spans 6 to 48.
			label.Left = r.Left + 52;
			label.Top = r.Top + 2;
			label.Width = qcount_label_width;
			label.Height = r.Height - 4;
			label.Visible = true;
			// Placeholder text, replaced by ShowSelectableQuestionCounts once the dialog leaves
			// initialization.
			label.Text = "全0000問";
			label.Font = new System.Drawing.Font("MS UI Gothic",9.0f);
			label.ForeColor = System.Drawing.Color.Green;
			label.TextAlign = ContentAlignment.MiddleLeft;
			this.questionTypesPanel.Controls.Add(label);
			return label;
		}
	
		/// <summary>
		/// 異なる形式の問題を生成するかどうかを指定するためのチェックボックスを生成する
		/// </summary>
		/// <param name="r">矩形</param>
		/// <returns>生成したチェックボックス</returns>
		private CheckBox MakeVariantCheck(string label, Rectangle r)
		{
			CheckBox check = new CheckBox();
			check.Left = r.Left + 5;
			check.Top = r.Top + 2;
			check.Width = r.Width - 10;
			check.Height = r.Height-4;
			check.Text = label;
			check.TextAlign = ContentAlignment.MiddleLeft;
			// New checkboxes start checked, selecting the lower-numbered variant; the handler is
			// attached after this, so the initial state raises no event.
			check.Checked = true;
			check.Visible = true;
			check.CheckedChanged += new System.EventHandler(this.TypeVariantCheck_CheckedChanged);
			this.questionTypesPanel.Controls.Add(check);
			return check;
		}
		#endregion
		
		#region ショートカット上書ルーチン
		/// <summary>
		/// 合計表示ラベルを更新する
		/// </summary>
		private void ShowTotalCount(int value)
		{
			// Example: 23 gives 合計23問.
			if (TotalCountLabel != null)
				TotalCountLabel.Text = "合計" + value.ToString() + "問";
		}
		#endregion

		#region カスタム構築ルーチン
		/// <summary>
		/// 指定範囲での出題可能な問題をカウントする
		/// </summary>
		private void CalcSelectableQuestionCounts()
		{
			// Skipped when no database is set or the range is reversed, which leaves the previous
			// availability in place. Otherwise the database's page range is set, the array is
			// cleared so types the database no longer offers drop to 0, and each offered type is
			// counted by setting db.QType and calling CountWords.
			int i;
			if (db != null && page_begin <= page_end)
			{
				db.PageBegin = page_begin;
				db.PageEnd = page_end;
				Array.Clear(selectable_question_count, 0, selectable_question_count.Length );
				// Each returned type number indexes selectable_question_count, so it has to lie
				// between 0 and 30.
				int[] q_types = db.AvailableQuestionTypes;
				for(i=0;i<q_types.Length;i++)
				{
					int type = q_types[i];
					db.QType = (QuestionType)type;
					selectable_question_count[type] = db.CountWords();
				}
				// Pushes the counts to labels and spinner limits; this does nothing while
				// initializing.
				ShowSelectableQuestionCounts();
			}
		}

		/// <summary>
		/// 初期化済みの selectable_question_count_boxes 配列に対して
		/// 選択可能な問題数を代入する
		/// </summary>
		private void ShowSelectableQuestionCounts()
		{
			// For each type slot j it chooses the spinner index i that shows it: normally i equals
			// j, while in phrase books an inactive variant is skipped and an active one is shown
			// on the shared spinner. It then writes the label, clamps the spinner's Value, sets
			// its limits and disables the spinner and link label when no question is available.
			if(initializing == false)
			{
				int min_range = 0; // 問題数指定MAX値の最小値を出す
				for(int j=1;j<selectable_question_count.Length;j++)
				{
					int i = j;
					// 選択肢のチェック
					if( book_type == BookType.btPhrase )
					{
						// Example: with both boxes for 9 off, j = 9 is skipped, j = 10 maps to i =
						// 9 and j = 30 is skipped, so label 9 shows the count for type 10.
						switch( j )
						{
							case 9:
								if( Type_9_10_Check != null && !Type_9_10_Check.Checked )
									continue;
								break;
							case 10:
								// Type 10 has the control only while neither checkbox is on.
								if( (Type_9_10_Check != null && Type_9_10_Check.Checked) ||
									(Type_9_30_Check != null && Type_9_30_Check.Checked) )
									continue;
								i = 9;
								break;
							case 17:
								if( Type_17_18_Check != null && !Type_17_18_Check.Checked )
									continue;
								break;
							case 18:
								if( Type_17_18_Check != null && Type_17_18_Check.Checked )
									continue;
								i = 17;
								break;
							case 27:
								if( Type_27_28_Check != null && !Type_27_28_Check.Checked )
									continue;
								break;
							case 28:
								if( Type_27_28_Check != null && Type_27_28_Check.Checked )
									continue;
								i = 27;
								break;
							case 30:
								if( Type_9_30_Check == null || !Type_9_30_Check.Checked )
									continue;
								i = 9;
								break;
						}
					}
					// Slots without controls in the current layout, such as 10 for a normal book,
					// are skipped here.
					if( selectable_question_counts_labels[i] != null )
					{
						selectable_question_counts_labels[i].Text = "全" + selectable_question_count[j];
						// Lowering Value raises ValueChanged, which now updates question_counts
						// and the total; this is how a shrinking page range trims requested
						// counts.
						if( question_counts_control[i].Value > selectable_question_count[j] )
						{
							question_counts_control[i].Value = selectable_question_count[j];
						}
                        // Min値が0なのでmax値を決める前に最小値決めちゃわないとエラー。
						question_counts_control[i].Minimum = min_range;

						// Example: 1200 available gives Maximum 999; 0 available gives Maximum 0,
						// with Value already lowered to 0 above.
						question_counts_control[i].Maximum = System.Math.Min(selectable_question_count[j], 999);

                        // A type with no questions in the range can be neither requested nor
                        // previewed.
                        if (selectable_question_count[j] == 0)
						{
							question_counts_control[i].Enabled = false;
							question_type_labels[i].Enabled = false;
						}
						else
						{
							question_counts_control[i].Enabled = true;
							question_type_labels[i].Enabled = true;
						}
					}

				}
			}
		}
		
		/// <summary>
		/// ページ範囲をチェックして、DBオープン等行う
		/// </summary>
		private void CheckPageRange()
		{
			// Reads db without a null check, so it depends on SetTestDataDb having run before any
			// page change. The flag is true when begin and end lie inside the database's pages and
			// begin does not exceed end; it sets the button and turns both page spinners red when
			// false. CalcTotalCount then sets the button state again from the total and the page
			// order.
			bool ng = false;
			// ページ範囲のチェック
			if(db.FirstPage <= page_begin && db.LastPage >= page_end && page_begin <= page_end)
			{
				// OK
				ng = true;
			}
			// ダイアログ終了ボタンの有効化処理
			createTestButton.Enabled = ng;

			// コマンド可能数の再描画
			CalcTotalCount();
			
			// NGフォーム
			if ( ng )
			{
				// OK
				pageBeginEdit.BackColor = System.Drawing.SystemColors.Window;
				pageEndEdit.BackColor = System.Drawing.SystemColors.Window;
			}
			else
			{
				System.Drawing.Color red = System.Drawing.Color.Red;
				pageBeginEdit.BackColor = red;
				pageEndEdit.BackColor = red;
			}
		}


		/// <summary>
		/// コマンド可能数の再描画
		/// </summary>
		private void CalcTotalCount()
		{
			// Sums the values shown in every spinner; the slots the layout left null are skipped.
			int sum = 0;
			foreach (NumericUpDown updown in question_counts_control)
			{
				if (updown != null)
				{
					try
					{
						sum += System.Convert.ToInt32( updown.Value );
					}
					catch (OverflowException)
					{
					}
				}
			}
			ShowTotalCount( sum );
			// With zero questions requested or a reversed page range, the create button is
			// disabled.
			if (sum == 0 || page_begin > page_end)
				createTestButton.Enabled = false;
			else
				createTestButton.Enabled = true;
		}
	
		/// <summary>
		/// ダイアログを初期化（デフォルトに戻す）する
		/// </summary>
		private void InitializeCounts()
		{
			// デフォルトの問題出題個数
			int count = default_question_count;
			// Relies on db being set. Setting the page spinners raises their ValueChanged handlers
			// when the pages change, which recount availability before the loop below, so each
			// spinner's Maximum already reflects the new range.
			int nothingcount = 0;

			ShowStartupCheck.Checked = true;
			// 出題問題の詳細設定を初期化する
			// 出題ページ範囲を初期化する
			pageBeginEdit.Value = db.FirstPage;
			// Example: a database with pages 5 to 8 gives 5 to 8; pages 1 to 200 give 1 to 10.
			pageEndEdit.Value = Math.Min( db.FirstPage + 9, db.LastPage);
			// 合計問題数を初期化する
			for(int i=1;i<question_counts_control.Length;i++)
			{
				NumericUpDown updown = question_counts_control[i];
				if( updown != null )
				{
					// デフォルトにする問題を切り分ける
					if( book_type == BookType.btPhrase )
					{
						// Spinners 1 and 4 in phrase books, 2 and 5 otherwise, get the smaller of
						// Maximum and 10 (only 6 available gives 6); every other spinner goes to
						// 0. Each assignment raises ValueChanged, which rewrites question_counts
						// and the total.
						switch( i )
						{
							case 1:	// 単語：日→英・選択
							case 4:	// フレーズ：日→英・選択
								updown.Value = Math.Min( updown.Maximum, count);
								break;
							default:
								updown.Value = nothingcount;
								break;
						}
					}
					else
					{
						switch( i )
						{
							case 2: // 単語：日→英・記述
							case 5:	// 例文：日→英・選択
								updown.Value = Math.Min( updown.Maximum, count);
								break;
							default:
								updown.Value = nothingcount;
								break;
						}
					}
				}

			}
		}
		#endregion

		/// <summary>
		/// プレビューを表示する
		/// </summary>
		/// <returns>選択した問題のプレビュー</returns>
		private Image LoadPreview(int question_type)
		{
			try
			{
				// The folder is the executable's directory plus the preview subfolder, and the
				// file name is the type number padded to at least two digits: type 9 gives 09.jpg,
				// type 30 gives 30.jpg.
				string previewpath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + PREVIEW_PATH;
				string previewname = String.Format("{0:00}.jpg", question_type);
				string filename = previewpath + previewname;
				// Image.FromFile keeps the file open for the life of the image, so the click
				// handler disposes the image it replaces.
				return System.Drawing.Image.FromFile(filename);
			}
			catch(IOException)
			{
				// A missing file or folder lands here, since FileNotFoundException and
				// DirectoryNotFoundException derive from IOException, and the preview is cleared.
				return null;
			}
			catch(OutOfMemoryException oe)
			{
				// Image.FromFile reports a file that is not a valid image as OutOfMemoryException,
				// so this branch shows an error and still returns null.
				TestSysECommon.ShowError("プレビューファイルが正しくありません。" + "\n" + oe.Message);
				return null;
			}
		}

		/// <summary>
		/// Must be called before the dialog is shown: it stores the database, limits both page
		/// spinners to its first and last page, selects the first ten pages and hides the
		/// difficulty box when MaxLevel is 0. Assigning Minimum, Maximum and Value can raise the
		/// page ValueChanged handlers, which call CheckPageRange, so db is stored first.
		/// </summary>
		public void SetTestDataDb( TestDataDb db )
		{
			this.db = db;

			// ページ初期化
			pageBeginEdit.Minimum = db.FirstPage;
			pageBeginEdit.Maximum = db.LastPage;
			// page_begin is set before Value, so the field already holds the new page if
			// ValueChanged fires.
			this.page_begin = System.Convert.ToInt32( pageBeginEdit.Minimum );
			pageBeginEdit.Value = this.page_begin;
			pageEndEdit.Minimum = db.FirstPage;
			pageEndEdit.Maximum = db.LastPage;
			// Example: pages 3 to 7 give page_end = min(12, 7) = 7; pages 1 to 300 give 10.
			this.page_end = System.Convert.ToInt32( Math.Min(pageEndEdit.Minimum + 9, pageEndEdit.Maximum));
			pageEndEdit.Value = this.page_end;

			if( db.MaxLevel == 0 ) // 難易度の出力がないの場合は難易度の設定を出さない
			{
				this.DifficultyGroup.Visible = false;
			}

		}

		private void DisposeComponents()
		{
			// components is null unless a container was created, so the check avoids a
			// NullReferenceException.
			if (components != null) 
			{
				components.Dispose();
			}
		}

		/// <summary>
		///  使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					// The finally block makes base.Dispose(true) run even if disposing the
					// components throws.
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// When not disposing, only the base class cleanup runs and the managed container
				// is left alone.
				base.Dispose(false);
			}
		}
	}
}
