/*
 * Stores eight string settings as an ISerializable object, written and read by key. GetObjectData
 * writes each field under its own name, and the deserialization constructor reads the same keys
 * back. When a key is absent from the stream, the constructor assigns that field a fixed default
 * instead. Fields left null by the parameterless constructor are written as null and read back as
 * null, not replaced by defaults.
 */
namespace Microsoft.Tools.WindowsInstallerXml.UX
{
	using System;
	using System.IO;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Security.AccessControl;
	using System.Security.Principal;
	using System.Windows;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Microsoft.Tools.WindowsInstallerXml;
	using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
	using Microsoft.Win32;
	using System.Net.NetworkInformation;
	using System.Linq;
	using System.Security.Cryptography;
	using System.ServiceModel.Web;

    /// <summary>
    /// Serializable together with ISerializable makes formatters such as BinaryFormatter call
    /// GetObjectData when writing and the (SerializationInfo, StreamingContext) constructor when
    /// reading.
    /// </summary>
    [Serializable()]
	public class WixBurnEnginePersistentVariables : ISerializable
    {

        public string ProdLanguage;
        public string UILanguage;
        public string INSTALLDIR;
        public string INSTALLDIR64;
        public string APPDATADIR;
        public string INSTALLPROD;
        public string REBOOTDURINGMANAGEDUI;
        public string DOWNLOADUPDATES;

        /// <summary>
        /// Every field starts as null; none of the deserialization defaults are applied here.
        /// </summary>
        public WixBurnEnginePersistentVariables()
        {
            this.ProdLanguage = null;
            this.UILanguage = null;
            this.INSTALLDIR = null;
            this.INSTALLDIR64 = null;
            this.APPDATADIR = null;
            this.INSTALLPROD = null;
            this.REBOOTDURINGMANAGEDUI = null;
            this.DOWNLOADUPDATES = null;
        }


        /// <summary>
        /// Each field is read in its own try block, so one missing key doesn't stop the rest.
        /// GetValue throws when a key is absent, and the catch assigns that field's default.
        /// </summary>
        public WixBurnEnginePersistentVariables(SerializationInfo info, StreamingContext ctxt)
        {
            //Get the values from info and assign them to the appropriate properties
			try
			{
				ProdLanguage = (string)info.GetValue("ProdLanguage", typeof(string));
			}
			catch(Exception ex)
			{
				ProdLanguage = "5";
			}
			
			try
			{
				UILanguage = (string)info.GetValue("UILanguage", typeof(string));
			}
			catch(Exception ex)
			{
				UILanguage = "3";
			}
			
			try
			{
				INSTALLDIR = (string)info.GetValue("INSTALLDIR", typeof(string));
			}
			catch(Exception ex)
			{
				// Uses the current process's Program Files folder, which for a 32-bit process on
				// 64-bit Windows is the x86 one.
				INSTALLDIR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Welvidex");
			}
			
			try
			{
				INSTALLDIR64 = (string)info.GetValue("INSTALLDIR64", typeof(string));
			}
			catch(Exception ex)
			{
				// ProgramW6432 names the 64-bit Program Files folder; if it is undefined,
				// ExpandEnvironmentVariables leaves the text unexpanded.
				INSTALLDIR64 = Path.Combine(Environment.ExpandEnvironmentVariables("%ProgramW6432%"), "Welvidex");
			}
			
			try
			{
				APPDATADIR = (string)info.GetValue("APPDATADIR", typeof(string));
			}
			catch(Exception ex)
			{
				APPDATADIR = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Welvidex");
			}
			
			try
			{
				INSTALLPROD = (string)info.GetValue("INSTALLPROD", typeof(string));
			}
			catch(Exception ex)
			{
				INSTALLPROD = "1";
			}
			
			try
			{
				REBOOTDURINGMANAGEDUI = (string)info.GetValue("REBOOTDURINGMANAGEDUI", typeof(string));
			}
			catch(Exception ex)
			{
				REBOOTDURINGMANAGEDUI = "0";
			}
			
			try
			{
				DOWNLOADUPDATES = (string)info.GetValue("DOWNLOADUPDATES", typeof(string));
			}
			catch(Exception ex)
			{
				DOWNLOADUPDATES = "1";
			}
        }

        /// <summary>
        /// These keys must match the ones read in the constructor; a renamed key would read as
        /// missing and silently take its default.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("ProdLanguage", ProdLanguage);
            info.AddValue("UILanguage", UILanguage);
            info.AddValue("INSTALLDIR", INSTALLDIR);
            info.AddValue("INSTALLDIR64", INSTALLDIR64);
            info.AddValue("APPDATADIR", APPDATADIR);
            info.AddValue("INSTALLPROD", INSTALLPROD);
            info.AddValue("REBOOTDURINGMANAGEDUI", REBOOTDURINGMANAGEDUI);
            info.AddValue("DOWNLOADUPDATES", DOWNLOADUPDATES);
        }

	}

}
