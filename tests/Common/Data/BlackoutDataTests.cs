using System;
using MeldeTo.ProX.Common.Data;
using Xunit;

namespace Tests.Common.Data
{
	public class BlackoutDataTests
	{
		// Alarm 7 of client pc1 in department d1; its first subsystem is CPU, named OVERALL.
		private static AlarmData CpuAlarm()
		{
			return AlarmData.GetAlarmData(AlarmDataTests.AlarmSet())[0];
		}

		[Theory]
		// Daily window 10:00 -30/+30 minutes.
		[InlineData("*", Period.Daily, "2024-01-03 09:45", true)]
		[InlineData("*", Period.Daily, "2024-01-05 10:30", true)]
		[InlineData("*", Period.Daily, "2024-01-03 10:31", false)]
		// Another object never matches.
		[InlineData("DISK", Period.Daily, "2024-01-03 10:00", false)]
		// Weekly on Wednesday: a Wednesday matches, the Friday after does not.
		[InlineData("overall", Period.Weekly, "2024-01-10 09:31", true)]
		[InlineData("OVERALL", Period.Weekly, "2024-01-05 10:00", false)]
		// The window of the next hour's occurrence, at midnight, reaches back into the day before.
		[InlineData("*", Period.Hourly, "2024-01-03 23:59", true)]
		public void AlarmsAreBlackedOutOnlyInsideTheWindow(string obj, Period period, string time, bool expected)
		{
			AlarmData alarm = CpuAlarm();
			DateTime reference = new DateTime(2024, 1, 3, 10, 0, 0);
			BlackoutData rule = new BlackoutData("pc1", "d1", SubsystemType.CPU, obj, "*", SubsystemDetail.Any, "*", "*", false,
				reference, reference.DayOfWeek, 30, 30, period);

			Assert.Equal(expected, BlackoutData.IsBlackedOut(alarm, DateTime.Parse(time), alarm.SubsystemData[0], new BlackoutData[] { rule }));
		}

		[Fact]
		public void RulesForOtherClientsOrSubsystemsDoNotApply()
		{
			AlarmData alarm = CpuAlarm();
			DateTime at = new DateTime(2024, 1, 3, 10, 0, 0);
			BlackoutData otherClient = new BlackoutData("pc2", "d1", SubsystemType.SYSTEM_WIDE, "*", "*", SubsystemDetail.SUMMARY, "*", "*", false,
				at, at.DayOfWeek, 5, 5, Period.DAILY);
			BlackoutData otherType = new BlackoutData("pc1", "d1", SubsystemType.Memory, "*", "*", SubsystemDetail.Any, "*", "*", false,
				at, at.DayOfWeek, 5, 5, Period.Daily);
			BlackoutData anyType = new BlackoutData("pc1", "d1", SubsystemType.SYSTEM_WIDE, "*", "*", SubsystemDetail.SUMMARY, "*", "*", false,
				at, at.DayOfWeek, 5, 5, Period.DAILY);

			Assert.False(BlackoutData.IsBlackedOut(alarm, at, alarm.SubsystemData[0], new BlackoutData[] { otherClient, otherType }));
			Assert.True(BlackoutData.IsBlackedOut(alarm, at, alarm.SubsystemData[0], new BlackoutData[] { otherType, anyType }));
		}
	}
}
