using System.Runtime.CompilerServices;

// The upload engine (FileUploadService2 and its event arguments) is internal; the tests drive it directly.
[assembly: InternalsVisibleTo("BrightAuthor.Tests")]
