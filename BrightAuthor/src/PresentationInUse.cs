/*
 * Pairs a presentation with state names; StateNames stays null until assigned.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public class PresentationInUse
    {
        public PresentationIdentifier Presentation { get; set; }
        public List<string> StateNames { get; set; }
    }
}
