/*
 * Shows a message with a suggested solution on a display target, or clears that target.
 */
namespace Velnotro.Abstractions;

public interface IInformationService
{
	void Display(Services.ErrorDisplayTarget target, string message, string solution);

	void Clear(Services.ErrorDisplayTarget target);
}
