/*
 * Declares what each pluggable action provides: identity and display text, an enabled flag,
 * reduced and full WinForms controls, Init, Run on a file path with an ActionContext, and Done, a
 * name-keyed property bag, XML persistence including a bool-returning TryReadFromXml, and
 * disposal.
 */
using System;
using System.Windows.Forms;
using System.Xml;


namespace renteBex.Actions
{
    public interface IAction : IDisposable
    {
        Guid Guid { get; }
        String Name { get; }
        String Description { get; }
        bool Enabled { get; set; }
        bool ModifyDocument { get; }

        Control ReducedUI { get; }
        Control FullUI { get; }

        void Init();
        void Run(String filePath, ActionContext context);
        void Done();

        void SetProperty(String name, Object value);
        Object GetProperty(String name);

        // Read and write action's properties 
        void ReadFromXml(XmlElement el);
        void WriteToXml(XmlWriter writer, bool writeElement);
        bool TryReadFromXml(XmlElement el);

        string DisplayName { get; set; }
        string RelevantInfo { get; }

        DisabledOptions DisabledOptions { get; }
        void DisableClientFeatures();
    }
}
