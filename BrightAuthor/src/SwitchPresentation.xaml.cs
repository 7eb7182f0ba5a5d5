/*
 * Edits a command that switches to another presentation, named either directly or through a user
 * variable. The constructor fills one combo box with the sign's presentation identifiers and
 * another with its user variables. It disables the radio button whose list is empty and makes the
 * radio group name unique per instance. UpdateUIFromFenmeTecCmd reads "useUserVariable" and
 * "presentationName" to choose a radio button and a combo item. PopulateFenmeTecCmd writes those
 * two parameters back into a new command, or returns a localized message if a specific
 * presentation is needed but none exist.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SwitchPresentation.xaml
    /// </summary>
    public partial class SwitchPresentation : UserControl
    {
        public SwitchPresentation()
        {
            InitializeComponent();

			// populate the presentation combo box
            Dictionary<string, PresentationIdentifier> presentationIdentifiers = Sign.CurrentSign.PresentationIdentifierSet.PresentationIdentifiers;

			if (presentationIdentifiers.Count == 0)
			{
				rbSpecificPresentation.IsEnabled = false;
			}
			else
			{
				foreach (KeyValuePair<string, PresentationIdentifier> pair in presentationIdentifiers)
				{
					PresentationIdentifier presentationIdentifier = pair.Value;
					ComboBoxItem presentationCBI = new ComboBoxItem();
					presentationCBI.Content = presentationIdentifier.Name;
					// The Tag holds the whole PresentationIdentifier, which
					// UpdateUIFromFenmeTecCmd matches by Name. PopulateFenmeTecCmd instead reads
					// Content, which holds that same Name.
					presentationCBI.Tag = presentationIdentifier;
					cbPresentations.Items.Add(presentationCBI);
				}
			}

			// user variables
            Dictionary<string, UserVariable> userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;
			if (userVariables.Count == 0)
			{
				rbUserVariable.IsEnabled = false;
			}
			else
			{
				foreach (KeyValuePair<string, UserVariable> pair in userVariables)
				{
					string key = pair.Key;
					UserVariable userVariable = pair.Value;
					ComboBoxItem comboBoxItem = new ComboBoxItem();
					// Content is the dictionary key. UpdateUIFromFenmeTecCmd later compares it
					// with a UserVariable's Name, so that selection only finds a match when key
					// and Name are equal.
					comboBoxItem.Content = key;
					comboBoxItem.Tag = userVariable;
					cbUserVariables.Items.Add(comboBoxItem);
				}
			}

			// Format "N" gives 32 hex digits with no hyphens. Appending them to both buttons keeps
			// this instance's pair in its own group, so several SwitchPresentation controls in one
			// window do not uncheck each other's buttons.
			string groupNameSuffix = System.Guid.NewGuid().ToString("N");
			rbSpecificPresentation.GroupName += groupNameSuffix;
			rbUserVariable.GroupName += groupNameSuffix;
		}

		public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
		{
			// do not allow command that have targets only
			if (fenmeTecCmd.Commands.Count == 0)
			{
				return;
			}

			string presentationName = string.Empty;
			List<UserVariable> usedUserVariables = new List<UserVariable>();
			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				foreach (KeyValuePair<string, BSParameter> pair in command.Parameters)
				{
					string paramName = pair.Key;
					BSParameter parameter = pair.Value;
					string parameterValue = parameter.ParameterValue.GetValue();

					switch (paramName)
					{
						case "useUserVariable":

							// The test ignores case, so "True" and "TRUE" also select the
							// user-variable mode. Any other text, including empty, selects a
							// specific presentation.
							bool useUserVariable = (parameterValue.ToLower() == "true");
							rbSpecificPresentation.IsChecked = !useUserVariable;
							rbUserVariable.IsChecked = useUserVariable;
							break;

						case "presentationName":

							// If several commands carry this parameter, the last one read wins.
							// Used variables, however, accumulate from every command.
							presentationName = parameterValue;

							// build a list of user variables used in the name
							parameter.ParameterValue.GetUserVariablesInUse(usedUserVariables);
							break;
					}
				}
			}

			// IsChecked is a nullable bool. Only an explicit true takes this branch; false or null
			// go to the user-variable branch.
			if (rbSpecificPresentation.IsChecked == true)
			{
				// find the presentation name in the list and set it
				int selectedIndex = 0;
				int index = 0;
				foreach(ComboBoxItem comboPlugin in cbPresentations.Items)
				{
					if(((PresentationIdentifier)comboPlugin.Tag).Name == presentationName)
					{
						selectedIndex = index;
						break;
					}

					index++;

				}

				// With no name match, the first presentation is selected.
				cbPresentations.SelectedIndex = selectedIndex;

			}
			else
			{
				// select the first user variable used in the name
				int selectedIndex = 0;
				int index = 0;

				if(usedUserVariables.Count == 0)
				{
					// When the stored name references no user variable, cbUserVariables keeps
					// whatever selection it already had.
					return;
				}

				string userVariableName = usedUserVariables[0].Name;

				foreach(ComboBoxItem comboItem in cbUserVariables.Items)
				{
					if((string)comboItem.Content == userVariableName)
					{
						selectedIndex = index;
						break;
					}

					index++;
				}

				cbUserVariables.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// The result is built in localFenmeTecCmd and assigned to the ref argument only at the
		/// end, so the early error return leaves the caller's command unchanged.
		/// </summary>
		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
			FenmeTecCmd localFenmeTecCmd = new FenmeTecCmd() { Name = fenmeTecCmd.Name, DataEntered = true };
			localFenmeTecCmd.CustomUI = true;
			localFenmeTecCmd.Label = fenmeTecCmd.Label;

			// populate each command
			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				BSCommand localCommand = new BSCommand();
				string commandName = command.Name;
				localCommand.Name = commandName;

				// populate the parameters for each command
				foreach (KeyValuePair<string, BSParameter> pair in command.Parameters)
				{
					BSParameter bsParameter = pair.Value;

					BSParameter localBSParameter = new BSParameter();
					localBSParameter.ParameterName = bsParameter.ParameterName;
					localBSParameter.ValidationRule = bsParameter.ValidationRule;

					switch (bsParameter.ParameterName)
					{
						case "useUserVariable":
							// These literals are what UpdateUIFromFenmeTecCmd parses back when the
							// control is next loaded with this command.
							if (rbUserVariable.IsChecked == true)
							{
								localBSParameter.ParameterValue.SetTextValue("true");
							}
							else
							{
								localBSParameter.ParameterValue.SetTextValue("false");
							}
							break;

						case "presentationName":
							if (rbUserVariable.IsChecked == true)
							{
								// Math.Max turns "no selection" (-1) into the first item. For
								// example, a variable keyed "city" with nothing selected still
								// yields "$$city$$" if it is first in the list.
								int selectedUserVariableIndex = Math.Max(cbUserVariables.SelectedIndex, 0);
								string selectedUserVariable = (string)((ComboBoxItem)cbUserVariables.Items[selectedUserVariableIndex]).Content;
								// SetValue, not SetTextValue, so the "$$" markers can be taken as
								// a variable reference.
								localBSParameter.ParameterValue.SetValue("$$" + selectedUserVariable + "$$");
							}
							else
							{
								string presentationName = string.Empty;
								if (cbPresentations.Items.Count > 0)
								{
									int selectedPresentationIndex = Math.Max(cbPresentations.SelectedIndex, 0);
									presentationName = (string)((ComboBoxItem)cbPresentations.Items[selectedPresentationIndex]).Content;
								}
								else
								{
									// An empty presentation list aborts the whole population with
									// this localized text instead of writing an empty name.
									return BrightAuthorUtils.GetLocalizedString("AddPresentation");
								}

								localBSParameter.ParameterValue.SetTextValue(presentationName);
							}
							break;

					}

					localCommand.Parameters.Add(localBSParameter.ParameterName, localBSParameter);
				}

				localFenmeTecCmd.Commands.Add(localCommand);
			}

			fenmeTecCmd = localFenmeTecCmd;
			return String.Empty;
		}



		/// <summary>
		/// Runs on every load, so the radio buttons' enabled state follows the sign's current
		/// counts even if they changed after construction.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			rbSpecificPresentation.IsEnabled = Sign.CurrentSign.PresentationIdentifierSet.PresentationIdentifiers.Count > 0;
			rbUserVariable.IsEnabled = Sign.CurrentSign.UserVariableSet.UserVariables.Count > 0;
		}
    }
}
