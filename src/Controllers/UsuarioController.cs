/*
 * Routes login, logout and sync requests to LoginServiceUow, with no token or field checks of its
 * own. Each action stores its request model on the service and returns the result of Ativar,
 * Inativar or Editar.
 */
using Microsoft.AspNetCore.Mvc;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Controllers;

public class UsuarioController : Controller
{
    private LoginServiceUow defaultService;
    public UsuarioController(LoginServiceUow defaultService)
    {
        this.defaultService = defaultService;
    }

    [Route("/usuario_login")]
    public CommonServiceCore.Models.Response.ClientResponse Logar([FromBody] LoginModel loginModel){
        defaultService.setLoginModel(loginModel);
        // Login is the only action here that sets a LoginModel; the other two set a TokenModel.
        return defaultService.Ativar(); 
    }

    [Route("/usuario_logout")]
    public CommonServiceCore.Models.Response.ClientResponse Deslogar([FromBody] TokenModel tokenModel){
        defaultService.setTokenModel(tokenModel);
        return defaultService.Inativar();
    }

    [Route("/usuario_sincronizar")]
    public CommonServiceCore.Models.Response.ClientResponse Sincronizar([FromBody] TokenModel tokenModel){
        defaultService.setTokenModel(tokenModel);
        // Sync passes the token through setTokenModel and calls Editar; its response is returned
        // unchanged.
        return defaultService.Editar();
    } 
}
