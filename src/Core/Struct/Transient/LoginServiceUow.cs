/*
 * Abstract base for a login service. Every ICommonServiceCore member is left abstract, and two
 * setters are added, one for a LoginModel and one for a TokenModel, so a subclass can be given
 * either kind of request data.
 */
using CommonServiceCore.Models.Response;
using CommonServiceCore.Service;
using SettingsDriverCore.Models.Parameters;

namespace SettingsDriverCore.Core.Struct.Transient
{
    public abstract class LoginServiceUow : ICommonServiceCore
    {
        public abstract ClientResponse Ativar();
        public abstract ClientResponse Criar();
        public abstract ClientResponse CriarEmpty();
        public abstract ClientResponse Editar();
        public abstract ClientResponse Inativar();
        public abstract ClientResponse Listar();
        public abstract ClientResponse ListarTodos();
        public abstract void setRegisterRequestModel(CommonServiceCore.Model.Parameters.RegisterRequestModel parametrosRegisterRequestModel);
        public abstract void setTableViewModel(CommonServiceCore.Model.Parameters.TableViewModel parametrosTableViewModel);
        public abstract ClientResponse checkRegisterRequestModel();
        public abstract ClientResponse checkTableViewModel();
        /// <summary>
        /// Both setters are abstract, so a subclass must implement each of them even if a given
        /// operation reads only one of the two models.
        /// </summary>
        public abstract void setLoginModel(LoginModel loginModel);
        public abstract void setTokenModel(TokenModel tokenModel);
    }
}
