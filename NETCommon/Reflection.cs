/*
 * Wraps one object and reads or writes its properties by name through the indexer. Each access
 * looks the property up again, walking from the runtime type through every base type, so a private
 * property declared on a base class is found too.
 */
using System;
using System.Reflection;

namespace NETCommon
{
    /// <summary>Reads and writes an object's properties by name, public or not.</summary>
    public class Reflection
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

        readonly object target;

        public Reflection(object target)
        {
            this.target = target;
        }

        PropertyInfo Find(string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly limits each lookup to one level, so the most derived declaration of
                // a name wins over a hidden base one.
                PropertyInfo p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (p != null)
                    return p;
            }
            throw new MissingMemberException(target.GetType().FullName, name);
        }

        public object this[string name]
        {
            get { return Find(name).GetValue(target, null); }
            set { Find(name).SetValue(target, value, null); }
        }
    }
}
