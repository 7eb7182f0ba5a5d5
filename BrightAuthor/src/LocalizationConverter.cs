/*
 * Stores 43 text settings (a language key, date, time, AM and PM formats, and short and long month
 * and weekday names), copies them member by member, compares them field by field and round-trips
 * them through XML child elements. Alongside sit a string-keyed dictionary of these records and a
 * WPF converter that negates a bool. The dictionary's Copy and IsEqual loop over keys and hand
 * each record to the record's own Copy and IsEqual. WriteToXml and ReadXml must use matching
 * element names for a saved record to load back unchanged. None of the code checks or interprets
 * the strings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace BrightAuthor
{
    /// <summary>
    /// Flat holder of nullable strings with no constructor logic, so a new instance starts with
    /// every property null until it is set or read from XML.
    /// </summary>
    public class LocalizationResources
    {
        /// <summary>
        /// Each property is an independent auto-property. A new one must also be added to Copy,
        /// IsEqual, WriteToXml and ReadXml, otherwise it is silently lost from copies, ignored by
        /// comparisons and absent from saved XML.
        /// </summary>
        public string LanguageKey { get; set; }
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
        public string AMFormat { get; set; }
        public string PMFormat { get; set; }
        public string JanShort { get; set; }
        public string FebShort { get; set; }
        public string MarShort { get; set; }
        public string AprShort { get; set; }
        public string MayShort { get; set; }
        public string JunShort { get; set; }
        public string JulShort { get; set; }
        public string AugShort { get; set; }
        public string SepShort { get; set; }
        public string OctShort { get; set; }
        public string NovShort { get; set; }
        public string DecShort { get; set; }
        public string SunShort { get; set; }
        public string MonShort { get; set; }
        public string TueShort { get; set; }
        public string WedShort { get; set; }
        public string ThuShort { get; set; }
        public string FriShort { get; set; }
        public string SatShort { get; set; }
        public string JanLong { get; set; }
        public string FebLong { get; set; }
        public string MarLong { get; set; }
        public string AprLong { get; set; }
        public string MayLong { get; set; }
        public string JunLong { get; set; }
        public string JulLong { get; set; }
        public string AugLong { get; set; }
        public string SepLong { get; set; }
        public string OctLong { get; set; }
        public string NovLong { get; set; }
        public string DecLong { get; set; }
        public string SunLong { get; set; }
        public string MonLong { get; set; }
        public string TueLong { get; set; }
        public string WedLong { get; set; }
        public string ThuLong { get; set; }
        public string FriLong { get; set; }
        public string SatLong { get; set; }

        /// <summary>
        /// Builds a new instance by assigning every property from this one. Strings are immutable,
        /// so sharing the same string references still gives an independent copy: setting a
        /// property on either object afterwards never affects the other.
        /// </summary>
        public LocalizationResources Copy()
        {
            LocalizationResources l = new LocalizationResources
            {
                LanguageKey = LanguageKey,
                DateFormat = DateFormat,
                TimeFormat = TimeFormat,
                AMFormat = AMFormat,
                PMFormat = PMFormat,
                JanShort = JanShort,
                FebShort = FebShort,
                MarShort = MarShort,
                AprShort = AprShort,
                MayShort = MayShort,
                JunShort = JunShort,
                JulShort = JulShort,
                AugShort = AugShort,
                SepShort = SepShort,
                OctShort = OctShort,
                NovShort = NovShort,
                DecShort = DecShort,
                SunShort = SunShort,
                MonShort = MonShort,
                TueShort = TueShort,
                WedShort = WedShort,
                ThuShort = ThuShort,
                FriShort = FriShort,
                SatShort = SatShort,
                JanLong = JanLong,
                FebLong = FebLong,
                MarLong = MarLong,
                AprLong = AprLong,
                MayLong = MayLong,
                JunLong = JunLong,
                JulLong = JulLong,
                AugLong = AugLong,
                SepLong = SepLong,
                OctLong = OctLong,
                NovLong = NovLong,
                DecLong = DecLong,
                SunLong = SunLong,
                MonLong = MonLong,
                TueLong = TueLong,
                WedLong = WedLong,
                ThuLong = ThuLong,
                FriLong = FriLong,
                SatLong = SatLong
            };
            return l;
        }

        /// <summary>
        /// Field-by-field value comparison, kept apart from Equals, which is not overridden, so ==
        /// and Equals on these objects still compare references. It returns false at the first
        /// differing property and true only when all 43 match.
        /// </summary>
        public bool IsEqual(Object obj)
        {
            // Comparing GetType results demands the exact same runtime type, so a derived-class
            // instance never matches a base instance even if every property is equal; a null
            // argument also gives false.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            LocalizationResources el = (LocalizationResources)obj;
            // String != compares contents ordinally and case-sensitively: two nulls count as
            // equal, but null and an empty string differ, and "Jan" differs from "jan".
            if (el.LanguageKey != LanguageKey)
            {
                return false;
            }
            if (el.DateFormat != DateFormat)
            {
                return false;
            }
            if (el.TimeFormat != TimeFormat)
            {
                return false;
            }
            if (el.AMFormat != AMFormat)
            {
                return false;
            }
            if (el.PMFormat != PMFormat)
            {
                return false;
            }
            if (el.JanShort != JanShort)
            {
                return false;
            }
            if (el.FebShort != FebShort)
            {
                return false;
            }
            if (el.MarShort != MarShort)
            {
                return false;
            }
            if (el.AprShort != AprShort)
            {
                return false;
            }
            if (el.MayShort != MayShort)
            {
                return false;
            }
            if (el.JunShort != JunShort)
            {
                return false;
            }
            if (el.JulShort != JulShort)
            {
                return false;
            }
            if (el.AugShort != AugShort)
            {
                return false;
            }
            if (el.SepShort != SepShort)
            {
                return false;
            }
            if (el.OctShort != OctShort)
            {
                return false;
            }
            if (el.NovShort != NovShort)
            {
                return false;
            }
            if (el.DecShort != DecShort)
            {
                return false;
            }
            if (el.SunShort != SunShort)
            {
                return false;
            }
            if (el.MonShort != MonShort)
            {
                return false;
            }
            if (el.TueShort != TueShort)
            {
                return false;
            }
            if (el.WedShort != WedShort)
            {
                return false;
            }
            if (el.ThuShort != ThuShort)
            {
                return false;
            }
            if (el.FriShort != FriShort)
            {
                return false;
            }
            if (el.SatShort != SatShort)
            {
                return false;
            }
            if (el.JanLong != JanLong)
            {
                return false;
            }
            if (el.FebLong != FebLong)
            {
                return false;
            }
            if (el.MarLong != MarLong)
            {
                return false;
            }
            if (el.AprLong != AprLong)
            {
                return false;
            }
            if (el.MayLong != MayLong)
            {
                return false;
            }
            if (el.JunLong != JunLong)
            {
                return false;
            }
            if (el.JulLong != JulLong)
            {
                return false;
            }
            if (el.AugLong != AugLong)
            {
                return false;
            }
            if (el.SepLong != SepLong)
            {
                return false;
            }
            if (el.OctLong != OctLong)
            {
                return false;
            }
            if (el.NovLong != NovLong)
            {
                return false;
            }
            if (el.DecLong != DecLong)
            {
                return false;
            }
            if (el.SunLong != SunLong)
            {
                return false;
            }
            if (el.MonLong != MonLong)
            {
                return false;
            }
            if (el.TueLong != TueLong)
            {
                return false;
            }
            if (el.WedLong != WedLong)
            {
                return false;
            }
            if (el.ThuLong != ThuLong)
            {
                return false;
            }
            if (el.FriLong != FriLong)
            {
                return false;
            }
            if (el.SatLong != SatLong)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the reference-based hash from object, which stays consistent with the
        /// non-overridden Equals; it does not follow IsEqual, so two instances that IsEqual calls
        /// equal can hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Writes one child element per property at the writer's current position and opens no
        /// enclosing element. The caller must write the containing element's start and end around
        /// this call so that ReadXml can later stop at that end tag.
        /// </summary>
        public void WriteToXml(System.Xml.XmlTextWriter writer)
        {
            // Element names are literal strings, separate from the property names, so renaming a
            // property leaves the saved XML unchanged; a name changed here must change in the
            // matching ReadXml case too.
            writer.WriteElementString("LanguageKey", this.LanguageKey);
            writer.WriteElementString("DateFormat", this.DateFormat);
            writer.WriteElementString("TimeFormat", this.TimeFormat);
            writer.WriteElementString("AMFormat", this.AMFormat);
            writer.WriteElementString("PMFormat", this.PMFormat);
            writer.WriteElementString("JanShort", this.JanShort);
            writer.WriteElementString("FebShort", this.FebShort);
            writer.WriteElementString("MarShort", this.MarShort);
            writer.WriteElementString("AprShort", this.AprShort);
            writer.WriteElementString("MayShort", this.MayShort);
            writer.WriteElementString("JunShort", this.JunShort);
            writer.WriteElementString("JulShort", this.JulShort);
            writer.WriteElementString("AugShort", this.AugShort);
            writer.WriteElementString("SepShort", this.SepShort);
            writer.WriteElementString("OctShort", this.OctShort);
            writer.WriteElementString("NovShort", this.NovShort);
            writer.WriteElementString("DecShort", this.DecShort);
            writer.WriteElementString("SunShort", this.SunShort);
            writer.WriteElementString("MonShort", this.MonShort);
            writer.WriteElementString("TueShort", this.TueShort);
            writer.WriteElementString("WedShort", this.WedShort);
            writer.WriteElementString("ThuShort", this.ThuShort);
            writer.WriteElementString("FriShort", this.FriShort);
            writer.WriteElementString("SatShort", this.SatShort);
            writer.WriteElementString("JanLong", this.JanLong);
            writer.WriteElementString("FebLong", this.FebLong);
            writer.WriteElementString("MarLong", this.MarLong);
            writer.WriteElementString("AprLong", this.AprLong);
            writer.WriteElementString("MayLong", this.MayLong);
            writer.WriteElementString("JunLong", this.JunLong);
            writer.WriteElementString("JulLong", this.JulLong);
            writer.WriteElementString("AugLong", this.AugLong);
            writer.WriteElementString("SepLong", this.SepLong);
            writer.WriteElementString("OctLong", this.OctLong);
            writer.WriteElementString("NovLong", this.NovLong);
            writer.WriteElementString("DecLong", this.DecLong);
            writer.WriteElementString("SunLong", this.SunLong);
            writer.WriteElementString("MonLong", this.MonLong);
            writer.WriteElementString("TueLong", this.TueLong);
            writer.WriteElementString("WedLong", this.WedLong);
            writer.WriteElementString("ThuLong", this.ThuLong);
            writer.WriteElementString("FriLong", this.FriLong);
            writer.WriteElementString("SatLong", this.SatLong);
        }

        /// <summary>
        /// Fills properties from consecutive child elements whose local names match the names
        /// written by WriteToXml, in any order. Properties with no matching element keep their
        /// current values, so a fresh instance leaves them null while an existing instance is
        /// merged into. The reader should stand on the containing element's start tag, because the
        /// loop begins by advancing.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The loop continues only while the node just reached is an element start or
            // whitespace; any other node, usually the container's end tag, stops it. Example:
            // started on <Loc> in <Loc><LanguageKey>en</LanguageKey></Loc>, Read reaches
            // LanguageKey, ReadString returns "en" and stops at its end tag, the next Read lands
            // on </Loc>, an EndElement, and the loop exits.
            while (reader.Read() &&
                        (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                // LocalName ignores any namespace prefix, so a prefixed element with a matching
                // local name is read too; whitespace nodes have an empty local name and fall to
                // the default branch.
                switch (reader.LocalName)
                {
                    case "LanguageKey":
                        // ReadString returns the element's text and leaves the reader on the
                        // element's end tag, so the next Read in the loop condition moves to the
                        // following sibling or the container's end.
                        LanguageKey = reader.ReadString();
                        break;
                    case "DateFormat":
                        DateFormat = reader.ReadString();
                        break;
                    case "TimeFormat":
                        TimeFormat = reader.ReadString();
                        break;
                    case "AMFormat":
                        AMFormat = reader.ReadString();
                        break;
                    case "PMFormat":
                        PMFormat = reader.ReadString();
                        break;
                    case "JanShort":
                        JanShort = reader.ReadString();
                        break;
                    case "FebShort":
                        FebShort = reader.ReadString();
                        break;
                    case "MarShort":
                        MarShort = reader.ReadString();
                        break;
                    case "AprShort":
                        AprShort = reader.ReadString();
                        break;
                    case "MayShort":
                        MayShort = reader.ReadString();
                        break;
                    case "JunShort":
                        JunShort = reader.ReadString();
                        break;
                    case "JulShort":
                        JulShort = reader.ReadString();
                        break;
                    case "AugShort":
                        AugShort = reader.ReadString();
                        break;
                    case "SepShort":
                        SepShort = reader.ReadString();
                        break;
                    case "OctShort":
                        OctShort = reader.ReadString();
                        break;
                    case "NovShort":
                        NovShort = reader.ReadString();
                        break;
                    case "DecShort":
                        DecShort = reader.ReadString();
                        break;
                    case "SunShort":
                        SunShort = reader.ReadString();
                        break;
                    case "MonShort":
                        MonShort = reader.ReadString();
                        break;
                    case "TueShort":
                        TueShort = reader.ReadString();
                        break;
                    case "WedShort":
                        WedShort = reader.ReadString();
                        break;
                    case "ThuShort":
                        ThuShort = reader.ReadString();
                        break;
                    case "FriShort":
                        FriShort = reader.ReadString();
                        break;
                    case "SatShort":
                        SatShort = reader.ReadString();
                        break;
                    case "JanLong":
                        JanLong = reader.ReadString();
                        break;
                    case "FebLong":
                        FebLong = reader.ReadString();
                        break;
                    case "MarLong":
                        MarLong = reader.ReadString();
                        break;
                    case "AprLong":
                        AprLong = reader.ReadString();
                        break;
                    case "MayLong":
                        MayLong = reader.ReadString();
                        break;
                    case "JunLong":
                        JunLong = reader.ReadString();
                        break;
                    case "JulLong":
                        JulLong = reader.ReadString();
                        break;
                    case "AugLong":
                        AugLong = reader.ReadString();
                        break;
                    case "SepLong":
                        SepLong = reader.ReadString();
                        break;
                    case "OctLong":
                        OctLong = reader.ReadString();
                        break;
                    case "NovLong":
                        NovLong = reader.ReadString();
                        break;
                    case "DecLong":
                        DecLong = reader.ReadString();
                        break;
                    case "SunLong":
                        SunLong = reader.ReadString();
                        break;
                    case "MonLong":
                        MonLong = reader.ReadString();
                        break;
                    case "TueLong":
                        TueLong = reader.ReadString();
                        break;
                    case "WedLong":
                        WedLong = reader.ReadString();
                        break;
                    case "ThuLong":
                        ThuLong = reader.ReadString();
                        break;
                    case "FriLong":
                        FriLong = reader.ReadString();
                        break;
                    case "SatLong":
                        SatLong = reader.ReadString();
                        break;
                    // Whitespace nodes and element names not listed above change no property.
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// String-keyed map of records. With only the implicit parameterless constructor it always uses
    /// the default string comparer, so keys are case-sensitive; nothing here ties a key to the
    /// stored record's LanguageKey.
    /// </summary>
    public class LocalizationResourcesDictionary : System.Collections.Generic.Dictionary<string, LocalizationResources>
    {
        /// <summary>
        /// Deep copy: each value goes through LocalizationResources.Copy, so later edits to a
        /// record in either dictionary do not show in the other, while the key strings are reused
        /// as they are.
        /// </summary>
        public LocalizationResourcesDictionary Copy()
        {
            LocalizationResourcesDictionary d = new LocalizationResourcesDictionary();
            foreach (string key in this.Keys)
            {
                // A key mapped to null throws NullReferenceException here, and the partly filled
                // copy is abandoned.
                LocalizationResources mr = this[key].Copy();

                d.Add(key, mr);
            }

            return d;
        }

        /// <summary>
        /// Two dictionaries are equal when they have the same exact runtime type, the same key set
        /// and pairwise IsEqual records; insertion order plays no part.
        /// </summary>
        public bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            LocalizationResourcesDictionary d = (LocalizationResourcesDictionary)obj;

            // Matching counts plus every key of this dictionary being found in d prove the key
            // sets are identical, since dictionary keys are unique. Example: {en, de} against {en,
            // fr} passes this check, then fails when de is not found in d.
            if (this.Keys.Count != d.Keys.Count)
            {
                return false;
            }

            foreach (string key in Keys)
            {
                LocalizationResources myLocalizationResources = this[key];
                // The lookup uses d's comparer, the default case-sensitive one, so "EN" and "en"
                // are treated as different keys.
                if (d.ContainsKey(key) == false)
                {
                    return false;
                }

                LocalizationResources l = d[key];
                // A null record on this side throws NullReferenceException; a null record only in
                // d makes the record's IsEqual return false.
                if (myLocalizationResources.IsEqual(l) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Identity hash from the base, unaffected by contents or by IsEqual, matching the
        /// non-overridden Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
    /// <summary>
    /// WPF value converter that flips a boolean on its way from the binding source to the target.
    /// </summary>
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed by a cast: true gives false and false gives true, a non-bool
            // value throws InvalidCastException and null throws NullReferenceException. The
            // targetType, parameter and culture arguments are ignored.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any attempt to convert back throws NotSupportedException, so the converter suits
            // only bindings that flow from source to target.
            throw new NotSupportedException();
        }
    }
}
