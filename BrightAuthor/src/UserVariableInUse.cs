/*
 * Pairs a user variable with state names; StateNames stays null until assigned.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public class UserVariableInUse
    {
        public UserVariable UserVariable { get; set; }
        public List<string> StateNames { get; set; }
    }
}
