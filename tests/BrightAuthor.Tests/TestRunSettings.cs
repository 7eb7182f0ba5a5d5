using System.Runtime.CompilerServices;
using Xunit;

// The program's classes keep shared static state (the current sign, the player model table), so
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    /// <summary>C# 9's module initializer mark, which net48 lacks; the compiler looks for it by name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace BrightAuthor.Tests
{
    internal static class TestRunSettings
    {
        /// <summary>
        /// Under Mono a SOAP client (ServicesTests) hands ConfigurationManager over to System.Web's
        /// configuration, which has none of this assembly's App.config. TwitterAuth reads its
        /// address setting once, so it reads it here, as the assembly loads, before any test.
        /// </summary>
        [ModuleInitializer]
        internal static void ReadSettingsFirst()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TwitterAuth).TypeHandle);
        }
    }
}
