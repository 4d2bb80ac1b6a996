/*
 * Exposes HTTP endpoints that create, remove, list and update application entries, each taking an
 * AplicativoModel from the JSON body. Every action first checks the body's token against the
 * session store through UserSession, and answers with an error response when no session is found.
 * Create, remove and update also reject a blank KeyName. Valid requests go to the injected
 * AplicativosServiceUow by calling setAplicativoModel right before the operation, because the
 * service reads its input from that stored model rather than from method arguments.
 */
using CommonServiceCore.Model.Parameters;
using CommonServiceCore.Models.Response;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Parameters;
using System;

namespace SettingsDriverCore.Controllers
{
    public class AplicativoController : Controller
    {
        /// <summary>
        /// Supplied by dependency injection. It keeps the model from the last setAplicativoModel
        /// call, so each action sets the model immediately before invoking an operation.
        /// </summary>
        private AplicativosServiceUow defaultService;
        /// <summary>
        /// Reused for the early error replies; Atualizar also replaces it with the service's own
        /// result.
        /// </summary>
        private ClientResponse clientResponse;
        private UserSession userSession;

        public AplicativoController(AplicativosServiceUow defaultService)
        {
            this.defaultService = defaultService;
            clientResponse = new ClientResponse();
            userSession = new UserSession();
        }

        [Route("/aplicativo_criar")]
        public ClientResponse Criar([FromBody] AplicativoModel aplicativoModel)
        {
            // A token with no stored value, or one holding only whitespace, counts as not logged
            // in.
            if(userSession.isLogged(aplicativoModel.token) == false)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Essa operação necessita de login!");
                return this.clientResponse;
            }

            // Whitespace-only names are rejected too; for example, "  " trims to length 0.
            if(aplicativoModel.KeyName == null || aplicativoModel.KeyName.Trim().Length < 1)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Nome da chave não informado!");
                return clientResponse;
            }

            defaultService.setAplicativoModel(aplicativoModel);
            return defaultService.Criar();
        }

        [Route("/aplicativo_remover")]
        public ClientResponse Remover([FromBody] AplicativoModel aplicativoModel)
        {
            if (userSession.isLogged(aplicativoModel.token) == false)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Essa operação necessita de login!");
                return this.clientResponse;
            }

            if (aplicativoModel.KeyName == null || aplicativoModel.KeyName.Trim().Length < 1)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Nome da chave não informado!");
                return clientResponse;
            }

            defaultService.setAplicativoModel(aplicativoModel);
            return defaultService.Inativar();
        }

        [Route("/aplicativo_listartodos")]
        public ClientResponse Listar([FromBody] AplicativoModel aplicativoModel)
        {
            if (userSession.isLogged(aplicativoModel.token) == false)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Essa operação necessita de login!");
                return this.clientResponse;
            }

            // Listing needs no KeyName, so only the login check runs before the service call;
            // paging values travel in the same model.
            defaultService.setAplicativoModel(aplicativoModel);
            return defaultService.ListarTodos();
        }

        [Route("/aplicativo_atualizar")]
        public ClientResponse Atualizar([FromBody] AplicativoModel aplicativoModel)
        {
            if (userSession.isLogged(aplicativoModel.token) == false)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Essa operação necessita de login!");
                return this.clientResponse;
            }

            if (aplicativoModel.KeyName == null || aplicativoModel.KeyName.Trim().Length < 1)
            {
                this.clientResponse.setErrorResponsePlain();
                this.clientResponse.setMessage("Nome da chave não informado!");
                return clientResponse;
            }

            defaultService.setAplicativoModel(aplicativoModel);
            // An update is performed as Inativar followed by Criar on the same model. If Inativar
            // reports an error, that response is returned and Criar never runs.
            clientResponse = defaultService.Inativar();
            
            if(clientResponse.isErrorMessage() == true)
            {
                return clientResponse;
            }

            // Reached only after a successful Inativar; the create result becomes the update's
            // response.
            return defaultService.Criar();
        }
    }
}
