/*
 * Manages app entries held in ManagerBucket's data. Criar validates a key name, refuses duplicates
 * and appends a new AplicativoEntity. Inativar removes an existing entry by key. ListarTodos
 * returns one page of all entries as JSON, together with paging figures. Callers must first hand
 * in the request through setAplicativoModel, because each of these operations reads the
 * aplicativoModel field; without it the access throws and the catch turns it into an error
 * response. Each operation loads the data before reading it, and the two that change it call
 * SaveData afterwards.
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
    public class AplicativosService : AplicativosServiceUow
    {
        /// <summary>
        /// Request data for the next operation, set by setAplicativoModel; it stays in place
        /// between calls, so a later operation reuses the last model set.
        /// </summary>
        private AplicativoModel aplicativoModel;       
        /// <summary>
        /// One response object shared by every call on this instance: each operation sets status
        /// and message on it and returns this same object, so a caller holding an earlier result
        /// sees it change on the next call.
        /// </summary>
        private ClientResponse clientResponse;
        private DataDefense dataDefense;

        /// <summary>
        /// Builds the shared response and configures DataDefense once per instance.
        /// </summary>
        public AplicativosService()
        {
            clientResponse = new ClientResponse();
            dataDefense = new DataDefense();
            dataDefense.setConfiguration();
        }

        /// <summary>
        /// This member, and every other one here whose body only throws NotSupportedException, is
        /// outside this service's scope; no try block surrounds the throw, so the exception reaches
        /// the caller instead of becoming an error response.
        /// </summary>
        public override void setRegisterRequestModel(CommonServiceCore.Model.Parameters.RegisterRequestModel parametrosRegisterRequestModel)
        {
            throw new System.NotSupportedException();
        }

        public override void setTableViewModel(CommonServiceCore.Model.Parameters.TableViewModel parametrosTableViewModel)
        {
            throw new System.NotSupportedException();
        }
        public override ClientResponse checkRegisterRequestModel()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse checkTableViewModel()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse Criar()
        {
            try
            {
                // Resets the shared response so that values left by an earlier call do not carry
                // into this one.
                clientResponse.clear();
                // A null, empty or whitespace-only name such as "  " is rejected before any data
                // is loaded; the duplicate check and the stored entity later use the untrimmed
                // value as given.
                if (aplicativoModel.KeyName == null || aplicativoModel.KeyName.Trim().Length < 1)
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("Nome da entidade do aplicativo não informado!");
                    return clientResponse;
                }
                // Loads first, so that the duplicate check and the Add below both work on the
                // collections behind getData().
                ManagerBucket.LoadData();
                // Refusing an existing name keeps each KeyName at most once among the entries
                // added through this path.
                if (ManagerBucket.ExisteAplicativo(aplicativoModel.KeyName))
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("A entidade do aplicativo já existe, use outro nome!");
                    return clientResponse;
                }

                // Only these four fields are copied from the model into the new entity.
                AplicativoEntity aplicativoEntity = new AplicativoEntity();                
                aplicativoEntity.isCorsEnabled = aplicativoModel.isCorsEnabled;
                aplicativoEntity.AddrCors = aplicativoModel.AddrCors;
                aplicativoEntity.isAutoCreateUserEnabled = aplicativoModel.isAutoCreateUserEnabled;
                aplicativoEntity.KeyName = aplicativoModel.KeyName;

                // The entry is added to the loaded collection before saving, so if SaveData
                // throws, the catch still reports an error even though the Add has already run.
                ManagerBucket.getData().Aplicativos.Add(aplicativoEntity);

                ManagerBucket.SaveData();

                clientResponse.setSuccessResponsePlain();
                clientResponse.setMessage("Entidade do aplicativo registrada com sucesso!");
                return clientResponse;
            }
            catch (System.Exception error)
            {
                // Any exception, including a missing aplicativoModel, ends here as a plain error
                // with a fixed message; the exception's details are not passed on.
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na gravação da entidade do aplicativo!");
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
                // Same name rule as in Criar: null or blank names stop the call before loading.
                if (aplicativoModel.KeyName == null || aplicativoModel.KeyName.Trim().Length < 1)
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("Nome da entidade do aplicativo não informado!");
                    return clientResponse;
                }
                ManagerBucket.LoadData();
                // Removing a name that is not present is reported as an error rather than being
                // treated as a no-op.
                if (!ManagerBucket.ExisteAplicativo(aplicativoModel.KeyName))
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("A entidade do aplicativo não existe!");
                    return clientResponse;
                }

                // Deletion by key is handed to RemoveAplicativos, and the result is then persisted
                // by SaveData.
                ManagerBucket.RemoveAplicativos(aplicativoModel.KeyName);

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
                // The page is built as a JSON array with one object per entity, and is then
                // wrapped in an envelope of paging figures.
                JArray aplicativos = new JArray();
                ManagerBucket.LoadData();
                JObject aplicativoObject;
                var resultsTotal = ManagerBucket.getData().Aplicativos.Count;
                // Counting from the last entry, 10 entries at a page size of 5 give a maxPage of 2
                // and 11 give 3; an empty list keeps 1, and a page size of zero throws into the catch.
                int maxPage = (resultsTotal - 1) / aplicativoModel.pageSize + 1;
                // Pages start at 1. With 11 entries and a pageSize of 5, page 2 skips 5 and
                // returns entries 6 to 10, while page 3 skips 10 and returns only the 11th. The
                // query is deferred, so it runs once for the foreach and again for Count() below.
                var resultsPaged = ManagerBucket.getData().Aplicativos.AsQueryable().Skip(aplicativoModel.pageSize * (aplicativoModel.page - 1)).Take(aplicativoModel.pageSize);
                foreach (AplicativoEntity aplicativoEntity in resultsPaged)
                {
                    aplicativoObject = new JObject();
                    // Each entity becomes an object with these four keys.
                    aplicativoObject.Add("KeyName", aplicativoEntity.KeyName);
                    aplicativoObject.Add("isCorsEnabled", aplicativoEntity.isCorsEnabled);
                    aplicativoObject.Add("AddrCors", aplicativoEntity.AddrCors);
                    aplicativoObject.Add("isAutoCreateUserEnabled", aplicativoEntity.isAutoCreateUserEnabled);
                    aplicativos.Add(aplicativoObject);
                }
                // The envelope reports page and pageSize as requested, the computed maxPage,
                // maxResults as the total number of entries, and results as the number of entries
                // on this page.
                JObject aplicativosObject = new JObject();
                aplicativosObject.Add("dados", aplicativos);
                aplicativosObject.Add("page", aplicativoModel.page);
                aplicativosObject.Add("maxPage", maxPage);
                aplicativosObject.Add("pageSize", aplicativoModel.pageSize);
                aplicativosObject.Add("maxResults", resultsTotal);
                // Running the query again over the same loaded list yields the same page, so
                // results matches the length of the dados array.
                aplicativosObject.Add("results", resultsPaged.Count());

                // Unlike Criar and Inativar, which use the Plain variant, this path calls
                // setSuccessResponse and attaches the envelope with setData.
                clientResponse.setSuccessResponse();
                clientResponse.setMessage("OK");
                clientResponse.setData(aplicativosObject);
                return clientResponse;
            }
            catch (System.Exception error)
            {
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na listagem dos aplicativos!");
                return clientResponse;
            }
        }

        /// <summary>
        /// Must be called before Criar, Inativar or ListarTodos, since each of them reads this
        /// field without checking it.
        /// </summary>
        public override void setAplicativoModel(AplicativoModel aplicativoModel)
        {
            this.aplicativoModel = aplicativoModel;
        }
    }
}
