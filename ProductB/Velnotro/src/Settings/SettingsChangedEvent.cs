/*
 * A message whose NewValue is passed to Configure on subscribers.
 */
namespace Velnotro.Settings;

public record SettingsChangedEvent<T>(T NewValue);
