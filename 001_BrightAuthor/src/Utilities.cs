// Namespace of the program's helper classes, which RemoteSnapshots.xaml.cs and
// InteractivePlayList.5.cs import.
namespace BrightAuthor.Utilities
{
}
