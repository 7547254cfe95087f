// Example host for the NorlaZa plug-in (parts 002 and 003): it does MapInfo's part, calling the
// plug-in's public methods as MapBasic's declared methods would. The command line is a method name
// followed by its arguments, and more calls may follow in the same run (the selections and search
// results stay between them): e.g. OpenFilesDlg Title /tmp Text "*.txt" GetOpenFilesDlgFileName 1.
// A string[] argument is given as its size, a class as JSON. App.config points the settings at the stand-ins.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace NorlaZa.Example
{
	internal static class Program
	{
		private static readonly Type[] Hosts = { typeof(Files), typeof(Updater), typeof(LManager), typeof(EVTAVIKManager) };

		[STAThread]
		private static void Main(string[] args)
		{
			for (int i = 0; i < args.Length;)
			{
				// The Sentinel-2 downloader (part 004), opened as the host does: dlgS2L2Downloader minX minY maxX maxY prefix.
				if (args[i] == nameof(dlgS2L2Downloader))
				{
					double[] box = args.Skip(i + 1).Take(4).Select(a => (double)ToArgument(a, typeof(double))).ToArray();
					new dlgS2L2Downloader(box[0], box[1], box[2], box[3], args[i + 5]).ShowDialog();
					i += 6;
					continue;
				}
				MethodInfo method = Hosts.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					.First(m => m.Name == args[i]);
				i++;
				ParameterInfo[] parameters = method.GetParameters();
				object[] values = new object[parameters.Length];
				for (int p = 0; p < parameters.Length; p++, i++)
					values[p] = ToArgument(args[i], parameters[p].ParameterType);

				object result = method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), values);
				if (result is Task task)
					result = task.GetType().GetProperty("Result")?.GetValue(task);
				Console.WriteLine(method.Name + ": " + JsonConvert.SerializeObject(result));
				foreach (string[] array in values.OfType<string[]>())
					Console.WriteLine("  " + JsonConvert.SerializeObject(array));
			}
		}

		private static object ToArgument(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type == typeof(string[]))
				return new string[int.Parse(text)];
			if (type.IsPrimitive)
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			return JsonConvert.DeserializeObject(text, type);
		}
	}
}
