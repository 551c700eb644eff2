/*
 * Edits a nullable DateTimeOffset through two child controls, a date picker and an offset picker.
 * Changes to Value flow down in ValueChanged, which splits the value into its parts. Changes to
 * the offset selection flow back up in UpdateValue, which rebuilds Value only when both parts are
 * present.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Velnotro.Core
{
    public partial class DateTimeOffsetPicker : UserControl
    {
        /// <summary>
        /// Binds two-way by default, so a binding with no explicit mode still receives the rebuilt
        /// value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(DateTimeOffset?), typeof(DateTimeOffsetPicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValueChanged));

        public DateTimeOffsetPicker()
        {
            InitializeComponent();
        }

        public void FocusDate() => DatePicker.Focus();

        public DateTime? SelectedDateTime
        {
            get => DatePicker?.SelectedValue;
            set => DatePicker.SelectedValue = value;
        }

        public UTCOffset? SelectedOffset
        {
            get => OffsetPicker?.SelectedItem as UTCOffset;
            set => OffsetPicker.SelectedItem = value;
        }

        public DateTimeOffset? Value
        {
            get => (DateTimeOffset?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// A null value clears the date part and passes null to UTCOffset.For. Otherwise 09:30 at
        /// +02:00 becomes a date-time of 09:30 and an offset of two hours.
        /// </summary>
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = d as DateTimeOffsetPicker;

            DateTime? dateTime = null;
            TimeSpan? offset = null;

            if (e.NewValue is DateTimeOffset newOffset)
            {
                dateTime = newOffset.DateTime;
                offset = newOffset.Offset;
            }

            picker.SelectedDateTime = dateTime;
            picker.SelectedOffset = UTCOffset.For(offset);
        }

        private void UpdateValue()
        {
            // If either part is missing, Value keeps its earlier value rather than becoming null.
            if (SelectedDateTime.HasValue && SelectedOffset != null)
                Value = new(SelectedDateTime.GetValueOrDefault(), SelectedOffset.Offset.GetValueOrDefault());
        }

        private void OffsetPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateValue();
        }
    }
}
