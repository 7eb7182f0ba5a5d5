using System.Windows.Controls;
using System.Collections.Generic;
using BrightAuthor;

namespace DraveTec
{
    /// <summary>
    /// Sorts video zones with the highest maximum resolution first. Equal values return 0, and
    /// List.Sort is unstable, so tied zones may change order. Null zones are not handled.
    /// </summary>
    public class VideoZoneResolutionComparer : IComparer<VideoZone>
    {
        public int Compare(VideoZone xVZ, VideoZone yVZ)
        {
            // compare the max resolution of the video zones
            // the list is sorted by resolution comparison value in descending order
            MosaicDecoder.MaxContentResolution xResolution = xVZ.MaxResolution;
            MosaicDecoder.MaxContentResolution yResolution = yVZ.MaxResolution;

            // Zones are ranked by MosaicDecoder's comparison value, not by raw width or height.
            int xComparisonValue = MosaicDecoder.GetResolutionComparisonValue(xResolution);
            int yComparisonValue = MosaicDecoder.GetResolutionComparisonValue(yResolution);

            // Compare the comparison values and see which items should move up or down in the ordered collection of items
            if (xComparisonValue < yComparisonValue)
            {
                // a lower comparison value moves the item down in the list
                return 1;
            }

            if (yComparisonValue < xComparisonValue)
            {
                // a higher comparison value moves the item up in the list
                return -1;
            }

            // if the resolutions map to the same comparison value, return 0 to indicate that they are in the correct order
            return 0;
        }
    }

    /// <summary>
    /// Same descending order as VideoZoneResolutionComparer, applied to each status's decoder. A
    /// null status or decoder is not handled.
    /// </summary>
    public class MosaicDecoderMaxResolutionComparer : IComparer<MosaicDecoderStatus>
    {
        public int Compare(MosaicDecoderStatus xMDS, MosaicDecoderStatus yMDS)
        {
            // compare the max resolution of the decoders
            // the list is sorted by resolution comparison value in descending order

            MosaicDecoder xMD = xMDS.MosaicDecoder;
            MosaicDecoder yMD = yMDS.MosaicDecoder;

            int xComparisonValue = xMD.GetResolutionComparisonValue();
            int yComparisonValue = yMD.GetResolutionComparisonValue();

            // Compare the comparison values and see which items should move up or down in the ordered collection of items
            if (xComparisonValue < yComparisonValue)
            {
                // a lower comparison value moves the item down in the list
                return 1;
            }

            if (yComparisonValue < xComparisonValue)
            {
                // a higher comparison value moves the item up in the list
                return -1;
            }

            // if the resolutions map to the same comparison value, return 0 to indicate that they are in the correct order
            return 0;
        }
    }
}
