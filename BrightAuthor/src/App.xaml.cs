using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// The authoring program's start: opens Window1 (StartupUri in App.xaml).
    /// </summary>
    public partial class App : Application
    {
        public static BATraceListener myTraceListener = new BATraceListener();
    }
}
