/*
 * Holds the audio settings of one zone: the older output choice, mode and mapping, an output type
 * for each of nineteen connectors, a left/right mix and three volume strings. These settings pass
 * through three paths that must stay in step: the constructor and properties, the AudioOutputs
 * array used for copying, and the XML writer and reader, which pair each property with one element
 * name. Clone copies the audio part and then hands the new zone to the base Copy. IsEqual compares
 * every audio setting before asking the base.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System;

namespace BrightAuthor
{
    /// <summary>
    /// A zone that plays sound: how its audio leaves the player, what each output carries, the
    /// left/right mix and the volume range.
    /// </summary>
    public partial class AudioZone : Zone
    {
        /// <summary>
        /// What one output carries.
        /// </summary>
        public enum AudioOutputType
        {
            /// <summary>
            /// None is the first member, so it is the value of every output of a zone made with the
            /// empty constructor. WriteZoneSpecificParameters writes the member name, so renaming a
            /// member changes the saved text.
            /// </summary>
            None,
            PCM,
            PassThrough,
            Multichannel
        }

        /// <summary>
        /// UpdateAudioParameters sets Left or Right only for the mono mixdown modes; every other
        /// mode there gives Stereo, which is also the default value.
        /// </summary>
        public enum AudioMixMode
        {
            Stereo,
            Left,
            Right
        }

        /// <summary>
        /// The older single output choice that UpdateAudioParameters maps onto the per-connector
        /// types; the zone still stores, compares and writes it.
        /// </summary>
        public enum AudioOutputSelection
        {
            AnalogAudio,
            USBAudio,
            DigitalAudioStereoPCM,
            DigitalAudioRawAC3,
            OnboardAnalogHDMIMirrowRaw
        }

        /// <summary>
        /// UpdateAudioParameters reads this for both the mix and whether the USB output is
        /// Multichannel. MultichannelSurround, the first member, is the default.
        /// </summary>
        public enum AudioModeSelection
        {
            MultichannelSurround,
            MixedDownToStereo,
            NoAudio,
            MonoLeftMixdown,
            MonoRightMixdown
        }

        /// <summary>
        /// Kept, compared and saved with the zone; nothing in these files derives it from the
        /// output types or feeds it into them.
        /// </summary>
        public enum AudioMappingSelection
        {
            Audio1,
            Audio2,
            Audio3,
            AudioAll
        }

        /// <summary>
        /// Leaves every setting at its default: AnalogAudio, MultichannelSurround, Audio1, all
        /// outputs None, a Stereo mix and null volume strings. Clone starts from this and copies
        /// each value over.
        /// </summary>
        public AudioZone()
        {
        }

        /// <summary>
        /// Copies each argument straight into its property. It does not check that the output types
        /// agree with the older choice and mode, or that the volume strings hold numbers.
        /// </summary>
        public AudioZone(string name, int x, int y, int width, int height, string zoneType, string zoneID,
            AudioOutputSelection audioOutput,
            AudioModeSelection audioMode,
            AudioMappingSelection audioMapping,
            AudioOutputType analogOutput,
            AudioOutputType analog2Output,
            AudioOutputType analog3Output,
            AudioOutputType hDMIOutput,
            AudioOutputType sPDIFOutput,
            AudioOutputType uSBOutput,
            AudioOutputType uSBOutputA,
            AudioOutputType uSBOutputB,
            AudioOutputType uSBOutputC,
            AudioOutputType uSBOutputD,
            AudioOutputType uSBOutputTypeA,
            AudioOutputType uSBOutputTypeC,
            AudioOutputType uSBOutput700_1,
            AudioOutputType uSBOutput700_2,
            AudioOutputType uSBOutput700_3,
            AudioOutputType uSBOutput700_4,
            AudioOutputType uSBOutput700_5,
            AudioOutputType uSBOutput700_6,
            AudioOutputType uSBOutput700_7,
            AudioMixMode audioMixMode,
            string initialAudioVolume,
            string minimumVolume,
            string maximumVolume) : base(name, x, y, width, height, zoneType, zoneID)
        {
            AudioOutput = audioOutput;
            AudioMode = audioMode;
            AudioMapping = audioMapping;
            AnalogOutput = analogOutput;
            Analog2Output = analog2Output;
            Analog3Output = analog3Output;
            HDMIOutput = hDMIOutput;
            SPDIFOutput = sPDIFOutput;
            USBOutput = uSBOutput;
            USBOutputA = uSBOutputA;
            USBOutputB = uSBOutputB;
            USBOutputC = uSBOutputC;
            USBOutputD = uSBOutputD;
            USBOutputTypeA = uSBOutputTypeA;
            USBOutputTypeC = uSBOutputTypeC;
            USBOutput700_1 = uSBOutput700_1;
            USBOutput700_2 = uSBOutput700_2;
            USBOutput700_3 = uSBOutput700_3;
            USBOutput700_4 = uSBOutput700_4;
            USBOutput700_5 = uSBOutput700_5;
            USBOutput700_6 = uSBOutput700_6;
            USBOutput700_7 = uSBOutput700_7;
            MixMode = audioMixMode;
            InitialAudioVolume = initialAudioVolume;
            MinimumVolume = minimumVolume;
            MaximumVolume = maximumVolume;
        }

        public AudioOutputSelection AudioOutput { get; set; }
        public AudioModeSelection AudioMode { get; set; }
        public AudioMappingSelection AudioMapping { get; set; }
        public AudioOutputType AnalogOutput { get; set; }
        public AudioOutputType Analog2Output { get; set; }
        public AudioOutputType Analog3Output { get; set; }
        public AudioOutputType HDMIOutput { get; set; }
        public AudioOutputType SPDIFOutput { get; set; }
        public AudioOutputType USBOutput { get; set; }
        public AudioOutputType USBOutputA { get; set; }
        public AudioOutputType USBOutputB { get; set; }
        public AudioOutputType USBOutputC { get; set; }
        public AudioOutputType USBOutputD { get; set; }
        public AudioOutputType USBOutputTypeA { get; set; }
        public AudioOutputType USBOutputTypeC { get; set; }
        public AudioOutputType USBOutput700_1 { get; set; }
        public AudioOutputType USBOutput700_2 { get; set; }
        public AudioOutputType USBOutput700_3 { get; set; }
        public AudioOutputType USBOutput700_4 { get; set; }
        public AudioOutputType USBOutput700_5 { get; set; }
        public AudioOutputType USBOutput700_6 { get; set; }
        public AudioOutputType USBOutput700_7 { get; set; }
        public AudioMixMode MixMode { get; set; }
        /// <summary>
        /// The three volumes are held as text and written and read as text; nothing in this class
        /// parses them.
        /// </summary>
        public string InitialAudioVolume { get; set; }
        public string MinimumVolume { get; set; }
        public string MaximumVolume { get; set; }

        /// <summary>
        /// Every output at once, in the order of the constructor.
        /// </summary>
        public AudioOutputType[] AudioOutputs
        {
            // Each get builds a new nineteen-element array, so changing an array a caller holds
            // does not change the zone. The order here must match the setter's order below.
            get { return new AudioOutputType[] { AnalogOutput, Analog2Output, Analog3Output, HDMIOutput, SPDIFOutput, USBOutput, USBOutputA, USBOutputB, USBOutputC, USBOutputD, USBOutputTypeA, USBOutputTypeC, USBOutput700_1, USBOutput700_2, USBOutput700_3, USBOutput700_4, USBOutput700_5, USBOutput700_6, USBOutput700_7 }; }
            set
            {
                // Reads the first nineteen elements in the getter's order. A shorter array throws
                // IndexOutOfRangeException partway, after the earlier outputs are already set;
                // extra elements are ignored.
                int i = 0;
                AnalogOutput = value[i++];
                Analog2Output = value[i++];
                Analog3Output = value[i++];
                HDMIOutput = value[i++];
                SPDIFOutput = value[i++];
                USBOutput = value[i++];
                USBOutputA = value[i++];
                USBOutputB = value[i++];
                USBOutputC = value[i++];
                USBOutputD = value[i++];
                USBOutputTypeA = value[i++];
                USBOutputTypeC = value[i++];
                USBOutput700_1 = value[i++];
                USBOutput700_2 = value[i++];
                USBOutput700_3 = value[i++];
                USBOutput700_4 = value[i++];
                USBOutput700_5 = value[i++];
                USBOutput700_6 = value[i++];
                USBOutput700_7 = value[i++];
            }
        }

        /// <summary>
        /// Reports one audio decoder for the zone, whatever its settings.
        /// </summary>
        public override int UsedAudioDecoders()
        {
            return 1;
        }

        public override object Clone()
        {
            // Starts from an empty AudioZone. A subclass passes its own new instance to
            // CopyAudioZone, so the audio part is copied the same way.
            AudioZone zone = new AudioZone();
            return CopyAudioZone(zone);
        }

        /// <summary>
        /// Gives the new zone of a subclass's Clone the audio settings and the base state.
        /// </summary>
        protected object CopyAudioZone(AudioZone zone)
        {
            zone.AudioOutput = AudioOutput;
            zone.AudioMode = AudioMode;
            zone.AudioMapping = AudioMapping;
            // Copies all nineteen output types in one step through the array get and set. A new
            // output property therefore needs adding to that array to be cloned.
            zone.AudioOutputs = AudioOutputs;
            zone.MixMode = MixMode;
            zone.InitialAudioVolume = InitialAudioVolume;
            zone.MinimumVolume = MinimumVolume;
            zone.MaximumVolume = MaximumVolume;
            // The base Copy receives the zone last, and its return value is what Clone returns.
            return Copy(zone);
        }

        public override bool IsEqual(object obj)
        {
            // Requires an exact type match: an AudioZone never equals an instance of a subclass,
            // even with the same settings.
            if (obj == null || GetType() != obj.GetType())
                return false;

            AudioZone zone = (AudioZone)obj;
            // Volumes are strings compared by value, so "50" and "050" count as different.
            if (zone.AudioOutput != AudioOutput || zone.AudioMode != AudioMode || zone.AudioMapping != AudioMapping ||
                zone.AnalogOutput != AnalogOutput ||
                zone.Analog2Output != Analog2Output ||
                zone.Analog3Output != Analog3Output ||
                zone.HDMIOutput != HDMIOutput ||
                zone.SPDIFOutput != SPDIFOutput ||
                zone.USBOutput != USBOutput ||
                zone.USBOutputA != USBOutputA ||
                zone.USBOutputB != USBOutputB ||
                zone.USBOutputC != USBOutputC ||
                zone.USBOutputD != USBOutputD ||
                zone.USBOutputTypeA != USBOutputTypeA ||
                zone.USBOutputTypeC != USBOutputTypeC ||
                zone.USBOutput700_1 != USBOutput700_1 ||
                zone.USBOutput700_2 != USBOutput700_2 ||
                zone.USBOutput700_3 != USBOutput700_3 ||
                zone.USBOutput700_4 != USBOutput700_4 ||
                zone.USBOutput700_5 != USBOutput700_5 ||
                zone.USBOutput700_6 != USBOutput700_6 ||
                zone.USBOutput700_7 != USBOutput700_7 ||
                zone.MixMode != MixMode || zone.InitialAudioVolume != InitialAudioVolume ||
                zone.MinimumVolume != MinimumVolume || zone.MaximumVolume != MaximumVolume)
            {
                return false;
            }

            // The base compares the rest of the zone only when every audio setting matches.
            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            // Enum values are written by member name. Each element name here must match the key
            // ReadZoneSpecificParameters looks up, including the lower-case first letter, as in
            // hDMIOutput.
            writer.WriteElementString("audioOutput", AudioOutput.ToString());
            writer.WriteElementString("audioMode", AudioMode.ToString());
            writer.WriteElementString("audioMapping", AudioMapping.ToString());
            writer.WriteElementString("analogOutput", AnalogOutput.ToString());
            writer.WriteElementString("analog2Output", Analog2Output.ToString());
            writer.WriteElementString("analog3Output", Analog3Output.ToString());
            writer.WriteElementString("hDMIOutput", HDMIOutput.ToString());
            writer.WriteElementString("sPDIFOutput", SPDIFOutput.ToString());
            writer.WriteElementString("uSBOutput", USBOutput.ToString());
            writer.WriteElementString("uSBOutputA", USBOutputA.ToString());
            writer.WriteElementString("uSBOutputB", USBOutputB.ToString());
            writer.WriteElementString("uSBOutputC", USBOutputC.ToString());
            writer.WriteElementString("uSBOutputD", USBOutputD.ToString());
            writer.WriteElementString("uSBOutputTypeA", USBOutputTypeA.ToString());
            writer.WriteElementString("uSBOutputTypeC", USBOutputTypeC.ToString());
            writer.WriteElementString("uSBOutput700_1", USBOutput700_1.ToString());
            writer.WriteElementString("uSBOutput700_2", USBOutput700_2.ToString());
            writer.WriteElementString("uSBOutput700_3", USBOutput700_3.ToString());
            writer.WriteElementString("uSBOutput700_4", USBOutput700_4.ToString());
            writer.WriteElementString("uSBOutput700_5", USBOutput700_5.ToString());
            writer.WriteElementString("uSBOutput700_6", USBOutput700_6.ToString());
            writer.WriteElementString("uSBOutput700_7", USBOutput700_7.ToString());
            writer.WriteElementString("audioMixMode", MixMode.ToString());
            writer.WriteElementString("initialAudioVolume", InitialAudioVolume);
            writer.WriteElementString("minimumVolume", MinimumVolume);
            writer.WriteElementString("maximumVolume", MaximumVolume);
        }

        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            // Reading does not call UpdateAudioParameters: each per-connector type comes straight
            // from its own key. Each call passes the property's present value as the last
            // argument.
            AudioOutput = (AudioOutputSelection)ReadEnum(parameters, "audioOutput", typeof(AudioOutputSelection), AudioOutput);
            AudioMode = (AudioModeSelection)ReadEnum(parameters, "audioMode", typeof(AudioModeSelection), AudioMode);
            AudioMapping = (AudioMappingSelection)ReadEnum(parameters, "audioMapping", typeof(AudioMappingSelection), AudioMapping);
            AnalogOutput = (AudioOutputType)ReadEnum(parameters, "analogOutput", typeof(AudioOutputType), AnalogOutput);
            Analog2Output = (AudioOutputType)ReadEnum(parameters, "analog2Output", typeof(AudioOutputType), Analog2Output);
            Analog3Output = (AudioOutputType)ReadEnum(parameters, "analog3Output", typeof(AudioOutputType), Analog3Output);
            HDMIOutput = (AudioOutputType)ReadEnum(parameters, "hDMIOutput", typeof(AudioOutputType), HDMIOutput);
            SPDIFOutput = (AudioOutputType)ReadEnum(parameters, "sPDIFOutput", typeof(AudioOutputType), SPDIFOutput);
            USBOutput = (AudioOutputType)ReadEnum(parameters, "uSBOutput", typeof(AudioOutputType), USBOutput);
            USBOutputA = (AudioOutputType)ReadEnum(parameters, "uSBOutputA", typeof(AudioOutputType), USBOutputA);
            USBOutputB = (AudioOutputType)ReadEnum(parameters, "uSBOutputB", typeof(AudioOutputType), USBOutputB);
            USBOutputC = (AudioOutputType)ReadEnum(parameters, "uSBOutputC", typeof(AudioOutputType), USBOutputC);
            USBOutputD = (AudioOutputType)ReadEnum(parameters, "uSBOutputD", typeof(AudioOutputType), USBOutputD);
            USBOutputTypeA = (AudioOutputType)ReadEnum(parameters, "uSBOutputTypeA", typeof(AudioOutputType), USBOutputTypeA);
            USBOutputTypeC = (AudioOutputType)ReadEnum(parameters, "uSBOutputTypeC", typeof(AudioOutputType), USBOutputTypeC);
            USBOutput700_1 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_1", typeof(AudioOutputType), USBOutput700_1);
            USBOutput700_2 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_2", typeof(AudioOutputType), USBOutput700_2);
            USBOutput700_3 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_3", typeof(AudioOutputType), USBOutput700_3);
            USBOutput700_4 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_4", typeof(AudioOutputType), USBOutput700_4);
            USBOutput700_5 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_5", typeof(AudioOutputType), USBOutput700_5);
            USBOutput700_6 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_6", typeof(AudioOutputType), USBOutput700_6);
            USBOutput700_7 = (AudioOutputType)ReadEnum(parameters, "uSBOutput700_7", typeof(AudioOutputType), USBOutput700_7);
            MixMode = (AudioMixMode)ReadEnum(parameters, "audioMixMode", typeof(AudioMixMode), MixMode);
            // The volumes go through ReadString with no enum conversion.
            InitialAudioVolume = ReadString(parameters, "initialAudioVolume", InitialAudioVolume);
            MinimumVolume = ReadString(parameters, "minimumVolume", MinimumVolume);
            MaximumVolume = ReadString(parameters, "maximumVolume", MaximumVolume);
        }

        public override int GetHashCode()
        {
            // Returns the base hash, so it does not depend on the audio settings that IsEqual
            // compares.
            return base.GetHashCode();
        }
    }
}
