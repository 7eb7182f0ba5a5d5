/*
 * VideoZone extends AudioZone with video settings: the view mode, an initial video volume, the
 * live video input and its picture adjustments (brightness, contrast, saturation, hue), front or
 * back stacking, and mosaic options. Clone makes a blank instance and fills it through
 * CopyVideoZone, which sets the video fields and then hands the object to CopyAudioZone for the
 * inherited ones. IsEqual checks the video fields before deferring to AudioZone. Saving and
 * loading both run the base step first and then handle each video field as its own named element,
 * so the same keys are used in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
namespace BrightAuthor
{
    /// <summary>
    /// A zone that plays video, and the live video input settings it uses. Two video zones of a
    /// sign stand one in front of the other; in a mosaic each asks its decoder for a resolution.
    /// </summary>
    public partial class VideoZone : AudioZone
    {
        /// <summary>
        /// Used by Clone, which fills in every setting afterwards through CopyVideoZone.
        /// </summary>
        public VideoZone()
        {
        }

        /// <summary>
        /// The audio arguments, including initialAudioVolume and the minimum and maximum volume, go
        /// to AudioZone. viewMode, initialVideoVolume and the live-video and mosaic values are kept
        /// only in this class.
        /// </summary>
        public VideoZone(string name, int x, int y, int width, int height, string zoneType, string zoneID,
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
            ViewMode = viewMode;
            InitialVideoVolume = initialVideoVolume;
            LiveVideoInput = liveVideoInput;
            LiveVideoStandard = liveVideoStandard;
            Brightness = brightness;
            Contrast = contrast;
            Saturation = saturation;
            Hue = hue;
            ZOrderFront = zOrderFront;
            Mosaic = isMosaic;
            MaxResolution = maxResolution;
        }

        /// <summary>
        /// Index of the view mode (see BrightAuthorUtils.GetViewModeSpec).
        /// </summary>
        public int ViewMode { get; set; }
        public string InitialVideoVolume { get; set; }
        public string LiveVideoInput { get; set; }
        public string LiveVideoStandard { get; set; }
        public string Brightness { get; set; }
        public string Contrast { get; set; }
        public string Saturation { get; set; }
        public string Hue { get; set; }
        public bool ZOrderFront { get; set; }
        public bool Mosaic { get; set; }
        public MosaicDecoder.MaxContentResolution MaxResolution { get; set; }

        /// <summary>
        /// The decoder a mosaic gives the zone when it is published; empty until then.
        /// </summary>
        public string MosaicDecoderName { get; set; }

        /// <summary>
        /// Pairs a fresh VideoZone with CopyVideoZone, so the result has the same runtime type as
        /// this zone only when this is a plain VideoZone.
        /// </summary>
        public override object Clone()
        {
            return CopyVideoZone(new VideoZone());
        }

        /// <summary>
        /// Protected and taking the target zone, so a derived class can pass its own new instance
        /// and still have the video and audio fields copied. The copied zone is returned through
        /// CopyAudioZone's result.
        /// </summary>
        protected object CopyVideoZone(VideoZone zone)
        {
            zone.ViewMode = ViewMode;
            zone.InitialVideoVolume = InitialVideoVolume;
            zone.LiveVideoInput = LiveVideoInput;
            zone.LiveVideoStandard = LiveVideoStandard;
            zone.Brightness = Brightness;
            zone.Contrast = Contrast;
            zone.Saturation = Saturation;
            zone.Hue = Hue;
            zone.ZOrderFront = ZOrderFront;
            zone.Mosaic = Mosaic;
            zone.MaxResolution = MaxResolution;
            return CopyAudioZone(zone);
        }

        public override bool IsEqual(object obj)
        {
            // Comparing exact runtime types means a VideoZone never equals an instance of a
            // derived class, even when every shared value matches.
            if (obj == null || GetType() != obj.GetType())
                return false;

            VideoZone zone = (VideoZone)obj;
            // For strings, != compares content, not references, so a null setting and an empty one
            // count as different.
            if (zone.ViewMode != ViewMode || zone.InitialVideoVolume != InitialVideoVolume ||
                zone.LiveVideoInput != LiveVideoInput || zone.LiveVideoStandard != LiveVideoStandard ||
                zone.Brightness != Brightness || zone.Contrast != Contrast || zone.Saturation != Saturation ||
                zone.Hue != Hue || zone.ZOrderFront != ZOrderFront || zone.Mosaic != Mosaic ||
                zone.MaxResolution != MaxResolution)
            {
                return false;
            }

            // Reached only when every video field matches; AudioZone then compares the inherited
            // settings.
            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            // The base writes its elements first, so the video elements come after the audio ones
            // inside the same parameters element.
            base.WriteZoneSpecificParameters(writer);
            // Invariant culture keeps the number in plain digits whatever the machine's locale is,
            // so ReadInt can parse it back.
            writer.WriteElementString("viewMode", ViewMode.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("initialVideoVolume", InitialVideoVolume);
            writer.WriteElementString("liveVideoInput", LiveVideoInput);
            writer.WriteElementString("liveVideoStandard", LiveVideoStandard);
            writer.WriteElementString("brightness", Brightness);
            writer.WriteElementString("contrast", Contrast);
            writer.WriteElementString("saturation", Saturation);
            writer.WriteElementString("hue", Hue);
            // bool.ToString writes "True" or "False", for example zOrderFront = True.
            writer.WriteElementString("zOrderFront", ZOrderFront.ToString());
            writer.WriteElementString("isMosaic", Mosaic.ToString());
            // Enum ToString writes the member name rather than its number, which is the form
            // ReadEnum receives under the same key.
            writer.WriteElementString("maxContentResolution", MaxResolution.ToString());
            // The decoder name element is left out entirely while the name is null or empty, for
            // example before a mosaic has given one.
            if (!String.IsNullOrEmpty(MosaicDecoderName))
                writer.WriteElementString("mosaicDecoderName", MosaicDecoderName);
        }

        /// <summary>
        /// parameters maps element names to their text. Each Read call receives the field's current
        /// value as its last argument, so the key names here must match the ones
        /// WriteZoneSpecificParameters uses.
        /// </summary>
        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            base.ReadZoneSpecificParameters(parametersElement, parameters);
            ViewMode = ReadInt(parameters, "viewMode", ViewMode);
            InitialVideoVolume = ReadString(parameters, "initialVideoVolume", InitialVideoVolume);
            LiveVideoInput = ReadString(parameters, "liveVideoInput", LiveVideoInput);
            LiveVideoStandard = ReadString(parameters, "liveVideoStandard", LiveVideoStandard);
            Brightness = ReadString(parameters, "brightness", Brightness);
            Contrast = ReadString(parameters, "contrast", Contrast);
            Saturation = ReadString(parameters, "saturation", Saturation);
            Hue = ReadString(parameters, "hue", Hue);
            ZOrderFront = ReadBool(parameters, "zOrderFront", ZOrderFront);
            Mosaic = ReadBool(parameters, "isMosaic", Mosaic);
            // ReadEnum takes the enum type and returns an object, so the cast turns its result
            // back into MaxContentResolution.
            MaxResolution = (MosaicDecoder.MaxContentResolution)ReadEnum(parameters, "maxContentResolution", typeof(MosaicDecoder.MaxContentResolution), MaxResolution);
        }

        /// <summary>
        /// Overridden together with IsEqual but hashes exactly as AudioZone does, so the video
        /// fields have no effect on the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
