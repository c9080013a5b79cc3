/*
 * Lets a signed-in user pick a colour that the login page later applies to its button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace VendasComercio.Restrito
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void ButtonGravar_Click(object sender, EventArgs e)
        {
            HttpCookie c = new HttpCookie("cor", DropDownListCor.SelectedValue);
            // The cookie lasts three days from the server's local time.
            c.Expires = DateTime.Now.AddDays(3);
            Response.Cookies.Add(c);


        }
    }
}
