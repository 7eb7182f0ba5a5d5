/*
 * Edits a parser plugin in a dialog. The Plugin setter copies the plugin's script path and three
 * function names into text boxes, and reading Plugin copies the trimmed text back into that same
 * object. The browse handler fills the script path from a file picker and remembers its folder.
 * The OK handler reads Plugin and asks the plugin set to validate it, closing only when no error
 * text comes back.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DraveTec;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LiveDataFeedParserDlg.xaml
    /// </summary>
    public partial class LiveDataFeedParserDlg
    {
        /// <summary>
        /// Used only to validate the edited plugin on OK; _isNewPlugin is passed along with it.
        /// </summary>
        private ParserPluginSet _parserPluginSet;
        private bool _isNewPlugin;
        private ParserPlugin _plugin;

        public LiveDataFeedParserDlg(ParserPlugin parserPlugin, ParserPluginSet parserPluginSet, bool isNewPlugin)
        {
            InitializeComponent();

            // set the ParserPlugin - this will update the UI
            this.Plugin = parserPlugin;

            this._parserPluginSet = parserPluginSet;
            this._isNewPlugin = isNewPlugin;
        }

        public ParserPlugin Plugin
        {
            get
            {
                // Writes back into the object given to the setter rather than into a copy, so each
                // read changes the caller's plugin. Name comes from the path:
                // "C:\Scripts\ticker.brs" gives "ticker".
                this._plugin.Path = this.txtBoxPluginScript.Text.Trim();
                this._plugin.Name = Path.GetFileNameWithoutExtension(this._plugin.Path);
                this._plugin.ParseFeedFunctionName = this.txtBoxParserFunctionName.Text.Trim();
                this._plugin.UserAgentFunctionName = this.txtBoxUserAgentFunctionName.Text.Trim();
                this._plugin.ParseUVFunctionName = this.txtBoxUserVarFunctionName.Text.Trim();

                return this._plugin;
            }
            set
            {
                this._plugin = value;
                this.txtBoxPluginScript.Text = this._plugin.Path;
                this.txtBoxParserFunctionName.Text = this._plugin.ParseFeedFunctionName;
                this.txtBoxUserAgentFunctionName.Text = this._plugin.UserAgentFunctionName;
                this.txtBoxUserVarFunctionName.Text = this._plugin.ParseUVFunctionName;
            }

        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // browse for an plugin script file
            System.Windows.Forms.OpenFileDialog openDlg = new System.Windows.Forms.OpenFileDialog();
            openDlg.Filter = "brs files (*.brs)|*.brs|All files (*.*)|*.*";

            // Starts in the folder last stored for plugin scripts. On OK, the chosen file's folder
            // is stored back for the next browse.
            openDlg.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.PluginScriptsAutoruns);
            System.Windows.Forms.DialogResult dlgResult = openDlg.ShowDialog();
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                // set the script file browsed to textBox
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PluginScriptsAutoruns, Path.GetDirectoryName(openDlg.FileName));
                this.txtBoxPluginScript.Text = openDlg.FileName;
            }

        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // validate the parser plugin; if it is not valid, show the error to the user
            string error = this._parserPluginSet.ParserPluginIsValid(this.Plugin, this._isNewPlugin);
            // A null or empty message means the plugin is valid. Otherwise the dialog stays open
            // so the user can correct the fields.
            if (string.IsNullOrEmpty(error))
            {
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show(error, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
