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
        
        /// <summary>
        /// Nested type, so it is referenced as Cliente.TipoPessoa; its default value is Fisica.
        /// </summary>
        public enum TipoPessoa
        {
            Fisica,
            juridica
        }
    }
}
