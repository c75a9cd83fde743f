/*
 * Exercises the repository through TaskProvider over a SqlDataAccesser. One test saves a task,
 * reads it back by GUID and compares it field by field, then rolls back a save made inside a
 * transaction. Another loads a task's children and saves them again without loss, and a third
 * checks TestConnection with a right and a wrong password. All tests share the fixture of the
 * SqlServer collection, and the constructor hands its ConfigFolder to Utility.ConfigurationFolder
 * before any accesser or provider is built.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using Xunit;

namespace BELTARIA.Agent.Tests
{
    /// <summary>The repository database through the product's OR mapping and SqlDataAccesser, on the SQL Server stand-in.</summary>
    [Collection("SqlServer")]
    public class RepositoryTests
    {
        /// <summary>
        /// Shared by every test in the collection; it supplies the config folder, and the port and
        /// password that TestConnection needs.
        /// </summary>
        private readonly SqlServerFixture fixture;

        public RepositoryTests(SqlServerFixture fixture)
        {
            this.fixture = fixture;
            // ConfigurationFolder is static, so it is set again on each instance xUnit creates for
            // a test, always before the test body makes an accesser.
            Utility.ConfigurationFolder = fixture.ConfigFolder;
        }

        /// <summary>
        /// Each call gets a new GUID, so GetByGuid and the GUID WHERE clause match only the task
        /// made here and not rows left by earlier runs.
        /// </summary>
        private static TaskEntity NewTask(string name)
        {
            TaskEntity task = new TaskEntity();
            task.Name = name;
            task.Guid = Guid.NewGuid().ToString();
            task.Category = TaskCategory.DBMaintenance;
            task.Status = TaskStatus.Active;
            task.Exclusive = ExclusiveMode.Share;
            task.PublishDate = new DateTime(2024, 3, 4, 5, 6, 7);
            task.Invisible = true;
            // The apostrophe checks that text containing a quote is stored and read back
            // unchanged.
            task.Description = "Backs up the company's database";
            // A 5000-character value checks that long text keeps its full length through the round
            // trip.
            task.Workflow = new string('w', 5000);
            return task;
        }

        [Fact]
        public void TaskSavedAndReadBack_RolledBackSaveLeavesNothing()
        {
            // The one accesser serves the plain saves and the transaction below; it is disposed
            // only after the rollback has been checked.
            using (DataAccesser dataAccesser = new SqlDataAccesser())
            {
                TaskProvider provider = new TaskProvider(dataAccesser);
                TaskEntity task = NewTask("Nightly backup");
                // Save must succeed and fill in a positive ID, which the read-back compares
                // against.
                Assert.True(provider.Save(task));
                Assert.True(task.ID > 0);

                TaskEntity read = provider.GetByGuid(task.Guid);
                Assert.Equal(task.ID, read.ID);
                Assert.Equal("Nightly backup", read.Name);
                Assert.Equal(TaskCategory.DBMaintenance, read.Category);
                Assert.Equal(TaskStatus.Active, read.Status);
                Assert.Equal(ExclusiveMode.Share, read.Exclusive);
                Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), read.PublishDate);
                Assert.True(read.Invisible);
                Assert.Equal("Backs up the company's database", read.Description);
                Assert.Equal(5000, read.Workflow.Length);
                // GetEntities takes a raw WHERE clause with its parameters; exactly one row may
                // carry this GUID.
                Assert.Single(provider.GetEntities("WHERE GUID = @GUID", new List<DbParameter> { new SqlParameter("@GUID", task.Guid) }, null));

                // The save after StartTransaction goes through the same accesser, so GetByGuid
                // sees the task inside the transaction and no longer finds it after
                // RollbackTransaction.
                dataAccesser.StartTransaction();
                TaskEntity discarded = NewTask("Rolled back");
                Assert.True(provider.Save(discarded));
                Assert.NotNull(provider.GetByGuid(discarded.Guid));
                dataAccesser.RollbackTransaction();
                Assert.Null(provider.GetByGuid(discarded.Guid));
            }
        }

        [Fact]
        public void TaskChildrenKeptWhenTheTaskIsSavedAgain()
        {
            // One of each child kind is set (schedule days, a step with a parameter reference, a
            // task parameter, an e-mail channel, a validity), so a reload shows whether saving
            // them again kept each one.
            using (DataAccesser dataAccesser = new SqlDataAccesser())
            {
                TaskProvider provider = new TaskProvider(dataAccesser);
                TaskEntity task = NewTask("With children");
                task.Schedule = new ScheduleEntity();
                task.Schedule.RecurrenceType = RecurrenceType.Weekly;
                task.Schedule.Days = new List<int> { 1, 3 };
                StepEntity step = new StepEntity();
                step.Name = "Backup";
                step.Type = StepType.Sql;
                step.Parameters = new List<StepParameterEntity> { new StepParameterEntity() };
                step.Parameters[0].Reference = "this_full_backup";
                task.Steps = new List<StepEntity> { step };
                ParameterEntity parameter = new ParameterEntity();
                parameter.Name = "this_full_backup";
                parameter.Value = "true";
                task.Parameters = new List<ParameterEntity> { parameter };
                TaskChannelEntity channel = new TaskChannelEntity();
                channel.Type = ChannelType.Email;
                channel.Destinations = new List<string> { "admin@example.com" };
                task.Channels = new List<TaskChannelEntity> { channel };
                task.Validity = new ValidityEntity();
                // Save runs before SaveAllChildren, so the task already has its ID when the
                // children are written.
                Assert.True(provider.Save(task));
                Assert.True(provider.SaveAllChildren(task));

                // as TaskContainer does: load the stored task with its children, then save them over again
                TaskEntity stored = provider.GetByGuid(task.Guid);
                Assert.True(provider.LoadAllChildren(stored));
                Assert.True(provider.SaveAllChildren(stored));

                // A fresh read rather than the stored object, so the checks see what the second
                // SaveAllChildren left in the database.
                TaskEntity reloaded = provider.GetByGuid(task.Guid);
                Assert.True(provider.LoadAllChildren(reloaded));
                Assert.Equal(new List<int> { 1, 3 }, reloaded.Schedule.Days);
                Assert.Equal("this_full_backup", Assert.Single(Assert.Single(reloaded.Steps).Parameters).Reference);
                Assert.Equal("true", Assert.Single(reloaded.Parameters).Value);
                Assert.Equal(new List<string> { "admin@example.com" }, Assert.Single(reloaded.Channels).Destinations);
            }
        }

        [Fact]
        public void TestConnectionTrueOnlyWithTheRightPassword()
        {
            // The server string is host, comma, port, the SQL Server form for a non-default port;
            // one extra character on the password must turn the result false.
            string server = "127.0.0.1," + fixture.Port;
            Assert.True(SqlDataAccesser.TestConnection(server, SqlServerFixture.Login, fixture.Password));
            Assert.False(SqlDataAccesser.TestConnection(server, SqlServerFixture.Login, fixture.Password + "x"));
        }
    }
}
