/*
 * Edits the database connection settings and listening port stored in two XML configuration files
 * beside the executable, and manages the company databases on that server. The constructor loads
 * both files, seeds missing keys and fills the form; Save writes the form back to both files and
 * can restart the service. Test, Refresh and Update each copy the form into a ServerSettings
 * object and run a BackgroundWorker so SQL work stays off the UI thread; the completed handler
 * re-enables the buttons. Refresh fills the shared companies list with each database's version and
 * script revision, and Update runs a script file against the entries marked for update.
 */
namespace ESNConfigurator
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.IO;
	using System.Reflection;
	using System.ServiceProcess;
	using System.Windows;
	using System.Xml;
	using System.ComponentModel;

	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		/// <summary>
		/// Both documents stay in memory for the window's life; the constructor edits them, and
		/// only SaveButton_Click writes them to disk.
		/// </summary>
		private XmlDocument esnDoc;
		private XmlDocument pipelineDoc;

		/// <summary>
		/// These starting values are replaced in the constructor by files of the same names in the
		/// executable's folder.
		/// </summary>
		private String EsnConfigPath = @"C:\Program Files (x86)\PriviLix\Internet Services Host\ESNService.dll.config";
		private String PipelineConfigPath = @"C:\Program Files (x86)\PriviLix\Internet Services Host\PriviLix.InetPipeline.exe.Config";

		/// <summary>
		/// Filled by the refresh worker and read by the update worker and the list box; Refresh and
		/// Update each disable both buttons, so through the UI only one of these workers uses it at
		/// a time.
		/// </summary>
		private List<CompanyDbInfo> companies;

		public MainWindow()
		{
			InitializeComponent();
			this.esnDoc = new XmlDocument();
			this.pipelineDoc = new XmlDocument();

			// Assembly.Location is the full path of this program's file; its directory is where
			// both configuration files are expected.
			String executionFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			this.EsnConfigPath = Path.Combine(executionFolder, "ESNService.dll.config");

			this.PipelineConfigPath = Path.Combine(executionFolder, "PriviLix.InetPipeline.exe.Config");

			// If either file fails to load, the window is closed and none of the seeding below
			// runs.
			try
			{
				this.esnDoc.Load(this.EsnConfigPath);
				this.pipelineDoc.Load(this.PipelineConfigPath);
			}
			catch (Exception)
			{
				MessageBox.Show("Failed to load the configuration files, either because they do not exist, or you do not have sufficient rights.");
				Close();
				return;
			}

			// Each of the four keys below follows one pattern: a missing add element is appended
			// with a default so Save can find it later, otherwise its value is shown in the form.
			XmlNode esnAppSettings = this.esnDoc.SelectSingleNode("/configuration/appSettings");
			if (esnAppSettings != null)
			{
				XmlNode serverNode = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseServer']");
				if (serverNode == null)
				{
					XmlElement newNode = this.esnDoc.CreateElement("add");
					newNode.SetAttribute("key", "DatabaseServer");
					newNode.SetAttribute("value", "Server");
					esnAppSettings.AppendChild(newNode);
					this.ServerText.Text = "Server";
				}
				else
				{
					this.ServerText.Text = serverNode.Attributes["value"].Value;
				}

				XmlNode usernameNode = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseUser']");
				if (usernameNode == null)
				{
					XmlElement newNode = this.esnDoc.CreateElement("add");
					newNode.SetAttribute("key", "DatabaseUser");
					newNode.SetAttribute("value", "coexecutive");
					esnAppSettings.AppendChild(newNode);
					this.UserText.Text = "coexecutive";
				}
				else
				{
					this.UserText.Text = this.UserText.Text = usernameNode.Attributes["value"].Value;
				}

				XmlNode passNode = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabasePassword']");
				if (passNode == null)
				{
					XmlElement newNode = this.esnDoc.CreateElement("add");
					newNode.SetAttribute("key", "DatabasePassword");
					newNode.SetAttribute("value", "ENCRYPTED_DEFAULT_PASSWORD");
					esnAppSettings.AppendChild(newNode);
					// The new element's value is written literally rather than through Encrypt,
					// and the box shows a fixed string of dots; Save will store the encrypted form
					// of whatever the box holds then.
					this.PasswordText.Password = "........";
				}
				else
				{
					// Stored passwords are Base64 text from EncryptionHelper.Encrypt; an empty
					// value decrypts to an empty box.
					this.PasswordText.Password = EncryptionHelper.Decrypt(passNode.Attributes["value"].Value);
				}

				XmlNode dbNode = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DefaultDataBaseInstance']");
				if (dbNode == null)
				{
					XmlElement newNode = this.esnDoc.CreateElement("add");
					newNode.SetAttribute("key", "DefaultDataBaseInstance");
					newNode.SetAttribute("value", "Database");
					esnAppSettings.AppendChild(newNode);
					this.DatabaseText.Text = "Database";
				}
				else
				{
					this.DatabaseText.Text = dbNode.Attributes["value"].Value;
				}

				// The port is an attribute on the service registration whose type attribute
				// matches this exact string, not an appSettings key; if that text differs in the
				// file, both this lookup and Save fail.
				XmlNode portNode =
					this.esnDoc.SelectSingleNode(
						"/configuration/privilixInetPipeline/services/add[@type='PriviLix.GARBERO.ESNService.SerializedContract, ESNService']");
				if (portNode == null)
				{
					MessageBox.Show("Failed to load ESNService.dll.config because it is not in the correct format. (Port)");
					Close();
				}
				else
				{
					this.PortText.Text = portNode.Attributes["port"].Value;
				}
			}
			else
			{
				MessageBox.Show(
					"Failed to load ESNService.dll.config because it is not in the correct format. (appSettings)");
				Close();
			}

			// Missing pipeline keys are seeded from the form values just read from the ESN file,
			// so this block must run after the one above; existing pipeline values stay until Save
			// overwrites them with the form.
			XmlNode pipelineAppSettings = this.pipelineDoc.SelectSingleNode("/configuration/appSettings");
			if (pipelineAppSettings != null)
			{
				XmlNode serverNode = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseServer']");
				if (serverNode == null)
				{
					XmlElement newNode = this.pipelineDoc.CreateElement("add");
					newNode.SetAttribute("key", "DatabaseServer");
					newNode.SetAttribute("value", this.ServerText.Text);
					pipelineAppSettings.AppendChild(newNode);
				}

				XmlNode usernameNode = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseUser']");
				if (usernameNode == null)
				{
					XmlElement newNode = this.pipelineDoc.CreateElement("add");
					newNode.SetAttribute("key", "DatabaseUser");
					newNode.SetAttribute("value", this.UserText.Text);
					pipelineAppSettings.AppendChild(newNode);
				}

				XmlNode passNode = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabasePassword']");
				if (passNode == null)
				{
					XmlElement newNode = this.pipelineDoc.CreateElement("add");
					newNode.SetAttribute("key", "DatabasePassword");
					// Key and IV are fixed, so the same password encrypts to the same text in both
					// files.
					newNode.SetAttribute("value", EncryptionHelper.Encrypt(this.PasswordText.Password));
					pipelineAppSettings.AppendChild(newNode);
				}

				XmlNode dbNode = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DefaultDataBaseInstance']");
				if (dbNode == null)
				{
					XmlElement newNode = this.pipelineDoc.CreateElement("add");
					newNode.SetAttribute("key", "DefaultDataBaseInstance");
					newNode.SetAttribute("value", this.DatabaseText.Text);
					pipelineAppSettings.AppendChild(newNode);
				}
			}
			else
			{
				MessageBox.Show("Failed to load PriviLix.InetPipeline.exe.Config because it is not in the correct format. (appSettings)");
				Close();
			}
		}

		/// <summary>
		/// Copies the form into both documents, writes both files, then offers a restart. Every
		/// lookup here relies on the constructor having seeded the keys; if one is still missing,
		/// node is null, the access throws, and the catch reports a format error before anything is
		/// written. The port goes to the ESN file only.
		/// </summary>
		private void SaveButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				XmlNode node = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseServer']");
				node.Attributes["value"].Value = this.ServerText.Text;
				node = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseUser']");
				node.Attributes["value"].Value = this.UserText.Text;
				node = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabasePassword']");
				node.Attributes["value"].Value = EncryptionHelper.Encrypt(this.PasswordText.Password);
				node = this.esnDoc.SelectSingleNode("/configuration/appSettings/add[@key='DefaultDataBaseInstance']");
				node.Attributes["value"].Value = this.DatabaseText.Text;
				node = this.esnDoc.SelectSingleNode("/configuration/privilixInetPipeline/services/add[@type='PriviLix.GARBERO.ESNService.SerializedContract, ESNService']");
				node.Attributes["port"].Value = this.PortText.Text;

				node = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseServer']");
				node.Attributes["value"].Value = this.ServerText.Text;
				node = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabaseUser']");
				node.Attributes["value"].Value = this.UserText.Text;
				node = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DatabasePassword']");
				node.Attributes["value"].Value = EncryptionHelper.Encrypt(this.PasswordText.Password);
				node = this.pipelineDoc.SelectSingleNode("/configuration/appSettings/add[@key='DefaultDataBaseInstance']");
				node.Attributes["value"].Value = this.DatabaseText.Text;
			}
			catch (Exception)
			{
				MessageBox.Show("Failed to save the configuration files because they are not in the correct format.");
				return;
			}

			try
			{
				// The ESN file is written first; if the pipeline save then fails, the ESN file
				// already holds the new values.
				this.esnDoc.Save(this.EsnConfigPath);
				this.pipelineDoc.Save(this.PipelineConfigPath);
			}
			catch (Exception)
			{
				MessageBox.Show("Failed to save the configuration files, either because they are in use, or you do not have sufficient rights.");
				return;
			}

			if (MessageBox.Show("The configuration was saved successfully! In order for any changes to take effect, the service needs to be restarted. Would you like to restart the service now?", "Restart Service", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				try
				{
					// Stop and Start each wait up to five seconds for the target state; a timeout
					// or any other failure lands in the catch, which can leave the service
					// stopped.
					ServiceController serviceController = new ServiceController("PriviLix_Internet_Services_Host");

					serviceController.Stop();
					serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5));
					serviceController.Start();
					serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(5));
					MessageBox.Show("Service restarted successfully!");
				}
				catch (Exception)
				{
					MessageBox.Show("There was an error restarting the service.");
				}
			}
		}

		/// <summary>
		/// Controls can only be read on the UI thread, so the form values are copied into
		/// ServerSettings here and handed to the worker; the button stays disabled until the
		/// completed handler runs.
		/// </summary>
		private void TestButton_Click(object sender, RoutedEventArgs e)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.RunWorkerCompleted += this.testWorker_RunWorkerCompleted;
			worker.DoWork += this.testWorker_DoWork;

			var settings = new ServerSettings();
			settings.User = UserText.Text;
			settings.Password = PasswordText.Password;
			settings.Server = ServerText.Text;

			this.TestButton.IsEnabled = false;
			worker.RunWorkerAsync(settings);
		}

		/// <summary>
		/// Runs on a worker thread, connects with the CoSystem catalog and leaves a message string
		/// in e.Result for the completed handler to show.
		/// </summary>
		void testWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var settings = (ServerSettings)e.Argument;
			var builder = new SqlConnectionStringBuilder();
			builder.DataSource = settings.Server;
			builder.UserID = settings.User;
			builder.Password = settings.Password;
			builder.InitialCatalog = "CoSystem";

			using (var connection = new SqlConnection(builder.ConnectionString))
			{
				using (SqlCommand Command = new SqlCommand("SELECT 1", connection))
				{
					try
					{
						connection.Open();

						// For SELECT 1 SQL Server returns an int, so the boxed value casts to int;
						// a result of 1 gives Test Succeeded.
						object test = Command.ExecuteScalar();
						if (test != null && (int)test == 1)
						{
							e.Result = "Test Succeeded";
						}
						else
						{
							e.Result = "Test Failed";
						}
					}
					catch (Exception ex)
					{
						// Connection and query errors become part of the result text rather than
						// reaching the completed handler as e.Error.
						e.Result = String.Format("Test Failed: {0}", ex.Message);
					}
					finally
					{
						connection.Close();
					}
				}
			}
		}

		void testWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.TestButton.IsEnabled = true;
			MessageBox.Show((String)e.Result);
		}

		/// <summary>
		/// Disables both Refresh and Update so neither worker can start while this one rebuilds the
		/// companies list.
		/// </summary>
		private void RefreshButton_Click(object sender, RoutedEventArgs e)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.RunWorkerCompleted += this.refreshWorker_RunWorkerCompleted;
			worker.DoWork += this.refreshWorker_DoWork;

			var settings = new ServerSettings();
			settings.User = UserText.Text;
			settings.Password = PasswordText.Password;
			settings.Server = ServerText.Text;

			this.RefreshButton.IsEnabled = false;
			this.UpdateButton.IsEnabled = false;
			worker.RunWorkerAsync(settings);
		}

		/// <summary>
		/// Builds the company list in two steps: read every CompanyID and DBName from CoSystem,
		/// then visit each listed database for its version and script revision.
		/// </summary>
		void refreshWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Entries from an earlier refresh are dropped, including any Update marks set on them.
			this.companies.Clear();

			DataTable table = new DataTable();

			var settings = e.Argument as ServerSettings;
			var builder = new SqlConnectionStringBuilder();
			builder.DataSource = settings.Server;
			builder.UserID = settings.User;
			builder.Password = settings.Password;
			builder.InitialCatalog = "CoSystem";

			using (SqlConnection Connection = new SqlConnection(builder.ConnectionString))
			{
				using (SqlCommand Command = new SqlCommand("SELECT [CompanyID],[DBName] FROM [CoSystem].[dbo].[CoCompanies]", Connection))
				{
					using (SqlDataAdapter Sda = new SqlDataAdapter(Command))
					{
						// Fill opens and closes the connection itself, so the table holds every
						// row before any company database is touched.
						Sda.Fill(table);
					}
				}
			}
			// No InitialCatalog here: one connection is opened once per row and pointed at that
			// row's database with ChangeDatabase.
			SqlConnectionStringBuilder subBuilder = new SqlConnectionStringBuilder();
			subBuilder.DataSource = settings.Server;
			subBuilder.UserID = settings.User;
			subBuilder.Password = settings.Password;

			using (SqlConnection conn = new SqlConnection(subBuilder.ConnectionString))
			{
				foreach (DataRow row in table.Rows)
				{
					CompanyDbInfo company = new CompanyDbInfo();
					company.CompanyId = row["CompanyID"].ToString();
					company.DatabaseName = row["DBName"].ToString();

					try
					{
						conn.Open();
						conn.ChangeDatabase(row["DBName"].ToString());
						using (var versionCommand = new SqlCommand("SELECT Value FROM CoRegValues WHERE KeyID=1 AND Name = 'Version'", conn))
						{
							// If the Version row is missing, ExecuteScalar returns null and
							// ToString throws; that message goes to Error and the revision is not
							// read.
							company.CompanyVersion = versionCommand.ExecuteScalar().ToString();
						}

						using (var rev2Command = new SqlCommand("SELECT Value FROM CoRegValues WHERE KeyID=1 AND Name = 'ESNScriptRevision'", conn))
						{
							object rev = rev2Command.ExecuteScalar();
							if (rev != null)
								company.EsnRevision = rev.ToString();
						}
					}
					catch (Exception ex)
					{
						company.Error = ex.Message;
					}
					finally
					{
						// Closing after each row lets the next iteration call Open again on the
						// same connection.
						conn.Close();
					}

					// Compares with the fourth (revision) part of this program's assembly version;
					// e.g. with version 1.0.0.4120, a stored revision of 4100 sets NeedsUpdate to
					// Yes and 4120 leaves it null. Companies with no revision read, including
					// those whose queries failed, are not flagged.
					if (company.EsnRevision != null)
					{
						if (!company.EsnRevision.Equals(Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString()))
						{
							company.NeedsUpdate = "Yes";
						}
					}
					this.companies.Add(company);
				}
			}
		}

		/// <summary>
		/// List&lt;T&gt; sends no change notifications and the same list is assigned on every
		/// refresh, so Items.Refresh forces the list box to re-read it.
		/// </summary>
		void refreshWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.RefreshButton.IsEnabled = true;
			this.UpdateButton.IsEnabled = true;

			this.CompaniesListBox.ItemsSource = this.companies;
			this.CompaniesListBox.Items.Refresh();
		}

		private void UpdateButton_Click(object sender, RoutedEventArgs e)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.RunWorkerCompleted += this.updateWorker_RunWorkerCompleted;
			worker.DoWork += this.updateWorker_DoWork;

			var settings = new ServerSettings();
			settings.User = UserText.Text;
			settings.Password = PasswordText.Password;
			settings.Server = ServerText.Text;

			this.RefreshButton.IsEnabled = false;
			this.UpdateButton.IsEnabled = false;
			worker.RunWorkerAsync(settings);
		}

		/// <summary>
		/// Runs the script file next to the entry assembly against every company whose Update flag
		/// is set; without the file it returns at once and changes nothing.
		/// </summary>
		void updateWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var settings = e.Argument as ServerSettings;

			string path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
											 "UpdateESNStoredProcedures.sql");

			String script;

			if (File.Exists(path))
			{
				script = File.ReadAllText(path);
			}
			else
			{
				return;
			}

			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = settings.Server;
			builder.UserID = settings.User;
			builder.Password = settings.Password;

			using (SqlConnection conn = new SqlConnection(builder.ConnectionString))
			{
				// Entries are changed in place, so the list box shows the new values only after
				// the completed handler refreshes it.
				foreach (CompanyDbInfo company in this.companies)
				{
					if (company.Update)
					{
						try
						{
							conn.Open();
							conn.ChangeDatabase(company.DatabaseName);
							// The whole file is sent as one command, so its contents must be valid
							// as a single batch.
							using (SqlCommand Command = new SqlCommand(script, conn))
							{
								Command.ExecuteNonQuery();
							}

							using (var rev2Command = new SqlCommand("SELECT Value FROM CoRegValues WHERE KeyID=1 AND Name = 'ESNScriptRevision'", conn))
							{
								object rev = rev2Command.ExecuteScalar();
								if (rev != null)
									company.EsnRevision = rev.ToString();

								// Reached only after the script and the revision read succeed; if
								// that query returns null, the earlier revision stays.
								company.NeedsUpdate = "";
								company.Update = false;
							}
						}
						catch (Exception ex)
						{
							// A failure leaves Update set, so the next Update run tries this
							// company again.
							company.Error = ex.Message;
						}
						finally
						{
							conn.Close();
						}
					}
				}
			}
		}

		void updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.RefreshButton.IsEnabled = true;
			this.UpdateButton.IsEnabled = true;

			// CompanyDbInfo raises no change notifications, so this re-read is what shows the new
			// revisions, flags and errors.
			this.CompaniesListBox.Items.Refresh();
		}

		/// <summary>
		/// The companies list is created here, and the refresh and update workers rely on it
		/// existing.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.companies = new List<CompanyDbInfo>();
		}
	}
}
