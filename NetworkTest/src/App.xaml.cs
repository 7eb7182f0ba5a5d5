using System.Windows;

namespace NetworkTest
{
    /// <summary>
    /// The network test program's start: opens MainWindow (StartupUri in App.xaml).
    /// </summary>
    public partial class App : Application
    {
    }
}
