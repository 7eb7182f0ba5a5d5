using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BrightAuthor
{
    public class TagUtils
    {
        /// <summary>
        /// For an untyped tag, the type is taken from the first typed tag in allTags with the same name.
        /// The type is written back onto baTag and the check is repeated. With no match, any value
        /// is accepted.
        /// </summary>
        public static bool IsTagValueValid(List<BATag> allTags, BATag baTag)
        {
            string name = baTag.NameSpec;
            string value = baTag.Value;
            switch (baTag.TagType)
            {
                case DataType.Boolean:
                    // The boolean check ignores case but allows no surrounding spaces.
                    string toTest = value.ToLower();
                    return toTest == "true" || toTest == "false";
                case DataType.DateTime:
                    // DateTime and number parsing use the current culture's formats.
                    return DateTime.TryParse(value, out _);
                case DataType.None:
                    foreach (BATag tag in allTags)
                    {
                        if (tag.Name == baTag.Name && tag.TagType != DataType.None)
                        {
                            baTag.TagType = tag.TagType;
                            return IsTagValueValid(allTags, baTag);
                        }
                    }
                    return true;
                case DataType.Number:
                    return double.TryParse(value, out _);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Gets the friendly version of the tag name
        /// </summary>
        /// <param name="tagName">the name of the tag</param>
        /// <returns>a friendly version of the name of the tag</returns>
        public static string GetFriendlyTagName(string tagName)
        {
            // Names not listed are returned unchanged.
            switch (tagName)
            {
                case "ContentType":
                    return "Content type";
                case "FileLastModifiedDate":
                    return "Last modified date";
                case "FileName":
                    return "File name";
                case "FileSize":
                    return "File size";
                case "UploadDate":
                    return "Upload date";
                case "CardFreeSize":
                    return "Free space on card";
                case "CardSize":
                    return "Card size";
                case "ContentCheckPeriod":
                    return "Time between content checks";
                case "CurrentSubscription.ActivationDate":
                    return "Subscription activation date";
                case "CurrentSubscription.ExpirationDate":
                    return "Subscription expiration date";
                case "CurrentSubscription.Status":
                    return "Subscription status";
                case "CurrentSubscription.SuspensionDate":
                    return "Subscription suspension date";
                case "Description":
                    return "Description";
                case "DeviceHealthStatus":
                    return "Health status";
                case "DeviceModel":
                    return "Model";
                case "FirmwareVersion":
                    return "Firmware version";
                case "GPSLatitude":
                    return "GPS latitude";
                case "GPSLongitude":
                    return "GPS longitude";
                case "HealthReportingPeriod":
                    return "Time between health reports";
                case "LastErrorTime":
                    return "Time of last error";
                case "Name":
                    return "Name";
                case "Presentation.Name":
                    return "Presentation name";
                case "ReportedTimeZone":
                    return "Time zone";
                case "Serial":
                    return "Serial number";
                case "TargetBrightWall.Id":
                    return "BrightWall id";
                case "TargetBrightWall.Name":
                    return "BrightWall name";
                case "TargetBrightWall.ScreenNumber":
                    return "BrightWall screen number";
                case "TargetGroup.Id":
                    return "Group id";
                case "TargetGroup.Name":
                    return "Group name";
                default:
                    return tagName;
            }
        }

        /// <summary>
        /// Gets the tag rule.
        /// </summary>
        /// <param name="tagRules">The tag rules.</param>
        /// <param name="clientRule">The client rule.</param>
        /// <returns>The tag rule.</returns>
        public static TagRule GetTagRuleFromClientRule(List<TagRule> tagRules, ClientRule clientRule)
        {
            // The operator is compared lower-cased, so each rule's ALROVIKOperator must be stored in
            // lower case to match.
            foreach (TagRule rule in tagRules)
            {
                if (rule.ALROVIKOperator == clientRule.Operator.ToLower())
                {
                    return rule;
                }
            }
            // When no rule matches, the first rule is returned; an empty list throws.
            return tagRules[0];
        }

        /// <summary>
        /// Gets the name of a tag based on a Tag specification.
        /// </summary>
        /// <param name="tagSpec">The tag specification for a tag.</param>
        /// <returns>The name of the tag.</returns>
        public static string GetTagNameFromTagSpec(string tagSpec)
        {
            // For a spec like "string:<Region>" this returns "Region". Without both brackets the
            // arguments are invalid and Substring throws.
            int leftBracketPos = tagSpec.IndexOf('<');
            int rightBracketPost = tagSpec.IndexOf('>');
            return tagSpec.Substring(leftBracketPos + 1, rightBracketPost - leftBracketPos - 1);
        }

        /// <summary>
        /// Gets the type of a tag based on a Tag specification.
        /// </summary>
        /// <param name="tagSpec">The tag specification for a tag.</param>
        /// <returns>The type of tag.</returns>
        public static string GetTagTypeFromTagSpec(string tagSpec)
        {
            // Returns the text before the first colon, so "number:<Price>" gives "number". A spec
            // with no colon throws.
            int pos = tagSpec.IndexOf(":");
            return tagSpec.Substring(0, pos);
        }

        /// <summary>
        /// Gets the type of a tag based on a Tag specification.
        /// </summary>
        /// <param name="tagSpec">The tag specification for a tag.</param>
        /// <returns>The data type of tag.</returns>
        public static DataType GetDataTagTypeFromTagSpec(string tagSpec)
        {
            string type = GetTagTypeFromTagSpec(tagSpec);
            // Unknown type names fall back to String.
            switch (type.ToLower())
            {
                case "none":
                    return DataType.None;
                case "boolean":
                    return DataType.Boolean;
                case "datetime":
                    return DataType.DateTime;
                case "number":
                    return DataType.Number;
                case "string":
                default:
                    return DataType.String;
            }
        }

        public static bool IsSystemTag(string tagSpec)
        {
            // A case-sensitive ordinal search for "[sys]" anywhere in the spec.
            return tagSpec.IndexOf("[sys]") >= 0;
        }
    }
}
