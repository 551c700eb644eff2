/*
 * Validates a whole DataTable through one RowValidator per row present at construction and one
 * ColumnValidator per column. Validate runs the table-level rules on the DataTable, then every
 * column validator, then every row validator, ANDing each result into IsValid. Columns run before
 * rows, so a RowValidator whose own rules fail assigns RowError outright and replaces text the
 * columns appended.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WinFormsGridInput.Localizers;
using WinFormsGridInput.Validators.Implementation;

namespace WinFormsGridInput.Validators
{
	public class GridValidator: IElementValidator
	{
		private bool? isValid;
		private RulesContainer _allRules;
		protected readonly string[] InternalRules = new[] { "GridLoadDataError", "GridDuplicatesError"};
		private IList<ColumnValidator> columnValidators = new List<ColumnValidator>();
		private IList<RowValidator> rowValidators = new List<RowValidator>();
		
		public GridValidator(DataTable table, ILocalizer localizer)
		{
			_allRules = new RulesContainer();
			Target = table;
			foreach (DataRow row in table.Rows)
			{
				Add(new RowValidator(row, localizer));
			}
			foreach (DataColumn col in table.Columns)
			{
				var colValidator = new ColumnValidator(col, localizer);
				// A column that disallows DBNull gets a RequiredValidator, so its empty or DBNull
				// cells are reported.
				if (!col.AllowDBNull)
					colValidator.AddRule(new RequiredValidator());
				Add(colValidator);	
			}
			Localizer = localizer;
		}
		public ILocalizer Localizer { get; private set; }
		
		public object Target { get; private set; }
		
		public void Validate()
		{
			foreach (var rule in _allRules)
			{
				rule.Validate(Target);
			}
			IsValid = _allRules.IsValid;
			
			foreach (var child in columnValidators)
			{
				child.Validate();
				// Validate is called before the AND, so every child runs even after IsValid is
				// already false.
				IsValid &= child.IsValid;
			}
			foreach (var child in rowValidators)
			{
				child.Validate();
				IsValid &= child.IsValid;
			}
		}
		
		public void Clear()
		{
			foreach (var rule in _allRules)
			{
				rule.Clear();
			}
			foreach (var child in columnValidators)
			{
				child.Clear();
			}
			foreach (var child in rowValidators)
			{
				child.Clear();
			}
			// The getter throws again until the next Validate.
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
			var colValidator = descriptor as ColumnValidator;
			// Children are sorted into the two lists by concrete type; any other validator type is
			// rejected.
			if (colValidator != null) { columnValidators.Add(colValidator); 
				return; }
			var rowValidator = descriptor as RowValidator;
			if (rowValidator != null) { rowValidators.Add(rowValidator); 
				return; }
			throw new ArgumentException("Only ColumnValidator or RowValidator could be added to GridValidator children list");
		}
		
		public bool Remove(IElementValidator descriptor)
		{
			var colValidator = descriptor as ColumnValidator;
			if (colValidator != null) { 
				return columnValidators.Remove(colValidator); }
			var rowValidator = descriptor as RowValidator;
			if (rowValidator != null) { return rowValidators.Remove(rowValidator); }
			throw new ArgumentException("Only ColumnValidator or RowValidator could be removed to GridValidator children list");
		}
		
		public IElementValidator Get(object target)
		{
			// Column validators are searched before row validators, comparing Target by reference.
			foreach (var child in columnValidators)
			{
				if (child.Target == target)
					return child;
			}
			foreach (var child in rowValidators)
			{
				if (child.Target == target)
					return child;
			}
			return null;
		}
	}
}
