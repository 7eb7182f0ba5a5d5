/*
 * Holds the shared state of the partial class: the main window instance, the content editor given
 * at construction, the playlist being edited and the selected transition, which starts empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        private Window1 _mainWindow;
        private ContentEditor _contentEditor;

        public InteractivePlaylist(ContentEditor contentEditor)
        {
            // The window comes from a shared accessor, so this instance uses that window and does
            // not create one.
            _mainWindow = Window1.GetInstance();
            _contentEditor = contentEditor;
        }

        private ZonePlaylist _playlist;
        public ZonePlaylist Playlist
        {
            set
            {
                _playlist = value;
            }

            get
            {
                return _playlist;
            }
        }

        private Transition _selectedTransition = null;
    }
}
