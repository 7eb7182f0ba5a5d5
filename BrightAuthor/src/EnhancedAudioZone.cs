/*
 * Extends the audio zone with a fade length and reports two audio decoders in use. Cloning,
 * comparison and the zone's XML parameters each handle FadeLength and chain to the AudioZone
 * version. The long constructor hands every output and volume setting to the base unchanged and
 * keeps only fadeLength itself.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
namespace BrightAuthor
{
    /// <summary>
    /// An audio zone that fades from one track into the next, which keeps two decoders busy.
    /// </summary>
    public partial class EnhancedAudioZone : AudioZone
    {
        /// <summary>
        /// Leaves FadeLength at 0; Clone starts from this constructor and then copies the rest.
        /// </summary>
        public EnhancedAudioZone()
        {
        }

        public EnhancedAudioZone(string name, int x, int y, int width, int height, string zoneType, string zoneID,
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
            string maximumVolume,
            int fadeLength)
            : base(name, x, y, width, height, zoneType, zoneID, audioOutput, audioMode, audioMapping,
                analogOutput,
                analog2Output,
                analog3Output,
                hDMIOutput,
                sPDIFOutput,
                uSBOutput,
                uSBOutputA,
                uSBOutputB,
                uSBOutputC,
                uSBOutputD,
                uSBOutputTypeA,
                uSBOutputTypeC,
                uSBOutput700_1,
                uSBOutput700_2,
                uSBOutput700_3,
                uSBOutput700_4,
                uSBOutput700_5,
                uSBOutput700_6,
                uSBOutput700_7,
                audioMixMode, initialAudioVolume, minimumVolume, maximumVolume)
        {
            FadeLength = fadeLength;
        }

        /// <summary>
        /// Seconds over which one track fades into the next.
        /// </summary>
        public int FadeLength { get; set; }

        /// <summary>
        /// Fixed at 2 whatever the settings, since fading from one track into the next keeps two
        /// decoders busy.
        /// </summary>
        public override int UsedAudioDecoders()
        {
            return 2;
        }

        public override object Clone()
        {
            // FadeLength is set before the new zone is handed to CopyAudioZone, whose result is
            // returned.
            EnhancedAudioZone zone = new EnhancedAudioZone();
            zone.FadeLength = FadeLength;
            return CopyAudioZone(zone);
        }

        public override bool IsEqual(object obj)
        {
            // The exact-type check makes a zone of any other type, derived types included,
            // unequal, and it lets the cast below succeed.
            if (obj == null || GetType() != obj.GetType())
                return false;

            if (((EnhancedAudioZone)obj).FadeLength != FadeLength)
                return false;

            // Fade lengths match, so the shared audio settings decide.
            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            base.WriteZoneSpecificParameters(writer);
            // Written after the base parameters with the invariant culture, so a fade of 3 is
            // written as "3" whatever the user's locale.
            writer.WriteElementString("fadeLength", FadeLength.ToString(CultureInfo.InvariantCulture));
        }

        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            base.ReadZoneSpecificParameters(parametersElement, parameters);
            // The current FadeLength is passed as ReadInt's third argument; for a zone made by the
            // parameterless constructor that value is 0.
            FadeLength = ReadInt(parameters, "fadeLength", FadeLength);
        }

        public override int GetHashCode()
        {
            // FadeLength takes no part in the hash, so zones that differ only in fade length get
            // whatever the base computes.
            return base.GetHashCode();
        }
    }
}
