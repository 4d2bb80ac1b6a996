/*
 * Abstract base that turns ICommonServiceCore into a class whose subclasses must override every
 * operation. Unlike the other bases here, it adds no setter for an entity-specific model, so any
 * request data a subclass needs can only arrive through setRegisterRequestModel or
 * setTableViewModel.
 */
using CommonServiceCore.Models.Response;
using CommonServiceCore.Service;

namespace SettingsDriverCore.Core.Struct.Transient
{
    public abstract class ConfiguracaoServiceUow : ICommonServiceCore
    {
        /// <summary>
        /// The fully qualified ClientResponse here names the same type as the imported
        /// ClientResponse used below.
        /// </summary>
        public abstract CommonServiceCore.Models.Response.ClientResponse Ativar();
        public abstract CommonServiceCore.Models.Response.ClientResponse Criar();
        public abstract CommonServiceCore.Models.Response.ClientResponse CriarEmpty();
        public abstract CommonServiceCore.Models.Response.ClientResponse Editar();
        public abstract CommonServiceCore.Models.Response.ClientResponse Inativar();
        public abstract CommonServiceCore.Models.Response.ClientResponse Listar();
        public abstract CommonServiceCore.Models.Response.ClientResponse ListarTodos();
        public abstract ClientResponse checkRegisterRequestModel();
        public abstract ClientResponse checkTableViewModel();
        public abstract void setRegisterRequestModel(CommonServiceCore.Model.Parameters.RegisterRequestModel parametrosRegisterRequestModel);
        public abstract void setTableViewModel(CommonServiceCore.Model.Parameters.TableViewModel parametrosTableViewModel);


    }
}
