/*
 * A callback command that forwards a step's start, completion or failure to the healing wizard
 * stored under "HealingWizard" in the local parameters. Remote parameter 0 is the step name and
 * parameter 1 is the StepNotifyingEventType. It returns 0 in every case.
 */
using System;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Wizards;

namespace BELTARIA.Agent.Console
{
    class StepNotifyingCmd : CallbackCommand
    {
        public override Int32 Execute()
        {
            String stepName = GetRemoteParam(0) as String;
            // Both remote parameters are read before the wizard check, so a failed cast throws
            // even when no wizard is set; a name that is not a string becomes null.
            StepNotifyingEventType eventType = (StepNotifyingEventType)GetRemoteParam(1);

            if (!LocalParam.ContainsKey("HealingWizard"))
            {
                LogManager.Logger.Warning("Healing wizard is not set.");
                return 0;
            }

            HealingWizard healingWizard = LocalParam["HealingWizard"] as HealingWizard;
            if (healingWizard == null)
                return 0;

            switch (eventType)
            {
                case StepNotifyingEventType.Start:
                    healingWizard.OnStepStarted(stepName);
                    break;
                case StepNotifyingEventType.Done:
                    healingWizard.OnStepCompleted(stepName);
                    break;
                case StepNotifyingEventType.Fail:
                    healingWizard.OnStepFailed(stepName);
                    break;
            }

            return 0;
        }
    }
}
