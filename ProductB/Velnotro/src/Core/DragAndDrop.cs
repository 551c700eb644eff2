/*
 * Defines an attached boolean property. Setting it to true on a UIElement enables dropping and
 * sends drag-over checks and drops to the DragDropManager resolved from Ioc.Default. The manager
 * is looked up again on every event rather than once when the handlers are attached, so it must be
 * registered by the time a drag happens.
 */
using System;
using System.Dynamic;
using System.Windows;
using CommunityToolkit.Mvvm.DependencyInjection;
using Velnotro.Core.Services;

namespace Velnotro.Core
{
    /// <summary>
    /// Attaches a UIElement to the drag drop manager
    /// </summary>

    public static class DragAndDrop
    {
        public static bool GetIsHandler(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsHandlerProperty);
        }

        public static void SetIsHandler(DependencyObject obj, bool value)
        {
            obj.SetValue(IsHandlerProperty, value);
        }



        // Using a DependencyProperty as the backing store for IsHandler.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsHandlerProperty =
            DependencyProperty.RegisterAttached("IsHandler", typeof(bool), typeof(DragAndDrop), new PropertyMetadata(false, OnIsHandlerPropertyChanged));


        /// <summary>
        /// Only a change to true does anything; a change to false leaves AllowDrop and the attached
        /// handlers in place.
        /// </summary>
        private static void OnIsHandlerPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                if (obj is UIElement ue)
                {
                    ue.AllowDrop = true;
                    ue.DragOver += (o, d) =>
                    {

                        // Copy is the only effect offered, and it is offered only when the manager
                        // reports it can handle the dragged data.
                        if (Ioc.Default.GetService<DragDropManager>().CanHandle(d.Data))
                        {
                            d.Effects = DragDropEffects.Copy;
                            // Handled is set in both branches, so the drag-over event always stops
                            // routing here.
                            d.Handled = true;
                        }
                        else
                        {
                            d.Effects = DragDropEffects.None;
                            d.Handled = true;
                        }

                    };
                    ue.Drop += (o, d) =>
                    {
                        Ioc.Default.GetService<DragDropManager>().Handle(d.Data);
                    };
                }
                else
                {
                    // Elements that are not UIElements throw, because they have no AllowDrop or
                    // drag events.
                    throw new InvalidOperationException("IsHandlerProperty needs to be set on a UIElement");
                }
            }
        }
    }
}
