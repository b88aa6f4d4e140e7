// The example host: it does the host program's part and no more. It loads the plug-in and its
// workflow steps through MEF, hands the plug-in a connector whose script folder is the current
// folder, and runs the plugin command or workflow step named on its command line, printing the
// result.
using System;
using System.Activities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using XHE.Plugin;

static class Program
{
    static void Main(string[] args)
    {
        var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "Plgn_*.dll"));
        PluginBase plugin = container.GetExportedValue<PluginBase>();
        plugin.SetConnector(new PluginConnector(Environment.CurrentDirectory));
        IEnumerable<Activity> steps = container.GetExportedValues<Activity>();

        if (args.Length == 0)
        {
            Console.WriteLine(plugin.GetFullName("en"));
            foreach (PluginCommandInfo command in plugin.Commands)
                Console.WriteLine("  " + command.Name);
            foreach (Activity step in steps)
                Console.WriteLine("  " + step.GetType().Name + ": " + step.DisplayName);
            return;
        }

        var commandArgs = new NameValueCollection();
        for (int i = 1; i < args.Length; i++)
        {
            string[] pair = args[i].Split(new[] { '=' }, 2);
            commandArgs.Add(pair[0], pair[1]);
        }

        Activity named = steps.FirstOrDefault(step => step.GetType().Name == args[0]);
        if (named == null)
        {
            Console.WriteLine(plugin.RunCommand(args[0], commandArgs).GetAwaiter().GetResult());
            return;
        }
        // Each named InArgument property is bound to the value converted to the argument's type.
        foreach (string name in commandArgs.AllKeys)
        {
            var property = named.GetType().GetProperty(name);
            object value = Convert.ChangeType(commandArgs[name], property.PropertyType.GetGenericArguments()[0], CultureInfo.InvariantCulture);
            property.SetValue(named, Activator.CreateInstance(property.PropertyType, value));
        }
        Type resultType = named.GetType().BaseType.GetGenericArguments()[0];
        Console.WriteLine(typeof(WorkflowInvoker).GetMethod("Invoke").MakeGenericMethod(resultType).Invoke(null, new object[] { named }));
    }
}
