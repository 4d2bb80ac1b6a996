/*
 * Handles HTTP routes for EmailModel records: update, remove, create and list-all, each forwarded
 * to EmailServiceUow. Every request must carry a token that UserSession.isLogged accepts. Every
 * request except listing must also carry a KeyName with at least one non-space character. Failures
 * return the controller's ClientResponse flagged as an error with a text message. After validation
 * the model is handed to setEmailModel, and then the matching parameterless service call produces
 * the response. Updating is inactivation followed by creation.
 */
using Microsoft.AspNetCore.Mvc;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Controllers;

public class EmailController : Controller
{
    /// <summary>
    /// Holds the model set by setEmailModel for the following operation, which is why the setter
    /// runs first in each action.
    /// </summary>
    private EmailServiceUow defaultService;
    /// <summary>
    /// Reused by every rejected request; Atualizar overwrites it with the service's Inativar
    /// response.
    /// </summary>
    private CommonServiceCore.Models.Response.ClientResponse clientResponse;
    private UserSession userSession;
    public EmailController(EmailServiceUow defaultService)
    {
        this.defaultService = defaultService;
        clientResponse = new CommonServiceCore.Models.Response.ClientResponse();
        userSession = new UserSession();
    }

    [Route("/email_atualizar")]
    public CommonServiceCore.Models.Response.ClientResponse Atualizar([FromBody] EmailModel emailModel) { 
        // Runs before the key check, so an unauthenticated request never reaches validation of
        // KeyName.
        if(!userSession.isLogged(emailModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        // Example: KeyName " " trims to "", so Length is 0 < 1 and the request is refused.
        if((emailModel.KeyName == null) || emailModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        defaultService.setEmailModel(emailModel);
        // The update deactivates the current entry first; an error here ends the update without
        // creating anything.
        clientResponse = defaultService.Inativar();
        if(clientResponse.isErrorMessage()){
            return clientResponse;
        }

        // Criar runs only after Inativar returned no error, and only its response reaches the
        // client.
        return defaultService.Criar(); 
    }

    [Route("/email_remover")]
    public CommonServiceCore.Models.Response.ClientResponse Remover([FromBody] EmailModel emailModel)
    {
        if(!userSession.isLogged(emailModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((emailModel.KeyName == null) || emailModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setEmailModel(emailModel);
        // Removal is Inativar alone.
        return defaultService.Inativar();  
    }

    [Route("/email_criar")]
    public CommonServiceCore.Models.Response.ClientResponse Criar([FromBody] EmailModel emailModel){ 
        if(!userSession.isLogged(emailModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((emailModel.KeyName == null) || emailModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setEmailModel(emailModel); 
        return defaultService.Criar(); 
    }

    [Route("/email_listartodos")]
    public CommonServiceCore.Models.Response.ClientResponse Listar([FromBody] EmailModel emailModel){
        if(!userSession.isLogged(emailModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }

        defaultService.setEmailModel(emailModel);
        // No KeyName check here, unlike the other three routes.
        return defaultService.ListarTodos(); 
    }
}
