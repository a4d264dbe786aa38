using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Base of the grid's own cell viewers: the grid keeps its fitted sizes, and the value is
	/// painted by Paint as text (null as ""). A failure is printed and the cell left as drawn so
	/// far; the cell always counts as painted.
	/// </summary>
	public abstract class CellValueViewer : Xceed.Grid.ICellViewer
	{
		int Xceed.Grid.ICellViewer.GetFittedHeight(Cell cell, AutoHeightMode mode)
		{
			return -1;
		}

		int Xceed.Grid.ICellViewer.GetFittedWidth(Cell cell)
		{
			return -1;
		}

		bool Xceed.Grid.ICellViewer.PaintCellValue(GridPaintEventArgs e, Cell cell)
		{
			try
			{
				Paint(e.Graphics, cell, cell.Value == null ? "" : cell.Value.ToString());
			}
			catch (Exception ex)
			{
				ProXiUtil.Print(ex);
			}
			return true;
		}

		protected abstract void Paint(Graphics g, Cell cell, string value);

		/// <summary>
		/// Draws the named image of the list centred in the cell; an unknown name draws nothing.
		/// </summary>
		protected static void DrawCentered(Graphics g, Cell cell, ImageList images, string name)
		{
			Image image = images.Images[name];
			if (image == null)
				return;
			Rectangle r = cell.ClientRectangle;
			g.DrawImage(image, r.Width / 2 - image.Width / 2, r.Height / 2 - image.Height / 2, image.Width, image.Height);
		}
	}

	/// <summary>
	/// Alarm status cells of the systems grid: a dot coloured by the DbConnector alarm level the
	/// cell holds (green, red, yellow, blue); the two-level values draw the second colour as a
	/// smaller dot inside the first. No level draws nothing.
	/// </summary>
	public class StatusViewer : CellValueViewer
	{
		private const int DOT = 12;
		private const int INNER_DOT = 6;

		protected override void Paint(Graphics g, Cell cell, string value)
		{
			Color outer;
			Color inner = Color.Empty;
			if (value.Equals(DbConnector.AlarmGreen))
				outer = Color.LimeGreen;
			else if (value.Equals(DbConnector.AlarmRed))
				outer = ColorUtil.CRITICAL;
			else if (value.Equals(DbConnector.AlarmRedGreen))
			{
				outer = ColorUtil.CRITICAL;
				inner = Color.LimeGreen;
			}
			else if (value.Equals(DbConnector.AlarmYellow))
				outer = ColorUtil.WARNING;
			else if (value.Equals(DbConnector.AlarmBlue))
				outer = ColorUtil.INFORMATION;
			else if (value.Equals(DbConnector.AlarmBlueYellow))
			{
				outer = ColorUtil.WARNING;
				inner = ColorUtil.INFORMATION;
			}
			else
				return;

			Rectangle r = cell.ClientRectangle;
			int x = r.Width / 2;
			int y = r.Height / 2;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			using (Brush b = new SolidBrush(outer))
				g.FillEllipse(b, x - DOT / 2, y - DOT / 2, DOT, DOT);
			g.DrawEllipse(Pens.DimGray, x - DOT / 2, y - DOT / 2, DOT, DOT);
			if (inner != Color.Empty)
			{
				using (Brush b = new SolidBrush(inner))
					g.FillEllipse(b, x - INNER_DOT / 2, y - INNER_DOT / 2, INNER_DOT, INNER_DOT);
			}
		}
	}

	/// <summary>
	/// Draws nothing: header cells whose labels are shown by the slanted row above.
	/// </summary>
	public class BlankCellViewer : CellValueViewer
	{
		protected override void Paint(Graphics g, Cell cell, string value)
		{
		}
	}

	/// <summary>
	/// Check cells holding true.ToString() or false.ToString(): a green square for true, nothing
	/// otherwise.
	/// </summary>
	public class BlankGreenCellViewer : CellValueViewer
	{
		protected override void Paint(Graphics g, Cell cell, string value)
		{
			if (!value.Equals(true.ToString()))
				return;
			Rectangle r = cell.ClientRectangle;
			g.FillRectangle(Brushes.LimeGreen, 3, 3, r.Width - 6, r.Height - 6);
		}
	}

	/// <summary>
	/// Cells holding a Windows file time (UTC ticks) as text, shown as a date and time; anything
	/// else shows "N/A". The file time keeps the column sortable.
	/// </summary>
	public class DateViewer : CellValueViewer
	{
		protected override void Paint(Graphics g, Cell cell, string value)
		{
			string date = "N/A";
			long fileTime;
			if (long.TryParse(value, out fileTime))
				date = DateTime.FromFileTimeUtc(fileTime).ToString("MMM d, yyyy  h:mm:ss tt");
			using (Brush b = new SolidBrush(cell.ForeColor))
				g.DrawString(date, cell.Font, b, 0, 0);
		}
	}

	/// <summary>
	/// Alarm severity cells ("critical", "warning", "information"): the word in white on the
	/// severity's colour; other values are drawn as plain text.
	/// </summary>
	public class SeverityViewer : CellValueViewer
	{
		protected override void Paint(Graphics g, Cell cell, string value)
		{
			Color back = Color.Empty;
			if (value.Equals("critical"))
				back = ColorUtil.CRITICAL;
			else if (value.Equals("warning"))
				back = ColorUtil.WARNING;
			else if (value.Equals("information"))
				back = ColorUtil.INFORMATION;

			if (back == Color.Empty)
			{
				using (Brush b = new SolidBrush(cell.ForeColor))
					g.DrawString(value, cell.Font, b, 0, 0);
				return;
			}
			using (Brush b = new SolidBrush(back))
				g.FillRectangle(b, cell.ClientRectangle);
			g.DrawString(value, cell.Font, Brushes.White, 0, 0);
		}
	}

	/// <summary>
	/// The OS type column: the logo of the operating system the value names (the 12x12 images of
	/// the main window's list), nothing for an unknown one.
	/// </summary>
	public class OSColumnViewer : CellValueViewer
	{
		private ImageList _icons;

		public OSColumnViewer(ImageList icons)
		{
			_icons = icons;
		}

		protected override void Paint(Graphics g, Cell cell, string value)
		{
			string os = value.ToLower();
			string image = null;
			// The distributions come before "linux", which their names often include.
			if (os.StartsWith("win") || os.IndexOf("windows") >= 0)
				image = "win1212.jpg";
			else if (os.IndexOf("sun") >= 0 || os.IndexOf("solaris") >= 0)
				image = "sun1212.jpg";
			else if (os.IndexOf("suse") >= 0)
				image = "suse1212.jpg";
			else if (os.IndexOf("red hat") >= 0 || os.IndexOf("redhat") >= 0)
				image = "redhat1212.jpg";
			else if (os.IndexOf("debian") >= 0)
				image = "debian1212.jpg";
			else if (os.StartsWith("hp") || os.IndexOf("hp-ux") >= 0)
				image = "hp1212.jpg";
			else if (os.IndexOf("linux") >= 0)
				image = "linux1212.jpg";
			if (image != null)
				DrawCentered(g, cell, _icons, image);
		}
	}

	/// <summary>
	/// The active alarm column: the red status image while the device alarms (the "!" the main
	/// window sets for DbConnector.AlarmRed).
	/// </summary>
	public class AlarmColumnViewer : CellValueViewer
	{
		private ImageList _icons;

		public AlarmColumnViewer(ImageList icons)
		{
			_icons = icons;
		}

		protected override void Paint(Graphics g, Cell cell, string value)
		{
			if (value.Equals("!"))
				DrawCentered(g, cell, _icons, "red-status.gif");
		}
	}

	/// <summary>
	/// The remote control column: the remote desktop image when the device has a remote control
	/// command set.
	/// </summary>
	public class RemoteControlColumnViewer : CellValueViewer
	{
		private ImageList _icons;

		public RemoteControlColumnViewer(ImageList icons)
		{
			_icons = icons;
		}

		protected override void Paint(Graphics g, Cell cell, string value)
		{
			if (value.Trim().Length > 0)
				DrawCentered(g, cell, _icons, "rdp1212.jpg");
		}
	}
}
