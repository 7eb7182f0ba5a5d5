using System.Diagnostics;

namespace BrightAuthor
{
    /// <summary>
    /// The program's trace output (App.myTraceListener): a failed Assert writes its message to the
    /// trace listeners and goes on, unlike Debug.Assert, which stops a release user with a dialog.
    /// </summary>
    public class BATraceListener : DefaultTraceListener
    {
        public void Assert(bool condition, string message)
        {
            if (!condition)
            {
                WriteLine("Assertion failed: " + message);
            }
        }
    }
}
