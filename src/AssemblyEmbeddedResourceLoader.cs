/*
 * Resolves assemblies the runtime cannot find by loading them from DLLs embedded as manifest
 * resources in the executing assembly. Initalise hooks AssemblyResolve. Each request becomes a
 * file name, and GetAssembly looks that name up in a shared cache, filling it through
 * LoadAssembly, GetStream and Load on first use. Misses are cached as null, so repeat requests
 * skip the resource scan and return null again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace EldeVio
{
	static class AssemblyEmbeddedResourceLoader
	{
		public static void Initalise()
		{
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		}

		private static readonly Dictionary<string, Assembly> _loadedAssemblies = new Dictionary<string, Assembly>();

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = new AssemblyName(args.Name).Name + ".dll";

			return GetAssembly(name);
		}


		private static Assembly GetAssembly(string dllName)
		{
			// The runtime may resolve on several threads at once
			lock (_loadedAssemblies)
			{
				if (!_loadedAssemblies.ContainsKey(dllName))
				{
					LoadAssembly(dllName);
				}

				return _loadedAssemblies[dllName];
			}
		}

		private static void LoadAssembly(string dllName)
		{
			using (var dllStream = GetStream(dllName))
			{
				if (dllStream == null)
				{
					// Caching the miss lets the indexer in GetAssembly return null rather than
					// throw KeyNotFoundException.
					_loadedAssemblies[dllName] = null;
				}
				else
				{
					Load(dllStream, dllName);
				}
			}
		}

		private static Stream GetStream(string dllName)
		{
			var thisAssembly = Assembly.GetExecutingAssembly();

			var resourceName = thisAssembly.GetManifestResourceNames().FirstOrDefault(name => name.EndsWith(dllName));
			if (resourceName == null)
			{
				return null;
			}

			return thisAssembly.GetManifestResourceStream(resourceName);
		}

		private static void Load(Stream stream, string dllName)
		{
			var assemblyData = new Byte[stream.Length];

			stream.Read(assemblyData, 0, assemblyData.Length);

			var loadedAssembly = Assembly.Load(assemblyData);

			_loadedAssemblies.Add(dllName, loadedAssembly);
		}
	}
}
