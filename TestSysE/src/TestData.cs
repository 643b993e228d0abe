/*
 * Holds one test's print settings and its question pool, and reads and writes them as an XML file.
 * Questions sit in 31 lists indexed by the integer value of their type, and a parallel array of 31
 * counts holds how many of each type are wanted. SaveToFile joins five element builders under one
 * root, and LoadFromFile hands each top-level child to the parser matching its name, skipping
 * unknown names. Many parsers fall back to the current field value, so the constructor's defaults
 * fill in for missing or bad attributes. Load and save both record the file name, wrap any failure
 * in TestSysException, and clear the modified flag only on success.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using System.Xml;

namespace TestSysE {
	public class TestData : IDisposable {
		/// <summary>
		/// Element names, then attribute names, that make up the saved file format; renaming one
		/// stops files written with the old name from being read back.
		/// </summary>
		private const string DOCUMENT_ELEMENT_NAME = "testsys-savedata";
		private const string BOOK_TITLE_NAME = "book-title";
		private const string PAGE_INFO_NAME = "page-info";
		private const string HEADER_INFO_NAME = "header-info";
		private const string TEST_INFO_NAME = "test-info";
		private const string QUESTIONS_COUNT_NAME = "questions-count";
		private const string QUESTIONS_NAME = "questions";
		private const string QUESTION_NAME = "question";
		private const string STATEMENT_NAME = "statement";
		private const string CHOICE_NAME = "choice";
		private const string ANSWER_NAME = "answer";
		private	const string PAGESIZE_ATTR = "pagesize";
		private	const string FONTSIZE_ATTR = "fontsize";
		private const string LINES_COUNT_ATTR = "lines-count";
		private	const string COUNT_ATTR = "count";
		private	const string LABEL_ATTR = "label";
		private	const string ANSWER_ATTR = "answer";
		private const string PAGE_RANGE_ATTR = "page-range";
		private const string PAGE_NUMBER_ATTR = "page-number";
		private const string BOOK_TITLE_ATTR = "book-title";
		private const string PAGE_BEGIN_ATTR = "page-begin";
		private const string PAGE_END_ATTR = "page-end";
		private const string INDEX_ATTR = "index";
		private const string WORD_ATTR = "word";
		private const string PAGE_ATTR = "page";
		private const string LEVEL_ATTR = "level";
		private const string TYPE_ATTR = "type";
		private const string DISABLED_ATTR = "disabled";
		private const string TRAINING_SHEET_ATTR = "training-sheet";

		private int page_begin;
		private int page_end;
		/// <summary>
		/// Wanted question count per type index; its length must match the questions array, because
		/// both are walked with the same index.
		/// </summary>
		private int[] questions_count;
		private int min_level;
		private int max_level;
		private string test_label;
		private int test_count;
		/// <summary>
		/// One list per question type, indexed by (int)Question.Type; AddQuestion and DelQuestion
		/// pick the list this way.
		/// </summary>
		private List<Question>[] questions;
		/// <summary>
		/// Set by the page, level, label, test-count and question-replacement setters, and cleared
		/// after a successful load or save.
		/// </summary>
		private bool modified;
		private string filename;
		private int difficulty;
		private PageSize page_size;
		/// <summary>
		/// Held as a float but written in tenths as an integer; see CreatePageInfoElement.
		/// </summary>
		private float font_size;
		private bool print_answer;
		private bool print_page_range;
		private bool print_page_number;
		private bool print_book_title;
		private bool print_test_count;
		private bool is_training_sheet;
		private int lines_count;
		private string book_title;

		private XmlElement CreatePageInfoElement(XmlDocument doc)
		{
			XmlElement page_info_ele = doc.CreateElement(PAGE_INFO_NAME);
			XmlAttribute attr;
			XmlAttribute attr_ps = doc.CreateAttribute(PAGESIZE_ATTR);
			// The page size is stored as its enum integer, so renumbering PageSize changes the
			// meaning of saved files.
			attr_ps.Value = Convert.ToString((int)page_size);
			page_info_ele.Attributes.Append(attr_ps);
			XmlAttribute attr_fs = doc.CreateAttribute(FONTSIZE_ATTR);
			// Truncating to tenths keeps one decimal place: 10.5 is saved as "105", and 10.57 is
			// also saved as "105".
			attr_fs.Value = Convert.ToString((int)(font_size*10));
			page_info_ele.Attributes.Append(attr_fs);
			attr = doc.CreateAttribute(LINES_COUNT_ATTR);
			attr.Value = Convert.ToString(lines_count);
			page_info_ele.Attributes.Append(attr);

			return page_info_ele;
		}

		private XmlElement CreateHeaderInfoElement(XmlDocument doc)
		{
			XmlElement header_info_ele = doc.CreateElement(HEADER_INFO_NAME);
			XmlAttribute attr = doc.CreateAttribute(COUNT_ATTR);
			attr.Value = Convert.ToString(test_count);
			header_info_ele.Attributes.Append(attr);
			XmlAttribute attr_lb = doc.CreateAttribute(LABEL_ATTR);
			attr_lb.Value = test_label;
			header_info_ele.Attributes.Append(attr_lb);
			XmlAttribute attr_ans = doc.CreateAttribute(ANSWER_ATTR);
			// Booleans are written as "yes" or "no"; the readers test only for "yes", so any other
			// text reads as false.
			attr_ans.Value = print_answer ? "yes" : "no";
			header_info_ele.Attributes.Append(attr_ans);
			XmlAttribute attr_pr = doc.CreateAttribute(PAGE_RANGE_ATTR);
			attr_pr.Value = print_page_range ? "yes" : "no";
			header_info_ele.Attributes.Append(attr_pr);
			XmlAttribute attr_pn = doc.CreateAttribute(PAGE_NUMBER_ATTR);
			attr_pn.Value = print_page_number ? "yes" : "no";
			header_info_ele.Attributes.Append(attr_pn);
			XmlAttribute attr_bt = doc.CreateAttribute(BOOK_TITLE_ATTR);
			attr_bt.Value = print_book_title ? "yes" : "no";
			header_info_ele.Attributes.Append(attr_bt);

			return header_info_ele;
		}

		private XmlElement CreateTestInfoElement(XmlDocument doc)
		{
			int i;
			XmlAttribute attr;

			XmlElement test_info_ele = doc.CreateElement(TEST_INFO_NAME);
			XmlAttribute pbegin = doc.CreateAttribute(PAGE_BEGIN_ATTR);
			pbegin.Value = Convert.ToString(page_begin);
			test_info_ele.Attributes.Append(pbegin);
			XmlAttribute pend = doc.CreateAttribute(PAGE_END_ATTR);
			pend.Value = Convert.ToString(page_end);
			test_info_ele.Attributes.Append(pend);

			attr = doc.CreateAttribute(TRAINING_SHEET_ATTR);
			attr.Value = is_training_sheet ? "yes" : "no";
			test_info_ele.Attributes.Append(attr);

			// One element is written per type index, zero counts included, and each carries its
			// index, so the reader can place counts in any order.
			for(i=0; i<questions_count.Length; i++) {
				XmlElement qc_ele = doc.CreateElement(QUESTIONS_COUNT_NAME);
				XmlAttribute attr_idx = doc.CreateAttribute(INDEX_ATTR);
				attr_idx.Value = Convert.ToString(i);
				qc_ele.Attributes.Append(attr_idx);
				attr = doc.CreateAttribute(COUNT_ATTR);
				attr.Value = Convert.ToString(questions_count[i]);
				qc_ele.Attributes.Append(attr);
				test_info_ele.AppendChild(qc_ele);
			}

			return test_info_ele;
		}

		private XmlElement CreateQuestionsElement(XmlDocument doc)
		{
			XmlElement questions_ele = doc.CreateElement(QUESTIONS_NAME);

			// Questions are written as one flat list in type order; the type attribute lets the
			// reader put each back in its list.
			foreach(List<Question> list in questions) {
				foreach(Question q in list) {
					XmlElement que = doc.CreateElement(QUESTION_NAME);
					XmlAttribute attr = doc.CreateAttribute(WORD_ATTR);
					attr.Value = q.Word;
					que.Attributes.Append(attr);
					XmlAttribute attr_p = doc.CreateAttribute(PAGE_ATTR);
					attr_p.Value = Convert.ToString(q.Page);
					que.Attributes.Append(attr_p);
					XmlAttribute attr_l = doc.CreateAttribute(LEVEL_ATTR);
					attr_l.Value = Convert.ToString(q.Level);
					que.Attributes.Append(attr_l);
					XmlAttribute attr_t = doc.CreateAttribute(TYPE_ATTR);
					attr_t.Value = Convert.ToString((int)q.Type);
					que.Attributes.Append(attr_t);
					XmlAttribute attr_d = doc.CreateAttribute(DISABLED_ATTR);
					attr_d.Value = q.Disabled ? "yes" : "no";
					que.Attributes.Append(attr_d);

					XmlElement st = doc.CreateElement(STATEMENT_NAME);
					XmlText t = doc.CreateTextNode(q.QuestionStatement);
					st.AppendChild(t);
					que.AppendChild(st);
					XmlElement ans = doc.CreateElement(ANSWER_NAME);
					t = doc.CreateTextNode(q.Answer);
					ans.AppendChild(t);
					que.AppendChild(ans);
		
					// Choices go out in list order as separate elements, because the reader fills
					// Choices by position in the order it meets them.
					foreach(string ch in q.Choices) {
						XmlElement c = doc.CreateElement(CHOICE_NAME);
						t = doc.CreateTextNode(ch);
						c.AppendChild(t);
						que.AppendChild(c);
					}
		
					questions_ele.AppendChild(que);
				}
			}

			return questions_ele;
		}

		private XmlElement CreateBookTitleElement(XmlDocument doc)
		{
			XmlElement booktitle_ele = doc.CreateElement(BOOK_TITLE_NAME);
			XmlText t = doc.CreateTextNode(book_title);
			booktitle_ele.AppendChild(t);

			return booktitle_ele;
		}

		private void ParsePageInfoElement(XmlElement ele)
		{
			page_size = (PageSize)GetIntValue(ele.Attributes[PAGESIZE_ATTR], (int)page_size);
			// Dividing by 10 undoes the tenths used when saving: "105" becomes 10.5. The current
			// size is passed in tenths too, so a missing or bad value keeps it.
			font_size = GetSingleValue(ele.Attributes[FONTSIZE_ATTR], font_size * 10) / 10;
			lines_count = GetIntValue(ele.Attributes[LINES_COUNT_ATTR], lines_count);
		}

		private void ParseHeaderInfoElement(XmlElement ele)
		{
			// Only the count has a fallback; the four attributes after it are required, since a
			// missing one makes the indexer return null and .Value then throws, which aborts the
			// load through LoadFromFile's catch.
			test_count = GetIntValue(ele.Attributes[COUNT_ATTR], test_count);
			test_label = ele.Attributes[LABEL_ATTR].Value;
			print_answer = ele.Attributes[ANSWER_ATTR].Value=="yes";
			print_page_range = ele.Attributes[PAGE_RANGE_ATTR].Value=="yes";
			print_page_number = ele.Attributes[PAGE_NUMBER_ATTR].Value=="yes";
			print_book_title = ele.Attributes[BOOK_TITLE_ATTR].Value=="yes";
		}

		private void ParseTestInfoElement(XmlElement ele)
		{
			int i;

			page_begin = GetIntValue(ele.Attributes[PAGE_BEGIN_ATTR], page_begin);
			page_end = GetIntValue(ele.Attributes[PAGE_END_ATTR], page_end);

			// Optional attribute: when it is absent, the current flag value stays.
			if(ele.HasAttribute(TRAINING_SHEET_ATTR)) {
				is_training_sheet = ele.Attributes[TRAINING_SHEET_ATTR].Value=="yes";
			}

			// GetElementsByTagName also finds nested descendants. A missing index reads as 0, so
			// that count lands in slot 0, and out-of-range indices are skipped. A missing count
			// stores 0, and slots never named keep their values.
			foreach(XmlElement e in ele.GetElementsByTagName(QUESTIONS_COUNT_NAME)) {
				if(e!=null) {
					i = GetIntValue(e.Attributes[INDEX_ATTR], 0);
					if(i>=0 && i<questions_count.Length) {
						questions_count[i] = GetIntValue(e.Attributes[COUNT_ATTR], 0);
					}
				}
			}
		}

		private void ParseQuestionsElement(XmlElement ele)
		{
			// The existing questions are emptied first, so a load replaces the pool instead of
			// adding to it.
			Clear();

			foreach(XmlElement qe in ele.GetElementsByTagName(QUESTION_NAME)) {
				if(qe!=null) {
					Question q = new Question();
					q.Word = qe.Attributes[WORD_ATTR].Value;
					q.Page = GetIntValue(qe.Attributes[PAGE_ATTR], q.Page);
					q.Level = GetIntValue(qe.Attributes[LEVEL_ATTR], q.Level);
					// A bad type falls back to the new Question's own type, but a number outside
					// 0..30 makes AddQuestion throw, which aborts the whole load.
					int type = GetIntValue(qe.Attributes[TYPE_ATTR], (int)q.Type);
					q.Type = (QuestionType)type;
					// GetBoolValue has no fallback, so a question without a disabled attribute
					// throws and fails the load.
					q.Disabled = GetBoolValue(qe.Attributes[DISABLED_ATTR]);

					// Next free Choices slot; choices fill from 0 in file order, while statement
					// and answer are matched by name, so their position does not matter.
					int nc = 0;
					foreach(XmlElement e in qe.ChildNodes) {
						if(e!=null) {
							if(e.Name == STATEMENT_NAME) {
								q.QuestionStatement = GetTextNode(e);
							}
							else if(e.Name == CHOICE_NAME) {
								q.Choices[nc] = GetTextNode(e);
								nc++;
							}
							else if(e.Name == ANSWER_NAME) {
								q.Answer = GetTextNode(e);
							}
						}
					}

					AddQuestion(q);
				}
			}
		}

		/// <summary>
		/// Any failure gives the default: an absent attribute (null node), text such as "abc", or a
		/// number beyond int's range. For example, a missing page-begin keeps the current
		/// page_begin.
		/// </summary>
		int GetIntValue(XmlNode node, int default_value)
		{
			try {
				return Convert.ToInt32(node.Value);
			}
			catch(Exception) {
				return default_value;
			}
		}

		/// <summary>
		/// Same fallback rule as GetIntValue; Convert.ToSingle parses with the current culture's
		/// number format.
		/// </summary>
		float GetSingleValue(XmlNode node, float default_value)
		{
			try {
				return Convert.ToSingle(node.Value);
			}
			catch(Exception) {
				return default_value;
			}
		}

		/// <summary>
		/// Exact, case-sensitive match on "yes"; a null node throws instead of returning false.
		/// </summary>
		bool GetBoolValue(XmlNode node)
		{
			return node.Value=="yes";
		}

		/// <summary>
		/// Returns only the first plain text child, so an empty element such as &lt;answer/&gt;, or
		/// content held only in CDATA, gives "".
		/// </summary>
		string GetTextNode(XmlElement ele)
		{
			string str = "";
			foreach(XmlNode n in ele.ChildNodes) {
				if(n.NodeType == XmlNodeType.Text) {
					str = n.Value;
					break;
				}
			}
			return str;
		}

		/// <summary>
		/// Same yes/no encoding as the attributes written inline above.
		/// </summary>
		string BoolToString(bool value)
		{
			return value ? "yes" : "no";
		}

		bool StringToBool(string value)
		{
			return value=="yes";
		}

		/// <summary>
		/// Defaults that act as fallbacks when a loaded file lacks a value. print_test_count and
		/// is_training_sheet start false, and book_title starts null.
		/// </summary>
		public TestData()
		{
			int i;
			page_begin = 0;
			page_end = 0;
			min_level = 0;
			max_level = 0;
			test_label = "";
			test_count = 1;
			modified = false;
			filename = "";
			difficulty = 0;
			page_size = PageSize.psA4;
			font_size = 10.5F;
			print_answer = true;
			print_page_range = true;
			print_page_number = true;
			print_book_title = true;
			lines_count = 40;
			// 31 type lists, each created here so that later code can use them without null
			// checks.
			questions = new List<Question>[31];
			for(i=0; i<questions.Length; i++) {
				questions[i] = new List<Question>();
			}
			questions_count = new int[31];
		}

		public void LoadFromFile(string filename)
		{
			// Set before the try, so the name is kept even when loading fails.
			this.filename = filename;
			try {
				XmlDocument doc = new XmlDocument();
				// With no resolver, external resources such as a referenced DTD are not fetched.
				doc.XmlResolver = null;
				doc.Load(filename);
				
				// The root element's name is not checked; only the names of its children choose a
				// parser.
				foreach(XmlElement ele in doc.DocumentElement.ChildNodes) {
					if(ele!=null) {
						if(ele.Name == PAGE_INFO_NAME) {
							this.ParsePageInfoElement(ele);
						}
						else if(ele.Name == HEADER_INFO_NAME) {
							this.ParseHeaderInfoElement(ele);
						}
						else if(ele.Name == TEST_INFO_NAME) {
							this.ParseTestInfoElement(ele);
						}
						else if(ele.Name == QUESTIONS_NAME) {
							this.ParseQuestionsElement(ele);
						}
						else if(ele.Name == BOOK_TITLE_NAME) {
							this.book_title = this.GetTextNode(ele);
						}
					}
				}
			}
			catch(Exception e) {
				// Every load error, parse errors from the parsers included, reaches callers as a
				// TestSysException carrying the inner message.
				throw new TestSysException(
						string.Format("問題データの読み込みでエラーが発生しました。\n{0}", e.Message));
			}
			// Reached only on success. A failure partway through leaves the fields parsed so far
			// changed, and the question pool may already be cleared.
			modified = false;
		}

		public void SaveToFile(string filename)
		{
			this.filename = filename;
			try {
				XmlDocument doc = new XmlDocument();
				// Child order here is the file layout; the reader matches children by name, so
				// order only matters for human readers.
				XmlElement root = doc.CreateElement(DOCUMENT_ELEMENT_NAME);
				root.AppendChild(CreateBookTitleElement(doc));
				root.AppendChild(CreatePageInfoElement(doc));
				root.AppendChild(CreateHeaderInfoElement(doc));
				root.AppendChild(CreateTestInfoElement(doc));
				root.AppendChild(CreateQuestionsElement(doc));
				doc.AppendChild(root);

				doc.Save(filename);
			}
			catch(Exception e) {
				throw new TestSysException(
					string.Format("問題データの保存でエラーが発生しました。\n{0}", e.Message));
			}
			modified = false;
		}

		/// <summary>
		/// Duplicates are allowed, and adding does not set the modified flag.
		/// </summary>
		public void AddQuestion(Question q)
		{
			int i = (int)q.Type;
			if(i<questions.Length && i>=0) {
				questions[i].Add(q);
			}
			else {
				throw new TestSysException(
					string.Format("不正な問題タイプが指定されました。{0}", i));
			}
		}

		/// <summary>
		/// List.Remove drops only the first entry equal to q by Question's equality; a question
		/// that is not present is ignored.
		/// </summary>
		public void DelQuestion(Question q)
		{
			int i = (int)q.Type;
			if(i<questions.Length && i>=0) {
				questions[i].Remove(q);
			}
			else {
				throw new TestSysException(
					string.Format("不正な問題タイプが指定されました。{0}", i));
			}
		}

		/// <summary>
		/// Compares statements only within q's own type list. The type is not range-checked, so an
		/// out-of-range type throws IndexOutOfRangeException rather than TestSysException.
		/// </summary>
		public bool IsExistQuestion(Question q)
		{
			bool ret = false;
			foreach(Question quest in questions[(int)q.Type]) {
				if(q.QuestionStatement == quest.QuestionStatement) {
					ret = true;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Same as IsExistQuestion, but matches on Word.
		/// </summary>
		public bool IsExistSameWordQuestion(Question q)
		{
			bool ret = false;
			foreach(Question quest in questions[(int)q.Type]) {
				if(q.Word == quest.Word) {
					ret = true;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Lists are emptied in place, so a list obtained earlier through the indexer still refers
		/// to the live type list.
		/// </summary>
		public void Clear()
		{
			int i;
			for(i=0; i<questions.Length; i++) {
				questions[i].Clear();
			}
		}

		/// <summary>
		/// List.Sort uses Question's default comparer, sorting each type list separately.
		/// </summary>
		public void SortAllQuestion()
		{
			int i;
			for(i=0; i<questions.Length; i++) {
				questions[i].Sort();
			}
		}

		/// <summary>
		/// Values of 0 or less are silently ignored. Begin and end are checked separately, so
		/// nothing keeps begin at or below end.
		/// </summary>
		public int PageBegin {
			get {	return page_begin;	}
			set {
				if(value > 0) {
					page_begin = value;
					modified = true;
				}
			}
		}

		public int PageEnd {
			get {	return page_end;	}
			set {
				if(value > 0) {
					page_end = value;
					modified = true;
				}
			}
		}

		/// <summary>
		/// Number of questions actually held for type i, as opposed to the wanted count.
		/// </summary>
		public int GetRealQuestionsCount(int i)
		{
			if(i<questions.Length && i>=0) {
				return questions[i].Count;
			}
			throw new TestSysException(
				string.Format("問題タイプインデックスが範囲外です。 {0}", i));
		}

		/// <summary>
		/// Returns the wanted count for a type, not the number of questions held;
		/// GetRealQuestionsCount gives that.
		/// </summary>
		public int GetQuestionsCount(int i)
		{
			if(i<questions_count.Length && i>=0) {
				return questions_count[i];
			}
			throw new TestSysException(
				string.Format("問題タイプインデックスが範囲外です。 {0}", i));
		}

		public void SetQuestionsCount(int i, int value)
		{
			if(i<questions_count.Length && i>=0) {
				questions_count[i] = value;
				modified = true;
			}
			else {
			throw new TestSysException(
				string.Format("問題タイプインデックスが範囲外です。 {0}", i));
			}
		}

		/// <summary>
		/// Only 0 or 1 is accepted; other values are ignored without error.
		/// </summary>
		public int MinLevel {
			get {	return min_level;	}
			set {
				if(value>=0 && value<=1) {
					min_level = value;
					modified = true;
				}
			}
		}

		public int MaxLevel {
			get {	return max_level;	}
			set {
				if(value>=0 && value<=1) {
					max_level = value;
					modified = true;
				}
			}
		}

		public string TestLabel {
			get {	return test_label;	}
			set {
				test_label = value;
				modified = true;
			}
		}

		public int TestCount {
			get {	return test_count;	}
			set {
				if(value > 0) {
					test_count = value;
					modified = true;
				}
			}
		}

		/// <summary>
		/// i selects the type list and j the position within it; each is range-checked with its own
		/// message.
		/// </summary>
		public Question GetQuestion(int i, int j)
		{
			if(i<questions.Length && i>=0) {
				if(j<questions[i].Count && j>=0) {
					return questions[i][j];
				}
				else {
					throw new TestSysException(
						string.Format("問題インデックスが範囲外です。 {0}", j));
				}
			}
			else {
				throw new TestSysException(
					string.Format("問題タイプインデックスが範囲外です。 {0}", i));
			}
		}

		public void SetQuestion(int i, int j, Question value)
		{
			if(i<questions.Length && i>=0) {
				if(j<questions[i].Count && j>=0) {
					questions[i][j] = value;
					modified = true;
				}
				else {
					throw new TestSysException(
						string.Format("問題インデックスが範囲外です。 {0}", j));
				}
			}
			else {
				throw new TestSysException(
					string.Format("問題タイプインデックスが範囲外です。 {0}", i));
			}
		}

		/// <summary>
		/// IndexerName exposes this indexer as "Questions" to .NET languages that use named indexed
		/// properties. The getter returns the live list, and the setter swaps a whole type list
		/// without setting the modified flag.
		/// </summary>
		[IndexerName("Questions")]
		public List<Question> this[int i] {
			get {
				if(i<questions.Length && i>=0) {
					return questions[i];
				}
				else {
					throw new TestSysException(
						string.Format("問題タイプインデックスが範囲外です。 {0}", i));
				}
			}
			set {
				if(i<questions.Length && i>=0) {
					questions[i] = value;
				}
				else {
					throw new TestSysException(
						string.Format("問題タイプインデックスが範囲外です。 {0}", i));
				}
			}
		}

		public bool Modified {
			get {	return modified;	}
			set {	modified = value;	}
		}

		public string Filename {
			get {	return filename;		}
			set {	filename = value;		}
		}

		/// <summary>
		/// Accepts 0 to 100 and ignores other values. It is kept only in memory: SaveToFile does
		/// not write it.
		/// </summary>
		public int Difficulty {
			get {	return difficulty;	}
			set {
				if(value>=0 && value<=100) {
					difficulty = value;
				}
			}
		}

		public PageSize PrintPageSize {
			get {	return page_size;	}
			set {	page_size = value;	}
		}

		/// <summary>
		/// Values outside the Globals font limits are ignored, which keeps the size stored in
		/// tenths within those limits.
		/// </summary>
		public float FontSize {
			get {	return font_size;	}
			set {
				if(value>=Globals.FONT_SIZE_MIN && value<=Globals.FONT_SIZE_MAX) {
					font_size = value;
				}
			}
		}

		public bool PrintAnswer {
			get {	return print_answer;	}
			set {	print_answer = value;	}
		}

		public bool PrintPageRange {
			get {	return print_page_range;	}
			set {	print_page_range = value;	}
		}

		public bool PrintPageNumber {
			get {	return print_page_number;	}
			set {	print_page_number = value;	}
		}

		public bool PrintBookTitle {
			get {	return print_book_title;	}
			set {	print_book_title = value;	}
		}

		public bool PrintTestCount {
			get {	return print_test_count;	}
			set {	print_test_count = value;	}
		}

		/// <summary>
		/// Values of 0 or less are ignored.
		/// </summary>
		public int LinesCount {
			get {	return lines_count;	}
			set {
				if(value > 0) {
					lines_count = value;
				}
			}
		}

		public string BookTitle {
			get {	return book_title;	}
			set {	book_title = value;	}
		}

		public bool IsTrainingSheet {
			get {	return is_training_sheet;	}
			set {	is_training_sheet = value;	}
		}

		/// <summary>
		/// Holds nothing to release; this is the standard dispose pattern hook that subclasses can
		/// override.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Tells the runtime that no finalizer needs to run for this object.
			GC.SuppressFinalize(this);
		}
	}
}
