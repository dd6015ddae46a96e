/*
 * Keeps an ordered list of Variable items that the XmlDataObjectsEx base persists under a
 * "variables" collection element, one "variable" element per item; CreateElement hands the base a
 * blank Variable to fill while reading.
 */
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
    public class VariableCollection : XmlDataObjectsEx<Variable>
    {
        public VariableCollection()
        {
        }

        protected override string ElementName
        {
            get
            {
                return "variable";
            }
        }
        protected override string CollectionName
        {
            get
            {
                return "variables";
            }
        }

        public override Variable CreateElement()
        {
            return new Variable();
        }

        /// <summary>
        /// Builds new Variable objects, so editing a clone's item leaves the original untouched.
        /// </summary>
        public VariableCollection Clone()
        {
            VariableCollection res = new VariableCollection();
            foreach (Variable item in this)
            {
                res.Add(new Variable { Name = item.Name, Value = item.Value });
            }
            return res;
        }
    }
}
