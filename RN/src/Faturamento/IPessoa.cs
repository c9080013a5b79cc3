/*
 * IPessoa requires a readable and writable Nome and a GetNome method that returns no value. Aluno
 * implements it.
 */
namespace RN.Faturamento
{
    public interface IPessoa
    {
        string Nome { get; set; }
        void GetNome();
    }
}
