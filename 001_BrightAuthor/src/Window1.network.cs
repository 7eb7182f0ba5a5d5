using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the network part's (dynamic and tagged playlists on the network). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        public NetworkMgr NetworkMgr
        {
            get { return NetworkMgr.GetInstance(); }
        }

        /// <summary>
        /// Signs in to the network through the shared NetworkMgr; false when the user cancels.
        /// </summary>
        public bool SignInToBNM()
        {
            return NetworkMgr.SignInToBNM();
        }

        private void NewDynamicPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OpenDynamicPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void NewTaggedPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OpenTaggedPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
