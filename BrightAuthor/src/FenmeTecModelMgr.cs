/*
 * Turns a model name into a FenmeTecModel by parsing it, caches the result by name, and keeps the
 * model the open presentation targets for feature checks. CreateModel splits the name into letters
 * and digits and adds features step by step from the line, the series and the I/O level. The AU
 * line takes a separate early path. The lookup helpers each find a model by name and answer from
 * its counts, its family or the video mode string. For a name that does not parse they return 0 or
 * false.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BrightAuthor
{
    /// <summary>
    /// Knows every player model by name and which one the open presentation targets. A model's
    /// abilities follow from its name: the letters give the line, the last digit the series and
    /// the digits before the last two the I/O level (one digit: base; 10 and up: expanded, 11 with
    /// HDMI input, 12 with a tuner, 14 with live video).
    /// </summary>
    public static class FenmeTecModelMgr
    {
        /// <summary>
        /// Cache of parsed models by exact name. Names that do not parse are not stored, so they
        /// are parsed again on each lookup.
        /// </summary>
        private static Dictionary<string, FenmeTecModel> _models = new Dictionary<string, FenmeTecModel>();
        /// <summary>
        /// Null until SetCurrentFenmeTecModel gets a parsable name; while null,
        /// CurrentModelSupportsFeature reports false for every feature.
        /// </summary>
        private static FenmeTecModel _currentFenmeTecModel;

        private static readonly string[] _allZoneTypes = { "VideoOrImages", "VideoOnly", "Images", "Ticker", "Clock", "BackgroundImage", "EnhancedAudio", "AudioOnly" };
        private static readonly string[] _audioZoneTypes = { "EnhancedAudio", "AudioOnly" };

        public static FenmeTecModel CurrentFenmeTecModel
        {
            get { return _currentFenmeTecModel; }
        }

        /// <summary>
        /// An empty or unparsable name sets the current model to null.
        /// </summary>
        public static void SetCurrentFenmeTecModel(string model)
        {
            _currentFenmeTecModel = GetFenmeTecModel(model);
        }

        public static bool CurrentModelSupportsFeature(FenmeTecModel.ModelFeature feature)
        {
            return _currentFenmeTecModel != null && _currentFenmeTecModel.FeatureIsSupported(feature);
        }

        /// <summary>
        /// Returns null for a name that is not a model name.
        /// </summary>
        public static FenmeTecModel GetFenmeTecModel(string model)
        {
            if (String.IsNullOrEmpty(model))
                return null;

            FenmeTecModel fenmeTecModel;
            if (!_models.TryGetValue(model, out fenmeTecModel))
            {
                fenmeTecModel = CreateModel(model);
                if (fenmeTecModel != null)
                    _models[model] = fenmeTecModel;
            }
            return fenmeTecModel;
        }

        private static FenmeTecModel CreateModel(string model)
        {
            // The name must be uppercase letters (or 4K or 2K) followed by at least one digit and
            // nothing else. Lowercase letters or a space make the match fail, and null is
            // returned.
            Match match = Regex.Match(model, @"^([A-Z]+|4K|2K)(\d+)$");
            if (!match.Success)
                return null;

            string line = match.Groups[1].Value;
            string digits = match.Groups[2].Value;
            // Worked example: letters XT with digits 1144 give series 4 (the last digit), I/O
            // level "11" (every digit but the last two) and family "XT4". Two or fewer digits give
            // an empty I/O level.
            int series = digits[digits.Length - 1] - '0';
            string ioLevel = digits.Length > 2 ? digits.Substring(0, digits.Length - 2) : "";
            string family = line + series;

            List<FenmeTecModel.ModelFeature> features = new List<FenmeTecModel.ModelFeature>();
            // Networking is added to every parsed model, the AU line included.
            features.Add(FenmeTecModel.ModelFeature.Networking);

            // The AU line returns here with only its audio-side features, no video players, four
            // audio decoders, a 0 × 0 image limit and the audio zone types alone.
            if (line == "AU")
            {
                features.AddRange(new[] { FenmeTecModel.ModelFeature.GPIO, FenmeTecModel.ModelFeature.Serial,
                    FenmeTecModel.ModelFeature.USB, FenmeTecModel.ModelFeature.AudioOutputControl,
                    FenmeTecModel.ModelFeature.SPDIF, FenmeTecModel.ModelFeature.AudioStreaming,
                    FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels, FenmeTecModel.ModelFeature.AudioMixer });
                return new FenmeTecModel(model, family, 0, 4, 0, 0, features, _audioZoneTypes);
            }

            // Series 2 and up, or the 4K line, adds HTML5, video and audio streaming and graphics
            // z-ordering.
            bool modern = series >= 2 || line == "4K";
            features.AddRange(new[] { FenmeTecModel.ModelFeature.HDMI, FenmeTecModel.ModelFeature.GPIO,
                FenmeTecModel.ModelFeature.Clock, FenmeTecModel.ModelFeature.ScrollingTicker,
                FenmeTecModel.ModelFeature.AudioOutputControl, FenmeTecModel.ModelFeature.AudioDownmix,
                FenmeTecModel.ModelFeature.SingleAnalogVolumeLimitation });
            if (modern)
            {
                features.AddRange(new[] { FenmeTecModel.ModelFeature.HTML5, FenmeTecModel.ModelFeature.VideoStreaming,
                    FenmeTecModel.ModelFeature.AudioStreaming, FenmeTecModel.ModelFeature.GraphicsZOrdering });
            }
            // Expanded I/O needs an I/O level of two or more digits, so "11", "12" and "14" all
            // qualify and a one-digit level does not.
            bool expandedIO = ioLevel.Length >= 2;
            if (expandedIO)
            {
                // expanded I/O
                features.AddRange(new[] { FenmeTecModel.ModelFeature.Serial, FenmeTecModel.ModelFeature.USB,
                    FenmeTecModel.ModelFeature.USBAudio, FenmeTecModel.ModelFeature.SPDIF,
                    FenmeTecModel.ModelFeature.AudioIn, FenmeTecModel.ModelFeature.AudioDetect,
                    FenmeTecModel.ModelFeature.BP900, FenmeTecModel.ModelFeature.DedicatedIR,
                    FenmeTecModel.ModelFeature.HTML5Camera });
            }
            if (ioLevel == "11")
                features.Add(FenmeTecModel.ModelFeature.HDMIIn);
            // The TD line gets the tuner whatever its I/O level, and two models get the live video
            // module by exact name.
            if (ioLevel == "12" || line == "TD")
                features.Add(FenmeTecModel.ModelFeature.RFTuner);
            if (ioLevel == "14" || model == "HD970" || model == "HD972")
                features.Add(FenmeTecModel.ModelFeature.LiveVideoModule);

            int videoPlayers = 1;
            bool upperLine = line == "XD" || line == "XT" || line == "XC" || line == "4K";
            // XD, XT, XC and 4K get two video players, four audio decoders and a 3840 × 2160
            // limit. Other lines get one player, two decoders and 1920 × 1080 unless their series
            // is 4 or more. For XT with digits 1144 the expanded branch here also adds the analog,
            // mixer and external audio detect features.
            if (upperLine)
            {
                videoPlayers = 2;
                features.AddRange(new[] { FenmeTecModel.ModelFeature.VideoZOrdering, FenmeTecModel.ModelFeature.FourKImages });
                if (expandedIO)
                    features.AddRange(new[] { FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels, FenmeTecModel.ModelFeature.AudioMixer,
                        FenmeTecModel.ModelFeature.ExternalAudioDetect });
            }
            // These checks use line plus series, so every I/O level of XT4, XT5 or XC5 gets mosaic
            // mode.
            if (family == "XT4" || family == "XT5" || family == "XC5")
                features.Add(FenmeTecModel.ModelFeature.MosaicMode);
            if (family == "XT5" || family == "XC5")
                features.Add(FenmeTecModel.ModelFeature.DolbyVision);
            // XC replaces the two players set above with four.
            if (line == "XC")
                videoPlayers = 4;

            List<string> zoneTypes = new List<string>(_allZoneTypes);
            // LS and HS lose only the enhanced audio zone type and keep the other seven.
            if (line == "LS" || line == "HS")
                zoneTypes.Remove("EnhancedAudio");

            int maxWidth = upperLine || series >= 4 ? 3840 : 1920;
            int maxHeight = upperLine || series >= 4 ? 2160 : 1080;

            return new FenmeTecModel(model, family, videoPlayers, upperLine ? 4 : 2, maxWidth, maxHeight, features, zoneTypes);
        }

        /// <summary>
        /// Video players the model offers in the given mode; portrait and high-frame-rate 4K
        /// modes use two decoders for one picture. An unknown model offers none.
        /// </summary>
        public static int GetNumberOfSupportedVideoPlayers(string model, string videoMode, MonitorOrientation monitorOrientation)
        {
            FenmeTecModel fenmeTecModel = GetFenmeTecModel(model);
            if (fenmeTecModel == null)
                return 0;

            int videoPlayers = fenmeTecModel.VideoPlayers;
            // A mode beginning with 3840x2160x60 takes one player away from a multi-player model,
            // e.g. four become three; a one-player model keeps its one.
            if (videoPlayers > 1 && videoMode != null && videoMode.StartsWith("3840x2160x60"))
                videoPlayers--;
            return videoPlayers;
        }

        public static int GetNumberOfSupportedAudioDecoders(string model)
        {
            FenmeTecModel fenmeTecModel = GetFenmeTecModel(model);
            return fenmeTecModel == null ? 0 : fenmeTecModel.AudioDecoders;
        }

        public static bool FullResGraphicsSupported(string model, string videoMode)
        {
            FenmeTecModel fenmeTecModel = GetFenmeTecModel(model);
            if (fenmeTecModel == null)
                return false;
            return fenmeTecModel.IsXC5() || fenmeTecModel.IsXT5() || fenmeTecModel.IsXT4();
        }

        /// <summary>
        /// Ten-bit output needs a series 5 player driving a 4K mode.
        /// </summary>
        public static bool TenBitColorSupported(string model, string videoMode)
        {
            FenmeTecModel fenmeTecModel = GetFenmeTecModel(model);
            if (fenmeTecModel == null || videoMode == null)
                return false;
            // Accepts both 3840- and 4096-wide 2160-line modes, and only for the XC5 and XT5
            // families.
            return (fenmeTecModel.IsXC5() || fenmeTecModel.IsXT5()) &&
                (videoMode.StartsWith("3840x2160") || videoMode.StartsWith("4096x2160"));
        }

        /// <summary>
        /// Maps a USB port name such as "USB A" or "USB 700_3" to the player's function id.
        /// </summary>
        public static string MapUSBIdToUSBFid(string usbId)
        {
            if (String.IsNullOrEmpty(usbId))
                return String.Empty;

            // The "USB " prefix is stripped first, so "USB A" and "A" map alike, both to "0".
            string port = usbId.StartsWith("USB ") ? usbId.Substring(4) : usbId;
            switch (port)
            {
                case "A": return "0";
                case "B": return "1";
                case "C": return "2";
                case "D": return "3";
                case "Type_A": return "A";
                case "Type_C": return "C";
            }
            // Example: "USB 700_3" becomes port "700_3" and then "700.3"; a port matching no rule
            // comes back unchanged.
            if (port.StartsWith("700_"))
                return "700." + port.Substring(4);
            return port;
        }
    }
}
