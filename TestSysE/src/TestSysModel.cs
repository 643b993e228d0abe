/*
 * Holds the question database, the global and user settings, the test being built and a record of
 * its words, and turns main-form commands into changes to that test. After each change the test is
 * pushed to every registered view. Starting must run first, after SetMainForm: it loads settings
 * and the database, and only once it succeeds does Closing save the user settings. Edits go
 * through Changed or ShowTestData, which redraw all views; the showing flag lets setters ignore
 * values that views echo back during a redraw. dup_check mirrors the questions in data, and is
 * cleared or rebuilt whenever data is emptied or replaced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TestSysE
{
	/// <summary>
	/// テスト作成システムのコントローラ。問題データベース、設定、作成中のテストを持ち、
	/// メインフォームの操作を受けてテストを変更し、ビューに表示させる。
	/// </summary>
	public class TestSysModel
	{
		private const string DATA_FOLDER_NAME = "data";
		private const string SETTINGS_FILE_NAME = "testsyse.xml";
		private const string QUESTIONS_FILE_NAME = "testsyse.db";
		private const string TEST_FILE_FILTER = "テストファイル (*.tse)|*.tse";
		private const string WORD_FILE_FILTER = "Word 文書 (*.doc)|*.doc";
		// 問題自動選択の制限時間 [秒]
		private const int AUTO_SELECT_TIME_LIMIT = 30;

		/// <summary>
		/// Every entry receives SetQuestionTypes, ShowTestData and SetWaiting. The constructor
		/// registers layout first, and AddView appends any others.
		/// </summary>
		private List<TestSysView> views = new List<TestSysView>();
		/// <summary>
		/// Null until SetMainForm. Starting, Closing, Quit and every dialog use it, so it must be
		/// set before Starting runs.
		/// </summary>
		private MainForm main_form;
		private Layout layout = new Layout();
		private GlobalOptions options = new GlobalOptions();
		private UserOptions user_options = new UserOptions();
		private TestDataDb db = new TestDataDb();
		/// <summary>
		/// Replaced as a whole by NewTest and OpenTest; the other methods edit it in place.
		/// </summary>
		private TestData data = new TestData();
		/// <summary>
		/// Must hold the word and type of every question in data. Each path that adds, removes or
		/// replaces questions updates it, and OpenTest rebuilds it from the loaded file.
		/// </summary>
		private DupWordCheck dup_check = new DupWordCheck();
		private Random random = new Random();
		// 設定と問題データベースが読めたら true
		private bool started = false;
		// ビューに表示中は true。表示がツールバーに書き戻す値は変更として扱わない。
		private bool showing = false;

		public TestSysModel()
		{
			DupWordCheck.InitStaticMember();
			AddView(layout);
		}

		/// <summary>
		/// 設定ファイルと問題データベースのあるフォルダ (プログラムと同じ場所の data)
		/// </summary>
		private static string DataFolder
		{
			// Built from the assembly's location, so the folder is found beside the program
			// whatever the working directory is.
			get { return Path.Combine(Path.GetDirectoryName(typeof(TestSysModel).Assembly.Location), DATA_FOLDER_NAME); }
		}

		public void AddView(TestSysView view)
		{
			views.Add(view);
		}

		public void SetMainForm(MainForm form)
		{
			main_form = form;
		}

		#region 起動と終了

		/// <summary>
		/// 起動時の処理。設定と問題データベースを読み、新しいテストを始める。
		/// </summary>
		public void Starting()
		{
			// Only TestSysException is caught here. When it is, the form is closed and started
			// stays false, so Closing later skips saving the user settings and window size.
			try
			{
				options.Load(Path.Combine(DataFolder, SETTINGS_FILE_NAME));
				db.Open(Path.Combine(DataFolder, QUESTIONS_FILE_NAME));
				user_options.BookTitle = options.BookTitle;
				user_options.Load();
			}
			catch (TestSysException ex)
			{
				TestSysECommon.ShowError(ex.Message);
				main_form.Close();
				return;
			}
			started = true;
			SetLevelRange();

			// A stored width or height of zero or less keeps the form's own size.
			if (user_options.WindowWidth > 0 && user_options.WindowHeight > 0)
			{
				main_form.Size = new Size(user_options.WindowWidth, user_options.WindowHeight);
			}

			Dictionary<int, string> labels = new Dictionary<int, string>();
			Dictionary<int, string> statements = new Dictionary<int, string>();
			// Only types the database offers get a label and a statement, so the views know
			// nothing of the other types.
			foreach (int type in db.AvailableQuestionTypes)
			{
				labels[type] = options[type];
				statements[type] = options.GetQuestionStatement(type);
			}
			foreach (TestSysView view in views)
			{
				view.SetQuestionTypes(labels, statements);
			}

			NewTest(false);
			if (user_options.ShowSetup)
			{
				QuestionSetup();
			}
		}

		/// <summary>
		/// 出題レベルの範囲を決める。レベル0は常に、レベル1(プラス問題)はあれば出題する。
		/// </summary>
		private void SetLevelRange()
		{
			// The range is first narrowed to level 1 over every page, so CountWordsIgnoreType
			// counts plus questions alone. It is then widened to 0..1, or to 0..0 when that count
			// is zero, so level 0 is always included.
			db.PageBegin = db.FirstPage;
			db.PageEnd = db.LastPage;
			db.MinLevel = 1;
			db.MaxLevel = 1;
			bool has_plus = db.CountWordsIgnoreType() > 0;
			db.MinLevel = 0;
			db.MaxLevel = has_plus ? 1 : 0;
		}

		/// <summary>
		/// メニューの終了
		/// </summary>
		public void Quit()
		{
			main_form.Close();
		}

		/// <summary>
		/// ウィンドウを閉じる時の処理
		/// </summary>
		/// <returns>閉じてよければ true</returns>
		public bool Closing()
		{
			// Cancel in the save prompt, or a failed save, keeps the window open.
			if (!ConfirmSave())
			{
				return false;
			}
			if (started)
			{
				// Size is kept only in the Normal state, because a maximized or minimized form's
				// Width and Height are not its restorable size.
				if (main_form.WindowState == FormWindowState.Normal)
				{
					user_options.WindowWidth = main_form.Width;
					user_options.WindowHeight = main_form.Height;
				}
				SaveUserOptions();
			}
			return true;
		}

		public void ShowAbout()
		{
			string notice = "";
			// A missing or unreadable notice file leaves the text empty. FileNotFoundException and
			// DirectoryNotFoundException are IOExceptions, so they land here too.
			try
			{
				notice = File.ReadAllText(VersionInfo.GetNoticeFile());
			}
			catch (IOException)
			{
			}

			using (AboutForm form = new AboutForm())
			{
				form.SetBookTitle(options.BookTitle);
				form.SetVersion(VersionInfo.GetVersion());
				form.SetNotice(notice);
				form.ShowDialog(main_form);
			}
		}

		#endregion

		#region テストの作成

		/// <summary>
		/// ユーザー設定からテストを作る
		/// </summary>
		private TestData CreateTestData()
		{
			TestData d = new TestData();
			d.BookTitle = options.BookTitle;
			d.TestLabel = user_options.TestLabel;
			d.TestCount = user_options.TestCount;
			d.PrintPageSize = user_options.PrintPageSize;
			d.FontSize = user_options.FontSize;
			d.PrintAnswer = user_options.PrintAnswer;
			d.PrintPageRange = user_options.PrintPageRange;
			d.PrintPageNumber = user_options.PrintPageNumber;
			d.PrintBookTitle = user_options.PrintBookTitle;
			d.PrintTestCount = user_options.PrintTestCount;
			d.LinesCount = user_options.LinesCount;
			d.PageBegin = user_options.PageBegin;
			d.PageEnd = user_options.PageEnd;
			d.Difficulty = user_options.Difficulty;
			// Counts are copied for every index from 0 through MaxIniType, 31 entries, including
			// index 0.
			for (int i = 0; i <= Common.MaxIniType; i++)
			{
				d.SetQuestionsCount(i, user_options[i]);
			}
			// Set false so that ConfirmSave does not ask about a test the user has not touched.
			d.Modified = false;
			return d;
		}

		/// <summary>
		/// 新しいテストを始める
		/// </summary>
		/// <param name="setup">問題設定を開くなら true</param>
		public void NewTest(bool setup)
		{
			if (!ConfirmSave())
			{
				return;
			}
			data = CreateTestData();
			// The new test has no questions, so the word record is emptied to match.
			dup_check.Clear();
			ShowTestData();

			if (setup)
			{
				QuestionSetup();
			}
		}

		/// <summary>
		/// 問題設定ダイアログ。OK なら設定を保存して問題を自動選択する。
		/// </summary>
		public void QuestionSetup()
		{
			using (QuestionSetupDialog dlg = new QuestionSetupDialog())
			{
				dlg.SetTestDataDb(db);
				dlg.SetBookType(options.Type);
				dlg.SetBookTitle(options.BookTitle);
				dlg.SetPageBegin(user_options.PageBegin);
				dlg.SetPageEnd(user_options.PageEnd);
				for (int i = 0; i <= Common.MaxIniType; i++)
				{
					dlg.SetQuestionCount(i, user_options[i]);
				}
				dlg.SetDifficulty(user_options.Difficulty);
				dlg.SetTrainingSheetMode(data.IsTrainingSheet);
				dlg.SetShowStartup(user_options.ShowSetup);

				// Anything but OK leaves the settings and the current questions unchanged.
				if (dlg.ShowDialog(main_form) != DialogResult.OK)
				{
					return;
				}

				// Each chosen value goes to both the current test and the user settings, so the
				// next NewTest starts from it. Training-sheet mode goes to the test alone.
				data.PageBegin = user_options.PageBegin = dlg.GetPageBegin();
				data.PageEnd = user_options.PageEnd = dlg.GetPageEnd();
				for (int i = 0; i <= Common.MaxIniType; i++)
				{
					user_options[i] = dlg.GetQuestionCount(i);
					data.SetQuestionsCount(i, user_options[i]);
				}
				data.Difficulty = user_options.Difficulty = dlg.GetDifficulty();
				data.IsTrainingSheet = dlg.IsTrainingSheetMode();
				user_options.ShowSetup = dlg.GetShowStartup();
			}
			SaveUserOptions();
			// Runs after every OK and replaces all the questions, since SelectQuestions clears the
			// test first.
			AutoSelectQuestions();
		}

		/// <summary>
		/// 設定された範囲と問題数で問題を自動選択する
		/// </summary>
		public void AutoSelectQuestions()
		{
			string error = null;
			// The progress display and the views' waiting state are undone in finally, whatever
			// SelectQuestions throws. Only TestSysException becomes a message, and it is shown
			// after the views are redrawn with whatever was picked before the failure.
			ProgressThread progress = new ProgressThread();
			SetWaiting(true);
			progress.Start();
			try
			{
				SelectQuestions();
			}
			catch (TestSysException ex)
			{
				error = ex.Message;
			}
			finally
			{
				progress.Stop();
				SetWaiting(false);
			}

			// Marked modified even when selection failed part way.
			data.Modified = true;
			ShowTestData();
			if (error != null)
			{
				TestSysECommon.ShowError(error);
			}
		}

		/// <summary>
		/// 問題タイプの順に、各タイプの問題数だけ無作為に選ぶ。単語の重複は DupWordCheck で防ぐ。
		/// </summary>
		private void SelectQuestions()
		{
			// One deadline covers every question type, not each one.
			DateTime limit = DateTime.Now.AddSeconds(AUTO_SELECT_TIME_LIMIT);
			data.Clear();
			dup_check.Clear();

			QuestionsOrder order = new QuestionsOrder();
			for (int type = order.Pop(); type != -1; type = order.Pop())
			{
				int count = data.GetQuestionsCount(type);
				if (count <= 0)
				{
					continue;
				}
				// プラス問題(レベル1)の割合は出題率で決め、足りなければ他方から補う
				List<Question> questions = GetQuestions(type);
				List<Question> plus = questions.FindAll(q => q.Level == 1);
				questions.RemoveAll(q => q.Level == 1);
				// The plus share is rounded to the nearest whole question: with count 7 and
				// Difficulty 30, (7*30+50)/100 = 2 plus questions are wanted. If the level-0 pool
				// then yields only 3 of the remaining 5, the last call takes 2 more from the plus
				// questions still unpicked. If both pools run dry, the type ends up short of
				// count.
				int picked = PickQuestions(plus, (count * data.Difficulty + 50) / 100, limit);
				picked += PickQuestions(questions, count - picked, limit);
				PickQuestions(plus, count - picked, limit);
			}
		}

		/// <summary>
		/// 候補から無作為に count 問まで選んでテストに加える。選んだ候補は候補から除く。
		/// </summary>
		/// <returns>選んだ問題数</returns>
		private int PickQuestions(List<Question> candidates, int count, DateTime limit)
		{
			int picked = 0;
			// A count of zero or less returns 0 at once. A drawn candidate is removed whether or
			// not it is accepted, so each one is tried once and the loop always ends.
			while (picked < count && candidates.Count > 0)
			{
				if (DateTime.Now > limit)
				{
					throw new AutoSelectTimeoutException("時間内に問題を選択できませんでした。出題範囲と問題数を見直してください。");
				}
				int i = random.Next(candidates.Count);
				Question q = candidates[i];
				candidates.RemoveAt(i);
				// Any result other than dcNotExist rejects the word. This is stricter than
				// AddQuestion, which refuses only dcExistSameQType.
				if (dup_check.IsExistWord(q.Word, (int)q.Type) == DupCheckResult.dcNotExist)
				{
					data.AddQuestion(q);
					dup_check.AddWord(q.Word, (int)q.Type);
					picked++;
				}
			}
			return picked;
		}

		#endregion

		#region 問題の編集

		/// <summary>
		/// テストの出題範囲にある、指定タイプの問題
		/// </summary>
		public List<Question> GetQuestions(int type)
		{
			// Sets the database's shared filter (the test's pages and the type) before querying.
			// The level range stays as SetLevelRange left it.
			db.PageBegin = data.PageBegin;
			db.PageEnd = data.PageEnd;
			db.QType = (QuestionType)type;
			return db.GetQuestions();
		}

		public DupCheckResult WordDupCheck(string word, int type)
		{
			return dup_check.IsExistWord(word, type);
		}

		public DupCheckResult WordDupCheckOtherType(string word, int type)
		{
			return dup_check.IsExistWordOtherType(word, type);
		}

		/// <summary>
		/// 問題をテストに加える。出題できない単語や同じ問題は TestSysException。
		/// </summary>
		public void AddQuestion(Question q)
		{
			// Only a same-type duplicate blocks a manual add; the other results of the check are
			// allowed.
			if (dup_check.IsExistWord(q.Word, (int)q.Type) == DupCheckResult.dcExistSameQType)
			{
				throw new TestSysException(string.Format("「{0}」はすでに出題されているため追加できません。", q.Word));
			}
			if (data.IsExistQuestion(q))
			{
				throw new TestSysException("同じ問題がすでに選択されています。");
			}
			data.AddQuestion(q);
			dup_check.AddWord(q.Word, (int)q.Type);
			Changed();
		}

		public void DelQuestion(Question q)
		{
			data.DelQuestion(q);
			dup_check.DelWord(q.Word, (int)q.Type);
			Changed();
		}

		public void DelAllQuestion()
		{
			data.Clear();
			dup_check.Clear();
			Changed();
		}

		/// <summary>
		/// 問題を同じタイプの index 番目へ移す
		/// </summary>
		public void ReOrderQuestion(Question q, int index)
		{
			// The type's list is edited in place, and index counts after the removal: moving a in
			// [a, b, c] to index 2 gives [b, c, a].
			List<Question> list = data[(int)q.Type];
			list.Remove(q);
			list.Insert(index, q);
			Changed();
		}

		/// <summary>
		/// 本誌順 (ページ、番号の順) に並べ替える
		/// </summary>
		public void SortSelectedQuestion()
		{
			data.SortAllQuestion();
			Changed();
		}

		/// <summary>
		/// 小問の編集。OK なら編集したコピーを元の位置に置く。
		/// </summary>
		public void EditQuestion(Question q)
		{
			using (EditQuestionDialog dlg = new EditQuestionDialog())
			{
				dlg.SetQuestion(q);
				if (dlg.ShowDialog(main_form) == DialogResult.OK)
				{
					int type = (int)q.Type;
					data.SetQuestion(type, data[type].IndexOf(q), dlg.GetQuestion());
					Changed();
				}
			}
		}

		public void SetTestCount(int count)
		{
			if (!showing && count != data.TestCount)
			{
				// Unchanged values are ignored too. A new count only redraws and, unlike Changed,
				// leaves Modified as it is.
				data.TestCount = count;
				ShowTestData();
			}
		}

		public void SetTrainingSheetMode(bool mode)
		{
			if (!showing && mode != data.IsTrainingSheet)
			{
				data.IsTrainingSheet = mode;
				Changed();
			}
		}

		private void Changed()
		{
			data.Modified = true;
			ShowTestData();
		}

		#endregion

		#region ファイル

		public void SaveTest()
		{
			Save();
		}

		public void SaveTestAs()
		{
			SaveAs();
		}

		/// <returns>保存したら true</returns>
		private bool Save()
		{
			// An empty Filename means the test has never been given a file name, so the user is
			// asked for one.
			if (data.Filename == "")
			{
				return SaveAs();
			}
			return SaveToFile(data.Filename);
		}

		private bool SaveAs()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = TEST_FILE_FILTER;
				dlg.InitialDirectory = user_options.PrevDataFolder;
				if (dlg.ShowDialog(main_form) != DialogResult.OK)
				{
					return false;
				}
				// The folder is remembered even if writing the file then fails.
				user_options.PrevDataFolder = Path.GetDirectoryName(dlg.FileName);
				return SaveToFile(dlg.FileName);
			}
		}

		private bool SaveToFile(string filename)
		{
			try
			{
				data.SaveToFile(filename);
			}
			catch (TestSysException ex)
			{
				TestSysECommon.ShowError(ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 保存したテストを開く。読めなければ今のテストのまま。
		/// </summary>
		public void OpenTest()
		{
			if (!ConfirmSave())
			{
				return;
			}
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = TEST_FILE_FILTER;
				dlg.InitialDirectory = user_options.PrevDataFolder;
				if (dlg.ShowDialog(main_form) != DialogResult.OK)
				{
					return;
				}
				user_options.PrevDataFolder = Path.GetDirectoryName(dlg.FileName);

				// ファイルにない値はユーザー設定のまま
				TestData loaded = CreateTestData();
				try
				{
					loaded.LoadFromFile(dlg.FileName);
				}
				catch (TestSysException ex)
				{
					TestSysECommon.ShowError(ex.Message);
					return;
				}
				data = loaded;
			}

			// The word record is rebuilt from the loaded questions, using each list's index as its
			// type.
			dup_check.Clear();
			for (int i = 0; i <= Common.MaxIniType; i++)
			{
				foreach (Question q in data[i])
				{
					dup_check.AddWord(q.Word, i);
				}
			}
			ShowTestData();
		}

		/// <summary>
		/// テストが変更されていれば保存するか尋ねる
		/// </summary>
		/// <returns>続けてよければ true、キャンセルなら false</returns>
		private bool ConfirmSave()
		{
			if (data.Modified)
			{
				// Yes returns Save's result, so cancelling Save As or a failed write stops the
				// caller. No continues without saving.
				DialogResult ret = MessageBox.Show("テストが変更されています。保存しますか？", "テストの保存",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (ret == DialogResult.Cancel)
				{
					return false;
				}
				if (ret == DialogResult.Yes)
				{
					return Save();
				}
			}
			return true;
		}

		private void SaveUserOptions()
		{
			try
			{
				// A failure is only shown; callers such as Closing go on as if the settings were
				// saved.
				user_options.Save();
			}
			catch (TestSysException ex)
			{
				TestSysECommon.ShowError(ex.Message);
			}
		}

		#endregion

		#region 印刷

		/// <summary>
		/// ページ設定。OK ならテストとユーザー設定に書き戻す。
		/// </summary>
		public void PrintPageSetup()
		{
			using (PrintPageSetupDialog dlg = new PrintPageSetupDialog())
			{
				dlg.PrintPageSize = data.PrintPageSize;
				dlg.FontSize = data.FontSize;
				dlg.LinesCount = data.LinesCount;
				dlg.PrintTestCount = data.PrintTestCount;
				dlg.TestCount = data.TestCount;
				dlg.PrintBookTitle = data.PrintBookTitle;
				dlg.TestLabel = data.TestLabel;
				dlg.PrintPageRange = data.PrintPageRange;
				dlg.PrintAnswer = data.PrintAnswer;
				dlg.PrintPageNumber = data.PrintPageNumber;
				dlg.WordNumberEnabled = options.WordNumberEnabled;
				dlg.PrintWordNumber = user_options.ShowWordNumber;
				dlg.QuestionPageNumberEnabled = options.QuestionPageNumberEnabled;
				dlg.PrintQuestionPageNumber = user_options.ShowQuestionPageNumber;

				if (dlg.ShowDialog(main_form) != DialogResult.OK)
				{
					return;
				}

				data.PrintPageSize = user_options.PrintPageSize = dlg.PrintPageSize;
				data.FontSize = user_options.FontSize = dlg.FontSize;
				data.LinesCount = user_options.LinesCount = dlg.LinesCount;
				data.PrintTestCount = user_options.PrintTestCount = dlg.PrintTestCount;
				data.TestCount = user_options.TestCount = dlg.TestCount;
				data.PrintBookTitle = user_options.PrintBookTitle = dlg.PrintBookTitle;
				data.TestLabel = user_options.TestLabel = dlg.TestLabel;
				data.PrintPageRange = user_options.PrintPageRange = dlg.PrintPageRange;
				data.PrintAnswer = user_options.PrintAnswer = dlg.PrintAnswer;
				data.PrintPageNumber = user_options.PrintPageNumber = dlg.PrintPageNumber;
				// These two are kept only in the user settings; SetLayoutData reads them at print
				// time.
				user_options.ShowWordNumber = dlg.PrintWordNumber;
				user_options.ShowQuestionPageNumber = dlg.PrintQuestionPageNumber;
			}
			SaveUserOptions();
			// The test is marked modified after OK even if nothing changed.
			Changed();
		}

		/// <summary>
		/// レイアウトにテストと印刷オプションを渡す
		/// </summary>
		private void SetLayoutData()
		{
			layout.Data = data;
			// A number is printed only when the book's global option allows it and the user has
			// asked for it.
			layout.PrintWordNumber = options.WordNumberEnabled && user_options.ShowWordNumber;
			layout.PrintQuestionPageNumber = options.QuestionPageNumberEnabled && user_options.ShowQuestionPageNumber;
		}

		public void PrintPreview()
		{
			SetLayoutData();
			layout.PrintPreview();
		}

		public void Print()
		{
			SetLayoutData();
			layout.Print();
		}

		/// <summary>
		/// Word 形式で保存する
		/// </summary>
		public void ExportWordFile()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = WORD_FILE_FILTER;
				dlg.InitialDirectory = user_options.PrevDataFolder;
				if (dlg.ShowDialog(main_form) != DialogResult.OK)
				{
					return;
				}
				// The layout gets the test and the target name only after OK. A write failure is
				// shown, not thrown.
				SetLayoutData();
				layout.FileName = dlg.FileName;
			}
			try
			{
				layout.SaveWord();
			}
			catch (TestSysException ex)
			{
				TestSysECommon.ShowError(ex.Message);
			}
		}

		#endregion

		#region ビュー

		private void ShowTestData()
		{
			// finally resets the flag even if a view throws, so later setter calls are not
			// ignored.
			showing = true;
			try
			{
				foreach (TestSysView view in views)
				{
					view.ShowTestData(data);
				}
			}
			finally
			{
				showing = false;
			}
		}

		private void SetWaiting(bool waiting)
		{
			foreach (TestSysView view in views)
			{
				view.SetWaiting(waiting);
			}
		}

		#endregion
	}
}
