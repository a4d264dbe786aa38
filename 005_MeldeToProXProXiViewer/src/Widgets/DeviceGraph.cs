/*
 * Draws a network status diagram on a picture box from a nested hashtable model. The model maps
 * primary category to secondary category to client type to system name to an info table, whose
 * "net" and "sys" keys mark a problem that is drawn red. Each primary category gets a heading,
 * followed by one row per secondary category. A row shows a WAN box, a gateway box and two fans of
 * rotated system labels: always-connected systems above and transient ones below. Each paint
 * renders the model into an off-screen bitmap while moving a shared vertical cursor, then copies
 * the bitmap shifted by the scroll offsets. The setters replace state under the same lock the
 * painter holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using MeldeTo.ProX.ProXiViewer;

namespace MeldeTo.ProX.ProXiViewer.Widgets {
	/// <summary>
	/// Summary description for DeviceGraph.
	/// </summary>
	public class DeviceGraph : PictureBox {
		
		/// <summary>
		/// Scroll offsets in pixels; they take effect on the next paint, which draws the bitmap
		/// shifted left and up by them.
		/// </summary>
		int scrollX =0;
		int scrollY =0;
		
		Font LABELFONT = new Font("Microsoft San Serif", 7, FontStyle.Regular      , GraphicsUnit.Point);
		Font MAJORLABELFONT = new Font("Microsoft San Serif", 8, FontStyle.Regular      , GraphicsUnit.Point);
		/// <summary>
		/// _y is the running vertical cursor shared by every draw method; each paint resets it to
		/// _yInitial before drawing.
		/// </summary>
		int _yInitial = 30;
		int _y = 30;
		
		string _primaryCatLimiter = null;
		
		/// <summary>
		/// Label heights are measured on the first paint and reused; the vertical layout offsets
		/// below are derived from them.
		/// </summary>
		SizeF _fsize = SizeF.Empty;
		SizeF _fsizeMajor = SizeF.Empty;
	
		int _gatewayDiagramHeight = 100;
		
		/// <summary>
		/// Per-row scratch state, cleared and refilled by drawGatewayDiagram for each secondary
		/// category; the Net and Sys tables map a system name to whether its info table had that
		/// key.
		/// </summary>
		ArrayList _directSystems = new ArrayList();
		Hashtable _directSystemsNet = new Hashtable();
		Hashtable _directSystemsSys = new Hashtable();
	
	
		ArrayList _transientSystems = new ArrayList();
		Hashtable _transientSystemsNet = new Hashtable();
		Hashtable _transientSystemsSys = new Hashtable();
	
		Hashtable _clientNameMap = new Hashtable();
		/// <summary>
		/// System i in a row is placed at _firstSystemXOff + _systemWidth * i, e.g. the third
		/// system (i = 2) at 215, and its bus line runs from 100 to 175 + 20 * count.
		/// </summary>
		int _systemWidth = 20;
		int _firstSystemXOff = 175;
		/// <summary>
		/// Direct labels start 10 px above the row and are rotated 270 degrees; transient labels
		/// start below the row and are rotated 90 degrees.
		/// </summary>
		int _directSystemsYOffset = -10;
		int _directSystemAngle = 270;
	
	
		int _transientSystemAngle = 90;
		int _transientSystemsYOffset = 12;
		int _transLineYOff = 4;
	
		Hashtable _diagram = new Hashtable();
	
		public DeviceGraph() {
			Paint += new PaintEventHandler(paint);
		}
		
		/// <summary>
		/// Replaces the whole model in one step; nothing is repainted here, so the caller has to
		/// invalidate the control to see the change.
		/// </summary>
		public void SetDiagramModel(Hashtable diagram, Hashtable clientNameMap, string primaryCatLimiter) {
			lock(_diagram) {
				_diagram = diagram;
				_clientNameMap = clientNameMap;
				_primaryCatLimiter = primaryCatLimiter;
			}
		}
		
		public void SetPrimaryCatLimiter(string primaryCatLimiter) {
			lock(_diagram) {
				_primaryCatLimiter = primaryCatLimiter;
			}
		}
		
		public void ScrollX(int value) {
			scrollX = value;
		}
		public void ScrollY(int value) {
			scrollY = value;
		}
				
		private void paint(object sender, PaintEventArgs e) {
			Graphics g0 = e.Graphics;
			
			// The bitmap is twice the control's size so that content below or right of the visible
			// area, up to that size, can be scrolled into view; anything drawn beyond it is lost.
			Bitmap bmp = new Bitmap(Width*2, Height*2);
			Graphics g1 = Graphics.FromImage(bmp);
			
			
			_y = _yInitial;
			if (_fsize == SizeF.Empty)
				_fsize = g0.MeasureString("AbcDeF", LABELFONT);
			if (_fsizeMajor == SizeF.Empty)
				_fsizeMajor = g0.MeasureString("AbcDeF", MAJORLABELFONT);

			lock(_diagram) {
				drawDiagrams(g1);
			}
			
			g0.DrawImage(bmp, -scrollX, -scrollY);
			
			g1.Dispose();
			bmp.Dispose();
					
		}
		
		protected void drawDiagrams(Graphics g) {
			foreach(string primaryCat in _diagram.Keys) {
				// When a limiter is set, only the primary category whose trimmed name equals the
				// trimmed limiter is drawn; a null limiter draws all of them.
				if (_primaryCatLimiter != null && !primaryCat.Trim().Equals(_primaryCatLimiter.Trim()))
					continue;
				drawCustomerDiagram(g, primaryCat);
			}
		}
		
		protected void drawCustomerDiagram(Graphics g, string primaryCat) {
			g.DrawString(primaryCat, MAJORLABELFONT, Brushes.DarkGray, 10, _y);
			// Each primary category advances the cursor by its heading height plus 40, then by 100
			// per secondary row, e.g. from 30 with a 12 px heading the first row sits at 82 and
			// the next at 182.
			_y += (int) (_fsizeMajor.Height+40);
			
			Hashtable catHash = (Hashtable) _diagram[primaryCat];
			foreach(string secondaryCat in catHash.Keys) {
				drawGatewayDiagram(g, primaryCat, secondaryCat);
				_y += _gatewayDiagramHeight;
			}
		}

		
		protected void drawWANCloud(Graphics g, bool possibleWanOutage) {
			Brush brush = Brushes.Green;
			if (possibleWanOutage) {
				brush = Brushes.Red;
			}
			WidgetUtil.drawBoxedString(g, "WAN", LABELFONT, Brushes.White, 10, _y, Pens.Black, brush);		
		}

		
		
		protected void drawGatewayDiagram(Graphics g, string primaryCat, string secondaryCat) {
			_directSystems.Clear();
			_directSystemsNet.Clear();
			_directSystemsSys.Clear();
			
			_transientSystems.Clear();
			_transientSystemsNet.Clear();
			_transientSystemsSys.Clear();
			
		
			// An outage is assumed and then cleared by any direct system lacking "net". The row
			// therefore turns red only when there is at least one direct system and every one is
			// flagged: three direct systems all with "net" give red, while one without gives
			// green.
			bool possibleWanOutage = true;
			int directSystemCount = 0;
		
			Hashtable catHash = (Hashtable) _diagram[primaryCat];
			Hashtable secCat = (Hashtable) catHash[secondaryCat];
			
			foreach(string cliType in secCat.Keys) {
				Hashtable systems = (Hashtable) secCat[cliType];
				foreach(string sysName in systems.Keys) {
					Hashtable sysInfo = (Hashtable) systems[sysName];
					
					
					bool net = false;
					bool sys = false;
					if (sysInfo.ContainsKey("net")) net = true;
					if (sysInfo.ContainsKey("sys")) sys = true;
					
					
					// Any client type other than "direct" is treated as transient.
					if (cliType.Equals("direct")) {
						_directSystems.Add(sysName);
						_directSystemsNet[sysName] = net;
						_directSystemsSys[sysName] = sys;
						directSystemCount++;
						if (!net) {
							possibleWanOutage = false;
						}
 					}
					else {
						_transientSystems.Add(sysName);
						_transientSystemsNet[sysName] = net;
						_transientSystemsSys[sysName] = sys;
					}
				}			
			}
		
			if (directSystemCount == 0) 
				possibleWanOutage = false;
		
			drawDirectConnectedSystems(g, possibleWanOutage);
			drawTransientSystems(g);

			int halfHeight = (int) _fsize.Height / 2;
			
			
			Pen linePen = Pens.Green;
			Brush secondBrush = Brushes.Green;
			if (possibleWanOutage) {
				linePen = Pens.Red;
				secondBrush = Brushes.Red;
			}

			// The link runs from the WAN box at x 10 to the gateway box at x 100, at half a label
			// height below the row's top.
			g.DrawLine(linePen, 10, _y+halfHeight, 100, _y+halfHeight);
			
			WidgetUtil.drawBoxedString(g, secondaryCat, LABELFONT, Brushes.White, 100, _y, Pens.Black, secondBrush);


			g.DrawString("always connected", LABELFONT, Brushes.DarkGray, 70, _y-_fsize.Height-10);
			g.DrawString("transient", LABELFONT, Brushes.DarkGray, 70, _y+_fsize.Height+10);
			
			drawWANCloud(g, possibleWanOutage);
		}
		
		
		protected void drawDirectConnectedSystems(Graphics g, bool possibleWanOutage) {
			int numSysDirect = _directSystems.Count;
			int halfHeight = (int) _fsize.Height / 2;

			
			Pen linePen = Pens.Green;
			if (possibleWanOutage) {
				linePen = Pens.Red;
			}
			g.DrawLine(linePen, 100, _y+halfHeight, _systemWidth * numSysDirect + _firstSystemXOff, _y+halfHeight);
			
			
			int i = 0;
			foreach(string sys in _directSystems) {
				string sysName = (string) _clientNameMap[sys];
				// An empty mapped name falls back to the raw system key.
				if (sysName.Equals(String.Empty)) {
					sysName = sys;
				}
				
				drawDirectConnectedSystem(g, sys, sysName, _firstSystemXOff+_systemWidth*i, _y);
				i++;
			}
		}
		
		protected void drawDirectConnectedSystem(Graphics g, string system, string systemName, 
			int x, int y) 
			 {
		
			Pen linePen = Pens.Green;
			if (_directSystemsNet.ContainsKey(system)) {
				if ((bool) _directSystemsNet[system]) 
					linePen = Pens.Red;
				
			}
	
			// Vertical drop from the label to the bus line, drawn red when the system's info had
			// the "net" key.
			g.DrawLine(linePen, x+(int) _fsize.Height/2, y+ _directSystemsYOffset,
				x+(int) _fsize.Height/2, y+(int) _fsize.Height/2);

			Brush secondBrush = Brushes.Green;
			if (_directSystemsSys.ContainsKey(system)) {
				if ((bool) _directSystemsSys[system]) 
					secondBrush = Brushes.Red;
				
			}

			WidgetUtil.drawRotatedBoxedString(g, systemName, LABELFONT, Brushes.White, 
				x, 				y + _directSystemsYOffset, 
				Pens.Black, 	secondBrush, 
				_directSystemAngle);
			
		}

		protected void drawTransientSystems(Graphics g) {

			int numSysTrans = _transientSystems.Count;
			int halfHeight = (int) _fsize.Height / 2;
			
			g.DrawLine(Pens.LightGray, 100, _y+halfHeight+_transLineYOff, _systemWidth * numSysTrans + _firstSystemXOff, _y+halfHeight+_transLineYOff);
			
			
			int i = 0;
			foreach(string sys in _transientSystems) {
				string sysName = (string) _clientNameMap[sys];
				if (sysName.Equals(String.Empty)) {
					sysName = sys;
				}
				
				// The x passed here includes an extra half label height, which the per-system
				// method subtracts again, so the drop line lands at 175 + 20 * i.
				drawTransientSystems(g, sys, sysName, _firstSystemXOff+_systemWidth*i+(int) _fsize.Height/2, _y+_transLineYOff);
				i++;
			}
		}
		
		protected void drawTransientSystems(Graphics g, string system, string systemName, 
		                                    int x, int y) {
		
			Pen linePen = Pens.LightGray;
			if (_transientSystemsNet.ContainsKey(system)) {
				if ((bool) _transientSystemsNet[system]) 
					linePen = Pens.Red;
				
			}
			
			g.DrawLine(linePen, x-(int) _fsize.Height/2, y+_transientSystemsYOffset+5,
				x-(int) _fsize.Height/2, y+(int) _fsize.Height/2);

			Brush secondBrush = Brushes.Green;
			if (_transientSystemsSys.ContainsKey(system)) {
				if ((bool) _transientSystemsSys[system]) 
					secondBrush = Brushes.Red;
				
			}
			
			WidgetUtil.drawRotatedBoxedString(g, systemName, LABELFONT, Brushes.White, 
				x, y + _transientSystemsYOffset+5,
				Pens.Black, secondBrush,
				_transientSystemAngle);
			
		}
		
		
		
	}
	
	
}
