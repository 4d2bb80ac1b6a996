using System.Collections.Generic;

namespace SettingsDriverCore.Models.Entities
{
    /// <summary>
    /// Everything that the data file holds, one list for each kind of entry.
    /// </summary>
    public class BucketEntity
    {
        public List<AplicativoEntity> Aplicativos { get; set; } = new List<AplicativoEntity>();
        public List<ArquivosSistemaEntity> Arquivos { get; set; } = new List<ArquivosSistemaEntity>();
        public List<BancoDadosEntity> BancoDados { get; set; } = new List<BancoDadosEntity>();
        public List<EmailEntity> Emails { get; set; } = new List<EmailEntity>();
        public List<ServidorEntity> Servidores { get; set; } = new List<ServidorEntity>();
    }
}
