// Build-time step for Mono's System.Data.Entity, which ships without its embedded resources (the
// CSDL/SSDL/MSL schemas and the SqlClient provider manifest), so no entity model loads on Mono.
// It writes a copy of Mono's assembly with those resources taken from the served EntityFramework 6
// package (same names and contents), less the hierarchyid type that EF 6.3 added and EF 4 does not
// know. The copy is placed beside the programs that use EComerce, where Mono loads it before the GAC.
//   mono EntityResources.exe MONO_SYSTEM_DATA_ENTITY OUTPUT EF6_ASSEMBLY...
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Mono.Cecil;

namespace EntityResources
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            AssemblyDefinition target = AssemblyDefinition.ReadAssembly(args[0]);
            foreach (string source in args.Skip(2))
                foreach (EmbeddedResource resource in AssemblyDefinition.ReadAssembly(source).MainModule.Resources.OfType<EmbeddedResource>())
                    if (resource.Name.StartsWith("System.Data.Resources.") && !target.MainModule.Resources.Any(r => r.Name == resource.Name))
                    {
                        byte[] data = resource.Name.EndsWith("ProviderManifest.xml") ? WithoutHierarchyId(resource.GetResourceData()) : resource.GetResourceData();
                        target.MainModule.Resources.Add(new EmbeddedResource(resource.Name, ManifestResourceAttributes.Public, data));
                    }
            target.Write(args[1]);
        }

        static byte[] WithoutHierarchyId(byte[] manifest)
        {
            XDocument document = XDocument.Load(new MemoryStream(manifest));
            document.Descendants().Where(e => (string)e.Attribute("PrimitiveTypeKind") == "HierarchyId"
                || (e.Name.LocalName == "Function" && e.Descendants().Any(d => (string)d.Attribute("Type") == "HierarchyId"))).ToList().Remove();
            MemoryStream result = new MemoryStream();
            document.Save(result);
            return result.ToArray();
        }
    }
}
