// placeholder until br-a10 lands
namespace VelnoTro.Utils
{
    public static class CsproConverter
    {
        public static void Convert()
        {
        }
    }
}
