using System;
using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// The partner build: it ships the partner's product list (NorvivexProducts.xml) beside the
    /// program, which turns on the partner's features (XModem and triple USB items, their events)
    /// and goes to players with each publish.
    /// </summary>
    public static class NorvivexMgr
    {
        public static string NorvivexProductsPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NorvivexProducts.xml"); }
        }

        public static bool NorvivexProductsExist
        {
            get { return File.Exists(NorvivexProductsPath); }
        }

        public static bool IsNorvivexBuild
        {
            get { return NorvivexProductsExist; }
        }

        public static bool TripleUSBSupported
        {
            get { return IsNorvivexBuild; }
        }
    }
}
