/*
 * Entry point. With no arguments it runs as a Windows service. Otherwise the first argument
 * selects install, uninstall, a windowed emulator (with an optional second argument) or a setup
 * window. Before either path, it hooks assembly resolution: an assembly already loaded under the
 * requested name is reused, and otherwise one is loaded from a DLL embedded in this executable.
 * Any failure on the argument path is shown in a message box, with the whole chain of inner
 * exceptions formatted by GetStackTraceText.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using PriviLix.Windows.Services;

namespace PriviLix.InetPipeline
{
	internal static class Program
	{
		static void Main(string[] args)
		{
			// Registered first, so the install, emulator, setup and service paths can all resolve
			// the embedded assemblies.
			AppDomain.CurrentDomain.AssemblyResolve += (o, e) =>
				{
					try
					{
						// Matches either the simple or the full name. If two loaded assemblies
						// match, SingleOrDefault throws, and the catch turns that into null.
						var assembly =
							AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(
								a => a.GetName().Name == e.Name || a.GetName().FullName == e.Name);
						if (assembly != null)
							return assembly;
						// Uses the simple name before the first comma. For example, "Foo,
						// Culture=neutral" gives PriviLix.InetPipeline.Embedded.Foo.dll. A name
						// without a comma makes Substring throw, which is also caught.
						var resourceName = string.Format("PriviLix.InetPipeline.Embedded.{0}.dll", e.Name.Substring(0, e.Name.IndexOf(',')));
						if (!typeof(Program).Assembly.GetManifestResourceNames().Contains(resourceName))
							throw new ApplicationException(string.Format("Unable to load requested assembly: {0}", e.Name));
						using (var stream = typeof(Program).Assembly.GetManifestResourceStream(resourceName))
						{
							var buffer = new byte[stream.Length];
							stream.Read(buffer, 0, buffer.Length);
							return Assembly.Load(buffer);
						}
					}
					catch (Exception)
					{
						// Returning null lets the runtime report its usual load failure.
						return null;
					}
				};
			// Null or empty args means the process was started by the service control manager and
			// goes to ServiceBase.Run.
			if (args != null && args.Length >= 1)
				try
				{

					// Compared in lower case, so "-I" and "-i" both install.
					switch (args[0].ToLower())
					{
						case "-install":
						case "-i":
							SelfInstaller.Install();
							break;
						case "-uninstall":
						case "-u":
							SelfInstaller.Uninstall();
							break;
						case "-console":
						case "-c":
							var arg2 = string.Empty;
							// The second argument is passed only when exactly two are given.
							// Otherwise the emulator gets an empty string.
							if (args.Length == 2)
								arg2 = args[1];
							Application.EnableVisualStyles();
							Application.SetCompatibleTextRenderingDefault(false);
							var emulator = new Emulator(arg2);
							emulator.InitializeServices();
							Application.Run(emulator);
							break;
						case "-setup":
						case "-s":
							Application.EnableVisualStyles();
							Application.SetCompatibleTextRenderingDefault(false);
							Application.Run(new Configuration());
							break;
						default:
							throw new ArgumentException(string.Format("Unrecognized argument: {0}", args[0]));
					}
				}
				catch (Exception exc)
				{
					// The UI paths have no console or log to report to, so the error is shown in a
					// dialog.
					MessageBox.Show(GetStackTraceText(exc), "PriviLix.InetPipeline Exception", MessageBoxButtons.OK,
									MessageBoxIcon.Error);
				}
			else
				ServiceBase.Run(new ProjectService());
		}

		/// <summary>
		/// Builds one numbered block per exception, walking InnerException from the outer exception
		/// to the innermost. Each block lists every public property except InnerException and
		/// StackTrace, by value or NULL, then the stack trace if there is one. For example, an
		/// exception with one inner exception gives blocks "1)" and "2)". A null argument gives a
		/// single message line.
		/// </summary>
		private static string GetStackTraceText(Exception exception)
		{
			StringBuilder stackTraceText = new StringBuilder();
			string dividerText = "*********************************************";

			if (exception == null) 
				stackTraceText.AppendFormat("{0}{0}No Exception object has been provided.{0}",
											Environment.NewLine);
			else
			{
				Exception currentException = exception;
				int errorNumber = 1;

				do
				{
					stackTraceText.AppendFormat("{0}{0}{1}) Exception Information{0}{2}",
												Environment.NewLine, errorNumber.ToString(), dividerText);
					stackTraceText.AppendFormat("{0}Exception Type: {1}",
												Environment.NewLine, currentException.GetType().FullName);

					PropertyInfo[] currentExceptionProperties = currentException.GetType().GetProperties();
					foreach (PropertyInfo property in currentExceptionProperties)
					{
						// Handle these items separately if not null:
						if (property.Name != "InnerException" && property.Name != "StackTrace")
						{
							if (property.GetValue(currentException, null) == null)
								stackTraceText.AppendFormat("{0}{1}: NULL",
															Environment.NewLine, property.Name);
							else
								stackTraceText.AppendFormat("{0}{1}: {2}",
															Environment.NewLine,
															property.Name,
															property.GetValue(currentException, null));
						}
					}

					if (currentException.StackTrace != null)
					{
						stackTraceText.AppendFormat("{0}{0}StackTrace Information{0}{1}",
													Environment.NewLine, dividerText);
						stackTraceText.AppendFormat("{0}{1}", Environment.NewLine, currentException.StackTrace);
					}

					currentException = currentException.InnerException;
					errorNumber++;
				} while (currentException != null);
			}

			return stackTraceText.ToString();
		}
	}
}
