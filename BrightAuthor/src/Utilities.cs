// Namespace of the program's helper classes, which RemoteSnapshots.xaml.cs
// imports.
namespace BrightAuthor.Utilities
{
}
