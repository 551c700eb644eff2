using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Library.Invisible
{
    /// <summary>
    /// Invisible listener that keeps the variables of one collection of the module it was created
    /// in (the data pane's common variables), for code of the module tabs that reads labels.
    /// </summary>
    public class VarsListener : IVarlistAwareComponent
    {
        private readonly string _collectionID;
        private string _moduleTag = InputsDispatcher.GetActiveModuleTag();

        public VarsListener() : this(string.Empty)
        {
        }

        public VarsListener(string collectionID)
        {
            _collectionID = collectionID;
            Variables = new MetaVariablesCollection();
            VariablesDispatcher.RegisterVarListener(this);
        }

        public MetaVariablesCollection Variables { get; private set; }

        public string VarCollectionID { get { return _collectionID; } }

        public void SetCollection(MetaVariablesCollection c)
        {
            Variables = c ?? new MetaVariablesCollection();
        }

        public string ModuleTag { get { return _moduleTag; } }

        public void SetModuleTag(string argModuleTag)
        {
            _moduleTag = argModuleTag;
        }
    }
}
