#region Using Directives
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

#endregion

namespace pelbeDex.Apps.Resizer
{
	public class ResizerSettings
	{
		#region Persistence Class Members and Methods

		/// <summary>
		/// Created under HKEY_CURRENT_USER, so the settings are kept per user.
		/// </summary>
		private const string REG_KEY = @"Software\pelbeDexUI\Resizer";

		private string _SourceDirectory;
		private string _DestinationDirectory;
		private ArrayList _ResizedImages;
		private Size _ResizeToSize;
		private bool _SubFolders;
		private string _NamingConvention;

		/// <summary>
		/// Starts with an empty image list and the two folders saved by the last run
		/// </summary>
		public ResizerSettings()
		{
			_ResizedImages = new ArrayList();
			_SourceDirectory = ReadRegSetting("SourceDirectory");
			_DestinationDirectory = ReadRegSetting("DestinationDirectory");
		}

		/// <summary>
		/// Gets or sets the last visited directory
		/// </summary>
		public string SourceDirectory
		{
			get
			{
				return _SourceDirectory;
			}
			set
			{
				_SourceDirectory = value;
			}
		}

		/// <summary>
		/// Gets or sets the last exported directory
		/// </summary>
		public string DestinationDirectory
		{
			get
			{
				return _DestinationDirectory;
			}
			set
			{
				_DestinationDirectory = value;
			}
		}

		/// <summary>
		/// Gets the list of resized images
		/// </summary>
		public ArrayList ResizedImages
		{
			get
			{
				return _ResizedImages;
			}
		}

		/// <summary>
		/// Gets or sets the resize size
		/// </summary>
		public Size ResizeToSize
		{
			get
			{
				return _ResizeToSize;
			}
			set
			{
				_ResizeToSize = value;
			}
		}

		/// <summary>
		/// Gets or sets to include sub folders
		/// </summary>
		public bool IncludeSubFolders
		{
			get
			{
				return  _SubFolders;
			}
			set
			{
				_SubFolders = value;
			}
		}

		/// <summary>
		/// Gets or sets the naming convention
		/// </summary>
		public string NamingConvention
		{
			get
			{
				return _NamingConvention;
			}
			set
			{
				_NamingConvention = value;
			}
		}

		/// <summary>
		/// Gets the application version
		/// </summary>
		public static Version AppVersion
		{
			get
			{
				// Get the executing version
				Assembly assembly = Assembly.GetExecutingAssembly();

				// Return the assembly version
				return assembly.GetName().Version;
			}
		}

		/// <summary>
		/// Writes the current persistence information
		/// </summary>
		public void SaveSettings()
		{
			// Only the two folders are persisted; size, subfolder and naming choices last only for
			// this session.
			WriteRegSetting("SourceDirectory", _SourceDirectory);
			WriteRegSetting("DestinationDirectory", _DestinationDirectory);
		}

		/// <summary>
		/// Check for any new version
		/// </summary>
		public static DialogResult CheckForUpdates(bool DisplayNoUpdates)
		{
			// Create an XML document
			XmlDocument doc = new XmlDocument();

			// Define our version name text
			string sVersionNodeValue = "";
			string sUpdateUrlNodeValue = "";

			// Get the current application file version
			Version appversion;
			appversion = ResizerSettings.AppVersion;

			// Time to load the xml document
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				// The document is fetched over the network, so DTDs are not processed.
				settings.DtdProcessing = DtdProcessing.Ignore;
				using(XmlReader reader = XmlReader.Create("http://updates.example/files/Resizer/Resizerversion.xml", settings))
					doc.Load(reader);

				// Check for available updates XmlNode
				XmlNode currNode = doc.SelectSingleNode("/Update/Resizer");

				// Check for null
				if(currNode != null)
				{
					// Location of updates has been located
					foreach(XmlElement node in currNode.ChildNodes)
					{
						// See if this is the version nodename
						if(node.Name == "Version")
						{
							// This is the node we're after, set the
							// publish version value
							sVersionNodeValue = node.InnerText;
						}

						// See if this is our download url nodename
						if(node.Name == "UpdateUrl")
						{
							// This is the node we're after, set the url node value
							sUpdateUrlNodeValue = node.InnerText;
						}
					}

					// Split out the new version string to compare with our current version string
					string[] getnew;
					// The published version must have at least four dot-separated parts. With
					// fewer, as with an empty or missing Version node, the indexing throws, the
					// catch swallows it, and the method returns No.
					getnew = sVersionNodeValue.Split('.');

					// The versions are compared part by part, so 1.2.10.0 is older than 1.3.0.0.
					Version latest;
					latest = new Version(int.Parse(getnew[0]), int.Parse(getnew[1]), int.Parse(getnew[2]), int.Parse(getnew[3]));

					// A non-numeric or negative part throws, and the result is then No.
					if(latest > appversion)
					{
						// There is an available update, so stop application
						// execution and return back and ask user to apply update
						if(MessageBox.Show("There is a newer version of WebDeploy. Would you like to download it now?", "New Update Available",
							MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
						{
							// Go to update Url, but only if it is a web address
							Uri updateUri;
							// The page is opened only for an absolute http or https address; Yes
							// is returned even when nothing is opened.
							if(Uri.TryCreate(sUpdateUrlNodeValue, UriKind.Absolute, out updateUri)
								&& (updateUri.Scheme == Uri.UriSchemeHttp || updateUri.Scheme == Uri.UriSchemeHttps))
								Process.Start(updateUri.AbsoluteUri);
							return DialogResult.Yes;
						}
						else
							// They don't want to update at this time, return No
							return DialogResult.No;
					}
					else
					{
						// No new updates available
						if(DisplayNoUpdates == true)
						{
							// Just display a no update available message
							return MessageBox.Show("There are no updates available at this time.", "No Updates Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
			}
			catch(Exception){}

			// In case something fails miserably
			return DialogResult.No;
		}

		/// <summary>
		/// Reads a setting from the registry
		/// </summary>
		private static string ReadRegSetting(string sKeyName)
		{
			// Opening the registry key
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(REG_KEY);
			// A missing key or value yields an empty string, never null.
			string sResult = "";

			// CreateSubKey creates the key if it is absent, so reading can leave an empty key
			// behind.
			if(rk != null)
			{
				// If the value doesn't exist, an empty string is returned
				sResult = rk.GetValue(sKeyName, "").ToString();

				// Don't forget to close the key!
				rk.Close();
			}

			return sResult;
		}

		/// <summary>
		/// Writes a setting to the registry
		/// </summary>
		private static void WriteRegSetting(string sKeyName, string sValue)
		{
			// Opening the registry key
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(REG_KEY);

			// WriteValue
			rk.SetValue(sKeyName, sValue);

			// Close
			rk.Close();
		}

		#endregion
	}
}
