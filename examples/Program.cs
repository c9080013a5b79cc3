/*
 * Runs one of three console demos, chosen by the first argument. Main returns 0 after a demo and
 * 1, with a usage line, for any other argument. The scanner demo walks a fixed sequence: open,
 * capture, quality check, two templates, comparison, segmentation and close. It prints each step's
 * result code as the library's description. The e-commerce demo writes a category, subcategory,
 * product and user in one context, then reads them back in a second context.
 */
using System;
using System.Linq;
using EComerce;
using NITGEN.SDK.NBioScan;
using RN.Faturamento;
using RN.Pessoa;

namespace Examples
{
    /// <summary>
    /// One short example per library part: mono examples/bin/Examples.exe rn | nbioscan | ecomerce
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no arguments the switch sees "", which falls to the usage branch and exits with
            // 1.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "rn": Rn(); return 0;
                case "nbioscan": NBioScanExample(); return 0;
                case "ecomerce": EComerceExample(); return 0;
                default:
                    Console.WriteLine("usage: Examples.exe rn | nbioscan | ecomerce");
                    return 1;
            }
        }

        static void Rn()
        {
            Faturamento faturamento = new Faturamento();
            faturamento._Cliente = new Cliente();
            faturamento._ValorTotal = 150.75m;
            faturamento.FaturarPedido();
            // default(Cliente.TipoPessoa) prints the enum's zero value, by name if a member has
            // that value.
            Console.WriteLine("Pedido faturado: total " + faturamento._ValorTotal + " para um cliente " + default(Cliente.TipoPessoa));

            IPessoa pessoa = new Aluno();
            pessoa.Nome = "Maria Silva";
            // The value GetNome returns is discarded; the line below reads the Nome property
            // instead.
            pessoa.GetNome();
            Console.WriteLine("Aluno: " + pessoa.Nome);
        }

        static void Show(string step, uint result)
        {
            Console.WriteLine(step + ": " + NBioScan.Error.GetErrorDescription(result));
        }

        static void NBioScanExample()
        {
            NBioScan scan = new NBioScan();
            // A constructor cannot return a code, so its result is read from m_dwResult.
            Show("init", scan.m_dwResult);
            NBioScan.Type.VERSION version;
            // C# evaluates arguments left to right, so GetVersion runs while the step text is
            // built, before m_dwResult is read for the same Show call.
            Show("version " + (scan.GetVersion(out version) == NBioScan.Error.NONE ? version.Major + "." + version.Minor : ""), scan.m_dwResult);
            uint count;
            short[] ids;
            NBioScan.Type.DEVICE_INFO_EX[] infos;
            scan.EnumerateDevice(out count, out ids, out infos);
            // infos[0] and ids[0] are read only when count is above zero; on failure
            // EnumerateDevice leaves count at 0 with empty arrays.
            Show("enumerate: " + count + " device(s), first " + (count > 0 ? infos[0].Name + " id " + ids[0] : "none"), scan.m_dwResult);
            Show("open", scan.OpenDevice(NBioScan.Type.DEVICE_ID.AUTO));

            NBioScan.Type.CAPTURED_IMAGE first, second;
            Show("capture", scan.Capture(out first, new NBioScan.Type.CAPTURE_OPTION()));
            if (first == null)
                return;
            Console.WriteLine("image " + first.Width + " x " + first.Height);
            NBioScan.Type.QUALITY_INFO_0 quality;
            Show("quality " + (scan.GetQualityInfo(first, out quality) == NBioScan.Error.NONE ? quality.FingerCount + " finger(s), first " + quality.Quality[0] : ""), scan.m_dwResult);

            NBioScan.Type.PROCESS_OPTION option = new NBioScan.Type.PROCESS_OPTION();
            option.TemplateType = NBioScan.Type.TEMPLATE_TYPE.ISO;
            // Only the first finger slot is set; the other nine keep whatever PROCESS_OPTION
            // starts them with.
            option.FingerID[0] = NBioScan.Type.FINGER_ID.RIGHT_INDEX;
            NBioScan.Type.TEMPLATES_DATA stored, processed;
            Show("process", scan.Process(option, first, out stored));
            scan.Capture(out second, new NBioScan.Type.CAPTURE_OPTION());
            Show("process a second capture", scan.Process(option, second, out processed));
            // The comparison runs only when both Process calls produced templates, and it uses the
            // first template of each.
            if (stored != null && processed != null)
            {
                int score, hits;
                uint result = scan.CompareTwo(stored.TemplateType, stored.TemplateData[0], processed.TemplateType, processed.TemplateData[0], NBioScan.Type.SECURITY_LEVEL.NORMAL, out score, out hits);
                Show("compare: score " + score + ", " + hits + " hits", result);
            }

            NBioScan.Type.SEGMENT_IMAGES segments;
            Show("segment " + (scan.SegmentImage(first, 200, 300, out segments) == NBioScan.Error.NONE ? segments.ImageCount + " image(s)" : ""), scan.m_dwResult);
            // The device was opened with DEVICE_ID.AUTO, so the ID actually opened is fetched for
            // closing.
            Show("close", scan.CloseDevice(scan.GetOpenedDeviceID()));
        }

        /// <summary>Needs the SQL Server stand-in: mono stubs/SqlServer/bin/SqlServer.exe</summary>
        static void EComerceExample()
        {
            using (ComercioEntities comercio = new ComercioEntities())
            {
                // The nullable cast turns an empty table into null, which gives 0 and then id 1.
                // With ids up to 3, id becomes 4, so each run adds a new set.
                int id = (comercio.Categoria.Max(c => (int?)c.CategoriaID) ?? 0) + 1;
                Categoria categoria = Categoria.CreateCategoria(id, "Informática " + id);
                SUBCATEGORIA subcategoria = SUBCATEGORIA.CreateSUBCATEGORIA(id, "Leitores biométricos");
                subcategoria.Categoria = categoria;
                PRODUTOS produto = PRODUTOS.CreatePRODUTOS(0, "Leitor de digital", 199.90m, "UN", true);
                produto.SUBCATEGORIA = subcategoria;
                comercio.AddToCategoria(categoria);
                comercio.AddToSUBCATEGORIA(subcategoria);
                comercio.AddToPRODUTOS(produto);
                comercio.AddToUsuario(Usuario.CreateUsuario(id, "Maria Silva", "maria", "1234", true));
                // One SaveChanges writes all four new entities together; the printed IDPRODUTO is
                // whatever the product holds after the save.
                comercio.SaveChanges();
                Console.WriteLine("saved category " + id + ", product " + produto.IDPRODUTO + " and user maria (password 1234)");
            }
            // A second context makes the reads come from the database rather than from objects the
            // first context still tracks.
            using (ComercioEntities comercio = new ComercioEntities())
            {
                foreach (PRODUTOS produto in comercio.PRODUTOS.ToList())
                {
                    // The subcategory reference is loaded explicitly before use, and its category
                    // is loaded the same way two lines down.
                    produto.SUBCATEGORIAReference.Load();
                    string lugar = "no subcategory";
                    if (produto.SUBCATEGORIA != null)
                    {
                        produto.SUBCATEGORIA.CategoriaReference.Load();
                        lugar = produto.SUBCATEGORIA.NOME + " / " + produto.SUBCATEGORIA.Categoria.Nome;
                    }
                    Console.WriteLine("product " + produto.IDPRODUTO + " " + produto.NOME + " " + produto.PRECOSEMCOMISSAO + " " + produto.UNIDADE + " in " + lugar);
                }
                // The Include path loads subcategories and their products in the same query, so
                // Count and Sum see them.
                foreach (Categoria categoria in comercio.Categoria.Include("SUBCATEGORIA.PRODUTOS"))
                    Console.WriteLine("category " + categoria.Nome + ": " + categoria.SUBCATEGORIA.Count + " subcategory(ies), "
                        + categoria.SUBCATEGORIA.Sum(s => s.PRODUTOS.Count) + " product(s)");
                // ToArray supplies the string[] that this string.Join overload takes.
                Console.WriteLine("users: " + string.Join(", ", comercio.Usuario.Select(u => u.Login).ToArray()));
            }
        }
    }
}
