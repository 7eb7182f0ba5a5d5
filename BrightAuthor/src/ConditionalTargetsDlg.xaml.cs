/*
 * Manages an ordered list of conditional targets for one media state and shows them through an
 * items control bound to an observable collection. Add, Insert and Edit each open a
 * ConditionalTargetDlg with the same playlist and state. When that dialog is accepted, its
 * variable, operator, values, next state and FenmeTec commands are copied into a
 * ConditionalTarget: a UserVariable selection is stored as type "userVariable" and anything else
 * as "mediaCounter". Each row's move buttons register themselves in two maps as they load, which
 * lets the list disable Move Up on the first row and Move Down on the last. Callers set
 * ConditionalTargets before showing the dialog and read the same collection back when it returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ConditionalTargetsDlg.xaml
    /// </summary>
    public partial class ConditionalTargetsDlg : Window
    {
        /// <summary>
        /// This single collection instance is bound as ItemsSource; it is only cleared and
        /// refilled, never replaced, so the binding stays attached.
        /// </summary>
        private ObservableCollection<ConditionalTarget> _conditionalTargets = new ObservableCollection<ConditionalTarget>();
        /// <summary>
        /// These two maps link each target to its row's Move Up and Move Down buttons and are
        /// filled by the buttons' Loaded handlers. Only targets whose buttons have loaded get their
        /// enabled state updated.
        /// </summary>
        private Dictionary<ConditionalTarget, Button> _mapConditionalTargetToMoveUpButton = new Dictionary<ConditionalTarget, Button>();
        private Dictionary<ConditionalTarget, Button> _mapConditionalTargetToMoveDownButton = new Dictionary<ConditionalTarget, Button>();
        DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        ZonePlaylist _playlist;
        MediaState _mediaState;

        public ConditionalTargetsDlg(ZonePlaylist playlist, MediaState sourceMediaState)
        {
            _playlist = playlist;
            _mediaState = sourceMediaState;

            _dialogTargetLocation.X = 0;
            _dialogTargetLocation.Y = 0;

            InitializeComponent();

            // The binding is set after InitializeComponent, once the items control exists; from
            // then on, changes to the collection add, remove or reorder rows.
            this.icConditionalTargets.ItemsSource = this._conditionalTargets;
        }

        public ObservableCollection<ConditionalTarget> ConditionalTargets
        {
            get { return this._conditionalTargets; }
            set 
            { 
                // Refilling in place keeps the ItemsSource binding; each incoming item is added as
                // its Clone() result, and a null value throws in the foreach.
                this._conditionalTargets.Clear();
                foreach (ConditionalTarget item in value)
                {
                    this._conditionalTargets.Add(item.Clone());
                }
            }
        }

        private void btnAddConditionalTarget_Click(object sender, RoutedEventArgs e)
        {
            // The child dialog needs an Owner because its Loaded handler positions it relative to
            // the owner.
            ConditionalTargetDlg dlg = new ConditionalTargetDlg(this._playlist, this._mediaState);
            dlg.Owner = this;

            if (dlg.ShowDialog() == true)
            {
                MediaState targetMediaState;
                bool targetMediaStateIsPreviousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                dlg.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);
                object obj = dlg.Variable;
                string varName = string.Empty;
                string varType = string.Empty;

                // The Tag type decides the kind: a UserVariable becomes "userVariable" with its
                // Name, and anything else becomes "mediaCounter" with the string key. With no
                // selection obj is null, so the name is null and the type is mediaCounter.
                if (obj is UserVariable)
                {
                    varName = (obj as UserVariable).Name;
                    varType = "userVariable";
                }
                else
                {
                    varName = obj as string;
                    varType = "mediaCounter";
                }

                // Both values are stored even when the operator uses only one; the second then
                // holds whatever text the collapsed box still contains.
                BSParameterValue paramValue = new BSParameterValue();
                paramValue.SetValue(dlg.VariableValue);

                BSParameterValue paramValue2 = new BSParameterValue();
                paramValue2.SetValue(dlg.VariableValue2);

                ConditionalTarget ct = new ConditionalTarget
                {
                    VariableName = varName,
                    VariableType = varType,
                    Operator = dlg.Operator,
                    VariableValue = paramValue,
                    VariableValue2 = paramValue2,
                    TargetMediaState = targetMediaState,
                    TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState,
                    RemainOnCurrentStateActions = remainOnCurrentStateActions,
                };

                // New targets go to the end of the list; the Insert button is the way to place one
                // earlier.
                ct.FenmeTecCmds = dlg.FenmeTecCmds;
                this._conditionalTargets.Add(ct);
            }
        }

        private void hlEditConditionalTarget_Click(object sender, RoutedEventArgs e)
        {
            if ( sender is Hyperlink )
            {
                // The row's hyperlink carries its target in Tag, and the edit changes that same
                // object in place, so its position in the list stays the same.
                ConditionalTarget ct = (sender as Hyperlink).Tag as ConditionalTarget;

                ConditionalTargetDlg dlg = new ConditionalTargetDlg(this._playlist, this._mediaState);
                dlg.Owner = this;

                Dictionary<string, UserVariable> userVariables;

                // The saved variable must still exist before the dialog opens: user variables are
                // looked up by name in the sign's set, and media counters in its unique media
                // files. A missing one shows a message with the name filled in and abandons the
                // edit without opening the dialog.
                if (ct.VariableType == "userVariable")
                {
                    userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;

                    if (userVariables.ContainsKey(ct.VariableName))
                    {
                        dlg.Variable = userVariables[ct.VariableName];
                    }
                    else
                    {
                        string strMsg = BrightAuthorUtils.GetLocalizedString("VariableNotFound");
                        strMsg = string.Format(strMsg, ct.VariableName);
                        MessageBox.Show(strMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                else
                {
                    Dictionary<string, string> uniqueMediaFiles = Sign.CurrentSign.GetUniqueMediaFiles();
                    if (uniqueMediaFiles.ContainsKey(ct.VariableName))
                    {
                        dlg.Variable = ct.VariableName;
                    }
                    else
                    {
                        string strMsg = BrightAuthorUtils.GetLocalizedString("MediaItemNotFound");
                        strMsg = string.Format(strMsg, ct.VariableName);
                        MessageBox.Show(strMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }

                // The operator setter falls back to its default index if the stored operator is
                // not among the list's tags.
                dlg.Operator = ct.Operator;
                dlg.VariableValue = ct.VariableValue.GetValue();
                dlg.VariableValue2 = ct.VariableValue2.GetValue();

                dlg.SetNextMediaState(ct.TargetMediaState, ct.TargetMediaStateIsPreviousState, ct.RemainOnCurrentStateActions);
                dlg.FenmeTecCmds = ct.FenmeTecCmds;

                if (dlg.ShowDialog() == true)
                {
                    MediaState targetMediaState;
                    bool targetMediaStateIsPreviousState;
                    TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                    dlg.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

                    object obj = dlg.Variable;
                    string varName = string.Empty;
                    string varType = string.Empty;

                    if (obj is UserVariable)
                    {
                        varName = (obj as UserVariable).Name;
                        varType = "userVariable";
                    }
                    else
                    {
                        varName = obj as string;
                        varType = "mediaCounter";
                    }

                    // Fields are overwritten only on OK; Cancel leaves the target as it was.
                    ct.VariableName = varName;
                    ct.VariableType = varType;
                    ct.Operator = dlg.Operator;

                    BSParameterValue paramValue = new BSParameterValue();
                    paramValue.SetValue(dlg.VariableValue);
                    ct.VariableValue = paramValue;

                    BSParameterValue paramValue2 = new BSParameterValue();
                    paramValue2.SetValue(dlg.VariableValue2);
                    ct.VariableValue2 = paramValue2;

                    ct.TargetMediaState = targetMediaState;
                    ct.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                    ct.RemainOnCurrentStateActions = remainOnCurrentStateActions;
                    ct.FenmeTecCmds = dlg.FenmeTecCmds;
                }
            }

            return;
        }
        
        private void btnAddConditionalTarget_MouseEnter(object sender, MouseEventArgs e)
        {
            // Swaps the add button's picture between two application resources on hover; the cast
            // and the Source access assume the resource exists and is an Image.
            Image img = (Image)Application.Current.TryFindResource("btn_addNew_over");
            imgAddConditionalTarget.Source = img.Source;
        }

        private void btnAddConditionalTarget_MouseLeave(object sender, MouseEventArgs e)
        {
            Image img = (Image)Application.Current.TryFindResource("btn_addNew_normal");
            imgAddConditionalTarget.Source = img.Source;
        }

        /// <summary>
        /// Walks the list in order and enables each registered Move Up button except the one at
        /// index 0; with three targets, index 0 is disabled and indexes 1 and 2 are enabled.
        /// </summary>
        private void UpdateMoveUpIconsEnabled()
        {
            for (int i = 0; i < this._conditionalTargets.Count; i++)
            {
                if (this._mapConditionalTargetToMoveUpButton.ContainsKey(this._conditionalTargets[i]))
                {
                    Button btn = this._mapConditionalTargetToMoveUpButton[this._conditionalTargets[i]];

                    // Disable first item
                    if (i == 0)
                    {
                        btn.IsEnabled = false;
                    }

                    else
                    {
                        btn.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way from the other end: with three targets, only the Move Down button at
        /// index 2 is disabled.
        /// </summary>
        private void UpdateMoveDownIconsEnabled()
        {
            for (int i = 0; i < this._conditionalTargets.Count; i++)
            {
                if (this._mapConditionalTargetToMoveDownButton.ContainsKey(this._conditionalTargets[i]))
                {
                    Button btn = this._mapConditionalTargetToMoveDownButton[this._conditionalTargets[i]];

                    // Disable last item
                    if (i == (this._conditionalTargets.Count - 1))
                    {
                        btn.IsEnabled = false;
                    }

                    else
                    {
                        btn.IsEnabled = true;
                    }
                }
            }
        }

        private void btnDeleteConditionalTarget_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Hyperlink)
            {
                ConditionalTarget ct = (sender as Hyperlink).Tag as ConditionalTarget;

                // Only Yes deletes; No and Cancel both keep the target.
                MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteConditionalTarget"),
                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

                if (result == MessageBoxResult.Yes)
                {
                    this._conditionalTargets.Remove(ct);

                    // After a removal a different row may be first or last, so both button sets
                    // are refreshed; deleting the first of three makes the old index 1 first and
                    // disables its Move Up.
                    UpdateMoveUpIconsEnabled();
                    UpdateMoveDownIconsEnabled();
                }
            }
        }

        private void btnDeleteConditionalTarget_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnMoveConditionalTargetUp_Click(object sender, RoutedEventArgs e)
        {
            // If only one item, no move up is allowed.
            if (this._conditionalTargets.Count <= 1)
                return;

            ConditionalTarget ct = ((sender as Button).Tag as ConditionalTarget);

            int index = this._conditionalTargets.IndexOf(ct);
            // Do not allow move up on the first item.
            // If item was not found (index = -1), it will not get moved up.
            if (index <= 0)
                return;

            // Remove, then Insert one place earlier, so moving index 2 of three gives the order 0,
            // 2, 1. The removal and insertion give the moved row a new container whose buttons
            // raise Loaded again, and those handlers refresh the enabled states across the whole
            // list.
            this._conditionalTargets.RemoveAt(index);
            this._conditionalTargets.Insert(index - 1, ct);
        }

        private void btnMoveConditionalTargetUp_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button btn = sender as Button;
                ConditionalTarget ct = btn.Tag as ConditionalTarget;

                // The indexer both adds and replaces, so a re-created button for the same target
                // takes over that target's entry.
                this._mapConditionalTargetToMoveUpButton[ct] = btn;
                UpdateMoveUpIconsEnabled();
            }
        }

        private void btnMoveConditionalTargetDown_Click(object sender, RoutedEventArgs e)
        {
            // If only one item, no move down is allowed.
            if (this._conditionalTargets.Count <= 1)
                return;

            ConditionalTarget ct = ((sender as Button).Tag as ConditionalTarget);

            int index = this._conditionalTargets.IndexOf(ct);
            // If item was not found (index = -1), it will not get moved down.
            if (index < 0)
                return;

            // Do not allow move down if its the last item.
            if (index + 1 >= this._conditionalTargets.Count)
                return;

            // Reaching this point means index + 1 is less than Count; with three targets, index 1
            // moves to 2, while index 2 was rejected above because 3 >= 3.
            this._conditionalTargets.RemoveAt(index);
            this._conditionalTargets.Insert(index + 1, ct);
        }

        private void btnMoveConditionalTargetDown_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button btn = sender as Button;
                ConditionalTarget ct = btn.Tag as ConditionalTarget;

                this._mapConditionalTargetToMoveDownButton[ct] = btn;

                UpdateMoveDownIconsEnabled();
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window is placed at an offset from its owner, as in the single-target dialog, so
            // whoever shows this window must set Owner first.
            this.Left = Owner.Left + 20;
            this.Top = Owner.Top + 32;
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Builds a target from an accepted dialog, in the same way as the Add handler.
        /// </summary>
        ConditionalTarget GetNewConditionalTarget(ConditionalTargetDlg conditionalTargetDlg)
        {
            MediaState targetMediaState;
            bool targetMediaStateIsPreviousState;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
            conditionalTargetDlg.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

            object obj = conditionalTargetDlg.Variable;
            string varName = string.Empty;
            string varType = string.Empty;

            if (obj is UserVariable)
            {
                varName = (obj as UserVariable).Name;
                varType = "userVariable";
            }
            else
            {
                varName = obj as string;
                varType = "mediaCounter";
            }

            BSParameterValue paramValue = new BSParameterValue();
            paramValue.SetValue(conditionalTargetDlg.VariableValue);

            BSParameterValue paramValue2 = new BSParameterValue();
            paramValue2.SetValue(conditionalTargetDlg.VariableValue2);

            return new ConditionalTarget
            {
                VariableName = varName,
                VariableType = varType,
                Operator = conditionalTargetDlg.Operator,
                VariableValue = paramValue,
                VariableValue2 = paramValue2,
                TargetMediaState = targetMediaState,
                TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState,
                RemainOnCurrentStateActions = remainOnCurrentStateActions,
                FenmeTecCmds = conditionalTargetDlg.FenmeTecCmds
            };
        }

        private void btnInsertCommand_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                // The Insert button's Tag is the target to insert before; if that target is no
                // longer in the list, index is -1 and no dialog opens.
                ConditionalTarget insertBeforeTarget = (sender as Button).Tag as ConditionalTarget;
                int index = this._conditionalTargets.IndexOf(insertBeforeTarget);
                if (index >= 0)
                {
                    ConditionalTargetDlg dlg = new ConditionalTargetDlg(this._playlist, this._mediaState);
                    dlg.Owner = this;

                    if (dlg.ShowDialog() == true)
                    {
                        ConditionalTarget ct = this.GetNewConditionalTarget(dlg);

                        // Inserting at the found index places the new target directly before it;
                        // inserting before index 1 of three gives four items, with the new one at
                        // 1 and the old one at 2.
                        this._conditionalTargets.Insert(index, ct);
                    }
                }
            }
        }
    }
}
