/*
 * Builds, at run time, a storage class and a row struct shaped by a list of variables, either by
 * emitting IL into a new dynamic assembly or by filling C# source templates and compiling them.
 * Each variable becomes a struct field plus static Get_/Set_ accessors and label, format and
 * value-label slots on the storage class; a string variable's field is a cached string, a set flag
 * and a nested struct of raw bytes. The storage class keeps its rows in one static List of the
 * struct, so all instances of a composed type share the data and each constructor call replaces
 * it. Emission order matters: the struct must be created before the list type, the row-writer
 * interface and the row reader can be built. The storage type must be created before the row
 * writer is finished and registered through SetWriter, which WriteToStream relies on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DSContainer.Core.Serialization;
using System.Reflection;
using DSContainer.Core.Variables;
using System.Reflection.Emit;
using System.CodeDom.Compiler;
using System.Threading;
using System.IO;
using DSContainer.Core.Exceptions;
using DSContainer.Calculators;


namespace DSContainer.Core.Storage
{
	/// <summary>
	/// Holds both composition routes; an instance carries the variable list and the builders for
	/// one IL composition run, and the static entry points create a new instance per call.
	/// </summary>
	class StorageTemplate
	{
		/// <summary>
		/// Type and member names shared by the IL and source routes; the prefixes match the
		/// per-variable names, e.g. a variable named Age yields field vAge and methods Get_Age and
		/// Set_Age, plus SetMaxLength_Age when it is a string.
		/// </summary>
		internal const string CLASS_NAME = "ContainerStorage";
		internal const string STRUCT_NAME = "DSStruct";
		internal const string I_ROW_WRITER_NAME = "IRowWriter";
		internal const string FIELD_NAME_PREFIX = "v";
		internal const string GETTER_NAME_PREFIX = "Get_";
		internal const string SETTER_NAME_PREFIX = "Set_";
		internal const string SET_MAX_LENGTH_NAME_PREFIX = "SetMaxLength_";
		
		//Common variable stuff
		internal const string GET_FORMAT_PREFIX = "GetFormat_";
		/// <summary>
		/// Prefixes for the per-variable format, value-format-name, label, value-label and
		/// byte-length methods; GetBytesLength_ is produced for string variables only.
		/// </summary>
		internal const string SET_FORMAT_PREFIX = "SetFormat_";
		internal const string GET_VALUE_FORMAT_NAME_PREFIX = "GetValueFormatName_";
		internal const string SET_VALUE_FORMAT_NAME_PREFIX = "SetValueFormatName_";
		internal const string GET_LABEL_PREFIX = "GetLabel_";
		internal const string SET_LABEL_PREFIX = "SetLabel_";
		internal const string SET_VALUE_LABELS_PREFIX = "SetValueLabels_";
		internal const string GET_VALUE_LABELS_PREFIX = "GetValueLabels_";
		internal const string GET_BYTES_LENGTH_PREFIX = "GetBytesLength_";



		/// <summary>
		/// C# source for the source-text route, filled by String.Format: {0} takes the struct field
		/// declarations, {1} the per-variable static members and {2} the namespace, with literal
		/// braces doubled so Format leaves single ones. It mirrors what
		/// ComposeCommonStorageStuff_IL emits: a static row list shared by every instance, a
		/// ReadFromStream that stops on a short read and returns false when the progress counter
		/// says so, and a WriteToStream that needs SetWriter to have run first.
		/// </summary>
		internal const string CLASS =
			#region Class declaration
			@"
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO; 
using System.Text;
using DSContainer.Calculators;
using DSContainer.Core.Serialization;
using DSContainer.Core.Storage;


namespace {2}
{{

public interface IRowWriter
{{
	 void WriteToStream(Saver saver, BinaryWriter writer, List<DSStruct> list, int index);
}}


public class ContainerStorage : IStorage
{{
	//We can keep it static once each container creates in fact its own ContainerStorage class
	private static List<DSStruct> _data;
	public static List<DSStruct> StructData
	{{
		get {{ return _data; }}
	}}

	
	public IList Data
	{{
		get {{ return _data; }}
		set {{ _data = (List<DSStruct>) value; }}
	}}


	public Type StructureType
	{{
		get {{ return typeof(DSStruct); }}
	}}


	public Type StorageType
	{{
		get {{ return typeof(ContainerStorage); }}
	}}

	
	public int Capacity
	{{
		get {{ return _data.Capacity; }}
	}}

	
	public ContainerStorage(int capacity)
	{{
		_data = new List<DSStruct>(capacity);
	}}

	
	public ContainerStorage()
	{{
		_data = new List<DSStruct>();
	}}


	private static IRowWriter _writer;
	public static void SetWriter(IRowWriter writer)
	{{
		_writer = writer;
	}}


    public bool ReadFromStream(BinaryReader reader, int rowCount, int rowLength)
    {{
		return ReadFromStream(reader, rowCount, rowLength, null);
	}}
	

	public bool ReadFromStream(BinaryReader reader, int rowCount, int rowLength, 
			PercentCompletedDelegate onPercentCompleted)
    {{
        byte[] buffer;
		ProgressCounter counter = new ProgressCounter(rowCount, onPercentCompleted);
		_data.Capacity = rowCount;
        for (int i = 0; i < rowCount; i++)
        {{
            buffer = reader.ReadBytes(rowLength);
            if (buffer.Length < rowLength)
            {{
                break;
            }}

			if (!counter.ReportIncrement(i))
			{{
				return false;
			}}

            DSRowReader.ReadFromBytes(_data, buffer);
        }}
		return counter.ReportEnd();
    }}


    public void WriteToStream(Saver saver, BinaryWriter writer)
    {{
        for (int i = 0; i < _data.Count; i++)
        {{
            _writer.WriteToStream(saver, writer, _data, i);
        }}
    }}


	public void InternalBulkAddRows(int count)
	{{
        for (int i = 0; i < count; i++)
        {{
			_data.Add(new DSStruct());
        }}
	}}


	public int AddRow()
	{{
		_data.Add(new DSStruct());
		return _data.Count - 1;
	}}


	#region Setters
	{1}
	#endregion
}}

public struct DSStruct 
{{
	// Fields declaration
	{0}
}}

}} //end of namespace";
		#endregion

		/// <summary>
		/// Per-variable label, format, value-format-name and value-label slots with static setters
		/// and getters; {0} is the variable name, so Age gives _vAge_Label, SetLabel_Age and
		/// GetLabel_Age.
		/// </summary>
		internal const string COMMON_VAR_STUFF = @"
internal static string _v{0}_Label;
public static void SetLabel_{0}(string value)
{{
	_v{0}_Label = value; 
}}


public static string GetLabel_{0}()
{{
	return _v{0}_Label; 
}}

internal static string _v{0}_Format;
public static void SetFormat_{0}(string value)
{{
	_v{0}_Format = value; 
}}


public static string GetFormat_{0}()
{{
	return _v{0}_Format; 
}}


internal static string _v{0}_ValueFormatName;
public static void SetValueFormatName_{0}(string value)
{{
	_v{0}_ValueFormatName = value; 
}}


public static string GetValueFormatName_{0}()
{{
	return _v{0}_ValueFormatName; 
}}


internal static Dictionary<int, string> _v{0}_ValueLabels;
public static void SetValueLabels_{0}(Dictionary<int, string> labels)
{{
	_v{0}_ValueLabels = labels;
}}


public static Dictionary<int, string> GetValueLabels_{0}()
{{
	return _v{0}_ValueLabels;
}}
";
		#region String variable stuff
		/// <summary>
		/// String accessors for the source route; {0} is the variable name and {1} its byte length.
		/// Get_ decodes the raw bytes on the first read of a row that was never set, writes the
		/// decoded text back into the list (the indexer returns a copy of the struct), and later
		/// reads return that cached text. Set_ truncates to Constants.MAX_STRING_VALUE_LENGTH
		/// characters and raises the set flag so the bytes are no longer decoded.
		/// </summary>
		internal const string STRING_VAR_STUFF = @"
public static int GetBytesLength_{0}()
{{
	return {1};
}}


public static string Get_{0}(int index)
{{
	string value = _data[index].v{0};
	if (null == value && !_data[index]._is{0}Set)
	{{
		value = _data[index].v{0}_bytes.ToString();
		DSStruct instance = _data[index];
		instance.v{0} = value;
		_data[index] = instance;
	}}
	return value; 
}}


public static void Set_{0}(int index, object value)
{{
	//TODO: Check whether copy is faster than calling structure's setter
	DSStruct instance = _data[index];
	string temp = Convert.ToString(value);
	if (temp.Length > Constants.MAX_STRING_VALUE_LENGTH)
	{{
		temp = temp.Substring(0, Constants.MAX_STRING_VALUE_LENGTH);
	}}
	instance.v{0} = temp;
	instance._is{0}Set = true;
	_data[index] = instance;
}}


public static byte _v{0}_MaxLength; 
public static void SetMaxLength_{0}(byte length)
{{
	_v{0}_MaxLength = length; 
}}
";


		#endregion

		#region Numeric(all but string) variable stuff
		/// <summary>
		/// Accessors for non-string variables; {1} is the CLR type name, so an Int32 variable calls
		/// Convert.ToInt32. The setter copies the row, changes the field and writes the copy back,
		/// because changing a struct returned by the list indexer would not reach the list.
		/// </summary>
		internal const string NUMERIC_VAR_STUFF = @"
public static object Get_{0}(int index)
{{
	return _data[index].v{0}; 
}}


public static void Set_{0}(int index, object value)
{{
	//TODO: Check whether copy is faster than calling structure's setter
	DSStruct instance = _data[index];
	instance.v{0} =  Convert.To{1}(value);
	_data[index] = instance;
}}
";
		#endregion

		#region All the stuff
		#region DSStruct field stuff 

		/// <summary>
		/// Struct field for a non-string variable; {0}=Age and {1}=Int32 give public Int32 vAge.
		/// </summary>
		internal const string NUMERIC_FIELD = @"
public {1} v{0}; ";

		/// <summary>
		/// Struct members for a string variable: the decoded string, a flag that Set_ stored it,
		/// and a nested struct with one byte field per position. ToString copies those bytes and
		/// cuts at the first zero: with length 5 and bytes 'a','b',0,'c',0 newLength becomes 2 and
		/// the result is "ab"; without a zero every byte is decoded as ASCII.
		/// </summary>
		internal const string STRING_FIELD = @"
public string v{0};
public bool _is{0}Set;
public v{0}_bytes_struct v{0}_bytes;


public struct v{0}_bytes_struct
{{
	{1}

	public override string ToString()
	{{
		byte[] buffer = new byte[] {{ {2} }};
		int newLength = {3};
		for (int i = 0; i < {3}; i++)
		{{
			if (0 == buffer[i])
			{{
				newLength = i;
				break;
			}}
		}}

		return System.Text.ASCIIEncoding.ASCII.GetString(buffer, 0, newLength);
	}}
	
}}";

		/// <summary>
		/// One byte field of the nested bytes struct, numbered by its position.
		/// </summary>
		internal const string STRING_BYTE_FIELD = @"
	public byte b{0};";

		/// <summary>
		/// Used both in the array initializer list of STRING_FIELD and as the field name in
		/// ComposeBytesStruct_IL; position 2 gives b2.
		/// </summary>
		internal const string STRING_BYTE_ENUMERATION = @"b{0}";
		#endregion

		/// <summary>
		/// Variables to compose, in the order their fields and members are defined.
		/// </summary>
		private IList<VarInfo> _vars;
		
		/// <summary>
		/// Builders and types produced during one ComposeContainerStorageType_IL run; each is set
		/// by the step that creates it and read by later steps, so the step order there has to be
		/// kept.
		/// </summary>
		private TypeBuilder _storageTypeBuilder;
		private TypeBuilder _dsStructTypeBuilder;
		/// <summary>
		/// List&lt;DSStruct&gt; built over the created struct; used as the type of _data and in the
		/// IRowWriter and row reader signatures.
		/// </summary>
		private Type _listOfDSStruct;
		private Type _iRowWriter;
		private Type _dsRowReader;
		/// <summary>
		/// The storage type's static _data field; defined in ComposeCommonStorageStuff_IL and
		/// loaded by every per-variable accessor, so the accessors are emitted after it.
		/// </summary>
		private FieldBuilder _dataField;
		/// <summary>
		/// The static _writer field; defined in ComposeStorageWriterStuff_IL, which runs before
		/// ComposeCommonStorageStuff_IL because the emitted WriteToStream loads this field.
		/// </summary>
		private FieldBuilder _iRowWriterField;


		/// <summary>
		/// Module of the dynamic assembly made in the constructor; all types of one composition are
		/// defined in it.
		/// </summary>
		private ModuleBuilder _moduleBuilder;


		/// <summary>
		/// Each template gets a new run-only dynamic assembly in the current domain, so each
		/// composed storage type has its own static row list and writer even though the assembly
		/// name repeats; the true argument asks the module to emit symbol information.
		/// </summary>
		internal StorageTemplate(IList<VarInfo> vars)
		{
			_vars = vars;
			AssemblyName name = new AssemblyName();
			name.Name = "ContainerStorageAssembly";
			AssemblyBuilder assemb = Thread.GetDomain().DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
			_moduleBuilder = assemb.DefineDynamicModule("StorageModule", true);
		}


		/// <summary>
		/// Turns the name-keyed variable map and field types into an ordered VarInfo list through
		/// ContainerTypeBuilder.PrepareVarList and composes the storage type from it.
		/// </summary>
		public static Type ComposeContainerStorageType_IL(Dictionary<string, ContainerVarInfo> nameVars,
				Dictionary<string, Type> fields)
		{
			List<VarInfo> vars = ContainerTypeBuilder.PrepareVarList(nameVars, fields);
			return ComposeContainerStorageType_IL(vars.ToArray());
		}


		/// <summary>
		/// Builds the row struct, the row-writer interface, the row reader, the storage class and
		/// the row writer, and returns the created storage type with its writer already registered.
		/// </summary>
		internal Type ComposeContainerStorageType_IL()
		{
			// Deriving from ValueType makes the emitted row type a struct.
			_dsStructTypeBuilder = _moduleBuilder.DefineType(STRUCT_NAME, TypeAttributes.Public);
			_dsStructTypeBuilder.SetParent(typeof(ValueType));

			// Maps each struct field name to the VariableType that ReverseVarTypes gives for its
			// CLR type; the row writer composer receives this map.
			Dictionary<string, VariableType> vars = new Dictionary<string, VariableType>();
			foreach (VarInfo var in _vars)
			{
				vars["v" + var.VarName] = VariableTypeHelper.ReverseVarTypes[var.VarType];
				// A string variable needs its nested bytes struct created before the row struct,
				// since a row field has that type; other variables get a single field of their own
				// type.
				if (VariableType.String == VariableTypeHelper.ReverseVarTypes[var.VarType])
				{
					Type bytesStruct = ComposeBytesStruct_IL(var);
					ComposeDSStructStringField_IL(var, bytesStruct);
				}
				else
				{
					_dsStructTypeBuilder.DefineField(String.Format("v{0}", var.VarName), var.VarType, FieldAttributes.Public);
				}
			}
			// The struct has to be created here, before MakeGenericType and before the row reader
			// and writer interface, which need a finished type.
			Type dsStructType = _dsStructTypeBuilder.CreateType();

			_listOfDSStruct = typeof(List<>).MakeGenericType(dsStructType);

			// The interface's method takes List<DSStruct>, so it is built after _listOfDSStruct.
			_iRowWriter = ComposeIRowWriter_IL();
			_dsRowReader = RowReaderTemplate.ComposeRowReader_IL(_moduleBuilder, dsStructType, _vars);

			_storageTypeBuilder = _moduleBuilder.DefineType(CLASS_NAME, TypeAttributes.Public);

			// SetWriter and _writer are defined before the common members because WriteToStream
			// emits a load of _writer.
			MethodBuilder registerInStorage = ComposeStorageWriterStuff_IL();
			// The row writer composer receives SetWriter so its RegisterInStorage method can hand
			// a writer instance to the storage class.
			RowWriterTemplate writerComposer = new RowWriterTemplate(_moduleBuilder, _iRowWriter);
			writerComposer.ComposeRegisterInStorateMethod_IL(registerInStorage);
			ComposeCommonStorageStuff_IL();

			// Per-variable members load _data, which ComposeCommonStorageStuff_IL has just
			// defined.
			foreach (VarInfo var in _vars)
			{
				ComposeStorageCommonVarStuff_IL(var);
				if (VariableType.String == VariableTypeHelper.ReverseVarTypes[var.VarType])
				{
					ComposeStorageStringSetterField_IL(var);
				}
				else
				{
					ComposeStorageNumericFieldAndStuff_IL(var);
				}
			}

			Type storageType = _storageTypeBuilder.CreateType();

			// The writer's WriteToStream is composed only once the storage type exists; invoking
			// its static RegisterInStorage then fills _writer, which the storage's WriteToStream
			// calls for every row.
			writerComposer.ComposeWriteToStreamMethod_IL(storageType, _dsStructTypeBuilder, _listOfDSStruct, vars);
			Type writerType = writerComposer.CreateType();
			MethodInfo writerMethodInfo = writerType.GetMethod("RegisterInStorage");
			writerMethodInfo.Invoke(null, null);

			return storageType;
		}


		/// <summary>
		/// Emits the IStorage plumbing: the static _data list, both constructors, the StructData,
		/// Data, StructureType, StorageType and Capacity properties, both ReadFromStream overloads,
		/// WriteToStream, InternalBulkAddRows and AddRow. FamANDAssem | Family combine to the
		/// Public access flag.
		/// </summary>
		private void ComposeCommonStorageStuff_IL()
		{
			_storageTypeBuilder.AddInterfaceImplementation(typeof(IStorage));

			// Static, so every instance of the composed type reads and writes the same rows.
			_dataField = _storageTypeBuilder.DefineField("_data", _listOfDSStruct, FieldAttributes.Private | FieldAttributes.Static);

			// Parameterless constructor: runs the object constructor, then replaces the shared
			// _data with a new empty list.
			ConstructorBuilder ctor = _storageTypeBuilder.DefineConstructor(
				MethodAttributes.Public,
				CallingConventions.Standard,
				new Type[0]);
			ILGenerator generator = ctor.GetILGenerator();
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt, typeof (object).GetConstructor(new Type[0]));
			generator.Emit(OpCodes.Newobj, _listOfDSStruct.GetConstructor(new Type[0]));
			generator.Emit(OpCodes.Stsfld, _dataField);
			generator.Emit(OpCodes.Ret);

			// Capacity constructor: argument 1 is passed to the List constructor, and the
			// resulting list again replaces the shared _data.
			ctor = _storageTypeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.HasThis, new Type[] {typeof(int)});
			generator = ctor.GetILGenerator();
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt, typeof(object).GetConstructor(new Type[0]));
			generator.Emit(OpCodes.Ldarg_1);
			generator.Emit(OpCodes.Newobj,
				_listOfDSStruct.GetConstructor(new Type[] { typeof(int) }));
			generator.Emit(OpCodes.Stsfld, _dataField);
			generator.Emit(OpCodes.Ret);

			PropertyBuilder property = _storageTypeBuilder.DefineProperty("StructData", PropertyAttributes.None,
				_listOfDSStruct, null);
			// Static getter that returns the typed list itself.
			MethodBuilder getter = _storageTypeBuilder.DefineMethod("get_StructData",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				_listOfDSStruct, null);
			property.SetGetMethod(getter);
			generator = getter.GetILGenerator();
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ret);

			property = _storageTypeBuilder.DefineProperty("Data", PropertyAttributes.None,
				typeof(IList), null);
			getter = _storageTypeBuilder.DefineMethod("get_Data",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
				typeof(IList), null);
			property.SetGetMethod(getter);
			generator = getter.GetILGenerator();
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ret);
			// Stores the passed list into the shared static field.
			MethodBuilder setter = _storageTypeBuilder.DefineMethod("set_Data",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
				typeof(void), new Type[] {typeof(IList)});
			property.SetSetMethod(setter);
			generator = setter.GetILGenerator();
			generator.Emit(OpCodes.Ldarg_1);
			generator.Emit(OpCodes.Castclass, typeof(System.Collections.IList));			
			generator.Emit(OpCodes.Stsfld, _dataField);
			generator.Emit(OpCodes.Ret);

			property = _storageTypeBuilder.DefineProperty("StructureType", PropertyAttributes.None, typeof(Type), null);
			getter = _storageTypeBuilder.DefineMethod("get_StructureType",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
				typeof(Type), null);
			property.SetGetMethod(getter);
			generator = getter.GetILGenerator();
			// ldtoken on the builder resolves to the created struct type when the getter runs, and
			// GetTypeFromHandle turns the handle into a Type.
			generator.Emit(OpCodes.Ldtoken, _dsStructTypeBuilder);
			generator.Emit(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle", new Type[] { typeof(RuntimeTypeHandle) }));
			generator.Emit(OpCodes.Ret);

			property = _storageTypeBuilder.DefineProperty("StorageType", PropertyAttributes.None, typeof(Type), null);
			getter = _storageTypeBuilder.DefineMethod("get_StorageType",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
				typeof(Type), null);
			property.SetGetMethod(getter);
			generator = getter.GetILGenerator();
			generator.Emit(OpCodes.Ldtoken, _storageTypeBuilder);
			generator.Emit(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle", new Type[] { typeof(RuntimeTypeHandle) }));
			generator.Emit(OpCodes.Ret);

			property = _storageTypeBuilder.DefineProperty("Capacity", PropertyAttributes.None, typeof(int), null);
			getter = _storageTypeBuilder.DefineMethod("get_Capacity",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
				typeof(int), null);
			property.SetGetMethod(getter);
			generator = getter.GetILGenerator();
			generator.Emit(OpCodes.Ldsfld, _dataField);
			// Reports the list's allocated capacity, not its row count.
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("get_Capacity"));
			generator.Emit(OpCodes.Ret);


			MethodBuilder readFromStreamWRowCount;

			//ReadFromStream
			{
				// Full overload; arguments are 1 reader, 2 rowCount, 3 rowLength and 4 the
				// progress callback, with 0 being this.
				readFromStreamWRowCount = _storageTypeBuilder.DefineMethod("ReadFromStream",
					MethodAttributes.Public | MethodAttributes.Virtual,
					typeof(bool),
					new Type[] { typeof(BinaryReader), typeof(int), typeof(int), typeof(PercentCompletedDelegate) });
				generator = readFromStreamWRowCount.GetILGenerator();

				Label loopComparison = generator.DefineLabel();
				Label loopStart = generator.DefineLabel();
				Label skipLabel = generator.DefineLabel();
				Label endLabel = generator.DefineLabel();

				generator.DeclareLocal(typeof(byte[])); // var 0

				// counter = new ProgressCounter(rowCount, onPercentCompleted)
				generator.DeclareLocal(typeof(ProgressCounter)); // Var 1
				// The counter is built from rowCount and the callback; the short overload passes a
				// null callback.
				generator.Emit(OpCodes.Ldarg_2);
				generator.Emit(OpCodes.Ldarg_S, (byte)4); // 4 - actuall OnPercentCompleted
				generator.Emit(OpCodes.Newobj,
					typeof (ProgressCounter).GetConstructor(new Type[] {typeof (int), typeof(PercentCompletedDelegate)}));
				generator.Emit(OpCodes.Stloc_1);

				// _data.Capacity = rowCount;
				generator.Emit(OpCodes.Ldsfld, _dataField);
				// Pre-sizing the list to rowCount avoids regrowth while rows are added; List
				// throws if the new capacity is below the current count.
				generator.Emit(OpCodes.Ldarg_2);
				generator.Emit(OpCodes.Callvirt,
					_listOfDSStruct.GetMethod("set_Capacity"));


				generator.DeclareLocal(typeof(int)); // var 2
				generator.Emit(OpCodes.Ldc_I4_0);
				generator.Emit(OpCodes.Stloc_2);

				// The test runs first, so a rowCount of 0 or less reads nothing and goes straight
				// to ReportEnd.
				generator.Emit(OpCodes.Br_S, loopComparison);

				generator.MarkLabel(loopStart);
				generator.Emit(OpCodes.Ldarg_1);
				generator.Emit(OpCodes.Ldarg_3);
				generator.Emit(OpCodes.Callvirt,
					typeof(BinaryReader).GetMethod("ReadBytes", new Type[] { typeof(int) }));
				generator.Emit(OpCodes.Stloc_0);


				// A read shorter than rowLength means the stream ran out; the loop ends and
				// ReportEnd still decides the result. E.g. rowCount 10 over a stream holding 7
				// full rows and part of an eighth processes 7 rows.
				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Ldlen);
				generator.Emit(OpCodes.Conv_I4);
				generator.Emit(OpCodes.Ldarg_3);
				generator.Emit(OpCodes.Blt_S, endLabel);

				// if (!counter.ReportIncrement(i))
				// return false;
				generator.Emit(OpCodes.Ldloc_1);
				generator.Emit(OpCodes.Ldloc_2); //i
				generator.Emit(OpCodes.Callvirt,
					typeof(ProgressCounter).GetMethod("ReportIncrement", new Type[] { typeof(int) }));
				// ReportIncrement returning false makes the method return false at once, skipping
				// ReportEnd; whatever ReadFromBytes already added stays in _data.
				generator.Emit(OpCodes.Brtrue_S, skipLabel);

				generator.Emit(OpCodes.Ldc_I4_0);
				generator.Emit(OpCodes.Ret);
				// return false;

				generator.MarkLabel(skipLabel);

				// The generated row reader receives the shared list and the bytes of one row.
				generator.Emit(OpCodes.Ldsfld, _dataField);
				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Call,
					_dsRowReader.GetMethod("ReadFromBytes",
					new Type[] { _listOfDSStruct, typeof(byte[]) }));

				generator.Emit(OpCodes.Ldloc_2);
				generator.Emit(OpCodes.Ldc_I4_1);
				generator.Emit(OpCodes.Add);
				generator.Emit(OpCodes.Stloc_2);

				generator.MarkLabel(loopComparison);

				generator.Emit(OpCodes.Ldloc_2);
				generator.Emit(OpCodes.Ldarg_2);
				generator.Emit(OpCodes.Blt_S, loopStart);

				generator.MarkLabel(endLabel);

				// After a completed or short read, the result is whatever ReportEnd returns.
				generator.Emit(OpCodes.Ldloc_1);
				generator.Emit(OpCodes.Callvirt,
					typeof(DSContainer.Calculators.ProgressCounter).GetMethod("ReportEnd"));
				generator.Emit(OpCodes.Ret);
			}


			{
				// Short overload forwards to the full one with a null callback.
				MethodBuilder readFromStream = _storageTypeBuilder.DefineMethod("ReadFromStream",
					MethodAttributes.Public | MethodAttributes.Virtual,
					typeof(bool),
					new Type[] { typeof(BinaryReader), typeof(int), typeof(int)});
				generator = readFromStream.GetILGenerator();

				generator.Emit(OpCodes.Ldarg_0);
				generator.Emit(OpCodes.Ldarg_1); 
				generator.Emit(OpCodes.Ldarg_2);
				generator.Emit(OpCodes.Ldarg_3);
				generator.Emit(OpCodes.Ldnull); 
				generator.Emit(OpCodes.Callvirt, readFromStreamWRowCount);
				generator.Emit(OpCodes.Ret);
			}


			//WriteToStream
			{
				// Calls the registered writer once per row index from 0 to Count - 1, reading
				// Count again at each test.
				MethodBuilder writeToStream = _storageTypeBuilder.DefineMethod("WriteToStream",
					MethodAttributes.Public | MethodAttributes.Virtual,
					typeof(void),
					new Type[] { typeof(Saver), typeof(BinaryWriter) });
				generator = writeToStream.GetILGenerator();

				Label loopComparison = generator.DefineLabel();
				Label skipLabel = generator.DefineLabel();

				generator.DeclareLocal(typeof(int)); // var 0
				generator.Emit(OpCodes.Ldc_I4_0);
				generator.Emit(OpCodes.Stloc_0);

				generator.Emit(OpCodes.Br_S, loopComparison);

				generator.MarkLabel(skipLabel);

				// _writer.WriteToStream(saver, writer, _data, i);
				generator.Emit(OpCodes.Ldsfld, _iRowWriterField);
				generator.Emit(OpCodes.Ldarg_1);
				generator.Emit(OpCodes.Ldarg_2);
				generator.Emit(OpCodes.Ldsfld, _dataField);
				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Callvirt,
					_iRowWriter.GetMethod("WriteToStream"));


				// i++
				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Ldc_I4_1);
				generator.Emit(OpCodes.Add);
				generator.Emit(OpCodes.Stloc_0);

				generator.MarkLabel(loopComparison);

				// while (i < _data.Count)
				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Ldsfld, _dataField);
				generator.Emit(OpCodes.Callvirt,
					_listOfDSStruct.GetMethod("get_Count"));
				generator.Emit(OpCodes.Blt_S, skipLabel);

				generator.Emit(OpCodes.Ret);
			}


			{
				// Appends count zero-initialized rows; a count of 0 or less adds none.
				MethodBuilder internalBulkAddRows = _storageTypeBuilder.DefineMethod("InternalBulkAddRows",
					MethodAttributes.Public | MethodAttributes.Virtual,
					typeof(void),
					new Type[] { typeof(int) });
				generator = internalBulkAddRows.GetILGenerator();

				Label loopComparison = generator.DefineLabel();
				Label skipLabel = generator.DefineLabel();

				generator.DeclareLocal(typeof(int)); // var 0
				generator.DeclareLocal(this._dsStructTypeBuilder); // var 1
				generator.Emit(OpCodes.Ldc_I4_0);
				generator.Emit(OpCodes.Stloc_0);

				generator.Emit(OpCodes.Br_S, loopComparison);

				generator.MarkLabel(skipLabel);

				// _data.Add(new DSStruct());
				generator.Emit(OpCodes.Ldsfld, _dataField);
				// initobj zeroes local 1 before each Add, so every new row starts with null
				// strings, false flags, zero bytes and zero numbers.
				generator.Emit(OpCodes.Ldloca_S, (byte) 1);
				generator.Emit(OpCodes.Initobj,
					_dsStructTypeBuilder);
				generator.Emit(OpCodes.Ldloc_1);
				generator.Emit(OpCodes.Callvirt,
					_listOfDSStruct.GetMethod("Add"));

				// i++
				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Ldc_I4_1);
				generator.Emit(OpCodes.Add);
				generator.Emit(OpCodes.Stloc_0);

				generator.MarkLabel(loopComparison);

				generator.Emit(OpCodes.Ldloc_0);
				generator.Emit(OpCodes.Ldarg_1);
				generator.Emit(OpCodes.Blt_S, skipLabel);

				generator.Emit(OpCodes.Ret);
			}


			// Adds one zeroed row and returns its index: 0 on an empty list, 3 when three rows
			// were already there.
			MethodBuilder addRow = _storageTypeBuilder.DefineMethod("AddRow",
					MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
					typeof(int),
					null);
			generator = addRow.GetILGenerator();
			LocalBuilder localV = generator.DeclareLocal(_dsStructTypeBuilder);

			// _data.Add(new DSStruct());
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldloca_S, localV);
			generator.Emit(OpCodes.Initobj, _dsStructTypeBuilder);
			generator.Emit(OpCodes.Ldloc_0);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("Add"));

			// return _data.Count - 1;
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("get_Count"));
			generator.Emit(OpCodes.Ldc_I4_1);
			generator.Emit(OpCodes.Sub);

			generator.Emit(OpCodes.Ret);
		}


		/// <summary>
		/// Defines the static _writer field and the static SetWriter that stores its argument
		/// there; the method is returned for the row writer composer.
		/// </summary>
		private MethodBuilder ComposeStorageWriterStuff_IL()
		{
			_iRowWriterField = _storageTypeBuilder.DefineField("_writer", _iRowWriter,
				FieldAttributes.FamANDAssem | FieldAttributes.Family | FieldAttributes.Static);
			MethodBuilder registerInStorage = _storageTypeBuilder.DefineMethod("SetWriter",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(void), new Type[] { _iRowWriter });

			ILGenerator generator = registerInStorage.GetILGenerator();
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Stsfld, _iRowWriterField);
			generator.Emit(OpCodes.Ret);

			return registerInStorage;
		}


		/// <summary>
		/// ClassSemanticsMask has the same value as the Interface flag, so IRowWriter is an
		/// abstract interface with one abstract WriteToStream taking the saver, the binary writer,
		/// the row list and a row index.
		/// </summary>
		private Type ComposeIRowWriter_IL()
		{
			TypeBuilder rowWriterBuilder = _moduleBuilder.DefineType("IRowWriter",
				TypeAttributes.Public | TypeAttributes.ClassSemanticsMask | TypeAttributes.Abstract);

			rowWriterBuilder.DefineMethod("WriteToStream",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.Abstract,
				typeof(void),
				new Type[] { typeof(Saver), typeof(BinaryWriter), _listOfDSStruct, typeof(int) });

			return rowWriterBuilder.CreateType();
		}


		/// <summary>
		/// Adds the string-only members: GetBytesLength_ with the variable's fixed byte length, the
		/// decoding getter, the truncating setter, and a _v&lt;name&gt;_MaxLength byte slot with
		/// its setter.
		/// </summary>
		private void ComposeStorageStringSetterField_IL(VarInfo var)
		{
			string methodName = String.Format("GetBytesLength_{0}", var.VarName);
			MethodBuilder setBytesLength = _storageTypeBuilder.DefineMethod(methodName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(int), null);
			ILGenerator generator = setBytesLength.GetILGenerator();
			// The length is baked into the IL as a constant, so a 12-byte variable's method
			// returns 12.
			generator.Emit(OpCodes.Ldc_I4, var.VarLength);
			generator.Emit(OpCodes.Ret);


			#region Getter
			Compose_GetStringMethod_IL(var);
			#endregion

			#region Setter
			Compose_SetStringMethod_IL(var);
			#endregion

			string maxLengthFieldName = String.Format("_v{0}_MaxLength", var.VarName);
			FieldBuilder maxLengthField = _storageTypeBuilder.DefineField(maxLengthFieldName, typeof(byte),
				FieldAttributes.FamANDAssem | FieldAttributes.Family | FieldAttributes.Static);
			methodName = String.Format("SetMaxLength_{0}", var.VarName);
			setBytesLength = _storageTypeBuilder.DefineMethod(methodName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(void), new Type[] {typeof(byte)});
			generator = setBytesLength.GetILGenerator();
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Stsfld, maxLengthField);
			generator.Emit(OpCodes.Ret);

		}


		/// <summary>
		/// Emits Set_&lt;name&gt;(index, value): copy the row, convert and truncate the value,
		/// store it, raise the set flag, write the row back.
		/// </summary>
		private void Compose_SetStringMethod_IL(VarInfo var)
		{
			string methodName = String.Format("Set_{0}", var.VarName);
			MethodBuilder setValue = _storageTypeBuilder.DefineMethod(methodName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(void), new Type[] { typeof(int), typeof(object) });

			// Local 0 holds the row copy and local 1 the converted string.
			ILGenerator generator = setValue.GetILGenerator();
			generator.DeclareLocal(_dsStructTypeBuilder);
			generator.DeclareLocal(typeof (string));

			Label end = generator.DefineLabel();


			generator.Emit(OpCodes.Ldsfld, _dataField);
			// Static method, so argument 0 is the row index and argument 1 the value.
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt,
				_listOfDSStruct.GetMethod("get_Item"));
			generator.Emit(OpCodes.Stloc_0);

			generator.Emit(OpCodes.Ldarg_1);
			// Convert.ToString(object) gives an empty string for null, so the length check always
			// has a string to work on.
			generator.Emit(OpCodes.Call, typeof(Convert).GetMethod("ToString", new Type[] { typeof(object) }));
			generator.Emit(OpCodes.Stloc_1);

			// if (value.Length > Constants.MAX_STRING_VALUE_LENGTH) 
			// value = value.Substring(0, Constants.MAX_STRING_VALUE_LENGTH)
			generator.Emit(OpCodes.Ldloc_1); //value
			// A value up to the maximum skips Substring; a longer one keeps its first
			// MAX_STRING_VALUE_LENGTH characters.
			generator.Emit(OpCodes.Callvirt, typeof(string).GetMethod("get_Length"));
			generator.Emit(OpCodes.Ldc_I4, (int)Constants.MAX_STRING_VALUE_LENGTH);
			generator.Emit(OpCodes.Ble, end);
			generator.Emit(OpCodes.Ldloc_1);
			generator.Emit(OpCodes.Ldc_I4_0);
			generator.Emit(OpCodes.Ldc_I4, (int)Constants.MAX_STRING_VALUE_LENGTH);
			generator.Emit(OpCodes.Callvirt, typeof(string).GetMethod("Substring",
				new Type[] { typeof(int), typeof(int) }));
			generator.Emit(OpCodes.Stloc_1);
			generator.MarkLabel(end);



			// Fields are stored through the local's address so the copy itself changes; set_Item
			// then puts the copy back into the list.
			generator.Emit(OpCodes.Ldloca_S, (byte)0);
			generator.Emit(OpCodes.Ldloc_1);
			methodName = String.Format("v{0}", var.VarName);
			generator.Emit(OpCodes.Stfld, _dsStructTypeBuilder.GetField(methodName));

			generator.Emit(OpCodes.Ldloca_S, (byte)0);
			// With the flag raised, Get_ returns the stored string instead of decoding the raw
			// bytes.
			generator.Emit(OpCodes.Ldc_I4_1);
			methodName = String.Format("_is{0}Set", var.VarName);
			generator.Emit(OpCodes.Stfld, _dsStructTypeBuilder.GetField(methodName));

			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Ldloc_0);
			generator.Emit(OpCodes.Callvirt,
				_listOfDSStruct.GetMethod("set_Item"));

			generator.Emit(OpCodes.Ret);
		}


		/// <summary>
		/// Emits Get_&lt;name&gt;(index): returns the cached string; when it is null and the row
		/// was never set through Set_, decodes the bytes struct, caches the text in the row and
		/// returns it.
		/// </summary>
		private void Compose_GetStringMethod_IL(VarInfo var)
		{
			string methodName = String.Format("Get_{0}", var.VarName);
			MethodBuilder getValue = _storageTypeBuilder.DefineMethod(methodName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(string), new Type[] { typeof(int) });

			ILGenerator generator = getValue.GetILGenerator();
			// Locals: 0 the result string, 1 a row copy for write-back, 2 a copy of the bytes
			// struct for the ToString call.
			generator.DeclareLocal(typeof(string)); // Local 0
			generator.DeclareLocal(_dsStructTypeBuilder); // Local 1
			methodName = String.Format("v{0}_bytes", var.VarName);

			FieldInfo bytesField = _dsStructTypeBuilder.GetField(methodName);
			generator.DeclareLocal(bytesField.FieldType); // Local 2

			Label label = generator.DefineLabel();

			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("get_Item"));
			methodName = String.Format("v{0}", var.VarName);
			generator.Emit(OpCodes.Ldfld, _dsStructTypeBuilder.GetField(methodName));
			generator.Emit(OpCodes.Stloc_0);


			generator.Emit(OpCodes.Ldloc_0); // local 0 value(string only) get
			// A non-null cached string jumps straight to the return.
			generator.Emit(OpCodes.Brtrue, label);

			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("get_Item"));
			methodName = String.Format("_is{0}Set", var.VarName);
			generator.Emit(OpCodes.Ldfld, _dsStructTypeBuilder.GetField(methodName));

			// A row whose flag is set returns what Set_ stored and skips decoding.
			generator.Emit(OpCodes.Brtrue, label);


			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("get_Item"));

			generator.Emit(OpCodes.Ldfld, bytesField);
			generator.Emit(OpCodes.Stloc_2);

			// The constrained call on the local's address reaches the bytes struct's own ToString
			// without boxing it.
			generator.Emit(OpCodes.Ldloca_S, (byte)2);
			generator.Emit(OpCodes.Constrained, bytesField.FieldType);
			generator.Emit(OpCodes.Callvirt, typeof(object).GetMethod("ToString"));
			generator.Emit(OpCodes.Stloc_0);


			// The decoded text goes into a fresh row copy that is stored back, so the next call
			// finds a non-null value and skips decoding.
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("get_Item"));
			generator.Emit(OpCodes.Stloc_1); //DSStruct
			generator.Emit(OpCodes.Ldloca_S, (byte)1); // saving addr
			generator.Emit(OpCodes.Ldloc_0);
			methodName = String.Format("v{0}", var.VarName);
			generator.Emit(OpCodes.Stfld, _dsStructTypeBuilder.GetField(methodName));
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Ldloc_1);
			generator.Emit(OpCodes.Callvirt, _listOfDSStruct.GetMethod("set_Item"));

			generator.MarkLabel(label);
			generator.Emit(OpCodes.Ldloc_0); // Local 0

			generator.Emit(OpCodes.Ret);
		}


		/// <summary>
		/// Emits v&lt;name&gt;_bytes_struct: a sequential value type with one public byte field per
		/// position, b0 to b{VarLength-1}, and a ToString that behaves like the one in
		/// STRING_FIELD.
		/// </summary>
		private Type ComposeBytesStruct_IL(VarInfo var)
		{
			TypeBuilder typeBuilder = _moduleBuilder.DefineType(
				String.Format("v{0}_bytes_struct", var.VarName),
				TypeAttributes.Public | TypeAttributes.SequentialLayout | TypeAttributes.Sealed | TypeAttributes.BeforeFieldInit);
			typeBuilder.SetParent(typeof (ValueType));
			FieldInfo[] bytesFields = new FieldInfo[var.VarLength];
			for (int i = 0; i < var.VarLength; i++)
			{
				bytesFields[i] = typeBuilder.DefineField(String.Format(STRING_BYTE_ENUMERATION, i),
					typeof(byte), FieldAttributes.Public);
			}

			// Virtual with the same name and signature as Object.ToString, so it takes that
			// method's slot.
			MethodBuilder bytesStructToStringMethod = typeBuilder.DefineMethod("ToString",
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual,
				typeof(String), new Type[] {  });

			#region Generator
			ILGenerator generator = bytesStructToStringMethod.GetILGenerator();
			LocalBuilder local0 = generator.DeclareLocal(typeof(byte[]));
			LocalBuilder local1 = generator.DeclareLocal(typeof(int));
			LocalBuilder local3 = generator.DeclareLocal(typeof(int));
			LocalBuilder local4 = generator.DeclareLocal(typeof(byte[]));

			// Copies every byte field into a new array; the loop runs at compose time, so the IL
			// holds one store per position.
			generator.Emit(OpCodes.Ldc_I4, var.VarLength);
			generator.Emit(OpCodes.Newarr, typeof(byte));
			generator.Emit(OpCodes.Stloc, local4);

			for (int i = 0; i < var.VarLength; i++)
			{
				generator.Emit(OpCodes.Ldloc, local4);
				generator.Emit(OpCodes.Ldc_I4, i);

				generator.Emit(OpCodes.Ldarg_0);
				generator.Emit(OpCodes.Ldfld, bytesFields[i]);
				generator.Emit(OpCodes.Stelem_I1);
			}
			generator.Emit(OpCodes.Ldloc, local4);
			generator.Emit(OpCodes.Stloc, local0);

			// newLength starts at the full length and drops to the index of the first zero byte,
			// if any.
			generator.Emit(OpCodes.Ldc_I4, var.VarLength);
			generator.Emit(OpCodes.Stloc, local1);


			Label labelA = generator.DefineLabel();
			Label labelB = generator.DefineLabel();
			Label labelC = generator.DefineLabel();
			Label labelD = generator.DefineLabel();

			// Scan loop: labelB tests a byte, labelC advances, labelA checks the bound, labelD
			// decodes. VarLength 4 with bytes 'x',0,'y','z' sets newLength to 1 and returns "x";
			// VarLength 0 returns an empty string.
			generator.Emit(OpCodes.Ldc_I4_0);
			generator.Emit(OpCodes.Stloc, local3);
			generator.Emit(OpCodes.Br_S, labelA);

			generator.MarkLabel(labelB);
			generator.Emit(OpCodes.Ldloc, local0);
			generator.Emit(OpCodes.Ldloc, local3);
			generator.Emit(OpCodes.Ldelem_U1);
			generator.Emit(OpCodes.Brtrue_S, labelC);

			generator.Emit(OpCodes.Ldloc, local3);
			generator.Emit(OpCodes.Stloc, local1);
			generator.Emit(OpCodes.Br_S, labelD);

			generator.MarkLabel(labelC);
			generator.Emit(OpCodes.Ldloc, local3);
			generator.Emit(OpCodes.Ldc_I4_1);
			generator.Emit(OpCodes.Add);
			generator.Emit(OpCodes.Stloc, local3);

			generator.MarkLabel(labelA);
			generator.Emit(OpCodes.Ldloc, local3);
			generator.Emit(OpCodes.Ldc_I4, var.VarLength);
			generator.Emit(OpCodes.Blt_S, labelB);

			generator.MarkLabel(labelD);
			// Decodes bytes 0 to newLength - 1 as ASCII.
			generator.Emit(OpCodes.Call, typeof(System.Text.Encoding).GetMethod("get_ASCII"));
			generator.Emit(OpCodes.Ldloc, local0);

			generator.Emit(OpCodes.Ldc_I4_0);
			generator.Emit(OpCodes.Ldloc, local1);

			generator.Emit(OpCodes.Callvirt, typeof(System.Text.Encoding).GetMethod("GetString",
				new Type[] { typeof(byte[]), typeof(int), typeof(int) }));
			generator.Emit(OpCodes.Ret);
			#endregion

			return typeBuilder.CreateType();
		}


		/// <summary>
		/// Adds a string variable's three row fields: the cached string, the set flag and the bytes
		/// struct; the getter and setter look them up by exactly these names.
		/// </summary>
		private void ComposeDSStructStringField_IL(VarInfo var, Type bytesStruct)
		{
			_dsStructTypeBuilder.DefineField(String.Format("v{0}", var.VarName),
				typeof(string), FieldAttributes.Public);
			_dsStructTypeBuilder.DefineField(String.Format("_is{0}Set", var.VarName),
				typeof(bool), FieldAttributes.Public);

			_dsStructTypeBuilder.DefineField(String.Format("v{0}_bytes", var.VarName),
				bytesStruct, FieldAttributes.Public);
		}


		private void ComposeStorageNumericFieldAndStuff_IL(VarInfo var)
		{
			// get_
			var dsstructField = _dsStructTypeBuilder.GetField(String.Format("v{0}", var.VarName));

			string methodName = String.Format("Get_{0}", var.VarName);
			MethodBuilder getValue = _storageTypeBuilder.DefineMethod(methodName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(Object), new Type[] { typeof(int) });

			ILGenerator generator = getValue.GetILGenerator();
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt,
				_listOfDSStruct.GetMethod("get_Item"));
			generator.Emit(OpCodes.Ldfld, dsstructField);
			generator.Emit(OpCodes.Box, var.VarType);
			generator.Emit(OpCodes.Ret);


			// set_
			methodName = String.Format("Set_{0}", var.VarName);
			MethodBuilder setValue = _storageTypeBuilder.DefineMethod(methodName,
				MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
				typeof(void), new Type[] { typeof(int), typeof(object) });

			generator = setValue.GetILGenerator();
			LocalBuilder local = generator.DeclareLocal(_dsStructTypeBuilder);

			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Callvirt,
				_listOfDSStruct.GetMethod("get_Item"));
			generator.Emit(OpCodes.Stloc_0);
			// The setter declares only this local, so Stloc_0 and Ldloca_S local address the same
			// row copy.
			generator.Emit(OpCodes.Ldloca_S, local);
			generator.Emit(OpCodes.Ldarg_1);
			string convertMethodName = String.Format("To{0}", var.VarType.Name);
			generator.Emit(OpCodes.Call, typeof(Convert).GetMethod(convertMethodName,
				new Type[] { typeof(object) }));
			generator.Emit(OpCodes.Stfld, dsstructField);
			generator.Emit(OpCodes.Ldsfld, _dataField);
			generator.Emit(OpCodes.Ldarg_0);
			generator.Emit(OpCodes.Ldloc_0);
			generator.Emit(OpCodes.Callvirt,
				_listOfDSStruct.GetMethod("set_Item"));
			generator.Emit(OpCodes.Ret);
		}


		/// <summary>
		/// Adds four internal static slots per variable, Label, Format and ValueFormatName as
		/// strings and ValueLabels as Dictionary&lt;int, string&gt;, each with a public static
		/// setter and getter; Age gives _vAge_Label, SetLabel_Age and GetLabel_Age. Private |
		/// FamANDAssem equals the Assembly access flag.
		/// </summary>
		private void ComposeStorageCommonVarStuff_IL(VarInfo var)
		{
			Type genericDictionaryWithParametersType = typeof(Dictionary<,>).MakeGenericType(typeof(
				int), typeof(string));
			Dictionary<string, Type> stuffMap = new Dictionary<string, Type>
				{ 
					{ "Label", typeof(string) }, 
					{"Format", typeof(string) }, 
					{"ValueFormatName", typeof(string) }, 
					{"ValueLabels", genericDictionaryWithParametersType} 
				};
			foreach (var kvp in stuffMap)
			{
				FieldBuilder fieldBuilder = _storageTypeBuilder.DefineField(String.Format("_v{0}_{1}", var.VarName, kvp.Key),
					kvp.Value, FieldAttributes.Private | FieldAttributes.FamANDAssem | FieldAttributes.Static);

				MethodBuilder setMethodBuilder = _storageTypeBuilder.DefineMethod(String.Format("Set{0}_{1}", kvp.Key, var.VarName),
					MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
					typeof (void), new[] {kvp.Value});
				var generator = setMethodBuilder.GetILGenerator();
				generator.Emit(OpCodes.Ldarg_0);
				generator.Emit(OpCodes.Stsfld, fieldBuilder);
				generator.Emit(OpCodes.Ret);


				MethodBuilder getMethodBuilder = _storageTypeBuilder.DefineMethod(String.Format("Get{0}_{1}", kvp.Key, var.VarName),
					MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static,
					kvp.Value, new Type[]{});
				generator = getMethodBuilder.GetILGenerator();
				generator.Emit(OpCodes.Ldsfld, fieldBuilder);
				generator.Emit(OpCodes.Ret);
			}
		}

		#region Backup singular type writer

		/// <summary>
		/// Static entry point for the IL route; each call makes a new template and so a new dynamic
		/// assembly.
		/// </summary>
		public static Type ComposeContainerStorageType_IL(IList<VarInfo> vars)
		{
			StorageTemplate template = new StorageTemplate(vars);
			Type retVal = template.ComposeContainerStorageType_IL();
			return retVal;
		}

		#region Obsolete C# source code

		/// <summary>
		/// Source-text counterpart of the map-based IL entry point; returns the compiled assembly
		/// instead of the storage type.
		/// </summary>
		public static Assembly ComposeContainerStorageType(Dictionary<string, ContainerVarInfo> nameVars,
				Dictionary<string, Type> fields)
		{
			List<VarInfo> vars = ContainerTypeBuilder.PrepareVarList(nameVars, fields);
			return ComposeContainerStorageType(vars.ToArray());
		}


		/// <summary>
		/// Fills the CLASS, COMMON_VAR_STUFF, STRING_* and NUMERIC_* templates per variable, adds
		/// row reader and row writer sources under one shared namespace, compiles the three through
		/// ContainerTypeBuilder, checks the results and initializes the writer before returning the
		/// assembly.
		/// </summary>
		public static Assembly ComposeContainerStorageType(IList<VarInfo> vars)
		{
			#region Compose class text

			// field delaration			
			StringBuilder fieldDeclaration = new StringBuilder();

			// setter methods
			StringBuilder setters = new StringBuilder();

			// The same field-name to VariableType map as in the IL route, passed to the row writer
			// source.
			Dictionary<string, VariableType> varTypes = new Dictionary<string, VariableType>();
			foreach (VarInfo var in vars)
			{
				varTypes["v" + var.VarName] = VariableTypeHelper.ReverseVarTypes[var.VarType];

				setters.AppendFormat(COMMON_VAR_STUFF, var.VarName, var.VarType.Name);
				if (VariableType.String == VariableTypeHelper.ReverseVarTypes[var.VarType])
				{
					fieldDeclaration.Append(ComposeStringField(var));
					setters.Append(ComposeStringSetterField(var));
				}
				else
				{
					fieldDeclaration.AppendFormat(NUMERIC_FIELD, var.VarName, var.VarType.Name);
					setters.AppendFormat(NUMERIC_VAR_STUFF, var.VarName, var.VarType.Name);
				}
			}
			
			// Namespace name mixing the field text's hash with the tick count, so repeated
			// compilations in one process get different namespaces and their type names do not
			// clash.
			string reserved_name = "name" + (Math.Abs(fieldDeclaration.ToString().GetHashCode() + Environment.TickCount));
			string rowReader = RowReaderTemplate.ComposeRowReaderSource(vars, reserved_name);
			string writerName;
			string rowWriter = RowWriterTemplate.ComposeRowWriterSource(varTypes, reserved_name, out writerName);
			string classText = String.Format(CLASS, fieldDeclaration.ToString(), setters.ToString(), reserved_name);
			#endregion


			// compile
			CompilerResults results = ContainerTypeBuilder.Compile(new string[] { classText, rowReader, rowWriter });
			ContainerTypeBuilder.CheckResults(results);
			// The writer is initialized here because the compiled WriteToStream calls the static
			// _writer for every row.
			RowWriterTemplate.InitWriter(results.CompiledAssembly, writerName);

			return results.CompiledAssembly;
		}


		/// <summary>
		/// Fills {0} with the name and {1} with the byte length that GetBytesLength_ returns.
		/// </summary>
		private static string ComposeStringSetterField(VarInfo var)
		{
			return String.Format(STRING_VAR_STUFF, var.VarName, var.VarLength);
		}


		/// <summary>
		/// Builds the byte fields and their comma list for STRING_FIELD; length 3 gives fields b0,
		/// b1 and b2 and the list "b0, b1, b2" used in ToString's array initializer.
		/// </summary>
		private static string ComposeStringField(VarInfo var)
		{
			StringBuilder bytesFields = new StringBuilder();
			StringBuilder enumeration = new StringBuilder();
			for (int i = 0; i < var.VarLength; i++)
			{
				bytesFields.AppendFormat(STRING_BYTE_FIELD, i);
				if (0 != i)
				{
					enumeration.Append(", ");
				}
				enumeration.AppendFormat(STRING_BYTE_ENUMERATION, i);
			}

			string retVal = String.Format(STRING_FIELD, var.VarName, bytesFields.ToString(),
				enumeration.ToString(), var.VarLength);
			return retVal;
		}
		#endregion
		#endregion
		#endregion
	}
}
