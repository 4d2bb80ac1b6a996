/*
 * Manages database connection entries in ManagerBucket's data, each identified by KeyName and
 * holding host, port, pooling, database name, user and password. setBancoDadosModel must run
 * first, because Criar, Inativar and ListarTodos read that model. Criar validates the name,
 * refuses duplicates, copies the seven connection fields into a new entity, then adds and saves
 * it. Inativar deletes an existing entry by key and saves. ListarTodos pages through all entries
 * and returns them without the password field. Exceptions inside these three are turned into plain
 * error responses, while the throwing members let NotSupportedException reach the caller.
 */
using CommonServiceCore.Models.Response;
using SettingsDriverCore.Core.Commons;
using SettingsDriverCore.Core.Struct.Transient;
using SettingsDriverCore.Models.Entities;
using System.Linq;
using SettingsDriverCore.Models.Parameters;
using System;
using Newtonsoft.Json.Linq;
using CommonServiceCore.Model.Parameters;

namespace SettingsDriverCore.Core.Services
{
    public class BancoDadosService : BancoDadosServiceUow
    {
        /// <summary>
        /// Request model for the next operation, kept until setBancoDadosModel replaces it.
        /// </summary>
        private BancoDadosModel bancoDadosModel;       
        /// <summary>
        /// A single response instance per service, reused and returned by each operation.
        /// </summary>
        private ClientResponse clientResponse;
        private DataDefense dataDefense;

        /// <summary>
        /// Builds the shared response and configures DataDefense when the service is created.
        /// </summary>
        public BancoDadosService()
        {
            clientResponse = new ClientResponse();
            dataDefense = new DataDefense();
            dataDefense.setConfiguration();
        }

        /// <summary>
        /// Outside this service's scope; the exception propagates because no try block surrounds
        /// it.
        /// </summary>
        public override ClientResponse Ativar()
        {
            throw new System.NotSupportedException();
        }

        public override ClientResponse Criar()
        {
            try
            {
                // Starts from a cleared response so nothing from a previous call remains.
                clientResponse.clear();
                // Null, empty or whitespace-only names fail here before any data is loaded; the
                // untrimmed name is the one checked and stored.
                if (bancoDadosModel.KeyName == null || bancoDadosModel.KeyName.Trim().Length < 1)
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("Nome da entidade do banco de dados não informado!");
                    return clientResponse;
                }
                // Loads before checking, so both the duplicate test and the Add below act on the
                // collections returned by getData().
                ManagerBucket.LoadData();
                // A KeyName that already exists is refused, so two entries with the same name are
                // never created here.
                if (ManagerBucket.ExisteBancoDados(bancoDadosModel.KeyName))
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("A entidade do banco de dados já existe, use outro nome!");
                    return clientResponse;
                }

                // All seven connection fields, including DBPassword, are copied from the model
                // onto the entity.
                BancoDadosEntity bancoDadosEntity = new BancoDadosEntity();
                bancoDadosEntity.KeyName = bancoDadosModel.KeyName;
                bancoDadosEntity.HostDB = bancoDadosModel.HostDB;
                bancoDadosEntity.PortDB = bancoDadosModel.PortDB;
                bancoDadosEntity.PoolingDB = bancoDadosModel.PoolingDB;
                bancoDadosEntity.DBName = bancoDadosModel.DBName;
                bancoDadosEntity.DBUser = bancoDadosModel.DBUser;
                bancoDadosEntity.DBPassword = bancoDadosModel.DBPassword;

                // Added in memory first, and kept only once SaveData completes.
                ManagerBucket.getData().BancoDados.Add(bancoDadosEntity);

                ManagerBucket.SaveData();

                clientResponse.setSuccessResponsePlain();
                clientResponse.setMessage("Entidade de banco de dados registrada com sucesso!");
                return clientResponse;
            }
            catch (Exception error)
            {
                // Any exception, such as an unset bancoDadosModel or a failing save, returns this
                // fixed error message without the exception's details.
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na gravação da entidade do banco de dados!");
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

        public override ClientResponse Inativar()
        {
            try
            {
                clientResponse.clear();
                // Same blank-name rule as Criar.
                if (bancoDadosModel.KeyName == null || bancoDadosModel.KeyName.Trim().Length < 1)
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("Nome da entidade do banco de dados não informado!");
                    return clientResponse;
                }
                ManagerBucket.LoadData();
                // An unknown key produces an error response instead of a silent success.
                if (!ManagerBucket.ExisteBancoDados(bancoDadosModel.KeyName))
                {
                    clientResponse.setErrorResponsePlain();
                    clientResponse.setMessage("A entidade do banco de dados não existe!");
                    return clientResponse;
                }

                // RemoveBancoDados deletes by key, and the following SaveData persists that
                // deletion.
                ManagerBucket.RemoveBancoDados(bancoDadosModel.KeyName);

                ManagerBucket.SaveData();
                clientResponse.setSuccessResponsePlain();
                clientResponse.setMessage("Entidade de banco de dados registrada com sucesso!");
                return clientResponse;
            }
            catch (Exception error)
            {
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na remoção da entidade do banco de dados!");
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
                JArray bancos = new JArray();
                ManagerBucket.LoadData();
                JObject bancoObject;
                // Total number of entries, reported as maxResults and used for maxPage.
                var resultsTotal = ManagerBucket.getData().BancoDados.Count;
                // Counting from the last entry, 10 entries at a page size of 5 give a maxPage of 2
                // and 11 give 3; an empty list keeps 1, and a page size of zero throws into the catch.
                int maxPage = (resultsTotal - 1) / bancoDadosModel.pageSize + 1;
                // With pageSize 3 and page 2, three entries are skipped and up to three are taken,
                // so 7 entries give entries 4 to 6. The deferred query runs once in the loop and
                // again in Count().
                var resultsPaged = ManagerBucket.getData().BancoDados.AsQueryable().Skip(bancoDadosModel.pageSize * (bancoDadosModel.page - 1)).Take(bancoDadosModel.pageSize);
                foreach (BancoDadosEntity bancoDadosEntity in resultsPaged)
                {
                    bancoObject = new JObject();
                    // Six fields are written per entry; DBPassword, which Criar stores, is not
                    // included in the listing.
                    bancoObject.Add("KeyName", bancoDadosEntity.KeyName);
                    bancoObject.Add("HostDB", bancoDadosEntity.HostDB);
                    bancoObject.Add("PortDB", bancoDadosEntity.PortDB);
                    bancoObject.Add("PoolingDB", bancoDadosEntity.PoolingDB);
                    bancoObject.Add("DBName", bancoDadosEntity.DBName);
                    bancoObject.Add("DBUser", bancoDadosEntity.DBUser);
                    bancos.Add(bancoObject);
                }
                // Envelope fields: dados holds the page, page and pageSize echo the request,
                // maxPage is computed above, maxResults is the total and results is the page size
                // actually returned.
                JObject bancosDadosObject = new JObject();
                bancosDadosObject.Add("dados", bancos);
                bancosDadosObject.Add("page", bancoDadosModel.page);
                bancosDadosObject.Add("maxPage", maxPage);
                bancosDadosObject.Add("pageSize", bancoDadosModel.pageSize);
                bancosDadosObject.Add("maxResults", resultsTotal);
                // Counts the same page that the loop built, so it equals the number of items in
                // dados.
                bancosDadosObject.Add("results", resultsPaged.Count());

                // Success without the Plain suffix, paired with setData, because this response
                // carries the envelope.
                clientResponse.setSuccessResponse();
                clientResponse.setMessage("OK");
                clientResponse.setData(bancosDadosObject);
                return clientResponse;
            }
            catch (Exception error)
            {
                clientResponse.setErrorResponsePlain();
                clientResponse.setMessage("Erro na listagem do banco de dados!");
                return clientResponse;
            }
        }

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
        /// Call before Criar, Inativar or ListarTodos; each of them reads this field without
        /// checking it.
        /// </summary>
        public override void setBancoDadosModel(BancoDadosModel bancoDadosModel)
        {
            this.bancoDadosModel = bancoDadosModel;
        }
    }
}
