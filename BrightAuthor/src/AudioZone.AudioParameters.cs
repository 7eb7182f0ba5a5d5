/*
 * Turns the older single output choice and mode into a type for each connector and a mix mode. It
 * writes through ref parameters, so the caller's own variables change in place. The output switch
 * runs first and the mode switch second, so a NoAudio mode overrides whatever the first switch
 * set.
 */
namespace BrightAuthor
{
    public partial class AudioZone
    {
        /// <summary>
        /// The output type of each connector and the mix mode that an older single output choice
        /// and mode (as preferences files before version 4 kept them) stand for. Only the outputs
        /// the choice names are changed.
        /// </summary>
        public static void UpdateAudioParameters(AudioOutputSelection audioOutput, AudioModeSelection audioMode,
            ref AudioOutputType analogOutput, ref AudioOutputType analog2Output, ref AudioOutputType analog3Output,
            ref AudioOutputType hdmiOutput, ref AudioOutputType spdifOutput, ref AudioOutputType usbOutput,
            ref AudioOutputType usbOutputA, ref AudioOutputType usbOutputB, ref AudioOutputType usbOutputC, ref AudioOutputType usbOutputD,
            ref AudioOutputType usbOutputTypeA, ref AudioOutputType usbOutputTypeC,
            ref AudioOutputType usbOutput700_1, ref AudioOutputType usbOutput700_2, ref AudioOutputType usbOutput700_3,
            ref AudioOutputType usbOutput700_4, ref AudioOutputType usbOutput700_5, ref AudioOutputType usbOutput700_6,
            ref AudioOutputType usbOutput700_7, ref AudioMixMode mixMode)
        {
            // multichannel audio stays multichannel only where the mode keeps it
            AudioOutputType pcm = audioMode == AudioModeSelection.MultichannelSurround ? AudioOutputType.Multichannel : AudioOutputType.PCM;

            // There is no default case: a value outside the five listed leaves every output as the
            // caller passed it.
            switch (audioOutput)
            {
                case AudioOutputSelection.AnalogAudio:
                    analogOutput = AudioOutputType.PCM;
                    break;
                // USBAudio takes the pcm value worked out above. With MultichannelSurround the USB
                // output becomes Multichannel, with any other mode it becomes PCM, and the analog
                // output is cleared.
                case AudioOutputSelection.USBAudio:
                    analogOutput = AudioOutputType.None;
                    usbOutput = pcm;
                    break;
                // The two digital choices set HDMI and S/PDIF alike and leave analog as passed in.
                // OnboardAnalogHDMIMirrowRaw below sets all three.
                case AudioOutputSelection.DigitalAudioStereoPCM:
                    hdmiOutput = AudioOutputType.PCM;
                    spdifOutput = AudioOutputType.PCM;
                    break;
                case AudioOutputSelection.DigitalAudioRawAC3:
                    hdmiOutput = AudioOutputType.PassThrough;
                    spdifOutput = AudioOutputType.PassThrough;
                    break;
                case AudioOutputSelection.OnboardAnalogHDMIMirrowRaw:
                    analogOutput = AudioOutputType.PCM;
                    hdmiOutput = AudioOutputType.PassThrough;
                    spdifOutput = AudioOutputType.PassThrough;
                    break;
            }

            switch (audioMode)
            {
                case AudioModeSelection.MonoLeftMixdown:
                    mixMode = AudioMixMode.Left;
                    break;
                case AudioModeSelection.MonoRightMixdown:
                    mixMode = AudioMixMode.Right;
                    break;
                // NoAudio clears analog, analog 2 and 3, HDMI, S/PDIF and the first USB output,
                // even when the first switch just set them. For example, DigitalAudioRawAC3 with
                // NoAudio ends with HDMI and S/PDIF at None, not PassThrough.
                case AudioModeSelection.NoAudio:
                    analogOutput = analog2Output = analog3Output = hdmiOutput = spdifOutput = usbOutput = AudioOutputType.None;
                    mixMode = AudioMixMode.Stereo;
                    break;
                // MultichannelSurround and MixedDownToStereo both land here: the mix is Stereo and
                // the outputs keep what the first switch gave them.
                default:
                    mixMode = AudioMixMode.Stereo;
                    break;
            }
        }
    }
}
