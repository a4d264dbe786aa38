/*
 * Keeps topics in two Hashtables keyed by title, one for the message text and one for the title
 * bar brush, and shows them one at a time on a PictureBox. A background thread lowers _y by one
 * pixel per tick and posts draw to the UI thread with BeginInvoke. Draw paints the message at _y
 * and the title bar over it into a back buffer, then sets that buffer as the Image. When a message
 * has scrolled up past the 20-pixel title bar, draw puts _y back at the bottom and GetNextMessage
 * picks the next topic by index. Start must be called once after construction before anything
 * moves.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets {
    /// <summary>
    /// Scrolls one topic's message upward at a time under a coloured title bar, then moves on to
    /// the next topic. Its own thread times the scrolling; each draw into a back buffer under
    /// _glock runs on the UI thread.
    /// </summary>
    public class MultilineTicker : PictureBox {

        /// <summary>
        /// Guards the Graphics objects, back buffer and size shared by draw, paint and SetSize.
        /// Separately, whenever both topic tables are locked, _topics is taken before _topicsBrush,
        /// which keeps those two locks from deadlocking.
        /// </summary>
        private object _glock=new Object();
        private Thread _t;
        private Graphics _g;
        private Graphics _gBack;
        private Bitmap _backbuffer;
        Hashtable _topics=new Hashtable();
        Hashtable _topicsBrush=new Hashtable();
        string _currTopic="";
        string _currMsg="";
        Brush _color=Brushes.Blue;
        /// <summary>
        /// Top edge of the message text in pixels, counting down toward the title bar. Starting at
        /// -1 means the first frame finds any message under 22 pixels tall already above the bar,
        /// so it restarts at the bottom with the next topic.
        /// </summary>
        float _y=-1;
        DateTime _prevTime=DateTime.Now;
        int _w=-1;
        int _h=-1;
        /// <summary>
        /// Starts at -1 so that the first GetNextMessage lands on index 0.
        /// </summary>
        int _topicsIdx=-1;
        Font MSGFONT= new Font("Microsoft San Serif",8, FontStyle.Regular, GraphicsUnit.Point);
        Font TITLEFONT= new Font("Microsoft San Serif",8, FontStyle.Bold, GraphicsUnit.Point);
        char[] SEPS;

        public MultilineTicker () {
            SEPS = new char[1];
            SEPS[0] = '\n';
            Paint+=new PaintEventHandler(paint);
            // With no topics yet, this sets the "Overall Status" placeholder as the first message.
            GetNextMessage();
            _g=null;
            _t=new Thread(new ThreadStart(run));
            // A background thread does not keep the process alive once the foreground threads end.
            _t.IsBackground=true;
        }

        public void ClearTopicsNow() {
            _currTopic="";
            _currMsg="";
        }

        public void ClearTopics() {
            lock(_topics) {
                _topics.Clear();
                _topicsIdx=-1;
                lock(_topicsBrush) {
                    _topicsBrush.Clear();
                }
            }
        }

        /// <summary>
        /// Replaces any existing text and brush stored under the same topic.
        /// </summary>
        public void AddMessage(string topic, string msg, Brush brush) {
            lock(_topics) {
                _topics[topic]=msg;
                lock(_topicsBrush) {
                    _topicsBrush[topic]=brush;
                }
            }
        }

        public void AddMessage(string topic, ArrayList list, Brush brush) {
            lock(_topics) {
                StringBuilder sb=new StringBuilder();
                StringBuilder b=new StringBuilder();
                int i=0;
                // Items are joined with spaces, and a line is closed with CRLF once it passes 150
                // characters. With 10-character names (11 characters each with the space), a line
                // closes after 14 items, at 154 characters. Whatever is left after the loop
                // becomes the last line, with no line break.
                foreach(string str in list) {
                    i++;
                    b.Append(str+" ");
                    if(b.Length>150) {
                        sb.Append(b);
                        sb.Append("\r\n");
                        b=new StringBuilder();
                        // The item cap is checked only when a line closes, so with those names the
                        // cut comes at item 112, after eight lines, followed by [more...].
                        if(i>100) {
                            sb.Append("[more...]");
                            _topics[topic]=sb.ToString();
                            lock(_topicsBrush) {
                                _topicsBrush[topic]=brush;
                            }
                            return;
                        }
                    }
                }
                sb.Append(b);

                // An empty list adds nothing, so an earlier entry under the same topic stays in
                // place.
                if(sb.Length>0) {
                    _topics[topic]=sb.ToString();
                    lock(_topicsBrush) {
                        _topicsBrush[topic]=brush;                        
                    }
                }
            }
        }

        public void GetNextMessage() {
            lock(_topics) { 
                _topicsIdx++;
                // After the last topic the index wraps to 0; it also resets when ClearTopics sets
                // it back to -1.
                if(_topicsIdx>= _topics.Count) _topicsIdx=0;
                if(_topics.Count==0) {
                    _currTopic="Overall Status";
                    _color=Brushes.Blue;
                    _currMsg="No issues detected.";
                }
                else {
                    // Walks the keys up to the stored index. While the table is unchanged, the
                    // Hashtable keeps the same order, so successive calls step through the topics
                    // in turn.
                    IEnumerator e=_topics.Keys.GetEnumerator();
                    int k=0;
                    while((e!=null) && (e.MoveNext())) {
                        if(k==_topicsIdx) {
                            _currTopic=(string)e.Current;
                            _currMsg=(string)_topics[_currTopic];
            
                            _color=(Brush)_topicsBrush[_currTopic];
                            break;
                        }
                        k++;
                    }
                }
            }
        }

        public void Start() {
            _t.Start();
        }

        public void SetSize(int w, int h) {
            lock(_glock) {
                _w=w;
                _h=h;
                if(_y>_h) _y=_h; //don't know why, but it scrolls into infinity
                // Dropping _g makes the next draw rebuild the graphics and back buffer, taking _w
                // and _h from the control's own Width and Height.
                _g=null;
            }
        }
                    
        private void draw() {
            lock(_glock) {
                try {
                    if(_g==null){
                        _g=CreateGraphics();
                        //cleanup if changed
                        _w=Width;
                        _h=Height;
                        // The buffer is one pixel larger than the drawn area in each direction.
                        _backbuffer=new Bitmap(_w+1,_h+1);
                        _gBack=Graphics.FromImage(_backbuffer);
                    }
                    _gBack.FillRectangle(Brushes.Black, 0, 0, _w, _h);
                    SizeF  size;
                    if(_gBack!=null) {
                        size=_gBack.MeasureString(_currMsg,MSGFONT);
                    }
                    else {
                        return;  // failed. Ignore this draw cycle.
                    }
                    
                    // 20 is the title bar height: once the message's bottom edge rises above it,
                    // it restarts at the bottom edge with the next topic. For example, a 26-pixel
                    // message at _y = -7 gives 19 < 20.
                    if(size.Height+_y<20) {
                        _y=_h;
                        GetNextMessage();
                    }
                    // The message is drawn before the title bar, so the bar covers the text as it
                    // scrolls under it.
                    _gBack.DrawString(_currMsg,MSGFONT,Brushes.White,5,_y);
                    _gBack.FillRectangle(_color,0,0,_w,20);
                    _gBack.DrawString(_currTopic,TITLEFONT,Brushes.White,5,5);
                    // Assigning Image makes the PictureBox show the new frame.
                    Image = _backbuffer;
                }
                catch(Exception e) {
                    // Errors are printed and the frame is skipped, and the next tick tries again.
                    ProXiUtil.Print(e);
                }
            }
        }

        private void paint(object sender, PaintEventArgs e) {
            lock(_glock) {
                // Copies the finished back buffer under the same lock, so a frame is never read
                // while draw is writing it.
                if(_g!=null && _backbuffer!=null)
                    _g.DrawImage(_backbuffer,0,0);       
            }
        }

        /// <summary>
        /// Moves 1 pixel per 75 ms tick, about 13 pixels a second, while visible. When hidden it
        /// polls once a second. The loop ends once the control is disposed.
        /// </summary>
        public void run() {
            while(!IsDisposed) {
                if(Visible) {
                    float per=1;
                    if(per>0) {
                        // _y changes here on the worker thread, while the drawing itself happens
                        // later on the UI thread.
                        _y-=per; //Scroll Pixel Per Second
                    }
                    try {
                        // BeginInvoke returns without waiting, so the loop keeps its 75 ms pace
                        // even when drawing lags.
                        if(IsHandleCreated) BeginInvoke(new MethodInvoker(draw));
                    }
                    catch(InvalidOperationException) {
                        // handle went away; the loop condition decides whether to go on
                    }
                    Thread.Sleep(75);
                }
                else 
                    Thread.Sleep(1000);
            }
        }
    }
}
