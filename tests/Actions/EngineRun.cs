using System.Xml;
using renteBex.Actions;
using renteBex.Core;

namespace renteBex.Tests.Actions
{
    /// <summary>
    /// Runs one action plug-in the two ways the engine does: as a watched folder's action (Batch.Run and
    /// BatchAction.Run: a batch context, the action's XML handed over as ActionDefinition) and as a client
    /// action (the instance read from the client's settings, run through ActionCollection.Run).
    /// </summary>
    static class EngineRun
    {
        public static ActionContext Batch(ActionManager mgr, string definition, string filePath, VariableCollection variables)
        {
            ActionContext context = new ActionContext();
            context.IsBatch = true;
            context.Init(filePath);
            context.Variables = variables == null ? new VariableCollection() : variables.Clone();

            IAction act = mgr.CreateInstanceOf(Element(definition)["type"].InnerText);
            try
            {
                act.Init();
                context.ActionDefinition = definition;
                act.Run(filePath, context);
            }
            finally
            {
                act.Done();
                context.ActionDefinition = "";
                act.Dispose();
            }
            return context;
        }

        public static ActionContext Client(ActionManager mgr, string definition, string filePath)
        {
            XmlElement el = Element(definition);
            IAction act = mgr.CreateInstanceOf(el["type"].InnerText);
            act.ReadFromXml(el);

            ActionContext context = new ActionContext();
            context.IsBatch = false;
            new ActionCollection(new IAction[] { act }).Run(filePath, context, null);
            return context;
        }

        public static XmlElement Element(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        public static VariableCollection Vars(params string[] nameValues)
        {
            VariableCollection vars = new VariableCollection();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                vars.Add(new Variable { Name = nameValues[i], Value = nameValues[i + 1] });
            return vars;
        }
    }
}
