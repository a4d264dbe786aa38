/*
 * Holds one pin's coordinates, image address, title and caption as public fields.
 */
namespace MeldeTo.ProX.ProXiViewer
{
	public class PinRecord
	{
		public double Latitude = 0;

		public double Longitude = 0;

		public string ImageURL = "";

		public string Title = "";

		public string Caption = "";

		/// <summary>
		/// Assigns arguments unchecked, so null strings override the empty defaults.
		/// </summary>
		public PinRecord(double latitude, double longitude, string imageurl, string title, string caption)
		{
			this.Latitude = latitude;
			this.Longitude = longitude;
			this.ImageURL = imageurl;
			this.Title = title;
			this.Caption = caption;
		}
	}
}
