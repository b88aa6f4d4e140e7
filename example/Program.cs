// The example host: it does the host program's part and no more. It loads the plug-in through
// MEF, hands it a connector whose script folder is the current folder, and runs the plugin
// command named on its command line, printing the result.
using System;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using XHE.Plugin;

static class Program
{
    static void Main(string[] args)
    {
        var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "Plgn_*.dll"));
        PluginBase plugin = container.GetExportedValue<PluginBase>();
        plugin.SetConnector(new PluginConnector(Environment.CurrentDirectory));

        if (args.Length == 0)
        {
            Console.WriteLine(plugin.GetFullName("en"));
            foreach (PluginCommandInfo command in plugin.Commands)
                Console.WriteLine("  " + command.Name);
            return;
        }

        var commandArgs = new NameValueCollection();
        for (int i = 1; i < args.Length; i++)
        {
            string[] pair = args[i].Split(new[] { '=' }, 2);
            commandArgs.Add(pair[0], pair[1]);
        }
        Console.WriteLine(plugin.RunCommand(args[0], commandArgs).GetAwaiter().GetResult());
    }
}
