namespace RN.Faturamento
{
    public interface IPessoa
    {
        string Nome { get; set; }
        /// <summary>
        /// Returns void, so callers read the name through Nome.
        /// </summary>
        void GetNome();
    }
}
