/*
 * Lets preview code broadcast a text message: SendZoneMessage raises the bubbling ZoneMessage
 * routed event from this element, carrying the text in PlaybackEventArgs.Data, and listeners
 * attach through ZoneMessageSent.
 */
using System.Windows;

namespace BrightAuthor.Preview
{
    public class PlaybackEventMgr : UIElement
    {
        #region ZoneMessage Routed Event - Just free bubbling, no tunneling or direct

        /// <summary>
        /// Static, so it is registered once for the type; bubble routing means handlers on the
        /// raising element run first, then those on its ancestors.
        /// </summary>
        public static readonly RoutedEvent ZoneMessageEvent = EventManager.RegisterRoutedEvent(
            "ZoneMessage", RoutingStrategy.Bubble, typeof(ZoneMessageEventHandler), typeof(PlaybackEventMgr));

        // Provide CLR accessors for the event
        public event ZoneMessageEventHandler ZoneMessageSent
        {
            add { AddHandler(ZoneMessageEvent, value); }
            remove { RemoveHandler(ZoneMessageEvent, value); }
        }

        public void SendZoneMessage(string data)
        {
            RaiseEvent(new PlaybackEventArgs(PlaybackEventMgr.ZoneMessageEvent, data));
        }

        #endregion
    }

    /// <summary>
    /// Custom even args class with data parameter
    /// </summary>
    public class PlaybackEventArgs : RoutedEventArgs
    {
        public string Data { get; set; }

        public PlaybackEventArgs()
            : base()
        {
        }

        public PlaybackEventArgs(RoutedEvent ev)
            : base(ev)
        {
        }

        public PlaybackEventArgs(RoutedEvent ev, object source)
            : base(ev, source)
        {
        }

        /// <summary>
        /// Only this overload fills Data; the others leave it null.
        /// </summary>
        public PlaybackEventArgs(RoutedEvent ev, string data)
            : base(ev)
        {
            Data = data;
        }
    }
}
