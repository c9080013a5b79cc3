/*
 * NFe exposes one static method, teste, which is called without creating an NFe instance.
 */
namespace RN.Financeiro.Fiscal
{
    public class NFe
    {
        public static void teste()
        {
        }
    }
}
