/*
 * Extends FileToPublish with a main-page flag, site name, file name and relative URL for an HTML
 * file.
 */
using System;

namespace BrightAuthor
{
    /// <summary>
    /// Summary description for HtmlFileToPublish.
    /// </summary>
    public class HtmlFileToPublish : FileToPublish
    {
        public bool IsMainWebPage { get; set; }
        public String SiteName { get; set; }
        public String FileName { get; set; }
        public String RelativeUrl { get; set; }
    }
}
