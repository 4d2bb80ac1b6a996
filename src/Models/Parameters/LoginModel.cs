/*
 * Body of /usuario_login, checked against the credentials kept beside the data file.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class LoginModel
    {
        public string nome { get; set; }
        public string senha { get; set; }
    }
}
