/*
 * The interface a view implements to show test data, take numbered question-type texts and toggle
 * waiting.
 */
using System;
using System.Collections.Generic;

namespace TestSysE
{
	public interface TestSysView
	{
		void ShowTestData(TestData data);

		void SetQuestionTypes(Dictionary<int, String>labels,
						Dictionary<int, string>statements);

		void SetWaiting(bool waiting);
	}
}
