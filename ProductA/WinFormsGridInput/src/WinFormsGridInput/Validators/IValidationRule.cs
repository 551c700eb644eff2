/*
 * Declares a named rule contract that validates any object, exposes an ErrorDescriptor, can be
 * cleared, and returns one after validation.
 */
using VelnoTro.Core.Utils;
namespace WinFormsGridInput.Validators {
    public interface IValidationRule {
        string RuleName { get; }
        ErrorDescriptor Error { get; }

        void Validate(object element);
        void Clear();

        ErrorDescriptor PostValidation(object element);
    }
}
