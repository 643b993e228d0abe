/*
 * Holds a user's test and printing preferences and persists them in the current user's registry,
 * one subkey per book title appended to a fixed base path. The constructor sets defaults, and
 * BookTitle must be set before Load or Save, which both throw when it is null. Load replaces a
 * field only when its value exists with the expected registry kind and otherwise keeps the current
 * value, while Save writes every field. The Reg helpers convert between fields and typed registry
 * values, and all failures surface as TestSysException through MakeError.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TestSysE
{
	public class UserOptions
	{
		const string REG_KEY_BASE_NAME = @"Software\MellaDex\TestSysE\";
		const string TEST_LABEL_NAME = "TestName";
		const string TEST_COUNT_NAME = "TestCount";
		const string PAGE_SIZE_NAME = "PageSize";
		const string FONT_SIZE_NAME = "FontSize";
		const string PRINT_ANSWER_NAME ="PrintAnswer";
		const string PRINT_PAGE_RANGE_NAME ="PrintPageRange";
		const string PRINT_PAGE_NUMBER_NAME = "PrintPageNumber";
		const string PRINT_BOOK_TITLE_NAME = "PrintBookTitle";
		const string PRINT_TEST_COUNT_NAME = "PrintTestCount";
		const string LINES_COUNT_NAME = "LinesCount";
		const string PAGE_BEGIN_NAME = "PageBegin";
		const string PAGE_END_NAME = "PageEnd";
		const string QUESTION_COUNTS_BASE_NAME = "QuestionCounts";
		const string DIFFICULTY_NAME = "Difficulty";
		const string SHOW_SETUP_NAME = "ShowSetup";
		const string WINDOW_HEIGHT_NAME = "WindowHeight";
		const string WINDOW_WIDTH_NAME = "WindowWidth";
		const string PREV_DATA_FOLDER_NAME = "PrevDataFolder";
		const string SHOW_WORD_NUMBER_NAME = "ShowWordNumber";
		const string SHOW_QUESTION_PAGE_NUMBER_NAME = "ShowQuestionPageNumber";

		/// <summary>
		/// These limits are enforced by the LinesCount, Difficulty and window-size setters only;
		/// Load assigns fields directly and does not apply them.
		/// </summary>
		const int MAX_LINES_COUNT = 100;
		const int MIN_DIFFICULTY = 0;
		const int MAX_DIFFICULTY = 100;

		const int MIN_WINDOW_SIZE = 50;
		const int MAX_WINDOW_SIZE = 5000;
		string book_title;
		string test_label;
		int test_count;
		PageSize page_size;
		float font_size;
		bool print_answer;
		bool print_page_range;
		bool print_page_number;
		bool print_book_title;
		bool print_test_count;
		int lines_count;
		int page_begin;
		int page_end;
		int[] question_counts;
		int difficulty;
		bool show_setup;
		int window_height;
		int window_width;
		string prev_data_folder;
		bool show_word_number;
		bool show_question_page_number;

		/// <summary>
		/// Prefixes every message with a fixed user-settings tag; callers throw the returned
		/// exception themselves.
		/// </summary>
		private TestSysException MakeError( string message )
		{
			return new TestSysException( "[ユーザー設定エラー] " + message );
		}

		/// <summary>
		/// Returns default_value when the value is missing (GetValueKind throws IOException for an
		/// unknown name, which is swallowed) or is stored with another kind, e.g. a DWORD under a
		/// string name.
		/// </summary>
		private string RegGetString( RegistryKey regkey, string name, string default_value )
		{
			string s = default_value;
			try
			{
				if ( RegistryValueKind.String == regkey.GetValueKind( name ) )
				{
					s = (string)regkey.GetValue( name, default_value );
				}
			}
			catch ( IOException )
			{
			}

			return s;
		}

		/// <summary>
		/// Uses the same fallback rules as RegGetString but accepts only DWORD values.
		/// </summary>
		private int RegGetInteger( RegistryKey regkey, string name, int default_value )
		{
			int i = default_value;

			try
			{
				if ( RegistryValueKind.DWord == regkey.GetValueKind( name ) )
				{
					i = (int)regkey.GetValue( name, default_value );
				}
			}
			catch ( IOException )
			{
			}

			return i;
		}

		/// <summary>
		/// Booleans are stored as DWORDs, and any nonzero number reads as true, e.g. 2 gives true
		/// and 0 gives false.
		/// </summary>
		private bool RegGetBoolean( RegistryKey regkey, string name, bool default_value )
		{
			bool b = default_value;

			try
			{
				if ( RegistryValueKind.DWord == regkey.GetValueKind( name ) )
				{
					int i = RegGetInteger( regkey, name, default_value ? 1 : 0 );
					b = i != 0;
				}
			}
			catch ( IOException )
			{
			}

			return b;
		}

		private void RegSetString( RegistryKey regkey, string name, string value )
		{
			regkey.SetValue( name, value, RegistryValueKind.String );
		}
		private void RegSetInteger( RegistryKey regkey, string name, int value )
		{
			regkey.SetValue( name, value, RegistryValueKind.DWord );
		}
		/// <summary>
		/// The bool is written as a DWORD so that RegGetBoolean can read it back.
		/// </summary>
		private void RegSetBoolean( RegistryKey regkey, string name, bool value )
		{
			regkey.SetValue( name, value, RegistryValueKind.DWord );
		}

		/// <summary>
		/// Builds per-slot value names such as "QuestionCounts3" for i = 3.
		/// </summary>
		private string GetQuestionCountRegName( int i )
		{
			return string.Format( "{0}{1}", QUESTION_COUNTS_BASE_NAME, i );
		}

		public UserOptions()
		{
			test_count = 1;
			page_size = PageSize.psA4;
			font_size = 10.5f;
			print_answer = true;
			print_page_range = true;
			print_page_number = true;
			print_book_title = true;
			print_test_count = true;
			lines_count = 45;
			page_begin = 0;
			page_end = 0;
			difficulty = 0;
			show_setup = true;
			// Window sizes start at 0, below the setters' minimum of 50, and stay 0 unless a
			// positive size is loaded or set.
			window_height = 0;
			window_width = 0;
			show_word_number = false;
			show_question_page_number = false;
			test_label = "確認テスト";
			// 31 slots, the same count as the question arrays in GlobalOptions.
			question_counts = new int[31];
			// Defaults to the user's Documents folder.
			prev_data_folder = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
		}

		/// <summary>
		/// ユーザー設定を読み込む
		/// </summary>
		public void Load()
		{
			RegistryKey regkey = null;

			int i;

			// The subkey depends on the title, so each book keeps its own settings.
			string title = BookTitle;
			if ( title == null )
			{
				throw MakeError( "書名が設定されていません。(Load)" );
			}
			string subKeyName = REG_KEY_BASE_NAME + title;

			string str = null;
			try
			{
				// Opened read-only; a missing subkey is not an error and leaves every default in
				// place.
				regkey = Registry.CurrentUser.OpenSubKey( subKeyName, false );
				if ( regkey != null )
				{
					test_label = RegGetString( regkey, TEST_LABEL_NAME, test_label );
					// Loaded values are assigned to fields directly, so the setters' range checks,
					// such as TestCount's minimum of 1 or the LinesCount, PageBegin and PageEnd
					// limits, do not apply.
					test_count = RegGetInteger( regkey, TEST_COUNT_NAME, test_count );
					page_size = (PageSize)RegGetInteger( regkey, PAGE_SIZE_NAME, (int)page_size );
					
					// The font size is stored as text and parsed with the current culture; an
					// empty or unparsable string keeps the previous size.
					str = RegGetString( regkey, FONT_SIZE_NAME, String.Empty );
					try
					{
						font_size = Convert.ToSingle( str );
					}
					catch ( FormatException )
					{
					}

					print_answer = RegGetBoolean( regkey, PRINT_ANSWER_NAME, print_answer );
					print_page_range = RegGetBoolean( regkey, PRINT_PAGE_RANGE_NAME, print_page_range );
					print_page_number = RegGetBoolean( regkey, PRINT_PAGE_NUMBER_NAME, print_page_number );
					print_book_title = RegGetBoolean( regkey, PRINT_BOOK_TITLE_NAME, print_book_title );
					print_test_count = RegGetBoolean( regkey, PRINT_TEST_COUNT_NAME, print_test_count );
					lines_count = RegGetInteger( regkey, LINES_COUNT_NAME, lines_count );
					page_begin = RegGetInteger( regkey, PAGE_BEGIN_NAME, page_begin );
					page_end = RegGetInteger( regkey, PAGE_END_NAME, page_end );
					for ( i = 0; i < question_counts.Length; i ++ )
					{
						// Slots 11 and 12 are always reset to 0 on load, whatever the registry
						// holds, even though Save writes them.
						if ( 11 <= i && i <= 12 )
						{
							question_counts[i] = 0;
						}
						else
						{
							question_counts[i] = RegGetInteger( regkey, GetQuestionCountRegName( i ), question_counts[i] );
						}
					}
					difficulty = RegGetInteger( regkey, DIFFICULTY_NAME, difficulty );
					show_setup = RegGetBoolean( regkey, SHOW_SETUP_NAME, show_setup );

					// -1 marks a value that is not stored. Only positive values replace the
					// current size, so a missing or zero entry keeps the field, and the setters'
					// 50 to 5000 clamp is not applied.
					i = RegGetInteger( regkey, WINDOW_HEIGHT_NAME, -1 );
					if ( 0 < i )
					{
						window_height = i;
					}
					int n = RegGetInteger( regkey, WINDOW_WIDTH_NAME, -1 );
					if ( 0 < n )
					{
						window_width = n;
					}
					prev_data_folder = RegGetString( regkey, PREV_DATA_FOLDER_NAME, prev_data_folder );
					show_word_number = RegGetBoolean( regkey, SHOW_WORD_NUMBER_NAME, show_word_number );
					show_question_page_number = RegGetBoolean( regkey, SHOW_QUESTION_PAGE_NUMBER_NAME, show_question_page_number );
				}
			}
			catch ( Exception e )
			{
				// Fields read before the failure keep their new values.
				str = string.Format( "設定の読み込みに失敗しました。{0}", e.Message );
				throw MakeError( str );
			}
			finally
			{
				// The key is closed on every path, including after an exception.
				if ( regkey != null )
				{
					regkey.Close();
				}
			}
		}

		/// <summary>
		/// ユーザー設定を保存する
		/// </summary>
		public void Save()
		{
			RegistryKey regkey = null;

			String title = BookTitle;
			if ( title == null )
			{
				throw MakeError( "書名が設定されていません。(Save)" );
			}
			string subKeyName = REG_KEY_BASE_NAME + title;

			try
			{
				// Opens the key writable and creates the subkey, along with any missing parent
				// keys, when it is absent.
				regkey = Registry.CurrentUser.OpenSubKey( subKeyName, true );
				if ( regkey == null )
				{
					regkey = Registry.CurrentUser.CreateSubKey( subKeyName );
					if ( regkey == null )
					{
						throw MakeError( string.Format( "レジストリキーのオープンに失敗しました。{0}", subKeyName ) );
					}
				}

				RegSetString( regkey, TEST_LABEL_NAME, test_label );
				RegSetInteger( regkey, TEST_COUNT_NAME, test_count );
				RegSetInteger( regkey, PAGE_SIZE_NAME, (int)page_size );
				// Written with current-culture formatting, which matches the Convert.ToSingle
				// parse in Load.
				RegSetString( regkey, FONT_SIZE_NAME, Convert.ToString( font_size ) );
				RegSetBoolean( regkey, PRINT_ANSWER_NAME, print_answer );
				RegSetBoolean( regkey, PRINT_PAGE_RANGE_NAME, print_page_range );
				RegSetBoolean( regkey, PRINT_PAGE_NUMBER_NAME, print_page_number );
				RegSetBoolean( regkey, PRINT_BOOK_TITLE_NAME, print_book_title );
				RegSetBoolean( regkey, PRINT_TEST_COUNT_NAME, print_test_count );
				RegSetInteger( regkey, LINES_COUNT_NAME, lines_count );
				RegSetInteger( regkey, PAGE_BEGIN_NAME, page_begin );
				RegSetInteger( regkey, PAGE_END_NAME, page_end );

				// All 31 slots are written, including 11 and 12, which Load ignores.
				for ( int i = 0; i < question_counts.Length; i ++ )
				{
					RegSetInteger( regkey, GetQuestionCountRegName( i ), question_counts[i] );
				}
				RegSetInteger( regkey, DIFFICULTY_NAME, difficulty );
				RegSetBoolean( regkey, SHOW_SETUP_NAME, show_setup );
				RegSetInteger( regkey, WINDOW_HEIGHT_NAME, window_height );
				RegSetInteger( regkey, WINDOW_WIDTH_NAME, window_width );
				RegSetString( regkey, PREV_DATA_FOLDER_NAME, prev_data_folder );
				RegSetBoolean( regkey, SHOW_WORD_NUMBER_NAME, show_word_number );
				RegSetBoolean( regkey, SHOW_QUESTION_PAGE_NUMBER_NAME, show_question_page_number );
			}
			catch ( Exception e )
			{
				string s = string.Format( "設定の保存に失敗しました。{0}", e.Message );
				throw MakeError( s );
			}
			finally
			{
				if ( regkey != null )
				{
					regkey.Close();
				}
			}
		}

		/// <summary>
		/// 書名設定
		/// </summary>
		public string BookTitle
		{
			get { return book_title; }
			set { book_title = value; }
		}

		/// <summary>
		/// テスト名設定
		/// </summary>
		public string TestLabel
		{
			get { return test_label; }
			set { test_label = value; }
		}

		/// <summary>
		/// 試験回数
		/// </summary>
		public int TestCount
		{
			get { return test_count; }
			// Zero or negative values become 1, e.g. -3 gives 1.
			set 
			{
				if ( value > 0 )
				{
					test_count = value;
				}
				else
				{
					test_count = 1;
				}
			}
		}

		/// <summary>
		/// 印刷用紙サイズ
		/// </summary>
		public PageSize PrintPageSize
		{
			get { return page_size; }
			set { page_size = value; }
		}

		/// <summary>
		/// フォントサイズ [points]
		/// </summary>
		public float FontSize
		{
			get { return font_size; }
			set{ font_size = value; }
		}

		/// <summary>
		/// 解答を印刷するか
		/// </summary>
		public bool PrintAnswer
		{
			get { return print_answer; }
			set { print_answer = value; }
		}

		/// <summary>
		/// 出題範囲を印刷するか
		/// </summary>
		public bool PrintPageRange
		{
			get { return print_page_range; }
			set { print_page_range = value; }
		}

		/// <summary>
		/// ページ番号を印刷するか
		/// </summary>
		public bool PrintPageNumber
		{
			get { return print_page_number; }
			set { print_page_number = value; }
		}

		/// <summary>
		/// 見出しを印刷するか
		/// </summary>
		public bool PrintBookTitle
		{
			get { return print_book_title; }
			set { print_book_title = value; }
		}

		/// <summary>
		/// テスト回数を印刷するか
		/// </summary>
		public bool PrintTestCount
		{
			get { return print_test_count; }
			set { print_test_count = value; }
		}

		/// <summary>
		/// 本文の行数
		/// </summary>
		public int LinesCount
		{
			get { return lines_count; }
			set 
			{
				// Out-of-range values are ignored.
				if ( 1 <= value && value <= MAX_LINES_COUNT )
				{
					lines_count = value;
				}
			}
		}

		/// <summary>
		/// 出題開始ページ番号
		/// </summary>
		public int PageBegin
		{
			get { return page_begin; }
			set 
			{
				// Zero or negative values are ignored, so once a page is set this setter cannot
				// return it to 0, though Load can; begin and end are not checked against each
				// other.
				if ( value > 0 )
				{
					page_begin = value;
				}
			}
		}

		/// <summary>
		/// 出題終了ページ番号
		/// </summary>
		public int PageEnd
		{
			get { return page_end; }
			set 
			{
				if ( value > 0 )
				{
					page_end = value;
				}
			}
		}

		/// <summary>
		/// Out-of-range indices read as 0 and writes to them are ignored; IndexerName makes the
		/// indexer's property name QuestionsCount.
		/// </summary>
		[IndexerName( "QuestionsCount" )]
		public int this[ int i ]
		{
			get 
			{
				if ( 0 <= i && i < question_counts.Length )
				{
					return question_counts[i];
				}

				return 0;
			}
			set 
			{
				if ( 0 <= i && i < question_counts.Length )
				{
					question_counts[i] = value;
				}
			}
		}

		/// <summary>
		/// 難易度
		/// </summary>
		public int Difficulty
		{
			get { return difficulty; }
			set 
			{
				// Accepts 0 to 100 inclusive, and other values leave the previous difficulty.
				if ( MIN_DIFFICULTY <= value && value <= MAX_DIFFICULTY )
				{
					difficulty = value;
				}
			}
		}

		public bool ShowSetup
		{
			get { return show_setup; }
			set { show_setup = value; }
		}

		public int WindowHeight
		{
			get { return window_height; }
			set
			{
				// Clamps into 50 to 5000, e.g. 20 gives 50, 6000 gives 5000, and 800 stays 800.
				window_height = System.Math.Min( MAX_WINDOW_SIZE, System.Math.Max( MIN_WINDOW_SIZE, value ) );
			}
		}

		public int WindowWidth
		{
			get { return window_width; }
			set
			{
				// Uses the same clamp as WindowHeight.
				window_width = System.Math.Min( MAX_WINDOW_SIZE, System.Math.Max( MIN_WINDOW_SIZE, value ) );
			}
		}

		/// <summary>
		/// 最後に使用したシナリオファイルのフォルダパス名
		/// </summary>
		public string PrevDataFolder
		{
			get { return prev_data_folder; }
			set { prev_data_folder= value; }
		}

		public bool ShowWordNumber
		{
			get { return show_word_number; }
			set { show_word_number = value; }
		}

		public bool ShowQuestionPageNumber
		{
			get { return show_question_page_number; }
			set { show_question_page_number = value; }
		}
	}
}
