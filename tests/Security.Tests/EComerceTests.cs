/*
 * Checks the entity model against the database that the class fixture starts, which all tests in
 * the class share. Each test writes through one context and reads through a new one, so the
 * assertions see stored rows and not objects cached in the writing context. Rows from other tests
 * stay in the database, so tests pick rows by unique keys (10, 13, 20) or unique names.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EComerce;
using Xunit;

namespace Security.Tests
{
    /// <summary>The entity model ComercioEntities on the SQL Server stand-in.</summary>
    public class EComerceTests : IClassFixture<SqlServerFixture>
    {
        readonly SqlServerFixture sql;

        public EComerceTests(SqlServerFixture sql)
        {
            this.sql = sql;
        }

        /// <summary>
        /// Each call makes a new context, pointed at the fixture's port. The caller disposes it
        /// through using.
        /// </summary>
        ComercioEntities Open() => new ComercioEntities(sql.EntityConnectionString);

        [Fact]
        public void AddToEverySetThenReadBackFollowingTheNavigation()
        {
            // 6000 bytes that cycle through 0 to 255, because the cast wraps: for example, i = 300
            // becomes 44. The value is large enough to check that a long binary column
            // round-trips.
            byte[] diagram = Enumerable.Range(0, 6000).Select(i => (byte)i).ToArray();
            using (ComercioEntities comercio = Open())
            {
                Categoria categoria = Categoria.CreateCategoria(10, "Informática");
                SUBCATEGORIA subcategoria = SUBCATEGORIA.CreateSUBCATEGORIA(11, "Leitores");
                subcategoria.Categoria = categoria;
                // The product key is passed as 0. The assertion after SaveChanges shows that the
                // store assigns the key and writes it back to the object.
                PRODUTOS produto = PRODUTOS.CreatePRODUTOS(0, "Leitor óptico", 199.90m, "UN", true);
                produto.SUBCATEGORIA = subcategoria;
                comercio.AddToCategoria(categoria);
                comercio.AddToSUBCATEGORIA(subcategoria);
                comercio.AddToPRODUTOS(produto);
                // A product with no subcategory, used later to check that an empty navigation
                // loads as null.
                comercio.AddToPRODUTOS(PRODUTOS.CreatePRODUTOS(0, "Sem subcategoria", 1m, "CX", false));
                comercio.AddToUsuario(Usuario.CreateUsuario(12, "Ana", "ana", "segredo", true));
                comercio.AddTosysdiagrams(new sysdiagrams { name = "Diagrama", principal_id = 1, diagram_id = 13, definition = diagram });
                comercio.SaveChanges();
                Assert.True(produto.IDPRODUTO > 0);
            }
            using (ComercioEntities comercio = Open())
            {
                PRODUTOS produto = comercio.PRODUTOS.First(p => p.NOME == "Leitor óptico");
                Assert.Equal(199.90m, produto.PRECOSEMCOMISSAO);
                // CreatePRODUTOS does not set PRECOUNITARIO, so it is stored as null.
                Assert.Null(produto.PRECOUNITARIO);
                // Explicit Load calls fetch the related rows. The category can only be loaded
                // after the subcategory, because it is reached through it.
                produto.SUBCATEGORIAReference.Load();
                produto.SUBCATEGORIA.CategoriaReference.Load();
                Assert.Equal("Informática", produto.SUBCATEGORIA.Categoria.Nome);

                // The Include path loads both levels in one query. Single requires category 10 to
                // have exactly one subcategory with exactly one product.
                Categoria categoria = comercio.Categoria.Include("SUBCATEGORIA.PRODUTOS").Single(c => c.CategoriaID == 10);
                Assert.Equal("Leitor óptico", categoria.SUBCATEGORIA.Single().PRODUTOS.Single().NOME);

                PRODUTOS solto = comercio.PRODUTOS.First(p => p.NOME == "Sem subcategoria");
                solto.SUBCATEGORIAReference.Load();
                Assert.Null(solto.SUBCATEGORIA);
                Assert.False(solto.ATIVO);
                Assert.Equal("segredo", comercio.Usuario.Single(u => u.Login == "ana").Senha);
                Assert.Equal(diagram, comercio.sysdiagrams.Single(d => d.diagram_id == 13).definition);
            }
        }

        [Fact]
        public void ASecondRowWithTheSameKeyFailsAndTheConnectionStillWorks()
        {
            using (ComercioEntities comercio = Open())
            {
                comercio.AddToCategoria(Categoria.CreateCategoria(20, "Primeira"));
                comercio.SaveChanges();
            }
            using (ComercioEntities comercio = Open())
            {
                // The connection is opened by hand, so the same open connection serves both the
                // failing SaveChanges and the query after it.
                comercio.Connection.Open();
                comercio.AddToCategoria(Categoria.CreateCategoria(20, "Repetida"));
                // Key 20 already exists, so the server rejects the insert and the context wraps
                // the SqlException in an UpdateException.
                UpdateException error = Assert.Throws<UpdateException>(() => comercio.SaveChanges());
                Assert.IsType<SqlException>(error.InnerException);
                // The query goes to the database and finds the first row unchanged.
                Assert.Equal("Primeira", comercio.Categoria.Where(c => c.CategoriaID == 20).Select(c => c.Nome).Single());
            }
        }

        [Fact]
        public void DeleteObjectRemovesTheRow()
        {
            using (ComercioEntities comercio = Open())
            {
                comercio.AddToPRODUTOS(PRODUTOS.CreatePRODUTOS(0, "Sensor", 5m, "UN", true));
                comercio.AddToPRODUTOS(PRODUTOS.CreatePRODUTOS(0, "Scanner", 7m, "UN", true));
                comercio.SaveChanges();
            }
            using (ComercioEntities comercio = Open())
            {
                comercio.DeleteObject(comercio.PRODUTOS.First(p => p.NOME == "Sensor"));
                comercio.SaveChanges();
            }
            using (ComercioEntities comercio = Open())
            {
                List<string> nomes = comercio.PRODUTOS.Select(p => p.NOME).ToList();
                Assert.DoesNotContain("Sensor", nomes);
                Assert.Contains("Scanner", nomes);
            }
        }

        [Fact]
        public void AQueryThatFindsNothing()
        {
            using (ComercioEntities comercio = Open())
            {
                // FirstOrDefault gives null when nothing matches, while Where plus ToList gives an
                // empty list, not null.
                Assert.Null(comercio.Usuario.FirstOrDefault(u => u.Login == "ninguém"));
                Assert.Empty(comercio.SUBCATEGORIA.Where(s => s.NOME.Contains("nada")).ToList());
            }
        }
    }
}
