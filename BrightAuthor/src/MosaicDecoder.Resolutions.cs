using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// A decoder's name and how many video players it can run at each content resolution.
    /// </summary>
    public partial class MosaicDecoder
    {
        public string DecoderName { get; set; }

        private Dictionary<MaxContentResolution, int> _maxVideoPlayersByResolution = new Dictionary<MaxContentResolution, int>();
        public Dictionary<MaxContentResolution, int> MaxVideoPlayersByResolution
        {
            get { return _maxVideoPlayersByResolution; }
        }

        /// <summary>
        /// The highest resolution at which the decoder runs at least one player.
        /// </summary>
        public MaxContentResolution GetMaxResolution()
        {
            MaxContentResolution maxResolution = MaxContentResolution._NotApplicable;
            foreach (KeyValuePair<MaxContentResolution, int> entry in _maxVideoPlayersByResolution)
            {
                if (entry.Value > 0 && GetResolutionComparisonValue(entry.Key) > GetResolutionComparisonValue(maxResolution))
                {
                    maxResolution = entry.Key;
                }
            }
            return maxResolution;
        }

        public int GetResolutionComparisonValue()
        {
            return GetResolutionComparisonValue(GetMaxResolution());
        }

        /// <summary>
        /// Ranks resolutions from _NotApplicable (0) up to _4K.
        /// </summary>
        public static int GetResolutionComparisonValue(MaxContentResolution resolution)
        {
            return (int)resolution;
        }
    }
}
