/*
 * Holds an ordered list of IAction objects, runs them one after another against a single file, and
 * saves or loads the list as XML. Run prepares the context and then calls RunVars for any
 * ExtractVars action. It then walks the list by index, deciding for each action whether it runs
 * from the caller's enabled array or from the action's own Enabled flag, and raises
 * BeforeRunAction and AfterRunAction around it. A failing action is recorded in the context and
 * logged, and the loop goes on to the next one. When TreeView is set, the CollectionBase insert,
 * remove and clear hooks keep its top-level nodes in the same order as the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using renteBex.Actions;
using renteBex.Core.Properties;
using renteBex.Core.UI;


using System.Security.Cryptography;


using NETCommon.Shell;

namespace renteBex.Core
{
    /// <summary>
    /// Items are stored by CollectionBase as objects in its inner List, and the typed
    /// IList&lt;IAction&gt; members below forward to that List, so every change passes through the
    /// CollectionBase hooks.
    /// </summary>
    public class ActionCollection : CollectionBase, IList<IAction>
    {
        /// <summary>
        /// Backing delegates for the two run events; they are read once into a local before
        /// invoking, so a concurrent unsubscribe cannot null them mid-call.
        /// </summary>
        private EventHandler<ActionCollectionEventArgs> _BeforeRunActionEvent;
        private EventHandler<ActionCollectionEventArgs> _AfterRunActionEvent;

        /// <summary>
        /// Optional UI mirror of the list; while it is null, list changes touch no tree nodes.
        /// </summary>
        internal TreeView TreeView { get; set; }

        /// <summary>
        /// True only when a tree is attached and its Handle is non-zero; callers use it before
        /// selecting the first node.
        /// </summary>
        internal bool CheckTreeView()
        {
            if (TreeView == null)
                return false;

            if (TreeView.Handle == IntPtr.Zero)
                return false;


            return true;
        }


        public ActionCollection()
        {
            TreeView = null;
        }

        /// <summary>
        /// With addActions true the six default actions are created; TreeView is still null at this
        /// point, so no nodes are built for them.
        /// </summary>
        public ActionCollection(bool addActions) : this()
        {
            if (addActions)
                this.ResetActions();
        }

        /// <summary>
        /// Items are added in array order through Add, so CollectionBase validation runs and a null
        /// element throws ArgumentNullException.
        /// </summary>
        public ActionCollection(IAction[] actions)
        {
            foreach (IAction a in actions)
                Add(a);
        }

        /// <summary>
        /// Runs every action whose name equals ExtractVars ignoring case (for example "extractvars"
        /// matches, because both sides are lowered), regardless of the enabled array or the
        /// action's Enabled flag. Its failures are only logged with the file path; they are not
        /// added to context.Errors.
        /// </summary>
        public void RunVars(string filePath, ActionContext context, bool[] enabled)
        {
            foreach (IAction a in this)
            {
                if (a != null)
                {

                    if (a.Name.ToLower() == "ExtractVars".ToLower())
                    {
                        try
                        {
                            Log.Information( "RunVars");
                            a.Run(filePath, context);
                            Log.Information( "RunVars");
                        }
                        catch (Exception ex)
                        {
                            var logEntry = new renteBexLogEntry() { FilePath = filePath, Exception = ex, Format = "RunVars general exception" };
                            Log.Error(logEntry);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Init is called once per file before any action, including those run by RunVars, so every
        /// action sees a context set up for filePath; the main loop then visits each item, an
        /// ExtractVars action included, like any other.
        /// </summary>
        public void Run(string filePath, ActionContext context, bool[] enabled)
        {
            var logEntry = new renteBexLogEntry() { FilePath = filePath, Format = "ActionCollection:Run()" };
            Log.Information(logEntry);

            context.Init(filePath);

            RunVars(filePath, context, enabled);

            for (int i = 0; i < Count; i++)
            {
                IAction action = this[i];
                if (action != null)
                {
                    bool success = false;

                    Log.Information(new renteBexLogEntry() { FilePath = filePath, Format = "Begin action: {0}", Params = new[] { action.Name } });

                    // The before-event gets its own args object, so nothing a handler sets on it
                    // reaches the ev passed to AfterRunAction.
                    OnBeforeRunAction(new ActionCollectionEventArgs(action));

                    ActionCollectionEventArgs ev = new ActionCollectionEventArgs(action);
                    ev.Skipped = false;
                    ev.Success = false;

                    // The array is used only when its length matches Count exactly: with six
                    // actions, a six-element array decides by position, while null or a
                    // five-element array falls back to each action's Enabled flag.
                    if (enabled != null && enabled.Length == Count)
                    {
                        if (enabled[i])
                        {
                            try
                            {
                                // Init precedes Run, and Done sits in finally, so Done is called
                                // even when Init or Run throws.
                                action.Init();
                                action.Run(filePath, context);
                                ev.Success = true;


                                Log.Information("Action success: {0}", action.Name);
                            }
                            catch (Exception ex)
                            {
                                // The error is wrapped with a localized message naming the action
                                // and kept in context.Errors; the exception is not rethrown.
                                context.Errors.Add(new ActionException(String.Format(Properties.Resources.strFmtErrorExecutingAction, action.Name), ex));
                                var logEntryError = new renteBexLogEntry() { Exception = ex, Format = "Action failed: {0}", Params = new[] { action.Name } };
                                Log.Error(logEntryError);
                            }
                            finally
                            {
                                action.Done();
                            }
                        }
                        else
                            ev.Skipped = true;
                    }
                    else if (action.Enabled)
                    {
                        try
                        {
                            action.Init();
                            action.Run(filePath, context);
                            ev.Success = true;

                            Log.Information("Action success: {0}", action.Name);
                        }
                        catch (Exception ex)
                        {
                            context.Errors.Add(new ActionException(String.Format(Properties.Resources.strFmtErrorExecutingAction, action.Name), ex));
                            var logEntryError = new renteBexLogEntry() { Exception = ex, Format = "Action failed: {0}", Params = new[] { action.Name } };
                            Log.Error(logEntryError);
                        }
                        finally
                        {
                            action.Done();
                        }
                    }
                    else
                        ev.Skipped = true;

                    // Success is true only when Run returned normally, Skipped only when the
                    // action was disabled; both false means it threw.
                    OnAfterRunAction(ev);

                    Log.Information("After action: {0}", action.Name); ;

                }
                else
                    Log.Error("Action null: {0}", i);

            }
        }

        /// <summary>
        /// Clear also empties the tree through OnClearComplete; the six defaults are then created
        /// by ActionManager name in this fixed order.
        /// </summary>
        public void ResetActions()
        {
            // reset all actions
            Clear();
            Add(Application.Current.ActionManager.CreateInstanceOf("metadata"));
            Add(Application.Current.ActionManager.CreateInstanceOf("security"));
            Add(Application.Current.ActionManager.CreateInstanceOf("saveas"));
            Add(Application.Current.ActionManager.CreateInstanceOf("email"));
            Add(Application.Current.ActionManager.CreateInstanceOf("QuickPrint / PrintServer"));
            Add(Application.Current.ActionManager.CreateInstanceOf("run"));

            if (this.CheckTreeView())
            {
                if (TreeView.Nodes.Count > 0)
                    TreeView.SelectedNode = TreeView.Nodes[0];
            }
        }

        /// <summary>
        /// Returns the first action whose name matches ignoring case, or null when none does.
        /// </summary>
        public IAction FindByName(string name)
        {
            // look through current actions
            foreach (IAction action in this)
                if (action.Name.ToLower() == name.ToLower())
                    return action;

            return null;
        }

        /// <summary>
        /// Collects every case-insensitive match in list order; an unmatched name yields an empty
        /// array, not null.
        /// </summary>
        public IAction[] GetActionsByName(string name)
        {
            List<IAction> list = new List<IAction>();

            foreach (IAction action in this)
                if (action.Name.ToLower() == name.ToLower())
                    list.Add(action);

            return list.ToArray();
        }

        /// <summary>
        /// Offers the element to each registered action in ActionManager order and returns the
        /// first that accepts it; the returned object is the registered one, not a new copy.
        /// </summary>
        private IAction TryReadFind(XmlElement el)
        {
            foreach (IAction action in Application.Current.ActionManager.Actions)
                if (action.TryReadFromXml(el))
                    return action;

            return null;
        }

        /// <summary>
        /// Only direct child elements named "action" are read; any the registered actions do not
        /// recognize are skipped without error. With clear false the read actions are appended
        /// after the existing ones.
        /// </summary>
        public void ReadFromXml(XmlElement el, bool clear)
        {
            if (clear)
                Clear();

            foreach (XmlNode node in el.ChildNodes)
                if (node.Name == "action" && node.NodeType == XmlNodeType.Element)
                {
                    IAction ac = TryReadFind((XmlElement)node);
                    if (ac != null)
                    {
                        // A fresh instance receives the element's settings, so the registered
                        // action found by TryReadFind is not changed.
                        IAction newAction = Application.Current.ActionManager.CreateInstanceOf(ac.Name);
                        newAction.ReadFromXml((XmlElement)node);
                        Add(newAction);
                    }
                }

			if(CheckTreeView())
			{
                if (TreeView.Nodes.Count > 0)
                    TreeView.SelectedNode = TreeView.Nodes[0];
			}
		}

        public void ReadFromXml(XmlElement el)
        {
            ReadFromXml(el, true);
        }

        /// <summary>
        /// A null or empty elementName writes the actions with no wrapper, leaving the caller to
        /// supply an enclosing element.
        /// </summary>
        public void WriteToXml(XmlWriter writer, string elementName)
        {
            if (!String.IsNullOrEmpty(elementName))
                writer.WriteStartElement(elementName);

            foreach (IAction action in this)
                action.WriteToXml(writer, true);

            if (!String.IsNullOrEmpty(elementName))
                writer.WriteEndElement();
        }

        /// <summary>
        /// Produces indented XML without a declaration under an action-list root; FromXml reads the
        /// same shape back.
        /// </summary>
        public string ToXml()
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;
                settings.ConformanceLevel = System.Xml.ConformanceLevel.Document;

                StringBuilder sb = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(sb, settings))
                {
                    WriteToXml(writer, "action-list");
                    writer.Flush();
                    writer.Close();
                }

                return sb.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Replaces the current contents, because the single-argument ReadFromXml clears first.
        /// </summary>
        public void FromXml(string xml)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xml);

                ReadFromXml(xd.DocumentElement);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same layout as ToXml but keeps the XML declaration; XmlWriter.Create with a path creates
        /// the file or overwrites an existing one.
        /// </summary>
        public void SaveToFile(string xmlFile)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = false;
                settings.ConformanceLevel = System.Xml.ConformanceLevel.Document;

                using (XmlWriter writer = XmlWriter.Create(xmlFile, settings))
                {
                    WriteToXml(writer, "action-list");
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// With clear false the file's actions are appended to the current list instead of
        /// replacing it.
        /// </summary>
        public void LoadFromFile(string xmlFile, bool clear)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(xmlFile);

                ReadFromXml(xd.DocumentElement, clear);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns a snapshot; later changes to the collection do not affect the array.
        /// </summary>
        public IAction[] ToArray()
        {
            IAction[] array = new IAction[Count];
            CopyTo(array, 0);
            return array;
        }

        public int IndexOf(IAction item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, IAction item)
        {
            List.Insert(index, item);
        }

        public IAction this[int index]
        {
            get
            {
                return List[index] as IAction;
            }

            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Adding through List runs CollectionBase's OnValidate and OnInsertComplete, which reject
        /// null and insert the matching tree node.
        /// </summary>
        public void Add(IAction item)
        {
            List.Add(item);
        }

        public bool Contains(IAction item)
        {
            return List.Contains(item);
        }

        public void CopyTo(IAction[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return List.IsReadOnly; }
        }

        /// <summary>
        /// Returns false without changing anything when the item is absent; otherwise the first
        /// occurrence is removed and OnRemoveComplete drops the node at that index.
        /// </summary>
        public bool Remove(IAction item)
        {
            if (!Contains(item))
                return false;

            List.Remove(item);
            return true;

        }

        /// <summary>
        /// Enumerates a copy, so foreach over the collection is not broken by adds or removes made
        /// inside the loop, though it will not see them.
        /// </summary>
        public IEnumerator<IAction> GetEnumerator()
        {
            List<IAction> list = new List<IAction>(ToArray());
            return list.GetEnumerator();
        }

        #region Event handling

        public IAction this[string name]
        {
            get
            {
                return FindByName(name);
            }
        }

        /// <summary>
        /// Clears every node in the tree, including any not created by this collection.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            if (TreeView != null)
                TreeView.Nodes.Clear();
        }

        /// <summary>
        /// The node goes in at the same index as the item, keeping tree order equal to list order.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            if (TreeView != null)
            {
                ActionNode actionNode = new ActionNode(value as IAction);
                TreeView.Nodes.Insert(index, actionNode);
            }
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
        }

        /// <summary>
        /// Removes the node by index, relying on tree and list staying aligned.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);

            if (TreeView != null)
                TreeView.Nodes.RemoveAt(index);
        }

        /// <summary>
        /// Synchronized accessors lock on the instance, so subscribing from several threads does
        /// not lose handlers.
        /// </summary>
        public event EventHandler<ActionCollectionEventArgs> BeforeRunAction
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _BeforeRunActionEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _BeforeRunActionEvent -= value; }
        }

        public event EventHandler<ActionCollectionEventArgs> AfterRunAction
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _AfterRunActionEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _AfterRunActionEvent -= value; }
        }

        /// <summary>
        /// Handler exceptions are swallowed so a faulty subscriber cannot stop the run; a multicast
        /// invocation stops at the throwing handler, so later subscribers are skipped for that
        /// call.
        /// </summary>
        protected virtual void OnBeforeRunAction(ActionCollectionEventArgs e)
        {
            try
            {
                EventHandler<ActionCollectionEventArgs> eh = _BeforeRunActionEvent;
                if (eh != null)
                    eh(this, e);
            }
            catch
            {
            }
        }

        protected virtual void OnAfterRunAction(ActionCollectionEventArgs e)
        {
            try
            {
                EventHandler<ActionCollectionEventArgs> eh = _AfterRunActionEvent;
                if (eh != null)
                    eh(this, e);
            }
            catch
            {
            }
        }
        #endregion

        #region Add action helpers

        /// <summary>
        /// Scans forward from each Metadata action up to the next Metadata and returns the first
        /// action with ModifyDocument set. For [Metadata, A, B, Metadata, C] where only B modifies,
        /// B is returned; if only C modifies, the second Metadata's scan finds C. Returns null when
        /// no such action exists.
        /// </summary>
        public IAction FindModifyActionAfterMetadata()
        {
            // could be multiple metadata - get all indexes
            List<IAction> mdIndexes = new List<IAction>();
            foreach (IAction action in this)
                if (action.Name.ToLower() == "Metadata".ToLower())
                    mdIndexes.Add(action);

            // search for the first modifydocument action after metadata
            foreach (IAction mdAction in mdIndexes)
            {
                int i = IndexOf(mdAction);
                if (i >= 0)
                {
                    for (int j = i + 1; j < this.Count; j++)
                    {
                        // break out if you reach another metadata
                        if (this[j].Name.ToLower() == "Metadata".ToLower())
                            break;

                        if (this[j].ModifyDocument)
                            return this[j];
                    }
                }
            }

            return null;
        }
        #endregion
    }

    /// <summary>
    /// Action is fixed at construction; Success and Skipped are filled in by Run before
    /// AfterRunAction is raised.
    /// </summary>
    public class ActionCollectionEventArgs : EventArgs
    {
        public bool Success { get; set; }
        public bool Skipped { get; set; }
        public IAction Action { get; private set; }

        public ActionCollectionEventArgs(IAction action)
        {
            Action = action;
        }
    }
}
