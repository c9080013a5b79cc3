/*
 * Checks that FaturarPedido leaves the client and total as they were, and that a Nome set through
 * the IPessoa interface reads back through Aluno.
 */
using RN.Faturamento;
using RN.Pessoa;
using Xunit;

namespace Security.Tests
{
    public class RNTests
    {
        [Fact]
        public void FaturarPedidoKeepsTheClientAndTotalAndAlunoIsNamedThroughIPessoa()
        {
            Cliente cliente = new Cliente();
            Faturamento faturamento = new Faturamento { _Cliente = cliente, _ValorTotal = 99.90m };
            faturamento.FaturarPedido();
            Assert.Same(cliente, faturamento._Cliente);
            Assert.Equal(99.90m, faturamento._ValorTotal);

            IPessoa pessoa = new Aluno();
            pessoa.Nome = "Ana";
            Assert.Equal("Ana", ((Aluno)pessoa).Nome);
        }
    }
}
