/*
 * One entry of BucketEntity.Servidores, holding both addresses and the isProduction flag, matched
 * by KeyName.
 */
namespace SettingsDriverCore.Models.Entities
{
    public class ServidorEntity
    {
        public string KeyName { get; set; }
        public bool isProduction { get; set; }
        public string AddrProduction { get; set; }
        public string AddrDesenvelopment { get; set; }
    }
}
