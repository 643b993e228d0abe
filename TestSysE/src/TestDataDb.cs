/*
 * Wraps a Sqlite3CLR Database holding a single questions table and serves it through prepared
 * statements. Open, or CreateNewDb for a new file, must run first, because InitQueries prepares
 * every statement against that connection and the query methods use them without checking. The
 * range fields set through PageBegin, PageEnd, MinLevel and MaxLevel are bound into each query.
 * Per-type question and word counts are cached in two arrays and recomputed only after one of
 * those setters marks them stale. Question text is stored as encrypted bytes through crypt, while
 * word, choices and answer stay plain text, and database errors are rewrapped as TestSysException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using Sqlite3CLR;
using CryptLib;

namespace TestSysE
{
	/// <summary>
	/// テストデータベースの操作を行うCLRクラス
	/// </summary>
	public class TestDataDb : IDisposable
	{
		/// <summary>
		/// Key and IV handed to RijndaelManaged in the constructor. Rows written with one pair can
		/// only be decrypted with the same pair, so changing them makes existing question text
		/// unreadable.
		/// </summary>
		static byte[] iv = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		static byte[] key = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		/// <summary>
		/// Built once in the constructor and used only for the question column, through
		/// EncryptString and DecryptString.
		/// </summary>
		CryptLib.Crypt crypt;

		// メンバー変数
		private Database	db;				// データベース
		/// <summary>
		/// Set by Open from min(page) and max(page) of the whole table, ignoring level and type.
		/// They are not used to bound PageBegin or PageEnd.
		/// </summary>
		private int			first_page;		// 最初のページ番号
		private int			last_page;		// 最後のページ番号
		/// <summary>
		/// Inclusive range bound into every range query: with page_begin 10 and page_end 12, pages
		/// 10, 11 and 12 match.
		/// </summary>
		private int			page_begin;		// 範囲指定最初のページ番号
		private int			page_end;		// 範囲指定最後のページ番号
		/// <summary>
		/// Inclusive like the page range.
		/// </summary>
		private int			min_level;		// 最小レベル
		private int			max_level;		// 最大レベル
		/// <summary>
		/// Filters GetQuestions and picks which slot of words_count and questions_count is read.
		/// </summary>
		private QuestionType type;			// 問題のタイプ

		/// <summary>
		/// These are prepared by InitQueries for the current connection (add_query_stmt lazily by
		/// AddQuestion) and reused through Reset and Bind. They stay null until Open or CreateNewDb
		/// has run.
		/// </summary>
		private Statement	get_query_stmt;		// 1件取得用プリペアードステートメント
		private Statement	count_query_stmt;	// 1件数取得用プリペアードステートメント
		private Statement	add_query_stmt;		// 1件登録用プリペアードステートメント
		private Statement	count_words_query_stmt;	// 単語数取得用プリペアードステートメント
		private Statement	count_allwords_query_stmt;	// 全単語数取得用プリペアードステートメント
		private Statement	is_exist_same_statement_question_query_stmt;	// 同じ問題文があるかチェック用プリペアードステートメント
		private Statement	delete_by_word_query_stmt;	// 英単語で削除用プリペアードステートメント
		private Statement	get_by_statement_stmt;		// ステートメントで取得用プリペアードステートメント

		// 使用可能な問題タイプの配列
		private int[]		available_question_types;

		// 各問題タイプごとの単語の数
		private int[]		words_count;

		// 各問題タイプごとの問題の数
		private int[]		questions_count;

		// カウント再計算が必要かフラグ
		private bool		recalc_words_count_required;
		/// <summary>
		/// Set by the constructor and the range setters, and cleared by CalcWordsCount and
		/// CalcQuestionsCount only after their query completes.
		/// </summary>
		private bool		recalc_questions_count_required;
		
		/// <summary>
		/// Opened by SetDebug; while it is non-null, Trace writes to it each SQL string the
		/// database reports.
		/// </summary>
		private StreamWriter debug_stream;			// デバッグログファイル用ストリーム

		/// <summary>
		/// トレース用(デバッグ用)
		/// </summary>
		/// <param name="query">SQL文を渡す</param>
		private void Trace(string query)
		{
			// After UnsetDebug the handler stays registered with the database, so this null check
			// is what stops further writes.
			if (debug_stream != null)
				debug_stream.WriteLine(query);
		}

		/// <summary>
		/// データベースの状態をチェックする
		/// </summary>
		private bool CheckDb()
		{
			// Throws when the connection is closed, so whenever it returns, it returns true.
			if(!db.IsOpen())
			{
				throw new TestSysException("問題データベースがオープンされていません。");
			}

			return true;
		}

		/// <summary>
		/// プリペアードステートメントを初期化する
		/// </summary>
		private void InitQueries()
		{
			// 1件登録用は AddQuestion が初回に用意するので、新しい接続で作り直させる
			add_query_stmt = null;

			// 問題を1問取得
			string query = "SELECT word, page, number, level, type, question, "
				+ " choice1, choice2, choice3, choice4, answer, word_number "
				+ " FROM questions "
				+ " WHERE (page>=@PAGE_BEGIN AND page<=@PAGE_END) "
				+ "   AND (level>=@MIN_LEVEL AND level<=@MAX_LEVEL) "
				+ "   AND type=@TYPE "
				+ " ORDER BY page, number";

			// The selection sorts by page, then number, the same order as Question.CompareTo, so
			// GetQuestions returns an already sorted list. A Prepare failure is rethrown at once,
			// and the statements after it are not prepared in that call.
			try
			{
				get_query_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// 問題数取得
			query = "SELECT type, count(id) AS count FROM questions "
				+ " WHERE (page>=@PAGE_BEGIN AND page<=@PAGE_END) "
				+ "   AND (level>=@MIN_LEVEL AND level<=@MAX_LEVEL) "
				+ " GROUP BY type";

			// Groups by type, so one execution yields counts for every type at once; that is why
			// changing QType needs no recount.
			try
			{
				count_query_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// 単語数取得
			query = "SELECT type, count(DISTINCT word) AS count "
			   + " FROM questions "
			   + "   WHERE (page>=@PAGE_BEGIN AND page<=@PAGE_END) "
			   + "     AND (level>=@MIN_LEVEL AND level<=@MAX_LEVEL) "
			   + "   GROUP BY type";

			// DISTINCT word counts a word once per type, even if it has several questions there.
			try
			{
				count_words_query_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// 全単語数取得
			query = "SELECT count(DISTINCT word) AS count "
			   + " FROM questions "
			   + "   WHERE (page>=@PAGE_BEGIN AND page<=@PAGE_END) "
			   + "     AND (level>=@MIN_LEVEL AND level<=@MAX_LEVEL)";

			try
			{
				count_allwords_query_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// 同じ問題文があるかチェック
			query = "SELECT count(id) > 0 "
				+ " FROM questions "
				+ "   WHERE question=@QUESTION AND type=@TYPE";

			try
			{
				// count(id) > 0 makes the result a single row holding 0 or 1.
				is_exist_same_statement_question_query_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// 英単語で削除
			query = "DELETE FROM questions "
				+ " WHERE word=@WORD AND type=@TYPE";

			try
			{
				// Removes every row with the given word and type, whatever its page or level.
				delete_by_word_query_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// ステートメントで取得
			query = "SELECT word, page, number, level, type, question, "
				+ " choice1, choice2, choice3, choice4, answer, word_number "
				+ " FROM questions "
				+ " WHERE word=@WORD AND question=@QUESTION AND type=@TYPE";

			try
			{
				get_by_statement_stmt = db.Prepare(query);
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// 問題の数ごとに英単語の数を計算し、words_countに結果を突っ込む
		/// </summary>
		private void CalcWordsCount()
		{
			// 配列クリア
			Array.Clear(words_count, 0, words_count.Length);

			// The array was cleared first, so a type absent from this result reads 0 instead of an
			// old count. Each row stores its count at the index equal to its type value, so types
			// must stay within 0 to 30 of the 31 slots. Rows (1, 120) and (3, 45) give
			// words_count[1] = 120, words_count[3] = 45 and zero elsewhere.
			try
			{
				count_words_query_stmt.Reset();
				count_words_query_stmt.Bind("@PAGE_BEGIN", page_begin);
				count_words_query_stmt.Bind("@PAGE_END", page_end);
				count_words_query_stmt.Bind("@MIN_LEVEL", min_level);
				count_words_query_stmt.Bind("@MAX_LEVEL", max_level);

				int typekey = 0;
				while (count_words_query_stmt.Step() == StepResult.srRow)
				{
					typekey = count_words_query_stmt.GetColumnAsInt("type");
					words_count[typekey] = count_words_query_stmt.GetColumnAsInt("count");
				}
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			// Reached only if the query succeeded; after an exception the flag stays set and the
			// next CountWords or CountWordsIgnoreType retries.
			recalc_words_count_required = false;
		}

		/// <summary>
		/// 問題の数ごとに問題の数を計算し、questions_countに結果を突っ込む
		/// </summary>
		private void CalcQuestionsCount()
		{
			// 配列クリア
			Array.Clear(questions_count, 0, questions_count.Length);

			try
			{
				// Same procedure as CalcWordsCount, counting rows instead of distinct words.
				count_query_stmt.Reset();
				count_query_stmt.Bind("@PAGE_BEGIN", page_begin);
				count_query_stmt.Bind("@PAGE_END", page_end);
				count_query_stmt.Bind("@MIN_LEVEL", min_level);
				count_query_stmt.Bind("@MAX_LEVEL", max_level);

				int typekey = 0;
				while (count_query_stmt.Step() == StepResult.srRow)
				{
					typekey = count_query_stmt.GetColumnAsInt("type");
					questions_count[typekey] = count_query_stmt.GetColumnAsInt("count");
				}
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			recalc_questions_count_required = false;
		}

		/// <summary>
		/// 文字列を復号します。
		/// </summary>
		/// <param name="src">暗号化された文字列</param>
		/// <returns>復号された文字列</returns>
		string DecryptString(byte[] src)
		{
			// An empty blob gives an empty string without calling crypt, matching EncryptString,
			// which stores empty text as a zero-length blob, so "" round-trips to "".
			string result = "";
			if (src.Length > 0)
			{
				result = crypt.DecryptString(src);
			}
			return result;
		}

		/// <summary>
		/// 文字列を暗号化します
		/// </summary>
		/// <param name="src">暗号化する文字列</param>
		/// <returns>暗号化された文字列</returns>
		byte[] EncryptString(string src)
		{
			byte[] result;
			if (src.Length > 0)
			{
				result = crypt.EncryptString(src);
			}
			else
			{
				result = new byte[0];
			}

			return result;
		}


		#region パブリックメソッド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TestDataDb()
		{
			System.Security.Cryptography.RijndaelManaged rm = new System.Security.Cryptography.RijndaelManaged();
			rm.Key = key;
			rm.IV = iv;
			this.crypt = new Crypt(rm);

			// メンバー初期化
			first_page = last_page = 0;
			page_begin = page_end = 0;
			min_level = max_level = 0;
			type = QuestionType.None;

			// カウントが初期時ゼロなので、再計算フラグを立てておく
			this.recalc_words_count_required = true;
			this.recalc_questions_count_required = true;

			// 配列初期化
			words_count = new int[31];
			Array.Clear(words_count, 0, words_count.Length);
			questions_count = new int[31];
			Array.Clear(questions_count, 0, questions_count.Length);

			// Created but not opened; no query method works until Open or CreateNewDb has prepared
			// the statements.
			db = new Database();
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~TestDataDb()
		{
			Dispose(false);
		}

		/// <summary>
		/// データベースを排他オープンする
		/// </summary>
		/// <param name="filename">開くファイル名</param>
		public void Open(string filename)
		{
			try
			{
				// Cleared before opening, so a failed Open does not leave the previous file's type
				// list behind.
				available_question_types = null;
				// Order matters: the connection must be open before InitQueries prepares against
				// it, and the type list and page range are then read from the same file.
				db.Open(filename);
				InitQueries();

				//
				// 使用可能な問題タイプを取得する
				//

				string query = "SELECT DISTINCT type FROM questions "
					+ " ORDER BY type";

				Statement stmt = db.Prepare(query);
				StepResult ret = stmt.Step();

				// 使用可能な問題のタイプを取得する
				List<int> qtype_list = new List<int>();
				while (ret == StepResult.srRow)
				{
					qtype_list.Add(stmt.GetColumnAsInt("type"));

					// ステートメントを次の行へ
					ret = stmt.Step();
				}

				available_question_types = qtype_list.ToArray();
				if (available_question_types == null)
				{
					// 取得できないということはありえない
					throw new TestSysException("使用可能な問題タイプが登録されていません。");
				}

				//
				// 出題可能なページを取得
				//
				query = "SELECT max(page), min(page) FROM questions";
				stmt = db.Prepare(query);
				// last_page takes column 0 (max) and first_page takes column 1 (min), following
				// the column order of the query.
				if (stmt.Step() == StepResult.srRow)
				{
					last_page = stmt.GetColumnAsInt(0);
					first_page = stmt.GetColumnAsInt(1);
				}
				else
				{
					// 取得できないということはありえない
					throw new TestSysException("出題可能なページ範囲の取得に失敗しました。");
				}
			}
			catch (DatabaseException ex)
			{
				// Only DatabaseException is rewrapped; a TestSysException raised above passes
				// through unchanged.
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// データベースをクローズする
		/// </summary>
		public void Close()
		{
			// Prepared statements are left as they are; calling Open again prepares fresh ones.
			if (db.IsOpen())
			{
				db.Close();
			}
		}

		/// <summary>
		/// 新規データベースを作る
		/// </summary>
		/// <param name="filename">作成するファイル名</param>
		public void CreateNewDb(string filename)
		{
			// Refuses to run over an open connection instead of replacing it.
			if (db.IsOpen())
			{
				throw new TestSysException("すでにデータベースが開かれています。");
			}

			//
			// 既にあれば削除する
			//
			if (File.Exists(filename))
			{
				// Any existing file at that path is deleted, with all its questions, before the
				// new one is created. File.Delete and db.Open sit outside the try, so their
				// exceptions reach the caller unwrapped.
				File.Delete(filename);
			}

			//
			// ファイルを新規作成してテーブルを作る
			//
			db.Open(filename);

			// id is an INTEGER PRIMARY KEY that the insert leaves out, so the database assigns it.
			// Apart from word_number, the choice columns are the only nullable ones.
			string query = "CREATE TABLE questions (id INTEGER PRIMARY KEY,"
				+ "\tword TEXT NOT NULL,"
				+ "\tpage INTEGER NOT NULL,"
				+ "\tnumber INTEGER NOT NULL,"
				+ "\tlevel INTEGER NOT NULL DEFAULT 0,"	// 0なら簡単、1なら難しい
				+ "\ttype INTEGER NOT NULL,"			// 問題の型
				+ "\tquestion TEXT NOT NULL,"
				+ "\tchoice1 TEXT,"
				+ "\tchoice2 TEXT,"
				+ "\tchoice3 TEXT,"
				+ "\tchoice4 TEXT,"
				+ "\tanswer TEXT NOT NULL,"
				+ "  word_number INTEGER);";

			try
			{
				// InitQueries must follow the table creation, because the statements it prepares
				// refer to the questions table. first_page, last_page and the type list are not
				// set here.
				db.Exec(query);

				// テーブルを作成した後なので、あらためて初期化する
				InitQueries();
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// 問題を1件追加する
		/// </summary>
		/// <param name="q">追加する問題オブジェクト</param>
		public void AddQuestion(Question q)
		{
			string[] choice_names = new string[] { "@CHOICE1", "@CHOICE2", "@CHOICE3", "@CHOICE4" };

			// オープンされてない場合はエラー
			if (!db.IsOpen())
				throw new TestSysException("問題データベースがオープンされていません。");

			try
			{
				if (add_query_stmt == null)
				{
					// 1データを追加するプリペアードステートメント
					string query = "INSERT INTO questions(word, page, number, level, type, "
						+ " question, choice1, choice2, choice3, choice4, answer, word_number) "
						+ " VALUES(@WORD, @PAGE, @NUMBER, @LEVEL, @TYPE, @QUESTION, "
						+ "   @CHOICE1, @CHOICE2, @CHOICE3, @CHOICE4, @ANSWER, @WORD_NUMBER)";
					add_query_stmt = db.Prepare(query);
				}

				// The statement is reused for every insert, so it must be reset before it can
				// execute again.
				add_query_stmt.Reset();
				add_query_stmt.Clear();

				add_query_stmt.Bind("@WORD", q.Word);
				add_query_stmt.Bind("@PAGE", q.Page);
				add_query_stmt.Bind("@NUMBER", q.Number);
				add_query_stmt.Bind("@LEVEL", q.Level);
				add_query_stmt.Bind("@TYPE", (int)q.Type);
				// Only the question text is encrypted; word, choices and answer go in as plain
				// text.
				add_query_stmt.Bind("@QUESTION", EncryptString(q.QuestionStatement));
				// Choices always has four entries, the fixed length from Question, so each index
				// lines up with one of the names in choice_names.
				for (int i = 0; i < q.Choices.Length; i++)
				{
					add_query_stmt.Bind(choice_names[i], q.Choices[i]);
				}
				add_query_stmt.Bind("@ANSWER", q.Answer);
				add_query_stmt.Bind("@WORD_NUMBER", q.WordNumber);

				// A busy database becomes a TestSysException; other step results are not examined.
				if (add_query_stmt.Step() == StepResult.srBusy)
				{
					// エラー発生
					throw new TestSysException("データベースビジー");
				}
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// 英単語で削除する
		/// </summary>
		/// <param name="word">英単語</param>
		/// <param name="type">問題タイプ</param>
		public void DeleteQuestionByWord(string word, int type)
		{
			try
			{
				delete_by_word_query_stmt.Reset();
				delete_by_word_query_stmt.Bind("@WORD", word);
				delete_by_word_query_stmt.Bind("@TYPE", type);

				// When no row matches, nothing is deleted and nothing is reported.
				delete_by_word_query_stmt.Step();
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// ステートメントで取得（1件）
		/// </summary>
		/// <param name="type">問題タイプ</param>
		public Question GetQuestionByStatement(string word, string statement, int type)
		{
			Question q = null;

			try
			{
				get_by_statement_stmt.Reset();
				get_by_statement_stmt.Bind("@WORD", word);
				// The column holds encrypted bytes, so the text is encrypted before binding. A
				// match needs the same text to encrypt to the same bytes as when it was stored.
				get_by_statement_stmt.Bind("@QUESTION", EncryptString(statement));
				get_by_statement_stmt.Bind("@TYPE", type);

				// Returns null when nothing matches; if several rows match, only the first is
				// read.
				if (get_by_statement_stmt.Step() == StepResult.srRow)
				{
					// 取得できた
					q = new Question();
					q.Word = get_by_statement_stmt.GetColumnAsString("word");
					// The Page, Level and WordNumber setters drop out-of-range values, so a stored
					// page of 0 or a level of 2 leaves the constructor's 0.
					q.Page = get_by_statement_stmt.GetColumnAsInt("page");
					q.Number = get_by_statement_stmt.GetColumnAsInt("number");
					q.Level = get_by_statement_stmt.GetColumnAsInt("level");
					q.Type = (QuestionType)get_by_statement_stmt.GetColumnAsInt("type");
					q.QuestionStatement = DecryptString(get_by_statement_stmt.GetColumnAsBlob("question"));

					// 選択肢は特殊
					string tmp = get_by_statement_stmt.GetColumnAsString("choice1");
					// Empty choices are skipped and later ones shift left: choice1 "a", choice2
					// empty, choice3 "c" and choice4 "d" give Choices {"a", "c", "d", ""}. An
					// empty choice1 skips all four.
					if (!String.IsNullOrEmpty(tmp))
					{
						q.Choices[0] = tmp;
						int idx = 1;
						tmp = get_by_statement_stmt.GetColumnAsString("choice2");
						if (!String.IsNullOrEmpty(tmp))
						{
							q.Choices[1] = tmp;
							idx = 2;
						}
						tmp = get_by_statement_stmt.GetColumnAsString("choice3");
						if (!String.IsNullOrEmpty(tmp))
						{
							q.Choices[idx] = tmp;
							idx++;
						}
						tmp = get_by_statement_stmt.GetColumnAsString("choice4");
						if (!String.IsNullOrEmpty(tmp))
						{
							q.Choices[idx] = tmp;
						}
					}

					q.Answer = get_by_statement_stmt.GetColumnAsString("answer");
					q.WordNumber = get_by_statement_stmt.GetColumnAsInt("word_number");
				}
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			return q;
		}

		/// <summary>
		/// 現在の出題範囲の問題数を数える
		/// </summary>
		/// <returns>現在の出題範囲の問題数</returns>
		public int CountQuestions()
		{
			// 再カウントが必要か確認する
			if (recalc_questions_count_required)
				CalcQuestionsCount();

			// 計算された配列から出力
			return questions_count[(int)type];
		}

		/// <summary>
		/// 現在設定中の問題タイプ、範囲設定で問題を出力する
		/// </summary>
		/// <returns>問題のリスト</returns>
		public List<Question> GetQuestions()
		{
			Question q;
			string choice_tmp;
			int choice_idx;

			// An empty list, not null, comes back when no row matches the range and type.
			List<Question> questions = new List<Question>();

			try
			{
				get_query_stmt.Reset();
				get_query_stmt.Bind("@PAGE_BEGIN", this.page_begin);
				get_query_stmt.Bind("@PAGE_END", this.page_end);
				get_query_stmt.Bind("@MIN_LEVEL", this.min_level);
				get_query_stmt.Bind("@MAX_LEVEL", this.max_level);
				get_query_stmt.Bind("@TYPE", (int)this.type);

				// Rows arrive in page, number order, and each is mapped and its choices compacted
				// exactly as in GetQuestionByStatement.
				StepResult ret = get_query_stmt.Step();
				while (ret == StepResult.srRow)
				{
					q = new Question();

					q.Word = get_query_stmt.GetColumnAsString("word");
					q.Page = get_query_stmt.GetColumnAsInt("page");
					q.Number = get_query_stmt.GetColumnAsInt("number");
					q.Level = get_query_stmt.GetColumnAsInt("level");
					q.Type = (QuestionType)get_query_stmt.GetColumnAsInt("type");
					q.QuestionStatement = DecryptString(get_query_stmt.GetColumnAsBlob("question"));

					// 選択肢は特殊
					choice_tmp = get_query_stmt.GetColumnAsString("choice1");
					if (!String.IsNullOrEmpty(choice_tmp))
					{
						q.Choices[0] = choice_tmp;
						choice_idx = 1;
						choice_tmp = get_query_stmt.GetColumnAsString("choice2");
						if (!String.IsNullOrEmpty(choice_tmp))
						{
							q.Choices[1] = choice_tmp;
							choice_idx = 2;
						}
						choice_tmp = get_query_stmt.GetColumnAsString("choice3");
						if (!String.IsNullOrEmpty(choice_tmp))
						{
							q.Choices[choice_idx] = choice_tmp;
							choice_idx++;
						}
						choice_tmp = get_query_stmt.GetColumnAsString("choice4");
						if (!String.IsNullOrEmpty(choice_tmp))
						{
							q.Choices[choice_idx] = choice_tmp;
						}
					}

					q.Answer = get_query_stmt.GetColumnAsString("answer");
					q.WordNumber = get_query_stmt.GetColumnAsInt("word_number");

					// 格納
					questions.Add(q);

					// 次へ
					ret = get_query_stmt.Step();
				}
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			return questions;
		}

		/// <summary>
		/// 現在の出題範囲の単語数を数える
		/// </summary>
		/// <returns>問題タイプに対する単語数</returns>
		public int CountWords()
		{
			// 再カウントが必要か確認する
			if (recalc_words_count_required)
				CalcWordsCount();

			// 計算された配列から出力
			return words_count[(int)type];
		}

		/// <summary>
		/// 現在の出題範囲の単語数を数える（問題タイプを無視する）
		/// </summary>
		/// <returns>問題タイプに対する単語数</returns>
		public int CountWordsIgnoreType()
		{
			// Sums the per-type distinct counts, so a word with questions under two types counts
			// twice: "apple" under types 1 and 2 adds 2.
			int total = 0;

			// 再カウントが必要か確認する
			if (recalc_words_count_required)
				CalcWordsCount();

			// 配列の各要素を足し合わせる
			foreach (int item in words_count)
				total += item;

			return total;
		}

		/// <summary>
		/// 問題テーブルに、同じ問題文の問題があるか判定する
		/// </summary>
		/// <param name="q">問題オブジェクト</param>
		/// <returns>あればtrue、なければfalse</returns>
		public bool IsExistSameStatementQuestion(Question q)
		{
			bool exist = false;

			try
			{
				is_exist_same_statement_question_query_stmt.Reset();
				// Matches on encrypted text and type only; the word is not compared.
				is_exist_same_statement_question_query_stmt.Bind("@QUESTION", EncryptString(q.QuestionStatement));
				is_exist_same_statement_question_query_stmt.Bind("@TYPE", (int)q.Type);

				// 絶対この結果セットは1行
				if (is_exist_same_statement_question_query_stmt.Step() == StepResult.srRow)
				{
					exist = is_exist_same_statement_question_query_stmt.GetColumnAsInt(0) != 0;
				}
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}

			return exist;
		}

		/// <summary>
		/// トランザクション
		/// </summary>
		public void BeginTransaction()
		{
			try
			{
				// These transaction wrappers only convert DatabaseException into TestSysException.
				db.BeginTransaction();
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// コミット
		/// </summary>
		public void CommitTransaction()
		{
			try
			{
				db.CommitTransaction();
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// ロールバック
		/// </summary>
		public void RollbackTransaction()
		{
			try
			{
				db.RollbackTransaction();
			}
			catch (DatabaseException ex)
			{
				throw new TestSysException(ex.Message);
			}
		}

		/// <summary>
		/// デバッグログを有効にする時に呼び出す
		/// </summary>
		/// <param name="filename">デバッグログのファイル名</param>
		public void SetDebug(string filename)
		{
			// File.CreateText creates or overwrites the log file, and each call registers another
			// trace handler with the database.
			debug_stream = File.CreateText(filename);

			// トレースハンドラを追加
			db.AddTraceHandler(new TraceHandler(this.Trace));
		}

		/// <summary>
		/// デバッグログストリームをクローズする
		/// </summary>
		public void UnsetDebug()
		{
			if (debug_stream != null)
			{
				debug_stream.Close();
				debug_stream.Dispose();

				debug_stream = null;
			}
		}

		/// <summary>
		/// テーブルの最適化
		/// </summary>
		public void AnalyzeDB()
		{
			// Exec runs outside a try, so a DatabaseException here is not rewrapped.
			if( db != null )
				db.Exec("ANALYZE");
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 出題ページのスコープ開始プロパティ
		/// </summary>
		public int PageBegin
		{
			get { return page_begin; }
			set
			{
				// ページ番号は正の数でないといけない
				if (value > 0)
				{
					// Non-positive values are ignored. The value is not checked against page_end
					// or the file's page range, and a begin after the end simply matches no rows.
					page_begin = value;
					// カウンター再計算フラグ
					recalc_words_count_required = true;
					recalc_questions_count_required = true;
				}
			}
		}

		/// <summary>
		/// 出題ページのスコープ終了プロパティ
		/// </summary>
		public int PageEnd
		{
			get { return page_end; }
			set
			{
				// ページ番号は正の数でないといけない
				if (value > 0)
				{
					page_end = value;
					// カウンター再計算フラグ
					recalc_words_count_required = true;
					recalc_questions_count_required = true;
				}
			}
		}

		/// <summary>
		/// 出題最小レベルのスコープ開始プロパティ
		/// </summary>
		public int MinLevel
		{
			get { return min_level; }
			set
			{
				// minがmaxより小さいかは特に確認しない
				min_level = value;
				// カウンター再計算フラグ
				recalc_words_count_required = true;
				recalc_questions_count_required = true;
			}
		}

		/// <summary>
		/// 出題最大レベルのスコープ終了プロパティ
		/// </summary>
		public int MaxLevel
		{
			get { return max_level; }
			set
			{
				max_level = value;

				// カウンター再計算フラグ
				recalc_words_count_required = true;
				recalc_questions_count_required = true;
			}
		}

		/// <summary>
		/// 問題のタイプの選択プロパティ
		/// </summary>
		public QuestionType QType
		{
			get { return type; }
			set
			{
				// No recount flag is needed: the cached arrays already hold counts for every type,
				// and this only selects the slot.
				type = value;
			}
		}

		/// <summary>
		/// 現在使用可能な問題タイプを配列で取得する
		/// </summary>
		public int[] AvailableQuestionTypes
		{
			// Returns the internal array, which is null before Open and after a failed one.
			get { return available_question_types; }
		}

		/// <summary>
		/// 選択可能な一番最初のページ
		/// </summary>
		public int FirstPage
		{
			get { return first_page; }
		}

		/// <summary>
		/// 選択可能な一番最後のページ
		/// </summary>
		public int LastPage
		{
			get { return last_page; }
		}

		#endregion

		#region IDisposable に関するメンバー

		//閉じる
		protected virtual void Dispose(bool disposing)
		{
			// Both paths close the connection and the debug log in the same way.
			if (!disposing)
			{
				ReleaseOnFinalize();
			}
			else
			{
				ReleaseOnDispose();
			}
		}
		void ReleaseOnFinalize()
		{
			if (db.IsOpen())
			{

				db.Close();
			}

			if (this.debug_stream != null)
			{
				this.debug_stream.Close();
			}
		}
		void ReleaseOnDispose()
		{
			if (db.IsOpen())
			{

				db.Close();
			}

			if (this.debug_stream != null)
			{
				this.debug_stream.Close();
			}
		}
		public void Dispose()
		{
			// SuppressFinalize after the release keeps the finalizer from running it a second
			// time.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
