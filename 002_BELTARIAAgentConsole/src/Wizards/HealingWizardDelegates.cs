/*
 * Declares the healing wizard's stages and two callback signatures for progress messages, one of
 * which also carries a ResultEntity.
 */
using System;

namespace BELTARIA.Agent.Console.Wizards
{
    internal enum WizardStage { CorruptionList,  DbConnections, Executing, ExecuteFinished, CheckingConnection, UserConfirm };

    internal delegate void RefreshReportDelegate(String message);
    internal delegate void RefreshTaskReportDelegate(String message, BELTARIA.Agent.Common.Entities.ResultEntity result);
}
