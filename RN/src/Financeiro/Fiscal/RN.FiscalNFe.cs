namespace RN.Financeiro.Fiscal
{
    /// <summary>
    /// Declared in RN.Financeiro.Fiscal, so callers need that namespace, not RN.Faturamento.
    /// </summary>
    public class NFe
    {
        public static void teste()
        {
        }
    }
}
