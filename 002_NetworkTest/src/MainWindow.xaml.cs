using System.Windows;

namespace NetworkTest
{
    public partial class MainWindow : Window
    {
        private static MainWindow _instance;

        public MainWindow()
        {
            _instance = this;
            InitializeComponent();
        }

        public static MainWindow GetInstance()
        {
            return _instance;
        }
    }
}
