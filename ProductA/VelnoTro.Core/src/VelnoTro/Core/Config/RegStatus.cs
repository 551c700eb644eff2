/*
 * Derives the user's registration state from the REGISTRATION section of the settings file and
 * maps it to an icon file name and a hint tag. Both mapping methods re-read the settings on every
 * call, so they reflect the current Email and Sent values.
 */
using System.Windows.Forms;
using VelnoTro;
using VelnoTro.Config;

namespace VelnoTro.Core.Config
{
    public static class RegStatus
    {
        public static readonly string reg_section = "REGISTRATION";
        public static readonly string anonymous_email = "Anonymous Notification";
        public static readonly string silent_email = "No Notification";
        public static RegistrationStatus GetRegistrationStatus()
        {
            RegistrationStatus result;

            string email = Configuration.ReadStringValue(RegStatus.reg_section, "Email", "");
            // An empty email or the silent marker counts as unregistered, even when Sent is set.
            bool email_invalid = string.IsNullOrEmpty(email) || email == silent_email;
            if (email_invalid)
            {
                result = RegistrationStatus.Unregistered;
            }
            else
            {
                // With a usable email, the Sent flag decides the state: not sent is Pending, while
                // sent is Anonymous for the anonymous marker and Registered for any real address.
                bool was_sent = Configuration.ReadBoolValue(RegStatus.reg_section, "Sent", false);
                if (was_sent)
                {
                    bool be_anonymous = email == anonymous_email;
                    result = be_anonymous ? RegistrationStatus.Anonymous : RegistrationStatus.Registered;
                }
                else
                {
                    result = RegistrationStatus.Pending;
                }
            }

            return result;
        }

        public static string GetIconName()
        {
            RegistrationStatus rs = RegStatus.GetRegistrationStatus();
            switch (rs)
            {
                case RegistrationStatus.Unregistered:
                    return "1311897455_user_silhouette.png";
                case RegistrationStatus.Anonymous:
                    return "1311894757_user_anonymous.png";
                case RegistrationStatus.Registered:
                    return "1311894997_user1.png";
                case RegistrationStatus.Pending:
                    return "1314144106_cnr-pending.png";
            }

            // Reached only for a status value outside the four handled cases, and gives the caller
            // an empty name.
            return "";
        }

        public static string GetHintTag()
        {
            RegistrationStatus rs = RegStatus.GetRegistrationStatus();
            switch (rs)
            {
                case RegistrationStatus.Unregistered:
                    return "status_unreg";
                case RegistrationStatus.Anonymous:
                    return "status_anonym";
                case RegistrationStatus.Registered:
                    return "status_registered";
                case RegistrationStatus.Pending:
                    return "status_pending";
            }
            // Same fallback for unhandled status values: an empty tag.
            return "";
        }

    }
}
