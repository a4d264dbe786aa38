/*
 * Holds PDF export options and can tell an explicit choice from the default. Compression uses a
 * separate flag set by its setter, while the password counts as defined whenever it is non-empty.
 */
using System;

namespace Xceed.Grid.Reporting
{
	public class PdfExportSettings : ExportSettings
	{
		private bool m_useCompression;
		private bool m_isUseCompressionDefined;

		private string m_encryptionPassword;

		public PdfExportSettings()
		{
			this.m_encryptionPassword = string.Empty;
			this.m_useCompression = false;
		}

		public string EncryptionPassword
		{
			get
			{
				return this.m_encryptionPassword;
			}
			set
			{
				// Null is rejected so that IsEncryptionPasswordDefined can rely on a non-null field.
				if (value == null)
				{
					throw new ArgumentNullException("EncryptionPassword");
				}
				this.m_encryptionPassword = value;
			}
		}

		/// <summary>
		/// No flag is kept, so assigning an empty string makes the password undefined again.
		/// </summary>
		public bool IsEncryptionPasswordDefined
		{
			get
			{
				return this.m_encryptionPassword.Length > 0;
			}
		}

		public bool UseCompression
		{
			get
			{
				return this.m_useCompression;
			}
			// Assigning false still marks the option defined, so IsUseCompressionDefined tells an
			// explicit false from the untouched default.
			set
			{
				this.m_useCompression = value;
				this.m_isUseCompressionDefined = true;
			}
		}

		public bool IsUseCompressionDefined
		{
			get
			{
				return this.m_isUseCompressionDefined;
			}
		}

		public void ResetEncryptionPassword()
		{
			this.m_encryptionPassword = string.Empty;
		}

		public void ResetUseCompression()
		{
			this.m_useCompression = false;
			this.m_isUseCompressionDefined = false;
		}
	}
}
