using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Infrastructure.Workflow;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using BELTARIA.Agent.Service.TaskManagement;
using Xunit;

namespace BELTARIA.Agent.Tests.Service
{
    /// <summary>
    /// The workflow language and runtime: which steps a workflow runs, and what a failing step does.
    /// The steps here only record that they ran (a name starting with '!' fails).
    /// </summary>
    public class WorkflowTests
    {
        private class ProbeStep : Step
        {
            private bool fail;

            public ProbeStep(Task task, string name, bool fail)
                : base(task, new StepEntity { Name = name })
            {
                this.fail = fail;
            }

            public override StepExecutionResult Execute(StepExecutionContext context)
            {
                if (fail)
                {
                    throw new StepException("probe " + Name + " failed");
                }
                SetMessage4Result(Name);
                return GetExecutionResult();
            }
        }

        private static RuntimeContext Run(string workflow, string mode, out List<string> stepsRun, params string[] steps)
        {
            TaskEntity entity = new TaskEntity();
            entity.Name = "Workflow test";
            entity.Workflow = workflow;
            entity.Parameters.Add(new ParameterEntity { Name = "mode", Type = ParameterType.String, Value = mode });
            entity.Parameters.Add(new ParameterEntity { Name = "flag", Type = ParameterType.String, Value = "no" });
            Task task = new DatabaseTask(null, entity);
            foreach (string step in steps)
            {
                task.StepList.Add(new ProbeStep(task, step.TrimStart('!'), step.StartsWith("!")));
            }

            RuntimeContext context = new RuntimeContext(task);
            string xml = WorkflowEngine.Execute(context);
            stepsRun = new List<string>();
            foreach (Match match in Regex.Matches(xml, "<Step Name=\"([^\"]*)\""))
            {
                stepsRun.Add(match.Groups[1].Value);
            }
            return context;
        }

        [Fact]
        public void ChooseRunsTheFirstTrueBranchElseOtherwise()
        {
            string workflow = @"<Workflow><Main>
  <choose>
    <when test=""Equals(${mode}, a)""><call-step name=""A""/></when>
    <when test=""Equals(${mode}, b)""><call-step name=""B""/></when>
    <otherwise><call-step name=""C""/></otherwise>
  </choose>
</Main></Workflow>";
            List<string> stepsRun;
            Run(workflow, "b", out stepsRun, "A", "B", "C");
            Assert.Equal(new[] { "B" }, stepsRun);

            Run(workflow, "z", out stepsRun, "A", "B", "C");
            Assert.Equal(new[] { "C" }, stepsRun);
        }

        [Fact]
        public void LoopRepeatsItsStatements()
        {
            List<string> stepsRun;
            RuntimeContext context = Run(@"<Workflow><Main><loop occurrence=""3""><call-step name=""A""/></loop><call-step name=""B""/></Main></Workflow>",
                "a", out stepsRun, "A", "B");

            Assert.Equal(new[] { "A", "A", "A", "B" }, stepsRun);
            Assert.True(context.IsKeepSuccess);
        }

        [Fact]
        public void CallSubReturnsItsValueIntoTheParameter()
        {
            List<string> stepsRun;
            RuntimeContext context = Run(@"<Workflow>
  <Main>
    <call-sub name=""S"" return=""flag""/>
    <choose><when test=""Equals(${flag}, yes)""><call-step name=""B""/></when></choose>
  </Main>
  <Sub name=""S""><call-step name=""A""/><return value=""yes""/><call-step name=""C""/></Sub>
</Workflow>", "a", out stepsRun, "A", "B", "C");

            Assert.Equal(new[] { "A", "B" }, stepsRun);
            Assert.Equal("yes", context.GetParameterValue("flag"));
        }

        [Fact]
        public void CallSubIntoASubOnTheStackHalts()
        {
            List<string> stepsRun;
            RuntimeContext context = Run(@"<Workflow><Main><call-sub name=""S""/><call-step name=""B""/></Main>
  <Sub name=""S""><call-step name=""A""/><call-sub name=""S""/></Sub></Workflow>", "a", out stepsRun, "A", "B");

            Assert.Equal(new[] { "A" }, stepsRun);
            Assert.True(context.HasHalt);
            Assert.IsType<WFRuntimeException>(context.Exception);
        }

        [Fact]
        public void HaltStopsTheWorkflow()
        {
            List<string> stepsRun;
            RuntimeContext context = Run(@"<Workflow><Main><call-step name=""A""/><halt/><call-step name=""B""/></Main></Workflow>",
                "a", out stepsRun, "A", "B");
            Assert.Equal(new[] { "A" }, stepsRun);
            Assert.True(context.HasHalt);
            Assert.False(context.HasException);

            context = Run(@"<Workflow><Main><halt with-error=""true"">stopped here</halt><call-step name=""A""/></Main></Workflow>",
                "a", out stepsRun, "A");
            Assert.Empty(stepsRun);
            Assert.Equal("stopped here", context.Exception.Message);
        }

        [Fact]
        public void FailingStepRunsItsOnErrorStepAndTheWorkflowGoesOn()
        {
            List<string> stepsRun;
            RuntimeContext context = Run(@"<Workflow><Main><call-step name=""A"" onerror-step=""H""/><call-step name=""B""/></Main></Workflow>",
                "a", out stepsRun, "!A", "H", "B");

            Assert.Equal(new[] { "A", "H", "B" }, stepsRun);
            Assert.False(context.IsKeepSuccess);
            Assert.False(context.HasException);
        }

        [Fact]
        public void UnhandledStepErrorEndsTheSubAndRunsItsOnErrorSub()
        {
            List<string> stepsRun;
            RuntimeContext context = Run(@"<Workflow><Main onerror-sub=""E""><call-step name=""A""/><call-step name=""B""/></Main>
  <Sub name=""E""><call-step name=""H""/></Sub></Workflow>", "a", out stepsRun, "!A", "B", "H");

            Assert.Equal(new[] { "A", "H" }, stepsRun);
            Assert.False(context.IsKeepSuccess);

            // Without any handler the error stays: the task reports it.
            context = Run(@"<Workflow><Main><call-step name=""A""/><call-step name=""B""/></Main></Workflow>", "a", out stepsRun, "!A", "B");
            Assert.Equal(new[] { "A" }, stepsRun);
            Assert.IsType<StepException>(context.Exception);
        }
    }
}
