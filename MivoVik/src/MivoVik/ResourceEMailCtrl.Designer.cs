using System.Drawing;
using System.Globalization;
using System.Resources;
using System.ComponentModel;

namespace MivoVik
{
    /// <summary>
    /// Strongly typed access to the resources of the e-mail control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class ResourceEMailCtrl
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ResourceEMailCtrl()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("MivoVik.ResourceEMailCtrl", typeof(ResourceEMailCtrl).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap close
        {
            get { return (Bitmap)ResourceManager.GetObject("close", resourceCulture); }
        }

        internal static Bitmap copy
        {
            get { return (Bitmap)ResourceManager.GetObject("copy", resourceCulture); }
        }

        internal static Bitmap cutn
        {
            get { return (Bitmap)ResourceManager.GetObject("cutn", resourceCulture); }
        }

        internal static Bitmap disk_blue
        {
            get { return (Bitmap)ResourceManager.GetObject("disk_blue", resourceCulture); }
        }

        internal static string EMailError1
        {
            get { return ResourceManager.GetString("EMailError1", resourceCulture); }
        }

        internal static Bitmap maylogo
        {
            get { return (Bitmap)ResourceManager.GetObject("maylogo", resourceCulture); }
        }

        internal static string ModifiedTemplate
        {
            get { return ResourceManager.GetString("ModifiedTemplate", resourceCulture); }
        }

        internal static Bitmap newDoc
        {
            get { return (Bitmap)ResourceManager.GetObject("newDoc", resourceCulture); }
        }

        internal static string OnlyFiles1
        {
            get { return ResourceManager.GetString("OnlyFiles1", resourceCulture); }
        }

        internal static string OnlyFiles2
        {
            get { return ResourceManager.GetString("OnlyFiles2", resourceCulture); }
        }

        internal static string OnlyFiles3
        {
            get { return ResourceManager.GetString("OnlyFiles3", resourceCulture); }
        }

        internal static Bitmap paperclip_add
        {
            get { return (Bitmap)ResourceManager.GetObject("paperclip-add", resourceCulture); }
        }

        internal static Bitmap paperclip_delete
        {
            get { return (Bitmap)ResourceManager.GetObject("paperclip-delete", resourceCulture); }
        }

        internal static Bitmap paste
        {
            get { return (Bitmap)ResourceManager.GetObject("paste", resourceCulture); }
        }

        internal static Bitmap prc
        {
            get { return (Bitmap)ResourceManager.GetObject("prc", resourceCulture); }
        }

        internal static Bitmap selverel
        {
            get { return (Bitmap)ResourceManager.GetObject("selverel", resourceCulture); }
        }

        internal static string TestBodyText
        {
            get { return ResourceManager.GetString("TestBodyText", resourceCulture); }
        }

        internal static string TestSubject
        {
            get { return ResourceManager.GetString("TestSubject", resourceCulture); }
        }
    }
}
