// Stand-in for the product's string table (LsapiDotnet): Initialize(moduleName) reads the plain
// "ID=text" lines of the file <moduleName>.strings that lies beside this assembly.
using System.Collections.Generic;
using System.IO;
using LANDETROLoggingUtils;

namespace LsapiDotnet
{
    public class LoadStringsLsapi
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void Initialize(string moduleName)
        {
            strings.Clear();
            string file = Path.Combine(Path.GetDirectoryName(typeof(LoadStringsLsapi).Assembly.Location), moduleName + ".strings");
            if (!File.Exists(file))
            {
                LANDETROLog.LogError("LoadStringsLsapi:: no string table at {0}", file);
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    strings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }

        public string LoadStringFromLSAPI(string id)
        {
            string text;
            return strings.TryGetValue(id, out text) ? text : "";
        }
    }
}
