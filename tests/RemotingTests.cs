using BELTARIA.Agent.Remoting;
using Xunit;

namespace BELTARIA.Agent.Tests
{
    public class RemotingTests
    {
        [Fact]
        public void RetrieveReportCountsWhatRetrievalAdds()
        {
            // The names RetrievalTask writes: Succeed/Fail, New/Update/Remove.
            TaskRetrieveReport report = new TaskRetrieveReport();
            report.Add("A", "1", RetrieveAction.New, TaskExecutionResult.Succeed);
            report.Add("B", "2", RetrieveAction.New, TaskExecutionResult.Fail);
            report.Add("C", "3", RetrieveAction.Update, TaskExecutionResult.Succeed);
            report.Add("D", "4", RetrieveAction.Remove, TaskExecutionResult.Succeed);
            report.Add("E", "5", RetrieveAction.Remove, TaskExecutionResult.Fail);

            Assert.Equal(1, report.NewTaskCount);
            Assert.Equal(1, report.UpdateTaskCount);
            Assert.Equal(1, report.UninstallTaskCount);
            Assert.Equal(2, report.Count);
        }
    }
}
