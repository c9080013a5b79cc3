/*
 * Exposes product and subcategory data as ASMX web methods, and each data method opens its own
 * ComercioDataContext in a using block, so no context or tracked state is shared between calls.
 * Reads materialize their results with ToList or FirstOrDefault before the context is disposed.
 * Writes queue inserts, edits or deletes and persist them with a single SubmitChanges call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.ComponentModel;
using EComerce.WebServiceBelbetro;

namespace WebServiceBelbetro
{
    /// <summary>
    /// Descrição resumida de Operacao
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Operacao : System.Web.Services.WebService
    {

        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }
        [WebMethod]
        public List<PRODUTO> GetProdutos( string consulta)
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {

                // ToList runs the name-substring query while the context is still open, because a
                // deferred query could not run after disposal.
                return con.PRODUTOs.Where(f => f.NOME.Contains(consulta)).ToList();
            }
            
        }
        [WebMethod]
        public  PRODUTO GetProduto(int id)
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {

                // Returns null when no product has that id.
                return con.PRODUTOs.Where(f => f.IDPRODUTO == id).FirstOrDefault();
            }

        }
        [WebMethod]
        public void InserirProduto( PRODUTO produto)
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {
                con.PRODUTOs.InsertOnSubmit(produto);
                // Without SubmitChanges the queued insert is discarded when the context is
                // disposed.
                con.SubmitChanges();
            }
        }
        [WebMethod]
        public List<SUBCATEGORIA> GetSubCategoria()
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {
                return con.SUBCATEGORIAs.ToList();
            }
        }
        [WebMethod]
        public void UpdateProduto(PRODUTO produto)
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {
                // Single throws when no row matches, so an unknown id fails the call. Only the
                // four fields below are copied, and the other columns keep their stored values.
                PRODUTO produtoGravado = con.PRODUTOs.Single(f => f.IDPRODUTO == produto.IDPRODUTO);
                produtoGravado.NOME = produto.NOME;
                produtoGravado.PRECOSEMCOMISSAO = produto.PRECOSEMCOMISSAO;
                produtoGravado.UNIDADE = produto.UNIDADE;
                produtoGravado.ATIVO = produto.ATIVO;
                con.SubmitChanges();
            }
        }
        [WebMethod]
        public void DeletarProduto(int idproduto)
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {
                // Single throws if the id does not exist, so nothing is deleted in that case.
                PRODUTO produto = con.PRODUTOs.Single(f => f.IDPRODUTO == idproduto);
                con.PRODUTOs.DeleteOnSubmit(produto);
                con.SubmitChanges();
            }
        }
        [WebMethod]
        public void DeletarAll(int idproduto)
        {
            using (ComercioDataContext con = new ComercioDataContext())
            {
                // Queues a delete for every product row, and SubmitChanges then removes them
                // together.
                con.PRODUTOs.DeleteAllOnSubmit(con.PRODUTOs);
                con.SubmitChanges();
            }
        }
    }
}
