/*
 * Manages file-resource entries held in ManagerBucket's data, each identified by KeyName and
 * carrying a Name and a Path. setArquivosSistemaModel must be called first, because Criar,
 * Inativar and ListarTodos all read the stored model. Criar checks the name, refuses a KeyName
 * that already exists and appends a new entity before saving. Inativar removes an entry by key and
 * saves. ListarTodos returns a requested page of entries in a JSON envelope. Any exception inside
 * these three becomes a plain error response, while the members that only throw
 * NotSupportedException let the exception reach the caller.
 */
using System.Linq;
using CommonServiceCore.Models.Response;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Entities;
using SettingsDriverCore.Models.Parameters;
using Newtonsoft.Json.Linq;
using CommonServiceCore.Model.Parameters;

namespace SettingsDriverCore.Core.Services
{
    public class ArquivosService : ArquivosServiceUow
    {
        /// <summary>
        /// Request data read by Criar, Inativar and ListarTodos; it is replaced only by
        /// setArquivosSistemaModel and is kept across calls.
        /// </summary>
        private ArquivosSistemaModel arquivosSistemaModel;       
        /// <summary>
        /// Shared, reused response: every operation returns this same instance after setting its
        /// status and message.
        /// </summary>
        private ClientResponse clientResponse;
        private DataDefense dataDefense;

        /// <summary>
        /// Creates the response object and configures DataDefense once for the lifetime of the
        /// instance.
        /// </summary>
        public ArquivosService()
        {
            clientResponse = new ClientResponse();
            dataDefense = new DataDefense();
            dataDefense.setConfiguration();
        }

        /// <summary>
        /// Not supported by this service; like the other throwing members, the exception is not
        /// caught here.
        /// </summary>
        public override ClientResponse checkRegisterRequestModel()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse checkTableViewModel()
        {
            throw new System.NotSupportedException();
        }

        public override void setRegisterRequestModel(CommonServiceCore.Model.Parameters.RegisterRequestModel parametrosRegisterRequestModel)
        {
            throw new System.NotSupportedException();
        }

        public override void setTableViewModel(CommonServiceCore.Model.Parameters.TableViewModel parametrosTableViewModel)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Stores the model that the following operations read; calling an operation before this
        /// leaves the field unset and leads to the catch path.
        /// </summary>
        public override void setArquivosSistemaModel(ArquivosSistemaModel arquivosSistemaModel)
        {
            this.arquivosSistemaModel = arquivosSistemaModel;
        }

        public override ClientResponse Criar()
        {
            try
            {
                // Clears state left on the shared response by a previous call.
                clientResponse.clear();
                // Rejects null, empty or all-space names, so "  " fails while " a " passes and is
                // stored with its spaces.
                if (arquivosSistemaModel.KeyName == null || arquivosSistemaModel.KeyName.Trim().Length < 1)
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("Nome da entidade do recurso não informado!");
                    return clientResponse;
                }
                // Data is loaded before the existence check, so the check and the insertion see
                // the same collections.
                ManagerBucket.LoadData();
                // A KeyName already present is refused, which keeps KeyName unique among entries
                // created here.
                if (ManagerBucket.ExisteArquivoSistema(arquivosSistemaModel.KeyName))
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("A entidade do recurso já existe, use outro nome!");
                    return clientResponse;
                }

                // The new entity takes KeyName, Name and Path from the model; no other fields are
                // set.
                ArquivosSistemaEntity arquivosSistemaEntity = new ArquivosSistemaEntity();
                arquivosSistemaEntity.KeyName = arquivosSistemaModel.KeyName;
                arquivosSistemaEntity.Name = arquivosSistemaModel.Name;
                arquivosSistemaEntity.Path = arquivosSistemaModel.Path;               

                // Appended to the Arquivos collection in memory, and written only when SaveData
                // runs.
                ManagerBucket.getData().Arquivos.Add(arquivosSistemaEntity);

                ManagerBucket.SaveData();

                clientResponse.setSuccessResponsePlain();
                clientResponse.setMessage("Entidade do recurso registrada com sucesso!");
                return clientResponse;
            }
            catch (System.Exception error)
            {
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na gravação da entidade do recurso!");
                return clientResponse;
            }
        }

        public override ClientResponse CriarEmpty()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse Editar()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse Ativar()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse Inativar()
        {
            try
            {
                clientResponse.clear();
                // Same name validation as Criar, done before loading.
                if (arquivosSistemaModel.KeyName == null || arquivosSistemaModel.KeyName.Trim().Length < 1)
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("Nome da entidade do aplicativo não informado!");
                    return clientResponse;
                }
                ManagerBucket.LoadData();
                // A key that is not present is reported as an error instead of succeeding
                // silently.
                if (!ManagerBucket.ExisteArquivoSistema(arquivosSistemaModel.KeyName))
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("A entidade do aplicativo não existe!");
                    return clientResponse;
                }

                // Removal goes through RemoveArquivo by key, and SaveData then persists the
                // result.
                ManagerBucket.RemoveArquivo(arquivosSistemaModel.KeyName);

                ManagerBucket.SaveData();
                clientResponse.setSuccessResponsePlain();
                clientResponse.setMessage("Entidade de aplicativo removida com sucesso!");
                return clientResponse;
            }
            catch (System.Exception error)
            {
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na remoção da entidade do aplicativo!");
                return clientResponse;
            }
        }

        public override ClientResponse Listar()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse ListarTodos()
        {
            try
            {
                JArray arquivosSistema = new JArray();
                ManagerBucket.LoadData();
                JObject arquivoSistemaObject;
                // maxResults in the envelope is this total of all entries, not the size of the
                // page.
                var resultsTotal = ManagerBucket.getData().Arquivos.Count;
                // Counting from the last entry, 10 entries at a page size of 5 give a maxPage of 2
                // and 11 give 3; an empty list keeps 1, and a page size of zero throws into the catch.
                int maxPage = (resultsTotal - 1) / arquivosSistemaModel.pageSize + 1;
                // Page 1 starts at the first entry. For example, pageSize 4 and page 3 skip 8
                // entries and take up to 4, so 10 entries give entries 9 and 10. The query is
                // deferred and runs twice, once here in the foreach and once in Count().
                var resultsPaged = ManagerBucket.getData().Arquivos.AsQueryable().Skip(arquivosSistemaModel.pageSize * (arquivosSistemaModel.page - 1)).Take(arquivosSistemaModel.pageSize);
                foreach (ArquivosSistemaEntity arquivosSistemaEntity in resultsPaged)
                {
                    arquivoSistemaObject = new JObject();
                    // Each entry is serialised as an object with KeyName, Name and Path.
                    arquivoSistemaObject.Add("KeyName", arquivosSistemaEntity.KeyName);
                    arquivoSistemaObject.Add("Name", arquivosSistemaEntity.Name);
                    arquivoSistemaObject.Add("Path", arquivosSistemaEntity.Path);                   
                    arquivosSistema.Add(arquivoSistemaObject);
                }
                // Wraps the page as dados, next to the requested page and pageSize and the
                // computed maxPage.
                JObject arquivosObject = new JObject();
                arquivosObject.Add("dados", arquivosSistema);
                arquivosObject.Add("page", arquivosSistemaModel.page);
                arquivosObject.Add("maxPage", maxPage);
                arquivosObject.Add("pageSize", arquivosSistemaModel.pageSize);
                arquivosObject.Add("maxResults", resultsTotal);
                // Counting the same deferred page again gives the number of objects placed in
                // dados.
                arquivosObject.Add("results", resultsPaged.Count());

                // This path uses setSuccessResponse rather than the Plain variant, and attaches
                // the envelope through setData.
                clientResponse.setSuccessResponse();
                clientResponse.setMessage("OK");
                clientResponse.setData(arquivosObject);
                return clientResponse;
            }
            catch (System.Exception error)
            {
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na listagem dos arquivos!");
                return clientResponse;
            }
        }
    }
}
