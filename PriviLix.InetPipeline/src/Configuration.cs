/*
 * Loads the folder list from registry values and externalIP from the host's config file into two
 * text boxes when the form is built. On Save it writes the registry first, then the XML, then
 * closes. The config must contain root/privilixInetPipeline/services, or loading or saving throws.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace PriviLix.InetPipeline
{
	/// <summary>
	/// The setup screen (-setup). It edits what the host reads at start: the folders searched for
	/// services' config files besides its own (the registry's SvcPaths values) and the address
	/// the services listen on (externalIP in the host's config).
	/// </summary>
	public class Configuration : Form
	{
		private readonly string _configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
		private readonly TextBox _externalIPTextBox = new TextBox { Name = "_externalIPTextBox", Left = 12, Top = 30, Width = 360 };
		private readonly TextBox _servicePathsTextBox = new TextBox
			{
				Name = "_servicePathsTextBox", Left = 12, Top = 80, Width = 360, Height = 120,
				Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical
			};

		public Configuration()
		{
			Text = "PriviLix Internet Services Host Setup";
			ClientSize = new System.Drawing.Size(384, 246);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;

			var saveButton = new Button { Name = "_saveButton", Text = "Save", Left = 216, Top = 212 };
			var cancelButton = new Button { Text = "Cancel", Left = 297, Top = 212 };
			saveButton.Click += (o, e) => Save();
			cancelButton.Click += (o, e) => Close();
			Controls.AddRange(new Control[]
				{
					new Label { Text = "External IP:", Left = 12, Top = 12, AutoSize = true }, _externalIPTextBox,
					new Label { Text = "Service folders (one per line):", Left = 12, Top = 62, AutoSize = true }, _servicePathsTextBox,
					saveButton, cancelButton
				});

			// Lines follow the order GetValueNames returns; a non-string value makes the cast
			// throw.
			using (var pathsKey = OpenPathsKey())
				_servicePathsTextBox.Lines = pathsKey.GetValueNames().Select(name => (string)pathsKey.GetValue(name)).ToArray();
			_externalIPTextBox.Text = (string)GetServicesElement(XDocument.Load(_configFile)).Attribute("externalIP");
		}

		private static RegistryKey OpenPathsKey()
		{
			// CreateSubKey opens or creates the key, so the dialog works before any folder was
			// saved; it needs write access to HKLM.
			return Registry.LocalMachine.CreateSubKey(ServicesAssemblies.RootKeyPath + "\\" + ServicesAssemblies.RootPathsKeyPath);
		}

		private static XElement GetServicesElement(XDocument config)
		{
			return config.Root.Element("privilixInetPipeline").Element("services");
		}

		private void Save()
		{
			using (var pathsKey = OpenPathsKey())
			{
				// Clearing every value first drops folders removed in the box; the rest are
				// renumbered from zero.
				foreach (var name in pathsKey.GetValueNames())
					pathsKey.DeleteValue(name);
				// Trimmed, blanks dropped: lines " x ", "" and "y" become Path0 = "x" and Path1 =
				// "y".
				var paths = _servicePathsTextBox.Lines.Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
				for (var i = 0; i < paths.Count; i++)
					pathsKey.SetValue("Path" + i, paths[i]);
			}

			// If this load or save fails, the registry is already rewritten.
			var config = XDocument.Load(_configFile);
			GetServicesElement(config).SetAttributeValue("externalIP", _externalIPTextBox.Text.Trim());
			config.Save(_configFile);
			Close();
		}
	}
}
