using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// How text is drawn: colours (hex "AARRGGBB"), font and size. Font is "System" for the
    /// player's own font or the path of a font file, which is then published with the presentation.
    /// </summary>
    public partial class Widget : IBrokenLinkFixer
    {
        public const string SystemFont = "System";

        protected string _foregroundTextColor;
        protected string _backgroundTextColor;
        protected string _font;

        public Widget(string foregroundTextColor, string backgroundTextColor, string font)
        {
            _foregroundTextColor = foregroundTextColor;
            _backgroundTextColor = backgroundTextColor;
            _font = font;
        }

        public string ForegroundTextColor
        {
            get { return _foregroundTextColor; }
            set { _foregroundTextColor = value; }
        }

        public string BackgroundTextColor
        {
            get { return _backgroundTextColor; }
            set { _backgroundTextColor = value; }
        }

        public string Font
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// 0 lets the player size the text to its box.
        /// </summary>
        public int FontSize { get; set; }

        /// <summary>
        /// A ticker or clock zone's background bitmap ("" for none, else a file published with the
        /// presentation), whether it is stretched (1 yes, 0 no, -1 not chosen) and the region of it
        /// the text keeps to.
        /// </summary>
        public string BackgroundBitmapFile { get; set; } = "";
        public int StretchBackgroundBitmap { get; set; } = -1;
        public string SafeTextRegionX { get; set; } = "";
        public string SafeTextRegionY { get; set; } = "";
        public string SafeTextRegionWidth { get; set; } = "";
        public string SafeTextRegionHeight { get; set; } = "";

        /// <summary>
        /// True when Font names a font file rather than the system font.
        /// </summary>
        public bool FontIsFile
        {
            get { return !String.IsNullOrEmpty(_font) && _font != SystemFont; }
        }

        public Widget Copy()
        {
            return (Widget)MemberwiseClone();
        }

        public virtual bool IsEqual(object obj)
        {
            Widget widget = obj as Widget;
            return widget != null && widget._foregroundTextColor == _foregroundTextColor &&
                widget._backgroundTextColor == _backgroundTextColor && widget._font == _font && widget.FontSize == FontSize &&
                widget.BackgroundBitmapFile == BackgroundBitmapFile && widget.StretchBackgroundBitmap == StretchBackgroundBitmap &&
                widget.SafeTextRegionX == SafeTextRegionX && widget.SafeTextRegionY == SafeTextRegionY &&
                widget.SafeTextRegionWidth == SafeTextRegionWidth && widget.SafeTextRegionHeight == SafeTextRegionHeight;
        }

        public override int GetHashCode()
        {
            return (_foregroundTextColor + "|" + _backgroundTextColor + "|" + _font + "|" + FontSize).GetHashCode();
        }

        /// <summary>
        /// Published output names a font file without its folder.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("widget");
            writer.WriteElementString("foregroundTextColor", _foregroundTextColor);
            writer.WriteElementString("backgroundTextColor", _backgroundTextColor);
            writer.WriteElementString("font", publish && FontIsFile ? Path.GetFileName(_font) : _font);
            writer.WriteElementString("fontSize", FontSize.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("backgroundBitmapFile", publish ? Path.GetFileName(BackgroundBitmapFile) : BackgroundBitmapFile);
            writer.WriteElementString("stretchBackgroundBitmap", StretchBackgroundBitmap.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("safeTextRegion", String.Join(",", SafeTextRegionX, SafeTextRegionY, SafeTextRegionWidth, SafeTextRegionHeight));
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the widget start element; reads up to its end tag.
        /// </summary>
        public static Widget ReadFromXml(XmlReader reader)
        {
            Widget widget = new Widget("FFFFFFFF", "FF000000", SystemFont);
            if (reader.IsEmptyElement)
                return widget;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "foregroundTextColor": widget._foregroundTextColor = reader.ReadString(); break;
                    case "backgroundTextColor": widget._backgroundTextColor = reader.ReadString(); break;
                    case "font": widget._font = reader.ReadString(); break;
                    case "fontSize": widget.FontSize = Int32.Parse(reader.ReadString(), CultureInfo.InvariantCulture); break;
                    case "backgroundBitmapFile": widget.BackgroundBitmapFile = reader.ReadString(); break;
                    case "stretchBackgroundBitmap": widget.StretchBackgroundBitmap = Int32.Parse(reader.ReadString(), CultureInfo.InvariantCulture); break;
                    case "safeTextRegion":
                        string[] region = reader.ReadString().Split(',');
                        widget.SafeTextRegionX = region[0];
                        widget.SafeTextRegionY = region[1];
                        widget.SafeTextRegionWidth = region[2];
                        widget.SafeTextRegionHeight = region[3];
                        break;
                }
            }
            return widget;
        }

        /// <summary>
        /// The font file, when there is one, for relinking a missing file.
        /// </summary>
        public string ItemFilePath
        {
            get { return _font; }
            set { _font = value; }
        }

        public void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            if (FontIsFile && !File.Exists(_font))
                brokenLinks.Add(this);
        }

        /// <summary>
        /// replacementFiles maps old file paths to new ones.
        /// </summary>
        public void ReplaceMediaFiles(Dictionary<string, string> replacementFiles)
        {
            string replacement;
            if (FontIsFile && replacementFiles.TryGetValue(_font, out replacement))
                _font = replacement;
        }
    }
}
