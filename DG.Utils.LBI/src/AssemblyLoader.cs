/*
 * Loads a module assembly by file or assembly name and creates an object of the class with a given
 * name in it. The module factories in this library call GetAssemblyObject and cast what it
 * returns.
 */
using System;
using System.Reflection;

namespace DG.Utils.LBI
{
	public static class AssemblyLoader 
	{

		public static Assembly GetAssembly(string sAssemblyName)
		{
			try
			{
				
				// The check ignores case, so "Tax" becomes "Tax.dll" and "Tax.DLL" stays as it is;
				// an empty name becomes ".dll".
				String sRealName = sAssemblyName;
				
				//Make sure that it ends in .dll
				if(sRealName.Substring(Math.Max(0, sRealName.Length - 4), Math.Min(4, sRealName.Length)).ToLower() != ".dll")
					sRealName += ".dll";
				
				return Assembly.LoadFrom(sRealName);
			}
			catch 
			{
				
				// Any failure of the file load, a missing file included, falls back to loading the
				// unchanged name as an assembly name.
				return Assembly.Load(sAssemblyName);
			}
		}

		public static Object  GetAssemblyObject(string sAssemblyName, string sClassName)
		{
			Assembly newAssembly = AssemblyLoader.GetAssembly(sAssemblyName); 
			Object assemblyObj = null;

			foreach(Type oType in newAssembly.GetTypes())
			{

				// The name must match exactly, case included, and the namespace is ignored. The
				// first match in GetTypes order is created with its public parameterless
				// constructor; if no class matches, the result is null.
				if(oType.IsClass && oType.Name.Equals(sClassName))
				{
					assemblyObj = Activator.CreateInstance(oType);					
					break;
				}
			}
			return assemblyObj; 

		}

	}


}
