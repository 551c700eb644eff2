/*
 * Collects a name and a type for a new custom field in a modal dialog. On load, the type list is
 * filled with every CustomFieldType value and the first is selected. Create stays enabled only
 * while the name has non-whitespace text. On create, the trimmed name and the chosen type go into
 * the public fields, and DialogResult true closes the window for the caller to read them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Velnotro.RoutePlanTemplatesUI
{
    public record CustomField(string FieldName, string FriendlyName, CustomFieldType FieldType);
    
    /// <summary>
    /// Interaction logic for CustomFieldDialog.xaml
    /// </summary>
    public partial class CustomFieldDialog : Window
    {
        public string FieldName;
        public CustomFieldType FieldType;
        public CustomFieldDialog()
        {
            InitializeComponent();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The null check covers TextChanged firing while the XAML is still loading, before the
            // button field is assigned.
            if (CreateFieldButton != null)
            {
                var isValid = !string.IsNullOrWhiteSpace(fieldNameTextBox.Text);
                CreateFieldButton.IsEnabled = isValid;
            }
        }

        private void CreateFieldButton_Click(object sender, RoutedEventArgs e)
        {
            // The unboxing cast relies on an item being selected, which Window_Loaded ensures by
            // selecting index 0.
            FieldType = (CustomFieldType)fieldTypeComboBox.SelectedItem;
            FieldName = fieldNameTextBox.Text.Trim();
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            fieldNameTextBox.Focus();
            // Enum.GetValues orders the values by underlying value, so index 0 is the
            // lowest-valued type.
            fieldTypeComboBox.ItemsSource = Enum.GetValues<CustomFieldType>();
            fieldTypeComboBox.SelectedIndex = 0;
        }
    }

    
}
