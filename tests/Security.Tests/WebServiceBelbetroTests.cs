/*
 * Calls the web service on port 8081 by building SOAP 1.1 envelopes as strings, posting them with
 * a SOAPAction header, and reading the <method>Response element in the tempuri namespace. Argument
 * XML is inserted as given, without escaping. Each instance makes a unique product name, so Insert
 * can find its own row among the others by searching on part of that name. Count lists every
 * product through an empty query.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using EComerce;
using Xunit;

namespace Security.Tests
{
    /// <summary>The Operacao service as run-web.sh serves it, called with SOAP envelopes.</summary>
    public class WebServiceBelbetroTests
    {
        static readonly XNamespace Tempuri = "http://tempuri.org/";
        readonly HttpClient client = new HttpClient();
        readonly string name = "Produto " + Guid.NewGuid().ToString("N");

        HttpResponseMessage Call(string method, string arguments)
        {
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://tempuri.org/\">" + arguments + "</" + method + "></soap:Body></soap:Envelope>";
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:8081/Operacao.asmx") { Content = new StringContent(envelope, Encoding.UTF8, "text/xml") };
            // The action is the namespace plus the method, in quotes.
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
            return client.SendAsync(request).Result;
        }

        XElement Result(string method, string arguments = "")
        {
            HttpResponseMessage response = Call(method, arguments);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Single throws unless exactly one response element for the method comes back.
            return XDocument.Parse(response.Content.ReadAsStringAsync().Result).Descendants(Tempuri + method + "Response").Single();
        }

        /// <summary>
        /// The elements are written in a fixed order, FOTO is always foto.png, and ativo is written
        /// as lowercase true or false.
        /// </summary>
        static string Produto(int id, string nome, string preco, string unidade, bool ativo)
        {
            return "<produto><IDPRODUTO>" + id + "</IDPRODUTO><NOME>" + nome + "</NOME><PRECOSEMCOMISSAO>" + preco + "</PRECOSEMCOMISSAO><UNIDADE>" + unidade
                + "</UNIDADE><ATIVO>" + (ativo ? "true" : "false") + "</ATIVO><FOTO>foto.png</FOTO></produto>";
        }

        int Insert()
        {
            Result("InserirProduto", Produto(0, name, "10.50", "UN", true));
            // name is "Produto " (8 characters) plus 32 hex digits. Substring(10) keeps the last
            // 30 digits, so the search runs on a fragment of the name. Max takes the largest
            // matching id, because a test that inserts twice gets two rows with the same name.
            return (int)Result("GetProdutos", "<consulta>" + name.Substring(10) + "</consulta>").Descendants(Tempuri + "IDPRODUTO").Max(e => (int)e);
        }

        int Count() => Result("GetProdutos", "<consulta></consulta>").Descendants(Tempuri + "PRODUTO").Count();

        [Fact]
        public void HelloWorldInsertAndFindByNameAndId()
        {
            Assert.Equal("Hello World", (string)Result("HelloWorld"));
            int id = Insert();
            XElement produto = Result("GetProduto", "<id>" + id + "</id>").Element(Tempuri + "GetProdutoResult");
            Assert.Equal(name, (string)produto.Element(Tempuri + "NOME"));
            Assert.Equal(10.50m, (decimal)produto.Element(Tempuri + "PRECOSEMCOMISSAO"));
            // An id 100000 above the new one gives an empty result element with no children.
            Assert.Empty(Result("GetProduto", "<id>" + (id + 100000) + "</id>").Elements());
        }

        [Fact]
        public void UpdateProdutoChangesNameNetPriceUnitAndActive()
        {
            int id = Insert();
            Result("UpdateProduto", Produto(id, name + " novo", "99.90", "CX", false));
            XElement produto = Result("GetProduto", "<id>" + id + "</id>").Element(Tempuri + "GetProdutoResult");
            Assert.Equal(name + " novo", (string)produto.Element(Tempuri + "NOME"));
            Assert.Equal(99.90m, (decimal)produto.Element(Tempuri + "PRECOSEMCOMISSAO"));
            Assert.Equal("CX", (string)produto.Element(Tempuri + "UNIDADE"));
            Assert.False((bool)produto.Element(Tempuri + "ATIVO"));
        }

        [Fact]
        public void GetSubCategoriaListsTheSubcategories()
        {
            // One random id serves as both the subcategory key and the category key, kept from
            // 1000 up.
            int id = new Random().Next(1000, int.MaxValue);
            using (ComercioEntities comercio = new ComercioEntities(SqlServerFixture.ConfigConnectionString))
            {
                SUBCATEGORIA subcategoria = SUBCATEGORIA.CreateSUBCATEGORIA(id, name);
                subcategoria.Categoria = Categoria.CreateCategoria(id, "Categoria " + id);
                comercio.AddToSUBCATEGORIA(subcategoria);
                comercio.SaveChanges();
            }
            // The service returns every subcategory; Single picks the one with this id.
            XElement found = Result("GetSubCategoria").Descendants(Tempuri + "SUBCATEGORIA").Single(s => (int)s.Element(Tempuri + "SUBCATEGORIAID") == id);
            Assert.Equal(name, (string)found.Element(Tempuri + "NOME"));
            Assert.Equal(id, (int)found.Element(Tempuri + "CategoriaID"));
        }

        [Fact]
        public void DeletarProdutoRemovesOneAndDeletarAllRemovesEvery()
        {
            int id = Insert();
            Insert();
            int before = Count();
            Result("DeletarProduto", "<idproduto>" + id + "</idproduto>");
            Assert.Equal(before - 1, Count());
            // 0 is passed as idproduto, and the count afterwards must be 0.
            Result("DeletarAll", "<idproduto>0</idproduto>");
            Assert.Equal(0, Count());
        }

        [Fact]
        public void UnknownIdsGiveAFaultAndChangeNothing()
        {
            int id = Insert();
            int before = Count();
            // For unknown ids, delete answers with status 500 and update answers with a
            // soap:Fault. The count and the stored name must stay as they were.
            HttpResponseMessage delete = Call("DeletarProduto", "<idproduto>" + (id + 100000) + "</idproduto>");
            HttpResponseMessage update = Call("UpdateProduto", Produto(id + 100000, "Outro", "1", "UN", true));
            Assert.Equal(HttpStatusCode.InternalServerError, delete.StatusCode);
            Assert.Contains("soap:Fault", update.Content.ReadAsStringAsync().Result);
            Assert.Equal(before, Count());
            Assert.Equal(name, (string)Result("GetProduto", "<id>" + id + "</id>").Descendants(Tempuri + "NOME").Single());
        }
    }
}
