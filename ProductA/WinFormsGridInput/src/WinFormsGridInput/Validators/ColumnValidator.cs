/*
 * Checks one DataColumn across every row of its table and writes failures into the rows' column
 * errors and row errors. Validate makes three passes: each rule's Validate over all rows, then
 * each rule's PostValidation over the rows, then the child CellValidators. Any failure in any pass
 * clears IsValid. Rules can keep state between calls, as DuplicateValidator keeps its value
 * counts, so Clear must run before validating again. Clear also resets IsValid, so its getter
 * throws until the next Validate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VelnoTro.Core.Utils;
using VelnoTro.Core;
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators
{
	/// <summary>
	/// Description of ColumnValidator.
	/// </summary>
	public class ColumnValidator : IElementValidator
	{
		#region ColumnValidator functionality controling members
		/// <summary>
		/// Individual cell errors adding
		/// </summary>
		const bool ShowIndividualCellErrors = true;
		#endregion
		
		#region Private members
		/// <summary>
		/// Null means not yet validated; the IsValid getter throws in that state.
		/// </summary>
		private bool? _isValid;
		private readonly RulesContainer _allRules;
		#endregion
		
		#region Protected members
		protected readonly string[] InternalRules = new[] {
			"ColumnDuplicatesError"};
		#endregion
		
		#region Public members
		private IList<CellValidator> children = new List<CellValidator>();
		
		public ColumnValidator(DataColumn column, ILocalizer localizer)
		{
			_allRules = new RulesContainer();
			Target = column;
			Localizer = localizer;
		}
		
		public ILocalizer Localizer { get; private set; }
		
		public object Target { get; private set; }
		#endregion
  
   
  
   #region IElementValidator interface implementation
		public void Validate()
		{
			IsValid = true;
			var column = Target as DataColumn;
			// A rule's Error reflects only the last value it was given, so it is read right after
			// each row.
			foreach (var rule in _allRules)
			{
				if(column != null)
				foreach (DataRow  row in column.Table.Rows)
				{
					rule.Validate(row[column.ColumnName]);
					
					if (rule.Error != null)
					{
						IsValid = false;
						SetError(column, row, rule.Error);
					}
				}
			}
			
			Console.WriteLine("after general validation");
			// In the post pass each rule stops at its first row that yields an error. With values
			// a, b, a and a DuplicateValidator, the first pass marks row 3, and this pass marks
			// row 1 before breaking.
			foreach(var rule in _allRules){
				if(column != null)
					foreach (DataRow row in column.Table.Rows)
				{
					var err = rule.PostValidation(row[column.ColumnName]);
					if (err != null)
					{
						IsValid = false;
						SetError(column, row, err);
						break;
					}
				}
			}
			Console.WriteLine("after post validation");
			// Cell children are validated even when the column has already failed.
			foreach (var cell in children)
			{
				cell.Validate();
				
				if ( ! cell.IsValid)
				{
					IsValid = false;
				}
			}
		}
		#endregion
		
		#region Protected methods
		/// <summary>
		/// Set error provider error message for specified row
		/// </summary>
		/// <param name="column"> Column, which error to be set to error provider</param>
		/// <param name="row"> Specified row data </param>
		/// <param name="error"> Error descriptor </param>
		protected void SetError(DataColumn column, DataRow row, ErrorDescriptor error)
		{
			ErrorDescriptor ed = error; 
			ed.Section  = "VARCOMPONENT_COMPONENT";
			string errorMessage =  ErrorDecoder.Decode(ed);
			
			var err = row.GetColumnError(column);
			// The new message goes on its own line after the column's existing error. The whole
			// combined text then goes into RowError, so with column error A and new message B,
			// RowError gets A and B appended again.
			err += (string.IsNullOrEmpty(err) ? string.Empty : Environment.NewLine) + errorMessage;
			row.SetColumnError(column, err);

			if (!string.IsNullOrEmpty(row.RowError.Trim()))
				row.RowError = row.RowError + Environment.NewLine + err;
			else
				row.RowError = err;
		}
		#endregion
		public void Clear()
		{
			var column = Target as DataColumn;
			if (column != null)
			foreach (DataRow row in column.Table.Rows)
			{
				
				// ClearErrors wipes the row error and every column's error on the row, not only
				// this column's.
				row.ClearErrors();
			}
			foreach (var rule in _allRules)
			{
				rule.Clear();
			}
			foreach (var child in children)
			{
				child.Clear();
			}
			
			_isValid = null;
		}

		public bool IsValid
		{
			get
			{
				if (_isValid == null)
				{
					throw new InvalidOperationException("Call method validate first");
				}
				return _isValid.Value;
			}
			private set
			{
				_isValid = value;
			}
		}
		public RulesContainer Rules
		{
			get
			{
				return _allRules;
			}
		}
		public void AddRule(IValidationRule validator)
		{
			_allRules.Add(validator);
		}
		public void RemoveRule(string ruleName)
		{
			var rule = _allRules[ruleName];
			if(rule ==null)
				return;
			_allRules.Remove(rule);
		}
		public void Add(IElementValidator descriptor)
		{
			var cellValidator = descriptor as CellValidator;
			if (cellValidator == null)
				throw new ArgumentException("Only CellValidator could be added to ColumnValidator children list");
			
			children.Add(cellValidator);
		}
		
		public bool Remove(IElementValidator descriptor)
		{
			var cellValidator = descriptor as CellValidator;
			if (cellValidator == null)
				throw new ArgumentException("Only CellValidator could be removed to ColumnValidator children list");
			return children.Remove(cellValidator);
		}
		
		public IElementValidator Get(object target)
		{
			foreach (var child in children)
			{
				// Targets are compared by reference; the first match wins, and null is returned if
				// none match.
				if (child.Target == target)
					return child;
			}
			return null;
		}
	}
}
