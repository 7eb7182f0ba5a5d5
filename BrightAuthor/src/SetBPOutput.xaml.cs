/*
 * A WPF panel whose button-panel combo box writes the chosen panel's type and index straight into
 * the text values of the command it is bound to. When the combo box loads, cb_Loaded copies the
 * Tag of the enclosing grid named grCommandParameters onto it, and the selection handler reads
 * that Tag back as a BSCommand. Choosing a panel also shows or hides the check boxes at positions
 * 4 to 10 of cbButtonNumber, depending on the panel type.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class SetBPOutput : UserControl
    {
        public SetBPOutput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Edits the bound command in place: the first value item of buttonPanelType and of
        /// buttonPanelIndex is cast to a text item and overwritten. Anything holding the same
        /// BSCommand sees the change at once. The last letter of the item Tag picks the index, A to
        /// D giving 0 to 3, so bp900B sets the index to 1.
        /// </summary>
        private void cbButtonPanel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // this is called from InitializeComponent(), so it's possible for this to be called
            // before the page is completely initialized - dont' do anything in this case
            if (cbButtonNumber == null)
            {
                return;
            }
            int index = cbButtonPanel.SelectedIndex;
            // if the command is invalid, cbButtonPanel.Tag will be empty, so check here;
            if (index >= 0 && cbButtonPanel.Tag is BSCommand)
            {
                BSCommand command = (BSCommand)cbButtonPanel.Tag;
                // If either parameter is missing, nothing changes, not even the button visibility.
                if (command.Parameters.ContainsKey("buttonPanelType") && command.Parameters.ContainsKey("buttonPanelIndex"))
                {
                    // get the parameters which control button panel type and index
                    BSParameter buttonPanelType = command.Parameters["buttonPanelType"];
                    BSParameter buttonPanelIndex = command.Parameters["buttonPanelIndex"];

                    // Only the first value item is changed, and it must be a
                    // BSParameterValueItemText or the cast throws.
                    BSParameterValueItemText buttonPanelTypeHardText = (BSParameterValueItemText)buttonPanelType.ParameterValue.BSParameterValueItems[0];
                    BSParameterValueItemText buttonPanelIndexHardText = (BSParameterValueItemText)buttonPanelIndex.ParameterValue.BSParameterValueItems[0];

                    ComboBoxItem item = (ComboBoxItem)cbButtonPanel.Items[index];
                    string buttonPanelData = (string)item.Tag;

                    // An unrecognised Tag leaves both values unchanged but still reaches the else
                    // branch below, which collapses the extra buttons.
                    switch (buttonPanelData)
                    {
                        case "bp900A":
                            buttonPanelTypeHardText.Value = "BP900";
                            buttonPanelIndexHardText.Value = "0";
                            break;
                        case "bp900B":
                            buttonPanelTypeHardText.Value = "BP900";
                            buttonPanelIndexHardText.Value = "1";
                            break;
                        case "bp900C":
                            buttonPanelTypeHardText.Value = "BP900";
                            buttonPanelIndexHardText.Value = "2";
                            break;
                        case "bp900D":
                            buttonPanelTypeHardText.Value = "BP900";
                            buttonPanelIndexHardText.Value = "3";
                            break;
                        case "bp200A":
                            buttonPanelTypeHardText.Value = "BP200";
                            buttonPanelIndexHardText.Value = "0";
                            break;
                        case "bp200B":
                            buttonPanelTypeHardText.Value = "BP200";
                            buttonPanelIndexHardText.Value = "1";
                            break;
                        case "bp200C":
                            buttonPanelTypeHardText.Value = "BP200";
                            buttonPanelIndexHardText.Value = "2";
                            break;
                        case "bp200D":
                            buttonPanelTypeHardText.Value = "BP200";
                            buttonPanelIndexHardText.Value = "3";
                            break;
                    }

                    // Items 0 to 3 are never touched, so the first four buttons keep their state.
                    // Only items 4 to 10 are toggled, which requires cbButtonNumber to hold at
                    // least 11 check boxes.
                    if (buttonPanelData == "bp900A" || buttonPanelData == "bp900B" || buttonPanelData == "bp900C" || buttonPanelData == "bp900D")
                    {
                        // display all 11 buttons
                        for (int i = 4; i <= 10; i++)
                        {
                            ((CheckBox)cbButtonNumber.Items[i]).Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        // display first 4 buttons
                        for (int i = 4; i <= 10; i++)
                        {
                            ((CheckBox)cbButtonNumber.Items[i]).Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Links the combo box to its command by copying the Tag of the parent grid named
        /// grCommandParameters. If that Tag is not a BSCommand, the selection handler does nothing.
        /// </summary>
        private void cb_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            FrameworkElement fe = BrightAuthorUtils.GetNamedParentElementFromChildElement(cb, "Grid", "grCommandParameters");
            cb.Tag = fe.Tag;
        }
    }
}
