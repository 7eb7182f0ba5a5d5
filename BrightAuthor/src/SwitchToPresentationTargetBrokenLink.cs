/*
 * Broken-link fixer for presentations a sign can switch to. Setting ItemFilePath repoints every
 * presentation identifier in the current sign whose Path equals FilePath to the new value.
 * Matching is exact string equality, and FilePath keeps the old path.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public class SwitchToPresentationTargetBrokenLink : IBrokenLinkFixer
    {
        public string FilePath { get; set; }
        public string ItemFilePath
        {
            get
            {
                return FilePath;
            }
            set
            {
                foreach (KeyValuePair<string, PresentationIdentifier> keyValuePair2 in Sign.CurrentSign.PresentationIdentifierSet.PresentationIdentifiers)
                {
                    PresentationIdentifier presentationIdentifier = keyValuePair2.Value;
                    if (presentationIdentifier.Path == FilePath)
                    {
                        presentationIdentifier.Path = value;
                    }
                }
            }
        }
    }
}
