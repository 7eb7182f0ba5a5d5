/*
 * Keeps the state used for mouse work on the playlist canvas, such as the last and anchor points,
 * the current mouse mode, the source media state, the transition line and the marquee rectangle.
 * Media states are read and written through properties that pick their target. When a super state
 * item is expanded, its own media states and initial state are used. Otherwise the top-level
 * playlist's are used, so the same editing code serves both levels.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        private System.Windows.Point ptLast = new Point();
        private System.Windows.Point anchorPt = new Point();
        private MouseUseType _mouseUse = MouseUseType.Inactive;
        private MediaState _sourceMediaState;

        private System.Windows.Threading.DispatcherTimer _interactiveMenuTimer;

        private Line _transitionLine = new System.Windows.Shapes.Line();

        private System.Windows.Point _marqueeDownPoint;
        private Rectangle _rubberBand;

        private SuperStatePlaylistItem _expandedSuperStatePlaylistItem = null;

        public SuperStatePlaylistItem ExpandedSuperStatePlaylistItem
        {
            set { _expandedSuperStatePlaylistItem = value; }
            get { return _expandedSuperStatePlaylistItem; }
        }

        private Dictionary<int, int> _selections = new Dictionary<int, int>();

        private double miniThumbWidth = 24.0;
        private double miniThumbHeight = 24.0;
        private double spaceBetweenTransitions = 40;
        /// <summary>
        /// Reads and writes go to the expanded super state item when one is set. Otherwise they go
        /// to _playlist, which must then be assigned, because this path does not check it for null.
        /// </summary>
        private MediaState InitialMediaState
        {
            set
            {
                if (_expandedSuperStatePlaylistItem != null)
                    _expandedSuperStatePlaylistItem.InitialMediaState = value;
                else
                    _playlist.InitialMediaState = value;
            }

            get
            {
                if (_expandedSuperStatePlaylistItem != null)
                    return _expandedSuperStatePlaylistItem.InitialMediaState;

                return _playlist.InitialMediaState;
            }
        }

        /// <summary>
        /// Returns null only when no super state is expanded and no playlist is assigned, so
        /// callers must handle a null collection.
        /// </summary>
        private ObservableCollection<MediaState> AllDisplayedMediaStates
        {
            get
            {
                if (_expandedSuperStatePlaylistItem != null)
                    return _expandedSuperStatePlaylistItem.MediaStates;

                if (_playlist == null)
                    return null;

                return _playlist.AllTopLevelMediaStates;
            }
        }

        CreatedMetadata _metadataCreatedDuringPaste = new CreatedMetadata();

        private Stack<SuperStatePlaylistItem> _superStateStack = new Stack<SuperStatePlaylistItem>();

        /// <summary>
        /// The getter returns the stack object itself rather than a copy, so callers push and pop
        /// entries on this shared instance directly.
        /// </summary>
        public Stack<SuperStatePlaylistItem> SuperStateStack
        {
            get { return _superStateStack; }
        }
    }
}
