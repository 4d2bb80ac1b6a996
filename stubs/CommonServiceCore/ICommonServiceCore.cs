// Stand-in for the maker's CommonServiceCore library, which no registry serves: the members that every
// *ServiceUow contract declares.
using CommonServiceCore.Model.Parameters;
using CommonServiceCore.Models.Response;

namespace CommonServiceCore.Service
{
    public interface ICommonServiceCore
    {
        ClientResponse Ativar();
        ClientResponse Criar();
        ClientResponse CriarEmpty();
        ClientResponse Editar();
        ClientResponse Inativar();
        ClientResponse Listar();
        ClientResponse ListarTodos();
        ClientResponse checkRegisterRequestModel();
        ClientResponse checkTableViewModel();
        void setRegisterRequestModel(RegisterRequestModel parametrosRegisterRequestModel);
        void setTableViewModel(TableViewModel parametrosTableViewModel);
    }
}
