/*
 * Aluno meets the IPessoa contract through an auto-property Nome, which stores and returns
 * whatever value is assigned.
 */
namespace RN.Faturamento
{
    public class Aluno:IPessoa
    {
        public void GetNome()
        {
        }

        public string Nome { get; set; }
    }
}
