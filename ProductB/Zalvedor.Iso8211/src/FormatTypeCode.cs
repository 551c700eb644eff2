/*
 * Subfield format kinds; WriteSingleValue writes only character, implicit point, explicit point
 * and LSOF binary, and throws for the rest.
 */
namespace Zalvedor.Iso8211
{
    public enum FormatTypeCode
    {
        CharacterData = 0,
        ImplicitPoint = 1,
        ExplicitPoint = 2,
        ExplicitPointScaled = 3,
        CharacterModeBitString = 4,
        BitStringData = 5,
        UnusedCharacterPositions = 6,
        MsofBinaryForm = 7,
        LsofBinaryForm = 8
    }
}
