using System.IO;

namespace Solsalor.Data.Mac
{
    public static class ResourceReader
    {
        // The text of an embedded resource of this assembly.
        public static string GetResource(string name)
        {
            using (var reader = new StreamReader(typeof(ResourceReader).Assembly.GetManifestResourceStream(name)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
