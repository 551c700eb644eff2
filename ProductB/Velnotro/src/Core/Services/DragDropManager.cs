/*
 * Decides which registered drop handlers can take a file drop and routes the drop to them.
 * GetCurrentDrop filters the handlers with MayHandle and caches the result per data object in
 * _current, so repeated CanHandle calls during one drag and the final Handle share a single
 * filtering pass. CanHandle and Handle both do nothing useful while the busy service reports
 * activity. Handle offers the drop to each candidate in turn until one marks the DropInfo as
 * handled; otherwise it shows the user the dropped file and folder names through the exception
 * service.
 */
using Velnotro.Abstractions.Services;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace Velnotro.Core.Services
{
    public class DragDropManager
    {
        private readonly IBusyService _busy;
        private readonly IExceptionService _excep;
        /// <summary>
        /// Last drop resolved by GetCurrentDrop; until the first file drop it is the default value,
        /// whose Data is null.
        /// </summary>
        private CurrentDrop _current;

        /// <summary>
        /// Filled once from the injected sequence, whose order is the order Handle tries the
        /// handlers in.
        /// </summary>
        private List<IHandleDragAndDropFiles> _handlers = new List<IHandleDragAndDropFiles>();

        /// <summary>
        /// Tells ActivatorUtilities to use this constructor when it creates the type.
        /// </summary>
        [ActivatorUtilitiesConstructor]
        public DragDropManager(IBusyService service, IExceptionService excep, IEnumerable<IHandleDragAndDropFiles> handlers)
        {
            _busy = service;
            _excep = excep;
            _handlers.AddRange(handlers);
        }

        private CurrentDrop GetCurrentDrop(IDataObject data)
        {
            // Same data object as last time means the same drag, so the cached handler list is
            // returned without calling MayHandle again.
            if (_current.Data == data)
                return _current;
            else if (data.GetDataPresent(DataFormats.FileDrop))
            {                
                DropInfo di = new DropInfo((string[])data.GetData(DataFormats.FileDrop));
                List<IHandleDragAndDropFiles> h = new List<IHandleDragAndDropFiles>();
                foreach(var h2 in _handlers)
                {
                    // A handler that throws in MayHandle is logged and left out, so one faulty
                    // handler cannot block the others.
                    try
                    {
                        if (h2.MayHandle(di))
                            h.Add(h2);
                    }
                    catch(Exception ex)
                    {
                        Serilog.Log.Warning(ex, "Handler {h} threw during MayHandle", h2);
                    }
                }
                // Only file drops are cached here.
                _current = new CurrentDrop(data, h, di);
                if (h.Count == 0)
                {
                    Serilog.Log.Logger.Information("drag: no handlers for dropped {drop}", di);
                }
                else
                {
                    Serilog.Log.Logger.Information("drag: {n} handlers can receive {drop}", h.Count, di);
                }
                return _current;
            }
            else
            {
                // Non-file data gets an uncached empty record with null Handlers, so _current
                // still holds the last file drop.
                return new CurrentDrop();
            }
        }

        public bool CanHandle(IDataObject data) 
        {
            if (_busy.AnythingBusy)
                return false;
            var cd = GetCurrentDrop(data);
            // With null Handlers the comparison is null > 0, which is false, so non-file data is
            // refused.
            return cd.Handlers?.Count > 0;
        }

        public void Handle(IDataObject data)
        {
            // The drop is resolved before the busy check, so a drop ignored while busy still
            // refreshes the cache.
            var cd = GetCurrentDrop(data);
            if (_busy.AnythingBusy)
                return;

            DropInfo di = cd.DropInfo;
            // Every handler gets the same DropInfo instance; the loop stops at the first handler
            // after which Handled is true, so later handlers are not called.
            foreach (var handler in cd.Handlers)
            {

                Serilog.Log.Logger.Information($"{handler} is processing dropped {di}", handler, di);
                try
                {
                    handler.HandleDragAndDrop(di);
                }
                catch (Exception ex)
                {
                    // A throwing handler is logged and the next candidate is still tried.
                    Serilog.Log.Logger.Warning(ex, "Exception occurred while using {handler} to process drag-and-drop: {dropped}", handler, di);
                }
                if (di.Handled)
                {
                    Serilog.Log.Logger.Information("{handler} handled the drop operation", handler);
                    return;
                }
            }

            Serilog.Log.Logger.Warning($"Drop operation not handled: {di}", di);
            // Files are cut to their names while directories keep their full paths, e.g.
            // C:\a\b.txt and D:\x give "b.txt, D:\x".
            var files = di.GetFiles().Select(p => Path.GetFileName(p)).Concat(di.GetDirectories());
            _excep.Display(ErrorDisplayTarget.User, "dropping files", new InvalidDataException("Could not import the dropped file(s): " + String.Join(", ", files)));
        }

        /// <summary>
        /// Snapshot of one resolved drop: the data object used as cache key, the handlers whose
        /// MayHandle returned true, and the parsed DropInfo.
        /// </summary>
        private record struct CurrentDrop
        {
            public CurrentDrop(IDataObject Data, IReadOnlyList<IHandleDragAndDropFiles> Handlers, DropInfo DropInfo)
            {
                this.Data = Data;
                this.Handlers = Handlers;
                this.DropInfo = DropInfo;
            }

            public IDataObject Data { get; set; }
            public IReadOnlyList<IHandleDragAndDropFiles> Handlers { get; set; }
            public DropInfo DropInfo { get; set; }

            public readonly void Deconstruct(out IDataObject Data, out IReadOnlyList<IHandleDragAndDropFiles> Handlers, out DropInfo DropInfo)
            {
                Data = this.Data;
                Handlers = this.Handlers;
                DropInfo = this.DropInfo;
            }
        }
    }
}
