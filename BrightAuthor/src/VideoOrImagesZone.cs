/*
 * Adds an integer image mode to a video zone and threads it through every copy, comparison and
 * save path the base class offers. The constructors pass all audio, video and layout settings
 * straight to VideoZone and keep only imageMode here. Clone fills in ImageMode on a blank instance
 * and lets CopyVideoZone copy the rest. IsEqual checks the exact type and ImageMode before
 * deferring to the base. The zone parameters carry an extra imageMode element, written and read
 * after the base's own parameters.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
namespace BrightAuthor
{
    /// <summary>
    /// A video zone that also shows images, scaled by its image mode.
    /// </summary>
    public partial class VideoOrImagesZone : VideoZone
    {
        /// <summary>
        /// Used by Clone, which sets ImageMode itself; until then ImageMode is 0.
        /// </summary>
        public VideoOrImagesZone()
        {
        }

        /// <summary>
        /// Every argument except imageMode goes to the VideoZone constructor in the same order.
        /// </summary>
        public VideoOrImagesZone(string name, int x, int y, int width, int height, string zoneType, string zoneID,
            int viewMode,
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
            int imageMode,
            string initialVideoVolume,
            string initialAudioVolume,
            string minimumVolume,
            string maximumVolume,
            string liveVideoInput,
            string liveVideoStandard,
            string brightness,
            string contrast,
            string saturation,
            string hue,
            bool zOrderFront,
            bool isMosaic,
            MosaicDecoder.MaxContentResolution maxResolution)
            : base(name, x, y, width, height, zoneType, zoneID, viewMode, audioOutput, audioMode, audioMapping,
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
                audioMixMode, initialVideoVolume, initialAudioVolume, minimumVolume, maximumVolume,
                liveVideoInput, liveVideoStandard, brightness, contrast, saturation, hue, zOrderFront, isMosaic, maxResolution)
        {
            // Runs after the base constructor, so the base sees no image mode while it builds the
            // zone.
            ImageMode = imageMode;
        }

        /// <summary>
        /// Index of the image mode (see BrightAuthorUtils.GetImageModeSpec).
        /// </summary>
        public int ImageMode { get; set; }

        public override object Clone()
        {
            // ImageMode is set before CopyVideoZone so the returned clone has both the base
            // settings and this zone's own value.
            VideoOrImagesZone zone = new VideoOrImagesZone();
            zone.ImageMode = ImageMode;
            return CopyVideoZone(zone);
        }

        public override bool IsEqual(object obj)
        {
            // Compares exact runtime types, so a plain VideoZone or another subclass with the same
            // settings is never equal to this zone.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // Checked first because it is cheap; base.IsEqual then compares the shared video zone
            // settings.
            if (((VideoOrImagesZone)obj).ImageMode != ImageMode)
                return false;

            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            base.WriteZoneSpecificParameters(writer);
            // The invariant culture keeps the number in plain digits, such as 2 written as "2",
            // whatever the machine's regional settings.
            writer.WriteElementString("imageMode", ImageMode.ToString(CultureInfo.InvariantCulture));
        }

        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            base.ReadZoneSpecificParameters(parametersElement, parameters);
            // The current ImageMode is passed together with the key, so a file without an
            // imageMode element keeps the value already set.
            ImageMode = ReadInt(parameters, "imageMode", ImageMode);
        }

        public override int GetHashCode()
        {
            // ImageMode takes no part in the hash, so zones that differ only in image mode hash
            // alike.
            return base.GetHashCode();
        }
    }
}
