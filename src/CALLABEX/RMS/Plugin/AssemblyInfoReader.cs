using System;
using System.Reflection;
using System.IO;

namespace CALLABEX.RMS.Plugin
{
	/// <summary>
	/// Reads the information from the assembly.
	/// </summary>
	public class AssemblyInfoReader
	{
		private Assembly targetAssembly;
        /// <summary>
        /// Default constructor. Uses current executing assembly.
        /// </summary>
		public AssemblyInfoReader()
		{
			// GetExecutingAssembly is the assembly containing this code, so the default
			// constructor reports on this library and not on the plugin that calls it.
			targetAssembly = System.Reflection.Assembly.GetExecutingAssembly();
		}

        /// <summary>
        /// Constructor accepting an assembly as parameter.
        /// </summary>
        /// <param name="assembly">Assembly to be read.</param>
		public AssemblyInfoReader(Assembly assembly)
		{
			targetAssembly = assembly;
		}
		
		/// <summary>
		/// Returns the assembly title.
		/// </summary>
		public string AssemblyTitle
		{
			get
			{
				// Get all Title attributes on this assembly
				object[] attributes = targetAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				// If there is at least one Title attribute
				if (attributes.Length > 0) 
				{
					// Select the first one
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					// If it is not an empty string, return it
					if (titleAttribute.Title != "") return titleAttribute.Title;
				}
				// If there was no Title attribute, or if the Title attribute was 
				// the empty string, return the .exe name
				return Path.GetFileNameWithoutExtension(targetAssembly.CodeBase);
			}
		}
		
		/// <summary>
		/// Returns the assembly version.
		/// </summary>
		public string AssemblyVersion
		{
			get
			{
				return targetAssembly.GetName().Version.ToString();
			}
		}
		
		/// <summary>
		/// Returns the assembly description.
		/// </summary>
		public string AssemblyDescription
		{
			get
			{
				object[] attributes = targetAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				// Only the first attribute is used, and an assembly without one gives an empty
				// string rather than null.
				if (attributes.Length == 0) 
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}
		
		/// <summary>
		/// Returns the assembly product.
		/// </summary>
		public string AssemblyProduct
		{
			get
			{
				object[] attributes = targetAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0) 
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}
		
		/// <summary>
		/// Returns the assembly copyright.
		/// </summary>
		public string AssemblyCopyright
		{
			get
			{
				object[] attributes = targetAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0) 
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}
		
		/// <summary>
		/// Returns the assembly trademark.
		/// </summary>
		public string AssemblyTrademark
		{
			get
			{
				object[] attributes = targetAssembly.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), false);
				if (attributes.Length == 0) 
				{
					return "";
				}
				return ((AssemblyTrademarkAttribute)attributes[0]).Trademark;
			}
		}

		/// <summary>
		/// Returns the assembly company.
		/// </summary>
		public string AssemblyCompany
		{
			get
			{
				object[] attributes = targetAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0) 
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}
		
	}
}
