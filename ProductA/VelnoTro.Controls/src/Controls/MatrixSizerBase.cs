/*
 * Common base for controls that choose matrix dimensions: subclasses call OnDimensionsChanged with
 * a column and row count, which raises DimensionsChanged for listeners and then notifies
 * InputsDispatcher. Subclasses must implement SetDimensions; the base string value is always empty
 * and ignores any value set.
 */
using System;
using VelnoTro;
using VelnoTro.Local;
using VelnoTro.ComputingEngines;
using VelnoTro.Core;

namespace VelnoTro.Controls
{
	public abstract class MatrixSizerBase : InputContainer
	{
		#region Events

		[field:NonSerialized]
		public event DimensionsChangedHandler DimensionsChanged;

		#endregion

		protected MatrixSizerBase()
		{
		}

		#region Public Methods

		/// <summary>
		/// Fires DimensionsChanged event
		/// </summary>
		protected void OnDimensionsChanged(int newColumnCount, int newRowCount)
		{
			if (null != DimensionsChanged)
				DimensionsChanged(newColumnCount, newRowCount);
			// InputsDispatcher is notified even when no handler is attached to DimensionsChanged.
			InputsDispatcher.InputsChanged(this);
		}

		public override string DefaultStringValue()
		{
			return "";
		}
		
		public override string GetStringValue()
		{
			return "";
		}
		
		public override void SetStringValue(string v)
		{
		}

		public abstract void SetDimensions(int width, int height);

		/// <summary>
		/// It is responsible for customizing texts under current Language.
		/// </summary>
		public override void AssignProperTexts()
		{
		}
		#endregion
	}
	
}
