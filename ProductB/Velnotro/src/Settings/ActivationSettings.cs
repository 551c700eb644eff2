/*
 * Stored under key "Activation"; the email address defaults to empty.
 */
namespace Velnotro.Settings;

[Setting("Activation")]
public class ActivationSettings
{
    public string EmailAddress { get; set; } = "";
}
