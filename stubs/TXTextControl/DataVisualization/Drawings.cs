// Stand-in for TX Text Control .NET for WPF (commercial, not served): drawings (shapes). The stand-in's documents
// hold no drawings, so none is ever activated and the drawing events are never raised.
namespace TXTextControl.DataVisualization
{
    public class DrawingFrame
    {
    }

    public class DrawingEventArgs : EventArgs
    {
        public DrawingEventArgs(DrawingFrame drawingFrame)
        {
            DrawingFrame = drawingFrame;
        }

        public DrawingFrame DrawingFrame { get; }
    }

    public delegate void DrawingEventHandler(object sender, DrawingEventArgs e);

    public class DrawingCollection
    {
        /// <summary>The activated drawing, or null.</summary>
        public DrawingFrame GetActivatedItem() => null;
    }
}
