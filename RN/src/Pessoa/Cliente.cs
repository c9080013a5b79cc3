/*
 * Cliente has an instance GetNome and a static GetIdade, neither returning a value. It also nests
 * the TipoPessoa enum, which outside code names as Cliente.TipoPessoa.
 */
namespace RN.Pessoa
{
    public class Cliente
    {
        public void GetNome()
        {
        }
        public static void GetIdade()
        {
        }
        
        public enum TipoPessoa
        {
            /// <summary>
            /// Fisica has the value 0, so it is also the default of an unassigned TipoPessoa, and
            /// juridica is 1.
            /// </summary>
            Fisica,
            juridica
        }
    }
}
