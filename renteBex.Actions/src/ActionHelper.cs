/*
 * Wraps one action type found in a loaded assembly. It builds a shared instance on construction,
 * forwards Name, Guid and Description to that instance, and can create fresh instances on demand.
 * After Dispose the shared instance is gone, and those three properties throw
 * ObjectDisposedException.
 */
using System;
using System.Reflection;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
    class ActionHelper : IDisposable
    {

        public Type Type { get; private set; }

        public Assembly Assembly { get; private set; }

        public IAction Instance { get; private set; }

        public string Name
        {
            get
            {
                if (this.Instance == null) throw new ObjectDisposedException("ActionHelper");
                return this.Instance.Name;
            }
        }

        public Guid Guid
        {
            get
            {
                if (this.Instance == null) throw new ObjectDisposedException("ActionHelper");
                return this.Instance.Guid;
            }
        }

        public string Description
        {
            get
            {
                if (this.Instance == null) throw new ObjectDisposedException("ActionHelper");
                return this.Instance.Description;
            }
        }

        /// <summary>
        /// Instantiates the type by its full name through the assembly. The result is null if the
        /// created object does not implement IAction.
        /// </summary>
        public IAction CreateInstance ()
        {
            return this.Assembly.CreateInstance(this.Type.FullName) as IAction;
        }

        public ActionHelper(Assembly assembly, Type type)
        {
            this.Type = type;
            this.Assembly = assembly;
            this.Instance = CreateInstance();
        }


        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Errors from the action's own Dispose are swallowed, so the helper always ends up
                // disposed.
                if (this.Instance != null) this.Instance.Dispose();
            }
            catch
            {
            }
            finally
            {
                this.Instance = null;
            }
        }

        #endregion
    }
}
