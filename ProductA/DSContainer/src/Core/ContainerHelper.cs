/*
 * Helpers for reshaping containers and managing their variables, plus a builder that compiles
 * generated storage types. CalculateTypeFieldInfo reflects over a storage structure to map each
 * variable name to its ContainerVarInfo. CreateCommonFieldMap compares two such maps to split
 * variables into ones whose field types match and ones that conflict, and CopyToNewRow then moves
 * values row by row between the old and new maps. Name validation, unique-name generation and
 * error descriptors support these operations. ContainerTypeBuilder keeps a static session folder
 * that SetSessionFolder must set before any Compile call, because the temp folder path is built
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;
using System.IO;
using VelnoTro.Core.Utils;
using DSContainer.Core.Interfaces;
using DSContainer.Core.Serialization;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using PercentCompletedDelegate = DSContainer.Core.Storage.PercentCompletedDelegate;

namespace DSContainer.Core
{
    public static class ContainerHelper
    {
        #region fields

        private const string CONTAINER_SECTION = "Container";
        /// <summary>
        /// Accepts names that start with a letter or underscore, followed by letters, digits or
        /// underscores only, so "_x1" matches and "1x" or "a-b" do not.
        /// </summary>
        private static Regex reVarName = new Regex(@"^([a-zA-Z_][a-zA-Z\d_]*)$", RegexOptions.Compiled);
        #endregion

        #region common fields infrastructure

        /// <summary>
        /// Walks the smaller of the two maps and looks each name up in both. A name whose two
        /// fields have the same FieldType goes into the common outputs. One whose types differ is
        /// returned as a conflict, and one with a null field on either side appears in no list.
        /// </summary>
        internal static string[] CreateCommonFieldMap(Dictionary<string, ContainerVarInfo> oldNameVars, Dictionary<string, ContainerVarInfo> newNameVars, out string[] commonVarNames, out string[] commonFieldNames)
        {
            var shortestDictionary = oldNameVars.Count < newNameVars.Count ? oldNameVars : newNameVars;
            var commonNamesList = new List<string>();
            var commonFieldNamesList = new List<string>();
            var conflictFieldsList = new List<string>();
            foreach (var nameVar in shortestDictionary)
            {
                var varName = nameVar.Key;
                var oldVarField = oldNameVars[varName].Field;
                var newVarField = newNameVars[varName].Field;
                var fieldName = oldVarField.Name;
                if (oldVarField != null && null != newVarField)
                {
                    var oldType = oldVarField.FieldType;
                    var newType = newVarField.FieldType;
                    if (oldType == newType)
                    {
                        commonNamesList.Add(varName);
                        commonFieldNamesList.Add(fieldName);
                    }
                    else
                    {
                        conflictFieldsList.Add(varName);
                    }
                }
            }
            commonVarNames = commonNamesList.ToArray();
            commonFieldNames = commonFieldNamesList.ToArray();
            return conflictFieldsList.ToArray();
        }

        /// <summary>
        /// Strips the single leading "v" from a storage field name, so "vAge" gives "Age"; a name
        /// without that prefix, such as "count", gives null and the field is not treated as a
        /// variable.
        /// </summary>
        internal static string ResolveVarName(string fieldName)
        {
            if (!fieldName.StartsWith("v"))
            {
                return null;
            }
            else return fieldName.Remove(0, "v".Length);
        }

        internal static Dictionary<string, ContainerVarInfo> CalculateTypeFieldInfo(Type storageType, Type structureType)
        {
            var fieldInfos = new Dictionary<string, ContainerVarInfo>();
            FieldInfo[] fields = structureType.GetFields();
            MethodInfo[] methodInfos = storageType.GetMethods();
            var methodInfoDict = new Dictionary<string, MethodInfo>();
            // Methods are keyed by name only, so among overloads sharing a name the one that
            // GetMethods lists last is the one kept.
            foreach (var methodInfo in methodInfos)
            {
                methodInfoDict[methodInfo.Name] = methodInfo;
            }

            // A field is skipped when its type is not a container variable type, when its name
            // lacks the "v" prefix, or when ContainerVarInfo.Create returns null; only the
            // remaining fields end up in the map.
            for (int i = 0; i < fields.Length; i++)
            {
                bool fieldTypeIsContainerVarType = VariableTypeHelper.ReverseVarTypes.ContainsKey(fields[i].FieldType);
                if (!fieldTypeIsContainerVarType)
                {
                    continue;
                }

                string varName = ResolveVarName(fields[i].Name);
                if (null == varName)
                {
                    continue;
                }
                var varInfo = ContainerVarInfo.Create(fields[i], varName, methodInfoDict);
                if (null == varInfo)
                {
                    continue;
                }

                fieldInfos[varName] = varInfo;
            }
            return fieldInfos;
        }

        private static FieldInfo FindField(FieldInfo[] fields, string name)
        {
            foreach (var info in fields)
            {
                if (name == info.Name) return info;
            }
            return null;
        }

        /// <summary>
        /// Copies the value at the same row index from each named old variable to its new
        /// counterpart, so the names should come from the common list where both sides exist with
        /// matching types.
        /// </summary>
        internal static void CopyToNewRow(string[] names, int index, Dictionary<string, ContainerVarInfo> oldNameVars, Dictionary<string, ContainerVarInfo> newNameVars)
        {
            foreach (var name in names)
            {
                newNameVars[name].SetValue(index, oldNameVars[name].GetValue(index));
            }
        }
        #endregion

        #region exceptions infrastructure

        /// <summary>
        /// Checks run in order: present, at most 32 characters, matching the identifier pattern,
        /// then not blacklisted. The first failure decides which message key is used.
        /// </summary>
        internal static void CheckNameValidity(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw Container.CreateException<ArgumentOutOfRangeException>("VarNameShouldBeProvided");
            }
            if (name.Length > 32)
            {
                throw Container.CreateException<ArgumentOutOfRangeException>("VarNameIsLimited", 32);
            }
            if (!reVarName.IsMatch(name))
            {
                throw Container.CreateException<ArgumentOutOfRangeException>("InvalidVarName");
            }
            if (StataVariablesBlacklist.IsBlacklisted(name))
            {
                throw Container.CreateException<ArgumentOutOfRangeException>("BlacklistedVarName", name);
            }
        }

        internal static T CreateException<T>(string section, string messageKey, params object[] args) where T : Exception, new()
        {
            var exception = new T();
            exception.Data["ErrorDescriptor"] = CreateErrorDescriptor(section, messageKey, args);
            throw exception;
        }

        /// <summary>
        /// An empty or null section falls back to "Container". Each argument becomes a string
        /// through Convert.ToString, so the descriptor holds only text; a null args array leaves
        /// the argument list null.
        /// </summary>
        internal static ErrorDescriptor CreateErrorDescriptor(string section, string messageKey, params object[] args)
        {
            if (String.IsNullOrEmpty(section))
            {
                section = CONTAINER_SECTION;
            }
            string[] arglist = null;
            if (null != args)
            {
                arglist = new string[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    arglist[i] = Convert.ToString(args[i]);
                }
            }
            var descriptor = new ErrorDescriptor(messageKey, arglist) {Section = section};
            return descriptor;
        }

        /// <summary>
        /// Truncates the base to 22 characters, leaving 10 for a numeric suffix within the
        /// 32-character limit. Suffixes are tried from 0 upward: if "income" exists the result is
        /// "income0", and if that exists too it is "income1". With no initial name, the container's
        /// first variable name is used as the base.
        /// </summary>
        internal static string GenerateUniqueName(IVarContainer container, string initialName)
        {
            if (container == null || 0 == container.VarCount)
            {
                throw new ArgumentException("container");
            }
            var name = String.IsNullOrEmpty(initialName) ? container.VarNames[0] : initialName;
            var count = 0;
            var reserve = 10;
            if (name.Length > 32 - reserve)
            {
                name = name.Substring(0, 32 - reserve);
            }
            var baseName = name;
            while (container.DoesVarExist(name))
            {
                name = baseName + count;
                ++count;
            }
            return name;
        }

        public static Container CreateContainerFromVarInfos(IList<VarInfo> varInfos)
        {
            var header = new HeaderInfo();
            header.VarInfos = varInfos;

            // Emits a storage type laid out from the variable descriptions and creates it with 0
            // as its constructor argument, so the new container starts from that storage plus the
            // given header.
            var structureType = StorageTemplate.ComposeContainerStorageType_IL(header.VarInfos);
            var storage = (IStorage)Activator.CreateInstance(structureType, 0);

            var container = new Container(storage, header);
            return container;
        }

        #endregion

        /// <summary>
        /// Reads the label and index of the target name before dropping it, so the renamed variable
        /// takes over the dropped one's label and position. If the drop fails, the method returns
        /// false without renaming anything.
        /// </summary>
        public static bool ReplaceVariable(Container container, string oldVarName, string newVarName)
        {
            var label = container.GetVarLabel(newVarName);
            var index = container.GetVarIndex(newVarName);
            if (!container.DropVariable(newVarName))
            {
                return false;
            }
            container.RenameVariable(oldVarName, newVarName);
            container.SetVarLabel(newVarName, label);
            container.SetVarIndex(newVarName, index);
            return true;
        }

        /// <summary>
        /// Clears the progress handler so that the drop reports no progress. The finally block puts
        /// the handler back even if DropVariable throws.
        /// </summary>
        public static void TryQuietDropVariable(Container container, string tempVarName)
        {
            if (container.DoesVarExist(tempVarName))
            {
                var handler = container.ProgressHandler;
                try
                {
                    container.ProgressHandler = null;
                    container.DropVariable(tempVarName);
                }
                finally
                {
                    container.ProgressHandler = handler;
                }
            }
        }
    }
}

namespace DSContainer.Core.Storage
{
    public class ContainerTypeBuilder
    {
        /// <summary>
        /// Shared by all callers in the process; Path.Combine in TempFolder fails while this is
        /// still null.
        /// </summary>
        private static string _sessionFolder;

        public static void SetSessionFolder(string folder)
        {
            _sessionFolder = folder;
        }

        internal static CompilerResults Compile(params string[] sources)
        {
            return Compile(new Assembly[0], sources);
        }

        private static string TempFolder
        {
            get { return Path.Combine(_sessionFolder, @"ContainerTypeBuilder_temp\");}
        }

        /// <summary>
        /// Always references the executing assembly in addition to the given ones, so generated
        /// sources can use this library's types. The assembly is written to disk instead of being
        /// kept in memory, and its temp files go to a folder under the session folder that is
        /// created on demand; passing false to TempFileCollection means those files are not kept.
        /// </summary>
        internal static CompilerResults Compile(Assembly[] references, params string[] sources)
        {
            var codeCompiler = new Microsoft.CSharp.CSharpCodeProvider();
            var fullReferences = new List<string>();
            foreach (var reference in references)
            {
                fullReferences.Add(reference.Location);
            }
            fullReferences.Add(Assembly.GetExecutingAssembly().Location);
            var compilerParams = new CompilerParameters(fullReferences.ToArray());
            compilerParams.GenerateInMemory = false;
            Directory.CreateDirectory(TempFolder);
            compilerParams.TempFiles = new TempFileCollection(TempFolder, false);
            return codeCompiler.CompileAssemblyFromSource(compilerParams, sources);
        }

        /// <summary>
        /// String variables take their byte length from the variable's GetStringBytesLength
        /// delegate when the name is known and the delegate is set, otherwise 0. Every other type
        /// uses its fixed size from TypeSizes.
        /// </summary>
        internal static List<VarInfo> PrepareVarList(Dictionary<string, ContainerVarInfo>  nameVars, Dictionary<string, Type> fields)
        {
            var varInfos = new List<VarInfo>();
            int varLen;
            foreach (var field in fields)
            {
                if(VariableType.String == VariableTypeHelper.ReverseVarTypes[field.Value])
                {
                    if( nameVars.ContainsKey(field.Key) && null != nameVars[field.Key].GetStringBytesLength)
                    {
                        varLen = nameVars[field.Key].GetStringBytesLength();
                    }
                    else
                    {
                        varLen = 0;
                    }
                }
                else
                {
                    varLen = VariableTypeHelper.TypeSizes[field.Value];
                }
                varInfos.Add(new VarInfo(varLen, 0, field.Value, field.Key));
            }
            return varInfos;
        }

        /// <summary>
        /// Keys the result by the storage field name, for example "vAge", and not by the variable
        /// name, with the variable type resolved from the field's CLR type.
        /// </summary>
        internal static Dictionary<string, VariableType> ComposeFieldNameTypes(Dictionary<string, ContainerVarInfo> nameVars)
        {
            Dictionary<string, VariableType> fields = new Dictionary<string, VariableType>();
            foreach (var nameVar in nameVars)
            {
                fields[nameVar.Value.Field.Name] = VariableTypeHelper.ReverseVarTypes[nameVar.Value.Field.FieldType];
            }
            return fields;
        }

        /// <summary>
        /// Only the first compiler error's text is carried into the thrown exception; warnings
        /// alone do not throw.
        /// </summary>
        internal static void CheckResults(CompilerResults results)
        {
            if (results.Errors.HasErrors)
            {
                throw new Exception(results.Errors[0].ErrorText);
            }
        }
    }
}
