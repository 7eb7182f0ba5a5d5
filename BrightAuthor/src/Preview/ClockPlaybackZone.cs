/*
 * Preview zone for a clock: the constructor copies the clock zone's time flag and rotation, plus
 * its widget's font, text colours and background bitmap file, into read-only properties, so the
 * preview reads a fixed snapshot taken when the zone was built.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor.Preview
{
    class ClockPlaybackZone : PlaybackZone
    {
        private bool _displayTime;
        private string _font;
        private string _foregroundColor;
        private string _backgroundColor;
        private string _backgroundBitmap;
        private string _rotation;

        public bool DisplayTime { get { return _displayTime; } }
        public string Font { get { return _font; } }
        public string ForegroundColor { get { return _foregroundColor; } }
        public string BackgroundColor { get { return _backgroundColor; } }
        public string BackgroundBitmap { get { return _backgroundBitmap; } }
        public string Rotation { get { return _rotation; } }

        public ClockPlaybackZone(Zone zone, Canvas parentCanvas, PlaybackSign sign, double scaleFactor)
            : base(zone, parentCanvas, sign, scaleFactor)
        {
            // The zone passed in must be a ClockZone with a Widget; for any other zone the cast
            // yields null and the reads below throw.
            ClockZone clockZone = zone as ClockZone;

            _displayTime = clockZone.DisplayTime;
            _font = clockZone.Widget.Font;
            _foregroundColor = clockZone.Widget.ForegroundTextColor;
            _backgroundColor = clockZone.Widget.BackgroundTextColor;
            _backgroundBitmap = clockZone.Widget.BackroundBitmapFile;
            _rotation = clockZone.Rotation;
        }

    }
}
