/*
 * A callback command that routes a special event to the healing wizard stored in the local
 * parameters under "HealingWizard". Remote parameter 0 holds the SpecialEventType. A missing key
 * logs a warning and returns 0, and a value of another type returns 0 without logging.
 */
using System;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Wizards;

namespace BELTARIA.Agent.Console
{
    class SpecialEventCmd : CallbackCommand
    {
        public override Int32 Execute()
        {
            if (!LocalParam.ContainsKey("HealingWizard"))
            {
                LogManager.Logger.Warning("Healing wizard is not set.");
                return 0;
            }

            HealingWizard healingWizard = LocalParam["HealingWizard"] as HealingWizard;
            if (healingWizard == null)
                return 0;

            SpecialEventType evtType = (SpecialEventType)GetRemoteParam(0);

            switch (evtType)
            {
                case SpecialEventType.BackupFail:
                    healingWizard.DbBackupFailed = true;
                    break;
                case SpecialEventType.RestoreFail:
                    healingWizard.DbRestoreFailed = true;
                    break;
                case SpecialEventType.CheckConnection:
                    healingWizard.CheckConnection();
                    break;
                // ConfirmResult is the only case that returns the wizard's UserConfirm result; the
                // other cases and any unlisted event type return 0.
                case SpecialEventType.ConfirmResult:
                    return healingWizard.UserConfirm();
            }

            return 0;
        }
    }
}
