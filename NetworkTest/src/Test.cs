using System.Resources;

namespace NetworkTest
{
    /// <summary>
    /// One test of a run as the window lists it: its name from the string table (plus a suffix
    /// such as a port), its result and further information.
    /// </summary>
    public class Test
    {
        private static readonly ResourceManager _strings = new ResourceManager("NetworkTest.Strings", typeof(Test).Assembly);

        public Test(string name)
            : this(name, "")
        {
        }

        public Test(string name, string suffix)
        {
            Name = LocalizedString(name) + suffix;
        }

        public string Name { get; private set; }

        public string Result { get; set; }

        public string Info { get; set; }

        public bool Passed { get; set; }

        /// <summary>
        /// The English text of a key of Strings.resx.
        /// </summary>
        public static string LocalizedString(string key)
        {
            return _strings.GetString(key);
        }
    }
}
