/*
 * Holds the configured watch folders, stored as folder elements inside a folders element, and
 * gives each new folder the collection's Application so that it can process files. FindByPath
 * matches paths while ignoring case, surrounding spaces and trailing backslashes; StartAll starts
 * only enabled folders, while StopAll stops every folder.
 */
using System;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using renteBex.Core.Properties;
using NETCommon.FS;

namespace renteBex.Core
{
    public class renteBexFolderCollection : XmlDataObjectsEx<renteBexFolder>
    {
        protected override string ElementName
        {
            get { return "folder"; }
        }

        protected override string CollectionName
        {
            get { return "folders"; }
        }

        public override renteBexFolder CreateElement()
        {
            return new renteBexFolder() { Application = this.Application };
        }

        public Application Application
        {
            get;
            private set;
        }

        internal renteBexFolderCollection(Application application)
        {
            this.Application = application;
        }

        public renteBexFolder FindByPath(string path)
        {
            // For example, " C:\In\ " and "c:\in" both become "c:\in"; a null path throws here.
            path = path.Trim().TrimEnd(new char[] { '\\' }).ToLower();
            foreach (renteBexFolder folder in this)
            {
                string folderPath = folder.FolderPath.Trim().TrimEnd(new char[] { '\\' }).ToLower();
                if (folderPath == path)
                    return folder;
            }
            return null;
        }

        public override XmlDataObjectView View
        {
            get
            {
                // Grid columns for the folder list: a narrow Enabled checkbox, then Name and
                // FolderPath.
                return new XmlDataObjectView(
                    new XmlDataObjectViewColumn("Enabled", "", 20, DataPropertyType.Boolean),
                    new XmlDataObjectViewColumn("Name", Resources.strFolderName, 150),
                    new XmlDataObjectViewColumn("FolderPath", Resources.strFolderPath, 150));
            }
        }

        public void StartAll()
        {
            foreach (renteBexFolder folder in this)
            {
                if(folder.Enabled)
                    folder.Start();
            }
        }

        public void StopAll()
        {
            foreach (renteBexFolder folder in this)
            {
                // Stop returns at once for a folder that was never started, so disabled folders
                // need no check here.
                folder.Stop();
            }
        }
    }
}
