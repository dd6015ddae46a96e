using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PDFmdx
{
    /// <summary>
    /// Finds the text engines (classes implementing MDXTextInterface) among the assemblies beside
    /// the program and hands out a new, initialised instance by engine name.
    /// </summary>
    public class MDXTextEngines
    {
        private static List<Type> engineTypes;
        private static readonly object sync = new object();

        private static List<Type> GetEngineTypes()
        {
            lock (sync)
            {
                if (engineTypes != null)
                    return engineTypes;
                List<Type> types = new List<Type>();
                string coreName = typeof(MDXTextInterface).Assembly.GetName().Name;
                string folder = Path.GetDirectoryName(typeof(MDXTextEngines).Assembly.Location);
                foreach (string file in Directory.GetFiles(folder, "*.dll"))
                {
                    try
                    {
                        Assembly asm = Assembly.LoadFrom(file);
                        bool refersCore = false;
                        foreach (AssemblyName an in asm.GetReferencedAssemblies())
                        {
                            if (an.Name == coreName)
                                refersCore = true;
                        }
                        if (!refersCore)
                            continue;
                        foreach (Type t in asm.GetTypes())
                        {
                            if (t.IsClass && !t.IsAbstract && typeof(MDXTextInterface).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                                types.Add(t);
                        }
                    }
                    catch (Exception x)
                    {
                        // not an assembly, or one that cannot be loaded here: no engine in it
                    }
                }
                engineTypes = types;
                return engineTypes;
            }
        }

        /// <summary>
        /// Gets the names of the text engines found.
        /// </summary>
        public static string[] GetTextEngines()
        {
            List<string> names = new List<string>();
            foreach (Type t in GetEngineTypes())
            {
                MDXTextInterface engine = (MDXTextInterface)Activator.CreateInstance(t);
                names.Add(engine.EngineName);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Gets a new instance of the engine with that name, or null when there is none.
        /// </summary>
        public static MDXTextInterface GetEngine(string name)
        {
            foreach (Type t in GetEngineTypes())
            {
                MDXTextInterface engine = (MDXTextInterface)Activator.CreateInstance(t);
                if (string.Equals(engine.EngineName, name, StringComparison.OrdinalIgnoreCase))
                {
                    engine.Init();
                    return engine;
                }
            }
            return null;
        }
    }
}
