/*
 * Returns a constant version string and the notice file name. Neither method reads any file.
 */
namespace TestSysE
{
	public class VersionInfo
	{
		private const string VERSION = "2.2.9";
		private const string NOTICE_FILE_NAME = "notice.txt";
		
		public static string GetVersion()
		{
			return VERSION;
		}

		public static string GetNoticeFile()
		{
			return NOTICE_FILE_NAME;
		}
	}
}
