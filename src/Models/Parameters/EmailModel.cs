/*
 * Request body for the email routes: the entity's fields plus the session token and the page and
 * pageSize for listing.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class EmailModel
    {
        public string token { get; set; }
        public string KeyName { get; set; }
        public string FromEmail { get; set; }
        public string UsernameEmail { get; set; }
        public int page { get; set; }
        public int pageSize { get; set; }
    }
}
