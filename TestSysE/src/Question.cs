/*
 * Holds one question's data: word, page, number, level, type, statement, up to four choices,
 * answer, word-book number and a disabled flag. Its setters silently ignore out-of-range values
 * instead of throwing. Instances sort by page, then number, and Clone gives the copy its own
 * choices array. TestDataDb fills these objects by writing straight into the array returned by
 * Choices.
 */
using System;
using System.Collections.Generic;

namespace TestSysE
{
	/// <summary>
	/// 問題1件を表すクラス
	/// </summary>
	public class Question : IComparable<Question>, ICloneable, IDisposable
	{
		// 各メンバー
		string	word;				// 英単語
		int		page;				// 教材のページ
		int		number;				// 問題番号
		int		level;				// レベル
		QuestionType	type;		// 問題のタイプ
		string	question_statement;	// 問題文
		string[]choices;			// 選択肢
		string	answer;				// 正答

		bool	disabled;			// すでに記憶した扱い=true (出題しない)

		int		word_number;		// 単語帳の番号

		/// <summary>
		/// Fixes the length of every choices array at construction, matching the four choice
		/// columns TestDataDb reads and writes.
		/// </summary>
		static int MaxChoicesCount = 4;		// 選択肢の数

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Question()
		{
			word = question_statement = "";
			page = number = level = 0;
			type = QuestionType.None;
			disabled = false;
			word_number = 0;

			choices = new string[MaxChoicesCount];
			for (int i = 0; i < MaxChoicesCount; i++)
				choices[i] = "";
			answer = "";
		}

		/// <summary>
		/// 比較（ソートのため）
		/// </summary>
		/// <param name="other">比較対象の他のオブジェクト</param>
		/// <returns>比較対象より小さければ-1、大きければ1、同じなら0</returns>
		public virtual int CompareTo(Question other)
		{
			// Orders by page, then by number within a page: page 3 number 7 sorts after page 3
			// number 5 (returns 1) but before page 4 number 1. other must not be null.
			int ret = 0;
			if (this.page < other.page)
			{
				ret = -1;
			}
			else if (this.page > other.page)
			{
				ret = 1;
			}
			else
			{
				if (this.number < other.number)
					ret = -1;
				else if (this.number > other.number)
					ret = 1;
			}
			return ret;
		}

		/// <summary>
		/// コピーを作成。ただし問題文(string)はcloneしない
		/// </summary>
		/// <returns>クローンオブジェクト</returns>
		public virtual object Clone()
		{
			Question copy = new Question();
			copy.word = (string)word.Clone();
			copy.page = page;
			copy.number = number;
			copy.level = level;
			copy.type = type;
			copy.question_statement = question_statement;
			// copy.choices is the fresh array made by the constructor, so the clone does not share
			// its array with this object.
			choices.CopyTo(copy.choices, 0);
			copy.answer = answer;
			copy.disabled = disabled;
			copy.word_number = word_number;

			return copy;
		}

		/// <summary>
		/// 英単語プロパティ
		/// </summary>
		public string Word
		{
			get { return word; }
			set { word = value; }
		}

		/// <summary>
		/// ページプロパティ
		/// </summary>
		public int Page
		{
			get { return page; }
			// Values of 0 or below are dropped and the old page is kept, so a page that was never
			// set stays at the constructor's 0.
			set
			{
				// ページが0以下になることはありえない
				if (value > 0)
					page = value;
			}
		}

		/// <summary>
		/// 問題番号プロパティ
		/// </summary>
		public int Number
		{
			get { return number; }
			set { number = value; }
		}

		/// <summary>
		/// レベルプロパティ
		/// </summary>
		public int Level
		{
			get { return level; }
			// Any other value, such as 2, is ignored and the previous level stays.
			set
			{
				// レベルは0か1のいずれか
				if (value == 0 || value == 1)
					level = value;
			}
		}

		/// <summary>
		/// 問題のタイププロパティ
		/// </summary>
		public QuestionType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// 問題文プロパティ
		/// </summary>
		public string QuestionStatement
		{
			get { return question_statement; }
			set { question_statement = value; }
		}

		/// <summary>
		/// 選択肢プロパティ
		/// </summary>
		public string[] Choices
		{
			// Returns the internal array itself, so writing q.Choices[i] changes this question
			// directly.
			get { return choices; }
			set
			{
				// Copies at most four entries. With fewer, the array is first cleared to nulls so
				// no stale choice remains; a two-element value leaves slots 2 and 3 null rather
				// than empty. value must not be null.
				int copyLen = value.Length;
				if (copyLen > MaxChoicesCount)
				{
					copyLen = MaxChoicesCount;
				}
				else if (copyLen < MaxChoicesCount)
				{
					Array.Clear(this.choices, 0, MaxChoicesCount);
				}
				Array.Copy(value, 0, this.choices, 0, copyLen);
			}
		}

		/// <summary>
		/// 正答プロパティ
		/// </summary>
		public string Answer
		{
			get { return answer; }
			set { answer = value; }
		}

		/// <summary>
		/// 「すでに記憶済みマーク」プロパティ
		/// </summary>
		public bool Disabled
		{
			get { return disabled; }
			set { disabled = value; }
		}

		/// <summary>
		/// 単語帳番号プロパティ
		/// </summary>
		public int WordNumber
		{
			get { return word_number; }
			set
			{
				// 番号は正の数
				if (value > 0)
					word_number = value;
			}
		}

		~Question()
		{
			Dispose(false);
		}

		#region IDisposable に関するメンバー

		/// <summary>
		/// Holds nothing to release; the finalizer and Dispose both come here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
