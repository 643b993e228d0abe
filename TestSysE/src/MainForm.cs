/*
 * Main window of the test builder, acting as the view for a TestSysModel. The left grid lists the
 * questions chosen for the test, grouped by question type under coloured heading rows; the right
 * grid lists every selectable question of one type. Every menu item, tool button, key and drag
 * gesture is handed to the model, and the model pushes results back through ShowTestData,
 * SetQuestionTypes, SetWaiting and EnableExport. ShowTestData rebuilds the row-to-type and
 * row-to-question maps that selection, deletion, editing and drag reordering then read. SetModel
 * must run before the form is shown, and SetQuestionTypes must supply labels and headings before
 * any data is displayed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TestSysE
{
	public partial class MainForm : Form, TestSysView
	{
		/// <summary>
		/// Set only by SetModel; every event handler dereferences it without a null check.
		/// </summary>
		private TestSysModel model;

		/// <summary>
		/// Duplicate-column marks: "×" when the word is already chosen under the same type, "△"
		/// when it is chosen under another type, and an empty string otherwise.
		/// </summary>
		private const string WORD_EXIST_SAME_TYPE_MARK = "×";
		private const string WORD_EXIST_OTHER_TYPE_MARK = "△";
		private const string WORD_NOT_EXIST_MARK = "";

		/// <summary>
		/// Only the first four non-empty choices get a label in MakeQuestionSentence; any further
		/// choices are left out of the sentence.
		/// </summary>
		private static string[] CHOICE_LABELS = new string[]{"ア","イ","ウ","エ"};

		/// <summary>
		/// Type code to combo-box label, as supplied by SetQuestionTypes; ShowSelectableQuestions
		/// indexes it directly.
		/// </summary>
		private Dictionary<int,string> labels;
		/// <summary>
		/// Type code to the heading text written into the left grid's heading rows.
		/// </summary>
		private Dictionary<int,string> statements;
		/// <summary>
		/// Questions last fetched for the right grid; row i of AllQuestionsGrid shows questions[i].
		/// </summary>
		private List<Question> questions;
		private int current_question_type = 0;	// 右のグリッドに表示された問題の問題種別コード
		private int prev_question_type = 0;	// 前回、右のグリッドに表示した問題の問題種別コード
		/// <summary>
		/// Stays null until the first ShowTestData call; delete, edit and reorder do nothing while
		/// it is null.
		/// </summary>
		private TestData test_data = null;
		private bool show_selectable_questions;

		private static Color STATEMENT_CELL_COLOR = Color.Olive;
		private static Color STATEMENT_TEXT_COLOR = Color.White;
		private static Color CURRENT_QUESTIONTYPE_CELL_COLOR = Color.MediumAquamarine;

		/// <summary>
		/// Drag payload. DragEnter allows a move only when the dragged text equals this string, so
		/// text dragged in from elsewhere is refused.
		/// </summary>
		private const string LEFT_GRID_DRAGGING_TEXT = "SelectedGridDragging";
		private const string HELP_FILENAME = @"testsyse.chm";

		/// <summary>
		/// Left-grid row where the current drag began; DragDrop compares the drop row against it.
		/// </summary>
		private int selected_grid_drag_line = 0;
		private int prev_mouse_pos_x;
		private int prev_mouse_pos_y;
		/// <summary>
		/// Pixel distance, on either axis, the pointer must travel with the left button held before
		/// a drag starts.
		/// </summary>
		private const int mouse_d = 5;
		private bool dragging = false;

		private const string DEFAULT_TITLE = "青葉出版 英語テスト作成システム";

		// 問題の行と種別コードのマップ：左グリッド
		private Dictionary<int,int> questiontype_line_map;
		// 問題の行と問題オブジェクトのマップ：左グリッド
		private Dictionary<int,Question> question_line_map;
		// 行が問題であればtrue
		private Dictionary<int,bool> is_question_line;

		/// <summary>
		/// If InitializeComponent or any map allocation throws, succeeded is still false, so the
		/// partly built form is disposed before the exception leaves the constructor.
		/// </summary>
		public MainForm()
		{
			bool succeeded = false;
			try {
				InitializeComponent();
				questiontype_line_map = new Dictionary<int, int>();
				question_line_map = new Dictionary<int, Question>();
				is_question_line = new Dictionary<int, bool>();
				this.show_selectable_questions = true;
				succeeded = true;
			}
			finally {
				if (! succeeded) {
					Dispose(true);
				}
			}
		}


		/// <summary>
		/// Called from MainForm_Shown. Widths are set by column index, following the designer
		/// order: right grid dup, page, word, question, answer; left grid dup, question, page,
		/// answer.
		/// </summary>
		private void InitFormDesign() {
			AllQuestionsGrid.Columns[0].Width = 40;
			AllQuestionsGrid.Columns[1].Width = 50;
			AllQuestionsGrid.Columns[2].Width = 120;
			AllQuestionsGrid.Columns[3].Width = 150;
			AllQuestionsGrid.Columns[4].Width = 100;

			SelectedQuestionsGrid.Columns[0].Width = 40;
			SelectedQuestionsGrid.Columns[1].Width = 450;
			SelectedQuestionsGrid.Columns[2].Width = 50;
			SelectedQuestionsGrid.Columns[3].Width = 100;

			MainSplitContainer.Panel2Collapsed = false;

			// Word形式が保存できないとき、Word形式の保存メニュー、ツールを表示しない。
			bool enable_ve = TestSysE.Layout.CheckWord();
			// Both Word export entry points follow the result of Layout.CheckWord.
			this.ExportWordToolButton.Enabled = enable_ve;
			this.WordExportMenuItem.Enabled = enable_ve;
		}

		/// <summary>
		/// Refills the right grid for one type and syncs the combo box with it. A type of 0 or less
		/// does nothing, which covers the initial state where no type is chosen yet.
		/// </summary>
		private void ShowSelectableQuestions(int question_type) {
			if (question_type > 0) {
				int i;
				// 右のグリッドで選択中の行
				int selected_row = 0;
				if (AllQuestionsGrid.SelectedRows.Count > 0) {
					selected_row = AllQuestionsGrid.SelectedRows[0].Index;
				}
				// The list is refetched on every call, so the duplicate marks reflect the current
				// selection.
				questions = model.GetQuestions(question_type);
				// 切り替え時だけ、行数を再設定しないと何故か、動きが重い。
				if (prev_question_type != question_type) {
					AllQuestionsGrid.Rows.Clear();
				}
				// Setting RowCount reuses the existing rows, and each one is overwritten below.
				AllQuestionsGrid.RowCount = questions.Count;
				i = 0;
				foreach (Question q in questions) {
					DataGridViewRow row = AllQuestionsGrid.Rows[i];
					row.Cells[0].Value = GetDupMark(q.Word, question_type);
					row.Cells[1].Value = Convert.ToString(q.Page);
					row.Cells[2].Value = q.Word;
					row.Cells[3].Value = MakeQuestionSentence(q);
					row.Cells[4].Value = q.Answer;
					i++;
				}
				// Recolours the left grid so rows of the newly shown type are highlighted.
				SetSelectedQuestionsCellColor();
				// The earlier row index is selected again only if it still exists; for example,
				// row 7 is not reselected when the new list has only 5 rows.
				if (AllQuestionsGrid.Rows.Count > 0 && AllQuestionsGrid.Rows.Count > selected_row) {
					AllQuestionsGrid.Rows[selected_row].Selected = true;
				}
				// Throws KeyNotFoundException if the type has no label. Setting SelectedIndex
				// fires QuestionTypesComboBox_SelectedIndexChanged, but callers have already set
				// current_question_type, so that handler finds the same key and does not redraw
				// again.
				string s = labels[question_type];
				for (i = 0; i < QuestionTypesComboBox.Items.Count; i++) {
					if (QuestionTypesComboBox.Items[i] == s) {
						QuestionTypesComboBox.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Only question rows are recoloured; heading rows keep the colours ShowTestData gave them.
		/// A row index missing from the maps raises an exception, which is caught and reported.
		/// </summary>
		private void SetSelectedQuestionsCellColor() {
			try {
				foreach (DataGridViewRow row in SelectedQuestionsGrid.Rows) {
					int i = row.Index;
					if (is_question_line[i]) {
						if (questiontype_line_map[i] == current_question_type) {
							SetGridRowColor(SelectedQuestionsGrid.Rows[i], 
								Color.Empty, CURRENT_QUESTIONTYPE_CELL_COLOR);
						}
						else {
							SetGridRowColor(SelectedQuestionsGrid.Rows[i], Color.Empty, Color.Empty);
						}
					}
				}
			} catch (Exception e) {
				TestSysECommon.ShowError(e.Message);
			}
		}


		// 右のグリッドの問題１行のWordに対する重複チェックマークの文字列を返す
		private string GetDupMark(string word, int question_type) {
			DupCheckResult d;
			// The model decides whether the word is already used; this method only maps its result
			// to a mark.
			d = model.WordDupCheck(word, question_type);
			if (d == DupCheckResult.dcExistSameQType) {
				// 文字列で返す
				return WORD_EXIST_SAME_TYPE_MARK;
			}
			else if (d == DupCheckResult.dcExistOtherQType) {
				// 文字列で返す
				return WORD_EXIST_OTHER_TYPE_MARK;
			}
			else {
				// 文字列で返す
				return WORD_NOT_EXIST_MARK;
			}
		}

		// 左のグリッドの問題１行のWordに対する重複チェックマークの文字列を返す
		private string GetDupMarkOtherType(string word, int question_type) {
			DupCheckResult d;
			// Only the other-type result produces a mark, so the left grid never shows "×".
			d = model.WordDupCheckOtherType(word, question_type);
			if (d == DupCheckResult.dcExistOtherQType) {
				// 文字列で返す
				return WORD_EXIST_OTHER_TYPE_MARK;
			}
			else {
				// 文字列で返す
				return WORD_NOT_EXIST_MARK;
			}
		}

		// グリッドの行に色を付けるメソッド(行ごと)
		private void SetGridRowColor(DataGridViewRow row, Color forecolor, Color backcolor) {
			// Passing Color.Empty clears the cell's own colour, so the cell falls back to the
			// grid's default style.
			foreach (DataGridViewCell cell in row.Cells) {
				cell.Style.ForeColor = forecolor;
				cell.Style.BackColor = backcolor;
			}
		}

		// 問題を右ペインから左ペインへ追加するボタン
		private void AddQuestion() {
			// Only the model is updated here. The left grid changes only when ShowTestData is
			// called.
			Question q = GetSelectedQuestionFromRightGrid();
			if (q != null) {
				try {
					model.AddQuestion(q);
				}
				catch (TestSysException ex) {
					TestSysECommon.ShowError(ex.Message);
				}
			}
		}

		// 問題を左ペインから削除するボタン
		private void DelQuestion() {
			// Nothing happens when a heading row is selected, because
			// GetSelectedQuestionFromLeftGrid returns null for it.
			if (test_data != null) {
				Question q = GetSelectedQuestionFromLeftGrid();
				if (q != null) {
					DialogResult ret;
					ret = MessageBox.Show("選択された問題を削除してもよろしいですか？", "問題の削除", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (ret == DialogResult.Yes) {
						try {
							model.DelQuestion(q);
						}
						catch (TestSysException ex) {
							TestSysECommon.ShowError(ex.Message);
						}
					}
				}
			}
		}

		// 問題を左ペインから削除する全て
		private void DelAllQuestion() {
			// Unlike DelQuestion, this does not require test_data, and it does not catch
			// TestSysException.
			DialogResult ret;
			ret = MessageBox.Show("すべての問題を削除してもよろしいですか？", "問題の削除", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (ret == System.Windows.Forms.DialogResult.Yes) {
				model.DelAllQuestion();
			}
		}


		// 左ペインの問題の並びを変えるボタン。
		// 移動される量を与える。前に移動なら-xで、後に移動なら+x。
		private void IncrementQuestionNumber(int count) {
			// Moves a question within its type's list. For example, a question at index 2 with
			// count -3 gives -1, so nothing moves; the upper bound is the type's real question
			// count.
			if (test_data != null) {
				Question q = GetSelectedQuestionFromLeftGrid();
				if (q != null) {
					int i;
					int type = (int)q.Type;
					try {
						i = test_data[type].IndexOf(q) + count;
						if (i >= 0 && i < test_data.GetRealQuestionsCount(type)) {
							model.ReOrderQuestion(q, i);
						}
					} catch (Exception ex) {
						TestSysECommon.ShowError(ex.Message);
					}
				}
			}
		}

		// 右側のグリッドで選択されている問題項目を返す。
		private Question GetSelectedQuestionFromRightGrid() {
			Question q;
			// 選択されているアイテム
			if (questions != null && AllQuestionsGrid.SelectedRows.Count > 0) {
				// The right grid's row index is used directly as the index into questions.
				int row_index = AllQuestionsGrid.SelectedRows[0].Index;
				try {
					q = questions[row_index];
					return q;
				}
				catch (ArgumentOutOfRangeException) {
					TestSysECommon.ShowError("選択された問題インデックスが範囲外です。");
				}
			}
			return null;
		}

		// 左側のグリッドで選択されている問題項目を返す。
		private Question GetSelectedQuestionFromLeftGrid() {
			if (test_data != null && SelectedQuestionsGrid.SelectedRows.Count > 0) {
				int row_index = SelectedQuestionsGrid.SelectedRows[0].Index;
				// Heading rows have no entry in question_line_map, so they yield null.
				if (question_line_map.ContainsKey(row_index)) {
					return question_line_map[row_index];
				}
			}
			return null;
		}

		// 問題文を作って返す
		private string MakeQuestionSentence(Question q) {
			// Example: statement "He ___ tall." with choices "is", "are", "", "be" gives "He ___
			// tall.  (ア.is  イ.are  ウ.be  )". Empty choices do not use up a label, and when no
			// choice is non-empty no parentheses are added.
			string str;
			str = q.QuestionStatement + "  ";
			int i = 0;
			foreach (string c in q.Choices) {
				if (c.Length > 0 && i < CHOICE_LABELS.Length) {
					if (i == 0) {
						str += "(";
					}
					str += string.Format("{0}.{1}  ", CHOICE_LABELS[i], c);
					i++;
				}
			}
			if (i >= 1) {
				str += ")";
			}
			return str;
		}

		// 問題の編集ボタン
		private void EditQuestion() {
			if (test_data != null) {
				Question q = GetSelectedQuestionFromLeftGrid();
				if (q != null) {
					model.EditQuestion(q);
				}
			}
		}

		// HTMLヘルプを表示する
		private void ShowHelp() {
			// The help file is looked for in the application's startup folder.
			string help_file = System.Windows.Forms.Application.StartupPath 
				+ @"\" + HELP_FILENAME;
			Help.ShowHelp(this, help_file);
		}
		
		// ここから、Viewの実装

		public void SetModel(TestSysModel m) {
			// Registers this form with the model both as a view and as its main form.
			model = m;
			m.AddView(this);
			model.SetMainForm(this);
		}

		/// <summary>
		/// Rebuilds the whole left grid from data. Types are shown in code order from 1 through
		/// PW_JE_Anaume_Sentaku. Each heading row is mapped to its type but not to a question, so
		/// selecting it switches the right grid while delete and edit ignore it.
		/// </summary>
		public virtual void ShowTestData(TestData data) {
			// 設問の、ほぼプレビュー。設問ごとの登録順序。
			// 解答やページ数も表示する。
			int i;
			int directions_num = 1;
			object[] row_values;
			Question q = null;
			int j, h;
			int q_count, rows;

			// グリッドの表示位置が初期化される対策のため。
			int first_row = 0;
			// Remembers the selected row index so it can be restored after the rebuild.
			if (SelectedQuestionsGrid.SelectedRows.Count > 0) {
				first_row = SelectedQuestionsGrid.SelectedRows[0].Index;
			}

			try {

				// 番号から作成行位置の変換用情報
				// 行番号から問題種別コード
				this.questiontype_line_map.Clear();
				// 行番号から問題オブジェクト
				this.question_line_map.Clear();

				// 行数を決める。
				// グリッドの現在の行数
				q_count = SelectedQuestionsGrid.Rows.Count;
				// 必要な行数
				rows = 0;
				// Row count is one heading row plus one row per question for each type that has
				// questions, so types 1..PW_JE_Anaume_Sentaku with 3 and 2 questions
				// need (3+1)+(2+1) = 7 rows. A type with zero questions gets no heading row at
				// all.
				for (i = 1; i <= (int)QuestionType.PW_JE_Anaume_Sentaku; i++) {
					if (data.GetRealQuestionsCount(i) > 0) {
						// 見出し用の行数を増やす
						rows += data.GetRealQuestionsCount(i) + 1;
					}
				}

				// 行を増減する。
				if (rows > q_count) {
					// Adds the missing number of blank rows at the end; existing rows are reused
					// and overwritten.
					SelectedQuestionsGrid.Rows.Add(rows - q_count);
				}
				else if (rows < q_count){
				    // Surplus rows are removed from the end until the count matches.
				    j = q_count - rows;
				    while (j > 0) {
					    SelectedQuestionsGrid.Rows.RemoveAt(SelectedQuestionsGrid.Rows.Count - 1);
						j--;
					}
				}

				// 行を作って表示する
				row_values = new object[4];
				row_values[0] = "";
				row_values[1] = "";
				row_values[2] = "";
				row_values[3] = "";

				// directions_num is the 1-based number of the next row to write, so its row index
				// is directions_num - 1.
				directions_num = 1;

				for (i = 1; i <= (int)QuestionType.PW_JE_Anaume_Sentaku; i++) {
					if (data.GetRealQuestionsCount(i) > 0) {
						string s;
						// 見出しを表示
						row_values[0] = "";
						row_values[1] = statements[i];
						row_values[2] = "";
						row_values[3] = "";
						SelectedQuestionsGrid.Rows[directions_num - 1].SetValues(row_values);
						SetGridRowColor(SelectedQuestionsGrid.Rows[directions_num - 1], STATEMENT_TEXT_COLOR, STATEMENT_CELL_COLOR);
						SelectedQuestionsGrid.Rows[directions_num - 1].Cells[0].ReadOnly = true;

						// A heading row is mapped to its type so that selecting it and dropping
						// onto it can see which type it belongs to.
						questiontype_line_map[directions_num - 1] = i;
						is_question_line[directions_num - 1] = false;
						directions_num += 1;
						for (h = 0; h < data.GetRealQuestionsCount(i); h++) {
							q = data.GetQuestion(i, h);
							int type = (int)q.Type;
							row_values[0] = GetDupMarkOtherType(q.Word, type);
							s = MakeQuestionSentence(q);
							row_values[1] = s;
							row_values[2] = Convert.ToString(q.Page);
							row_values[3] = q.Answer;
							SelectedQuestionsGrid.Rows[directions_num - 1].SetValues(row_values);
						
							questiontype_line_map[directions_num - 1] = type;
							question_line_map[directions_num - 1] = q;
							is_question_line[directions_num - 1] = true;
							directions_num += 1;
						}
					}
				}
				
			} catch (Exception ex) {
				TestSysECommon.ShowError(ex.Message);
			}
			// Assigned even if filling the grid threw, so later actions work on the new data.
			test_data = data;
			SetSelectedQuestionsCellColor();
			// 表示されていた問題をまた表示する。
			ShowSelectableQuestions(this.current_question_type);

			if (SelectedQuestionsGrid.Rows.Count > 0 && SelectedQuestionsGrid.Rows.Count > first_row) {
				SelectedQuestionsGrid.Rows[first_row].Selected = true;
			}

			// Setting Text fires TestCountEdit_TextChanged when the value differs, which passes
			// the same count back to the model.
			TestCountEdit.Text = data.TestCount.ToString();

			this.Text = DEFAULT_TITLE + " - " + data.BookTitle;

			// Setting Checked fires TrainingSheetCheck_CheckedChanged when the value changes,
			// which forwards the same flag to the model.
			TrainingSheetCheck.Checked = data.IsTrainingSheet;
		}

		/// <summary>
		/// A null argument leaves the corresponding stored map unchanged. Labels are stored before
		/// the combo box is touched, because clearing and reselecting items fires
		/// SelectedIndexChanged, which reads labels.
		/// </summary>
		public virtual void SetQuestionTypes(Dictionary<int,string> l, Dictionary<int,string> s) {
			if (l != null) {
				this.labels = l;
				// The chosen type is kept if it is still among the labels.
				string curr_sel = (string)QuestionTypesComboBox.SelectedItem;
				QuestionTypesComboBox.Items.Clear();
				bool c;
				QuestionsOrder o = new QuestionsOrder();
				c = false;
				// Items are added in the order QuestionsOrder.Pop yields until it returns -1;
				// codes without a label are skipped.
				int i = o.Pop();
				while (i != -1) {
					if (l.ContainsKey(i)) {
						QuestionTypesComboBox.Items.Add(l[i]);
						if (l[i] == curr_sel) {
							QuestionTypesComboBox.SelectedItem = l[i];
							c = true;
						}
					}
					i = o.Pop();
				}
				if (! c) {
					// Falls back to the first item when the previous choice is no longer present.
					QuestionTypesComboBox.SelectedIndex = 0;
				}
			}
			if (s != null) {
				this.statements = s;
			}
		}

		public virtual void SetWaiting(bool waiting) {
			// UseWaitCursor applies to the form and all of its child controls.
			this.UseWaitCursor = waiting;
		}

		public virtual void EnableExport(bool enabled) {
			this.WordExportMenuItem.Enabled = enabled;
			this.ExportWordToolButton.Enabled = enabled;
		}



		// 以下、コントロールイベント処理

		private void MainForm_Shown(object sender, EventArgs e) {
			// Column widths and the export state are set before the model starts, and the model
			// may display data while starting.
			InitFormDesign();
			model.Starting();
		}

		private void ExitToolStripMenuItem_Click(object sender, EventArgs e) {
			model.Quit();
		}

		private void NewToolButton_Click(object sender, EventArgs e) {
			model.NewTest(true);
		}

		private void NewToolStripMenuItem_Click(object sender, EventArgs e) {
			model.NewTest(true);
		}

		private void QuestionSetupToolButton_Click(object sender, EventArgs e) {
			model.QuestionSetup();
		}

		private void QuestionSetupToolStripMenuItem_Click(object sender, EventArgs e) {
			model.QuestionSetup();
		}

		private void AutoSelectQuestionsToolButton_Click(object sender, EventArgs e) {
			model.AutoSelectQuestions();
		}

		private void AutoSelectQuestionsToolStripMenuItem_Click(object sender, EventArgs e) {
			model.AutoSelectQuestions();
		}

		/// <summary>
		/// Selecting any left row, heading or question, switches the right grid to that row's type,
		/// but only if the type differs. prev_question_type is recorded before the switch.
		/// </summary>
		private void SelectedQuestionsGrid_SelectionChanged(object sender, EventArgs e) {
			int selected_line, last_qt;
			DataGridViewSelectedRowCollection rows = SelectedQuestionsGrid.SelectedRows;
			if (rows.Count > 0) {
				selected_line = rows[0].Index;
				if (this.questiontype_line_map.ContainsKey(selected_line)) {
					last_qt = this.current_question_type;
					if (last_qt != this.questiontype_line_map[selected_line]) {
						this.prev_question_type = last_qt;
						int id = this.questiontype_line_map[selected_line];
						this.current_question_type = id;
						ShowSelectableQuestions(id);
					}
				}
			}
		}

		// 問題の種類が選ばれたら、その種類の選択可能な問題を右のグリッドに表示する
		private void QuestionTypesComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			foreach (KeyValuePair<int,string> label in labels) {
				// Combo items are the same string instances taken from labels in SetQuestionTypes,
				// so comparing them as objects matches the chosen entry.
				if ((object)label.Value == QuestionTypesComboBox.SelectedItem) {
					if (label.Key != this.current_question_type) {
						this.prev_question_type = this.current_question_type;
						this.current_question_type = label.Key;
						ShowSelectableQuestions(label.Key);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Collapsing Panel2 hides the right grid, and the button caption is set to match.
		/// </summary>
		private void ToggleRightPanelButton_Click(object sender, EventArgs e) {
			show_selectable_questions = !show_selectable_questions;
			MainSplitContainer.Panel2Collapsed = !show_selectable_questions;
			if (show_selectable_questions) {
				ToggleRightPanelButton.Text = "選択可能な問題を表示しない";
			}
			else {
				ToggleRightPanelButton.Text = "選択可能な問題を表示する";
			}
		}

		private void AddQuestionButton_Click(object sender, EventArgs e) {
			AddQuestion();
		}

		/// <summary>
		/// A double-click anywhere on the grid adds whichever row is currently selected.
		/// </summary>
		private void AllQuestionsGrid_MouseDoubleClick(object sender, MouseEventArgs e) {
			AddQuestion();
		}


		private void DelQuestionButton_Click(object sender, EventArgs e) {
			DelQuestion();
		}

		private void QuestionsAllDeleteButton_Click(object sender, EventArgs e) {
			DelAllQuestion();
		}

		/// <summary>
		/// Moves the selected question one place earlier within its type.
		/// </summary>
		private void QuestionUpButton_Click(object sender, EventArgs e) {
			IncrementQuestionNumber(-1);
		}

		/// <summary>
		/// Moves the selected question one place later within its type.
		/// </summary>
		private void QuestionDownButton_Click(object sender, EventArgs e) {
			IncrementQuestionNumber(1);
		}


		/// <summary>
		/// While no button is held, the pointer position is recorded. With the left button held, a
		/// drag starts once the pointer has moved 5 or more pixels on either axis from that point;
		/// for example, from (100,40) to (103,46) gives dy=6. The pointer must still be inside the
		/// selected row.
		/// </summary>
		private void SelectedQuestionsGrid_MouseMove(object sender, MouseEventArgs e) {
			// マウス押されたままなら
			if (e.Button == MouseButtons.Left) {
				int dy, dx;
				dx = System.Math.Abs(e.X - prev_mouse_pos_x);
				dy = System.Math.Abs(e.Y - prev_mouse_pos_y);
				if (! dragging && (dx >= mouse_d || dy >= mouse_d)) {
					// リストの選択されている行をドラッグ対象にする
					if (SelectedQuestionsGrid.SelectedRows.Count > 0) {
						int selected_line = SelectedQuestionsGrid.SelectedRows[0].Index;
						// グリッドの、ドラッグされている行の矩形を取得
						Rectangle rect = SelectedQuestionsGrid.GetRowDisplayRectangle(selected_line, false);
						if (rect.Contains(e.X, e.Y)) {
							if (questiontype_line_map[selected_line] > 0) {
								selected_grid_drag_line = selected_line;
								object data = LEFT_GRID_DRAGGING_TEXT;
								// Dropping is allowed only while a drag from this grid is running;
								// DragDrop turns it off again.
								SelectedQuestionsGrid.AllowDrop = true;
								// DoDragDrop does not return until the drop or cancel has
								// finished.
								SelectedQuestionsGrid.DoDragDrop(data, DragDropEffects.Move);
							}
						}
					}
				}
			}
			else {
				prev_mouse_pos_x = e.X;
				prev_mouse_pos_y = e.Y;
			}
		}

		private void SelectedQuestionsGrid_DragDrop(object sender, DragEventArgs e) {
			// ドラッグ＆ドロップ完了した時に発生するイベント
			// 画面座標の形式
			Point clientPoint = new Point(e.X, e.Y);
			// e.X and e.Y are screen coordinates, so they are converted before hit-testing.
			Point p = SelectedQuestionsGrid.PointToClient(clientPoint);
			// どこにドロップされたかを調べる
			DataGridView.HitTestInfo hitTestInfo = SelectedQuestionsGrid.HitTest(p.X, p.Y);
			// どのセルにドロップされたかチェック
			if (questiontype_line_map.ContainsKey(hitTestInfo.RowIndex)
				&& questiontype_line_map[selected_grid_drag_line] == questiontype_line_map[hitTestInfo.RowIndex]) {
				// A drop is accepted only onto a row of the same type. For example, dragging row 3
				// onto row 5 gives count 2. Dropping onto that type's heading row always gives
				// index -1, so nothing moves. A drop outside any row has RowIndex -1, which is not
				// in the map.
				int count = hitTestInfo.RowIndex - selected_grid_drag_line;
				IncrementQuestionNumber(count);
			}
			SelectedQuestionsGrid.AllowDrop = false;
			dragging = false;
		}

		/// <summary>
		/// When the check fails, Effect stays at None, so the drop is refused.
		/// </summary>
		private void SelectedQuestionsGrid_DragEnter(object sender, DragEventArgs e) {
			// ドロップされるデータが文字列形式かどうかを調べる
			if (e.Data.GetDataPresent(DataFormats.Text)) {
				// 取得したデータが文字列データで、しかも、自分の認識するドラッグ＆ドロップのフラグであれば
				if ((string)e.Data.GetData(DataFormats.Text) == LEFT_GRID_DRAGGING_TEXT) {
					// ドラッグしているアイコンの形を、移動を認める形にする
					e.Effect = DragDropEffects.Move;
				}
			}
		}



		private void EditQuestionButton_Click(object sender, EventArgs e) {
			EditQuestion();
		}



		private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
			// The model decides whether closing may go ahead; a false result keeps the form open.
			if (! model.Closing()) {
				// キャンセル
				e.Cancel = true;
			}
		}


		private void SaveToolButton_Click(object sender, EventArgs e) {
			// The tool button and the menu item both call the same model save.
			model.SaveTest();
		}

		private void SaveToolStripMenuItem_Click(object sender, EventArgs e) {
			model.SaveTest();
		}

		private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e) {
			model.SaveTestAs();
		}

		private void OpenToolStripMenuItem_Click(object sender, EventArgs e) {
			model.OpenTest();
		}

		private void OpenToolButton_Click(object sender, EventArgs e) {
			model.OpenTest();
		}

		private void SelectedQuestionsGrid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
		}

		private void PrintToolButton_Click(object sender, EventArgs e) {
			model.Print();
		}

		private void PrintToolStripMenuItem_Click(object sender, EventArgs e) {
			model.Print();
		}

		private void PrintPreviewToolButton_Click(object sender, EventArgs e) {

			model.PrintPreview();
		}

		private void PrintPreviewToolStripMenuItem_Click(object sender, EventArgs e) {
			model.PrintPreview();
		}

		private void ExportWordToolButton_Click(object sender, EventArgs e) {
			// The tool button and the menu item both call ExportWordFile.
			model.ExportWordFile();
		}

		private void PrintSetupButton_Click(object sender, EventArgs e) {
			// The tool button and the menu item both open the model's page setup.
			model.PrintPageSetup();
		}

		private void PrintSetupMenuItem_Click(object sender, EventArgs e) {
			model.PrintPageSetup();
		}

		private void HelpContentToolStripMenuItem_Click(object sender, EventArgs e) {
			ShowHelp();
		}

		private void AboutToolStripMenuItem_Click(object sender, EventArgs e) {
			model.ShowAbout();
		}

		private void TestCountEdit_TextChanged(object sender, EventArgs e) {
			// Empty text is ignored, which also stops the clear below from looping. For example,
			// "12a" raises FormatException and the box is cleared. A negative value such as "-3"
			// converts and is passed to the model.
			string s = TestCountEdit.Text;
			if (s != string.Empty) {
				try {
					// A digit string too long for an int clears the box like one that is no number.
					int i = Convert.ToInt32(s);
					model.SetTestCount(i);
				} 
				catch (FormatException) {
					TestCountEdit.Text = string.Empty;
				}
				catch (OverflowException) {
					TestCountEdit.Text = string.Empty;
				}
			}
		}

		private void TrainingSheetCheck_CheckedChanged(object sender, EventArgs e) {
			// Forwards every change, including the one made by ShowTestData.
			model.SetTrainingSheetMode(TrainingSheetCheck.Checked);
		}

		private void WordExportMenuItem_Click(object sender, EventArgs e) {
			model.ExportWordFile();
		}

		// 右側のペインがリサイズされたら、問題の種類コンボボックスの横幅を合わせる
		private void MainSplitContainer_Panel2_Resize(object sender, EventArgs e) {
			// Example: with a 307-pixel panel and the combo box at left 79, the width becomes
			// 307-5-79 = 223, and it is never less than 30.
			SplitterPanel panel = (SplitterPanel)sender;
			if (panel != null) {
				QuestionTypesComboBox.Width = Math.Max(panel.ClientSize.Width - 5 - QuestionTypesComboBox.Left, 30);
			}
		}


		// 削除キーが押されたときの処理。
		private void SelectedQuestionsGrid_KeyUp(object sender, KeyEventArgs e) {
			// Uses the same confirmation path as the delete button and the context menu.
			if (e.KeyCode == Keys.Delete) {
				DelQuestion();
			}
		}



		// 左のグリッドの右クリックメニュー。削除
		private void DeleteQuetionMenuItem_Click(object sender, EventArgs e) {
			DelQuestion();
		}

		// 左のグリッドの右クリックメニュー。全削除
		private void DeleteAllQuestionsMenuItem_Click(object sender, EventArgs e) {
			DelAllQuestion();
		}

		// 左のグリッドの右クリックメニュー。編集
		private void EditQuestionMenuItem_Click(object sender, EventArgs e) {
			EditQuestion();
		}

		// 右のグリッドの右クリックメニュー。追加
		private void AddQuestionMenuItem_Click(object sender, EventArgs e) {
			AddQuestion();
		}

		// 本誌順に並び替えるボタン。
		private void SortSelectedQuestionsButton_Click(object sender, EventArgs e) {
			// Sorting is left entirely to the model; the grids change when it next calls
			// ShowTestData.
			model.SortSelectedQuestion();
		}
	}
}
