/*
 * Represents a superstate: a playlist item that holds its own ordered list of media states, an
 * optional initial state among them, and possibly further superstates nested inside. The initial
 * state is held as a reference into the item's own list, so cloning and reading link it again by
 * name among the copied or read states. Equality walks the states in order. Publishing and
 * AllMediaStates recurse into nested superstates depth first. The XML form stores the name, the
 * initial state name and each state wrapped in a state element.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Collections.Generic;

namespace BrightAuthor
{
    public class SuperStatePlaylistItem : MediaPlaylistItem
    {
        Image _thumbnail;

        /// <summary>
        /// Meant to be one of the objects in MediaStates, or null; null makes the preview start at
        /// the first state.
        /// </summary>
        public MediaState InitialMediaState { get; set; }

        private ObservableCollection<MediaState> _mediaStates = new ObservableCollection<MediaState>();

        public SuperStatePlaylistItem(string stateName)
        {
            FileName = stateName;
            _uniqueID = UniqueIDRandom.Next();

            // Since this is a playlist in itself it really doesn't have icons. However, when we
            // move into the superstate's playlist, we need the media state icon for the superstate.
            // Since we are showing medites of the individual playlist items, we need some kind of
            // icon representation for this into itself. Get to to my superState concept, I
            // arbitrarily created a new icon "icon"
            _iconImage = ((Image)System.Windows.Application.Current.TryFindResource("icon_mediaSmall_superState"));

            _thumbnail = ((Image)System.Windows.Application.Current.TryFindResource("icon_mediaLarge_superState"));
        }

        public override object Clone()
        {
            // The clone's states are copies. The loop then points InitialMediaState at the copy
            // whose name matches, so the clone does not refer to a state of the original. If no
            // copy matches, it stays null.
            SuperStatePlaylistItem item = new SuperStatePlaylistItem(_fileName);
            foreach (MediaState state in MediaStates)
            {
                item.MediaStates.Add(state.CloneForComparison());
            }

            item.InitialMediaState = null;
            if (InitialMediaState != null)
            {
                foreach (MediaState state in item.MediaStates)
                {
                    if (state.Name == InitialMediaState.Name)
                    {
                        item.InitialMediaState = state;
                        break;
                    }
                }
            }

            // The base Copy is applied last, after the states and initial state are set.
            return base.Copy(item);
        }

        public override object CloneWithNewUniqueID()
        {
            SuperStatePlaylistItem item = new SuperStatePlaylistItem(_fileName);
            // Each state is copied into the clone's own list, and the initial state is found again
            // by name among the copied states.
            foreach (MediaState state in MediaStates)
            {
                item.MediaStates.Add(state.CloneForComparison());
            }
            if (InitialMediaState != null)
            {
                MatchInitialState(item, InitialMediaState.Name);
            }

            // Unlike Clone, the base Copy is not applied; the result gets a fresh random ID
            // instead.
            item._uniqueID = UniqueIDRandom.Next();

            return item;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            SuperStatePlaylistItem item = (SuperStatePlaylistItem)obj;
            // States are compared pairwise by position, so the same states in a different order
            // are unequal.
            if (MediaStates.Count != item.MediaStates.Count)
            {
                return false;
            }

            for (int i = 0; i < MediaStates.Count; i++)
            {
                if (MediaStates[i].IsEqual(item.MediaStates[i]) == false)
                {
                    return false;
                }
            }

            return base.IsEqual(obj);
        }

        public override string Description()
        {
            return "SuperState";
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override ImageSource Thumbnail
        {
            get
            {
                return _thumbnail.Source;
            }
        }

        /// <summary>
        /// The preview enters the initial state, or the first when none is marked.
        /// </summary>
        public override MediaState InitialInnerMediaState
        {
            // For example, with no marked initial state and states [A, B], A is entered; with no
            // states, the result is null.
            get { return InitialMediaState ?? (MediaStates.Count > 0 ? MediaStates[0] : null); }
        }

        public ObservableCollection<MediaState> MediaStates
        {
            get
            {
                return _mediaStates;
            }
            set
            {
                // Replacing the collection raises no change notification. ReadXml uses this setter
                // to install the states it read.
                _mediaStates = value;
            }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaStateIn)
        {
            writer.WriteStartElement("superStateItem");

            writer.WriteElementString("stateName", FileName);

            string initialStateName = "";
            if (InitialMediaState != null)
            {
                initialStateName = InitialMediaState.Name;
            }
            // Written as an empty string when no initial state is set.
            writer.WriteElementString("initialState", initialStateName);

            foreach (MediaState state in MediaStates)
            {
                // Each state is wrapped in its own state element, which ReadXml dispatches on.
                writer.WriteStartElement("state");
                state.WriteToXml(writer, publish, sign);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public static SuperStatePlaylistItem ReadXml(System.Xml.XmlReader reader)
        {
            string stateName = string.Empty;
            string initialStateName = "";
            ObservableCollection<MediaState> mediaStates = new ObservableCollection<MediaState>();

            while (reader.Read() && (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case ("stateName"):
                        // ReadElementString consumes the whole stateName element, whereas
                        // ReadString takes only the text of initialState.
                        stateName = reader.ReadElementString();
                        break;

                    case ("initialState"):
                        initialStateName = reader.ReadString();
                        break;

                    case ("state"):
                        mediaStates.Add(MediaState.ReadXml(reader, -1));
                        break;
                }
            }

            // A superstate without a name is not created, whatever states were read.
            if (stateName == string.Empty)
            {
                return null;
            }

            SuperStatePlaylistItem superStatePlaylistItem = new SuperStatePlaylistItem(stateName);
            superStatePlaylistItem.MediaStates = mediaStates;
            // The initial state is linked only after the states are installed, because the match
            // searches the item's own list.
            SuperStatePlaylistItem.MatchInitialState(superStatePlaylistItem, initialStateName);

            return superStatePlaylistItem;
        }

        static private void MatchInitialState(SuperStatePlaylistItem superStatePlaylistItem, string initialMediaStateName)
        {
            // An empty name clears the choice first. The loop then sets the first state whose name
            // matches and stops; when none matches, the current value is left as it is.
            if (initialMediaStateName == string.Empty)
            {
                superStatePlaylistItem.InitialMediaState = null;
            }

            foreach (MediaState state in superStatePlaylistItem.MediaStates)
            {
                if (state.Name == initialMediaStateName)
                {
                    superStatePlaylistItem.InitialMediaState = state;
                    return;
                }
            }
        }

        override public void Publish(List<BrightAuthor.PublishFile> publishFiles)
        {
            // Publishing is delegated to each state's item. A nested superstate repeats this for
            // its own states, so files at every depth are added to the same list.
            foreach (MediaState mediaState in MediaStates)
            {
                if (mediaState.MediaPlaylistItem != null)
                {
                    mediaState.MediaPlaylistItem.Publish(publishFiles);
                }
            }
        }

        /// <summary>
        /// A new list is built on every get.
        /// </summary>
        public List<MediaState> AllMediaStates
        {
            get
            {
                List<MediaState> mediaStates = new List<MediaState>();
                foreach (MediaState mediaState in this.MediaStates)
                {
                    GetMediaStates(mediaState, mediaStates);
                }

                return mediaStates;
            }
        }

        private void GetMediaStates(MediaState mediaState, List<MediaState> mediaStates)
        {
            // Depth-first, parent before children: states A (a superstate holding A1 and A2) and B
            // give [A, A1, A2, B].
            mediaStates.Add(mediaState);
            if (mediaState.MediaPlaylistItem != null)
            {
                if (mediaState.MediaPlaylistItem is SuperStatePlaylistItem)
                {
                    foreach (MediaState childState in (mediaState.MediaPlaylistItem as SuperStatePlaylistItem).MediaStates)
                    {
                        GetMediaStates(childState, mediaStates);
                    }
                }
            }
        }
    }
}
