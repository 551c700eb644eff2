/*
 * Process-wide singleton holding the labels, style and print managers plus the RTL and flush
 * flags; Clear swaps in a fresh empty instance, so references taken from Instance earlier keep the
 * old state.
 */
namespace PivotLibrary.Managers
{
    public sealed class GlobalOptionManager
    {
        private static GlobalOptionManager _instance = new GlobalOptionManager();

        private GlobalOptionManager()
        {
        }

        public LabelsManager LabelsManager { get; set; }
        public StyleManager StyleManager { get; set; }
        public Managers.PrintManager PrintManager { get; set; }

        public bool IsRtl { get; set; }

        public bool IsFlushData { get; set; }

        public static GlobalOptionManager Instance
        {
            get { return _instance; }
        }

        public static void Clear()
        {
            _instance = new GlobalOptionManager();
        }
    }
}
