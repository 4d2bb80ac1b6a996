/*
 * Maps HTTP routes for ServidorModel records onto ServidorServiceUow: update, create, remove and
 * list-all. The token is validated with UserSession before anything else. Then, except for
 * listing, KeyName must be non-null and non-blank after trimming. On either failure the
 * controller's ClientResponse is set to an error with a message and returned. Otherwise the model
 * goes to setServidorModel, and the chosen service operation's ClientResponse is returned. An
 * update runs Inativar and then Criar, and it aborts if Inativar reports an error.
 */
using Microsoft.AspNetCore.Mvc;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Controllers;

public class ServidorController : Controller
{
    /// <summary>
    /// The service operations read the model stored by setServidorModel, so every action sets it
    /// before calling them.
    /// </summary>
    private ServidorServiceUow defaultService;
    /// <summary>
    /// Written only on validation failure, except in Atualizar, which assigns it the Inativar
    /// result.
    /// </summary>
    private CommonServiceCore.Models.Response.ClientResponse clientResponse;
    private UserSession userSession;
    public ServidorController(ServidorServiceUow defaultService)
    {
        this.defaultService = defaultService;
        clientResponse = new CommonServiceCore.Models.Response.ClientResponse();
        userSession = new UserSession();
    }

    [Route("/servidor_atualizar")]
    public CommonServiceCore.Models.Response.ClientResponse Atualizar([FromBody] ServidorModel servidorModel) { 
        // A missing login wins over a missing key, since this check comes first.
        if(!userSession.isLogged(servidorModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        // Whitespace-only keys count as missing: "\t" trims to an empty string.
        if((servidorModel.KeyName == null) || servidorModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        defaultService.setServidorModel(servidorModel);
        // First half of the update: the current entry is inactivated, and a flagged error is
        // returned without recreating it.
        clientResponse = defaultService.Inativar();
        if(clientResponse.isErrorMessage()){
            return clientResponse;
        }

        // Reached only when Inativar succeeded; Criar's response replaces the earlier one.
        return defaultService.Criar(); 
    }

    [Route("/servidor_criar")]
    public CommonServiceCore.Models.Response.ClientResponse Criar([FromBody] ServidorModel servidorModel){ 
        
        if(!userSession.isLogged(servidorModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((servidorModel.KeyName == null) || servidorModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setServidorModel(servidorModel); 
        return defaultService.Criar(); 
    }

    [Route("/servidor_remover")]
    public CommonServiceCore.Models.Response.ClientResponse Remover([FromBody] ServidorModel servidorModel)
    {
        if(!userSession.isLogged(servidorModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((servidorModel.KeyName == null) || servidorModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setServidorModel(servidorModel);
        // Removal deactivates through Inativar and does not create anything afterwards.
        return defaultService.Inativar();  
    }

    [Route("/servidor_listartodos")]
    public CommonServiceCore.Models.Response.ClientResponse Listar([FromBody] ServidorModel servidorModel){
        if(!userSession.isLogged(servidorModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }

        defaultService.setServidorModel(servidorModel);
        // Listing only needs a valid token; KeyName is not checked.
        return defaultService.ListarTodos(); 
    }
}
