/*
 * Edits a list of video time code events in a WPF dialog, where each event pairs timeout text with
 * a command. Assigning the public property copies the items into a backing collection and builds
 * one editable row per item from a XAML template. Each row has a timeout box, a command combo box,
 * a parameter panel and a remove link. On OK, the rows are read back into the backing collection
 * and their timeouts are checked before the dialog closes. Reading the property then returns
 * copies of the saved items.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    public partial class AddVideoTimeCodeEventsDlg : Window
    {
        /// <summary>
        /// Backing list shared by the property, the OK handler and ErrorsFound. The setter fills
        /// it, and the OK handler rebuilds it from the on-screen rows.
        /// </summary>
        private ObservableCollection<VideoTimeCodeCommandItem> _videoTimeCodeCommandItems =
            new ObservableCollection<VideoTimeCodeCommandItem>();

        public AddVideoTimeCodeEventsDlg()
        {
            InitializeComponent();
        }

        public ObservableCollection<VideoTimeCodeCommandItem> VideoTimeCodeCommandItems
        {
            get
            {
                // Returns fresh copies and drops items whose Timeout is empty. For example, rows
                // ("", cmd) and ("500", cmd) yield a single item.
                ObservableCollection<VideoTimeCodeCommandItem> vtcciCollection =
                    new ObservableCollection<VideoTimeCodeCommandItem>();

                foreach (VideoTimeCodeCommandItem vtcci in _videoTimeCodeCommandItems)
                {
                    if (vtcci.Timeout.Length > 0)
                    {
                        vtcciCollection.Add(new VideoTimeCodeCommandItem(vtcci.Timeout, vtcci.FenmeTecCmd));
                    }
                }
                
                return vtcciCollection;
            }

            set
            {
                // Clearing first keeps a second assignment from stacking old items in the backing
                // list.
                _videoTimeCodeCommandItems.Clear();

                foreach (VideoTimeCodeCommandItem vtcci in value)
                {
                    _videoTimeCodeCommandItems.Add(new VideoTimeCodeCommandItem(vtcci.Timeout, vtcci.FenmeTecCmd));
                    // Builds the visible row from the caller's item, while the backing list keeps
                    // its own copy.
                    AddVideoTimeCodeItem(vtcci);
                }
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Overwrites the backing list with what is on screen, so the validation below checks
            // the current row values.
            String err = GetVideoTimeCodeCommandItems(ref _videoTimeCodeCommandItems);
            if (err != string.Empty)
            {
                System.Windows.MessageBox.Show(err, BrightAuthorUtils.GetLocalizedString("EntryError"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            else
            {
                // On a bad timeout the dialog stays open, though the backing list already holds
                // the rows as read.
                if (ErrorsFound())
                {
                    return;
                }

                // Save changes
                DialogResult = true;
            }
        }

        private string GetVideoTimeCodeCommandItems(ref ObservableCollection<VideoTimeCodeCommandItem> videoTimeCodeCommandItems)
        {
            // If a row fails partway through, the list keeps only the rows read before it.
            videoTimeCodeCommandItems.Clear();

            // Every child is cast to StackPanel, because AddBSCmd adds only template rows here.
            foreach(StackPanel sp in spVideoTimeCodeEvents.Children)
            {
                TextBox txtBoxTimeoutItem = (TextBox)LogicalTreeHelper.FindLogicalNode(sp, "txtBoxTimeoutItem");
                FenmeTecCmd bsCmd = null;
                string err = FenmeTecCmdMgr.GetCommandSets(sp, out bsCmd);
                // The first row error stops the scan and is returned for display.
                if (err != string.Empty)
                    return err;

                VideoTimeCodeCommandItem vtcci = new VideoTimeCodeCommandItem(txtBoxTimeoutItem.Text, bsCmd);
                videoTimeCodeCommandItems.Add(vtcci);
            }

            return string.Empty;
        }

        private void btnRemoveCommand_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;
            // AddBSCmd set this Tag to the link's own row, so each link removes exactly its row.
            StackPanel sp = hyperlink.Tag as StackPanel;
            spVideoTimeCodeEvents.Children.Remove(sp);
        }

        private ComboBox AddBSCmd(out TextBox txtBoxTimeoutItem)
        {
            svCommands.Visibility = Visibility.Visible;
            // Each call loads a new copy of the template, so rows never share controls.
            Stream stream = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/BrightAuthor;component/Templates/VideoTimeCodeLine.xml")).Stream;
            DependencyObject dependencyObject = (DependencyObject)XamlReader.Load(stream);
            stream.Close();

            StackPanel sp = (StackPanel)dependencyObject;
            spVideoTimeCodeEvents.Children.Add(sp);

            Hyperlink hyperlink = (Hyperlink)LogicalTreeHelper.FindLogicalNode(sp, "btnRemoveCommand");
            hyperlink.Tag = sp;
            hyperlink.Click += new RoutedEventHandler(btnRemoveCommand_Click);

            StackPanel spCommandParameters = (StackPanel)LogicalTreeHelper.FindLogicalNode(sp, "spCommandParameters");

            txtBoxTimeoutItem = (TextBox)LogicalTreeHelper.FindLogicalNode(sp, "txtBoxTimeoutItem");

            ComboBox cbCommandNames = (ComboBox)LogicalTreeHelper.FindLogicalNode(sp, "cbCommandNames");
            // The combo box carries its parameter panel in Tag, so the selection handler reaches
            // it without searching the tree.
            cbCommandNames.Tag = spCommandParameters;
            cbCommandNames.SelectionChanged += new SelectionChangedEventHandler(cbCommandNames_SelectionChanged);
            // Only commands that IsCommandSupported accepts are listed. Each item shows Label and
            // keeps the command in Tag.
            List<FenmeTecCmd> fenmeTecCmdKeys = FenmeTecCmdMgr.CommandSetList;
            foreach (FenmeTecCmd cmdKey in fenmeTecCmdKeys)
            {
                if (FenmeTecCmdMgr.IsCommandSupported(cmdKey))
                {
                    System.Windows.Controls.ComboBoxItem cbItem = new System.Windows.Controls.ComboBoxItem();
                    cbItem.Content = cmdKey.Label;
                    cbItem.Tag = cmdKey;
                    cbCommandNames.Items.Add(cbItem);
                }
            }

            return cbCommandNames;
        }

        private void AddVideoTimeCodeItem(VideoTimeCodeCommandItem vtcci)
        {
            TextBox txtBoxTimeoutItem;
            ComboBox cbCommandNames = AddBSCmd(out txtBoxTimeoutItem);
            txtBoxTimeoutItem.Text = vtcci.Timeout;
            cbCommandNames.SelectedIndex = -1;

            int index = 0;
            int selIndex = -1;
            foreach (System.Windows.Controls.ComboBoxItem item in cbCommandNames.Items)
            {
                FenmeTecCmd bsCmdKey = (FenmeTecCmd)item.Tag;
                // Matches by Name. The matched item's Tag is then swapped for the caller's command
                // object, so its stored values are the ones passed to UpdateCommandParameters when
                // the selection fires.
                if (bsCmdKey.Name == vtcci.FenmeTecCmd.Name)
                {
                    item.Tag = vtcci.FenmeTecCmd;
                    selIndex = index;
                    break;
                }
                ++index;
            }

            // When no listed command has the same name, for example an unsupported one, the first
            // entry is selected instead.
            if (selIndex < 0)
            {
                selIndex = 0;
                cbCommandNames.SelectedIndex = selIndex;
            }
            else
                cbCommandNames.SelectedIndex = selIndex;
        }

        private void addButton_Click(object sender, RoutedEventArgs e)
        {
            TextBox txtBoxTimeoutItem;
            // A new row starts with an empty timeout and no command selected.
            ComboBox cbCommandNames = AddBSCmd(out txtBoxTimeoutItem);
        }

        private void cbCommandNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                // With no selection there is no command to show parameters for.
                if (cb.SelectedIndex == -1)
                    return;

                StackPanel spCommandParameters = cb.Tag as StackPanel;

                System.Windows.Controls.ComboBoxItem cbItem = (System.Windows.Controls.ComboBoxItem)cb.Items[cb.SelectedIndex];
                FenmeTecCmd bsCmdKey = (FenmeTecCmd)cbItem.Tag;

                // Rebuilds the row's parameter panel for the chosen command.
                FenmeTecCmdMgr.UpdateCommandParameters(spCommandParameters, bsCmdKey);
            }
        }

        private void btnAddTimeCode_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Swaps the add button image for the hover version from application resources.
            System.Windows.Controls.Image img = (System.Windows.Controls.Image)System.Windows.Application.Current.TryFindResource("btn_addNew_over");
            imgAddTimeCode.Source = img.Source;
        }

        private void btnAddTimeCode_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Controls.Image img = (System.Windows.Controls.Image)System.Windows.Application.Current.TryFindResource("btn_addNew_normal");
            imgAddTimeCode.Source = img.Source;
        }

        /// <summary>
        /// Returns true after showing a message for the first non-empty timeout that does not parse
        /// as a non-negative Int32. For example, "250" passes, while "-1" or "abc" fails. Empty
        /// timeouts are skipped because the getter drops them anyway.
        /// </summary>
        private bool ErrorsFound()
        {
            foreach (VideoTimeCodeCommandItem vtcci in _videoTimeCodeCommandItems)
            {
                if (vtcci.Timeout.Length > 0)
                {
                    Int32 temp = 0;
                    if (!Int32.TryParse(vtcci.Timeout, out temp) || temp < 0)
                    {
                        string err = BrightAuthorUtils.GetLocalizedString("TimeoutMustBeNumber");
                        System.Windows.MessageBox.Show(err, BrightAuthorUtils.GetLocalizedString("EntryError"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
