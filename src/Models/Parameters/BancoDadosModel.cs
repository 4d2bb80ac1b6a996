/*
 * Request body for the bancodados routes, carrying the entity's fields, the session token and page
 * settings; DBPassword is sent here, but the tests expect listings to omit it.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class BancoDadosModel
    {
        public string token { get; set; }
        public string KeyName { get; set; }
        public string HostDB { get; set; }
        public int PortDB { get; set; }
        public bool PoolingDB { get; set; }
        public string DBName { get; set; }
        public string DBUser { get; set; }
        public string DBPassword { get; set; }
        public int page { get; set; }
        public int pageSize { get; set; }
    }
}
