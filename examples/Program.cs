using System;
using RN.Faturamento;
using RN.Pessoa;

namespace Examples
{
    /// <summary>
    /// One short example per library part: mono examples/bin/Examples.exe rn | nbioscan | ecomerce
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "rn": Rn(); return 0;
                default:
                    Console.WriteLine("usage: Examples.exe rn");
                    return 1;
            }
        }

        static void Rn()
        {
            Faturamento faturamento = new Faturamento();
            faturamento._Cliente = new Cliente();
            faturamento._ValorTotal = 150.75m;
            faturamento.FaturarPedido();
            Console.WriteLine("Pedido faturado: total " + faturamento._ValorTotal + " para um cliente " + default(Cliente.TipoPessoa));

            IPessoa pessoa = new Aluno();
            pessoa.Nome = "Maria Silva";
            pessoa.GetNome();
            Console.WriteLine("Aluno: " + pessoa.Nome);
        }
    }
}
