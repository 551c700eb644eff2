/*
 * Validates one DataRow. Its own rules receive the row itself, and one CellValidator per item of
 * ItemArray, created at construction with its column index, checks each value. Failures are
 * written back into the row's RowError and per-column errors. Get finds children by that column
 * index rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WinFormsGridInput.Localizers;
using WinFormsGridInput.Validators.Implementation;

namespace WinFormsGridInput.Validators
{
	/// <summary>
	/// Description of RowValidator.
	/// </summary>
	public class RowValidator : IElementValidator
	{
		/// <summary>
		/// Is row valid or not cached value.
		/// </summary>
		private bool? isValid;
		
		private RulesContainer _allRules;
		
		protected readonly string[] InternalRules = new[] { "RowError", "DuplicateRowError"};
		
		private IList<CellValidator> children = new List<CellValidator>();
		
		public RowValidator(DataRow row, ILocalizer localizer)
		{
			_allRules = new RulesContainer();
			Target = row;
			// i follows ItemArray order, which is the table's column order, so it serves as the
			// index for SetColumnError.
			int i = 0;
			foreach (var item in row.ItemArray)
			{
				Add(new CellValidator(item, i, localizer));
				i++;
			}
			Localizer = localizer;
		}
		
		public ILocalizer Localizer { get; private set; }
		
		public object Target { get; private set; }

		public void Validate()
		{
			DataRow row = Target as DataRow;			
			foreach (var rule in _allRules)
			{
				rule.Validate(Target);
			}
			IsValid = _allRules.IsValid;
			
			// Rule errors replace RowError outright; cell errors below are appended to it.
			if (!IsValid)
			{
				row.RowError = _allRules.GetErrorText(Localizer);
			}
			foreach (var cell in children)
			{
				cell.Validate();
				
				if ( ! cell.IsValid)
				{
					IsValid = false;
					// The column error is set by index, and the same text is also appended to
					// RowError.
					row.SetColumnError(cell.Index, cell.Rules.GetErrorText(Localizer));
					row.RowError += cell.Rules.GetErrorText(Localizer);
				}
			}
		}
		
		public void Clear()
		{
			foreach (var rule in _allRules)
			{
				rule.Clear();
			}
			foreach (var child in children)
			{
				child.Clear();
			}
			
			// Only rules and children are reset; the DataRow's error texts stay. In
			// GridValidator.Clear they are wiped by ColumnValidator.Clear, which calls ClearErrors
			// on every row.
			isValid = null;
		}

		public bool IsValid
		{
			get
			{
				if (isValid == null)
				{
					throw new InvalidOperationException("Call method validate first");
				}
				return isValid.Value;
			}
			private set
			{
				isValid = value;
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
				throw new ArgumentException("Only CellValidator could be added to RowValidator children list");
			
			children.Add(cellValidator);
		}
		
		public bool Remove(IElementValidator descriptor)
		{
			var cellValidator = descriptor as CellValidator;
			if (cellValidator == null)
				throw new ArgumentException("Only CellValidator could be removed to RowValidator children list");
			return children.Remove(cellValidator);
		}
		
		public IElementValidator Get(object target)
		{
			foreach (var child in children)
			{
				// target must be a boxed int; anything else throws InvalidCastException.
				if (child.Index == (int)target)
					return child;
			}
			return null;
		}
	}
}
