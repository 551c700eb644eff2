/*
 * Names three custom field kinds: text, drop-down and check box.
 */
namespace Velnotro.RoutePlanTemplatesUI
{
    public enum CustomFieldType
    {
        /// <summary>
        /// Value 0, so an unset field of this type reads as Text.
        /// </summary>
        Text,
        DropDown,
        CheckBox
    }
}
