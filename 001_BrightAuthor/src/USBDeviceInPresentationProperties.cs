using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Settings for one USB audio device as used in a presentation; the volume limits are held as
    /// strings.
    /// </summary>
    public class USBDeviceInPresentationProperties
    {
        public AudioZone.AudioOutputType AudioOutputType { get; set; }
        public Visibility Visibility { get; set; }
        public string MinVolume { get; set; }
        public string MaxVolume { get; set; }
    }
}
