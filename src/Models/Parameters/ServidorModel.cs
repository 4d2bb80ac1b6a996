/*
 * Request body for the servidor routes: the entity's fields plus the session token and the page
 * and pageSize that listing reads.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class ServidorModel
    {
        public string token { get; set; }
        public string KeyName { get; set; }
        public bool isProduction { get; set; }
        public string AddrProduction { get; set; }
        public string AddrDesenvelopment { get; set; }
        public int page { get; set; }
        public int pageSize { get; set; }
    }
}
