/*
 * Holds one web page's name, file name, physical path, id, optional last modified date, file
 * length and its array of assets as plain settable properties.
 */
using BrightAuthor.ALROVIKServices;
using System;

namespace BrightAuthor
{
    class ALROVIKWebPageData
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public string PhysicalPath { get; set; }
        public int Id { get; set; }
        public DateTime? LastModifiedDate { get; set; }

        public long FileLength { get; set; }

        public WebPageAsset[] Assets { get; set; }
    }
}
