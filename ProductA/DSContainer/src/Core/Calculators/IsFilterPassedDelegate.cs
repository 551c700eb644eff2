/*
 * Declares a row predicate: given a container and a row index, it returns a bool.
 */
namespace DSContainer.Core.Calculators
{
  public delegate bool IsFilterPassedDelegate(Container container, int index);
}
