using System;
using System.IO;
using TestSysE;

/// <summary>
/// サンプルの問題データベースを作る。タブ区切りの問題ファイルを TestDataDb で登録する。
/// 使い方: mono MakeSampleBank.exe questions.tsv testsyse.db
/// 列: 単語, ページ, 番号, レベル, 問題タイプ, 問題文, 選択肢1～4, 正答, 単語帳番号
/// </summary>
public class MakeSampleBank
{
	public static void Main(string[] args)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[1])));
		using (TestDataDb db = new TestDataDb())
		{
			db.CreateNewDb(args[1]);
			db.BeginTransaction();
			foreach (string line in File.ReadAllLines(args[0]))
			{
				string[] f = line.Split('\t');
				Question q = new Question();
				q.Word = f[0];
				q.Page = Convert.ToInt32(f[1]);
				q.Number = Convert.ToInt32(f[2]);
				q.Level = Convert.ToInt32(f[3]);
				q.Type = (QuestionType)Convert.ToInt32(f[4]);
				q.QuestionStatement = f[5];
				q.Choices = new string[] { f[6], f[7], f[8], f[9] };
				q.Answer = f[10];
				q.WordNumber = Convert.ToInt32(f[11]);
				db.AddQuestion(q);
			}
			db.CommitTransaction();
			db.AnalyzeDB();
		}
	}
}
