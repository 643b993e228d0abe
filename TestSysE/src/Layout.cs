/*
 * Turns a TestData set of question groups into printable test sheets, either as a C1PrintDocument
 * for printing, preview and RTF export, or as a Word document driven through late-bound COM calls.
 * The C1 path runs page setup, then a header block, then each question group in QuestionsOrder
 * order. When PrintAnswer is set, it adds a page break and repeats the header and questions with
 * the answers filled in. The Word path sets up the page, stores header values as document
 * variables, then types the questions, with an optional answer copy after a page break.
 * SetPageInfo must run before the C1 header and question layout, because it computes line_spacing,
 * which both read. Data and the statements from SetQuestionTypes must be supplied before any
 * output method runs, and FileName is needed by the save methods.
 */
namespace TestSysE
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Printing;
	using System.Resources;

	using C1.C1Preview;

	/// Layout の概要の説明です。
	public class Layout : TestSysView, IDisposable
	{
		/// 余白の設定
		private const string LEFT_MARGIN = "15mm";
		/// <summary>
		/// All four margins are parsed as C1 Unit strings in SetPageInfo; the top and bottom values
		/// also decide how much height is shared out among LinesCount lines.
		/// </summary>
		private const string TOP_MARGIN = "15mm";
		private const string RIGHT_MARGIN = "15mm";
		private const string BOTTOM_MARGIN = "15mm";

		/// 解答欄のサイズ
		private enum AnswerBoxSizeEnum
		{
			/// <summary>
			/// ANSWER_BOX_WIDTH maps a question type to one of these sizes. Outside training-sheet
			/// mode, S, M and L put the answer box beside the question text, while HALF and FULL
			/// put it on its own row in the C1 layout.
			/// </summary>
			S = 0,
			M = 1,
			L = 2,
			HALF = 3,
			FULL = 4,
		}

		/// MS Word の設定
		private const string WORD_TEMPLATE_NAME = "\\data\\testsyse.dot";
		/// <summary>
		/// These names are assigned to the Word selection's Style, so the document created from the
		/// template must define them or the assignment fails as a layout error.
		/// </summary>
		private const string WORD_STATEMENT_STYLE = "設問文";
		private const string WORD_QUESTION_STYLE = "問題";
		private const string WORD_ANSWER_STYLE = "解答";

		/// <summary>
		/// These numbers are passed unchanged to Word: the paper sizes to PageSetup.PaperSize, the
		/// normal-style value as a Styles index, and the two break values to Selection.InsertBreak.
		/// </summary>
		private const int WORD_A4 = 7;
		private const int WORD_B5 = 11;
		private const int WORD_B4 = 10;
		private const int WORD_NORMAL_STYLE = -1;
		private const int WORD_PAGE_BREAK = 7;
		private const int WORD_LINE_BREAK = 6;

		/// 解答欄の長さ 
		private const float WORD_ANSWER_WIDTH_S = 113f;	//  40mm
		private const float WORD_ANSWER_WIDTH_M = 170f;	//  60mm
		private const float WORD_ANSWER_WIDTH_L = 226f;	//  80mm
		private const float WORD_ANSWER_WIDTH_HALF = 226f;	//  80mm
		/// <summary>
		/// A negative value is relative: LayoutQuestionsWord adds the body width, so FULL leaves
		/// body width minus 20pt and indents the answer by 20pt.
		/// </summary>
		private const float WORD_ANSWER_WIDTH_FULL = -20f;	// 本文の幅

		private const string TARO_TEMPLATE_NAME = "\\data\\testsyse.jtt";
		private const string TARO_STATEMENT_STYLE = "設問文";
		private const string TARO_QUESTION_STYLE = "問題";
		private const string TARO_ANSWER_STYLE = "解答";
		private const string TARO_A4 = "A4 単票・縦方向";
		private const string TARO_B5 = "B5 単票・縦方向";
		private const string TARO_B4 = "B4 単票・縦方向";

		/// 解答を入れる箱の数 (訓練用シートのみ)
		private const int TRAINING_SHEET_ANSWER_BOX_COUNT = 3;

		/// <summary>
		/// These are set in the static constructor. In the C1 layout, S and M are used as given, L
		/// and HALF are replaced by a width computed from the body width, and FULL boxes are given
		/// explicit widths later.
		/// </summary>
		private static Unit ANSWER_WIDTH_S;
		private static Unit ANSWER_WIDTH_M;
		private static Unit ANSWER_WIDTH_L;
		private static Unit ANSWER_WIDTH_HALF;
		private static Unit ANSWER_WIDTH_FULL;

		/// 訓練用シートの場合、解答の箱の左右の隙間
		private static Unit TRAINING_ANSWER_MARGIN;

		/// <summary>
		/// Holds four labels, matched to choice positions 0 to 3.
		/// </summary>
		private static string[] CHOICE_LABEL;

		/// 問題の種類が与えられた場合の解答欄のサイズ
		private static AnswerBoxSizeEnum[] ANSWER_BOX_WIDTH;

		/// <summary>
		/// This is the target path for SaveRtf and SaveWord, set through FileName.
		/// </summary>
		private string filename;
		/// <summary>
		/// Holds the heading text for each question group, keyed by the index QuestionsOrder
		/// yields. A group index with no entry throws KeyNotFoundException, which surfaces as a
		/// layout error.
		/// </summary>
		private Dictionary<int, string> question_statements;
		private TestData data;
		/// <summary>
		/// Line spacing as a percentage of font height. SetPageInfo computes it, and every
		/// paragraph applies it. It stays 0 until SetPageInfo has run.
		/// </summary>
		private float line_spacing;
		/// <summary>
		/// Millimetres per text line: usable page height divided by LinesCount.
		/// </summary>
		private float line_height;
		private bool print_word_number;
		private bool print_question_page_number;
		/// <summary>
		/// Copied from Data.IsTrainingSheet whenever Data is set; it switches LayoutQuestions to
		/// three-box answer rows.
		/// </summary>
		private bool training_sheet_mode;
		private NamePosition name_position;
		/// <summary>
		/// Created on the first preview, reused by later previews, and released by Dispose.
		/// </summary>
		private TestSysPrintPreviewDialog preview_dialog;


		/// <summary>レイアウトエラー例外を作成する</summary>
		/// <param name="message">メッセージ</param>
		/// <returns>TestSysException</returns>
		private TestSysException GetLayoutError(string message)
		{
			// Every layout failure is reported as a TestSysException with this prefix, so callers
			// can catch a single type.
			return new TestSysException("レイアウトエラー: " + message);
		}

		#region レイアウト(C1)
		/// <summary>配置する C1PrintDocument を作る</summary>
		/// <returns>C1PrintDocument</returns>
		/// <exception cref="TestSysException">レイアウトエラー</exception>
		private C1PrintDocument LayoutTest()
		{
			// The helpers below return the same document they receive, so the reassignments keep
			// one instance.
			C1PrintDocument document = new C1PrintDocument();
			try 
			{
				// SetPageInfo comes first because it sets line_spacing and line_height, which
				// LayoutHeader and LayoutQuestions read.
				document = SetPageInfo(document);
				document = LayoutHeader(document);
				document = LayoutQuestions(document, false);
				// The answer copy repeats the header and questions on a new page, with each answer
				// written after its number.
				if ( data.PrintAnswer )
				{
					document = NewPage(document);
					document = LayoutHeader(document);
					document = LayoutQuestions(document, true);
				}
				// Generate lays out the whole document, so C1 layout errors surface here inside
				// the try block.
				document.Generate();
			}
			catch (Exception ex)
			{
				// Any failure, such as an unknown question type or a missing group statement, is
				// wrapped into one layout error that keeps the original message.
				string message = string.Format("問題のレイアウトに失敗しました。\n{0}", ex.Message);
				throw GetLayoutError(message);
			}
			return document;
		}

		/// 新しいページを作る
		private C1PrintDocument NewPage(C1PrintDocument document)
		{
			// An empty paragraph whose BreakAfter pushes whatever is added next onto a new page.
			RenderText para = new RenderText("");
			para.BreakAfter = BreakEnum.Page;
			document.Body.Children.Add(para);
			return document;
		}
	    
		/// ページ情報を設定する
		private C1PrintDocument SetPageInfo(C1PrintDocument document)
		{
			// With no data or no document, the document comes back unchanged and line_spacing and
			// line_height keep their earlier values.
			if ( data != null && document != null )
			{
				document.DefaultUnit = UnitTypeEnum.Mm;

				Unit top_margin, bottom_margin;
				float line_height_mm, line_height_mm_autospacing;
				Unit height;
				PaperKind paper_kind = System.Drawing.Printing.PaperKind.A4;
				// Any PrintPageSize other than B5 or B4 keeps the A4 default.
				switch ( data.PrintPageSize )
				{
					case PageSize.psA4:
						break;
					case PageSize.psB5:
						paper_kind = System.Drawing.Printing.PaperKind.B5;
						break;
					case PageSize.psB4:
						paper_kind = System.Drawing.Printing.PaperKind.B4;
						break;
				}

				document.PageLayout.PageSettings.PaperKind = paper_kind;
				document.PageLayout.PageSettings.Landscape = false;
				document.PageLayout.PageSettings.LeftMargin = LEFT_MARGIN;
				document.PageLayout.PageSettings.TopMargin = TOP_MARGIN;
				document.PageLayout.PageSettings.RightMargin = RIGHT_MARGIN;
				document.PageLayout.PageSettings.BottomMargin = BOTTOM_MARGIN;

				//! 一行の高さを求め。自動調整のレイアウト間隔に使う。
				height = document.PageLayout.PageSettings.Height;
				top_margin = document.PageLayout.PageSettings.TopMargin;
				bottom_margin = document.PageLayout.PageSettings.BottomMargin; 
				// Usable height is page height minus the top and bottom margins. For an A4 height
				// of 297mm with 15mm margins, this is 267mm.
				line_height_mm = (float)(height.Value - top_margin.Value);
				line_height_mm_autospacing = (float)(line_height_mm - bottom_margin.Value);

				// Example: 267mm over 30 lines gives 8.9mm per line. LinesCount is an int, but the
				// division is done in float, so a zero gives infinity rather than an exception.
				line_height = line_height_mm_autospacing / data.LinesCount;

				// C1Preview の line_spacing は フォント高さの % なので
				// 考え方を変えて、
				// 行の高さ line_height := フォント高さ + フォント高さの line_spacing %
				// として
				// line spacing = 100 * (line_height - font_height) / font_height
				// で計算することにしてみた。

				// mm になおす
				float font_point_size = data.FontSize;
				// Converts points to millimetres at 25.4/72mm per point; a 10pt font is about
				// 3.53mm tall.
				float font_height = (float)(font_point_size / 72.0 * 25.4);
				// The percentage computed here is line height over font height: 8.9mm over 3.53mm
				// gives about 252, so each line takes about 2.52 font heights.
				float line_spacing_float = (float)(line_height * 100.0 / font_height);
				// mm 換算した行の高さが、Font の高さよりも低かったら、frame からはみ出るし、
				// オーバーしていたら、文字が重なる。具体的に、1 ページ 30 行の場合は、
				// レイアウトが 78% よりも少なかったら、文字が frame から欠ける
				if ( line_spacing_float < 100 )
				{
					// Clamped so the spacing never drops below the font height; with a 10pt font
					// this applies once a line gets shorter than about 3.53mm.
					line_spacing = 100;
				}
				else
				{
					line_spacing = line_spacing_float;
				}

				// 文書全体のスタイル
				Style style = document.Style;
				// This is the document-wide default style; later paragraphs override font and
				// spacing but inherit its alignment, colour and wrapping.
				style.Font = new Font(FontFamily.GenericSerif, data.FontSize);
				style.FlowAlign = FlowAlignEnum.Near;
				style.FlowAlignChildren = FlowAlignEnum.Near;
				style.LineSpacing = line_spacing;
				style.ShapeLine = new LineDef(new Unit("0.5mm"), Color.Black);
				style.TextAlignHorz = AlignHorzEnum.Left;
				style.TextAlignVert = AlignVertEnum.Top;
				style.TextColor = Color.Black;
				style.TextPosition = TextPositionEnum.Normal;
				style.WordWrap = true;

				// ページ番号
				if ( data.PrintPageNumber )
				{
					// [PageNo] is a C1Preview tag that is replaced by the page number on each
					// page.
					RenderText footer = new RenderText("[PageNo]");
					footer.Style.TextAlignHorz = AlignHorzEnum.Center;
					document.PageLayout.PageFooter = footer;
				}
			}

			return document;
		}

		/// ヘッダを配置する
		private C1PrintDocument LayoutHeader(C1PrintDocument document)
		{
			if ( data != null && document != null )
			{
				string border_width = "0.5mm";
				string padding_small = "0.2em";
				string padding_large = "1em";
				string header_font = "ＭＳ ゴシック";

				RenderArea area = new RenderArea();
				// Header text is bold, in the fixed header font, at the body font size.
				area.Style.Font = new Font(header_font, data.FontSize, FontStyle.Bold);

				// タイトル行
				RenderParagraph title = new RenderParagraph();
				title.Style.Borders.Top = new LineDef(new Unit(border_width), Color.Black);
				title.Style.Padding.Top = new Unit(padding_small);
				title.Style.LineSpacing = line_spacing;
				// Leading full-width spaces indent the title. Book title and test count are added
				// only when enabled, and the test label is always added last.
				title.Content.AddText("　　");
				if ( data.PrintBookTitle )
				{
					title.Content.AddText(data.BookTitle);
				}
				if ( data.PrintTestCount )
				{
					title.Content.AddText(string.Format("　　第{0}回　", data.TestCount));
				}
				title.Content.AddText(data.TestLabel);
				area.Children.Add(title);

				// 組・番・得点
				RenderParagraph score = new RenderParagraph();
				score.Style.TextAlignHorz = AlignHorzEnum.Right;
				score.Style.Padding.Top = new Unit(padding_small);
				score.Style.LineSpacing = line_spacing;
				// Fixed labels padded with full-width spaces leave blank room for writing the
				// grade, class, number and score by hand.
				score.Content.AddText("年　　組　　　番　得点　　　　　　　　");
				area.Children.Add(score);

				// ページ範囲・名前
				RenderParagraph name = new RenderParagraph();
				name.Style.Borders.Bottom = new LineDef(new Unit(border_width), Color.Black);
				name.Style.TextAlignHorz = AlignHorzEnum.Right;
				name.Style.Padding.Bottom = new Unit(padding_small);
				name.Style.Padding.Top = new Unit(padding_large);
				name.Style.LineSpacing = line_spacing;
				if ( data.PrintPageRange )
				{
					// Example: PageBegin 12 and PageEnd 18 print as P.12～18.
					name.Content.AddText(string.Format("P.{0}～{1}", data.PageBegin, data.PageEnd));
				}
				name.Content.AddText("　　　　　　　　名前　　　　　　　　　　　　　　　　　　　　");
				area.Children.Add(name);

				// The three header rows are added as one area at the current end of the body, so
				// in the answer pass the header follows the page break.
				document.Body.Children.Add(area);
			}

			return document;
		}

		/// 問題を順に配置する
		private C1PrintDocument LayoutQuestions(C1PrintDocument document, bool answer)
		{
			if ( data != null && document != null )
			{
				// Both spacings derive from line_spacing in em. At 252%, the top padding is 2.52em
				// and the gap below is 1.52em, the part of a line beyond the font height.
				Unit line_space = new Unit((line_spacing / 100.0), UnitTypeEnum.Em);
				Unit space = new Unit(((line_spacing - 100.0) / 100.0), UnitTypeEnum.Em);

				// 文頭に問題番号が入るので、問題の左側に 3 文字分の幅を取る
				Unit left_height = new Unit(3, UnitTypeEnum.Em);
				// The same width in mm, for subtracting from widths in mm: 3em of the font size in
				// points.
				double left_height_mm = left_height.Value * data.FontSize / 72.0 * 25.4;

				LineDef line_def2 = new LineDef(new Unit(0.15, UnitTypeEnum.Mm), Color.Black);

				C1PageSettings page_settings = document.PageLayout.PageSettings;
				Unit page_width = page_settings.Width;
				Unit left_margin = page_settings.LeftMargin;
				Unit right_margin = page_settings.RightMargin;
				double body_width = page_width.Value - left_margin.Value;
				// This is the body width between the margins. On 210mm-wide A4 with 15mm margins
				// it is 180mm, the figure used in the examples below.
				Unit body_width_d = (Unit)( body_width - right_margin.Value );

				// A new QuestionsOrder is made on each call and drained with Pop until it returns
				// -1.
				QuestionsOrder order = new QuestionsOrder();
				int index = order.Pop();
				// question_no advances only for non-empty groups, so the bracketed group numbers
				// stay consecutive when a group is skipped.
				int question_no = 1;
				while ( index != -1 )
				{
					List<Question> question_list = data[index];
					// An empty group gets no heading and no number.
					if ( question_list.Count > 0 )
					{
						// 大問
						string big_question;
						// Example: the second non-empty group prints as "[2] " followed by its
						// statement.
						big_question = string.Format("[{0}] {1}", question_no, question_statements[index]);

						RenderParagraph para = new RenderParagraph();
						para.Style.Font = new Font("ＭＳ Ｐゴシック", data.FontSize);
						para.Style.LineSpacing = line_spacing;
						para.Style.Padding.Top = line_space;
						para.Style.Spacing.Bottom = space;
						para.Content.Clear();
						para.Content.AddText(big_question);
						document.Body.Children.Add(para);

						// Question numbers restart at 1 in each group and advance only for enabled
						// questions.
						int page_question_no = 1;
						for ( int i = 0; i < question_list.Count; ++i )
						{
							if ( !question_list[i].Disabled )
							{
								bool answer_box = true;
								int type = (int)question_list[i].Type;
								AnswerBoxSizeEnum answer_box_size;
								// The question type is used directly as an index into the 31-entry
								// table; a type outside 0 to 30 throws, and LayoutTest reports
								// that as a layout error.
								answer_box_size = ANSWER_BOX_WIDTH[type];
								Unit answer_width = GetAnswerBoxSize(answer_box_size);
								Unit answer_box_width;

								if ( answer_box_size == AnswerBoxSizeEnum.L ||
									answer_box_size == AnswerBoxSizeEnum.HALF )
								{
									// For L and HALF, the box width comes from the body rather
									// than the table, so two boxes and their margins share a row.
									// Example: ((180 − 2×5) − 2) × 0.5 = 84mm. This holds in both
									// normal and training mode.
									Unit mr_unit = new Unit(2, UnitTypeEnum.Mm);
									double wx = body_width_d.Value - TRAINING_ANSWER_MARGIN.Value * 2;
									answer_box_width = (Unit)((wx - mr_unit.Value) * 0.5);
								}
								else
								{
									answer_box_width = answer_width;
								}

								RenderArea area0 = new RenderArea();
								// A question row is never split across pages.
								area0.CanSplitVert = false;
								// Children sit side by side: the number cell, the question text,
								// and in some cases the answer box.
								area0.Stacking = StackingRulesEnum.Horizontal;
								RenderParagraph ps_mae = new RenderParagraph();
								ps_mae.Style.Font = new Font("ＭＳ Ｐ明朝", data.FontSize);
								ps_mae.Width = left_height;
								// 'next.height' makes the number cell as tall as the question
								// paragraph that follows it.
								ps_mae.Height = "next.height";
								ps_mae.Content.AddText(string.Format("({0}) ", page_question_no));
								area0.Children.Add(ps_mae);

								// 解答欄に収めるのか、解答欄から溢れるのか？
								Unit mon_width;
								// The question text gets what is left after the number column and
								// a 10mm gap, minus the box as well when the box shares the row.
								switch ( answer_box_size )
								{
									case AnswerBoxSizeEnum.S:
									case AnswerBoxSizeEnum.M:
									case AnswerBoxSizeEnum.L:
										{
											Unit mr_unit = new Unit(10, UnitTypeEnum.Mm);
											double tmp = body_width_d.Value - answer_box_width.Value;
											// Example for S: 180 − 40 − 10.58 − 10 ≈ 119.4mm. For
											// L: 180 − 84 − 10.58 − 10 ≈ 75.4mm.
											mon_width = (Unit)(tmp - left_height_mm - mr_unit.Value);
										}
										break;
									default:
										{
											Unit mr_unit = new Unit(10, UnitTypeEnum.Mm);
											double tmp = body_width_d.Value - left_height_mm;
											// For HALF and FULL: 180 − 10.58 − 10 ≈ 159.4mm. Their
											// box goes in a separate area, which answer_box =
											// false records.
											mon_width = (Unit)(tmp - mr_unit.Value);
											answer_box = false;
										}
										break;
								}

								// 問題文
								RenderParagraph ps = new RenderParagraph();
								ps.Style.LineSpacing = line_spacing;
								ps.Style.Font = new Font("ＭＳ Ｐ明朝", data.FontSize);
								ps.Style.Spacing.Bottom = space;
								// FormatQuestion appends the styled statement, the choices and the
								// optional bracketed numbers into this paragraph.
								FormatQuestion(question_list[i], ps);
								ps.Width = mon_width;
								area0.Children.Add(ps);

								// 訓練用プリントの場合
								if ( training_sheet_mode )
								{
									// 解答の箱
									Unit ans_box_width = answer_box_width;
									// area1 holds the boxes that do not share the question's row;
									// its left padding pushes them toward the right.
									RenderArea area1 = new RenderArea();
									area1.Width = "parent.width";
									switch ( answer_box_size )
									{
										case AnswerBoxSizeEnum.S:
											{
												area1.Stacking = StackingRulesEnum.Horizontal;
												Unit mr_left = new Unit(2, UnitTypeEnum.Mm);
												// For S, three 40mm boxes with two 5mm spacers give
												// a padding of 180 − 120 − 10 − 2 = 48mm, so the row
												// totals 178mm.
												double tx = (body_width_d.Value - (answer_box_width.Value * TRAINING_SHEET_ANSWER_BOX_COUNT));
												double t1 = tx - (TRAINING_ANSWER_MARGIN.Value * 2);
												area1.Style.Padding.Left = (Unit)(t1 - mr_left.Value);
											}
											break;
										case AnswerBoxSizeEnum.M:
										case AnswerBoxSizeEnum.L:
											{
												area1.Stacking = StackingRulesEnum.Horizontal;
												Unit mr_left = new Unit(2, UnitTypeEnum.Mm);
												// For M and L, area1 gets two boxes with one spacer,
												// because the first box sits beside the question. M:
												// 180 − 120 − 5 − 2 = 53mm. L: 180 − 168 − 5 − 2 =
												// 5mm.
												double tx = (body_width_d.Value - (answer_box_width.Value * 2));
												double t1 = tx - TRAINING_ANSWER_MARGIN.Value;
												area1.Style.Padding.Left = (Unit)(t1 - mr_left.Value);
											}
											break;
										case AnswerBoxSizeEnum.HALF:
											{
												area1.Stacking = StackingRulesEnum.Horizontal;
												Unit mr_left = new Unit(2, UnitTypeEnum.Mm);
												// HALF uses the same formula as L, giving 5mm, while
												// the spacers added in the loop below position all
												// three boxes.
												double tx = (body_width_d.Value - (answer_box_width.Value * 2));
												double t1 = tx - TRAINING_ANSWER_MARGIN.Value;
												area1.Style.Padding.Left = (Unit)(t1 - mr_left.Value);
											}
											break;
										default:
											{
												// For FULL and any other size, the padding is 10mm
												// and each box is 180 − 12 = 168mm wide.
												Unit mr_unit = new Unit(10, UnitTypeEnum.Mm);
												area1.Style.Padding.Left = mr_unit;
												Unit mr1 = new Unit(12, UnitTypeEnum.Mm);
												ans_box_width = (Unit)(body_width_d.Value - mr1.Value);
											}
											break;
									}

									// 番号
									string question_number;
									// Only the first box carries the number, followed by the
									// answer in the answer pass; the other boxes hold a single
									// space.
									if ( answer )
									{
										question_number = string.Format(" {0}　{1}", page_question_no, question_list[i].Answer);
									}
									else
									{
										question_number = string.Format(" {0}", page_question_no);
									}

									// 答えの箱
									for ( int j = 0; j < TRAINING_SHEET_ANSWER_BOX_COUNT; ++j )
									{
										RenderParagraph ps3 = new RenderParagraph();
										ps3.Style.LineSpacing = line_spacing;
										ps3.Style.Font = new Font("ＭＳ Ｐ明朝", data.FontSize);
										ps3.Style.TextAlignVert = AlignVertEnum.Bottom;
										ps3.Style.Spacing.Bottom = space;
										ps3.Style.Borders.Bottom = line_def2;
										ps3.Width = ans_box_width;
										if ( j == 0 )
										{
											ps3.Content.AddText(question_number);
										}
										else
										{
											ps3.Content.AddText(" ");
										}

										// Each spacer is added before the box of the same pass, so
										// it lands between boxes in area1.
										switch ( answer_box_size )
										{
											case AnswerBoxSizeEnum.S:
												{
													// ２個目以降ならば、左マージンを設定する
													if ( j > 0 )
													{
														RenderArea area2 = new RenderArea();
														area2.Width = TRAINING_ANSWER_MARGIN;
														area1.Children.Add(area2);
													}
												}
												break;
											case AnswerBoxSizeEnum.M:
											case AnswerBoxSizeEnum.L:
												{
													// ３個目ならば、左マージンを設定する
													if ( j > 1 )
													{
														// For M and L, the first box lives in area0, so the
														// only spacer area1 needs is the one before the
														// third box.
														RenderArea area2 = new RenderArea();
														area2.Width = TRAINING_ANSWER_MARGIN;
														area1.Children.Add(area2);
													}
												}
												break;
											case AnswerBoxSizeEnum.HALF:
												{
													if ( j == 0 )
													{
														RenderArea area2 = new RenderArea();
														Unit mr1 = new Unit(2, UnitTypeEnum.Mm);
														// The spacer ahead of the first HALF box is 180 − 84
														// − 2 = 94mm, followed by 5mm spacers before the
														// other two.
														double t0 = body_width_d.Value - answer_box_width.Value;
														double t1 = (t0 - mr1.Value);
														area2.Width = (Unit)(t1);
														area1.Children.Add(area2);
													}
													else
													{
														// ２個目以降ならば、左マージンを設定する
														RenderArea area2 = new RenderArea();
														area2.Width = TRAINING_ANSWER_MARGIN;
														area1.Children.Add(area2);
													}
												}
												break;
										}

										// 答えの箱を配置する
										if ( answer_box_size == AnswerBoxSizeEnum.M ||
											answer_box_size == AnswerBoxSizeEnum.L )
										{
											// For M and L, the first box shares the row with the
											// question text, and the rest go to area1.
											if ( j == 0 )
											{
												area0.Children.Add(ps3);
											}
											else
											{
												// 解答の文章は面積確定の文章と重なるので別枠として実装。
												area1.Children.Add(ps3);
											}
										}
										else
										{
											// 解答の文章は面積確定の文章と重なるので別枠として実装。
											area1.Children.Add(ps3);
										}
									}
									// area1 is added last, after the number, the text and any
									// first box.
									area0.Children.Add(area1);
								}
								else
								{
									// 訓練用シート以外
									// 番号
									string question_number;
									if ( answer )
									{
										question_number = string.Format(" {0}　{1}",
											page_question_no, question_list[i].Answer);
									}
									else
									{
										question_number = string.Format(" {0}", page_question_no);
									}

									RenderParagraph ps3 = new RenderParagraph();
									ps3.Style.LineSpacing = line_spacing;
									ps3.Style.Font = new Font("ＭＳ Ｐ明朝", data.FontSize);
									ps3.Style.TextAlignVert = AlignVertEnum.Bottom;
									ps3.Style.Spacing.Bottom = space;
									ps3.Style.Borders.Bottom = line_def2;
									// Normal mode has one box: its width comes from the table for
									// S and M, or is the computed width for L (84mm in the
									// example).
									ps3.Width = answer_box_width;
									ps3.Content.AddText(question_number);

									// 面積が決まっている場合
									if ( answer_box )
									{
										// 'prev.height' sizes the box to the question paragraph
										// before it, so its bottom-aligned text and bottom border
										// line up with the end of the question text.
										ps3.Height = "prev.height";
										area0.Children.Add(ps3);
									}
									else
									{
										// 解答欄から溢れています
										if ( answer_box_size == AnswerBoxSizeEnum.HALF )
										{
											// HALF overflow: the box row starts after a left
											// padding of body width minus the box width, and the
											// box fills the rest of the row.
											RenderArea area1 = new RenderArea();
											area1.Width = "parent.width";
											// Example: a padding of 180 − 84 = 96mm.
											Unit mr1 = (Unit)(body_width_d.Value - answer_box_width.Value);
											area1.Style.Padding.Left = mr1;

											// 180 − 96 = 84mm, the same as answer_box_width.
											Unit ans_width = (Unit)(body_width_d.Value - mr1.Value);
											ps3.Width = ans_width;
											area1.Children.Add(ps3);
											area0.Children.Add(area1);
										}
										else
										{
											RenderArea area1 = new RenderArea();
											area1.Width = "parent.width";
											// For FULL, the box starts after 10mm and is 180 − 12
											// = 168mm wide.
											Unit mr1 = new Unit(10, UnitTypeEnum.Mm);
											area1.Style.Padding.Left = mr1;

											Unit mr_unit = new Unit(12, UnitTypeEnum.Mm);
											Unit ans_width = (Unit)(body_width_d.Value - mr_unit.Value);
											ps3.Width = ans_width;
											area1.Children.Add(ps3);
											area0.Children.Add(area1);
										}
									}
								}
								// Each question row goes straight into the body, after its group
								// heading.
								document.Body.Children.Add(area0);

								++page_question_no;
							}
						}
						++question_no;
					}

					index = order.Pop();
				}
			}

			return document;
		}
		#endregion		

		#region ユーティリティ


		/// <summary>用紙の種類を取得</summary>
		/// <param name="data">テスト情報</param>
		/// <returns>用紙の種類</returns>
		private PaperKind GetPaperKind(TestData data)
		{
			// Uses the same mapping as SetPageInfo: B5 and B4 map through, and anything else is
			// A4.
			PaperKind kind = System.Drawing.Printing.PaperKind.A4;

			switch ( data.PrintPageSize )
			{
				case PageSize.psA4:
					break;
				case PageSize.psB5:
					kind = System.Drawing.Printing.PaperKind.B5;
					break;
				case PageSize.psB4:
					kind = System.Drawing.Printing.PaperKind.B4;
					break;
			}

			return kind;
		}

		/// 解答欄の大きさを調べる
		private Unit GetAnswerBoxSize(AnswerBoxSizeEnum value)
		{
			// Unknown enum values fall back to the S width.
			switch ( value )
			{
				case AnswerBoxSizeEnum.S:
					return ANSWER_WIDTH_S;
				case AnswerBoxSizeEnum.M:
					return ANSWER_WIDTH_M;
				case AnswerBoxSizeEnum.L:
					return ANSWER_WIDTH_L;
				case AnswerBoxSizeEnum.HALF:
					return ANSWER_WIDTH_HALF;
				case AnswerBoxSizeEnum.FULL:
					return ANSWER_WIDTH_FULL;
				default:
					return ANSWER_WIDTH_S;
			}
		}

		/// C1 に問題文を出力するための書式設定
		private void FormatQuestion(Question q, RenderParagraph para)
		{
			// Parses inline markers: '#' toggles bold and underline together, '■' toggles italic,
			// and '▼' adds a line break. Other characters collect in buffer, which is flushed with
			// the current style before each marker takes effect.
			string buffer = "";
			bool italic = false;
			bool underline = false;
			bool bold = false;
			Font font = para.Style.Font;
			// fontB is used for the choice labels; fontMag, at 80% of the size, is used for the
			// bracketed numbers at the end.
			Font fontB = new Font("ＭＳ Ｐゴシック", font.Size);
			Font fontMag = new Font(font.Name, (float)(font.Size * 0.8));

			// 問題文
			string statement = q.QuestionStatement;
			for ( int i = 0; i < statement.Length; ++i )
			{
				char c = statement[i];
				switch ( c )
				{
					case '#':
                        // Example: 'ab#cd#e' flushes 'ab' plain and 'cd' bold underlined, then 'e'
                        // plain at the end.
                        para.Content.AddText(buffer, CreateFont(font, italic, underline, bold));
                        buffer = "";
						underline = !underline;
						bold = !bold;
						break;
					case '■':
                        para.Content.AddText(buffer, CreateFont(font, italic, underline, bold));
                        buffer = "";
						italic = !italic;
						break;
					case '▼':
						para.Content.AddText(buffer, CreateFont(font, italic, underline, bold));
						buffer = "";
						para.Content.AddText("\n");
						break;
					default:
						buffer += c;
						break;
				}
			}

			// The tail after the last marker is flushed with the final state, so a marker left
			// open styles the rest of the statement.
			FontStyle style = FontStyle.Regular;
			if ( italic )
			{
				style = FontStyle.Italic;
			}
			if ( underline )
			{
				style = style | FontStyle.Underline;
			}
			if ( bold )
			{
				style = style | FontStyle.Bold;
			}
			Font newFont = new Font(font, style);
            para.Content.AddText(buffer, newFont);


            /////////////////////////////////////////////////////////////////
            // 選択肢

			bool space = false;
			// Each non-empty choice is written as a full-width space, its label in fontB, then its
			// text parsed with fresh style flags. '[' is written only before choice 0, and ']'
			// once after the loop if any choice was written.
			for ( int i = 0; i < q.Choices.Length; ++i )
			{
				if ( q.Choices[i] != string.Empty )
				{
					space = true;
					if ( i == 0 )
					{
                        para.Content.AddText("　[", font);
					}
					else
					{
                        para.Content.AddText("　", font);
					}

                    para.Content.AddText(CHOICE_LABEL[i], fontB);

					// 選択肢
					buffer = "";
					// The flags are reset so a marker left open in the statement or a previous
					// choice does not carry into this choice.
					italic = false;
					underline = false;
					bold = false;

					string choice = q.Choices[i];
					for ( int j = 0; j < choice.Length; ++j )
					{
						char c = choice[j];
						switch ( c )
						{
							case '#':
								para.Content.AddText(buffer, CreateFont(font, italic, underline, bold));
								buffer = "";
								underline = !underline;
								bold = !bold;
								break;
							case '■':
								para.Content.AddText(buffer, CreateFont(font, italic, underline, bold));
								buffer = "";
								italic = !italic;
								break;
							case '▼':
								para.Content.AddText(buffer, CreateFont(font, italic, underline, bold));
								buffer = "";
								para.Content.AddText("\n");
								break;
							default:
								buffer += c;
								break;
						}
					}

					style = FontStyle.Regular;
					if ( italic )
					{
						style = FontStyle.Italic;
					}
					if ( underline )
					{
						style = style | FontStyle.Underline;
					}
					if ( bold )
					{
						style = style | FontStyle.Bold;
					}
					newFont = new Font(font, style);
                    para.Content.AddText(buffer, newFont);
				}
			}

			if ( space )
			{
                para.Content.AddText("]", font);
			}

			// 配置済
			if ( print_word_number )
			{
				// Zero or a negative value prints nothing.
				if ( q.WordNumber > 0 )
				{
					string buf = string.Format("{0}", q.WordNumber);
                    para.Content.AddText("   [", fontMag);
                    para.Content.AddText(buf, fontMag);
                    para.Content.AddText("]", fontMag);
				}
			}

			// 出典ページ
			if ( print_question_page_number )
			{
				if ( q.Page > 0 )
				{
					string buf = string.Format("{0}", q.Page);
					// The '[p.' and ']' use the paragraph font; only the number uses fontMag.
					para.Content.AddText("   [p.");
                    para.Content.AddText(buf, fontMag);
                    para.Content.AddText("]");
				}
			}
		}

		/// <summary>C1 追加のフォント</summary>
		/// <param name="f">フォント</param>
		/// <param name="italic">追加スタイル</param>
		/// <param name="underline">追加スタイル</param>
		/// <param name="bold">追加スタイル</param>
		private Font CreateFont(Font f, bool italic, bool underline, bool bold)
		{
			// The flags combine over Regular; for example, all three true gives Italic | Underline
			// | Bold in the given font's family and size.
			FontStyle style = FontStyle.Regular;
			if ( italic )
			{
				style = FontStyle.Italic;
			}
			if ( underline )
			{
				style = style | FontStyle.Underline;
			}
			if ( bold )
			{
				style = style | FontStyle.Bold;
			}
			return new Font(f, style);
		}

        /// ポイント数をミリにする
		private float PointToMm(float pt)
		{
			// This is the same conversion SetPageInfo does inline: 12pt → 12/72 × 25.4 ≈ 4.23mm.
			return (float)(pt / 72.0 * 25.4);
		}

		/// MS Word の文書を設定する
		private void SetWordDoc(object word_doc)
		{
			try
			{
				// Paper size and line count fail separately: each shows a notice and layout goes
				// on with Word's own value, while any other COM failure becomes a layout error.
				object page_setup = ComHelper.GetProperty(word_doc, "PageSetup");
				try
				{
					// A PrintPageSize other than the three listed sets no paper size.
					switch ( data.PrintPageSize )
					{
						case PageSize.psA4:
							ComHelper.SetProperty1(page_setup, "PaperSize", WORD_A4);
							break;
						case PageSize.psB5:
							ComHelper.SetProperty1(page_setup, "PaperSize", WORD_B5);
							break;
						case PageSize.psB4:
							ComHelper.SetProperty1(page_setup, "PaperSize", WORD_B4);
							break;
					}
				}
				catch( Exception )
				{
					TestSysECommon.ShowInformation("指定された用紙サイズはお使いのプリンタではサポートされていません。\n標準の用紙サイズに設定されました。");
				}

				try
				{
					ComHelper.SetProperty1(page_setup, "LinesPage", data.LinesCount);
				}
				catch ( Exception )
				{
					TestSysECommon.ShowInformation("1ページの行数がワード上で設定可能な範囲を超えています。\n標準の行数に設定されました。");
				}

				// Sets the font size of the style that the WORD_NORMAL_STYLE index selects.
				object style = ComHelper.ExecMethod1(ComHelper.GetProperty(word_doc, "Styles"), "Item", WORD_NORMAL_STYLE);
				object font = ComHelper.GetProperty(style, "Font");
				ComHelper.SetProperty1(font, "Size", data.FontSize);
			}
			catch ( Exception excep )
			{
				throw GetLayoutError(excep.Message);
			}
		}

		/// MS Word 上に ヘッダを配置する
		private void LayoutHeaderWord(object word_doc)
		{
			try
			{			
				// The header values go into document variables rather than typed text; the final
				// Fields.Update refreshes the document's fields so any that read these variables
				// show the values.
				object vars = ComHelper.GetProperty(word_doc, "Variables");
				// param is reused for each Add call as a name and value pair, with numbers
				// converted to strings.
				object[] param = new object[2];
				param[0] = "TestCount";
				param[1] = Convert.ToString(data.TestCount);
				ComHelper.ExecMethod(vars, "Add", param);
				param[0] = "BookTitle";
				param[1] = data.BookTitle;
				ComHelper.ExecMethod(vars, "Add", param);
				param[0] = "TestLabel";
				param[1] = data.TestLabel;
				ComHelper.ExecMethod(vars, "Add", param);
				param[0] = "PageBegin";
				param[1] = Convert.ToString(data.PageBegin);
				ComHelper.ExecMethod(vars, "Add", param);
				param[0] = "PageEnd";
				param[1] = Convert.ToString(data.PageEnd);
				ComHelper.ExecMethod(vars, "Add", param);
				object fields = ComHelper.GetProperty(word_doc, "Fields");
				ComHelper.ExecMethod(fields, "Update");
			}
			catch ( Exception excep )
			{
				throw GetLayoutError(excep.Message);
			}
		}

		/// MS Word 上に 問題文を配置する
		private object LayoutQuestionsWord(object word_app, object word_doc, bool answer)
		{
			object result = null;
			try
			{
				// The body width in points, page width minus both margins, is the base for each
				// answer indent.
				object page_setup = ComHelper.GetProperty(word_doc, "PageSetup");

				float page_width = Convert.ToSingle(ComHelper.GetProperty(page_setup, "PageWidth"));
				float left_margin = Convert.ToSingle(ComHelper.GetProperty(page_setup, "LeftMargin"));
				float right_margin = Convert.ToSingle(ComHelper.GetProperty(page_setup, "RightMargin"));
				float body_width = page_width - left_margin - right_margin;

				// 新しい段落を追加
				object paras_sel = ComHelper.GetProperty(
							ComHelper.GetProperty(
								ComHelper.GetProperty(word_doc, "Paragraphs"),
								"Last"),
							"Range");
				// The selection is placed on the last paragraph's range, and everything after this
				// is typed through that Selection.
				ComHelper.ExecMethod(paras_sel, "Select");
				object word_sel = ComHelper.GetProperty(word_app, "Selection");

				if ( data != null )
				{
					int question_no = 1;
					QuestionsOrder order = new QuestionsOrder();
					int index = order.Pop();
					while ( index != -1 )
					{
						List<Question> question_list = data[index];
						if ( question_list.Count > 0 )
						{
							// 新しい段落を追加
							if ( question_no > 1 )
							{
								// Groups after the first get an extra empty paragraph, which
								// leaves a blank line before their heading.
								NewParagraphWord(word_sel, WORD_STATEMENT_STYLE);
							}
							NewParagraphWord(word_sel, WORD_STATEMENT_STYLE);
							string statement;
							statement = string.Format("[{0}] {1}", question_no, question_statements[index]);
							ComHelper.SetProperty1(word_sel, "Style", WORD_STATEMENT_STYLE);
							InputTextWord(word_sel, statement);

							// 問題文
							int page_question_no = 1;
							for ( int i = 0; i < question_list.Count; ++i )
							{
								if ( !question_list[i].Disabled )
								{
									int type = (int)question_list[i].Type;
									float answer_width;
									// Uses the same type-indexed table as the C1 layout; a type
									// outside 0 to 30 throws and becomes a layout error.
									answer_width = GetAnswerBoxSizeWord(ANSWER_BOX_WIDTH[type]);
									// 本文の幅からの相対指定
									if ( answer_width < 0 )
									{
										// FULL (−20pt) becomes body width − 20pt.
										answer_width = answer_width + body_width;
									}

									// 新しい段落を追加
									NewParagraphWord(word_sel, WORD_QUESTION_STYLE);
									InputTextWord(word_sel, string.Format("({0}) ", page_question_no));
									FormatQuestionWord(question_list[i], word_sel);

									// 解答
									NewParagraphWord(word_sel, WORD_ANSWER_STYLE);
									object para_format = ComHelper.GetProperty(word_sel, "ParagraphFormat");
									// LeftIndent is body width − answer width; with a 450pt body,
									// S indents 337pt and FULL indents 20pt.
									ComHelper.SetProperty1(para_format, "LeftIndent", body_width - answer_width);
									if ( answer )
									{
										// Example: '3. ' plus the answer in the answer pass, and
										// '3.' otherwise.
										statement = string.Format("{0}. {1}", page_question_no, question_list[i].Answer);
									}
									else
									{
										statement = string.Format("{0}.", page_question_no);
									}
									InputTextWord(word_sel, statement);

									++page_question_no;
								}
							}

							++question_no;

						}
						index = order.Pop();
					}
				}
				// The Selection is returned so SaveWord can add the page break for the answer copy
				// where typing stopped.
				result = word_sel;

			}
			catch ( Exception excep )
			{
				throw GetLayoutError(excep.Message);
			}

			return result;
		}

		/// ワードの解答欄の大きさ
		private float GetAnswerBoxSizeWord(AnswerBoxSizeEnum value)
		{
			// Unknown enum values fall back to the S width.
			switch ( value )
			{
				case AnswerBoxSizeEnum.S:
					return WORD_ANSWER_WIDTH_S;
				case AnswerBoxSizeEnum.M:
					return WORD_ANSWER_WIDTH_M;
				case AnswerBoxSizeEnum.L:
					return WORD_ANSWER_WIDTH_L;
				case AnswerBoxSizeEnum.HALF:
					return WORD_ANSWER_WIDTH_HALF;
				case AnswerBoxSizeEnum.FULL:
					return WORD_ANSWER_WIDTH_FULL;
				default:
					return WORD_ANSWER_WIDTH_S;
			}
		}

		/// 問題文をワードに出力するための書式設定
		private void FormatQuestionWord(Question q, object word_sel)
		{
			// Uses the same markers as FormatQuestion, but each run is typed through the Selection
			// with its font flags, '▼' becomes a Word line break, and NUL characters are dropped.
			string buffer = "";
			bool italic = false;
			bool underline = false;
			bool bold = false;

			try
			{
				string statement = q.QuestionStatement;
				for ( int i = 0; i < statement.Length; ++i )
				{
					char c = statement[i];
					switch ( c )
					{
						case '■':
							InputTextWord(word_sel, buffer, italic, underline, bold);
							buffer = "";
							italic = !italic;
							break;
						case '#':
							InputTextWord(word_sel, buffer, italic, underline, bold);
							buffer = "";
							underline = !underline;
							bold = !bold;
							break;
						case '▼':
							InputTextWord(word_sel, buffer, italic, underline, bold);
							buffer = "";
							ComHelper.ExecMethod1(word_sel, "InsertBreak", WORD_LINE_BREAK);
							break;
						case '\0':
							break;
						default:
							buffer += c;
							break;
					}
				}

				// Types the rest of the statement after the last marker, with the flags as they
				// stand.
				InputTextWord(word_sel, buffer, italic, underline, bold);

				bool space = false;
				for ( int i = 0; i < q.Choices.Length; ++i )
				{
					if ( q.Choices[i] != string.Empty )
					{
						space = true;
						if ( i == 0 )
						{
							InputTextWord(word_sel, "　[");
						}
						else
						{
							InputTextWord(word_sel, "　");
						}

						InputTextWord(word_sel, CHOICE_LABEL[i]);

						// Only the buffer is cleared before each choice; the style flags keep
						// whatever state the statement or previous choice left.
						buffer = "";
						string choice = q.Choices[i];
						for ( int j = 0; j < choice.Length; ++j )
						{
							char c = choice[j];
							switch ( c )
							{
								case '■':
									InputTextWord(word_sel, buffer, italic, underline, bold);
									buffer = "";
									italic = !italic;
									break;
								case '#':
									InputTextWord(word_sel, buffer, italic, underline, bold);
									buffer = "";
									underline = !underline;
									bold = !bold;
									break;
								case '▼':
									InputTextWord(word_sel, buffer, italic, underline, bold);
									buffer = "";
									ComHelper.ExecMethod1(word_sel, "InsertBreak", WORD_LINE_BREAK);
									break;
								case '\0':
									break;
								default:
									buffer += c;
									break;
							}
						}
						InputTextWord(word_sel, buffer, italic, underline, bold);
					}
				}

				if ( space )
				{
					InputTextWord(word_sel, "]");
				}

				italic = false;
				underline = false;
				bold = false;

				// 配置済
				if ( print_word_number )
				{
					if ( q.WordNumber > 0 )
					{
						// The word number is typed as '  [n]' with all font flags off.
						string buf = string.Format("  [{0}]", q.WordNumber);
						InputTextWord(word_sel, buf);
					}
				}

				// 出典ページ
				if ( print_question_page_number )
				{
					if ( q.Page > 0 )
					{
						string buf = string.Format("   [p.{0}]", q.Page);
						InputTextWord(word_sel, buf);
					}
				}

			}
			catch ( Exception exc )
			{
				throw GetLayoutError(exc.Message);
			}
		}

		/// ワードで改ページする
		private void NewPageWord(object word_sel)
		{
			try
			{
				// Types a paragraph, a page break and another paragraph, each reset to the default
				// style, so the answer copy starts on a fresh paragraph of the new page.
				NewParagraphWord(word_sel, null);
				ComHelper.ExecMethod1(word_sel, "InsertBreak", WORD_PAGE_BREAK);
				NewParagraphWord(word_sel, null);
			}
			catch ( Exception excep )
			{
				throw GetLayoutError(excep.Message);
			}
		}

		/// 新しい段落
		private void NewParagraphWord(object word_sel, string style)
		{
			try
			{
				ComHelper.ExecMethod(word_sel, "TypeParagraph");
				// A null or empty style falls back to the style named 標準.
				if ( (style != null) && (style != string.Empty) )
				{
					ComHelper.SetProperty1(word_sel, "Style", style);
				}
				else
				{
					ComHelper.SetProperty1(word_sel, "Style", "標準");
				}
			}
			catch ( Exception excep )
			{
				throw GetLayoutError(excep.Message);
			}
		}

		/// ワードにテキストを出力する
		private void InputTextWord(object word_sel, string text, bool italic, bool underline, bool bold)
		{
			try
			{
				// The font flags are set on the Selection before TypeText, so the typed text takes
				// them and they remain for the next call; the two-argument overload sets all three
				// to false.
				object font = ComHelper.GetProperty(word_sel, "Font");
				ComHelper.SetProperty1(font, "Bold", bold);
				ComHelper.SetProperty1(font, "Italic", italic);
				ComHelper.SetProperty1(font, "Underline", underline);
				ComHelper.ExecMethod1(word_sel, "TypeText", text);
			}
			catch ( Exception excep )
			{
				throw GetLayoutError(excep.Message);
			}
		}

		/// ワードにテキストを出力する
		private void InputTextWord(object word_sel, string text)
		{
			InputTextWord(word_sel, text, false, false, false);
		}

		#endregion

		/// コンストラクタ
		public Layout()
		{
			// Data starts null, and filename and question_statements are also left null, so each
			// must be assigned before output.
			data = null;
			print_word_number = false;
			print_question_page_number = false;
			training_sheet_mode = false;
			name_position = default(NamePosition);
			preview_dialog = null;
		}

		#region イベント処理


		/// 印刷する
		public void Print()
		{
			try
			{
				// The dialog comes first, and layout runs only after OK, so cancelling returns
				// without building anything.
				PrintDialog pdlg = new PrintDialog();
				pdlg.AllowCurrentPage = false;
				pdlg.AllowPrintToFile = true;
				pdlg.AllowSelection = false;
				pdlg.AllowSomePages = true;
				pdlg.UseEXDialog = true; 

				if ( pdlg.ShowDialog() != DialogResult.OK )
				{
					return;
				}

				Application.UseWaitCursor = true;
				C1PrintDocument pdoc = LayoutTest();
				// Prints with the settings chosen in the dialog, including a page range when the
				// user picks some pages.
				pdoc.Print(pdlg.PrinterSettings, true);
				Application.UseWaitCursor = false;
			}
			// A printer error is shown like a layout error, and the wait cursor goes.
			catch ( Exception excep )
			{
				Application.UseWaitCursor = false;
				TestSysECommon.ShowError(excep.Message);
			}
		}

		/// 印刷プレビューを見る
		public void PrintPreview()
		{
			try
			{
				// The dialog is built once under a wait cursor and kept for later calls, while
				// each call lays out a new document.
				if ( preview_dialog == null )
				{
					Application.UseWaitCursor = true;
					preview_dialog = new TestSysPrintPreviewDialog();
					Application.UseWaitCursor = false;
				}
				C1PrintDocument pdoc = LayoutTest();
				preview_dialog.Document = pdoc;
				preview_dialog.ShowDialog();
			}
			catch ( TestSysException excep )
			{
				Application.UseWaitCursor = false;
				TestSysECommon.ShowError(excep.Message);
			}
		}

		/// RTF形式で保存する
		public void SaveRtf()
		{
			try
			{
				Application.UseWaitCursor = true;
				C1PrintDocument pdoc = LayoutTest();
				// Writes to filename, which must be set through FileName beforehand.
				pdoc.Export(filename, true);
				Application.UseWaitCursor = false;
			}
			catch ( TestSysException excep )
			{
				Application.UseWaitCursor = false;
				TestSysECommon.ShowError(excep.Message);
			}
		}


		/// ワード形式で保存する
		public void SaveWord()
		{
			object word_app = null;
			object word_doc;
			// The template path is the application folder plus the relative template name.
			string template_path = Application.StartupPath + WORD_TEMPLATE_NAME;
			try
			{
				// Word is reached by ProgID and late binding; a missing registration is reported
				// before Word is started.
				Type word_type = Type.GetTypeFromProgID("Word.Application");
				if ( word_type == null )
				{
					throw GetLayoutError("マイクロソフトワードが正しくインストールされていません。");
				}
				word_app = Activator.CreateInstance(word_type);
				object word_docs = ComHelper.GetProperty(word_app, "Documents");
				// Creates a new document based on the template, then takes it as the active
				// document.
				ComHelper.ExecMethod1(word_docs, "Add", template_path);
				word_doc = ComHelper.GetProperty(word_app, "ActiveDocument");

				SetWordDoc(word_doc);
				LayoutHeaderWord(word_doc);
				object word_sel;
				word_sel = LayoutQuestionsWord(word_app, word_doc, false);
				if ( data.PrintAnswer )
				{
					NewPageWord(word_sel);
					// The answer copy is typed after the page break; its returned Selection is not
					// kept.
					LayoutQuestionsWord(word_app, word_doc, true);
				}

				ComHelper.ExecMethod1(word_doc, "SaveAs", filename);
				// Word quits only after SaveAs has written filename.
				ComHelper.ExecMethod(word_app, "Quit");
			}
			catch ( TestSysException excep )
			{
				// On failure Word is told to quit so its instance does not stay open. A
				// TestSysException passes through as is, any other exception is wrapped, and both
				// reach the caller.
				if ( word_app != null )
				{
					ComHelper.ExecMethod(word_app, "Quit");
				}
				throw excep;
			}
			catch ( Exception excep )
			{
				if ( word_app != null )
				{
					ComHelper.ExecMethod(word_app, "Quit");
				}
				throw GetLayoutError(excep.Message);
			}
		}

		/// 一太郎形式で保存する
		public void SaveTaro()
		{
		}

		/// <summary>ワードが使えるかチェックする</summary>
		/// <returns>ワードを使用可能であれば true</returns>
		public static bool CheckWord()
		{
			try
			{
				// This only checks that the ProgID is registered; an exception counts as not
				// available.
				if ( Type.GetTypeFromProgID("Word.Application") != null )
				{
					return true;
				}
			}
			catch ( Exception )
			{
			}
			return false;
		}

		/// <summary>太郎はあるかチェック</summary>
		/// <returns>一太郎を使用可能であれば true</returns>
		public static bool CheckTaro()
		{
			try
			{
				// The same registration check as CheckWord, for this ProgID.
				if ( Type.GetTypeFromProgID("JXW.Application") != null )
				{
					return true;
				}
			}
			catch ( Exception )
			{
			}
			return false;
		}

		#endregion

		#region TestSysView

		public virtual void ShowTestData(TestData data)
		{
		}
		public virtual void SetQuestionTypes(Dictionary<int, string> labels, Dictionary<int, string> statements)
		{
			// Stores only the statements, keyed by group index, for the group headings; labels are
			// not kept.
			question_statements = statements;
		}
		public virtual void SetWaiting(bool waiting)
		{
        }
		#endregion

		#region プロパティ

		/// TestData
		public TestData Data
		{
			get
			{
				return this.data;
			}
			set
			{
				data = value;
				// Also refreshes training_sheet_mode; assigning null throws NullReferenceException
				// because IsTrainingSheet is read.
				training_sheet_mode = data.IsTrainingSheet;
			}
		}


		/// ファイル名
		public string FileName
		{
			get
			{
				return filename;
			}
			set
			{
				filename = value;
			}
		}

		/// 配置済番号を印刷するかどうか(true/false)
		public bool PrintWordNumber
		{
			get
			{
				return print_word_number;
			}
			set
			{
				print_word_number = value;
			}
		}

		/// 問題の出典ページを印刷するかどうか(true/false)
		public bool PrintQuestionPageNumber
		{
			get
			{
				return print_question_page_number;
			}
			set
			{
				print_question_page_number = value;
			}
		}

		/// 名前の位置
		public NamePosition NamePos
		{
			get
			{
				return name_position;
			}
			set
			{
				name_position = value;
			}
		}
		#endregion

		#region IDisposable

		/// <summary>Disposeパターン実装のための仮想メソッド</summary>
		/// <param name="disposing">Disposeメソッドで呼ばれればtrue。 デストラクターでの呼び出しならfalse。</param>
		protected virtual void Dispose(bool disposing)
		{
			// 使い回していたプレビューダイアログを解放する
			if ( disposing && preview_dialog != null )
			{
				// Nulling the field makes a second Dispose call do nothing.
				preview_dialog.Dispose();
				preview_dialog = null;
			}
		}

		/// IDisposable実装
		public void Dispose()
		{
			// このオブジェクトによって使用されたすべてのリソースを解放します。
			Dispose(true);
			// このオブジェクトがファイナライザによって処理されないようにします。
			GC.SuppressFinalize(this);
		}

		#endregion

		/// 静的初期化子
		static Layout()
		{
			// These units are parsed once and shared by all instances.
			ANSWER_WIDTH_S = new Unit("40mm");
			ANSWER_WIDTH_M = new Unit("60mm");
			ANSWER_WIDTH_L = new Unit("80mm");
			// The HALF width is 81mm here, but the C1 layout replaces it with the computed
			// half-row width.
			ANSWER_WIDTH_HALF = new Unit("81mm"); //(80mm + 1mm)
			ANSWER_WIDTH_FULL = Unit.Auto; //autosize

			TRAINING_ANSWER_MARGIN = new Unit("5mm");

			CHOICE_LABEL = new string[] {"ア. ", "イ. ", "ウ. ", "エ. "};

			// Indexed by (int)Question.Type in both layouts; its 31 entries cover types 0 to 30.
			ANSWER_BOX_WIDTH = new AnswerBoxSizeEnum[31] {
				AnswerBoxSizeEnum.S,	// 0
				AnswerBoxSizeEnum.S,	// 1
				AnswerBoxSizeEnum.S,	// 2
				AnswerBoxSizeEnum.S,	// 3
				AnswerBoxSizeEnum.S,	// 4
				AnswerBoxSizeEnum.L,	// 5
				AnswerBoxSizeEnum.S,	// 6
				AnswerBoxSizeEnum.S,	// 7
				AnswerBoxSizeEnum.S,	// 8
				AnswerBoxSizeEnum.S,	// 9
				AnswerBoxSizeEnum.S,	// 10
				AnswerBoxSizeEnum.S,	// 11
				AnswerBoxSizeEnum.S,	// 12
				AnswerBoxSizeEnum.S,	// 13
				AnswerBoxSizeEnum.L,	// 14
				AnswerBoxSizeEnum.L,	// 15
				AnswerBoxSizeEnum.L,	// 16
				AnswerBoxSizeEnum.S,	// 17
				AnswerBoxSizeEnum.S,	// 18
				AnswerBoxSizeEnum.S,	// 19
				AnswerBoxSizeEnum.S,	// 20
				AnswerBoxSizeEnum.HALF,	// 21
				AnswerBoxSizeEnum.S,	// 22
				AnswerBoxSizeEnum.HALF,	// 23
				AnswerBoxSizeEnum.HALF,	// 24
				AnswerBoxSizeEnum.HALF,	// 25
				AnswerBoxSizeEnum.FULL,	// 26
				AnswerBoxSizeEnum.FULL,	// 27
				AnswerBoxSizeEnum.FULL,	// 28
				AnswerBoxSizeEnum.FULL,	// 29
				AnswerBoxSizeEnum.S 	// 30
			};
		}

	}
}
