/*
 * Tests three chart objects. A preset frame style changes some fields and keeps the border colour,
 * and Clone gives a frame whose Border is its own. View clamps Zoom and PerspectiveAngle when they
 * are set, and InitFromView copies projection, angle and depth. A Shadow records its changes in
 * its owner's History only after it has been given its member path and its owner.
 */
using System;
using System.Drawing;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Standard;
using Xunit;

namespace Tests.ChartStandard
{
	public class FrameViewShadowTests
	{
		[Fact]
		public void PresetFrameKeepsItsBevelsAndBorderThroughClone()
		{
			StandardFrame frame = new StandardFrame();
			frame.BevelWidth = 5;
			frame.Border.Color = Color.Green;
			// Preset None is expected to keep the bevel width of 5 set above and the green border
			// colour, while leaving a border width of 0.
			frame.SetPredefinedFrameStyle(PredefinedStandardFrame.None);
			Assert.Equal(5, frame.BevelWidth);
			Assert.Equal(0, frame.Border.Width);
			Assert.Equal(Color.Green, frame.Border.Color);

			frame.SetPredefinedFrameStyle(PredefinedStandardFrame.SunkenRaised);
			// SunkenRaised is expected to set the bevel width to 2. Changing the copy's border to
			// red leaves the original green, so Clone must give the copy its own Border object.
			StandardFrame copy = (StandardFrame)frame.Clone();
			Assert.Equal(FrameBevelStyle.Sunken, copy.OuterStyle);
			Assert.Equal(FrameBevelStyle.Raised, copy.InnerStyle);
			Assert.Equal(2, copy.BevelWidth);
			Assert.Equal(0, copy.Border.Width);
			copy.Border.Color = Color.Red;
			Assert.Equal(Color.Green, frame.Border.Color);
		}

		[Fact]
		public void ViewClampsZoomAndAngleButCopiesRawValues()
		{
			View view = new View();
			Assert.Equal(100f, view.Zoom);
			// A zoom of -5 is expected to clamp to 0 and an angle of 200 to 179.99. An angle of 0
			// rises to 0.01, so the angle stays strictly between 0 and 180.
			view.Zoom = -5;
			view.PerspectiveAngle = 200;
			Assert.Equal(0f, view.Zoom);
			Assert.Equal(179.99f, view.PerspectiveAngle);
			view.PerspectiveAngle = 0;
			Assert.Equal(0.01f, view.PerspectiveAngle);

			View copy = new View();
			view.Projection = ProjectionType.Perspective;
			view.XDepth = 2;
			copy.InitFromView(view);
			Assert.Equal(ProjectionType.Perspective, copy.Projection);
			Assert.Equal(0.01f, copy.PerspectiveAngle);
			Assert.Equal(2f, copy.XDepth);
		}

		/// <summary>
		/// Shadow reaches its History through this owner. ConvertTo returns the History for
		/// typeof(History) and null for any other type, and the public field m_Shadow is the member
		/// named in InitHistoryStub.
		/// </summary>
		private class ShadowOwner : IRebindableParent
		{
			public Shadow m_Shadow = new Shadow();
			public History History;

			public object ConvertTo(Type type)
			{
				return type == typeof(History) ? History : null;
			}
		}

		[Fact]
		public void ShadowRecordsItsChangesInTheUndoHistory()
		{
			ShadowOwner owner = new ShadowOwner();
			owner.History = new History(owner);
			Shadow shadow = owner.m_Shadow;
			shadow.Color = Color.Blue;
			// Before InitHistoryStub and UpdateBackpointers the shadow has no way to reach the
			// history, so this colour change is expected to record nothing.
			Assert.Equal(0, owner.History.Count);

			shadow.InitHistoryStub(new string[] { "m_Shadow" });
			shadow.UpdateBackpointers(owner);
			shadow.Color = Color.Red;
			Assert.Equal(1, owner.History.Count);

			Shadow other = new Shadow();
			other.Type = ShadowType.Solid;
			other.Offset = new PointF(7, 8);
			int notified = 0;
			owner.History.TargetChanged += delegate { notified++; };
			// Copying from a shadow is expected to add one entry and raise TargetChanged once, and
			// copying from null to add nothing. That leaves two entries: the red change and the
			// copy.
			shadow.InitFromShadow(other);
			shadow.InitFromShadow(null);
			Assert.Equal(2, owner.History.Count);
			Assert.Equal(1, notified);
			Assert.Equal(new PointF(7, 8), shadow.Offset);

			// The first Undo reverts the whole copy in one step, so Type is back to None while the
			// colour is still red. The second Undo reverts the red change.
			owner.History.Undo();
			Assert.Equal(ShadowType.None, shadow.Type);
			Assert.Equal(Color.Red, shadow.Color);
			owner.History.Undo();
			Assert.Equal(Color.Blue, shadow.Color);
		}
	}
}
