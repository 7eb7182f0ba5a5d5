/*
 * Edits a serial send command. The constructor fills a port combo box, UpdateUIFromFenmeTecCmd
 * loads a command's port and serialString parameters into the controls, and PopulateFenmeTecCmd
 * builds a new command from them. Port items are matched and saved by their Tag, not by their
 * displayed text, so USB ports can show a label different from the stored value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
    public partial class SerialSendAscii : UserControl
    {
        public SerialSendAscii()
        {
            InitializeComponent();

            // Serial ports 0 to 7 always come first, so there are at least eight items and index n
            // selects port n for n below 8; for example, Tag "3" sits at index 3.
            for (int port = 0; port < 8; port++)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = port.ToString();
                comboBoxItem.Tag = port.ToString();
                cbPorts.Items.Add(comboBoxItem);
            }

            foreach (BoseProductInPresentation boseProduct in Sign.CurrentSign.BoseProducts)
            {
                BoseProduct boseProductInfo = BoseMgr.GetBoseProduct(boseProduct.ProductName);

                // Only Bose products whose info asks for USB port names add an item. It displays
                // the mapped USB fid but keeps the raw port as Tag, and that raw port is what gets
                // matched and saved.
                if (boseProductInfo.DisplayUSBPortNames())
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    string fidValue = FenmeTecModelMgr.MapUSBIdToUSBFid(boseProduct.Port);
                    comboBoxItem.Content = fidValue;
                    comboBoxItem.Tag = boseProduct.Port;
                    cbPorts.Items.Add(comboBoxItem);
                }
            }
        }

        /// <summary>
        /// Keys other than port and serialString are ignored, and an empty command list leaves the
        /// controls untouched.
        /// </summary>
        public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            if (fenmeTecCmd.Commands.Count == 0)
            {
                return;
            }

            string key, parameterValue;

            foreach (BSCommand bsCommand in fenmeTecCmd.Commands)
            {
                foreach (var pair in bsCommand.Parameters)
                {
                    key = pair.Key;

                    BSParameter bsParameter = pair.Value;

                    parameterValue = bsParameter.ParameterValue.GetValue();

                    switch (key)
                    {
                        case "port":
                            // set the selected combo item
                            int selectedIndex = 0;
                            // Finds the item whose Tag equals the stored port. With no match, such
                            // as a USB port whose Bose product is gone, index 0 stays selected,
                            // meaning port 0.
                            int index = 0;

                            foreach (ComboBoxItem comboBoxItem in this.cbPorts.Items)
                            {
                                if ((string)comboBoxItem.Tag == parameterValue)
                                {
                                    selectedIndex = index;
                                    break;
                                }

                                index++;
                            }

                            this.cbPorts.SelectedIndex = selectedIndex;
                            break;

                        case "serialString":
                            this.txtSerialCommand.Text = parameterValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string after replacing fenmeTecCmd with a new command that has the same
        /// name, label and structure plus values from the controls. On a validation error it
        /// returns the message and leaves fenmeTecCmd as it was passed.
        /// </summary>
        public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            FenmeTecCmd newCommand = new FenmeTecCmd();
            newCommand.Name = fenmeTecCmd.Name;
            newCommand.DataEntered = true;
            newCommand.CustomUI = true;
            newCommand.Label = fenmeTecCmd.Label;

            BSCommand bsCommand, newBsCommand;

            foreach (var kvpBsCommand in fenmeTecCmd.Commands)
            {
                bsCommand = kvpBsCommand;
                newBsCommand = new BSCommand();
                newBsCommand.Name = bsCommand.Name;

                foreach (var pair in bsCommand.Parameters)
                {
                    BSParameter bsParameter = pair.Value;
                    BSParameter newParameter = new BSParameter();

                    newParameter.ParameterName = bsParameter.ParameterName;
                    newParameter.ValidationRule = bsParameter.ValidationRule;

                    switch (bsParameter.ParameterName)
                    {
                        // There is no empty-list branch here, unlike the plugin editor, because
                        // the constructor always adds ports 0 to 7.
                        case "port":

                            // get the selected combo item
                            ComboBoxItem selectedComboBoxItem = (ComboBoxItem)this.cbPorts.Items[this.cbPorts.SelectedIndex];
                            newParameter.ParameterValue.SetTextValue((string)selectedComboBoxItem.Tag);
                            break;

                        case "serialString":

                            string validationError = newParameter.ParameterValue.SetValue(this.txtSerialCommand.Text);
                            if (validationError != "")
                            {
                                // A non-empty result from SetValue is the error and is returned at
                                // once.
                                return validationError;
                            }
                            break;
                    }

                    // Every parameter is copied and re-keyed by ParameterName, including any left
                    // without a UI value.
                    newBsCommand.Parameters.Add(newParameter.ParameterName, newParameter);
                }

                newCommand.Commands.Add(newBsCommand);
            }

            fenmeTecCmd = newCommand;

            return String.Empty;
        }
    }
}
