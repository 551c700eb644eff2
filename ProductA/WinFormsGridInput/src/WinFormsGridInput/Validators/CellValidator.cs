/*
 * Validator for a single cell value: it owns a rule container, runs every rule against the target
 * captured at construction and takes its result from the container. Clear resets every rule and
 * the stored result, after which IsValid throws until Validate runs again. It is a leaf of the
 * validator tree, so the child-validator calls all throw NotSupportedException.
 */
using WinFormsGridInput.Localizers;

namespace WinFormsGridInput.Validators
{
    public class CellValidator : IElementValidator
    {
        private bool? isValid;
        private readonly RulesContainer _allRules;
        protected readonly string[] InternalRules = { "CellRequired" };
        public CellValidator(object cell, int index, ILocalizer localizer)
        {
            _allRules = new RulesContainer();
            // Target stores whatever object was passed; GridModel passes the cell's value at that
            // moment.
            Target = cell;
            Index = index;
            Localizer = localizer;
        }

        public ILocalizer Localizer { get; private set; }

        public object Target { get; private set; }

        public int Index { get; private set; }

        public void Validate()
        {
            foreach (IValidationRule rule in _allRules)
            {
                rule.Validate(Target);
            }
            IsValid = _allRules.IsValid;
        }

        public void Clear()
        {
            foreach (IValidationRule rule in _allRules)
            {
                rule.Clear();
            }
            isValid = null;
        }

        /// <summary>
        /// Null means not validated since construction or the last Clear.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!isValid.HasValue)
                {
                    throw new System.InvalidOperationException("Call method validate first");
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
            get { return _allRules; }
        }

        public void AddRule(IValidationRule validator)
        {
            _allRules.Add(validator);
        }

        /// <summary>
        /// When the lookup gives null, nothing is removed.
        /// </summary>
        public void RemoveRule(string ruleName)
        {
            var v = _allRules[ruleName];
            if (v == null)
            {
                return;
            }
            _allRules.Remove(v);
        }

        public void Add(IElementValidator descriptor)
        {
        	throw new System.NotSupportedException("Cell validator has no child validators.");
        }

        public bool Remove(IElementValidator descriptor)
        {
        	throw new System.NotSupportedException("Cell validator has no child validators.");
        }

        public IElementValidator Get(object target)
        {
        	throw new System.NotSupportedException("Cell validator has no child validators.");
        }
    }
}
