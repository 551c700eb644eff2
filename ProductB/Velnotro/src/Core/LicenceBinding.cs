using Velnotro.Core.Events;
using Velnotro.Core.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Velnotro.Core
{
    /// <summary>
    /// Enables binding to the current licence, e.g. 
    /// <code>&lt;TextBlock Text="{bind:LicenceBinding Path=Edition.IsTrial}" /&gt;</code>
    /// or 
    /// <code>&lt;TextBlock Text="{bind:LicenceBinding Path=Product.Name}" /&gt;</code>
    /// </summary>
    public partial class LicenceBinding : MarkupExtension
    {
        /// <summary>
        /// One holder is shared by every binding, so a single licence change updates them all.
        /// </summary>
        private static LicenceBindable _bindable;

        /// <summary>
        /// The path to the property, e.g. Edition.IsTrial
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// An optional value converter.
        /// </summary>
        public IValueConverter Converter { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var bindable = GetBindable();

            var binding = new Binding
            {
                Source = bindable,
                Path = new System.Windows.PropertyPath("Value." + Path),
                Mode = BindingMode.OneWay,
                Converter = Converter
            };

            return binding.ProvideValue(serviceProvider);
        }

        private static LicenceBindable GetBindable()
        {
            // Created lazily on first use and then reused; the check is not locked, so it relies
            // on being reached from one thread.
            return _bindable ??= Inject.CreateInstance<LicenceBindable>();
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public LicenceBinding()
        {

        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="path"></param>
        public LicenceBinding(string path)
        {
            Path = path;
        }

        internal partial class LicenceBindable : ObservableRecipient, IRecipient<LicenceChangeCompletedEvent>
        {
            [ObservableProperty]
            private Licence _value;
            public LicenceBindable()
            {
                Value = new Licence();
            }

            public LicenceBindable(ILicensingService ls)
            {
                Value = ls.Licence;
                // Registering here subscribes to licence change events; the parameterless
                // constructor never registers, so its value stays fixed.
                Messenger.RegisterAll(this);
            }


            public void Receive(LicenceChangeCompletedEvent message)
            {
                // Setting Value raises a change notification, which refreshes every bound path.
                Value = message.NewLicence;
            }
        }
    }
}
