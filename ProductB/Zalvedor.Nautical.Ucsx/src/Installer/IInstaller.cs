using Zalvedor.Nautical.Ucsx.Extractor;

namespace Zalvedor.Nautical.Ucsx.Installer
{
    /// <summary>
    /// Takes an extracted cell package into a holding (an exchange set, a chart store).
    /// </summary>
    public interface IInstaller
    {
        void Install(Package package);
    }
}
