/*
 * Exposes HTTP routes that update, remove, create and list entries described by BancoDadosModel
 * through BancoDadosServiceUow. Each action first validates the token with UserSession. All
 * actions but listing also reject a null or blank KeyName, answering with the controller's
 * ClientResponse set as an error plus a message. Valid requests store the model on the service and
 * then call Inativar, Criar or ListarTodos. The service's response is returned directly. Atualizar
 * chains Inativar and Criar, stopping after the first if it reports an error.
 */
using Microsoft.AspNetCore.Mvc;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Controllers;

public class BancoDadosController: Controller
{
    /// <summary>
    /// The service keeps the model passed to setBancoDadosModel, and its operations read it;
    /// setting must precede every call.
    /// </summary>
    private BancoDadosServiceUow defaultService;
    /// <summary>
    /// Only the validation failures write to this object; service calls return their own responses.
    /// </summary>
    private CommonServiceCore.Models.Response.ClientResponse clientResponse;
    private UserSession userSession;
    public BancoDadosController(BancoDadosServiceUow defaultService)
    {
        this.defaultService = defaultService;
        clientResponse = new CommonServiceCore.Models.Response.ClientResponse();
        userSession = new UserSession();
    }

    [Route("/bancodados_atualizar")]
    public CommonServiceCore.Models.Response.ClientResponse Atualizar([FromBody] BancoDadosModel bancoDadosModel) { 
        
        // The token is checked before anything else, so a missing login is reported even when
        // KeyName is also missing.
        if(!userSession.isLogged(bancoDadosModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        // A key of "  " trims to length 0 and fails the same way as null.
        if((bancoDadosModel.KeyName == null) || bancoDadosModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setBancoDadosModel(bancoDadosModel);
        // An update replaces the entry in two steps: inactivate, then create. The first result is
        // kept so its error state can be tested.
        clientResponse = defaultService.Inativar();
        if(clientResponse.isErrorMessage()){
            return clientResponse;
        }

        // Runs only when Inativar reported no error; its response replaces the one from Inativar.
        return defaultService.Criar(); 
    }

    [Route("/bancodados_remover")]
    public CommonServiceCore.Models.Response.ClientResponse Remover([FromBody] BancoDadosModel bancoDadosModel)
    {
        if(!userSession.isLogged(bancoDadosModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((bancoDadosModel.KeyName == null) || bancoDadosModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setBancoDadosModel(bancoDadosModel);
        // Removal is an inactivation only; nothing is created afterwards.
        return defaultService.Inativar();  
    }

    [Route("/bancodados_criar")]
    public CommonServiceCore.Models.Response.ClientResponse Criar([FromBody] BancoDadosModel bancoDadosModel){ 
        if(!userSession.isLogged(bancoDadosModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((bancoDadosModel.KeyName == null) || bancoDadosModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setBancoDadosModel(bancoDadosModel); 
        return defaultService.Criar(); 
    }

    [Route("/bancodados_listartodos")]
    public CommonServiceCore.Models.Response.ClientResponse Listar([FromBody] BancoDadosModel bancoDadosModel){
        if(!userSession.isLogged(bancoDadosModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }

        // Listing skips the KeyName rule, so the model may carry only a token.
        defaultService.setBancoDadosModel(bancoDadosModel);
        return defaultService.ListarTodos(); 
    }
}
