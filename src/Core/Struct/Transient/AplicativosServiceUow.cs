using CommonServiceCore.Models.Response;
using CommonServiceCore.Service;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Core.Struct.Transient
{
    /// <summary>
    /// Contract for the client application entry service; adds a setter for the model that the
    /// operations read, on top of the common service members.
    /// </summary>
    public abstract class AplicativosServiceUow : ICommonServiceCore
    {
        public abstract ClientResponse Ativar();
        public abstract ClientResponse Criar();
        public abstract ClientResponse CriarEmpty();
        public abstract ClientResponse Editar();
        public abstract ClientResponse Inativar();
        public abstract ClientResponse Listar();
        public abstract ClientResponse ListarTodos();
        public abstract ClientResponse checkRegisterRequestModel();
        public abstract ClientResponse checkTableViewModel();
        public abstract void setRegisterRequestModel(CommonServiceCore.Model.Parameters.RegisterRequestModel parametrosRegisterRequestModel);
        public abstract void setTableViewModel(CommonServiceCore.Model.Parameters.TableViewModel parametrosTableViewModel);

        /// <summary>
        /// Call this before Criar, Inativar or ListarTodos, since those read fields of the stored
        /// model.
        /// </summary>
        public abstract void setAplicativoModel(AplicativoModel aplicativoModel);
    }
}
