/*
 * Declares a parameterless void delegate.
 */
namespace VelnoTro.Modules
{
    public delegate void Gen();
}
