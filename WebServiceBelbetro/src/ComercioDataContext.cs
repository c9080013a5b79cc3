using System.Configuration;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using EComerce.WebServiceBelbetro;

namespace WebServiceBelbetro
{
    /// <summary>
    /// LINQ to SQL over the Comercio database. The PRODUTO and SUBCATEGORIA classes carry no mapping
    /// attributes, so the embedded Comercio.map maps them to the tables PRODUTOS and SUBCATEGORIA.
    /// </summary>
    public class ComercioDataContext : DataContext
    {
        static readonly MappingSource ComercioMap = XmlMappingSource.FromStream(typeof(ComercioDataContext).Assembly.GetManifestResourceStream("Comercio.map"));

        public ComercioDataContext()
            : base(ConfigurationManager.ConnectionStrings["ComercioConnectionString"].ConnectionString, ComercioMap)
        {
        }

        public Table<PRODUTO> PRODUTOs => GetTable<PRODUTO>();

        public Table<SUBCATEGORIA> SUBCATEGORIAs => GetTable<SUBCATEGORIA>();
    }
}
