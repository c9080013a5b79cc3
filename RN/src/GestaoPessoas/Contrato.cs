/*
 * Contrato declares a class in RN.GestaoPessoas with no members, so its instances carry no state.
 */
namespace RN.GestaoPessoas
{
    public class Contrato
    {
    }
}
