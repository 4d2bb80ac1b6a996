/*
 * Abstract base for a server-entry service with the same shape as the other bases: all
 * ICommonServiceCore operations stay abstract, and setServidorModel is added to pass in a
 * ServidorModel.
 */
using CommonServiceCore.Models.Response;
using CommonServiceCore.Service;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Core.Struct.Transient
{
    public abstract class ServidorServiceUow : ICommonServiceCore
    {
        public abstract ClientResponse Ativar();
        public abstract ClientResponse checkRegisterRequestModel();
        public abstract ClientResponse checkTableViewModel();
        public abstract ClientResponse Criar();
        public abstract ClientResponse CriarEmpty();
        public abstract ClientResponse Editar();
        public abstract ClientResponse Inativar();
        public abstract ClientResponse Listar();
        public abstract ClientResponse ListarTodos();
        public abstract void setRegisterRequestModel(CommonServiceCore.Model.Parameters.RegisterRequestModel parametrosRegisterRequestModel);
        public abstract void setTableViewModel(CommonServiceCore.Model.Parameters.TableViewModel parametrosTableViewModel);
        /// <summary>
        /// Declared abstract, so every subclass must provide its own way of taking in the
        /// ServidorModel.
        /// </summary>
        public abstract void setServidorModel(ServidorModel servidorModel);
    }
}
