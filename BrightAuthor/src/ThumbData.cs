/*
 * Holds a thumbnail's pixel bytes and size, together with facts about its source file: last write
 * time, a SHA1 string, source width and height, and a pixel format name. The class is marked
 * Serializable and none of its fields is excluded, so all of them take part in serialization. The
 * constructor sets every value, and plain properties can replace any of them later.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Security.Cryptography;

namespace BrightAuthor
{
    [Serializable()]
    public class ThumbData
    {
        private int _width;
        private int _height;
        private byte[] _thumbData;
        private DateTime _lastWriteTime;
        /// <summary>
        /// Starts as an empty string, but the only constructor overwrites it with the sha1
        /// argument, whatever that holds.
        /// </summary>
        private string _sha1 = "";
        private bool _thumbCreationFailed;
        private int _sourceFileWidth;
        private int _sourceFileHeight;
        private string _pixelFormat;

        public ThumbData(int width, int height, byte[] thumbData, DateTime lastWriteTime, string sha1, int sourceFileWidth, int sourceFileHeight, string pixelFormat)
        {
            _width = width;
            _height = height;
            _thumbData = thumbData;
            _lastWriteTime = lastWriteTime;
            _sha1 = sha1;

            // A new instance starts with the failure flag cleared; only the ThumbCreationFailed
            // setter can raise it.
            _thumbCreationFailed = false;
            _sourceFileWidth = sourceFileWidth;
            _sourceFileHeight = sourceFileHeight;
            _pixelFormat = pixelFormat;
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public byte[] ThumbBits
        {
            // Returns the stored array itself, not a copy, so changes a caller makes to its bytes
            // show in this object.
            get { return _thumbData; }
            set { _thumbData = value; }
        }

        public DateTime LastWriteTime
        {
            get { return _lastWriteTime; }
            set { _lastWriteTime = value; }
        }

        public string SHA1
        {
            get { return _sha1; }
            set { _sha1 = value; }
        }

        public bool ThumbCreationFailed
        {
            get { return _thumbCreationFailed; }
            set { _thumbCreationFailed = value; }
        }

        public int SourceFileWidth
        {
            get { return _sourceFileWidth; }
            set { _sourceFileWidth = value; }
        }

        public int SourceFileHeight
        {
            get { return _sourceFileHeight; }
            set { _sourceFileHeight = value; }
        }

        public string PixelFormat
        {
            get { return _pixelFormat; }
            set { _pixelFormat = value; }
        }
    }
}
