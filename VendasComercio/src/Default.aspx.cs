/*
 * Signs a user in with forms authentication by matching the typed login and password against the
 * USUARIO table, and tints the sign-in button with a colour kept in a "cor" cookie. Page_Load
 * applies that cookie on each request when it is present. ButtonEntrar_Click queries the database,
 * issues the authentication cookie named after the matched row's Nome column and redirects. Any
 * error is written into the response instead.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;

namespace VendasComercio
{
    public partial class _Default : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie comes from the Restrito Default page; without it the button keeps its
            // default style.
            if (Request.Cookies.AllKeys.Contains("cor"))
            {
                ButtonEntrar.Style.Add(HtmlTextWriterStyle.BackgroundColor, Request.Cookies["cor"].Value);
            }
        }

        protected void ButtonEntrar_Click(object sender, EventArgs e)
        {

            try
            {

                using (SqlConnection Conexao = new SqlConnection(ConfigurationManager.ConnectionStrings["ConexaoBanco"].ConnectionString))
                {
                    Conexao.Open();
                    SqlCommand Comando = new SqlCommand();
                    Comando.Connection = Conexao;
                    Comando.CommandText = "SELECT * FROM USUARIO WHERE SENHA=@SENHA AND LOGIN=@LOGIN";
                    Comando.Parameters.Add("@SENHA", System.Data.SqlDbType.VarChar).Value = TextBoxSenha.Text;
                    Comando.Parameters.Add("@LOGIN", System.Data.SqlDbType.VarChar).Value = TextBoxLogin.Text;
                    System.Data.DataTable Tabela = new System.Data.DataTable();
                    // Every matching row is loaded, but only the first is used below.
                    Tabela.Load(Comando.ExecuteReader());

                    // With no match, the catch writes "Login Inválido" to the page and no redirect
                    // happens.
                    if (Tabela.Rows.Count == 0)
                        throw new Exception("Login Inválido");

                    FormsAuthenticationTicket ticket;

                    string cookie;

                    // Persistent ticket named by Nome, expiring 20 minutes after issue.
                    ticket = new FormsAuthenticationTicket(Tabela.Rows[0]["Nome"].ToString(), true, 20);
                    cookie = FormsAuthentication.Encrypt(ticket);

                    Response.Cookies.Add(new HttpCookie(FormsAuthentication.FormsCookieName, cookie));
                    // Redirects to the requested page or the default one.
                    FormsAuthentication.RedirectFromLoginPage(Tabela.Rows[0]["Nome"].ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);

            }

        }
    }
}
