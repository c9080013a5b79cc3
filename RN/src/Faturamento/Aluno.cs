namespace RN.Faturamento
{
    /// <summary>
    /// The Nome auto-property satisfies the IPessoa member of the same name.
    /// </summary>
    public class Aluno:IPessoa
    {
        public void GetNome()
        {
        }

        public string Nome { get; set; }
    }
}
