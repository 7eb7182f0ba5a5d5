/*
 * Models a clock playlist item that shows either the time or the date, chosen by _displayTime.
 * Type, FileName, Thumbnail, Icon and ClockLabel are all derived from that flag. The DisplayTime
 * setter pushes the flag to the linked ClockZone, and the Zone setter pushes the item's flag onto
 * the zone, which keeps item and zone in step. The XML form is an empty clockItem element; ReadXml
 * takes the time-or-date choice from the zone instead.
 */
using System;
using System.Xml;
using System.Windows.Media;
using System.Windows.Controls;
using BrightAuthor.Preview;

namespace BrightAuthor
{
	class ClockPlaylistItem : MediaPlaylistItem
	{
        /// <summary>
        /// Null until Zone is assigned; while null, ClockLabel falls back to FileName and
        /// DisplayTime changes reach no zone.
        /// </summary>
        private ClockZone _zone;
        private Image _timeThumbnailImage = null;
        private Image _dateThumbnailImage = null;
        private Image _timeIconImage = null;
        private Image _dateIconImage = null;
        /// <summary>
        /// True means the clock shows the time, false the date.
        /// </summary>
        private bool _displayTime = true;

        public ClockPlaylistItem()
        {
            Random rand = UniqueIDRandom;
            _uniqueID = rand.Next();

            try
            {
                // FindResource throws on a missing key, in which case these images stay null after
                // the catch.
                _timeIconImage = (Image)System.Windows.Application.Current.FindResource("icon_mediaSmall_clock");
                _dateIconImage = (Image)System.Windows.Application.Current.FindResource("icon_mediaSmall_calendar");
                _timeThumbnailImage = (Image)System.Windows.Application.Current.FindResource("icon_mediaLarge_clock");
                _dateThumbnailImage = (Image)System.Windows.Application.Current.FindResource("icon_mediaLarge_calendar");
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                System.Diagnostics.Trace.WriteLine("Exception in BrightAuthor.xaml.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
            }

        }

		public override object Clone() 
		{
            // The new item has no zone, so setting DisplayTime on it changes no ClockZone.
            ClockPlaylistItem newItem = new ClockPlaylistItem();
            newItem.DisplayTime = this.DisplayTime;
            // FileName is computed from Type, so this copied value does not change what FileName
            // returns.
            newItem._fileName = this.FileName;
			return this.Copy(newItem);
		}

		public override object CloneWithNewUniqueID() 
		{
            ClockPlaylistItem newItem = new ClockPlaylistItem();
            newItem.DisplayTime = this.DisplayTime;
            newItem._fileName = this.FileName;
			Random rand = UniqueIDRandom;
			newItem._uniqueID = rand.Next();
			return newItem;
		}

		/// <summary>
		/// Apart from the runtime type, only DisplayTime is compared before the base comparison is
		/// used.
		/// </summary>
		public override bool IsEqual(object obj)
		{
            if (obj == null || this.GetType() != obj.GetType()) 
                return false;

            // safe because of the GetType check
            ClockPlaylistItem it = (ClockPlaylistItem)obj;

            if (this.DisplayTime != it.DisplayTime)
            {
                return false;
            }

            return base.IsEqual(obj);
		}

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "Clock";
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new BrightAuthor.Preview.PlaybackClockPlaylistItem(this, playbackZone);
        }

        /// <summary>
        /// Read-only and localized: "FileNameClockTime" when Type is Time, otherwise
        /// "FileNameClockDate".
        /// </summary>
        public override string FileName
        {
            get
            {
                if (this.Type == "Time")
                {
                    return BrightAuthorUtils.GetLocalizedString("FileNameClockTime");
                }
                else
                {
                    return BrightAuthorUtils.GetLocalizedString("FileNameClockDate");
                }
            }
        }

        // for clocks, ItemLabel shows the clock label
        public override string ItemLabel
        {
            get
            {
                return ClockLabel;
            }

            // The value is stored on the base class, but the getter above always returns
            // ClockLabel instead.
            set
            {
                base.ItemLabel = value;
            }
        }

        public string ClockLabel
        {
            get 
            {
                // Without a zone there is no label to build, so the localized file name is shown.
                if (this.Zone == null)
                    return FileName;

                return BuildClockLabel();
            }
        }

        public override string Type
        {
            get
            {
                if (_displayTime)
                {
                    return "Time";
                }
                else
                {
                    return "Date";
                }
            }
        }

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get 
            {
                if (_displayTime)
                {
                    return _timeThumbnailImage.Source;
                }
                else
                {
                    return _dateThumbnailImage.Source;
                }
            }
        }

        public override System.Windows.Media.ImageSource Icon
		{
			get 
			{
                if (_displayTime)
                {
                    return _timeIconImage.Source;
                }
                else
                {
                    return _dateIconImage.Source;
                }
			}
			set {}
		}


        /// <summary>
        /// Change notifications fire on every assignment, even an unchanged one, after the zone has
        /// been updated.
        /// </summary>
        public bool DisplayTime
        {
            get { return _displayTime; }
            set
            {
                _displayTime = value;
                if (_zone != null)
                    _zone.DisplayTime = value;

                OnPropertyChanged("Thumbnail");
                OnPropertyChanged("ClockLabel");
                OnPropertyChanged("FileName");
            }
        }
        
        /// <summary>
        /// The value must be non-null, since the setter writes DisplayTime to it at once; the
        /// item's flag overwrites the zone's.
        /// </summary>
        public ClockZone Zone
        {
            get { return _zone; }
            set 
            { 
                _zone = value;
                _zone.DisplayTime = this.DisplayTime;
            }
        }

        private string BuildClockLabel()
        {
            // The current language must be present in LocalizationResourcesDictionary, otherwise
            // the indexer throws.
            string currentLanguageLocalization = UserPreferences.Language;
            LocalizationResources localizationResources = UserPreferences.LocalizationResourcesDictionary[currentLanguageLocalization];

            if (DisplayTime)
            {
                return DateTimeUtils.BuildTimeLabel(localizationResources);
            }
            else
            {
                return DateTimeUtils.BuildDateLabel(localizationResources);
            }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            // No settings are written; the time-or-date choice lives on the zone.
            writer.WriteStartElement("clockItem");

            writer.WriteEndElement();
        }

		public static ClockPlaylistItem ReadXml(XmlReader reader, ClockZone clockZone)
        {
            ClockPlaylistItem clockPlaylistItem = new ClockPlaylistItem();
            
            // this just determines whether we display time or date
            clockPlaylistItem.DisplayTime = clockZone.DisplayTime;
            // Zone is assigned after DisplayTime so the zone receives its own value back; with
            // zone false, the item turns false first and then pushes false, whereas the reverse
            // order would push the default true.
            clockPlaylistItem.Zone = clockZone;

            return clockPlaylistItem;
        }
    }
}
