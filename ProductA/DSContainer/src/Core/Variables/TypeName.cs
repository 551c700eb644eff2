namespace DSContainer.Core.Variables
{
	/// <summary>
	/// Provides a type name and nullable variable type identifier.
	/// </summary>
    public class TypeName
    {
        private VariableType? _varType;
        public VariableType? VariableType { get { return _varType; } private set { _varType = value; } }

        private string _typeName;
        public string Name { get { return _typeName; } private set { _typeName = value; } }

        /// <summary>
        /// Neither argument is checked: a null variable type and a null name are both stored as
        /// given.
        /// </summary>
        public TypeName(VariableType? varType, string typeName)
        {
            this.VariableType = varType;
            this.Name = typeName;
        }

        /// <summary>
        /// Returns the TypeName string representation.
        /// </summary>
        /// <returns>The name of the type as it appears in the %DaVinciDS container.</returns>
        public override string ToString()
        {
            // Returns null if the object was built with a null name.
            return Name;
        }
    }
}
