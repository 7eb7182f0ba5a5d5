/*
 * Base for parameter value items; every virtual member does nothing here, so subclasses override
 * what they support.
 */
using System.Xml;
using System.Collections.Generic;

namespace BrightAuthor
{
    public class BSParameterValueItem
    {
        public virtual void WriteToXml(XmlTextWriter writer) { }
        /// <summary>
        /// Defaults return null or false, so an item type that overrides neither cannot be copied
        /// or compared.
        /// </summary>
        public virtual object Clone() { return null; }
        public virtual bool IsEqual(object obj) { return false; }
        public virtual void GetUserVariablesInUse(List<UserVariable> userVariables) { }
        public virtual void UpdateUserVariables(UserVariableSet userVariableSet) { }
    }
}
