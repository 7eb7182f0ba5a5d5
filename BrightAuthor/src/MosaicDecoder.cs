namespace BrightAuthor
{
    /// <summary>
    /// A video decoder of a player in mosaic mode, which shares it among several video zones.
    /// </summary>
    public partial class MosaicDecoder
    {
        /// <summary>
        /// Largest picture a zone asks of its decoder, from 4K down to QCIF.
        /// </summary>
        public enum MaxContentResolution
        {
            _NotApplicable,
            _QCIF,
            _CIF,
            _SD,
            _HD,
            _4K
        }
    }
}
