/*
 * Shows the WPF wait cursor across the whole application until disposed, then restores whatever
 * override was set before.
 */
using System;
using System.Windows.Input;

namespace Velnotro.Core.WpfFramework
{
  public class WaitCursor : IDisposable
  {
    private Cursor _previousCursor;

    public WaitCursor()
    {
      // The earlier override may be null, or another WaitCursor's cursor, so disposing nested
      // instances in reverse order unwinds them correctly.
      _previousCursor = Mouse.OverrideCursor;

      Mouse.OverrideCursor = Cursors.Wait;
    }

    public void Dispose()
    {
      Mouse.OverrideCursor = _previousCursor;
    }
  }
}
