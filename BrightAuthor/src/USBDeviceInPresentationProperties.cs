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
        // Kept as a number so that the class loads where WPF is absent.
        private int _visibility;
        public Visibility Visibility
        {
            get { return (Visibility)_visibility; }
            set { _visibility = (int)value; }
        }
        public string MinVolume { get; set; }
        public string MaxVolume { get; set; }
    }
}
