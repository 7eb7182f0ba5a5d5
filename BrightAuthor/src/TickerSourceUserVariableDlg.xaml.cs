/*
 * Shows a dialog for choosing one of the current sign's user variables by name. The combo box is
 * filled once, at construction, from Sign.CurrentSign's user variable set. UserVariableName
 * presets or reads the choice by matching item text. The OK handler closes the dialog only when an
 * item is selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace BrightAuthor
{
    public partial class TickerSourceUserVariableDlg : Window
    {
        private ObservableCollection<UserVariable> _userVariables = new ObservableCollection<UserVariable>();

        public TickerSourceUserVariableDlg()
        {
            InitializeComponent();
            BuildUserVariablesComboBox();
        }

        private void BuildUserVariablesComboBox()
        {
            this.cbUserVariables.Items.Clear();

            // Items are the dictionary keys, in the dictionary's enumeration order.
            foreach (KeyValuePair<string, UserVariable> kvp in Sign.CurrentSign.UserVariableSet.UserVariables)
            {
                // Use a ComboBoxItem instead of adding a string directly as added strings are converted to DependencyObjects.
                ComboBoxItem cbi = new System.Windows.Controls.ComboBoxItem();
                cbi.Content = kvp.Key;
                this.cbUserVariables.Items.Add(cbi);
            } // foreach user variables
        }

        public string UserVariableName
        {
            get
            {
                int index = this.cbUserVariables.SelectedIndex;
                // The name comes from the selected ComboBoxItem's text; index is not used.
                string displayName = (string)((ComboBoxItem)this.cbUserVariables.SelectedValue).Content;

                return displayName;
            }

            set
            {
                // A name that is not found leaves index at 0, so the first variable is selected;
                // for example, items "a" and "b" with value "c" select "a".
                int index = 0;
                int count = 0;

                foreach (ComboBoxItem nextItem in this.cbUserVariables.Items)
                {
                    string itemName = (string)nextItem.Content;

                    // The comparison is ordinal and case-sensitive, and the first match wins.
                    if (itemName == value)
                    {
                        index = count;
                        break;
                    }

                    count++;
                }

                this.cbUserVariables.SelectedIndex = index;
            }
        }


        #region Event Handlers
        void okButton_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the error is shown and the dialog stays open.
            if (this.cbUserVariables.SelectedIndex < 0)
            {
                MessageBox.Show("User Variable required", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            this.DialogResult = true;
        }
        #endregion
    }
}
