using System;
using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// The Bose product list (BoseProducts.xml) shipped beside the program; when present it goes
    /// to the players with the player setup.
    /// </summary>
    public static partial class BoseMgr
    {
        public static string BoseProductsPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BoseProducts.xml"); }
        }

        public static bool BoseProductsExist
        {
            get { return File.Exists(BoseProductsPath); }
        }
    }
}
