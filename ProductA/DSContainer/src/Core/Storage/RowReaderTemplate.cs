/*
 * Builds a reader that turns one row of a byte buffer into a struct and appends it to a list. It
 * can build the reader in two ways: by emitting IL into a dynamic type, or by filling C# source
 * templates. Both ways walk the VarInfo list in order and copy bytes at each variable's Offset
 * into fields. Strings are copied byte by byte into a nested bytes field, Byte values become
 * sbyte, and every other type goes through BitConverter.To<TypeName>. The struct type must expose
 * public fields named v<VarName>, v<VarName>_bytes (with members b0, b1, …) and _is<VarName>Set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Reflection.Emit;

using DSContainer.Core;
using DSContainer.Core.Serialization;
using DSContainer.Core.Variables;

namespace DSContainer.Core.Storage
{
	
    internal class RowReaderTemplate
    {
        internal const string CLASS_NAME = "DSRowReader";
		/// <summary>
		/// {0} receives the concatenated field statements and {1} the namespace; doubled braces are
		/// literal braces for string.Format.
		/// </summary>
		internal const string CLASS = @"
using System;
using System.Collections.Generic;
using System.Text;
using DSContainer.Core;


namespace {1}
{{
public static class DSRowReader
{{
	public static void ReadFromBytes(List<DSStruct> list, byte[] buffer)
	{{
		DSStruct instance;
		{0}
		list.Add(instance);
	}}
}} 
}}
";
		/// <summary>
		/// {1} is the CLR type name, so it selects the BitConverter method; {3} only appears inside
		/// the generated comment.
		/// </summary>
		internal const string NUMERIC_FIELD = @"
		instance.v{0} = BitConverter.To{1}(buffer, {2}); // length: {3}
";
		internal const string BYTE_FIELD = @"
		instance.v{0} = (sbyte)buffer[{2}]; // length: {3} ({1})";

		/// <summary>
		/// {4} receives the per-byte statements, which run before the string is cleared and its
		/// flag is reset.
		/// </summary>
		internal const string STRING_FIELD = @"
		{4}
		instance.v{0} = null;
		instance._is{0}Set = false;";

		/// <summary>
		/// {4} is the byte index, so for offset 8 and i = 2 the generated line copies buffer[8 + 2]
		/// into b2.
		/// </summary>
		internal const string STRING_BYTE_FIELD = @"
		instance.v{0}_bytes.b{4} = buffer[{2} + {4}]; // length: {3} ({1})";
		/// <summary>
		/// Creates a type at runtime with a static method that reads a full row from given list of bytes.
		/// </summary>
		internal static Type ComposeRowReader_IL(ModuleBuilder moduleBuilder, Type dsStructType, IList<VarInfo> vars)
		{
			TypeBuilder typeBuilder = moduleBuilder.DefineType(CLASS_NAME, TypeAttributes.Public);
			ComposeReadFromBytesMethod_IL(typeBuilder, dsStructType, vars);
			// CreateType runs only after the method body has been emitted, so the finished type
			// contains ReadFromBytes.
			return typeBuilder.CreateType();
		}

        private static MethodBuilder ComposeReadFromBytesMethod_IL(TypeBuilder typeBuilder, Type dsStructType, IList<VarInfo> vars)
        {
            // The closed List<dsStructType> type is used both for the parameter and for finding
            // Add.
            Type ListOfDSStructs = typeof(List<>).MakeGenericType(new Type[] { dsStructType });

            MethodBuilder methodBuilder = typeBuilder.DefineMethod("ReadFromBytes",
                MethodAttributes.Static | MethodAttributes.Public,
                typeof(void), new Type[] { ListOfDSStructs, typeof(byte[]) });

            ILGenerator il = methodBuilder.GetILGenerator();

            // This is the only local, so every Ldloca_S 0 and Ldloc_0 below refers to the struct
            // being filled.
            LocalBuilder newStructLocal = il.DeclareLocal(dsStructType);
            
            // Fields
            if (null != vars)
            {
                foreach (VarInfo var in vars)
                {
                    string varName = string.Format("v{0}", var.VarName);

                    switch (VariableTypeHelper.ReverseVarTypes[var.VarType])
                    {
                        case VariableType.String:
                            ComposeStringFieldReader_IL(dsStructType, il, var);
                            break;
                        case VariableType.Byte:
                            // Loading the local's address lets Stfld write into the struct in
                            // place; Conv_I1 then turns an unsigned byte such as 200 into -56.
                            il.Emit(OpCodes.Ldloca_S, (byte)0);
                            il.Emit(OpCodes.Ldarg_1);
                            il.Emit(OpCodes.Ldc_I4, var.Offset);
                            il.Emit(OpCodes.Ldelem_U1);
                            il.Emit(OpCodes.Conv_I1); // cast ubyte to sbyte
                            il.Emit(OpCodes.Stfld, dsStructType.GetField(varName)); // =
                            break;
                        default : //everything else
                            il.Emit(OpCodes.Ldloca_S, (byte)0);
                            il.Emit(OpCodes.Ldarg_1);
                            il.Emit(OpCodes.Ldc_I4, var.Offset);
                            string converterMethod = string.Format("To{0}", var.VarType.Name);
                            il.Emit(OpCodes.Call, typeof(BitConverter).GetMethod(converterMethod, new Type[] { typeof(byte[]), typeof(int) }));
                            il.Emit(OpCodes.Stfld, dsStructType.GetField(varName)); // =
                            break;
                    }
                }

                // The filled struct is pushed by value and added to the list passed as argument 0.
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldloc_0);
                il.Emit(OpCodes.Callvirt, ListOfDSStructs.GetMethod("Add"));

                il.Emit(OpCodes.Ret);
            }

            return methodBuilder;
        }

		private static void ComposeStringFieldReader_IL(Type newStructType, ILGenerator il, VarInfo var)
		{
			string structVarName = string.Format("v{0}", var.VarName);
			FieldInfo structVarField = newStructType.GetField(structVarName);

			string structBytesName = string.Format("v{0}_bytes", var.VarName);
			FieldInfo structBytesField = newStructType.GetField(structBytesName);
			// The nested bytes value is reached with Ldflda, so each byte is stored inside the
			// local rather than into a copy.
			Type bytesType = structBytesField.FieldType; // final class for strings
			for (int i = 0; i < var.VarLength; ++i)
			{
                string structBytesNameElement = string.Concat("b", i.ToString());
								
				il.Emit(OpCodes.Ldloca_S, (byte)0);
				il.Emit(OpCodes.Ldflda, structBytesField);
				il.Emit(OpCodes.Ldarg_1);
				// For Offset 4 and VarLength 3, this reads buffer[4], buffer[5] and buffer[6] into
				// b0, b1 and b2.
				il.Emit(OpCodes.Ldc_I4, var.Offset + i);
				il.Emit(OpCodes.Ldelem_U1);
				il.Emit(OpCodes.Stfld, bytesType.GetField(structBytesNameElement)); 
			}

			// Only the raw bytes are filled; the string field is set to null and its set flag to
			// false.
			il.Emit(OpCodes.Ldloca_S, (byte)0);
			il.Emit(OpCodes.Ldnull);
			il.Emit(OpCodes.Stfld, newStructType.GetField(structVarName)); // v{0} - string

			string boolVarName = string.Format("_is{0}Set", var.VarName);
            il.Emit(OpCodes.Ldloca_S, (byte)0); 
            il.Emit(OpCodes.Ldc_I4_0); 
			il.Emit(OpCodes.Stfld, newStructType.GetField(boolVarName)); // _is{0}Set - bool
		}
		

		/// <summary>
		/// Creates a source for a small class with a static method, that reads data from a byte[] and
		/// returns a list of dsstructs.
		/// </summary>

		public static string ComposeRowReaderSource(IList<VarInfo> vars, string namespaceName)
		{
			// This stays empty when vars is null, so the generated method only declares the
			// instance and adds it.
			String fieldSources = string.Empty;
			if (null != vars)
			{
				StringBuilder all = new StringBuilder();
				foreach(VarInfo var in vars)
				{
					switch (VariableTypeHelper.ReverseVarTypes[var.VarType])
					{
						case VariableType.String:
							all.Append(ComposeStringFieldSetter(var));
							break;
						case VariableType.Byte:
							all.AppendFormat(BYTE_FIELD, var.VarName, var.VarType.Name, var.Offset, var.VarLength);
							break;
						default :
							all.AppendFormat(NUMERIC_FIELD, var.VarName, var.VarType.Name, var.Offset, var.VarLength); 
							break;
					}
				}
				fieldSources = all.ToString();
			}
			
			string classSource = string.Format(CLASS, fieldSources, namespaceName);
			return classSource;
		}

		static string ComposeStringFieldSetter(VarInfo var)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < var.VarLength; ++i)
			{
				sb.AppendFormat(STRING_BYTE_FIELD, var.VarName, var.VarType.Name, var.Offset, var.VarLength, i);
			}

			// The per-byte statements are inserted as {4}, ahead of the null and flag assignments,
			// which is the same order the IL path uses.
			string field = string.Format(STRING_FIELD, var.VarName, var.VarType.Name, var.Offset, var.VarLength, sb.ToString());
			return field;
		}
	}
}
