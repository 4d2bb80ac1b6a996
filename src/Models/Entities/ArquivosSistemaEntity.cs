/*
 * One entry of BucketEntity.Arquivos, found and removed by KeyName.
 */
namespace SettingsDriverCore.Models.Entities
{
    public class ArquivosSistemaEntity
    {
        public string KeyName { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
