/*
 * Keeps a busy activity switched on for the life of a using scope. The constructor calls
 * ChangeBusy(activity, true), and Dispose calls ChangeBusy(activity, false).
 */
using Velnotro.Abstractions.Services;

namespace Velnotro.Core.Helpers;

    public class DisposableBusy : IDisposable
    {
        private IBusyActivity _activity;
        private IBusyService _service;
        public DisposableBusy(IBusyService busyService, IBusyActivity activity)
        {
            _activity = activity;
            _service = busyService;
           _service.ChangeBusy(_activity, true);
        }

        public void Dispose()
        {
            _service.ChangeBusy(_activity, false);
        }
    }
