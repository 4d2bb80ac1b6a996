/*
 * Body with only the session token, the shape the tests send to /usuario_sincronizar and
 * /usuario_logout.
 */
namespace SettingsDriverCore.Models.Parameters
{
    public class TokenModel
    {
        public string token { get; set; }
    }
}
