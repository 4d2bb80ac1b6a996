/*
 * One entry of BucketEntity.BancoDados, matched by KeyName; the tests expect listings to leave out
 * DBPassword.
 */
namespace SettingsDriverCore.Models.Entities
{
    public class BancoDadosEntity
    {
        public string KeyName { get; set; }
        public string HostDB { get; set; }
        public int PortDB { get; set; }
        public bool PoolingDB { get; set; }
        public string DBName { get; set; }
        public string DBUser { get; set; }
        public string DBPassword { get; set; }
    }
}
