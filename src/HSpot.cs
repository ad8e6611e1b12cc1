using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// A transparent spot over a grid cell that links the cell with an event by drag and drop
	/// </summary>
	public class HSpot : System.Windows.Forms.UserControl
	{
		public HSpot()
		{
			InitializeComponent();
			tt = new ToolTip(components);
			textFont = new Font("Microsoft Sans Serif",7);
			AllowDrop = true;
		}

		bool isLowText = false;

		public string EventName
		{
			get { return name; }
			set 
			{ 
				name = value; 
				string eventabbrv="";
				if (name.Length>3)
				{
					// The tooltip uses the same three-character skip as OnPaint, so the tooltip
					// and the drawn label match.
					eventabbrv = name.Substring(3); 
				}
				tt.SetToolTip(this,eventabbrv);  
				refresh(); 
				Invalidate(); 
			}
		}


		public Font UsedFont
		{
			get { return textFont; }
			set { textFont = value; }
		}

		public Brush UsedBrush
		{
			get { return textBrush; }
			set { textBrush = value; }
		}

		private Brush textBrush = Brushes.White;
		private Container components;
		private ToolTip tt;
		private Font textFont;
		private string name="";

		private void InitializeComponent()
		{
			components = new Container();
			// 
			// HSpot
			// 
			Name = "HSpot";
			Size = new System.Drawing.Size(152, 150);
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			//ignore default background paint
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			//draw event name
			string text="";
			// Only characters after the first three are drawn; a name of three characters or fewer
			// shows nothing. For example, a name of seven characters shows its last four.
			if (name.Length>3)
			{
				text = name.Substring(3); 
			}

			// A low label is drawn starting at half the control's height.
			if (isLowText)
				e.Graphics.DrawString(text, textFont, textBrush, 0, this.Height/2);
			else
				e.Graphics.DrawString(text, textFont, textBrush, 0, 0);
		}


		protected override CreateParams CreateParams
		{
			get 
			{
				CreateParams baseParams = base.CreateParams;
				// Adding WS_EX_TRANSPARENT lets whatever lies beneath show through, since
				// OnPaintBackground paints nothing.
				baseParams.ExStyle = baseParams.ExStyle | 0x20; //WS_Ex_TRANSPARENT

				return baseParams;
			}
		}

		protected override void OnMove(EventArgs e)
		{
			RecreateHandle(); //recreates the window to the size and location indicated by the control's bounds, to ensure that the background is re-drawn since the bounds may be "out of date" otherwise
		}

		public void LowText(bool val)
		{
			isLowText = val;
		}

		public void refresh()
		{
			Rectangle bounds = this.Bounds;
			// Shrinking the width by one pixel and then restoring it forces a real bounds change,
			// so the parent repaints the area behind this transparent control.
			this.Bounds = new Rectangle( Bounds.X, Bounds.Y, Bounds.Width-1,Bounds.Height); 
			this.Bounds = bounds; 
			Invalidate(); 
		}

		public void empty()
		{
			System.Console.WriteLine("emptying HSpot data");
			EventName="";
			refresh();
			tt.Dispose();
			tt = new ToolTip(components); 
			tt.AutomaticDelay = 100; 
			tt.ShowAlways = true; 
			tt.Active = true; 
			// This raises HSpotDDPerformed with no null check, so a host must subscribe before
			// empty is called or before a drop occurs.
			HSpotDDPerformed(this);
		}

		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = System.Windows.Forms.DragDropEffects.Copy;
		
		}

		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(string)))
			{
				EventName = (string)e.Data.GetData(typeof(string));
				HSpotDDPerformed(this);
			}
			// A drop may carry a string or another HSpot. When both are present, the HSpot name is
			// applied last and is the one that stays.
			if (e.Data.GetDataPresent(this.GetType()))
			{
				EventName = ((HSpot)e.Data.GetData(this.GetType())).EventName;
				HSpotDDPerformed(this);
			}
		}

		public delegate void HSpotDDPerformedEvent(HSpot hs); 
		public event HSpotDDPerformedEvent HSpotDDPerformed; 

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) //if the left mouseButton is pressed
			{
				// A blank or whitespace-only name cannot start a drag.
				if (EventName == null || EventName.Trim().Equals("")) 
					return; //"illegal to drag if no eventname is set"

				// Start the drag operation! After finishing the drag-operation, continue from this line:
				this.DoDragDrop(this, DragDropEffects.All);

			}
		}
	}
}
