/*
 * Request body for the arquivos routes: the entity's fields with the session token and listing
 * page settings.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class ArquivosSistemaModel
    {
        public string token { get; set; }
        public string KeyName { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public int page { get; set; }
        public int pageSize { get; set; }
    }
}
