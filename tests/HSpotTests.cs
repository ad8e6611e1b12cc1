/*
 * The tests subclass HSpot to count HSpotDDPerformed raises and started drags. They feed input by
 * calling the protected OnDragDrop and OnMouseMove directly. Inked and Tip read back what the
 * control shows.
 */
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SimMan;
using Xunit;

public class HSpotTests
{
	class Spot : HSpot
	{
		public HSpot Got;
		public int Raised, Drags;

		public Spot(string name)
		{
			HSpotDDPerformed += hs => { Got = hs; Raised++; };
			// Cancelling on the first query ends DoDragDrop, so a started drag cannot block the
			// test.
			QueryContinueDrag += (s, e) => { Drags++; e.Action = DragAction.Cancel; };
			EventName = name;
		}

		public void Drop(IDataObject data)
		{
			// The drop has no key state, sits at point 0,0, allows all effects and asks for Copy.
			OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
		}

		public void LeftMove()
		{
			OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		}
	}

	static bool Inked(HSpot s, int top)
	{
		var b = new Bitmap(s.Width, s.Height);
		s.DrawToBitmap(b, new Rectangle(0, 0, s.Width, s.Height));
		// The scan covers half the height from top: with a height of 40 and top 20, rows 20 to 39.
		for (int y = top; y < top + s.Height / 2; y++)
			for (int x = 0; x < s.Width; x++)
				if (b.GetPixel(x, y).A > 0)
					return true;
		return false;
	}

	static string Tip(HSpot s)
	{
		// The private tooltip field is read by reflection to get the shown name.
		var tt = (ToolTip)typeof(HSpot).GetField("tt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
		return tt.GetToolTip(s);
	}

	[Fact]
	public void ShowsNameLessThreeCharactersHighOrLow()
	{
		var s = new Spot("ev_Start");
		Assert.Equal("Start", Tip(s));
		Assert.True(Inked(s, 0));
		Assert.False(Inked(s, s.Height / 2));
		s.LowText(true);
		Assert.False(Inked(s, 0));
		Assert.True(Inked(s, s.Height / 2));
		// A name of only three characters leaves nothing, so no tooltip text and no ink.
		s.EventName = "ev_";
		Assert.Equal("", Tip(s));
		Assert.False(Inked(s, 0) || Inked(s, s.Height / 2));
	}

	[Fact]
	public void DroppedStringSetsNameAndRaises()
	{
		var s = new Spot("");
		s.Drop(new DataObject("ev_Stop"));
		Assert.Equal("ev_Stop", s.EventName);
		Assert.Same(s, s.Got);
		Assert.Equal(1, s.Raised);
	}

	[Fact]
	public void DroppedSpotNameIsCopiedAndOutlastsString()
	{
		var from = new Spot("ev_Alarm");
		var s = new Spot("");
		s.Drop(new DataObject(from));
		Assert.Equal("ev_Alarm", s.EventName);
		var both = new DataObject("ev_Stop");
		// The spot is stored under its type name next to the string, and its name wins over the
		// string.
		both.SetData(new Spot("ev_Start"));
		s.Drop(both);
		Assert.Equal("ev_Start", s.EventName);
		Assert.Same(s, s.Got);
	}

	[Fact]
	public void LeftDragCarriesNamedSpotOnly()
	{
		// Neither a name of " " nor an empty name starts a drag, so Drags stays 0 until a real
		// name is set.
		var s = new Spot(" ");
		using (var f = new Form())
		{
			f.Controls.Add(s);
			f.Show();
			Application.DoEvents();
			// A started drag waits for the pointer: moving it lets QueryContinueDrag cancel the drag.
			new Thread(() => { for (int i = 0; !f.IsDisposed; i++) { Thread.Sleep(100); Cursor.Position = new Point(50 + i % 2, 50); } }) { IsBackground = true }.Start();
			s.LeftMove();
			s.EventName = "";
			s.LeftMove();
			Assert.Equal(0, s.Drags);
			s.EventName = "ev_Start";
			s.LeftMove();
			Assert.True(s.Drags > 0);
		}
	}

	[Fact]
	public void EmptyBlanksNameAndRaises()
	{
		var s = new Spot("ev_Stop");
		s.empty();
		Assert.Equal("", s.EventName);
		Assert.Equal("", Tip(s));
		Assert.Same(s, s.Got);
		Assert.Equal(1, s.Raised);
	}
}
