/*
 * Represents a live video input in a playlist, holding a volume string, a time on screen and an
 * overscan flag. The three values pass through the constructor in every path: cloning, ReadXml and
 * the edit dialogs. Property setters raise change notifications only on real changes, and
 * TimeOnScreen also signals DefaultTransition because CreateDefaultTransitionEvent derives a
 * timeout event from it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Xml;

namespace BrightAuthor
{
    class LiveVideoPlaylistItem : MediaPlaylistItem
    {
        private string _volume;
        private string _timeOnScreen;
        private bool _overscan;
        private Image _thumbnail;

        /// <summary>
        /// FileName is set to a localized display label rather than a real media file.
        /// </summary>
        public LiveVideoPlaylistItem(string volume, string timeOnScreen,
            bool overscan)
        {
            FileName = BrightAuthorUtils.GetLocalizedString ("FileNameLiveVideo");
            _volume = volume;
            _timeOnScreen = timeOnScreen;
            _overscan = overscan;

            _uniqueID = UniqueIDRandom.Next();

            // A missing icon resource is reported through a message box and the trace listener
            // instead of propagating, and construction then continues.
            try
            {
                _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_liveVideo");
                _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_liveVideo");
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in LiveVideoPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }


        #region standard methods

        /// <summary>
        /// The constructor rebuilds the three live-video values, and the base Copy handles the
        /// rest.
        /// </summary>
        public override object Clone()
        {
            LiveVideoPlaylistItem clonedLiveVideoPlaylistItem = new LiveVideoPlaylistItem(_volume, _timeOnScreen, _overscan);

            return Copy(clonedLiveVideoPlaylistItem);
        }

        public override object CloneWithNewUniqueID()
        {
            LiveVideoPlaylistItem clonedLiveVideoPlaylistItem =
                new LiveVideoPlaylistItem(_volume, _timeOnScreen, _overscan);

            clonedLiveVideoPlaylistItem._uniqueID = UniqueIDRandom.Next();

            // This path returns the freshly constructed item with its new ID directly, without
            // calling the base Copy.
            return clonedLiveVideoPlaylistItem;
        }

        public override bool IsEqual(Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to PlaylistItem return false.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            LiveVideoPlaylistItem p = (LiveVideoPlaylistItem)obj;
            // Time on screen, overscan and volume must all match before the base comparison is
            // consulted.
            if (TimeOnScreen != p.TimeOnScreen)
            {
                return false;
            }

            if (Overscan != p.Overscan || Volume != p.Volume)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        public override string Description()
        {
            string description = "LiveVideo";
            return description;
        }

        public override string Volume
        {
            get { return _volume; }
            set
            {
                // Notifications fire only on change; "Parameters" is raised alongside so views
                // showing the combined parameters refresh as well.
                if (_volume != value)
                {
                    _volume = value;
                    OnPropertyChanged("Volume");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public string TimeOnScreen
        {
            get { return _timeOnScreen; }
            set
            {
                if (_timeOnScreen != value)
                {
                    _timeOnScreen = value;
                    OnPropertyChanged("TimeOnScreen");
                    OnPropertyChanged("Parameters");
                    // The default transition depends on this value, so its dependents are told to
                    // re-query it.
                    OnPropertyChanged("DefaultTransition");
                }
            }
        }

        public bool Overscan
        {
            get { return _overscan; }
            set
            {
                if (_overscan != value)
                {
                    _overscan = value;
                    OnPropertyChanged("Overscan");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        /// <summary>
        /// Always reports true, and assignments are discarded.
        /// </summary>
        public override bool AutomaticallyLoop
        {
            get { return true; }
            set { /* ignore the new value since it's always automatic */ }
        }

        public override ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
            set {}
        }

        public override void EditItem(Zone zone)
        {
            EditLiveVideoItemDlg dlg = new EditLiveVideoItemDlg();
            dlg.Owner = Window1.GetInstance();

            dlg.Volume = Volume;
            dlg.TimeOnScreen = TimeOnScreen;
            dlg.Overscan = Overscan;

            // The three values are copied back only when the dialog returns true; cancel or close
            // leaves the item unchanged.
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                Volume = dlg.Volume;
                TimeOnScreen = dlg.TimeOnScreen;
                Overscan = dlg.Overscan;
            }
        }

        /// <summary>
        /// Every entry in playlistItems must be a LiveVideoPlaylistItem; the foreach casts each one
        /// and throws InvalidCastException otherwise.
        /// </summary>
        public override void EditItems(Zone zone, List<PlaylistItem> playlistItems)
        {
            string initialVolume = Volume;
            string initialTimeOnScreen = TimeOnScreen;
            Boolean initialOverscan = Overscan;

            // set all values to the first item in the list
            foreach (LiveVideoPlaylistItem item in playlistItems)
            {
                // A value that differs across the items is shown blank: volumes 80, 80 and 100 put
                // an empty volume in the dialog.
                if (item.Volume != initialVolume)
                {
                    initialVolume = "";
                }
                if (item.TimeOnScreen != initialTimeOnScreen)
                {
                    initialTimeOnScreen = "";
                }
                
                // always use the same overscan value for the initial value in the UX
            }

            var dlg = new EditLiveVideoItemDlg();
            dlg.Owner = Window1.GetInstance();

            dlg.Volume = initialVolume;
            dlg.TimeOnScreen = initialTimeOnScreen;
            dlg.Overscan = initialOverscan;

            {
                var result = dlg.ShowDialog();
                if (result == true)
                {
                    initialVolume = dlg.Volume;
                    initialTimeOnScreen = dlg.TimeOnScreen;

                    // apply the list to all items
                    foreach (LiveVideoPlaylistItem item in playlistItems)
                    {
                        // A blank field means "leave each item as it was", so only values the user
                        // filled in are applied.
                        if (initialVolume != "")
                        {
                            item.Volume = initialVolume;
                        }
                        if (initialTimeOnScreen != "")
                        {
                            item.TimeOnScreen = initialTimeOnScreen;
                        }

                        // Overscan has no mixed state: the dialog started from this item's value,
                        // and its result is written to every item.
                        item.Overscan = dlg.Overscan;
                    }
                }
            }
        }

        /// <summary>
        /// Child elements match the names ReadXml looks for; overscan is written as "True" or
        /// "False".
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("liveVideoItem");

            writer.WriteElementString("volume", _volume);
            writer.WriteElementString("timeOnScreen", _timeOnScreen);
            writer.WriteElementString("overscan", _overscan.ToString());

            writer.WriteEndElement();
        }

        /// <summary>
        /// Missing elements fall back to volume "100", time on screen "0" and overscan false.
        /// </summary>
        public static LiveVideoPlaylistItem ReadXml(XmlReader reader)
        {
            string volume = "100";
            string timeOnScreen = "0";
            Boolean overscan = false;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "volume":
                        volume = reader.ReadString();
                        break;
                    case "timeOnScreen":
                        timeOnScreen = reader.ReadString();
                        break;
                    case "overscan":
                        overscan = Convert.ToBoolean(reader.ReadString());
                        break;
                }
            }

            return new LiveVideoPlaylistItem(volume, timeOnScreen, overscan);
        }

        /// <summary>
        /// A time of "0" means no automatic exit and returns null; otherwise a copy of the
        /// "timeout" event is returned. For example, "5" gives a timeout event whose Parameter is
        /// "5".
        /// </summary>
        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            SimpleUserEvent transitionEvent = null;

            if (TimeOnScreen != "0")
            {
                // The result of GetSimpleUserEvent is cloned first, so setting Parameter changes
                // only this copy and not the object it returned.
                transitionEvent = (SimpleUserEvent) TransitionEventMgr.GetSimpleUserEvent("timeout").Clone();
                transitionEvent.Parameter = TimeOnScreen;
            }

            return transitionEvent;
        }
    }
}
