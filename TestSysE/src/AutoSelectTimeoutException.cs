/*
 * Exception type derived from TestSysException, with an optional message passed to its base.
 */
namespace TestSysE
{
    public class AutoSelectTimeoutException : TestSysException
    {
        public AutoSelectTimeoutException(string msg) : base(msg) { }

        public AutoSelectTimeoutException() { }
    }
}
