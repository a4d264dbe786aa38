/*
 * Holds the image-export resolution and remembers whether it was set explicitly. The setter marks
 * it defined even when the value equals the Fine default, and ResetResolution restores Fine and
 * clears the mark.
 */
namespace Xceed.Grid.Reporting
{
	public class ImageExportSettings : ExportSettings
	{
		private bool m_isResolutionDefined;
		private ImageExportResolution m_resolution;

		public ImageExportSettings()
		{
			this.m_resolution = ImageExportResolution.Fine;
		}

		public ImageExportResolution Resolution
		{
			get
			{
				return this.m_resolution;
			}
			set
			{
				this.m_resolution = value;
				this.m_isResolutionDefined = true;
			}
		}

		public bool IsResolutionDefined
		{
			get
			{
				return this.m_isResolutionDefined;
			}
		}

		public void ResetResolution()
		{
			this.m_resolution = ImageExportResolution.Fine;
			this.m_isResolutionDefined = false;
		}
	}
}
