/*
 * Finds action types in the plugin assemblies next to the running process and keeps one
 * ActionHelper per type, along with a parallel list of their shared instances. Lookups by name
 * ignore case and return the first match. The indexer and CreateInstanceOf throw when nothing
 * matches, while FindByName returns null. Loading happens in the constructor, and Clear or Dispose
 * disposes every helper and empties both lists.
 */
using System;
using System.Reflection;

using System.Collections.Generic;
using System.IO;

namespace renteBex.Actions
{
	public class ActionManager : IDisposable
	{
		public ActionManager ()
		{
            LoadActions();
		}

        public void Dispose ()
        {
            this.Clear();
        }

        /// <summary>
        /// Kept in step with listOfActions: each load adds a helper and its instance together, and
        /// Clear empties both lists.
        /// </summary>
        private List<ActionHelper> listOfHelpers = new List<ActionHelper>();
        private List<IAction> listOfActions = new List<IAction>();

        public void Clear ()
        {
            foreach (ActionHelper helper in this.listOfHelpers)
            {
                helper.Dispose();
            }
            this.listOfHelpers.Clear();
            this.listOfActions.Clear();
        }

		/// <summary>
		/// Loads every exported class marked with ActionAttribute from the files
		/// "renteBex.Actions.*.dll" in the process folder.
		/// </summary>
		public void LoadActions ()
		{
            // Clearing first means a reload disposes the previous instances instead of adding
            // duplicates.
            this.Clear();

            string currentDir = NETCommon.Shell.Folders.GetCurrentProcessFolder();
            string[] fileNames = Directory.GetFiles(currentDir, "renteBex.Actions.*.dll");

            foreach (string fileName in fileNames)
            {
                // Any exception skips the rest of that file, such as one that fails to load or
                // whose action constructor throws. Actions already added from the file stay, and
                // loading goes on with the next file.
                try
                {
                    Assembly asm = System.Reflection.Assembly.LoadFrom(fileName);

                    Type[] types = asm.GetExportedTypes();
                    foreach (Type type in types)
                    {
                        object[] attrs = type.GetCustomAttributes(typeof(ActionAttribute), false);
                        foreach (object attr in attrs)
                        {
                            // Requires an exact type match, so attributes derived from
                            // ActionAttribute do not count. The break keeps one helper per type.
                            if (attr.GetType() == typeof(ActionAttribute))
                            {
                                ActionHelper ah = new ActionHelper(asm, type);
                                this.listOfHelpers.Add(ah);
                                this.listOfActions.Add(ah.Instance);
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
		}

		public IAction[] Actions
		{
            get
            {
                return this.listOfActions.ToArray();
            }
		}

        private ActionHelper FindActionHelper(string name)
        {
            return this.listOfHelpers.Find(helper =>
            {
                // Ignores case by lowercasing both sides. When names repeat, the helper loaded
                // first wins.
                if (helper.Name.ToLower() == name.ToLower())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }

        public IAction FindByName(string name)
        {
            ActionHelper ah = FindActionHelper(name);
            if (ah == null) return null;
            return ah.Instance;
        }

		public IAction this[string name]
		{
			get 
			{ 
                IAction act = FindByName(name);
                if (act == null) throw new ArgumentOutOfRangeException("name");
                return act;
			}
		}

        /// <summary>Creates an instance of the action whose name is provided.
        /// </summary>
        public IAction CreateInstanceOf (string name)
        {
            ActionHelper helper = FindActionHelper(name);
            if (helper == null) throw new ArgumentOutOfRangeException("name");
            return helper.CreateInstance();
        }

    }
}
