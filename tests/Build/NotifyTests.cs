using System.Threading;
using renteBex.Client.Notify;
using Xunit;

namespace renteBex.Tests.Build
{
    /// <summary>Under mono named events are seen inside one process only, so the waiter lives in the test.</summary>
    public class NotifyTests
    {
        [Theory]
        [InlineData("renteBexNET_NotifyRefreshStationery")]
        [InlineData("renteBexNET_NotifySuspendCapture")]
        [InlineData("renteBexNET_NotifyResumeCapture")]
        public void EachNotificationSetsItsNamedEvent(string name)
        {
            using (var ev = new EventWaitHandle(false, EventResetMode.AutoReset, name))
            {
                var n = new Notifications();
                if (name.EndsWith("RefreshStationery")) n.NotifyStationeryRefresh();
                else if (name.EndsWith("SuspendCapture")) n.NotifySuspendCapture();
                else n.NotifyResumeCapture();
                Assert.True(ev.WaitOne(2000));
            }
        }
    }
}
