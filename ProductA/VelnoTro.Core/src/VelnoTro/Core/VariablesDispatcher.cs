using System.Collections.Generic;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Core
{
    /// <summary>
    /// Knows the active module and hands each module's variable lists (one per collection of
    /// datasets) to the controls that show or pick variables.
    /// </summary>
    public static class VariablesDispatcher
    {
        private static readonly List<IVarlistAwareComponent> Listeners = new List<IVarlistAwareComponent>();
        private static readonly Dictionary<string, MetaVariablesCollection> Collections = new Dictionary<string, MetaVariablesCollection>();
        private static IModulesDispatcher _modulesDispatcher;

        public static string ActiveModuleTag { get; private set; }

        public static void SetActiveModuleTag(string moduleTag)
        {
            ActiveModuleTag = moduleTag;
        }

        public static void RegisterModulesDispatcher(IModulesDispatcher dispatcher)
        {
            _modulesDispatcher = dispatcher;
        }

        private static string Key(string moduleTag, string collectionID)
        {
            return (moduleTag ?? string.Empty).ToLower() + "|" + (collectionID ?? string.Empty);
        }

        /// <summary>
        /// Null while the module has no datasets in that collection.
        /// </summary>
        public static MetaVariablesCollection GetCollection(string moduleTag, string collectionID)
        {
            MetaVariablesCollection c;
            return Collections.TryGetValue(Key(moduleTag, collectionID), out c) ? c : null;
        }

        /// <summary>
        /// Stores the variables of a module's collection (its data pane calls this when its
        /// datasets change) and passes them to the controls of that module and collection.
        /// </summary>
        public static void SetCollection(string moduleTag, string collectionID, MetaVariablesCollection collection)
        {
            Collections[Key(moduleTag, collectionID)] = collection;
            foreach (IVarlistAwareComponent listener in Listeners.ToArray())
                if (Key(listener.ModuleTag, listener.VarCollectionID) == Key(moduleTag, collectionID))
                    listener.SetCollection(collection);
        }

        /// <summary>
        /// The listener gets its collection at once if there is one.
        /// </summary>
        public static void RegisterVarListener(IVarlistAwareComponent listener)
        {
            if (!Listeners.Contains(listener)) Listeners.Add(listener);
            MetaVariablesCollection c = GetCollection(listener.ModuleTag, listener.VarCollectionID);
            if (c != null) listener.SetCollection(c);
        }

        public static void UnregisterVarListener(IVarlistAwareComponent listener)
        {
            Listeners.Remove(listener);
        }
    }
}
