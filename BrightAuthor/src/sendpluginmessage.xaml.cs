/*
 * Edits a plugin-message command. The constructor lists the current sign's script plugins in a
 * combo box. UpdateUIFromFenmeTecCmd copies a command's pluginName and message parameters into
 * that combo box and the text box, and PopulateFenmeTecCmd reads them back into a newly built
 * command. Both methods depend on the combo items the constructor adds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
    public partial class SendPluginMessage : UserControl
    {
        /// <summary>
        /// Adds one item per script plugin, in set order. With no plugins the combo box stays
        /// empty, and PopulateFenmeTecCmd reports that as an error.
        /// </summary>
        public SendPluginMessage()
        {
            InitializeComponent();

            foreach(ScriptPlugin scriptPlugin in Sign.CurrentSign.ScriptPluginSet.ScriptPlugins)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();

                comboBoxItem.Content = scriptPlugin.Name;
                // The Tag holds the plugin name that both methods match and store, so the
                // displayed Content is not what gets saved.
                comboBoxItem.Tag = scriptPlugin.Name;
                cbPluginNames.Items.Add(comboBoxItem);
            }
        }

        public void UpdateUIFromFenmeTecCmd( FenmeTecCmd fenmeTecCmd )
        {
            // A command with no sub-commands leaves the controls as they were.
            if ( fenmeTecCmd.Commands.Count == 0 ) return;

            BSCommand bsCommand;

            foreach(var pairCommand in fenmeTecCmd.Commands)
            {
                bsCommand = pairCommand;

                string key, parameterValue;
                
                foreach(var pair in bsCommand.Parameters )
                {
                    key = pair.Key;
                    
                    BSParameter bsParameter = pair.Value;
                    
                    parameterValue = bsParameter.ParameterValue.GetValue();
        
                    switch ( key )
				    {
				        case "pluginName":
						
                            // set the selected combo item
                            int selectedIndex = 0;
                            // Finds the first item whose Tag equals the stored name. If none
                            // matches, for example a plugin that has since been removed,
                            // selectedIndex stays 0 and the first plugin is shown.
                            int index = 0;
                            
                            foreach(ComboBoxItem comboBoxItem in cbPluginNames.Items)
                            {
                                if((string)comboBoxItem.Tag == parameterValue)
                                {
                                    selectedIndex = index;
                                    break;
                                }
					
                                index++;
                            }
						
					        cbPluginNames.SelectedIndex = selectedIndex;
                            break;

				        case "message":
						
					        txtPluginMessage.Text = parameterValue;
					        break;
			        }
                }
            }
        }

        /// <summary>
        /// Builds a new command with the same name, label and parameter structure, taking values
        /// from the controls. Returns an empty string on success, or an error message; on error
        /// fenmeTecCmd is left unchanged because it is only replaced at the end.
        /// </summary>
        public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            FenmeTecCmd newCommand = new FenmeTecCmd();
            newCommand.Name = fenmeTecCmd.Name;
            newCommand.DataEntered = true;
            newCommand.CustomUI = true;
            newCommand.Label = fenmeTecCmd.Label;

            BSCommand bsCommand, newBsCommand;
        	
            foreach(var kvpBsCommand in fenmeTecCmd.Commands)
            {
                bsCommand = kvpBsCommand;
                newBsCommand = new BSCommand();
                newBsCommand.Name = bsCommand.Name;
                
                foreach(var pair in bsCommand.Parameters)
                {
                    BSParameter bsParameter = pair.Value;
                    BSParameter newParameter = new BSParameter();
                    
                    newParameter.ParameterName = bsParameter.ParameterName;
                    newParameter.ValidationRule = bsParameter.ValidationRule;
		        
		            // Parameters with any other name keep their name and validation rule but get
		            // no value from the UI.
		            switch ( bsParameter.ParameterName )
				    {
				        case "pluginName":

						    // get the selected combo item
						    if (this.cbPluginNames.Items.Count > 0)
                            {
                                ComboBoxItem selectedComboBoxItem = (ComboBoxItem)this.cbPluginNames.Items[this.cbPluginNames.SelectedIndex];
                                newParameter.ParameterValue.SetTextValue((string)selectedComboBoxItem.Tag);
                            }
                            else
                            {
                                // With no plugins listed, the user gets a localized prompt instead
                                // of a command without a plugin.
                                return BrightAuthorUtils.GetLocalizedString("AddScriptPlugin");
                            }

					        break;

				        case "message":
						
					        string validationError = newParameter.ParameterValue.SetValue(this.txtPluginMessage.Text);
					        // A non-empty result from SetValue is returned as the error,
					        // abandoning the partly built command.
					        if (validationError != "") return validationError;
					        break;
			        }
				    
				    newBsCommand.Parameters.Add(newParameter.ParameterName, newParameter);
                }
                
                newCommand.Commands.Add(newBsCommand);
            }
            
            fenmeTecCmd = newCommand;
		    
            return String.Empty;
        }
    }
}
