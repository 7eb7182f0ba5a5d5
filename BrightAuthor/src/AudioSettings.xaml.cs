/*
 * Builds an audio output picker whose choices depend on the features the current player model
 * reports, and converts between those choices and three audio zone values: output, mode and
 * mapping. The constructor reads the model features once and turns them into per-option flags. It
 * then makes the matching command items visible and selects the first entry in each sub-list.
 * Choosing a command hides all five sub-lists and shows the one that command needs.
 * GetAudioSettingsFromDlg reads the chosen item Tags back into the three values, and
 * SetAudioCBVisibility does the reverse to restore a saved setting. Every lookup goes by each
 * ComboBoxItem's string Tag, so the Tags in the XAML and the strings here must match.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AudioSettings.xaml
    /// </summary>
    public partial class AudioSettings : UserControl
    {
        /// <summary>
        /// Each flag marks one command item the current model can offer. The constructor sets them,
        /// and InitializeCB and SetAudioCBVisibility read them. All start false and are only ever
        /// set to true.
        /// </summary>
        private bool _analogStereoUI;
        private bool _hdmiStereoUI;
        private bool _hdmiMultichannelUI;
        private bool _analogStereoAndHdmiMultichannelUI;
        private bool _analogMixerUI;
        private bool _hdmiMixerUI;
        private bool _analogAndHDMIMixerUI;
        private bool _noAudioUI;
        private bool _usbAudioUI;
        private bool _analogMultichannelUI;
        private bool _hdmiAndAnalogDecodeUI;
        private bool _hdmiDecodeUI;
        /// <summary>
        /// Set by GetCurrentFeatures as a side effect rather than through an out parameter. The
        /// constructor, the selection handler, the mapping reader and SetAudioCBVisibility read it
        /// later to decide whether a channel mapping list applies.
        /// </summary>
        private bool _threeAnalogPorts;

        public AudioSettings()
        {
            InitializeComponent();

            bool decoder = false;
            bool audioMixer = false;
            bool hdmiPort = false;
            bool singleAnalogPort = false;
            bool usbAudioFeature = false;
            bool analogCapable = false;
			
            // Must run before the flag rules below, both for its out values and because it sets
            // _threeAnalogPorts, which the _analogMultichannelUI rule reads.
            GetCurrentFeatures(out decoder, out audioMixer, out hdmiPort, out singleAnalogPort, out usbAudioFeature, out analogCapable);

            // Each rule is independent, so several flags can be true at once. For example, a model
            // reporting HDMI, the audio mixer and the single analog port limit, but no downmix,
            // gets _analogMixerUI, _hdmiMultichannelUI, _hdmiMixerUI, _analogAndHDMIMixerUI and
            // _noAudioUI. The plain analog and HDMI stereo options stay off because the mixer is
            // present.
            if (singleAnalogPort && audioMixer)
                _analogMixerUI = true;

            if (analogCapable && !audioMixer)
                _analogStereoUI = true;
            
            if (hdmiPort && !decoder && !audioMixer)
                _hdmiStereoUI = true;
            
            // Unlike the HDMI stereo rule, this one does not exclude mixer models, so raw
            // multichannel over HDMI is offered whenever HDMI is present without downmix.
            if (hdmiPort && !decoder)
                _hdmiMultichannelUI = true;
            
            if (hdmiPort && singleAnalogPort && !decoder && !audioMixer)
                _analogStereoAndHdmiMultichannelUI = true;
            
            if (hdmiPort && audioMixer)
                _hdmiMixerUI = true;
            
            if (hdmiPort && audioMixer && singleAnalogPort)
                _analogAndHDMIMixerUI = true;
            
            // The no-audio choice is offered only to models with the audio mixer.
            if (audioMixer)
                _noAudioUI = true;
            
            if (usbAudioFeature)
                _usbAudioUI = true;
            
            // Depends on the field filled in by GetCurrentFeatures, not on a local out value.
            if (_threeAnalogPorts)
                _analogMultichannelUI = true;

            // analogCapable is true when the model has either the single analog port limit or
            // three analog channels. The decode options therefore need HDMI, downmix and at least
            // one of those.
            if (hdmiPort && decoder && analogCapable)
                _hdmiAndAnalogDecodeUI = true;

            if (hdmiPort && decoder)
                _hdmiDecodeUI = true;
            

            // Runs after every flag is settled, since it only turns items visible according to
            // them.
            InitializeCB();
        }
        

        /// <summary>
        /// Makes visible each command item whose flag is set, then selects the first entry in the
        /// five sub-lists. It never hides anything, so items not enabled here keep whatever
        /// visibility the XAML gives them.
        /// </summary>
        private void InitializeCB()
        {
            if (_analogMixerUI == true)
            {
                // The mixer option also reveals its sub-list here. Every other sub-list appears
                // only after a command is chosen.
                cbiAnalogAudioMixer.Visibility = Visibility.Visible;
                cbAudioModeMixer.Visibility = Visibility.Visible;
            }

            if (_analogStereoUI == true)
                cbiAnalogStereo.Visibility = Visibility.Visible;

            if (_hdmiStereoUI == true)
                cbiDigitalAudioStereoPCM.Visibility = Visibility.Visible;
            
            if (_hdmiMultichannelUI == true)
                cbiDigitalAudioRawMultichannel.Visibility = Visibility.Visible;

            if (_analogStereoAndHdmiMultichannelUI == true)
                cbiAnalogAudioHDMIRawMultichannel.Visibility = Visibility.Visible;

            if (_hdmiMixerUI == true)
                cbiHDMIAudioMixer.Visibility = Visibility.Visible;
    
            if (_analogAndHDMIMixerUI == true)
                cbiAnalogAndHDMIAudioMixer.Visibility = Visibility.Visible;

            if (_noAudioUI == true)
                cbiNoAudio.Visibility = Visibility.Visible;

            if (_usbAudioUI == true)
                cbiUSB.Visibility = Visibility.Visible;

            if (_analogMultichannelUI == true)
                cbiAnalogMultichannel.Visibility = Visibility.Visible;

            if (_hdmiAndAnalogDecodeUI == true)
                cbiHDMIAnalog.Visibility = Visibility.Visible;

            if (_hdmiDecodeUI == true)
                cbiHDMISPDIF.Visibility = Visibility.Visible;
            

            // Index 0 here matters to the readers. GetAudioOutputFromDlg, GetAudioModeFromDlg and
            // GetAudioMappingFromDlg return their defaults early when a sub-list they check has no
            // selection, even a list unrelated to the chosen command.
            cbAudioModeMixer.SelectedIndex = 0;
            cbAudioMode.SelectedIndex = 0;
            cbAudioModeHDMISPDIF.SelectedIndex = 0;
            cbAudioMappingAll.SelectedIndex = 0;
            cbAudioMapping.SelectedIndex = 0;
        }

    	/// <summary>
    	/// Asks the current model about each audio-related feature and reports the answers as out
    	/// flags. Every out value is cleared first, so a feature the model lacks reads as false.
    	/// </summary>
    	private void GetCurrentFeatures(out bool decoder, out bool audioMixer, out bool hdmiPort, out bool singleAnalogPort, out bool usbAudioFeature, out bool analogCapable)
   
    	{
            // The model comes from the model manager's current selection, so the options reflect
            // whichever model is current when the control is built.
            FenmeTecModel model = FenmeTecModelMgr.CurrentFenmeTecModel;
            decoder = false;
            audioMixer = false;
            hdmiPort = false;
            singleAnalogPort = false;
            usbAudioFeature = false;
            analogCapable = false;


            // The downmix feature is what the rest of this class calls the decoder.
            if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioDownmix))
            {
                decoder = true;
            }

            if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioMixer))
            {
                audioMixer = true;
            }

            if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.HDMI))
            {
                hdmiPort = true;
            }

            if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.SingleAnalogVolumeLimitation))
            {
                singleAnalogPort = true;
            }

            // This feature is stored straight into the field, not an out parameter. It is never
            // cleared here, so it only goes from false to true.
            if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels))
            {
                _threeAnalogPorts = true;
            }

            if(model.FeatureIsSupported(FenmeTecModel.ModelFeature.USBAudio))
            {
                usbAudioFeature = true;
            }

            // For example, a model with three analog channels but no single-port limit still
            // counts as analog capable.
            if(singleAnalogPort || _threeAnalogPorts)
            {
                analogCapable = true;
            }

        }

        /// <summary>
        /// Runs whenever the command selection changes, whether by the user or by code setting
        /// SelectedIndex on cbAudioCommands. It hides all sub-lists, then shows the one the new
        /// command needs and picks a default entry in it. Commands with no options of their own
        /// leave every sub-list hidden.
        /// </summary>
        private void cbAudioCommands_SelectionChangedClick(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection (-1) changes nothing.
            if (cbAudioCommands.SelectedIndex == -1)
                return;

            // If the event fires before InitializeComponent has assigned these fields, touching
            // them would throw, so the handler does nothing until all are set.
            if (cbAudioMode == null || cbAudioModeMixer == null ||
                cbAudioModeHDMISPDIF == null || cbAudioMapping == null ||
                cbAudioMappingAll == null)
            {
                return;
            }
			
            // The item's Tag string, not its displayed text, identifies the command. An item that
            // is not a ComboBoxItem, or a Tag that is not a string, would make these casts throw.
            string selectedAudioCommand = (string)((ComboBoxItem)cbAudioCommands.Items[cbAudioCommands.SelectedIndex]).Tag;

            // Hiding all five first means only the sub-list for the new command remains visible,
            // whatever the previous command showed.
            cbAudioModeMixer.Visibility = Visibility.Hidden;
            cbAudioMode.Visibility = Visibility.Hidden;
            cbAudioModeHDMISPDIF.Visibility = Visibility.Hidden;
            cbAudioMappingAll.Visibility = Visibility.Hidden;
            cbAudioMapping.Visibility = Visibility.Hidden;


            switch (selectedAudioCommand)
            {
                case "analogAudioMixer":
                    cbAudioModeMixer.Visibility = Visibility.Visible;
                    SetCBSelectedIndexValue(cbAudioModeMixer, "Stereo");
                    break;
                case "analogStereo":
                    // Only three-channel models get a mapping choice for analog stereo; other
                    // models show no sub-list.
                    if(_threeAnalogPorts == true)
                    {
                        cbAudioMappingAll.Visibility = Visibility.Visible;
                        SetCBSelectedIndexValue(cbAudioMappingAll, "Audio-All");
                    }
                    break;
                case "analogMultichannel":
                    cbAudioMapping.Visibility = Visibility.Visible;
                    SetCBSelectedIndexValue(cbAudioMapping, "Audio-1");
                    break;
                case "hdmiAnalog":
                    cbAudioMode.Visibility = Visibility.Visible;
                    // With three analog channels the mode defaults to surround and a mapping list
                    // appears. Otherwise the mode is fixed to the stereo downmix and the surround
                    // item is hidden.
                    if(_threeAnalogPorts == true)
                    {
                        SetCBSelectedIndexValue(cbAudioMode, "Multichannel Surround");
                        cbAudioMapping.Visibility = Visibility.Visible;
                        SetCBSelectedIndexValue(cbAudioMapping, "Audio-1");
                    }
                    else
                    {
                        SetCBSelectedIndexValue(cbAudioMode, "Multichannel Mixed Down to Stereo");
                        cbiMultichannelSurround.Visibility = Visibility.Hidden;
                    }
                    
                    break;
                case "hdmiSpdif":
                    cbAudioModeHDMISPDIF.Visibility = Visibility.Visible;
                    SetCBSelectedIndexValue(cbAudioModeHDMISPDIF, "Raw Multichannel");
                    break;
                case "usb":
                    // The hdmiAnalog case may have hidden the surround item, so it is made visible
                    // again before surround is picked.
                    cbiMultichannelSurround.Visibility = Visibility.Visible;
                    cbAudioMode.Visibility = Visibility.Visible;
                    SetCBSelectedIndexValue(cbAudioMode, "Multichannel Surround");
                    break;
                // Both mixer commands share the mixer mode list, defaulting to stereo.
                case "hdmiAudio":
                case "analogAndHDMIAudio":
                    cbAudioModeMixer.Visibility = Visibility.Visible;
                    SetCBSelectedIndexValue(cbAudioModeMixer, "Stereo");
                    break;
                // These commands have no further options, so all sub-lists stay hidden.
                case "digitalAudioStereoPCM":
                case "digitalAudioRawMultichannel":
                case "analogAudioHDMIRawMultichannel":
                case "noAudio":
                    break;
            }
        }

        /// <summary>
        /// Reads the chosen command and the relevant sub-list entries back into the three zone
        /// values. With no command chosen it returns analog output, stereo downmix and mapping 1.
        /// </summary>
        public void GetAudioSettingsFromDlg(out AudioZone.AudioOutputSelection audioOutput, out AudioZone.AudioModeSelection audioMode, out AudioZone.AudioMappingSelection audioMapping)
        {
            audioOutput = AudioZone.AudioOutputSelection.AnalogAudio;
            audioMode = AudioZone.AudioModeSelection.MixedDownToStereo;
            audioMapping = AudioZone.AudioMappingSelection.Audio1;

            if (cbAudioCommands.SelectedIndex < 0)
                return;

            string selectedAudioCommand = (string)((ComboBoxItem)cbAudioCommands.Items[cbAudioCommands.SelectedIndex]).Tag;

            // Each helper gets the command tag and reads only the sub-lists that command uses.
            // Each still returns its own default when a list it checks has no selection.
            audioOutput = GetAudioOutputFromDlg(selectedAudioCommand);
            audioMode = GetAudioModeFromDlg(selectedAudioCommand);
            audioMapping = GetAudioMappingFromDlg(selectedAudioCommand);
        }

        /// <summary>
        /// Maps the command tag to an output value. Only hdmiSpdif needs a sub-list entry: Raw
        /// Multichannel gives raw AC3, and either stereo PCM entry gives stereo PCM. An unknown
        /// command, or an hdmiSpdif entry whose Tag is not listed, keeps AnalogAudio.
        /// </summary>
        private AudioZone.AudioOutputSelection GetAudioOutputFromDlg(string selectedAudioCommand)
        {
            AudioZone.AudioOutputSelection audioOutput = AudioZone.AudioOutputSelection.AnalogAudio;
            
            // The HDMI/SPDIF list is checked for every command, so with no selection there the
            // result is AnalogAudio whatever the command.
            if (cbAudioModeHDMISPDIF.SelectedIndex < 0)
                return audioOutput;

            string selectedAudioHDMISPDIFMode = (string)((ComboBoxItem)cbAudioModeHDMISPDIF.Items[cbAudioModeHDMISPDIF.SelectedIndex]).Tag;
            
            switch (selectedAudioCommand)
            {
                case "analogAudioMixer":
                case "analogStereo":
                case "analogMultichannel":
                case "noAudio":
                    audioOutput = AudioZone.AudioOutputSelection.AnalogAudio;
                    break;
                case "usb":
                    audioOutput = AudioZone.AudioOutputSelection.USBAudio;
                    break;
                case "digitalAudioStereoPCM":
                case "hdmiAudio":
                    audioOutput = AudioZone.AudioOutputSelection.DigitalAudioStereoPCM;
                    break;
                case "digitalAudioRawMultichannel":
                    audioOutput = AudioZone.AudioOutputSelection.DigitalAudioRawAC3;
                    break;
                // Three commands share this one output value. SetAudioCBVisibility picks among
                // them by which of their flags is set, in its branch order.
                case "analogAndHDMIAudio":
                case "hdmiAnalog":
                case "analogAudioHDMIRawMultichannel":
                    audioOutput = AudioZone.AudioOutputSelection.OnboardAnalogHDMIMirrowRaw;
                    break;
                case "hdmiSpdif":
                    switch (selectedAudioHDMISPDIFMode)
                    {
                        case "Raw Multichannel":
                            audioOutput = AudioZone.AudioOutputSelection.DigitalAudioRawAC3;
                            break;
                        case "Stereo PCM - Multichannel Surround":
                        case "Stereo PCM - Multichannel Mixed Down to Stereo":
                            audioOutput = AudioZone.AudioOutputSelection.DigitalAudioStereoPCM;
                            break;
                    }
                    break;
            }
            return audioOutput;
        }

        /// <summary>
        /// Maps the command tag to a mode. Mixer commands read the mixer list, hdmiAnalog and usb
        /// read the mode list, and hdmiSpdif reads the HDMI/SPDIF list. An unknown command or an
        /// unlisted sub-list Tag returns the MultichannelSurround starting value.
        /// </summary>
        private AudioZone.AudioModeSelection GetAudioModeFromDlg(string selectedAudioCommand)
        {
            AudioZone.AudioModeSelection audioMode = AudioZone.AudioModeSelection.MultichannelSurround;

            // All three mode lists must have a selection, even ones the command does not use. If
            // any is at -1, the default is returned before the command is looked at.
            if (cbAudioModeHDMISPDIF.SelectedIndex < 0)
                return audioMode;

            if (cbAudioMode.SelectedIndex < 0)
                return audioMode;

            if (cbAudioModeMixer.SelectedIndex < 0)
                return audioMode;


            ComboBoxItem selectedAudioHDMISPDIFModeItem = ((ComboBoxItem)cbAudioModeHDMISPDIF.Items[cbAudioModeHDMISPDIF.SelectedIndex]);
            ComboBoxItem selectedAudioModeItem = (ComboBoxItem)cbAudioMode.Items[cbAudioMode.SelectedIndex];
            ComboBoxItem selectedAudioModeMixerItem = (ComboBoxItem)cbAudioModeMixer.Items[cbAudioModeMixer.SelectedIndex];

            string selectedAudioHDMISPDIFMode = (string)selectedAudioHDMISPDIFModeItem.Tag;
            string selectedAudioMode = (string)selectedAudioModeItem.Tag;
            string selectedAudioModeMixer = (string)selectedAudioModeMixerItem.Tag;

            switch (selectedAudioCommand)
            {
                case "analogAudioMixer":
                case "hdmiAudio":
                case "analogAndHDMIAudio":
                    switch (selectedAudioModeMixer)
                    {
                        // The mixer's Stereo choice is stored as MultichannelSurround. The mixer
                        // branches of SetAudioCBVisibility map any mode other than the two mono
                        // values back to Stereo, so the round trip holds.
                        case "Stereo":
                            audioMode = AudioZone.AudioModeSelection.MultichannelSurround;
                            break;
                        case "Mono Left Mixdown":
                            audioMode = AudioZone.AudioModeSelection.MonoLeftMixdown;
                            break;
                        case "Mono Right Mixdown":
                            audioMode = AudioZone.AudioModeSelection.MonoRightMixdown;
                            break;
                    }
                    break;
                // These commands carry no mode choice of their own and are always stored as the
                // stereo downmix.
                case "analogStereo":
                case "digitalAudioStereoPCM":
                case "analogAudioHDMIRawMultichannel":
                case "digitalAudioRawMultichannel":
                    audioMode = AudioZone.AudioModeSelection.MixedDownToStereo;
                    break;
                case "analogMultichannel":
                    audioMode = AudioZone.AudioModeSelection.MultichannelSurround;
                    break;
                case "hdmiAnalog":
                case "usb":
                    switch (selectedAudioMode)
                    {
                        case "Multichannel Surround":
                            audioMode = AudioZone.AudioModeSelection.MultichannelSurround;
                            break;
                        case "Multichannel Mixed Down to Stereo":
                            audioMode = AudioZone.AudioModeSelection.MixedDownToStereo;
                            break;
                    }
                    break;
                case "hdmiSpdif":
                    // The Raw Multichannel entry is not listed, so it keeps the
                    // MultichannelSurround default. Raw AC3 paired with surround is exactly what
                    // SetAudioCBVisibility maps back to hdmiSpdif.
                    switch (selectedAudioHDMISPDIFMode)
                    {
                        case "Stereo PCM - Multichannel Surround":
                            audioMode = AudioZone.AudioModeSelection.MultichannelSurround;
                            break;
                        case "Stereo PCM - Multichannel Mixed Down to Stereo":
                            audioMode = AudioZone.AudioModeSelection.MixedDownToStereo;
                            break;
                    }
                    break;
                case "noAudio":
                    audioMode = AudioZone.AudioModeSelection.NoAudio;
                    break;
            }
            return audioMode;
        }

        /// <summary>
        /// Maps the command tag to a channel mapping. analogStereo on three-channel models reads
        /// the all-channels list, and analogMultichannel and hdmiAnalog read the mapping list;
        /// every other command gives Audio1. Both lists must have a selection, or Audio1 is
        /// returned early.
        /// </summary>
        private AudioZone.AudioMappingSelection GetAudioMappingFromDlg(string selectedAudioCommand)
        {
            AudioZone.AudioMappingSelection audioMapping = AudioZone.AudioMappingSelection.Audio1;

            if (cbAudioMapping.SelectedIndex < 0)
                return audioMapping;

            if (cbAudioMappingAll.SelectedIndex < 0)
                return audioMapping;

            ComboBoxItem selectedAudioMappingItem = (ComboBoxItem)cbAudioMapping.Items[cbAudioMapping.SelectedIndex];
            ComboBoxItem selectedAudioMappingAllItem = (ComboBoxItem)cbAudioMappingAll.Items[cbAudioMappingAll.SelectedIndex];

            string selectedAudioMapping = (string)selectedAudioMappingItem.Tag;
            string selectedAudioMappingAll = (string)selectedAudioMappingAllItem.Tag;

            switch (selectedAudioCommand)
            {
                case "analogAudioMixer":
                case "hdmiAudio":
                case "analogAndHDMIAudio":
                case "digitalAudioRawMultichannel":
                case "noAudio":
                case "digitalAudioStereoPCM":
                case "analogAudioHDMIRawMultichannel":
                    audioMapping = AudioZone.AudioMappingSelection.Audio1;
                    break;
                case "analogStereo":
                    if(_threeAnalogPorts == true)
                    {
                        // A Tag that matches none of these cases leaves audioMapping at Audio1.
                        switch (selectedAudioMappingAll)
                        {
                            case "Audio-all":
                                audioMapping = AudioZone.AudioMappingSelection.AudioAll;
                                break;
                            case "Audio-1":
                                audioMapping = AudioZone.AudioMappingSelection.Audio1;
                                break;
                            case "Audio-2":
                                audioMapping = AudioZone.AudioMappingSelection.Audio2;
                                break;
                            case "Audio-3":
                                audioMapping = AudioZone.AudioMappingSelection.Audio3;
                                break;
                        }
                    }
                    else
                        audioMapping = AudioZone.AudioMappingSelection.Audio1;
                    break;
                case "analogMultichannel":
                case "hdmiAnalog":
                    // This list has no all-channels case, so only the three single mappings come
                    // from here.
                    switch (selectedAudioMapping)
                    {
                        case "Audio-1":
                            audioMapping = AudioZone.AudioMappingSelection.Audio1;
                            break;
                        case "Audio-2":
                            audioMapping = AudioZone.AudioMappingSelection.Audio2;
                            break;
                        case "Audio-3":
                            audioMapping = AudioZone.AudioMappingSelection.Audio3;
                            break;
                    }
                    break;
            }
            return audioMapping;
        }

        /// <summary>
        /// Restores the controls from saved output, mode and mapping values. It hides the five
        /// sub-lists, then walks an else-if chain where the first branch whose flag and values
        /// match selects the command and fills its sub-lists. If no branch matches, the command
        /// list is left as it was.
        /// </summary>
        public void SetAudioCBVisibility(AudioZone.AudioOutputSelection audioOutput, AudioZone.AudioModeSelection audioMode, AudioZone.AudioMappingSelection audioMapping)
        {
            // Hidden first, so a sub-list shown for an earlier command does not stay visible when
            // the new branch needs none.
            cbAudioMode.Visibility = Visibility.Hidden;
            cbAudioModeMixer.Visibility = Visibility.Hidden;
            cbAudioModeHDMISPDIF.Visibility = Visibility.Hidden;
            cbAudioMappingAll.Visibility = Visibility.Hidden;
            cbAudioMapping.Visibility = Visibility.Hidden;

            // Analog output with the stereo downmix is read as analog stereo when that option
            // exists. The mixer branch below takes the other analog modes except no audio.
            if (_analogStereoUI == true &&
                audioOutput == AudioZone.AudioOutputSelection.AnalogAudio &&
                audioMode == AudioZone.AudioModeSelection.MixedDownToStereo)
            {
                // Selecting the command raises the selection handler when the index changes, and
                // that handler shows a sub-list and picks its default. The sub-list choices below
                // come afterwards, so they replace those defaults.
                SetCBSelectedIndexValue(cbAudioCommands, "analogStereo");

                if (_threeAnalogPorts == true)
                {
                    cbAudioMappingAll.Visibility = Visibility.Visible;

                    switch (audioMapping)
                    {
                        case AudioZone.AudioMappingSelection.Audio1:
                            SetCBSelectedIndexValue(cbAudioMappingAll, "Audio-1");
                            break;
                        case AudioZone.AudioMappingSelection.Audio2:
                            SetCBSelectedIndexValue(cbAudioMappingAll, "Audio-2");
                            break;
                        case AudioZone.AudioMappingSelection.Audio3:
                            SetCBSelectedIndexValue(cbAudioMappingAll, "Audio-3");
                            break;
                        case AudioZone.AudioMappingSelection.AudioAll:
                            SetCBSelectedIndexValue(cbAudioMappingAll, "Audio-all");
                            break;
                    }
                }
            }
            else if (_analogMixerUI == true &&
                     audioOutput == AudioZone.AudioOutputSelection.AnalogAudio &&
                     audioMode != AudioZone.AudioModeSelection.NoAudio)
            {
                // For example, AnalogAudio with MonoLeftMixdown on a mixer model reaches this
                // branch. It selects the analog mixer command with the Mono Left Mixdown entry,
                // matching what GetAudioSettingsFromDlg produced for that pair.
                SetCBSelectedIndexValue(cbAudioCommands, "analogAudioMixer");

                cbAudioModeMixer.Visibility = Visibility.Visible;

                switch (audioMode)
                {
                    case AudioZone.AudioModeSelection.MonoLeftMixdown:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Mono Left Mixdown");
                        break;
                    case AudioZone.AudioModeSelection.MonoRightMixdown:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Mono Right Mixdown");
                        break;
                    default:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Stereo");
                        break;
                }
            }
            else if (_analogMultichannelUI == true &&
                     audioMode == AudioZone.AudioModeSelection.MultichannelSurround &&
                     audioOutput == AudioZone.AudioOutputSelection.AnalogAudio)
            {
                // Analog multichannel needs the surround mode. The mapping list then shows the
                // saved single-channel mapping.
                SetCBSelectedIndexValue(cbAudioCommands, "analogMultichannel");

                cbAudioMapping.Visibility = Visibility.Visible;
                switch (audioMapping)
                {
                    case AudioZone.AudioMappingSelection.Audio1:
                        SetCBSelectedIndexValue(cbAudioMapping, "Audio-1");
                        break;
                    case AudioZone.AudioMappingSelection.Audio2:
                        SetCBSelectedIndexValue(cbAudioMapping, "Audio-2");
                        break;
                    case AudioZone.AudioMappingSelection.Audio3:
                        SetCBSelectedIndexValue(cbAudioMapping, "Audio-3");
                        break;
                }
            }
            else if (_noAudioUI == true && audioMode == AudioZone.AudioModeSelection.NoAudio)
            {
                // No audio is recognised by mode alone, whatever the output value.
                SetCBSelectedIndexValue(cbAudioCommands, "noAudio");
            }
            else if (_hdmiStereoUI == true && audioOutput == AudioZone.AudioOutputSelection.DigitalAudioStereoPCM)
            {
                // When plain HDMI stereo is offered, it claims every stereo PCM output. The mixer
                // and HDMI/SPDIF branches below only see stereo PCM on models without that option.
                SetCBSelectedIndexValue(cbAudioCommands, "digitalAudioStereoPCM");
            }
            else if (_hdmiMixerUI == true && audioOutput == AudioZone.AudioOutputSelection.DigitalAudioStereoPCM)
            {
                SetCBSelectedIndexValue(cbAudioCommands, "hdmiAudio");
                switch (audioMode)
                {
                    case AudioZone.AudioModeSelection.MonoLeftMixdown:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Mono Left Mixdown");
                        break;
                    case AudioZone.AudioModeSelection.MonoRightMixdown:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Mono Right Mixdown");
                        break;
                    default:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Stereo");
                        break;
                }

            }
            else if ((_hdmiDecodeUI == true && audioOutput == AudioZone.AudioOutputSelection.DigitalAudioStereoPCM) ||
                    (audioOutput == AudioZone.AudioOutputSelection.DigitalAudioRawAC3 && audioMode == AudioZone.AudioModeSelection.MultichannelSurround))
            {
                // Reached either by a decode model with stereo PCM, or by raw AC3 with surround
                // regardless of flags. The three checks below pick the matching HDMI/SPDIF entry;
                // a pair none of them matches leaves the entry as it stood after the command was
                // selected.
                SetCBSelectedIndexValue(cbAudioCommands, "hdmiSpdif");
                cbAudioModeHDMISPDIF.Visibility = Visibility.Visible;


                if (audioOutput == AudioZone.AudioOutputSelection.DigitalAudioRawAC3 && audioMode == AudioZone.AudioModeSelection.MultichannelSurround)
                {
                    SetCBSelectedIndexValue(cbAudioModeHDMISPDIF, "Raw Multichannel");
                }
                if (audioOutput == AudioZone.AudioOutputSelection.DigitalAudioStereoPCM && audioMode == AudioZone.AudioModeSelection.MultichannelSurround)
                {
                    SetCBSelectedIndexValue(cbAudioModeHDMISPDIF, "Stereo PCM - Multichannel Surround");
                }
                if (audioOutput == AudioZone.AudioOutputSelection.DigitalAudioStereoPCM && audioMode == AudioZone.AudioModeSelection.MixedDownToStereo)
                {
                    SetCBSelectedIndexValue(cbAudioModeHDMISPDIF, "Stereo PCM - Multichannel Mixed Down to Stereo");
                }
            }
            else if (_hdmiMultichannelUI == true && audioOutput == AudioZone.AudioOutputSelection.DigitalAudioRawAC3)
            {
                // Raw AC3 not paired with surround arrives here. That is the pair the
                // digitalAudioRawMultichannel command produces: raw AC3 with the stereo downmix.
                SetCBSelectedIndexValue(cbAudioCommands, "digitalAudioRawMultichannel");
            }
            else if (_hdmiAndAnalogDecodeUI == true && audioOutput == AudioZone.AudioOutputSelection.OnboardAnalogHDMIMirrowRaw)
            {
                // The combined analog and HDMI output goes to the decode option, the raw
                // multichannel option or the mixer option, in that order, depending on which flag
                // the model has.
                SetCBSelectedIndexValue(cbAudioCommands, "hdmiAnalog");
                cbAudioMode.Visibility = Visibility.Visible;

                // Without three analog channels, the mode is forced to the stereo downmix and the
                // surround entry is hidden, as the selection handler does for this command.
                if (_threeAnalogPorts == true)
                {
                    cbAudioMapping.Visibility = Visibility.Visible;
                    switch (audioMode)
                    {
                        case AudioZone.AudioModeSelection.MultichannelSurround:
                            SetCBSelectedIndexValue(cbAudioMode, "Multichannel Surround");
                            break;
                        case AudioZone.AudioModeSelection.MixedDownToStereo:
                            SetCBSelectedIndexValue(cbAudioMode, "Multichannel Mixed Down to Stereo");
                            break;
                    }

                    switch (audioMapping)
                    {
                        case AudioZone.AudioMappingSelection.Audio1:
                            SetCBSelectedIndexValue(cbAudioMapping, "Audio-1");
                            break;
                        case AudioZone.AudioMappingSelection.Audio2:
                            SetCBSelectedIndexValue(cbAudioMapping, "Audio-2");
                            break;
                        case AudioZone.AudioMappingSelection.Audio3:
                            SetCBSelectedIndexValue(cbAudioMapping, "Audio-3");
                            break;
                    }
                }
                else
                {
                    cbiMultichannelSurround.Visibility = Visibility.Hidden;
                    SetCBSelectedIndexValue(cbAudioMode, "Multichannel Mixed Down to Stereo");
                }
                
            }
            else if (_analogStereoAndHdmiMultichannelUI == true && audioOutput == AudioZone.AudioOutputSelection.OnboardAnalogHDMIMirrowRaw)
            {
                // This command carries no sub-list, so nothing else is restored.
                SetCBSelectedIndexValue(cbAudioCommands, "analogAudioHDMIRawMultichannel");
            }
            else if (_analogAndHDMIMixerUI == true && audioOutput == AudioZone.AudioOutputSelection.OnboardAnalogHDMIMirrowRaw)
            {
                SetCBSelectedIndexValue(cbAudioCommands, "analogAndHDMIAudio");
                cbAudioModeMixer.Visibility = Visibility.Visible;
                switch (audioMode)
                {
                    case AudioZone.AudioModeSelection.MonoLeftMixdown:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Mono Left Mixdown");
                        break;
                    case AudioZone.AudioModeSelection.MonoRightMixdown:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Mono Right Mixdown");
                        break;
                    default:
                        SetCBSelectedIndexValue(cbAudioModeMixer, "Stereo");
                        break;
                }

            }
            else if (_usbAudioUI == true && audioOutput == AudioZone.AudioOutputSelection.USBAudio)
            {
                // USB output shows the mode list and restores surround or the stereo downmix. Any
                // other mode leaves the list as the command selection set it.
                SetCBSelectedIndexValue(cbAudioCommands, "usb");
                cbAudioMode.Visibility = Visibility.Visible;

                switch (audioMode)
                {
                    case AudioZone.AudioModeSelection.MultichannelSurround:
                        SetCBSelectedIndexValue(cbAudioMode, "Multichannel Surround");
                        break;
                    case AudioZone.AudioModeSelection.MixedDownToStereo:
                        SetCBSelectedIndexValue(cbAudioMode, "Multichannel Mixed Down to Stereo");
                        break;
                }
            }
        }

        /// <summary>
        /// Selects the first item whose string Tag equals value, by a linear search. If no Tag
        /// matches, or the list is empty, the index falls back to 0. For example, with Tags Stereo,
        /// Mono Left Mixdown and Mono Right Mixdown, the value Mono Right Mixdown gives index 2 and
        /// an unknown value gives 0. Each item is cast to ComboBoxItem, so the list must hold only
        /// those.
        /// </summary>
        private void SetCBSelectedIndexValue(ComboBox cb, string value)
        {
            int selected = 0;
            int index = 0;
            
            foreach (ComboBoxItem item in cb.Items)
            {
                if ((string)item.Tag == value)
                {
                    selected = index;
                    break;
                }
                else
                {
                    index++;
                }
            }
            // Visibility is not checked, so a matching item that is hidden is still selected.
            cb.SelectedIndex = selected;
        }

    }
}
