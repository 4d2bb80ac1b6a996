/*
 * One entry of BucketEntity.Aplicativos, stored in the data file and matched by KeyName.
 */
namespace SettingsDriverCore.Models.Entities
{
    public class AplicativoEntity
    {
        public string KeyName { get; set; }
        public bool isCorsEnabled { get; set; }
        public string AddrCors { get; set; }
        public bool isAutoCreateUserEnabled { get; set; }
    }
}
