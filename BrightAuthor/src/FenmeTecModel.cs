/*
 * Holds one player model's fixed description: its name and family, its video player and audio
 * decoder counts, its largest image size, and the sets of features and zone types given at
 * construction. Callers ask about a feature or zone type by a membership test. The public
 * properties have private setters and are assigned only in the constructor.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// One player model: its family, the features it has and the zone kinds it can play.
    /// </summary>
    public class FenmeTecModel
    {
        /// <summary>
        /// Abilities a model may have; FeatureIsSupported tests membership in the set given to the
        /// constructor.
        /// </summary>
        public enum ModelFeature
        {
            AudioDetect,
            AudioDownmix,
            AudioIn,
            AudioMixer,
            AudioOutputControl,
            AudioStreaming,
            BP900,
            Clock,
            DedicatedIR,
            DolbyVision,
            ExternalAudioDetect,
            FourKImages,
            GPIO,
            GraphicsZOrdering,
            HDMI,
            HDMIIn,
            HTML5,
            HTML5Camera,
            LiveVideoModule,
            MosaicMode,
            Networking,
            RFTuner,
            ScrollingTicker,
            Serial,
            SingleAnalogVolumeLimitation,
            SPDIF,
            ThreeOnBoardAnalogChannels,
            USB,
            USBAudio,
            VideoStreaming,
            VideoZOrdering
        }

        /// <summary>
        /// Built from the constructor arguments, so a feature listed twice is stored once and later
        /// changes to the caller's sequence do not reach the model.
        /// </summary>
        private HashSet<ModelFeature> _features;
        private HashSet<string> _zoneTypes;

        public FenmeTecModel(string name, string family, int videoPlayers, int audioDecoders,
            int maximumImageWidth, int maximumImageHeight, IEnumerable<ModelFeature> features, IEnumerable<string> zoneTypes)
        {
            Name = name;
            Family = family;
            VideoPlayers = videoPlayers;
            AudioDecoders = audioDecoders;
            MaximumImageDimensions = new System.Drawing.Size(maximumImageWidth, maximumImageHeight);
            _features = new HashSet<ModelFeature>(features);
            _zoneTypes = new HashSet<string>(zoneTypes);
        }

        public string Name { get; private set; }

        /// <summary>
        /// Letters of the model name and its series digit, e.g. "XT5" for XT1145.
        /// </summary>
        public string Family { get; private set; }

        public int VideoPlayers { get; private set; }
        public int AudioDecoders { get; private set; }
        public System.Drawing.Size MaximumImageDimensions { get; private set; }

        /// <summary>
        /// Largest image in pixels the player decodes.
        /// </summary>
        public int MaximumImageSize
        {
            // Pixel count, e.g. 3840 × 2160 = 8,294,400; a model built with zero width or height
            // gives 0.
            get { return MaximumImageDimensions.Width * MaximumImageDimensions.Height; }
        }

        public bool FeatureIsSupported(ModelFeature feature)
        {
            return _features.Contains(feature);
        }

        public bool ZoneTypeSupported(string zoneType)
        {
            return _zoneTypes.Contains(zoneType);
        }

        /// <summary>
        /// Exact, case-sensitive comparisons with the family set by the constructor.
        /// </summary>
        public bool IsXC5() { return Family == "XC5"; }
        public bool IsXT5() { return Family == "XT5"; }
        public bool IsXT4() { return Family == "XT4"; }
        public bool IsXT3() { return Family == "XT3"; }
    }
}
