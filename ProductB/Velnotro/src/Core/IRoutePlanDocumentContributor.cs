/*
 * Lets a component add PDF content to a route plan via the builder.
 */
namespace Velnotro.Core
{
    public interface IRoutePlanDocumentContributor
    {
        void ContributeTo(IPdfDocumentBuilder documentBuilder);
    }
}
