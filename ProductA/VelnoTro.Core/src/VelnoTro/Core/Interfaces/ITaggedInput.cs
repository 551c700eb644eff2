/*
 * Contract for inputs that carry a readable and writable TagVelnotro string.
 */
namespace VelnoTro.Core.Interfaces
{
    public interface ITaggedInput
    {
        string TagVelnotro { get; set; }
    }
}
