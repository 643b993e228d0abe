/*
 * Reads a book's scenario settings from an XML file into read-only values: the title, the book
 * type, two display flags, and up to 31 question-type labels with their statement texts. Load
 * walks the root element's direct children and passes each recognized element to a Parse method,
 * which writes the matching field. Unrecognized elements are skipped, and fields keep the
 * constructor's defaults unless Load sets them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml;

namespace TestSysE
{
	public class GlobalOptions
	{
		string book_title;
		string[] question_statements;
		string[] question_labels;
		BookType book_type;
		bool word_number_enabled;
		bool question_page_number_enabled;

		/// <summary>
		/// Returns the value of the first text child only, or "" when there is none; e.g.
		/// &lt;title&gt;Ab&lt;br/&gt;Cd&lt;/title&gt; yields "Ab".
		/// </summary>
		private string GetXmlText( XmlElement ele )
		{
			string s = "";

			foreach ( XmlNode n in ele.ChildNodes )
			{
				if ( n.NodeType == XmlNodeType.Text )
				{
					s = n.Value;
					break;
				}
			}

			return s;
		}

		private void ParseTitle( XmlElement ele )
		{
			book_title = GetXmlText( ele );
		}

		/// <summary>
		/// Only the exact value "phrase" selects the phrase type, and any other value gives the
		/// normal type. The type attribute must exist, otherwise the lookup fails and Load reports
		/// the error.
		/// </summary>
		private void ParseBookType( XmlElement ele )
		{
			if ( ele.Attributes["type"].Value == "phrase" )
			{
				book_type = BookType.btPhrase;
			}
			else
			{
				book_type = BookType.btNormal;
			}
		}

		/// <summary>
		/// Any value other than "0" turns the flag on; "0" leaves it as it was rather than clearing
		/// it.
		/// </summary>
		private void ParseWordNumberEnabled( XmlElement ele )
		{
			if ( ele.Attributes["enabled"].Value != "0" )
			{
				word_number_enabled = true;
			}
		}

		private void ParseQuestionPageNumberEnabled( XmlElement ele )
		{
			if ( ele.Attributes["enabled"].Value != "0" )
			{
				question_page_number_enabled = true;
			}
		}

		private void ParseQuestionTypes( XmlElement ele )
		{
			foreach ( XmlNode n in ele.ChildNodes )
			{
				if ( n.Name == "question-type" )
				{
					ParseQuestionType( (XmlElement)n );
				}
			}
		}

		/// <summary>
		/// The index attribute selects the slot in both arrays, 0 when absent, and must lie in 0 to
		/// 30 for the 31-element arrays; an index outside that range throws and Load wraps the
		/// error. A label is required, and when several statement children exist the last one wins.
		/// </summary>
		private void ParseQuestionType( XmlElement ele )
		{
			int i = 0;
			XmlAttribute a = ele.Attributes["index"];

			try
			{
				if ( a != null )
				{
					i = Convert.ToInt32( a.Value );
				}

				XmlAttribute la = ele.Attributes["label"];
				if ( la == null )
				{
					throw new ApplicationException( string.Format( "問題タイプラベルが設定されていません。{0}", i ) );
				}
				question_labels[i] = la.Value;

				foreach ( XmlNode n in ele.ChildNodes )
				{
					if ( n.Name == "statement" )
					{
						question_statements[i] = GetXmlText( (XmlElement)n );
					}
				}
			}
			catch ( FormatException )
			{
				// A non-numeric index is rethrown with the raw attribute text; a number too large
				// for int raises OverflowException instead, which only Load's catch handles.
				throw new ApplicationException( string.Format( "問題インデックスは数字でなければなりません。{0}", a.Value ) ); 
			}
		}

		public GlobalOptions()
		{
			book_type = BookType.btNormal;
			word_number_enabled = false;
			question_page_number_enabled = false;
			book_title = "";
			// Both arrays have 31 fixed slots, and entries the file never sets stay null.
			question_statements = new String[31];
			question_labels = new String[31];
		}

		/// <summary>
		/// シナリオファイルの読み込み
		/// </summary>
		/// <param name="filename">シナリオファイル名</param>
		public void Load( string filename )
		{
			// Any failure, such as file I/O, malformed XML, a missing attribute or a bad index, is
			// rethrown as TestSysException with the original message after a fixed prefix. Fields
			// set before the failure keep their new values.
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load( filename );

				// Calling Load again overwrites the matched fields without resetting the others.
				foreach (XmlNode n in doc.DocumentElement.ChildNodes )
				{
					if ( n.Name == "title" )
					{
						ParseTitle( (XmlElement)n );
					}
					else if ( n.Name == "book-type" )
					{
						ParseBookType( (XmlElement)n );
					}
					else if ( n.Name == "question-types" )
					{
						ParseQuestionTypes( (XmlElement)n );
					}
					else if ( n.Name == "word-number" )
					{
						ParseWordNumberEnabled( (XmlElement)n );
					}
					else if ( n.Name == "question-page-number" )
					{
						ParseQuestionPageNumberEnabled( (XmlElement)n );
					}
				}
			}
			catch ( Exception e )
			{
				throw new TestSysException( "設定ファイル読み込みエラー\n" + e.Message );
			}
		}

		public string BookTitle
		{
			get { return book_title; }
		}

		/// <summary>
		/// Returns null both for out-of-range indices and for slots the file never labeled.
		/// </summary>
		[IndexerName( "QuestionLabel" )]
		public string this[ int i ]
		{
			get 
			{
				if ( 0 <= i && i < question_labels.Length )
				{
					return question_labels[i];
				}

				return null;
			}
		}

		/// <summary>
		/// Always 31, the array length, not the number of labels the file defined.
		/// </summary>
		public int QuestionLabelCount
		{
			get { return question_labels.Length; }
		}

		public String GetQuestionStatement( int i )
		{
			if ( 0 <= i && i < question_statements.Length )
			{
				return question_statements[i];
			}

			return null;
		}

		public int QuestionStatementCount
		{
			get { return question_statements.Length; }
		}

		public BookType Type
		{
			get { return book_type; }
		}

		public bool WordNumberEnabled
		{
			get { return word_number_enabled; }
		}

		public bool QuestionPageNumberEnabled 
		{
			get { return question_page_number_enabled; }
		}

	}
}
