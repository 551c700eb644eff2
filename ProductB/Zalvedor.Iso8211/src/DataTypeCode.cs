/*
 * Field data type codes, written as the second digit of each field's controls.
 */
namespace Zalvedor.Iso8211
{
    public enum DataTypeCode
    {
        CharacterString = 0,
        ImplicitPoint = 1,
        ExplicitPoint = 2,
        ExplicitPointScaled = 3,
        CharacterModeBitString = 4,
        BitString = 5,
        Mixed = 6
    }
}
