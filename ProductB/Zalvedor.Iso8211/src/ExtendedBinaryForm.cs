/*
 * Binary subtypes; WriteLsofBinaryForm handles only the two integer forms.
 */
namespace Zalvedor.Iso8211
{
    public enum ExtendedBinaryForm
    {
        IntegerUnsigned = 1,
        IntegerSigned = 2,
        RealFixedPoint = 3,
        RealFloating = 4,
        ComplexFloating = 5
    }
}
