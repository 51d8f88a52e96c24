// Stand-in for the RMS server program: it loads the scheduling plug-in as the server does, hands it
// the host object, and reads typed commands, one a line, each calling the plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CALLABEX.RMS.Plugin.Scheduling;

namespace RMSServer
{
    public class Program
    {
        private readonly RMSHost _host;
        private readonly ISCHPlugin _plugin;
        private readonly TextWriter _out;
        private readonly Dictionary<string, Func<string[], bool>> _commands;

        public Program(RMSHost host, ISCHPlugin plugin, TextWriter output)
        {
            _host = host;
            _plugin = plugin;
            _out = output;
            _commands = new Dictionary<string, Func<string[], bool>>
            {
                { "help", Help },
                { "about", args => { _plugin.About(); return true; } },
                { "config", args => Report("config", _plugin.DisplayGlobalConfig()) },
                { "quit", args => { _plugin.Terminate(); _out.WriteLine("plug-in terminated"); return false; } },
            };
        }

        /// <summary>
        /// Creates the plug-in class of the assembly, as the server creates the class it was registered
        /// with; the plug-in's dependencies are resolved from its folder, whatever version they carry.
        /// </summary>
        public static ISCHPlugin CreatePlugin(string assemblyFile)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(assemblyFile));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type type = Assembly.LoadFrom(assemblyFile).GetTypes().First(t => typeof(ISCHPlugin).IsAssignableFrom(t) && !t.IsAbstract);
            return (ISCHPlugin)Activator.CreateInstance(type);
        }

        /// <summary>Initialize with the host object, then Register; false when either fails.</summary>
        public bool Start()
        {
            object host = _host;
            if (!_plugin.Initialize(ref host)) return Report("initialize", false);
            if (!_plugin.Register()) return Report("register", false);
            _out.WriteLine("{0} {1} registered; type help for the commands", _plugin.DisplayName, _plugin.Version);
            return true;
        }

        /// <summary>Runs one command line; false once the plug-in was terminated.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            Func<string[], bool> command;
            if (!_commands.TryGetValue(words[0].ToLowerInvariant(), out command))
            {
                _out.WriteLine("unknown command {0}; type help", words[0]);
                return true;
            }
            try
            {
                return command(words.Skip(1).ToArray());
            }
            catch (Exception e)
            {
                _out.WriteLine("{0}: {1}", words[0], e.Message);
                return true;
            }
        }

        private bool Report(string call, bool result)
        {
            _out.WriteLine(result ? "{0}: ok" : "{0}: failed {1}", call, _plugin.ErrorDescription);
            return true;
        }

        private bool Help(string[] args)
        {
            _out.WriteLine("commands: " + string.Join(", ", _commands.Keys));
            return true;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: RMSServer.exe <host data file> <plug-in assembly>");
                return 2;
            }
            var program = new Program(new RMSHost(args[0]), CreatePlugin(args[1]), Console.Out);
            if (!program.Start()) return 1;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!program.Execute(line)) return 0;
            }
            program.Execute("quit");
            return 0;
        }
    }
}
