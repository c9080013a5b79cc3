/*
 * Uses the running site on port 8080 the way a user's browser would. The constructor adds a user
 * with a random login to the database named by the tests' config connection string, and tests sign
 * in with it by posting the login form. Each test instance has its own Browser, so cookies from
 * one test never reach another.
 */
using System;
using System.Net;
using System.Net.Http;
using EComerce;
using Xunit;

namespace Security.Tests
{
    /// <summary>The site as run-web.sh serves it, with a user added through ComercioEntities.</summary>
    public class VendasComercioTests
    {
        const string Site = "http://127.0.0.1:8080/";
        readonly Browser browser = new Browser();
        /// <summary>
        /// Eight hex characters of a new Guid keep each instance's login apart from earlier rows.
        /// </summary>
        readonly string login = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public VendasComercioTests()
        {
            using (ComercioEntities comercio = new ComercioEntities(SqlServerFixture.ConfigConnectionString))
            {
                // The id is random from 1000 up, to keep clear of keys already stored. A clash
                // would make SaveChanges throw.
                comercio.AddToUsuario(Usuario.CreateUsuario(new Random().Next(1000, int.MaxValue), "Usuário de teste", login, "s3nha", true));
                comercio.SaveChanges();
            }
        }

        HttpResponseMessage SignIn(string password)
        {
            // The login page is fetched first so its hidden fields go back with the post. The
            // button's name and value tell the server which button fired.
            return browser.Post(Site + "Default.aspx", browser.Page(Site + "Default.aspx"), "TextBoxLogin", login, "TextBoxSenha", password, "ButtonEntrar", "Entrar");
        }

        [Fact]
        public void AnonymousUsersAreSentToTheLoginPage()
        {
            HttpResponseMessage response = browser.Get(Site + "Restrito/Financeiro/Default.aspx");
            // Redirects are not followed, so the 302 itself is checked, with the return address in
            // the query string.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.StartsWith("/Default.aspx?ReturnUrl=", response.Headers.Location.OriginalString);
        }

        [Fact]
        public void AWrongPairWritesLoginInvalido()
        {
            HttpResponseMessage response = SignIn("errada");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Login Inválido", Browser.Body(response));
        }

        [Fact]
        public void ARightPairReachesTheRestrictedPagesInsideTheMaster()
        {
            HttpResponseMessage response = SignIn("s3nha");
            // A good password redirects to the restricted home. The sign-in cookie is now in the
            // container, so the Page calls after it are authenticated.
            Assert.Equal("/Restrito/Default.aspx", response.Headers.Location.OriginalString);
            Assert.Contains("DropDownListCor", browser.Page(Site + "Restrito/Default.aspx"));
            string financeiro = browser.Page(Site + "Restrito/Financeiro/Default.aspx");
            Assert.Contains("Financeiro", financeiro);
            Assert.Contains("LinkButtonSair", financeiro);
            Assert.Equal(HttpStatusCode.OK, browser.Get(Site + "Restrito/logo.png").StatusCode);
        }

        [Fact]
        public void GravarPaintsEntrarAndSairSignsOut()
        {
            SignIn("s3nha");
            string restrito = browser.Page(Site + "Restrito/Default.aspx");
            // Control names carry the master page prefixes ctl00$ and ContentPlaceHolder1$.
            browser.Post(Site + "Restrito/Default.aspx", restrito, "ctl00$ContentPlaceHolder1$DropDownListCor", "blue", "ctl00$ContentPlaceHolder1$ButtonGravar", "Gravar");
            Cookie cor = browser.Cookies.GetCookies(new Uri(Site))["cor"];
            Assert.Equal("blue", cor.Value);
            // The cookie must expire about three days ahead, within 0.1 day either way.
            Assert.InRange(cor.Expires, DateTime.Now.AddDays(2.9), DateTime.Now.AddDays(3.1));
            Assert.Contains("style=\"background-color:blue;\"", browser.Page(Site + "Default.aspx"));

            restrito = browser.Page(Site + "Restrito/Default.aspx");
            // A LinkButton posts back through __EVENTTARGET instead of a button field.
            HttpResponseMessage sair = browser.Post(Site + "Restrito/Default.aspx", restrito, "__EVENTTARGET", "ctl00$LinkButtonSair", "__EVENTARGUMENT", "");
            Assert.Equal("/Default.aspx", sair.Headers.Location.OriginalString);
            // Once signed out, the restricted page redirects again.
            Assert.Equal(HttpStatusCode.Found, browser.Get(Site + "Restrito/Default.aspx").StatusCode);
        }
    }
}
