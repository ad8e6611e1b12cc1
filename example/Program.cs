/*
 * Builds a window where event names from a list are dragged onto two HSpot controls. Each spot
 * prints its name and event name to the console when HSpotDDPerformed fires. The Clear button
 * calls empty on every spot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SimMan;

// The host's part for HSpot: event names to drag from, two spots to drop on, and a Clear button.
static class Program
{
	[STAThread]
	static void Main()
	{
		var form = new Form { Text = "HSpot example", ClientSize = new Size(480, 200) };
		var list = new ListBox { Bounds = new Rectangle(8, 8, 140, 150) };
		list.Items.AddRange(new object[] { "ev_Start", "ev_Stop", "ev_Alarm" });
		list.MouseDown += (s, e) =>
		{
			// IndexFromPoint gives -1 for a click below the last item, so the guard starts no drag
			// there.
			int i = list.IndexFromPoint(e.Location);
			if (e.Button == MouseButtons.Left && i >= 0)
				list.DoDragDrop((string)list.Items[i], DragDropEffects.Copy);
		};
		var spots = new HSpot[2];
		for (int n = 0; n < spots.Length; n++)
		{
			// Spots sit 160 pixels apart, at x 160 and 320.
			spots[n] = new HSpot { Name = "spot" + (n + 1), Location = new Point(160 + 160 * n, 8) };
			spots[n].HSpotDDPerformed += hs => Console.WriteLine(hs.Name + ": " + hs.EventName);
			form.Controls.Add(spots[n]);
		}
		// The second spot draws its name in its lower half, as the tests check.
		spots[1].LowText(true);
		var clear = new Button { Text = "Clear", Location = new Point(8, 166) };
		clear.Click += (s, e) => { foreach (var spot in spots) spot.empty(); };
		form.Controls.AddRange(new Control[] { list, clear });
		Application.Run(form);
	}
}
