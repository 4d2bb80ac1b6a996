/*
 * Exposes HTTP routes that create, remove, list and update records described by
 * ArquivosSistemaModel, handing the work to ArquivosServiceUow. Every action first checks the
 * request token with UserSession. Every action except listing also requires a non-blank KeyName. A
 * failed check returns the controller's own ClientResponse, marked as an error with a message, and
 * the service is never called. When the checks pass, the model is stored with
 * setArquivosSistemaModel and a parameterless service operation runs; its ClientResponse goes back
 * unchanged. An update is done as an inactivation followed by a creation.
 */
using Microsoft.AspNetCore.Mvc;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Controllers;

public class ArquivosController: Controller
{
    /// <summary>
    /// The service operations take no arguments, so each action must call setArquivosSistemaModel
    /// right before invoking one.
    /// </summary>
    private ArquivosServiceUow defaultService;
    /// <summary>
    /// Shared by every early-return error path in this controller instance; Atualizar replaces it
    /// with the service's inactivation result.
    /// </summary>
    private CommonServiceCore.Models.Response.ClientResponse clientResponse;
    private UserSession userSession;

    public ArquivosController(ArquivosServiceUow defaultService)
    {
        this.defaultService = defaultService;
        clientResponse = new CommonServiceCore.Models.Response.ClientResponse();
        userSession = new UserSession();
    }

    [Route("/arquivos_criar")]
    public CommonServiceCore.Models.Response.ClientResponse Criar([FromBody] ArquivosSistemaModel arquivosSistemaModel){ 
        // The login check comes before the KeyName check, so an anonymous request with a blank key
        // gets the login message.
        if(!userSession.isLogged(arquivosSistemaModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        // Null and whitespace-only keys are both rejected: "   " trims to length 0.
        if((arquivosSistemaModel.KeyName == null) || arquivosSistemaModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setArquivosSistemaModel(arquivosSistemaModel); 
        return defaultService.Criar(); 
    }

    [Route("/arquivos_remover")]
    public CommonServiceCore.Models.Response.ClientResponse Remover([FromBody] ArquivosSistemaModel arquivosSistemaModel)
    {
        if(!userSession.isLogged(arquivosSistemaModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((arquivosSistemaModel.KeyName == null) || arquivosSistemaModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setArquivosSistemaModel(arquivosSistemaModel);
        // Removal maps to Inativar, so this route deactivates the record through the service
        // rather than calling any other operation.
        return defaultService.Inativar();  
    }

    [Route("/arquivos_listartodos")]
    public CommonServiceCore.Models.Response.ClientResponse Listar([FromBody] ArquivosSistemaModel arquivosSistemaModel)
    {
        if(!userSession.isLogged(arquivosSistemaModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }

        // No KeyName check here, so listing is allowed with the key left empty.
        defaultService.setArquivosSistemaModel(arquivosSistemaModel);
        return defaultService.ListarTodos(); 
    }

    [Route("/arquivos_atualizar")]
    public CommonServiceCore.Models.Response.ClientResponse Atualizar([FromBody] ArquivosSistemaModel arquivosSistemaModel) { 
        
        if(!userSession.isLogged(arquivosSistemaModel.token))
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Essa operação necessita de login!"); 
            return clientResponse;
        }
        
        if((arquivosSistemaModel.KeyName == null) || arquivosSistemaModel.KeyName.Trim().Length < 1)
        {
            clientResponse.setErrorResponsePlain(); 
            clientResponse.setMessage("Nome da chave não informado!"); 
            return clientResponse;   
        }
        
        defaultService.setArquivosSistemaModel(arquivosSistemaModel);
        // Deactivate first; if the returned response flags an error, it is sent back as-is and
        // Criar never runs.
        clientResponse = defaultService.Inativar();
        if(clientResponse.isErrorMessage()){
            return clientResponse;
        }

        // Reached only after an inactivation without error; the caller sees only Criar's response,
        // and the inactivation response is discarded.
        return defaultService.Criar(); 
    }
}
