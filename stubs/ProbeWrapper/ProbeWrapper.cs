// Stand-in for the player capability probe: which mosaic decoders a player model has and how many
// video players each decodes at a content resolution, worked out from the model's family and
// number of video players and a decoder's pixel budget of one 4K picture.
using System;

namespace BrightAuthor
{
    public static class ProbeWrapper
    {
        private const long DecoderPixelBudget = 3840L * 2160L;
        private const int MaxPlayersPerDecoder = 16;

        /// <summary>
        /// The name of decoder decoderNum of the model, or empty when the model has no such
        /// mosaic decoder. Series 4 and 5 players decode in mosaic mode, one decoder per two
        /// video players. The model is the program's FenmeTecModel, read by its Family and
        /// VideoPlayers properties.
        /// </summary>
        public static string GetDecoderName(object model, int decoderNum)
        {
            if (model == null)
            {
                return string.Empty;
            }

            string family = (string)model.GetType().GetProperty("Family").GetValue(model, null);
            int videoPlayers = (int)model.GetType().GetProperty("VideoPlayers").GetValue(model, null);

            bool mosaic = family == "XT4" || family == "XT5" || family == "XC5";
            int decoders = Math.Max(1, videoPlayers / 2);

            return mosaic && decoderNum >= 0 && decoderNum < decoders ? "mosaic" + decoderNum : string.Empty;
        }

        /// <summary>
        /// Video players the decoder runs at once at "4K", "HD", "SD", "CIF" or "QCIF": as many
        /// pictures of that size as fit the decoder's budget, at most 16; 0 for no decoder or an
        /// unknown resolution.
        /// </summary>
        public static int GetTimesliceMaxCount(object model, int decoderNum, string resolution)
        {
            if (GetDecoderName(model, decoderNum) == string.Empty)
            {
                return 0;
            }

            long pixels;
            switch (resolution)
            {
                case "4K": pixels = 3840L * 2160L; break;
                case "HD": pixels = 1920L * 1080L; break;
                case "SD": pixels = 720L * 480L; break;
                case "CIF": pixels = 352L * 288L; break;
                case "QCIF": pixels = 176L * 144L; break;
                default: return 0;
            }

            return (int)Math.Min(MaxPlayersPerDecoder, DecoderPixelBudget / pixels);
        }
    }
}
