/*
 * Binds one reflected field to the accessor methods generated for it. The static Create looks up a
 * fixed set of methods, each named by a prefix plus the field name, in a caller-supplied table.
 * The constructor then turns each found method into a typed delegate. Callers read and write the
 * field's value, label, format, value-format name and value labels through these delegates. Every
 * delegate property has a private setter, so none can be replaced from outside once Create
 * returns.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using DSContainer;
using DSContainer.Variables;

namespace DSContainer.Core
{
	public class ContainerVarInfo
	{
		#region IIncapsulated/Encapsulated

		#region Field

		private FieldInfo field;

		public FieldInfo Field
		{
			get { return field; }
			private set { field = value; }
		}

		#endregion

		#region GetValue

		private Getter getValue;

		public Getter GetValue
		{
			get { return getValue; }
			private set { getValue = value; }
		}

		#endregion

		#region SetValue

		private Setter setValue;

		public Setter SetValue
		{
			get { return setValue; }
			private set { setValue = value; }
		}

		#endregion

		#region SetLabel

		private StringSetter setLabel;

		public StringSetter SetLabel
		{
			get { return setLabel; }
			private set { setLabel = value; }
		}

		#endregion

		#region GetLabel

		private StringGetter getLabel;

		public StringGetter GetLabel
		{
			get { return getLabel; }
			private set { getLabel = value; }
		}

		#endregion

		#region SetFormat

		private StringSetter setFormat;

		public StringSetter SetFormat
		{
			get { return setFormat; }
			private set { setFormat = value; }
		}

		#endregion

		#region GetFormat

		private StringGetter getFormat;

		public StringGetter GetFormat
		{
			get { return getFormat; }
			private set { getFormat = value; }
		}

		#endregion

		#region SetValueFormatName

		private StringSetter setValueFormatName;

		public StringSetter SetValueFormatName
		{
			get { return setValueFormatName; }
			private set { setValueFormatName = value; }
		}

		#endregion

		#region GetValueFormatName

		private StringGetter getValueFormatName;

		public StringGetter GetValueFormatName
		{
			get { return getValueFormatName; }
			private set { getValueFormatName = value; }
		}

		#endregion

		#region SetValueLabels

		private ValueLabelsSetter setValueLabels;

		public ValueLabelsSetter SetValueLabels
		{
			get { return setValueLabels; }
			private set { setValueLabels = value; }
		}

		#endregion

		#region GetValueLabels

		private ValueLabelsGetter getValueLabels;

		public ValueLabelsGetter GetValueLabels
		{
			get { return getValueLabels; }
			private set { getValueLabels = value; }
		}

		#endregion

		#region GetStringBytesLength

		/// <summary>
		/// Optional accessor: Create sets it only when the table holds a "GetBytesLength_" method
		/// for the field; otherwise it stays null.
		/// </summary>
		private IntGetter getStringBytesLength;

		public IntGetter GetStringBytesLength
		{
			get { return getStringBytesLength; }
			private set { getStringBytesLength = value; }
		}

		#endregion

		#region IsLabelChanged

		/// <summary>
		/// Starts false and nothing in this class changes it; only code in the same assembly can
		/// set it, through the internal setter.
		/// </summary>
		private bool isLabelChanged = false;

		internal bool IsLabelChanged
		{
			get { return isLabelChanged; }
			set { isLabelChanged = value; }
		}

		#endregion


		#endregion

		#region Constructors

		#region Create(FieldInfo field, string fieldName, Dictionary<string, MethodInfo> methodTable)

		/// <summary>
		/// Extracts information about fields
		/// </summary>
		/// <param name="field">Field description</param>
		/// <param name="fieldName">FieldName</param>
		/// <param name="methodTable"></param>
		/// <returns></returns>
		public static ContainerVarInfo Create(FieldInfo field, string fieldName, Dictionary<string, MethodInfo> methodTable)
		{
			// All ten prefixes must resolve for the field. For fieldName "age" the keys looked up
			// are "Set_age", "Get_age" and so on through "GetValueLabels_age".
			string[] methodNames = { "Set_", "Get_", "SetLabel_", "GetLabel_", "SetFormat_", "GetFormat_", "SetValueFormatName_", "GetValueFormatName_", "SetValueLabels_", "GetValueLabels_" };
			Dictionary<string, MethodInfo> temp = new Dictionary<string, MethodInfo>();

			MethodInfo methodInfo;

			foreach (string method in methodNames)
			{
				// The first missing method abandons the field and returns null rather than a
				// partly bound object.
				if (!methodTable.TryGetValue(method + fieldName, out methodInfo))
				{
					return null;
				}

				// The partial table is keyed by the bare prefix, because the constructor indexes
				// it that way.
				temp[method] = methodInfo;
			}

			ContainerVarInfo res = new ContainerVarInfo(field, temp);

			// This lookup happens after construction because the constructor reads only the ten
			// required keys; a missing byte-length method is not an error.
			if (methodTable.TryGetValue("GetBytesLength_" + fieldName, out methodInfo))
			{
				res.GetStringBytesLength = GetDelegate<IntGetter>(methodInfo);
			}

			return res;
		}

		#endregion

		/// <summary>
		/// Expects infos to hold all ten prefix keys; a missing key makes the indexer throw
		/// KeyNotFoundException, which Create avoids by checking each key first.
		/// </summary>
		public ContainerVarInfo(FieldInfo field, Dictionary<string, MethodInfo> infos)
		{
			GetValue = GetDelegate<Getter>(infos["Get_"]);
			SetValue = GetDelegate<Setter>(infos["Set_"]);

			GetLabel = GetDelegate<StringGetter>(infos["GetLabel_"]);
			SetLabel = GetDelegate<StringSetter>(infos["SetLabel_"]);

			GetFormat = GetDelegate<StringGetter>(infos["GetFormat_"]);
			SetFormat = GetDelegate<StringSetter>(infos["SetFormat_"]);

			GetValueFormatName = GetDelegate<StringGetter>(infos["GetValueFormatName_"]);
			SetValueFormatName = GetDelegate<StringSetter>(infos["SetValueFormatName_"]);

			GetValueLabels = GetDelegate<ValueLabelsGetter>(infos["GetValueLabels_"]);
			SetValueLabels = GetDelegate<ValueLabelsSetter>(infos["SetValueLabels_"]);

			Field = field;
		}

		private static T GetDelegate<T>(MethodInfo info) where T : class
		{
			// This CreateDelegate overload throws ArgumentException when the method's signature
			// does not fit T, so a binding failure surfaces here rather than as a null from the
			// as-cast.
			return Delegate.CreateDelegate(typeof(T), info) as T;
		}

		#endregion
	}
}
