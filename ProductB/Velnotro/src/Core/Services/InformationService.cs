/*
 * Forwards information display and clear requests to the messenger as events, leaving the showing
 * to whatever recipients are registered.
 */
using Velnotro.Abstractions;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Events;
using CommunityToolkit.Mvvm.Messaging;
using System;

namespace Velnotro.Core.Services
{
    public class InformationService : IInformationService
    {
        public InformationService(IMessenger messenger)
        {
            Messenger = messenger;
        }

        private IMessenger Messenger { get; }

        public void Clear(ErrorDisplayTarget target)
        {
            Messenger.Send(new ClearInformationEvent(target));
        }

        public void Display(ErrorDisplayTarget target, string message, string solution)
        {
            // A failure while sending a display event is logged, not thrown; Clear has no such
            // guard.
            try
            {
                Messenger.Send(new DisplayInformationEvent(target, message, solution));
            }
            catch (Exception ex)
            {
                Serilog.Log.Logger.Error($"Error during error handing {ex.ToString()}");
            }
        }
    }    
}
