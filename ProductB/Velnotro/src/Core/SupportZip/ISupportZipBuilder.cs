/*
 * Contract that writes a support zip holding the content chosen by flags, returning a string.
 */
namespace Velnotro.Core.SupportZip;

public interface ISupportZipBuilder
{
  string WriteSupportZip(SupportZipContent content);
}
