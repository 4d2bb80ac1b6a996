/*
 * One entry of BucketEntity.Emails, found and removed by KeyName.
 */
namespace SettingsDriverCore.Models.Entities
{
    public class EmailEntity
    {
        public string KeyName { get; set; }
        public string FromEmail { get; set; }
        public string UsernameEmail { get; set; }
    }
}
