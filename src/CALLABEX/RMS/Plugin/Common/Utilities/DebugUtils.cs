using System;
using System.Diagnostics;

namespace CALLABEX.RMS.Plugin.Common.Utilities
{
    public class DebugUtils
    {
        /// <summary>
        /// Reports an exception that callers only expect in a faulty state: it is written to the trace
        /// listeners, and a debug build also fails an assertion with it.
        /// </summary>
        public static void ShowExceptionAssert(Exception exception)
        {
            Trace.WriteLine(exception.ToString(), "Exception");
            Debug.Fail(exception.Message, exception.ToString());
        }
    }
}
