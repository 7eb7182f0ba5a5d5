using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace BrightAuthor
{
    /// <summary>
    /// The UDP events of a sign that share one label: the message they carry, whether the player
    /// offers them on its web page, and the events themselves.
    /// </summary>
    public class UDPEventData
    {
        public string Label { get; set; }
        public string Parameter { get; set; }
        public bool Export { get; set; }
        public List<UDPEvent> UDPEvents { get; set; }
    }

    /// <summary>
    /// The UDP events of a sign by label. A label names one message across the sign, and all the
    /// events with that label share its export flag.
    /// </summary>
    public static partial class BrightAuthorUtils
    {
        /// <summary>
        /// Label to message of the sign's UDP events, leaving out ignored (an event, or the
        /// playlist or item that holds events) and the events of the play file item
        /// playFilePlaylistItemToIgnore. The first message found for a label is kept.
        /// </summary>
        public static Dictionary<string, string> GetUDPEventsLabelParameterDictionary(Sign sign, object ignored, MediaPlaylistItem playFilePlaylistItemToIgnore)
        {
            Dictionary<string, string> labelParameterDictionary = new Dictionary<string, string>();
            foreach (UDPEvent udpEvent in GetUDPEvents(sign, ignored, playFilePlaylistItemToIgnore))
            {
                if (!labelParameterDictionary.ContainsKey(udpEvent.Label))
                {
                    labelParameterDictionary.Add(udpEvent.Label, udpEvent.Parameter);
                }
            }
            return labelParameterDictionary;
        }

        /// <summary>
        /// The current sign's UDP events grouped by label, without those of the play file item
        /// playFilePlaylistItemToIgnore; message and export flag are the first event's.
        /// </summary>
        public static ObservableCollection<UDPEventData> GetUDPEventData(MediaPlaylistItem playFilePlaylistItemToIgnore)
        {
            ObservableCollection<UDPEventData> udpEventData = new ObservableCollection<UDPEventData>();
            Dictionary<string, UDPEventData> byLabel = new Dictionary<string, UDPEventData>();
            foreach (UDPEvent udpEvent in GetUDPEvents(Sign.CurrentSign, null, playFilePlaylistItemToIgnore))
            {
                UDPEventData data;
                if (!byLabel.TryGetValue(udpEvent.Label, out data))
                {
                    data = new UDPEventData() { Label = udpEvent.Label, Parameter = udpEvent.Parameter, Export = udpEvent.Export, UDPEvents = new List<UDPEvent>() };
                    byLabel.Add(udpEvent.Label, data);
                    udpEventData.Add(data);
                }
                data.UDPEvents.Add(udpEvent);
            }
            return udpEventData;
        }

        /// <summary>
        /// Gives every other UDP event of the current sign with the same label the export flag of
        /// udpEvent.
        /// </summary>
        public static void UpdateCorrespondingEventsExportValue(UDPEvent udpEvent)
        {
            foreach (UDPEvent correspondingEvent in GetUDPEvents(Sign.CurrentSign, null, null))
            {
                if (correspondingEvent.Label == udpEvent.Label)
                {
                    correspondingEvent.Export = udpEvent.Export;
                }
            }
        }

        /// <summary>
        /// Every distinct UDP event of the sign: those of the user-defined events, of the
        /// transitions of interactive playlists and of the play file and RF input items.
        /// </summary>
        private static List<UDPEvent> GetUDPEvents(Sign sign, object ignored, MediaPlaylistItem playFilePlaylistItemToIgnore)
        {
            List<UDPEvent> udpEvents = new List<UDPEvent>();
            if (sign == null)
            {
                return udpEvents;
            }
            foreach (UserDefinedEvent userDefinedEvent in sign.UserDefinedEvents)
            {
                foreach (UserEvent userEvent in userDefinedEvent.UserEvents)
                {
                    AddUDPEvent(udpEvents, userEvent, ignored);
                }
            }
            foreach (Zone zone in sign.ZoneList)
            {
                ZonePlaylist playlist = zone.Playlist;
                if (playlist == null || playlist == ignored)
                {
                    continue;
                }
                if (playlist.IsInteractive)
                {
                    foreach (MediaState mediaState in playlist.AllMediaStates)
                    {
                        foreach (Transition transition in mediaState.TransitionsOut)
                        {
                            AddUDPEvent(udpEvents, transition.BSEvent, ignored);
                        }
                        AddItemUDPEvents(udpEvents, mediaState.MediaPlaylistItem, ignored, playFilePlaylistItemToIgnore);
                    }
                }
                else
                {
                    foreach (PlaylistItem playlistItem in playlist.Items)
                    {
                        AddItemUDPEvents(udpEvents, playlistItem, ignored, playFilePlaylistItemToIgnore);
                    }
                }
            }
            return udpEvents;
        }

        private static void AddUDPEvent(List<UDPEvent> udpEvents, BSEvent bsEvent, object ignored)
        {
            UDPEvent udpEvent = bsEvent as UDPEvent;
            if (udpEvent != null && udpEvent != ignored && !udpEvents.Contains(udpEvent))
            {
                udpEvents.Add(udpEvent);
            }
        }

        /// <summary>
        /// The kinds are told by name first, so that their classes (which hold WPF pictures) load
        /// only when the sign has one.
        /// </summary>
        private static void AddItemUDPEvents(List<UDPEvent> udpEvents, PlaylistItem playlistItem, object ignored, MediaPlaylistItem playFilePlaylistItemToIgnore)
        {
            if (playlistItem == null || playlistItem == ignored || playlistItem == playFilePlaylistItemToIgnore)
            {
                return;
            }
            switch (playlistItem.GetType().Name)
            {
                case "PlayFilePlaylistItem":
                    AddPlayFileUDPEvents(udpEvents, playlistItem, ignored);
                    break;
                case "RFInputPlaylistItem":
                    AddRFInputUDPEvents(udpEvents, playlistItem, ignored);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddPlayFileUDPEvents(List<UDPEvent> udpEvents, PlaylistItem playlistItem, object ignored)
        {
            foreach (FileTableEntry fileTableEntry in ((PlayFilePlaylistItem)playlistItem).FilesTable.Values)
            {
                AddUDPEvent(udpEvents, fileTableEntry.UDPEvent, ignored);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddRFInputUDPEvents(List<UDPEvent> udpEvents, PlaylistItem playlistItem, object ignored)
        {
            RFInputPlaylistItem rfInputPlaylistItem = (RFInputPlaylistItem)playlistItem;
            AddUDPEvent(udpEvents, rfInputPlaylistItem.ChannelUpEvent, ignored);
            AddUDPEvent(udpEvents, rfInputPlaylistItem.ChannelDownEvent, ignored);
        }
    }
}
