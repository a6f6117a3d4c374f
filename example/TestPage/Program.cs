// The web page's part: hosts App in the plug-in stand-in at 600x400, key=value arguments as init params,
// and sends it the typed mouse commands.
using System;
using System.Linq;
using DragableSilverlightApplication;
using Silverlight;

// Only the first '=' splits; an argument without one, or a repeated key, throws.
SilverlightPlugin plugin = new SilverlightPlugin(new App(), args.Select(a => a.Split('=', 2)).ToDictionary(p => p[0], p => p[1]), 600, 400);
Console.Write(plugin.Tree());
string line;
while ((line = Console.ReadLine()) != null && line != "quit")
{
    plugin.Send(line);
    Console.Write(plugin.Tree());
}
plugin.Exit();
