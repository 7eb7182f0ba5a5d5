using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// One decoder while video zones are being assigned: whether a zone took it, the resolution
    /// the first zone chose, how many players are left and the zones placed on it.
    /// </summary>
    public class MosaicDecoderStatus
    {
        private bool _unusable;

        public string DecoderName { get; set; }
        public MosaicDecoder MosaicDecoder { get; set; }
        public bool InUse { get; set; }
        public MosaicDecoder.MaxContentResolution SelectedResolution { get; set; }
        public int NumAvailablePlayers { get; set; }

        private List<VideoZone> _videoZones = new List<VideoZone>();
        public List<VideoZone> VideoZones
        {
            get { return _videoZones; }
        }

        public void MarkUnusable()
        {
            _unusable = true;
        }

        public bool MarkedAsUnusable()
        {
            return _unusable;
        }

        /// <summary>
        /// The player's name of the selected resolution ("4K", "HD", "SD", "CIF", "QCIF"); empty
        /// for a decoder no zone uses.
        /// </summary>
        public string GetTimesliceMode()
        {
            return SelectedResolution == MosaicDecoder.MaxContentResolution._NotApplicable ? string.Empty : SelectedResolution.ToString().TrimStart('_');
        }

        public static bool ResolutionGreaterThan(MosaicDecoder.MaxContentResolution x, MosaicDecoder.MaxContentResolution y)
        {
            return MosaicDecoder.GetResolutionComparisonValue(x) > MosaicDecoder.GetResolutionComparisonValue(y);
        }

        public static bool ResolutionGreatThanOrEqual(MosaicDecoder.MaxContentResolution x, MosaicDecoder.MaxContentResolution y)
        {
            return MosaicDecoder.GetResolutionComparisonValue(x) >= MosaicDecoder.GetResolutionComparisonValue(y);
        }
    }
}
