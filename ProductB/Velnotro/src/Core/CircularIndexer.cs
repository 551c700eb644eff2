namespace Velnotro.Core
{
    /// <summary>
    /// An indexer than wraps by design around a given number of things.   Useful for both toroidal geography coordinates, and for connect-the-dots drawing or any other activity that implies circular behaviour around a list
    /// </summary>
    public struct CircularIndexer
    {
        /// <summary>
        /// Say how many things
        /// </summary>
        public CircularIndexer(int count) { _count = count; }

        /// <summary>
        /// Number of items; valid indices run from 0 to Last. With one item, Before and After both
        /// return 0. A default instance has count 0, so Last is -1.
        /// </summary>
        private int _count;

        /// <summary>
        /// The index before the given one, wrapping to the last.
        /// </summary>
        public int Before(int index) { return (index == 0) ? Last : index - 1; }

        /// <summary>
        /// The index after the given one, wrapping to the first.
        /// </summary>
        public int After(int index) { return (index == Last) ? 0 : index + 1; }

        /// <summary>
        /// the last item index you can provide.
        /// </summary>
        public int Last { get { return _count - 1; } }
    }
}
