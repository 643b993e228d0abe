/*
 * A page-setup form for printed tests that collects paper size, font size, lines per page, header
 * options and other print flags. Each setting is held twice: once in a private field that the
 * public property getter returns, and once in a control. A property setter writes both. The
 * control's event handler copies user edits back into the field. So the getters always return the
 * last accepted value, and the fields change while the user edits, before OK or Cancel closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TestSysE {
	/// <summary>
	/// PrintPageSetupDialog の概要の説明です。
	/// </summary>
	public class PrintPageSetupDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.GroupBox PaperGroup;
		private System.Windows.Forms.Label PaperSizeLabel;
		private System.Windows.Forms.ComboBox PaperSizeCombo;
		private System.Windows.Forms.Label GyoLabel;
		private System.Windows.Forms.Label LinesCountLabel;
		private System.Windows.Forms.Label PointLabel;
		private System.Windows.Forms.ComboBox FontSizeCombo;
		private System.Windows.Forms.Label FontSizeLabel;
		private System.Windows.Forms.GroupBox HeaderGroup;
		private System.Windows.Forms.NumericUpDown LinesCountUpDown;
		private System.Windows.Forms.NumericUpDown TestCountUpDown;
		private System.Windows.Forms.Label TestCountDaiLabel;
		private System.Windows.Forms.CheckBox TestCountCheck;
		private System.Windows.Forms.CheckBox PageRangeCheck;
		private System.Windows.Forms.TextBox TestLabelEdit;
		private System.Windows.Forms.Label TestLabelLabel;
		private System.Windows.Forms.CheckBox BookTitleCheck;
		private System.Windows.Forms.Label TestCountKaiLabel;
		private System.Windows.Forms.GroupBox OtherGroup;
		private System.Windows.Forms.CheckBox PageNumberCheck;
		private System.Windows.Forms.CheckBox AnswerCheck;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.CheckBox WordNumberCheck;
		private System.Windows.Forms.CheckBox QuestionPageNumberCheck;

		/// <summary>
		/// This field and the ones below are what the getters return. Each is written by its
		/// property setter and again by the matching control handler.
		/// </summary>
		private PageSize print_page_size;

		/// <summary>
		/// This stays 0 until FontSize is set or the user picks or types a valid size. The designer
		/// leaves the combo with no selection and no text.
		/// </summary>
		private float font_size;

		/// <summary>
		/// This stays 0 until LinesCount is set or the spin box changes. The designer sets Minimum
		/// and Value to 30 before hooking ValueChanged, so the handler never runs during setup.
		/// </summary>
		private int lines_count;

		private bool print_test_count;

		/// <summary>
		/// This stays 0 until TestCount is set or the spin box changes, because the designer sets
		/// the value 1 before hooking ValueChanged.
		/// </summary>
		private int test_count;

		private bool print_book_title;

		/// <summary>
		/// This stays null until TestLabel is set or the user edits the box, because the designer
		/// sets the default text before hooking TextChanged.
		/// </summary>
		private string test_label;

		private bool print_page_range;

		private bool print_answer;

		private bool print_page_number;

		private bool print_word_number;

		private bool print_question_page_number;

		/// <summary>
		/// If InitializeComponent throws partway, the form is disposed here so the controls created
		/// so far are released before the exception leaves the constructor.
		/// </summary>
		public PrintPageSetupDialog() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			bool initialized = false;
			try {
				InitializeComponent();
				initialized = true;
			} finally {
				if (!initialized) {
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Releases the designer container and every component registered in it; Dispose(true)
		/// calls this before the base form cleanup.
		/// </summary>
		private void DisposeComponents() {
			if (components != null) {
				components.Dispose();
			}
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.PaperGroup = new System.Windows.Forms.GroupBox();
			this.LinesCountUpDown = new System.Windows.Forms.NumericUpDown();
			this.GyoLabel = new System.Windows.Forms.Label();
			this.LinesCountLabel = new System.Windows.Forms.Label();
			this.PointLabel = new System.Windows.Forms.Label();
			this.FontSizeCombo = new System.Windows.Forms.ComboBox();
			this.FontSizeLabel = new System.Windows.Forms.Label();
			this.PaperSizeLabel = new System.Windows.Forms.Label();
			this.PaperSizeCombo = new System.Windows.Forms.ComboBox();
			this.HeaderGroup = new System.Windows.Forms.GroupBox();
			this.PageRangeCheck = new System.Windows.Forms.CheckBox();
			this.TestLabelEdit = new System.Windows.Forms.TextBox();
			this.TestLabelLabel = new System.Windows.Forms.Label();
			this.BookTitleCheck = new System.Windows.Forms.CheckBox();
			this.TestCountKaiLabel = new System.Windows.Forms.Label();
			this.TestCountUpDown = new System.Windows.Forms.NumericUpDown();
			this.TestCountDaiLabel = new System.Windows.Forms.Label();
			this.TestCountCheck = new System.Windows.Forms.CheckBox();
			this.OtherGroup = new System.Windows.Forms.GroupBox();
			this.QuestionPageNumberCheck = new System.Windows.Forms.CheckBox();
			this.WordNumberCheck = new System.Windows.Forms.CheckBox();
			this.PageNumberCheck = new System.Windows.Forms.CheckBox();
			this.AnswerCheck = new System.Windows.Forms.CheckBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.PaperGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LinesCountUpDown)).BeginInit();
			this.HeaderGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TestCountUpDown)).BeginInit();
			this.OtherGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// PaperGroup
			// 
			this.PaperGroup.Controls.Add(this.LinesCountUpDown);
			this.PaperGroup.Controls.Add(this.GyoLabel);
			this.PaperGroup.Controls.Add(this.LinesCountLabel);
			this.PaperGroup.Controls.Add(this.PointLabel);
			this.PaperGroup.Controls.Add(this.FontSizeCombo);
			this.PaperGroup.Controls.Add(this.FontSizeLabel);
			this.PaperGroup.Controls.Add(this.PaperSizeLabel);
			this.PaperGroup.Controls.Add(this.PaperSizeCombo);
			this.PaperGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.PaperGroup.Location = new System.Drawing.Point(10, 10);
			this.PaperGroup.Name = "PaperGroup";
			this.PaperGroup.Size = new System.Drawing.Size(372, 75);
			this.PaperGroup.TabIndex = 0;
			this.PaperGroup.TabStop = false;
			this.PaperGroup.Text = "用紙";
			// 
			// LinesCountUpDown
			// 
			this.LinesCountUpDown.Location = new System.Drawing.Point(296, 45);
			this.LinesCountUpDown.Minimum = new System.Decimal(new int[] {
                                                                             30,
                                                                             0,
                                                                             0,
                                                                             0});
			this.LinesCountUpDown.Name = "LinesCountUpDown";
			this.LinesCountUpDown.Size = new System.Drawing.Size(40, 19);
			this.LinesCountUpDown.TabIndex = 6;
			this.LinesCountUpDown.Value = new System.Decimal(new int[] {
                                                                           30,
                                                                           0,
                                                                           0,
                                                                           0});
			this.LinesCountUpDown.ValueChanged += new System.EventHandler(this.LinesCountUpDown_ValueChanged);
			// 
			// GyoLabel
			// 
			this.GyoLabel.AutoSize = true;
			this.GyoLabel.Location = new System.Drawing.Point(342, 48);
			this.GyoLabel.Name = "GyoLabel";
			this.GyoLabel.Size = new System.Drawing.Size(17, 12);
			this.GyoLabel.TabIndex = 7;
			this.GyoLabel.Text = "行";
			// 
			// LinesCountLabel
			// 
			this.LinesCountLabel.AutoSize = true;
			this.LinesCountLabel.Location = new System.Drawing.Point(201, 48);
			this.LinesCountLabel.Name = "LinesCountLabel";
			this.LinesCountLabel.Size = new System.Drawing.Size(89, 12);
			this.LinesCountLabel.TabIndex = 5;
			this.LinesCountLabel.Text = "1ページの行数(&L)";
			// 
			// PointLabel
			// 
			this.PointLabel.AutoSize = true;
			this.PointLabel.Location = new System.Drawing.Point(139, 48);
			this.PointLabel.Name = "PointLabel";
			this.PointLabel.Size = new System.Drawing.Size(41, 12);
			this.PointLabel.TabIndex = 4;
			this.PointLabel.Text = "ポイント";
			// 
			// FontSizeCombo
			// 
			this.FontSizeCombo.FormattingEnabled = true;
			this.FontSizeCombo.Items.AddRange(new object[] {
                                                               "10",
                                                               "10.5",
                                                               "11",
                                                               "12",
                                                               "14"});
			this.FontSizeCombo.Location = new System.Drawing.Point(87, 45);
			this.FontSizeCombo.Name = "FontSizeCombo";
			this.FontSizeCombo.Size = new System.Drawing.Size(46, 20);
			this.FontSizeCombo.TabIndex = 3;
			this.FontSizeCombo.SelectedIndexChanged += new System.EventHandler(this.FontSizeCombo_SelectedIndexChanged);
			this.FontSizeCombo.TextUpdate += new System.EventHandler(this.FontSizeCombo_TextUpdate);
			// 
			// FontSizeLabel
			// 
			this.FontSizeLabel.AutoSize = true;
			this.FontSizeLabel.Location = new System.Drawing.Point(10, 48);
			this.FontSizeLabel.Name = "FontSizeLabel";
			this.FontSizeLabel.Size = new System.Drawing.Size(73, 12);
			this.FontSizeLabel.TabIndex = 2;
			this.FontSizeLabel.Text = "文字サイズ(&F)";
			// 
			// PaperSizeLabel
			// 
			this.PaperSizeLabel.AutoSize = true;
			this.PaperSizeLabel.Location = new System.Drawing.Point(8, 21);
			this.PaperSizeLabel.Name = "PaperSizeLabel";
			this.PaperSizeLabel.Size = new System.Drawing.Size(73, 12);
			this.PaperSizeLabel.TabIndex = 0;
			this.PaperSizeLabel.Text = "用紙サイズ(&P)";
			// 
			// PaperSizeCombo
			// 
			this.PaperSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PaperSizeCombo.FormattingEnabled = true;
			this.PaperSizeCombo.Items.AddRange(new object[] {
                                                                "A4",
                                                                "B5",
                                                                "B4"});
			this.PaperSizeCombo.Location = new System.Drawing.Point(87, 18);
			this.PaperSizeCombo.Name = "PaperSizeCombo";
			this.PaperSizeCombo.Size = new System.Drawing.Size(69, 20);
			this.PaperSizeCombo.TabIndex = 1;
			this.PaperSizeCombo.SelectedIndexChanged += new System.EventHandler(this.PaperSizeCombo_SelectedIndexChanged);
			// 
			// HeaderGroup
			// 
			this.HeaderGroup.Controls.Add(this.PageRangeCheck);
			this.HeaderGroup.Controls.Add(this.TestLabelEdit);
			this.HeaderGroup.Controls.Add(this.TestLabelLabel);
			this.HeaderGroup.Controls.Add(this.BookTitleCheck);
			this.HeaderGroup.Controls.Add(this.TestCountKaiLabel);
			this.HeaderGroup.Controls.Add(this.TestCountUpDown);
			this.HeaderGroup.Controls.Add(this.TestCountDaiLabel);
			this.HeaderGroup.Controls.Add(this.TestCountCheck);
			this.HeaderGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderGroup.Location = new System.Drawing.Point(10, 85);
			this.HeaderGroup.Name = "HeaderGroup";
			this.HeaderGroup.Size = new System.Drawing.Size(372, 107);
			this.HeaderGroup.TabIndex = 1;
			this.HeaderGroup.TabStop = false;
			this.HeaderGroup.Text = "ヘッダ";
			// 
			// PageRangeCheck
			// 
			this.PageRangeCheck.AutoSize = true;
			this.PageRangeCheck.Location = new System.Drawing.Point(12, 83);
			this.PageRangeCheck.Name = "PageRangeCheck";
			this.PageRangeCheck.Size = new System.Drawing.Size(189, 16);
			this.PageRangeCheck.TabIndex = 7;
			this.PageRangeCheck.Text = "出題するページ範囲を表示する(&R)";
			this.PageRangeCheck.UseVisualStyleBackColor = true;
			this.PageRangeCheck.CheckedChanged += new System.EventHandler(this.PageRangeCheck_CheckedChanged);
			// 
			// TestLabelEdit
			// 
			this.TestLabelEdit.Location = new System.Drawing.Point(80, 58);
			this.TestLabelEdit.Name = "TestLabelEdit";
			this.TestLabelEdit.Size = new System.Drawing.Size(279, 19);
			this.TestLabelEdit.TabIndex = 6;
			this.TestLabelEdit.Text = "確認テスト";
			this.TestLabelEdit.TextChanged += new System.EventHandler(this.TestLabelEdit_TextChanged);
			// 
			// TestLabelLabel
			// 
			this.TestLabelLabel.AutoSize = true;
			this.TestLabelLabel.Location = new System.Drawing.Point(10, 61);
			this.TestLabelLabel.Name = "TestLabelLabel";
			this.TestLabelLabel.Size = new System.Drawing.Size(66, 12);
			this.TestLabelLabel.TabIndex = 5;
			this.TestLabelLabel.Text = "見出し語(&H)";
			// 
			// BookTitleCheck
			// 
			this.BookTitleCheck.AutoSize = true;
			this.BookTitleCheck.Location = new System.Drawing.Point(12, 40);
			this.BookTitleCheck.Name = "BookTitleCheck";
			this.BookTitleCheck.Size = new System.Drawing.Size(116, 16);
			this.BookTitleCheck.TabIndex = 4;
			this.BookTitleCheck.Text = "書名を表示する(&B)";
			this.BookTitleCheck.UseVisualStyleBackColor = true;
			this.BookTitleCheck.CheckedChanged += new System.EventHandler(this.BookTitleCheck_CheckedChanged);
			// 
			// TestCountKaiLabel
			// 
			this.TestCountKaiLabel.AutoSize = true;
			this.TestCountKaiLabel.Location = new System.Drawing.Point(213, 19);
			this.TestCountKaiLabel.Name = "TestCountKaiLabel";
			this.TestCountKaiLabel.Size = new System.Drawing.Size(17, 12);
			this.TestCountKaiLabel.TabIndex = 3;
			this.TestCountKaiLabel.Text = "回";
			// 
			// TestCountUpDown
			// 
			this.TestCountUpDown.Location = new System.Drawing.Point(168, 15);
			this.TestCountUpDown.Minimum = new System.Decimal(new int[] {
                                                                            1,
                                                                            0,
                                                                            0,
                                                                            0});
			this.TestCountUpDown.Name = "TestCountUpDown";
			this.TestCountUpDown.Size = new System.Drawing.Size(39, 19);
			this.TestCountUpDown.TabIndex = 2;
			this.TestCountUpDown.Value = new System.Decimal(new int[] {
                                                                          1,
                                                                          0,
                                                                          0,
                                                                          0});
			this.TestCountUpDown.ValueChanged += new System.EventHandler(this.TestCountUpDown_ValueChanged);
			// 
			// TestCountDaiLabel
			// 
			this.TestCountDaiLabel.AutoSize = true;
			this.TestCountDaiLabel.Location = new System.Drawing.Point(145, 19);
			this.TestCountDaiLabel.Name = "TestCountDaiLabel";
			this.TestCountDaiLabel.Size = new System.Drawing.Size(17, 12);
			this.TestCountDaiLabel.TabIndex = 1;
			this.TestCountDaiLabel.Text = "第";
			// 
			// TestCountCheck
			// 
			this.TestCountCheck.AutoSize = true;
			this.TestCountCheck.Location = new System.Drawing.Point(12, 18);
			this.TestCountCheck.Name = "TestCountCheck";
			this.TestCountCheck.Size = new System.Drawing.Size(116, 16);
			this.TestCountCheck.TabIndex = 0;
			this.TestCountCheck.Text = "回数を表示する(&C)";
			this.TestCountCheck.UseVisualStyleBackColor = true;
			this.TestCountCheck.CheckedChanged += new System.EventHandler(this.TestCountCheck_CheckedChanged);
			// 
			// OtherGroup
			// 
			this.OtherGroup.Controls.Add(this.QuestionPageNumberCheck);
			this.OtherGroup.Controls.Add(this.WordNumberCheck);
			this.OtherGroup.Controls.Add(this.PageNumberCheck);
			this.OtherGroup.Controls.Add(this.AnswerCheck);
			this.OtherGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.OtherGroup.Location = new System.Drawing.Point(10, 192);
			this.OtherGroup.Name = "OtherGroup";
			this.OtherGroup.Size = new System.Drawing.Size(372, 109);
			this.OtherGroup.TabIndex = 2;
			this.OtherGroup.TabStop = false;
			this.OtherGroup.Text = "その他";
			// 
			// QuestionPageNumberCheck
			// 
			this.QuestionPageNumberCheck.AutoSize = true;
			this.QuestionPageNumberCheck.Location = new System.Drawing.Point(12, 84);
			this.QuestionPageNumberCheck.Name = "QuestionPageNumberCheck";
			this.QuestionPageNumberCheck.Size = new System.Drawing.Size(197, 16);
			this.QuestionPageNumberCheck.TabIndex = 3;
			this.QuestionPageNumberCheck.Text = "問題ごとの本誌ページを出力する(&N)";
			this.QuestionPageNumberCheck.UseVisualStyleBackColor = true;
			this.QuestionPageNumberCheck.CheckedChanged += new System.EventHandler(this.QuestionPageNumberCheck_CheckedChanged);
			// 
			// WordNumberCheck
			// 
			this.WordNumberCheck.AutoSize = true;
			this.WordNumberCheck.Location = new System.Drawing.Point(12, 62);
			this.WordNumberCheck.Name = "WordNumberCheck";
			this.WordNumberCheck.Size = new System.Drawing.Size(141, 16);
			this.WordNumberCheck.TabIndex = 2;
			this.WordNumberCheck.Text = "単語番号を出力する(&W)";
			this.WordNumberCheck.UseVisualStyleBackColor = true;
			this.WordNumberCheck.CheckedChanged += new System.EventHandler(this.WordNumberCheck_CheckedChanged);
			// 
			// PageNumberCheck
			// 
			this.PageNumberCheck.AutoSize = true;
			this.PageNumberCheck.Location = new System.Drawing.Point(12, 40);
			this.PageNumberCheck.Name = "PageNumberCheck";
			this.PageNumberCheck.Size = new System.Drawing.Size(145, 16);
			this.PageNumberCheck.TabIndex = 1;
			this.PageNumberCheck.Text = "ページ番号を印刷する(&P)";
			this.PageNumberCheck.UseVisualStyleBackColor = true;
			this.PageNumberCheck.CheckedChanged += new System.EventHandler(this.PageNumberCheck_CheckedChanged);
			// 
			// AnswerCheck
			// 
			this.AnswerCheck.AutoSize = true;
			this.AnswerCheck.Location = new System.Drawing.Point(12, 18);
			this.AnswerCheck.Name = "AnswerCheck";
			this.AnswerCheck.Size = new System.Drawing.Size(116, 16);
			this.AnswerCheck.TabIndex = 0;
			this.AnswerCheck.Text = "解答を印刷する(&A)";
			this.AnswerCheck.UseVisualStyleBackColor = true;
			this.AnswerCheck.CheckedChanged += new System.EventHandler(this.AnswerCheck_CheckedChanged);
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(226, 307);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 3;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(307, 307);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(75, 23);
			this.CancelButton.TabIndex = 4;
			this.CancelButton.Text = "キャンセル";
			this.CancelButton.UseVisualStyleBackColor = true;
			// 
			// PrintPageSetupDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 336);
			this.ControlBox = false;
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.OtherGroup);
			this.Controls.Add(this.HeaderGroup);
			this.Controls.Add(this.PaperGroup);
			this.Name = "PrintPageSetupDialog";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.ShowInTaskbar = false;
			this.Text = "ページ設定";
			this.PaperGroup.ResumeLayout(false);
			this.PaperGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.LinesCountUpDown)).EndInit();
			this.HeaderGroup.ResumeLayout(false);
			this.HeaderGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.TestCountUpDown)).EndInit();
			this.OtherGroup.ResumeLayout(false);
			this.OtherGroup.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		public PageSize PrintPageSize {
			get {
				return print_page_size;
			}
			set {
				// The field is stored before the combo is touched. A PageSize of 0 gives index -1,
				// which clears the selection. A value above 3 makes SelectedIndex throw after the
				// field has already changed.
				print_page_size = value;
				// The combo index is the enum value minus one, so the item order A4, B5, B4 must
				// follow PageSize values starting at 1. For example, a PageSize of 2 selects index
				// 1, which is B5.
				this.PaperSizeCombo.SelectedIndex = (int)value - 1;
			}
		}

		public float FontSize {
			get {
				return font_size;
			}
			set {
				// Values outside FONT_SIZE_MIN..FONT_SIZE_MAX are ignored, leaving both the field and
				// the combo text as they were.
				if (value >= Globals.FONT_SIZE_MIN && value <= Globals.FONT_SIZE_MAX) {
					font_size = value;
					// Whole sizes are shown without a decimal, so 10 appears as "10" and 10.5 as
					// "10.5", matching the items in the list.
					string s = string.Format("{0:0.0}", value);
					if (s.EndsWith(".0")) {
						s = string.Format("{0:0}", font_size);
					}
					FontSizeCombo.Text = s;
				}
			}
		}

		public int LinesCount {
			get {
				return lines_count;
			}
			set {
				// Zero and negative values are ignored. The spin box minimum is 30, so
				// NumericUpDown throws ArgumentOutOfRangeException for 1 to 29 and for anything
				// above its Maximum.
				if (value > 0) {
					lines_count = value;
					// Setting Value raises ValueChanged when the value differs, which writes the
					// same number back into lines_count.
					this.LinesCountUpDown.Value = value;
				}
			}
		}

		public bool PrintTestCount {
			get {
				return print_test_count;
			}
			set {
				// The field is written here as well, because CheckedChanged does not fire when the
				// box already shows the value. For example, setting false on an unchecked box
				// raises no event, so the field would otherwise stay unset. The other bool
				// properties below follow the same pattern, except PrintQuestionPageNumber.
				print_test_count = value;
				this.TestCountCheck.Checked = value;
			}
		}

		public int TestCount {
			get {
				return test_count;
			}
			set {
				// Values below 1 are ignored, which matches the spin box minimum of 1. Values
				// above the NumericUpDown Maximum throw from the Value setter.
				if (value > 0) {
					// The field is written directly because ValueChanged does not fire when the
					// spin box already holds the value. For example, TestCount = 1 on a fresh form
					// would otherwise leave test_count at 0.
					test_count = value;
					this.TestCountUpDown.Value = value;
				}
			}
		}

		public bool PrintBookTitle {
			get {
				return print_book_title;
			}
			set {
				print_book_title = value;
				this.BookTitleCheck.Checked = value;
			}
		}

		public string TestLabel {
			get {
				return test_label;
			}
			set {
				test_label = value;
				// TextBox turns a null Text into an empty string. The resulting TextChanged then
				// overwrites this null with "", so the getter returns "" rather than null.
				this.TestLabelEdit.Text = value;
			}
		}

		public bool PrintPageRange {
			get {
				return print_page_range;
			}
			set {
				print_page_range = value;
				this.PageRangeCheck.Checked = value;
			}
		}

		public bool PrintAnswer {
			get {
				return print_answer;
			}
			set {
				print_answer = value;
				this.AnswerCheck.Checked = value;
			}
		}

		public bool PrintPageNumber {
			get {
				return print_page_number;
			}
			set {
				print_page_number = value;
				this.PageNumberCheck.Checked = value;
			}
		}

		public bool PrintWordNumber {
			get {
				return print_word_number;
			}
			set {
				print_word_number = value;
				this.WordNumberCheck.Checked = value;
			}
		}

		/// <summary>
		/// This only hides or shows the check box. print_word_number keeps whatever value it
		/// already had.
		/// </summary>
		public bool WordNumberEnabled {
			get {
				return this.WordNumberCheck.Visible;
			}
			set {
				this.WordNumberCheck.Visible = value;
			}
		}
    
		public bool PrintQuestionPageNumber {
			get {
				return print_question_page_number;
			}
			// Only the check box is set here. The field follows through
			// QuestionPageNumberCheck_CheckedChanged, which runs only when Checked actually
			// changes.
			set {
				this.QuestionPageNumberCheck.Checked = value;
			}
		}

		/// <summary>
		/// This only hides or shows the check box. The stored flag keeps its value.
		/// </summary>
		public bool QuestionPageNumberEnabled {
			get {
				return this.QuestionPageNumberCheck.Visible;
			}
			set {
				this.QuestionPageNumberCheck.Visible = value;
			}
		}

		/// <summary>
		/// Clearing the selection, as PrintPageSize does for a PageSize of 0, gives index -1. The
		/// field then becomes (PageSize)0.
		/// </summary>
		private void PaperSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e) {
			// This is the reverse of the mapping in PrintPageSize: index 0 becomes PageSize 1.
			print_page_size = (PageSize)(PaperSizeCombo.SelectedIndex + 1);
		}

		/// <summary>
		/// Text that is not a number, or that falls outside the allowed range, leaves font_size at
		/// its last accepted value.
		/// </summary>
		private void FontSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e) {
			try {
				// Convert.ToSingle parses with the current culture, so a value like "10.5" is read
				// only where the period is the decimal separator. An empty box throws
				// FormatException, which the catch ignores.
				float f = System.Convert.ToSingle(this.FontSizeCombo.Text);
				if (f >= Globals.FONT_SIZE_MIN && f <= Globals.FONT_SIZE_MAX) {
					font_size = f;
				}
			} catch (System.FormatException) {
			}
		}

		/// <summary>
		/// TextUpdate fires for typed text, which SelectedIndexChanged does not cover. Partial
		/// input such as "1" or "10." is checked the same way.
		/// </summary>
		private void FontSizeCombo_TextUpdate(object sender, System.EventArgs e) {
			try {
				float f = System.Convert.ToSingle(this.FontSizeCombo.Text);
				if (f >= Globals.FONT_SIZE_MIN && f <= Globals.FONT_SIZE_MAX) {
					font_size = f;
				}
			} catch (System.FormatException) {
			}
		}

		private void LinesCountUpDown_ValueChanged(object sender, System.EventArgs e) {
			// The spin box has no decimal places, so this conversion is a whole number.
			lines_count = System.Convert.ToInt32(this.LinesCountUpDown.Value);
		}

		private void TestCountCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_test_count = this.TestCountCheck.Checked;
		}

		private void TestCountUpDown_ValueChanged(object sender, System.EventArgs e) {
			test_count = System.Convert.ToInt32(this.TestCountUpDown.Value);
		}

		private void BookTitleCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_book_title = this.BookTitleCheck.Checked;
		}

		private void TestLabelEdit_TextChanged(object sender, System.EventArgs e) {
			test_label = this.TestLabelEdit.Text;
		}

		private void PageRangeCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_page_range = this.PageRangeCheck.Checked;
		}

		private void AnswerCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_answer = this.AnswerCheck.Checked;
		}

		private void PageNumberCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_page_number = this.PageNumberCheck.Checked;
		}

		private void WordNumberCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_word_number = this.WordNumberCheck.Checked;
		}

		private void QuestionPageNumberCheck_CheckedChanged(object sender, System.EventArgs e) {
			print_question_page_number = this.QuestionPageNumberCheck.Checked;
		}
	
		/// <summary>
		/// On the disposing path the components are released first, and the finally block makes
		/// sure the base form is still disposed if that step throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				try {
					DisposeComponents();
				} finally {
					base.Dispose(true);
				}
			} else {
				// On the finalizer path the components are left alone, since other managed objects
				// may already have been finalized.
				base.Dispose(false);
			}
		}
	}
}
