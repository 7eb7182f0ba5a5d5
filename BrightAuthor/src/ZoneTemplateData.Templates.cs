/*
 * Loads zone templates from XML files on first use and saves the user's own back to disk. Each
 * public list property first calls its reader, which fills the cached lists once, so callers
 * always get a list and never null. Built-in files come from a "templates" folder under the
 * program's base directory, and user files from the per-user local application data path. Classic
 * files fill a landscape and a portrait list, while mosaic files are read into one list that is
 * passed for both. RemoveUserZoneTemplate changes only the cached lists, and the file stays as it
 * was until WriteUserZoneTemplates rewrites it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The zone templates new presentations start from: the built-in ones in the templates folder
    /// beside the program, and those the user saved from the zone editor, kept beside the user
    /// preferences; classic templates in one file (landscape and portrait), mosaic templates in another.
    /// </summary>
    public static partial class ZoneTemplateData
    {
        /// <summary>
        /// Null until the first read; its null state alone decides whether all three system lists
        /// are loaded.
        /// </summary>
        private static List<ZoneTemplate> _systemZoneLandscapeTemplates;
        private static List<ZoneTemplate> _systemZonePortraitTemplates;
        private static List<ZoneTemplate> _systemMosaicZoneLandscapeTemplates;

        public static List<ZoneTemplate> SystemZoneLandscapeTemplates
        {
            get
            {
                ReadSystemZoneTemplates();
                return _systemZoneLandscapeTemplates;
            }
        }

        public static List<ZoneTemplate> SystemZonePortraitTemplates
        {
            get
            {
                ReadSystemZoneTemplates();
                return _systemZonePortraitTemplates;
            }
        }

        public static List<ZoneTemplate> SystemMosaicZoneLandscapeTemplates
        {
            get
            {
                ReadSystemZoneTemplates();
                return _systemMosaicZoneLandscapeTemplates;
            }
        }

        private static void ReadSystemZoneTemplates()
        {
            if (_systemZoneLandscapeTemplates == null)
            {
                // All three lists are created before either file is read, so a missing or failing
                // file leaves empty lists and is not tried again while the program runs.
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates");
                _systemZoneLandscapeTemplates = new List<ZoneTemplate>();
                _systemZonePortraitTemplates = new List<ZoneTemplate>();
                _systemMosaicZoneLandscapeTemplates = new List<ZoneTemplate>();
                ReadZoneTemplatesFile(Path.Combine(folder, "ZoneTemplates.xml"), _systemZoneLandscapeTemplates, _systemZonePortraitTemplates);
                // Passing the same list twice puts every mosaic template, whichever orientation it
                // is read as, in the landscape list.
                ReadZoneTemplatesFile(Path.Combine(folder, "MosaicZoneTemplates.xml"), _systemMosaicZoneLandscapeTemplates, _systemMosaicZoneLandscapeTemplates);
            }
        }

        private static List<ZoneTemplate> _userZoneLandscapeTemplates;
        private static List<ZoneTemplate> _userZonePortraitTemplates;
        private static List<ZoneTemplate> _userMosaicZoneLandscapeTemplates;

        private static string UserTemplatesFilePath(bool isMosaic)
        {
            // For example, isMosaic true gives UserMosaicZoneTemplates.xml in the user's local
            // application data folder; false gives UserZoneTemplates.xml there.
            return Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, isMosaic ? "UserMosaicZoneTemplates.xml" : "UserZoneTemplates.xml");
        }

        public static List<ZoneTemplate> UserZoneLandscapeTemplates
        {
            get
            {
                ReadUserZoneTemplates();
                return _userZoneLandscapeTemplates;
            }
        }

        public static List<ZoneTemplate> UserZonePortraitTemplates
        {
            get
            {
                ReadUserZoneTemplates();
                return _userZonePortraitTemplates;
            }
        }

        public static List<ZoneTemplate> UserMosaicZoneLandscapeTemplates
        {
            get
            {
                ReadUserZoneTemplates();
                return _userMosaicZoneLandscapeTemplates;
            }
        }

        /// <summary>
        /// Reads both files once; a missing or unreadable file gives no templates.
        /// </summary>
        private static void ReadUserZoneTemplates()
        {
            // The classic and mosaic caches are checked separately, so each user file is read at
            // most once, independently of the other.
            if (_userZoneLandscapeTemplates == null)
            {
                _userZoneLandscapeTemplates = new List<ZoneTemplate>();
                _userZonePortraitTemplates = new List<ZoneTemplate>();
                ReadZoneTemplatesFile(UserTemplatesFilePath(false), _userZoneLandscapeTemplates, _userZonePortraitTemplates);
            }
            if (_userMosaicZoneLandscapeTemplates == null)
            {
                // mosaic zones are landscape only
                _userMosaicZoneLandscapeTemplates = new List<ZoneTemplate>();
                ReadZoneTemplatesFile(UserTemplatesFilePath(true), _userMosaicZoneLandscapeTemplates, _userMosaicZoneLandscapeTemplates);
            }
        }

        private static void ReadZoneTemplatesFile(string filePath, List<ZoneTemplate> landscapeZoneTemplates, List<ZoneTemplate> portraitZoneTemplates)
        {
            // A missing file returns quietly, which is the normal case before the user has saved
            // any template.
            if (!File.Exists(filePath))
                return;

            try
            {
                using (XmlReader reader = XmlReader.Create(filePath))
                {
                    ZoneTemplate.ReadZoneTemplatesXml(reader, landscapeZoneTemplates, portraitZoneTemplates);
                }
            }
            catch (Exception ex)
            {
                // Errors from opening or parsing the file are reported through the trace
                // listener's assertion instead of reaching the callers of the properties.
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Whether a user template, classic or mosaic, has the name.
        /// </summary>
        public static bool UserZoneTemplateExists(string name)
        {
            // Reading the properties loads the user files if needed; the combined copy leaves the
            // cached lists untouched. Labels are compared exactly, so case matters.
            List<ZoneTemplate> zoneTemplates = new List<ZoneTemplate>(UserZoneLandscapeTemplates);
            zoneTemplates.AddRange(UserZonePortraitTemplates);
            zoneTemplates.AddRange(UserMosaicZoneLandscapeTemplates);
            return zoneTemplates.Exists(zoneTemplate => zoneTemplate.ZoneTemplateLabel == name);
        }

        /// <summary>
        /// Takes the user templates of the name out of the classic or the mosaic lists.
        /// </summary>
        public static void RemoveUserZoneTemplate(string name, bool isMosaic)
        {
            // RemoveAll drops every template with the label, so duplicates all go; the lists
            // searched follow isMosaic, so a classic and a mosaic template of one name are removed
            // separately.
            Predicate<ZoneTemplate> named = zoneTemplate => zoneTemplate.ZoneTemplateLabel == name;
            if (isMosaic)
            {
                UserMosaicZoneLandscapeTemplates.RemoveAll(named);
            }
            else
            {
                UserZoneLandscapeTemplates.RemoveAll(named);
                UserZonePortraitTemplates.RemoveAll(named);
            }
        }

        /// <summary>
        /// Writes the classic or the mosaic user templates to their file; false when it fails.
        /// </summary>
        public static bool WriteUserZoneTemplates(bool isMosaic)
        {
            // Classic templates are gathered landscape first, then portrait, and written into one
            // file under a single ZoneTemplates root element; mosaic templates take only their one
            // list.
            List<ZoneTemplate> zoneTemplates = new List<ZoneTemplate>(isMosaic ? UserMosaicZoneLandscapeTemplates : UserZoneLandscapeTemplates);
            if (!isMosaic)
                zoneTemplates.AddRange(UserZonePortraitTemplates);

            try
            {
                // Opening the writer on the path replaces any existing file with the current
                // lists, so templates removed from the cache disappear from disk here; any
                // exception is logged and gives false.
                using (XmlTextWriter writer = new XmlTextWriter(UserTemplatesFilePath(isMosaic), System.Text.Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("ZoneTemplates");
                    foreach (ZoneTemplate zoneTemplate in zoneTemplates)
                    {
                        zoneTemplate.WriteToXml(writer);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                return true;
            }
            catch (Exception ex)
            {
                App.myTraceListener.Assert(false, ex.ToString());
                return false;
            }
        }
    }
}
