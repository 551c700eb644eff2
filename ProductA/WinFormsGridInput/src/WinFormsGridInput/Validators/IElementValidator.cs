namespace WinFormsGridInput.Validators
{
    //Интерфейс для объекта отвечающегоза проверку элемента
    public interface IElementValidator
    {
        /// <summary>
        /// target that is hold by this object
        /// </summary>
        object Target { get; }
        /// <summary>
        /// validity of the target
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// validate target with valid set
        /// </summary>
        void Validate();
        /// <summary>
        /// clear all errors
        /// </summary>
        void Clear();
        /// <summary>
        /// rule storage
        /// </summary>
        RulesContainer Rules { get; }

        /// <summary>
        /// Adds one rule to this validator; other validators are attached through Add instead.
        /// </summary>
        void AddRule(IValidationRule validator);

        /// <summary>
        /// Rules are removed by name, not by instance, so callers need the name the rule was stored
        /// under.
        /// </summary>
        void RemoveRule(string ruleName);

        /// <summary>
        /// adds validation data
        /// </summary>
        /// <param name="descriptor"></param>
        void Add(IElementValidator descriptor);
        /// <summary>
        /// removes validation data
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        bool Remove(IElementValidator descriptor);
        /// <summary>
        /// returns restriction created for the target element
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        IElementValidator Get(object target);
    }
}
