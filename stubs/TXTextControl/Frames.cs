// Stand-in for TX Text Control .NET for WPF (commercial, not served): text frames. The stand-in's documents hold
// no frames, so none is ever selected and the frame events are never raised.
namespace TXTextControl
{
    public class Frame
    {
    }

    public class FrameEventArgs : EventArgs
    {
        public FrameEventArgs(Frame frame)
        {
            Frame = frame;
        }

        public Frame Frame { get; }
    }

    public delegate void FrameEventHandler(object sender, FrameEventArgs e);

    public class FrameCollection
    {
        /// <summary>The selected frame, or null.</summary>
        public Frame GetItem() => null;
    }
}
