/*
 * Drives the array form and the linked-controls form through controls looked up by name, checking
 * what each action shows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Northwind.Tests
{
	public class BeautyTipsTests
	{
		[Fact]
		public void ArrayTricksSortReverseAndFindTheWordsOrAskForThem()
		{
			using (frmTricksWithArrays form = new frmTricksWithArrays())
			{
				form.Show();
				ListBox result = TestData.Find<ListBox>(form, "lbResult");
				TestData.Find<Button>(form, "btnSort").PerformClick();
				// With no words typed, Sort only shows the prompt.
				Assert.Equal(new object[] {"Type some words first."}, result.Items.Cast<object>());
				TestData.Find<TextBox>(form, "tbWords").Text = "pear apple  fig";
				TestData.Find<Button>(form, "btnSort").PerformClick();
				Assert.Equal(new object[] {"apple", "fig", "pear"}, result.Items.Cast<object>());
				TestData.Find<Button>(form, "btnReverse").PerformClick();
				// Reverse works on the typed order, not on the sorted list shown before.
				Assert.Equal(new object[] {"fig", "apple", "pear"}, result.Items.Cast<object>());
				TestData.Find<TextBox>(form, "tbFind").Text = "pear";
				TestData.Find<Button>(form, "btnFind").PerformClick();
				// Find ignores the earlier reversal too: the first typed word is word 1.
				Assert.Equal("\"pear\" is word 1.", result.Items[0]);
			}
		}

		[Fact]
		public void MoreControlsFollowOneAnother()
		{
			using (frmEvenMoreControls form = new frmEvenMoreControls())
			{
				form.Show();
				TrackBar track = TestData.Find<TrackBar>(form, "tbValue");
				NumericUpDown number = TestData.Find<NumericUpDown>(form, "nudValue");
				// One assignment moves the other two controls through the handlers.
				number.Value = 40;
				Assert.Equal(40, track.Value);
				Assert.Equal(40, TestData.Find<ProgressBar>(form, "pbValue").Value);
				track.Value = 70;
				Assert.Equal(70m, number.Value);
				TestData.Find<MonthCalendar>(form, "mcDate").SetDate(new DateTime(2026, 3, 14));
				// Only the date part is compared, since the picker's value may carry a time of
				// day.
				Assert.Equal(new DateTime(2026, 3, 14), TestData.Find<DateTimePicker>(form, "dtpDate").Value.Date);
			}
		}
	}
}
