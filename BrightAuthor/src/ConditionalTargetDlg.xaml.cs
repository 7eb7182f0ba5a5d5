/*
 * Edits one condition for a transition: the user picks a variable, an operator, one or two
 * comparison values, a next state and a list of FenmeTec commands. Callers read these back through
 * the public properties once ShowDialog returns true. The constructor fills the variable list from
 * the current sign and the next-state list from the given playlist and state, and callers then use
 * the setters to preload an existing condition. OK runs integer, parameter and command checks in
 * turn and closes the dialog only if all of them pass.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ConditionalTargetDlg.xaml
    /// </summary>
    public partial class ConditionalTargetDlg : Window
    {
        DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
        ZonePlaylist _playlist;
        MediaState _mediaState;

        public ConditionalTargetDlg(ZonePlaylist playlist, MediaState sourceMediaState)
        {
            _playlist = playlist;
            _mediaState = sourceMediaState;

            _dialogTargetLocation.X = 0;
            _dialogTargetLocation.Y = 0;

            // Everything below touches named XAML elements, which exist only after
            // InitializeComponent has built them.
            InitializeComponent();

            // Reads back the rectangle that Window_Closing saved; Window_Loaded later overwrites
            // Left and Top with a position offset from the owner.
            _dialogTargetLocation.Initialize(Properties.Settings.Default.CondTargetDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            BuildVariablesComboBox();

            eventNavigation.SetDelegates(null, null);
            eventNavigation.PopulateNextStateComboBox(_playlist, _mediaState);
        }

        // integer value required for non-EQ operator
        private bool ValidateInteger(string valueToValidate)
        {
            // The text is first parsed as a parameter value, and a variable-only parameter skips
            // the integer test; otherwise it must pass int.TryParse, so "12" passes and "abc"
            // shows the IntegerRequired message and returns false.
            BSParameterValue paramValue = new BSParameterValue();
            paramValue.SetValue(valueToValidate);
            if (!paramValue.IsVariableOnlyParameter())
            {
                int outValue = 0;
                if (int.TryParse(valueToValidate, out outValue) == false)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IntegerRequired"),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }

            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Only non-EQ operators need integers, and with "B" the second value is checked too;
            // for example, operator "B" with values "5" and "x" fails on the second check and the
            // dialog stays open.
            if (this.Operator != "EQ")
            {
                if (!ValidateInteger(this.VariableValue)) return;
                if (this.Operator == "B" && !ValidateInteger(this.VariableValue2)) return;
            }

            // The first value then goes through SetValue for every operator, EQ included; a
            // non-empty return string is treated as an error message and shown as it is.
            BSParameter param = new BSParameter();
            string retStr = param.ParameterValue.SetValue(this.VariableValue);
            if (retStr != "")
            {
                MessageBox.Show(retStr, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Check if the commands are in a valid format
            if (!fenmeTecCommands.Validate())
            {
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// Fills the variable list in two groups: user variables tagged with their UserVariable
        /// object, then, when media counter variables are auto-created, each unique media file key
        /// tagged with the key string. Callers test the Tag's type to tell the two kinds apart.
        /// </summary>
        private void BuildVariablesComboBox()
        {
            this.cbTextVariables.Items.Clear();

            foreach (KeyValuePair<string, UserVariable> item in Sign.CurrentSign.UserVariableSet.UserVariables)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = item.Key;
                comboBoxItem.Tag = item.Value;

                this.cbTextVariables.Items.Add(comboBoxItem);
            }

            if (Sign.CurrentSign.AutoCreateMediaCounterVariables)
            {
                foreach (KeyValuePair<string, string> item in Sign.CurrentSign.GetUniqueMediaFiles())
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = item.Key;
                    comboBoxItem.Tag = item.Key;

                    this.cbTextVariables.Items.Add(comboBoxItem);
                }
            }
        }

        public object Variable
        {
            get
            {
                // Returns the selected item's Tag: a UserVariable, a media file key string, or
                // null when nothing is selected.
                object variableValue = null;
                if (this.cbTextVariables.SelectedIndex >= 0)
                {
                    variableValue = ((ComboBoxItem)this.cbTextVariables.Items[this.cbTextVariables.SelectedIndex]).Tag;
                }
                return variableValue;
            }

            set
            {
                // Matching is done on the displayed text, so a UserVariable is found only if its
                // Name equals the dictionary key used as the item's Content.
                string itemToFind = string.Empty;

                if (value is UserVariable)
                {
                    itemToFind = (value as UserVariable).Name;
                }
                else
                {
                    itemToFind = value as string;
                }

                // If nothing matches, including for a null or unknown value, newIndex stays 0 and
                // the first item is selected rather than none.
                int newIndex = 0;
                int i = 0;

                foreach (ComboBoxItem testIdComboBoxItem in this.cbTextVariables.Items)
                {
                    if ((string)testIdComboBoxItem.Content == itemToFind)
                    {
                        newIndex = i;
                        break;
                    }
                    i++;
                }

                this.cbTextVariables.SelectedIndex = newIndex;
            }
        }

        public string Operator
        {
            get
            {
                // With no selection the getter falls back to the item at index 3, so the operator
                // list needs at least four items; the setter uses the same fallback for an
                // unmatched tag.
                int selectedIndex = 3;

                if (this.cbOperator.SelectedIndex >= 0)
                {
                    selectedIndex = this.cbOperator.SelectedIndex;
                }

                return (string)((ComboBoxItem)this.cbOperator.Items[selectedIndex]).Tag;
            }

            set
            {
                int newIndex = 0;
                int i = 0;
                int SelectedIndex = -1;

                foreach (ComboBoxItem testIdComboBoxItem in this.cbOperator.Items)
                {
                    if ((string)testIdComboBoxItem.Tag == value)
                    {
                        SelectedIndex = newIndex;
                        break;
                    }
                    newIndex++;
                }

                if (SelectedIndex == -1)
                {
                    SelectedIndex = 3;
                }

                this.cbOperator.SelectedIndex = SelectedIndex;
            }
        }

        public string VariableValue
        {
            get
            {
                return this.txtBoxVariableValue.Text;
            }

            set
            {
                this.txtBoxVariableValue.Text = value;
            }
        }

        public string VariableValue2
        {
            get
            {
                return this.txtBoxVariableValue2.Text;
            }

            set
            {
                this.txtBoxVariableValue2.Text = value;
            }
        }

        public void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            this.eventNavigation.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
        }

        public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, 
            TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            // The navigation control also receives all media states of the playlist given to the
            // constructor.
            this.eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, 
                remainOnCurrentActions, _playlist.AllMediaStates);
        }

        public List<FenmeTecCmd> FenmeTecCmds
        {
            get
            {
                return this.fenmeTecCommands.FenmeTecCmds;
            }
            set
            {
                this.fenmeTecCommands.FenmeTecCmds = value;
            }
        }

        /// <summary>
        /// shows the second value TextBox and the 'and' TextBlock only when
        /// the 'Between' operator is selected.  Hides them otherwise
        /// </summary>
        private void cbOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateVisibility();
        }

        /// <summary>
        /// The null checks cover calls that arrive before the named elements exist, because a
        /// selection event can be raised while the XAML is still loading.
        /// </summary>
        private void UpdateVisibility()
        {
            if (this.cbOperator == null)
                return;
            if (this.tbAnd == null)
                return;
            if (this.txtBoxVariableValue2 == null)
                return;

            if (this.cbOperator.SelectedIndex < 0)
                return;

            bool bVisible = (string)((ComboBoxItem)this.cbOperator.Items[this.cbOperator.SelectedIndex]).Tag == "B" ? true : false;

            this.tbAnd.Visibility = bVisible ? Visibility.Visible : Visibility.Collapsed;
            this.txtBoxVariableValue2.Visibility = bVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Index of the last tab handled, starting at 0 for the first tab.
        /// </summary>
        int _lastSelectedTabIndex;

        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.tc.SelectedIndex < 0)
                return;

            // SelectionChanged is a routed event, so selection changes from combo boxes inside the
            // tabs can also reach this handler; comparing with the last handled index lets them
            // pass without doing any work.
            if (this.tc.SelectedIndex == _lastSelectedTabIndex)
                return;

            // On a return to the first tab the commands must validate first. On failure the method
            // returns before recording the new index, which skips the layout update and lets a
            // later event for tab 0 try again.
            if (this.tc.SelectedIndex == 0)
            {
                // Validate Fenmetec commands to see if they are valid
                if (!this.fenmeTecCommands.Validate())
                    return;

                // Force validation of fenmetec commands
                List<FenmeTecCmd> tempList = this.FenmeTecCmds;
                // Reading the list and assigning it straight back passes it through the command
                // control's setter again.
                this.FenmeTecCmds = tempList;
            }

            _lastSelectedTabIndex = this.tc.SelectedIndex;
            TabItemReceivedFocus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Places the dialog 20 right and 32 down from its owner, so Owner must be set before
            // ShowDialog.
            this.Left = Owner.Left + 20;
            this.Top = Owner.Top + 32;
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // WPF switches SizeToContent to Manual once the user resizes the window; clearing the
            // local values sends the scroll viewer's default height and width back to their
            // property defaults.
            if ((sender as Window).SizeToContent == SizeToContent.Manual)
            {
                this.fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                this.fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Position and size are saved on every close, OK or Cancel alike, and the next
            // instance's constructor reads them back.
            Properties.Settings.Default.CondTargetDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            Properties.Settings.Default.Save();
        }

        void TabItemReceivedFocus()
        {
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }
    }
}
