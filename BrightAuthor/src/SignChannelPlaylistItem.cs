/*
 * Represents a playlist item with no settings of its own. It keeps only a localized name, a random
 * unique ID and two icons. It writes an empty signChannelItem element, always reports looping and
 * ends on the mediaEnd event. Reading it back makes a fresh item and takes nothing from the XML.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml;

namespace BrightAuthor
{
    class SignChannelPlaylistItem : MediaPlaylistItem
    {
        Image _thumbnail;

        public SignChannelPlaylistItem()
        {
            FileName = BrightAuthorUtils.GetLocalizedString ("FileNameSignChannel");
            Random ran = UniqueIDRandom;
            // Each new item, every clone included, starts with its own random ID from the shared
            // generator.
            _uniqueID = ran.Next();
            
            try {
                // FindResource throws when a resource is missing. In that case a program error box
                // is shown, a trace line is written and an assert fires, and construction still
                // completes.
                _iconImage = ((Image) System.Windows.Application.Current.FindResource("icon_mediaSmall_signChannel"));
                _thumbnail = ((Image) System.Windows.Application.Current.FindResource("icon_mediaLarge_signChannel"));
            }
            catch (Exception e) {
                MessageBox.Show (BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                System.Diagnostics.Trace.WriteLine("Exception in SignChannelPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, e.ToString());
            }
        }

        public override object Clone()
        {
            SignChannelPlaylistItem signChannel = new SignChannelPlaylistItem();
            // The fresh item already has its own random ID before the base Copy is applied to it.
            return Copy(signChannel);
        }

        /// <summary>
        /// The constructor already picks a random ID; this draws a second one from the shared
        /// generator.
        /// </summary>
        public override object CloneWithNewUniqueID()
        {
            SignChannelPlaylistItem signChannel = new SignChannelPlaylistItem();

            Random ran = UniqueIDRandom;
            signChannel._uniqueID = ran.Next();

            return signChannel;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            SignChannelPlaylistItem item = (SignChannelPlaylistItem)obj;
                        
            return base.IsEqual(obj);
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "SignChannel";
        }

        #region Properties

        public override bool AutomaticallyLoop
        {
            get
            {
                // Always reported as looping; assigned values are ignored.
                return true;
            }
            set
            {
            }
        }

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get
            {
                return _thumbnail.Source;
            }
            set
            {
            }
        }
        public override string ThumbnailStretchMode
        {
            get
            {
                return "Uniform"; 
            }
            set
            {
            }
        }
        #endregion

        #region IO
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("signChannelItem");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Takes nothing from the reader and does not advance it, matching the empty element that
        /// WriteToXml writes.
        /// </summary>
        static public SignChannelPlaylistItem ReadXml(System.Xml.XmlReader reader)
        {
            SignChannelPlaylistItem item = new SignChannelPlaylistItem();
            return item;
        }

        #endregion

        #region Events

        override public SimpleUserEvent CreateDefaultTransitionEvent()
        {
            // A clone of the mediaEnd event is returned, not the object that TransitionEventMgr
            // holds.
            return (SimpleUserEvent) TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
        }
        #endregion
    }
}
