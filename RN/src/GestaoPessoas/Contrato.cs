namespace RN.GestaoPessoas
{
    /// <summary>
    /// Declared in RN.GestaoPessoas, so callers must import that namespace.
    /// </summary>
    public class Contrato
    {
    }
}
