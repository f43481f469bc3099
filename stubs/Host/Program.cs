// Stand-in for the web page and its Silverlight plug-in: starts ClockFace with the page's
// initParams, runs the UI thread while the page stays open, then prints the page and closes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

var initParams = new Dictionary<string, string>();
foreach (string pair in (args.Length > 0 ? args[0] : "").Split(',', StringSplitOptions.RemoveEmptyEntries))
{
    string[] keyValue = pair.Split('=', 2);
    initParams[keyValue[0]] = keyValue.Length > 1 ? keyValue[1] : "";
}

var app = new ClockFace.App();
app.Start(initParams);
Deployment.Current.Dispatcher.Run(TimeSpan.FromSeconds(args.Length > 1 ? double.Parse(args[1]) : 0));
if (app.RootVisual != null) Print("RootVisual", app.RootVisual, "");
app.Stop();

// Each element with the values set on it, then what it holds.
static void Print(string name, object value, string indent)
{
    Type type = value.GetType();
    if (value is IList list)
    {
        foreach (object item in list) Print(name, item, indent);
    }
    else if (type.Namespace != "System" && value is not Brush)
    {
        Console.WriteLine(indent + name + ": " + type.Name);
        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.GetValue(value) is object item) Print(property.Name, item, indent + "  ");
        }
    }
    else
    {
        Console.WriteLine(indent + name + ": " + value);
    }
}
