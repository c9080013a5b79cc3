/*
 * Master page for the restricted pages, whose Sair link signs the user out.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace VendasComercio.Restrito
{
    public partial class Comercio : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void LinkButtonSair_Click(object sender, EventArgs e)
        {
            // Removes the forms cookie first, so the login redirect finds no signed-in user.
            FormsAuthentication.SignOut();
            FormsAuthentication.RedirectToLoginPage();
        }
    }
}
