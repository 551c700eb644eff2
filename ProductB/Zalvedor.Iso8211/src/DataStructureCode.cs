/*
 * Codes for a field's data structure; Iso8211Writer writes each as one digit.
 */
namespace Zalvedor.Iso8211
{
    public enum DataStructureCode
    {
        Single = 0,
        Linear = 1,
        MultiDimensional = 2,
        Concatenated = 3
    }
}
