/*
 * Faturamento holds an order total and a Cliente in private backing fields that its public
 * properties read and write directly. FaturarPedido then runs two private steps in a fixed order.
 */
using RN.Pessoa;

namespace RN.Faturamento
{
    public class Faturamento
    {
        private decimal _ValorTotalPedido;
        public decimal _ValorTotal { get => _ValorTotalPedido; set => _ValorTotalPedido = value; }
        private Cliente _ClientePedido;
        public Cliente _Cliente { get => _ClientePedido; set => _ClientePedido = value; }

        public void FaturarPedido()
        {
            // Stock is lowered first, and the payable entries are created after it, within the
            // same call.
            BaixarEstoque();
            CriarContasPagar();
        }

        private void BaixarEstoque()
        {
            
        }
        private void CriarContasPagar()
        {
            
        }
    }
}
