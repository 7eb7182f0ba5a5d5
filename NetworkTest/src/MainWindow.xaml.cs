/*
 * Wires the test window to a NetworkTestManager. The constructor fills the proxy fields from the
 * saved settings and hooks three manager callbacks: each started test is added to the list and
 * scrolled into view, a finished test refreshes the list, and each output line is appended to the
 * output box. The external and proxy buttons save the proxy fields before running their tests. The
 * local button checks the unit address first and shows a warning instead of running when the
 * address is rejected.
 */
using System;
using System.Windows;
using NetworkTest.Properties;

namespace NetworkTest
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set by each constructor call, so GetInstance returns the most recently built window, or
        /// null before any window exists.
        /// </summary>
        private static MainWindow _instance;
        private readonly NetworkTestManager _testManager = new NetworkTestManager();

        public MainWindow()
        {
            _instance = this;
            InitializeComponent();

            // The fields are filled before the callbacks are hooked, so a saved proxy is shown
            // even if no test is ever run.
            cbUseProxyServer.IsChecked = Settings.Default.UseProxyServer;
            txtProxyServerAddress.Text = Settings.Default.ProxyServerAddress;
            txtProxyServerPort.Text = Settings.Default.ProxyServerPort;

            _testManager.OnStartTest = OnStartTest;
            _testManager.OnCompleteTest = OnCompleteTest;
            _testManager.OnOutputLine = OnOutputLine;
        }

        public static MainWindow GetInstance()
        {
            return _instance;
        }

        private void OnStartTest(Test test)
        {
            lvTests.Items.Add(test);
            lvTests.ScrollIntoView(test);
        }

        private void OnCompleteTest(Test test)
        {
            // Test's properties raise no change notifications, so a finished test's new Result and
            // Passed show only after this refresh redraws every row.
            lvTests.Items.Refresh();
        }

        private void OnOutputLine(string output)
        {
            txtOutput.AppendText(output + Environment.NewLine);
            txtOutput.ScrollToEnd();
        }

        /// <summary>
        /// The external and proxy tests read the proxy from the settings, so the fields are saved first;
        /// a proxy built from other settings is dropped.
        /// </summary>
        private void SaveProxySettings()
        {
            // a run going on keeps its proxy (the click is dropped, and the next one saves)
            if (_testManager.Busy)
                return;
            // The fields are trimmed before the comparison, as they are before saving. A port
            // edited from "8080" to " 8080 " therefore counts as unchanged and keeps the current
            // proxy.
            if (Settings.Default.UseProxyServer != (cbUseProxyServer.IsChecked == true)
                || Settings.Default.ProxyServerAddress != txtProxyServerAddress.Text.Trim()
                || Settings.Default.ProxyServerPort != txtProxyServerPort.Text.Trim())
                NetworkTestManager.ResetWebProxy();
            // IsChecked is a nullable bool; comparing it with true turns an unset or indeterminate
            // box into false.
            Settings.Default.UseProxyServer = cbUseProxyServer.IsChecked == true;
            Settings.Default.ProxyServerAddress = txtProxyServerAddress.Text.Trim();
            Settings.Default.ProxyServerPort = txtProxyServerPort.Text.Trim();
            // Only the user-scoped values are written here; the application-scoped host settings
            // are not touched.
            Settings.Default.Save();
        }

        private void btnExternalTests_Click(object sender, RoutedEventArgs e)
        {
            SaveProxySettings();
            _testManager.RunExternalNetworkTests();
        }

        private void btnLocalTests_Click(object sender, RoutedEventArgs e)
        {
            // The address is trimmed before it is checked, and the same trimmed text is passed to
            // the tests.
            string address = txtLocalUnitAddress.Text.Trim();
            if (!NetworkTestManager.TestNetworkAddress(address))
            {
                MessageBox.Show(this, Test.LocalizedString("InvalidAddress"), Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            _testManager.RunLocalNetworkTests(address);
        }

        private void btnProxyTests_Click(object sender, RoutedEventArgs e)
        {
            SaveProxySettings();
            _testManager.RunProxyServerTests();
        }
    }
}
