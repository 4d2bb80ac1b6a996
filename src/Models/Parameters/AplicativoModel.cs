/*
 * Request body for the aplicativo routes: the entity's fields plus the session token and the page
 * and pageSize that listing reads.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class AplicativoModel
    {
        public string token { get; set; }
        public string KeyName { get; set; }
        public bool isCorsEnabled { get; set; }
        public string AddrCors { get; set; }
        public bool isAutoCreateUserEnabled { get; set; }
        public int page { get; set; }
        public int pageSize { get; set; }
    }
}
