/*
 * Builds a class named DSRowWriter that writes one element of a list of generated row structures
 * to a stream, in one of two ways: emitting IL into a new dynamic assembly, or filling a C# source
 * template and compiling it against the storage assembly. In both routes, string fields go through
 * Saver.WriteString with a per-field maximum length read from a static "_<field>_MaxLength" field
 * of ContainerStorage. Other fields go through the BinaryWriter.Write overload that matches their
 * type. Once the type exists, its static RegisterInStorage method is invoked, which hands a new
 * instance to ContainerStorage.SetWriter. In the IL route, both methods must be composed before
 * CreateType is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Reflection.Emit;
using System.CodeDom.Compiler;
using DSContainer.Core.Variables;
using System.IO;
using DSContainer.Core.Serialization;

namespace DSContainer.Core.Storage


{
    class RowWriterTemplate 
    {

        internal const string CLASS_NAME = "DSRowWriter";
        internal const string REGISTER_IN_STORAGE_NAME = "RegisterInStorage";
        
        /// <summary>
        /// Format slots: {0} receives the field-writing statements, {1} the writer namespace, {2}
        /// the storage namespace; doubled braces become literal braces after string.Format.
        /// </summary>
        internal const string CLASS = @"
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DSContainer.Core.Serialization;


namespace {1}
{{
public class DSRowWriter : {2}.IRowWriter
{{

	public static void RegisterInStorage()
	{{
		{2}.ContainerStorage.SetWriter(new DSRowWriter());
	}}


	public void WriteToStream(Saver saver, BinaryWriter writer, List<{2}.DSStruct> list, int index)
	{{
		{2}.DSStruct instance = list[index];
		{0}
	}}
}} 
}}
";
        internal const string NUMERIC_FIELD = @"
				writer.Write(instance.{0});";

        /// <summary>
        /// For a field "Name" in storage namespace "S" this yields saver.WriteString(instance.Name,
        /// S.ContainerStorage._Name_MaxLength).
        /// </summary>
        internal const string STRING_FIELD = @"
		saver.WriteString(instance.{0}, {1}.ContainerStorage._{0}_MaxLength);";

        private TypeBuilder _typeBuilder = null;
        private ConstructorBuilder _constructor = null;
        
        /// <summary>
        /// Defines a public DSRowWriter type implementing the given interface, with a public
        /// parameterless constructor that RegisterInStorage later instantiates.
        /// </summary>
        internal RowWriterTemplate(ModuleBuilder moduleBuilder, Type iRowWriter)
        {
            _typeBuilder = 
                moduleBuilder.DefineType(CLASS_NAME, TypeAttributes.Public);

            _typeBuilder.AddInterfaceImplementation(iRowWriter);
            _constructor = 
                _typeBuilder.DefineDefaultConstructor(MethodAttributes.Public);
           
        }

        internal MethodBuilder ComposeRegisterInStorateMethod_IL(MethodInfo setWriterMethod)
        {
            // FamANDAssem combined with Family gives the same bits as MethodAttributes.Public, so
            // this is a public static method with no parameters.
            MethodBuilder methodBuilder = _typeBuilder.DefineMethod(
                    REGISTER_IN_STORAGE_NAME,
                    MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static, 
                    typeof(void), null);
            ILGenerator ilGenerator = methodBuilder.GetILGenerator();
            // The new instance stays on the evaluation stack and becomes the single argument of
            // the following call to SetWriter.
            ilGenerator.Emit(OpCodes.Newobj, _constructor);
            ilGenerator.Emit(OpCodes.Call, setWriterMethod);
            ilGenerator.Emit(OpCodes.Ret);
            return methodBuilder;
        }

        internal void ComposeWriteToStreamMethod_IL(
            Type storageType, Type dsStructType, Type listOfDSStruct, 
            Dictionary<string, VariableType> fieldNameTypes)
        {
            // With no field map, WriteToStream is not defined at all.
            if (null == fieldNameTypes)
            {
                return;
            }

            // Public virtual method whose name and signature line up with the interface's
            // WriteToStream. Argument slots are 0 this, 1 saver, 2 writer, 3 list, 4 index.
            MethodBuilder methodBuilder = _typeBuilder.DefineMethod(
                "WriteToStream",
                MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
                typeof(void),
                new Type[] { typeof(Saver), typeof(BinaryWriter), listOfDSStruct, typeof(int) });
            ILGenerator ilGenerator = methodBuilder.GetILGenerator();
            ilGenerator.DeclareLocal(dsStructType);
            // Pushes list and index, calls the indexer, and stores list[index] in local 0.
            ilGenerator.Emit(OpCodes.Ldarg_3);
            ilGenerator.Emit(OpCodes.Ldarg_S, (byte)4);
            ilGenerator.Emit(OpCodes.Callvirt, listOfDSStruct.GetMethod("get_Item"));
            ilGenerator.Emit(OpCodes.Stloc_0);
            foreach (KeyValuePair<string, VariableType> fieldNameType in fieldNameTypes)
            {
                VariableType variableType = fieldNameType.Value;
                if (VariableType.String == variableType)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_1);
                    // Loads the address of local 0, and Ldfld reads the named field from it.
                    ilGenerator.Emit(OpCodes.Ldloca_S, (byte)0);
                    ilGenerator.Emit(OpCodes.Ldfld,
                        dsStructType.GetField(fieldNameType.Key));
                    string fieldName = string.Format("_{0}_MaxLength", fieldNameType.Key);
                    // Pushes the field's maximum length as WriteString's second argument.
                    ilGenerator.Emit(OpCodes.Ldsfld,
                        storageType.GetField(fieldName));
                    ilGenerator.Emit(OpCodes.Callvirt,
                        typeof(Saver).GetMethod("WriteString"));
                }
                else
                {
                    ilGenerator.Emit(OpCodes.Ldarg_2);
                    ilGenerator.Emit(OpCodes.Ldloca_S, (byte)0);
                    ilGenerator.Emit(OpCodes.Ldfld,
                        dsStructType.GetField(fieldNameType.Key));
                    // The Write overload is chosen by the CLR type that
                    // VariableTypeHelper.VarTypes maps the variable type to. Fields are written in
                    // dictionary enumeration order, and that order fixes the byte layout of a row.
                    ilGenerator.Emit(OpCodes.Callvirt,
                        typeof(BinaryWriter).GetMethod("Write",
                        new Type[] { VariableTypeHelper.VarTypes[fieldNameType.Value] }));
                }
            }
            ilGenerator.Emit(OpCodes.Ret);
        }

        internal Type CreateType()
        {
            return _typeBuilder.CreateType();
        }


        /// <summary>
        /// IL route: each call defines a fresh run-only dynamic assembly. IRowWriter and
        /// ContainerStorage are looked up by unqualified name in the structure type's assembly.
        /// </summary>
        internal static void RecreateWriter_IL(Type structureType, Dictionary<string, ContainerVarInfo> nameVars)
        {

            AssemblyName assemblyName = new AssemblyName();
            assemblyName.Name = "ContainerStorageAssembly";
            AssemblyBuilder assemblyBuilder = 
                Thread.GetDomain().DefineDynamicAssembly(assemblyName,
                AssemblyBuilderAccess.Run);  
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("StorageModule", true);
          
            RowWriterTemplate rowWriterComposer = 
                new RowWriterTemplate(moduleBuilder, structureType.Assembly.GetType("IRowWriter"));
          

            Type storageClass = structureType.Assembly.GetType("ContainerStorage");
            MethodInfo setWriterMethod = storageClass.GetMethod("SetWriter");
            
            
            Type rowWriterClass = structureType.Assembly.GetType(RowWriterTemplate.CLASS_NAME);
            
            rowWriterComposer.ComposeRegisterInStorateMethod_IL(setWriterMethod);
 
            // The field map must agree with the structure's fields, because GetField is called
            // with each key.
            Dictionary<string, VariableType> fieldNameTypes = ContainerTypeBuilder.ComposeFieldNameTypes(nameVars);            
            rowWriterComposer.ComposeWriteToStreamMethod_IL(storageClass, structureType, 
                typeof(List<>).MakeGenericType(new Type[] { structureType }), fieldNameTypes);

            Type newRowWriterClass = rowWriterComposer.CreateType();
            MethodInfo registerInStorageMethod = newRowWriterClass.GetMethod(REGISTER_IN_STORAGE_NAME);
            // Static method, so both target and arguments are null; this installs the new writer
            // in ContainerStorage.
            registerInStorageMethod.Invoke(null, null);
            
        }


        /// <summary>
        /// Source route: returns compilable C# text for the writer class and reports the namespace
        /// that was generated for it.
        /// </summary>
        internal static string ComposeRowWriterSource(Dictionary<string, VariableType> fieldNameTypes, string storageNamespace, out string writerNamespace)
        {

            // Set before the null check so the out value exists even when an empty source is
            // returned. For example, a hash of -123 gives "name123".
            writerNamespace = "name" + Math.Abs(storageNamespace.GetHashCode());
            if (null == fieldNameTypes)
            {
                return "";
            }

            string fillInStr = string.Empty;
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, VariableType> fieldNameType in fieldNameTypes)
            {
                VariableType variableType = fieldNameType.Value;
                if (VariableType.String == variableType)
                {
                    // Strings also receive the storage namespace so the template can reach
                    // ContainerStorage's max-length field.
                    builder.AppendFormat(STRING_FIELD, fieldNameType.Key, storageNamespace);
                }
                else
                {
                    builder.AppendFormat(NUMERIC_FIELD, fieldNameType.Key);
                }
            }
            fillInStr = builder.ToString();

            // Fills the template slots in the order fields, writer namespace, storage namespace.
            string source = string.Format(CLASS, fillInStr, writerNamespace, storageNamespace);

            return source;
        }

        /// <summary>
        /// Compiles a writer for the storage type's namespace and fields, then registers it.
        /// </summary>
        internal static void RecreateWriter(Type storageType, Dictionary<string, ContainerVarInfo> nameVars)
        {
            string writerNamespace;
            Dictionary<string, VariableType> fieldNameTypes = ContainerTypeBuilder.ComposeFieldNameTypes(nameVars);
            Assembly assembly = ComposeRowWriterType(storageType.Assembly, storageType.Namespace, fieldNameTypes, out writerNamespace);

            InitWriter(assembly, writerNamespace);
        }

        internal static void InitWriter(Assembly assembly, string writerNamespace)
        {
            // The type is found by its full name, writer namespace plus "." plus DSRowWriter,
            // matching the namespace that ComposeRowWriterSource chose.
            string writerType = writerNamespace + ".";
            Type newRowWriterClass = assembly.GetType(writerType + RowWriterTemplate.CLASS_NAME);
            MethodInfo registerInStorageMethod = newRowWriterClass.GetMethod(REGISTER_IN_STORAGE_NAME);
            registerInStorageMethod.Invoke(null, null);

        }

        internal static Assembly ComposeRowWriterType(Assembly storageAssembly, string storageNamespace, Dictionary<string, VariableType> fieldNameTypes, out string writerNamespace)
        {

            string source = ComposeRowWriterSource(fieldNameTypes, storageNamespace, out writerNamespace);
            // Compiled with the storage assembly as a reference, so the generated code can use its
            // IRowWriter, DSStruct and ContainerStorage types. The results are checked before
            // CompiledAssembly is read.
            CompilerResults results = ContainerTypeBuilder.Compile(new Assembly[] { storageAssembly }, new string[] { source });
            ContainerTypeBuilder.CheckResults(results);
            return results.CompiledAssembly;

        }

    }
}
