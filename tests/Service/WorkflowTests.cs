/*
 * Tests a workflow engine at two levels. WorkflowTests builds tasks in memory from ProbeStep
 * steps, which either put their own name in their result or throw a StepException. It runs them
 * through WorkflowEngine.Execute and reads back, in order, which steps ran from the Step elements
 * in the returned XML. WorkflowTaskRunTests goes through TaskMgr against a SQL Server fixture: it
 * writes a checksummed task file, then validates, imports, approves and executes it on a company
 * database, and checks the report, the saved result and table rows. Those tests share the
 * fixture's databases and configuration folder, so rows they write stay there for later tests.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;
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
        public WorkflowTests()
        {
            // xUnit builds a new instance for every test, so logging is initialized before each
            // test in this class.
            LogManager.Initialize();
        }

        /// <summary>
        /// A step with no real work. Its name comes from the StepEntity handed to the base class,
        /// and the fail flag decides whether Execute throws or succeeds.
        /// </summary>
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
                    // This exception is what the onerror-step and onerror-sub handling reacts to,
                    // and what ends up in context.Exception when nothing handles it.
                    throw new StepException("probe " + Name + " failed");
                }
                // The result message is the step's own name, so a successful probe leaves a result
                // that names it.
                SetMessage4Result(Name);
                return GetExecutionResult();
            }
        }

        /// <summary>
        /// Builds a DatabaseTask with a null first argument and one ProbeStep per name, executes
        /// it, and returns the context for checks on halt, exception and success state. A leading
        /// '!' marks a failing step: "!A" becomes a probe named "A" that throws. The out list holds
        /// the executed step names in XML order, with repeats.
        /// </summary>
        private static RuntimeContext Run(string workflow, string mode, out List<string> stepsRun, params string[] steps)
        {
            TaskEntity entity = new TaskEntity();
            entity.Name = "Workflow test";
            entity.Workflow = workflow;
            // The mode parameter is what the choose tests compare with Equals(${mode}, ...).
            entity.Parameters.Add(new ParameterEntity { Name = "mode", Type = ParameterType.String, Value = mode });
            // The flag parameter starts as "no", so a later "yes" can only come from a sub's
            // return value.
            entity.Parameters.Add(new ParameterEntity { Name = "flag", Type = ParameterType.String, Value = "no" });
            Task task = new DatabaseTask(null, entity);
            foreach (string step in steps)
            {
                task.StepList.Add(new ProbeStep(task, step.TrimStart('!'), step.StartsWith("!")));
            }

            RuntimeContext context = new RuntimeContext(task);
            string xml = WorkflowEngine.Execute(context);
            stepsRun = new List<string>();
            // Takes the Name attribute of each Step element in document order. This relies on Name
            // being the first attribute after "<Step ".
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
            // With mode "b", the first when (Equals b, a) is false and the second is true, so only
            // B runs. Later branches are not tried.
            Run(workflow, "b", out stepsRun, "A", "B", "C");
            Assert.Equal(new[] { "B" }, stepsRun);

            // "z" matches no when, so the otherwise branch runs C.
            Run(workflow, "z", out stepsRun, "A", "B", "C");
            Assert.Equal(new[] { "C" }, stepsRun);
        }

        [Fact]
        public void LoopRepeatsItsStatements()
        {
            List<string> stepsRun;
            // occurrence="3" repeats the call-step three times before the statement after the loop
            // runs.
            RuntimeContext context = Run(@"<Workflow><Main><loop occurrence=""3""><call-step name=""A""/></loop><call-step name=""B""/></Main></Workflow>",
                "a", out stepsRun, "A", "B");

            Assert.Equal(new[] { "A", "A", "A", "B" }, stepsRun);
            // No probe failed, so the context keeps its success state.
            Assert.True(context.IsKeepSuccess);
        }

        [Fact]
        public void CallSubReturnsItsValueIntoTheParameter()
        {
            List<string> stepsRun;
            // The return inside sub S ends the sub before C and writes "yes" into flag. The choose
            // in Main then sees flag = yes and runs B, which gives A, B.
            RuntimeContext context = Run(@"<Workflow>
  <Main>
    <call-sub name=""S"" return=""flag""/>
    <choose><when test=""Equals(${flag}, yes)""><call-step name=""B""/></when></choose>
  </Main>
  <Sub name=""S""><call-step name=""A""/><return value=""yes""/><call-step name=""C""/></Sub>
</Workflow>", "a", out stepsRun, "A", "B", "C");

            Assert.Equal(new[] { "A", "B" }, stepsRun);
            // The returned value stays in the task parameter after the run.
            Assert.Equal("yes", context.GetParameterValue("flag"));

            // Without a return parameter the return still ends the sub
            Run(@"<Workflow><Main><call-sub name=""S""/><call-step name=""B""/></Main>
  <Sub name=""S""><call-step name=""A""/><return value=""yes""/><call-step name=""C""/></Sub></Workflow>", "a", out stepsRun, "A", "B", "C");
            Assert.Equal(new[] { "A", "B" }, stepsRun);
        }

        [Fact]
        public void CallSubIntoASubOnTheStackHalts()
        {
            List<string> stepsRun;
            // S calls itself while it is still on the call stack. The engine halts with a
            // WFRuntimeException at that point, so B in Main never runs.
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
            // A plain halt stops the run after A and sets HasHalt without recording an exception.
            RuntimeContext context = Run(@"<Workflow><Main><call-step name=""A""/><halt/><call-step name=""B""/></Main></Workflow>",
                "a", out stepsRun, "A", "B");
            Assert.Equal(new[] { "A" }, stepsRun);
            Assert.True(context.HasHalt);
            Assert.False(context.HasException);

            // With with-error="true", the element's text becomes the exception message and nothing
            // after the halt runs.
            context = Run(@"<Workflow><Main><halt with-error=""true"">stopped here</halt><call-step name=""A""/></Main></Workflow>",
                "a", out stepsRun, "A");
            Assert.Empty(stepsRun);
            Assert.Equal("stopped here", context.Exception.Message);
        }

        [Fact]
        public void WithoutWorkflowAllStepsRunInOrder_BatchStepRunsItsCommand()
        {
            // No Workflow is set on this entity. The steps therefore run in list order: the batch
            // step built from entity.Steps, then the probe added to StepList afterwards.
            TaskEntity entity = new TaskEntity();
            entity.Name = "Batch test";
            entity.Parameters.Add(new ParameterEntity { Name = "word", Type = ParameterType.String, Value = "hello" });
            StepEntity batch = new StepEntity { Name = "Echo", Type = StepType.Batch, Content = "echo batch ${word}" };
            // The @word input reference lets ${word} in the command take the parameter value, so
            // the command echoes "batch hello".
            batch.Parameters.Add(new StepParameterEntity { Reference = "@word", DirectionType = ParaDirectionType.Input });
            entity.Steps.Add(batch);
            Task task = new DatabaseTask(null, entity);
            task.StepList.Add(new ProbeStep(task, "After", false));

            RuntimeContext context = new RuntimeContext(task);
            string xml = WorkflowEngine.Execute(context);

            // Checks that the batch step's result is Successful, of type Message, and that its
            // message starts with the command's output.
            Assert.Matches("<Step Name=\"Echo\"[^>]*>\\s*<Result Status=\"Successful\" Type=\"Message\">\\s*<Message>batch hello", xml);
            // The Echo element has to come before After in the XML, which shows entity steps ran
            // ahead of the added probe.
            Assert.True(xml.IndexOf("<Step Name=\"Echo\"") < xml.IndexOf("<Step Name=\"After\""));
            Assert.True(context.IsKeepSuccess);
        }

        [Fact]
        public void FailingStepRunsItsOnErrorStepAndTheWorkflowGoesOn()
        {
            List<string> stepsRun;
            // A fails, its onerror-step H runs, and Main continues with B.
            RuntimeContext context = Run(@"<Workflow><Main><call-step name=""A"" onerror-step=""H""/><call-step name=""B""/></Main></Workflow>",
                "a", out stepsRun, "!A", "H", "B");

            Assert.Equal(new[] { "A", "H", "B" }, stepsRun);
            // A handled failure still clears the success state but leaves no exception on the
            // context.
            Assert.False(context.IsKeepSuccess);
            Assert.False(context.HasException);
        }

        [Fact]
        public void UnhandledStepErrorEndsTheSubAndRunsItsOnErrorSub()
        {
            List<string> stepsRun;
            // A fails with no onerror-step, so Main ends there (B is skipped) and Main's
            // onerror-sub E runs H.
            RuntimeContext context = Run(@"<Workflow><Main onerror-sub=""E""><call-step name=""A""/><call-step name=""B""/></Main>
  <Sub name=""E""><call-step name=""H""/></Sub></Workflow>", "a", out stepsRun, "!A", "B", "H");

            Assert.Equal(new[] { "A", "H" }, stepsRun);
            Assert.False(context.IsKeepSuccess);

            // An error the sub's own onerror-step handled is not handled again by its caller
            context = Run(@"<Workflow><Main onerror-sub=""E""><call-sub name=""S""/><call-step name=""B""/></Main>
  <Sub name=""S"" onerror-step=""H""><call-step name=""A""/></Sub><Sub name=""E""><call-step name=""X""/></Sub></Workflow>",
                "a", out stepsRun, "!A", "H", "B", "X");
            Assert.Equal(new[] { "A", "H", "B" }, stepsRun);
            Assert.False(context.HasException);

            // Without any handler the error stays: the task reports it.
            context = Run(@"<Workflow><Main><call-step name=""A""/><call-step name=""B""/></Main></Workflow>", "a", out stepsRun, "!A", "B");
            Assert.Equal(new[] { "A" }, stepsRun);
            Assert.IsType<StepException>(context.Exception);
        }
    }

    /// <summary>
    /// A task run through TaskMgr on the SQL Server stand-in: imported from a task file, approved,
    /// executed in a company database; its result saved and reported.
    /// </summary>
    [Collection("SqlServer")]
    public class WorkflowTaskRunTests
    {
        /// <summary>
        /// Used both as the database that tasks run in and as the company name looked up in the
        /// healing test.
        /// </summary>
        private const string CompanyDb = "SBODEMO_WF";

        private readonly SqlServerFixture fixture;

        public WorkflowTaskRunTests(SqlServerFixture fixture)
        {
            this.fixture = fixture;
            // This static setting points the code under test at the fixture's folder, which is
            // also where WriteTaskFile saves task files.
            Utility.ConfigurationFolder = fixture.ConfigFolder;

            // The database is created only when it is missing, so WFLOG rows from earlier tests
            // stay. That is why the failing-step test counts rows before it runs.
            if (!fixture.DatabaseExists(CompanyDb))
            {
                fixture.Execute("master", "CREATE DATABASE [" + CompanyDb + "]");
                // A company database: CINF and OADM (SBO-COMMON's company list reads them), and the
                // business partners the task reads.
                fixture.Execute(CompanyDb, "CREATE TABLE CINF (Version nvarchar(20))\nGO\n"
                    + "INSERT INTO CINF (Version) VALUES ('880001')\nGO\n"
                    + "CREATE TABLE OADM (CompnyName nvarchar(100), CompnyAddr nvarchar(100))\nGO\n"
                    + "INSERT INTO OADM (CompnyName, CompnyAddr) VALUES ('Workflow Demo', 'Main Street 1')\nGO\n"
                    + "CREATE TABLE OCRD (CardCode nvarchar(15), CardName nvarchar(100), CreateDate datetime)\nGO\n"
                    + "INSERT INTO OCRD (CardCode, CardName, CreateDate) VALUES ('C20000', 'Maxi-Teq', '2024-03-04 15:30:00')\nGO\n"
                    + "INSERT INTO OCRD (CardCode, CardName) VALUES ('C30000', 'Microchips')\nGO\n"
                    + "CREATE TABLE WFLOG (Note nvarchar(100))");
            }
        }

        /// <summary>
        /// Opens its own connection for each call and converts the first column of the first row to
        /// an int. The callers use it for COUNT queries.
        /// </summary>
        private int Scalar(string database, string sql)
        {
            using (SqlConnection connection = new SqlConnection(fixture.ConnectionString(database)))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// A task file as the backend sends it: the checksum processing instruction over the
        /// Definition element.
        /// </summary>
        private string WriteTaskFile(string guid, string steps, string workflow, string category)
        {
            // One Task per file: Inactive and ManualOnly, with an Int parameter customers starting
            // at 0. An empty workflow string leaves the Task without a Workflow element.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(@"<Definition schema-version=""2.0""><Tasks><Task>
  <General>
    <GUID>" + guid + @"</GUID>
    <Name>Workflow " + guid + @"</Name>
    <Category>" + category + @"</Category>
    <Priority>Medium</Priority>
    <Exclusive>Share</Exclusive>
    <ExecutionMode>ManualOnly</ExecutionMode>
    <PublishDate>2024-03-04</PublishDate>
    <Status>Inactive</Status>
    <TechnicalType>Sql</TechnicalType>
    <Version>1</Version>
    <Description>Reads the business partners</Description>
    <Document></Document>
  </General>
  <Validity>
    <B1Version><Version From="""" To="""" /></B1Version>
    <CmpDbVersion><Version From=""880000"" To=""889999"" /></CmpDbVersion>
    <EWAVersion><Version From=""200000"" To=""299999"" /></EWAVersion>
  </Validity>
  <Parameters>
    <Parameter><Name>customers</Name><Type>Int</Type><Value>0</Value></Parameter>
  </Parameters>
  <Steps>" + steps + @"</Steps>
  " + workflow + @"
</Task></Tasks></Definition>");
            // The checksum is computed over the Definition element's OuterXml before the
            // processing instruction is inserted. The instruction is therefore not part of the
            // checksummed text, and any later edit to the Definition would no longer match.
            doc.InsertBefore(doc.CreateProcessingInstruction("checksum",
                TaskValidator.Current.GenerateChecksum(doc.DocumentElement.OuterXml)), doc.DocumentElement);
            // The file is named after the GUID, so running again overwrites the same file.
            string path = Path.Combine(fixture.ConfigFolder, guid + ".xml");
            doc.Save(path);
            return path;
        }

        /// <summary>
        /// Every stage is asserted: validation and import must each return exactly one entry, and
        /// approval must succeed. Only then is the task executed on CompanyDb. The report must be a
        /// CompanyBasedReport with a single item for that database.
        /// </summary>
        private TaskReportItem ImportApproveAndRun(string guid, string steps, string workflow, string category = "DataCollection")
        {
            string path = WriteTaskFile(guid, steps, workflow, category);
            Assert.Single(TaskMgr.Instance.ValidateTasks(path, true));
            Assert.Single(TaskMgr.Instance.ImportTasks(path, true, true));
            Assert.True(TaskMgr.Instance.ApproveTask(guid));

            TaskExecutionParameters parameters = new TaskExecutionParameters();
            parameters.DatabaseName = CompanyDb;
            CompanyBasedReport report = (CompanyBasedReport)TaskMgr.Instance.ExecuteTask(guid, parameters);
            TaskReportItem item = Assert.Single(report.Items);
            Assert.Equal(CompanyDb, item.Target);
            return item;
        }

        [Fact]
        public void TaskRunSavesAndReportsWhatItsQueryReturned()
        {
            // The count comes back in an output parameter, and the choose reads it.
            TaskReportItem item = ImportApproveAndRun("WFRUN00001",
                @"<Step Type=""Sql"" TechType=""QuerySql"" Name=""Count""><Content>SELECT @customers = COUNT(*) FROM OCRD</Content>
      <Parameters><Parameter Ref=""@customers"" Type=""Output"" /></Parameters></Step>
    <Step Type=""Sql"" TechType=""QuerySql"" Name=""Customers""><Content>SELECT CardCode, CardName, CreateDate FROM OCRD ORDER BY CardCode</Content></Step>
    <Step Type=""Sql"" TechType=""QuerySql"" Name=""NoCustomers""><Content>SELECT 'none' AS Customers</Content></Step>",
                @"<Workflow><Main>
    <call-step name=""Count"" persistent=""false""/>
    <choose>
      <when test=""Great-Than(${customers}, 1)""><call-step name=""Customers""/></when>
      <otherwise><call-step name=""NoCustomers""/></otherwise>
    </choose>
  </Main></Workflow>");

            // With two OCRD rows, Count sets customers to 2. Great-Than(2, 1) is then true, so
            // Customers runs and NoCustomers does not.
            Assert.Equal(TaskExecutionResult.Success, item.Result);
            Task task = TaskMgr.Instance.GetTaskByGUID("WFRUN00001");
            // The latest stored result for the task must be the same one the report item points
            // to.
            ResultEntity result = TaskMgr.Instance.GetLatestResultByTaskID(task.ID);
            Assert.Equal(item.ResultEntity.ID, result.ID);
            Assert.Contains("All steps succeeded", result.Description);
            Assert.Contains("Result=\"Succeeded\"", result.XmlContent);
            Assert.Contains("<Step Name=\"Customers\"", result.XmlContent);
            // persistent="false" keeps Count out of the saved result XML even though Count ran.
            Assert.DoesNotContain("<Step Name=\"Count\"", result.XmlContent);
            Assert.DoesNotContain("<Step Name=\"NoCustomers\"", result.XmlContent);
            Assert.Contains(">Maxi-Teq</Column>", result.XmlContent);
            Assert.Contains(">C30000</Column>", result.XmlContent);
            // An afternoon time keeps its hour.
            Assert.Contains(">24-03-04 15:30:00</Column>", result.XmlContent);

            // The stored result is rendered to HTML, which must still list both business partners.
            string html = TaskMgr.Instance.GetResultByPath(result).ToString();
            Assert.Contains("Maxi-Teq", html);
            Assert.Contains("Microchips", html);

            // A task row whose checksum was cleared in the database is refused when it is loaded.
            fixture.Execute("BELTARIA", "UPDATE [Task] SET Checksum = NULL WHERE GUID = 'WFRUN00001'");
            Assert.Throws<RemoteException>(() => new TaskContainer().GetByGuid("WFRUN00001"));
        }

        [Fact]
        public void FailingSqlStepRunsItsOnErrorStepAndFailsTheResult()
        {
            // WFLOG keeps rows between tests and runs, so the test compares against the count
            // taken before this run.
            int logged = Scalar(CompanyDb, "SELECT COUNT(*) FROM WFLOG");
            TaskReportItem item = ImportApproveAndRun("WFRUN00002",
                @"<Step Type=""Sql"" TechType=""QuerySql"" Name=""Broken""><Content>SELECT CardName FROM NoSuchTable</Content></Step>
    <Step Type=""Sql"" TechType=""NonQuerySql"" Name=""Cleanup""><Content>INSERT INTO WFLOG (Note) VALUES ('cleanup ran')</Content></Step>",
                @"<Workflow><Main><call-step name=""Broken"" onerror-step=""Cleanup""/></Main></Workflow>");

            // The onerror-step ran, but the task result is still Error and the saved XML is marked
            // Failed. The saved XML includes the failing step's error text, which names the table.
            Assert.Equal(TaskExecutionResult.Error, item.Result);
            // Exactly one new row shows Cleanup ran once.
            Assert.Equal(logged + 1, Scalar(CompanyDb, "SELECT COUNT(*) FROM WFLOG"));
            ResultEntity result = item.ResultEntity;
            Assert.Contains("Result=\"Failed\"", result.XmlContent);
            Assert.Contains("NoSuchTable", result.XmlContent);
            Assert.Contains("<Step Name=\"Cleanup\"", result.XmlContent);
        }

        [Fact]
        public void SucceededHealingRunClearsTheCompanysFlag_FailedRunLeavesIt()
        {
            TaskMgr.Instance.CompanyManager.FindAll();
            CompanyEntity company = TaskMgr.Instance.CompanyManager.FindByName(CompanyDb);
            // Puts two corruption flags on the same company, one per healing task GUID.
            foreach (string guid in new[] { "WFHEAL0001", "WFHEAL0002" })
            {
                CorruptionFlagEntity flag = new CorruptionFlagEntity();
                flag.CompanyID = company.ID;
                flag.HealingTaskGUID = guid;
                flag.IssueDateTime = DateTime.Now;
                Assert.True(TaskMgr.Instance.CompanyManager.SetCorruptionFlag(company, flag));
            }

            // An empty workflow runs the single Fix step. Against a missing table it fails, so
            // WFHEAL0002's run ends in Error.
            Assert.Equal(TaskExecutionResult.Error, ImportApproveAndRun("WFHEAL0002",
                @"<Step Type=""Sql"" TechType=""NonQuerySql"" Name=""Fix""><Content>UPDATE NoSuchTable SET Note = 'x'</Content></Step>", "", "Healing").Result);
            // This Fix inserts into an existing table, so the WFHEAL0001 healing run succeeds.
            Assert.Equal(TaskExecutionResult.Success, ImportApproveAndRun("WFHEAL0001",
                @"<Step Type=""Sql"" TechType=""NonQuerySql"" Name=""Fix""><Content>INSERT INTO WFLOG (Note) VALUES ('healed')</Content></Step>", "", "Healing").Result);

            // Only the flag of the healing task that succeeded is removed. The failed task's flag
            // stays on the company object and in the CorruptionFlag table.
            Assert.Equal(new[] { "WFHEAL0002" }, company.CorruptionFlags.ConvertAll(f => f.HealingTaskGUID));
            Assert.Equal(0, Scalar("BELTARIA", "SELECT COUNT(*) FROM CorruptionFlag WHERE HealingTaskGUID = 'WFHEAL0001'"));
            Assert.Equal(1, Scalar("BELTARIA", "SELECT COUNT(*) FROM CorruptionFlag WHERE HealingTaskGUID = 'WFHEAL0002'"));
        }
    }
}
