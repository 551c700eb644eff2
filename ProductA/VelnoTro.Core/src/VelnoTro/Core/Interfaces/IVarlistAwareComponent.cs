
/*
 * Component bound to a variable collection by its ID and to a module tag.
 */
namespace VelnoTro.Core.Interfaces
{
	public interface IVarlistAwareComponent
	{
		string VarCollectionID { get; }
		void SetCollection(MetaVariablesCollection c);

		string ModuleTag { get; }
		void SetModuleTag(string argModuleTag);
	}
}
